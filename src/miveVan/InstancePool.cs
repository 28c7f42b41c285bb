/*
 * Recycles instances through two collections. add and get put an object on the used list, free
 * moves it from that list onto a free stack, and get pops that stack or returns null when it is
 * empty.
 */
using System.Collections.Generic;

namespace miveVan
{
	/// <summary>
	/// インスタンスの使い回し。get は空きを1つ使用中にして返し (なければ null)、add は新しいものを使用中に加え、
	/// free は使用中のものを空きに戻す。
	/// </summary>
	public class InstancePool<T> where T : class
	{
		private readonly List<T> m_used = new List<T>();
		private readonly Stack<T> m_free = new Stack<T>();

		public InstancePool()
		{
		}

		public T get()
		{
			if (m_free.Count == 0) return null;
			T obj = m_free.Pop();
			m_used.Add(obj);
			return obj;
		}

		public T add(T obj)
		{
			m_used.Add(obj);
			return obj;
		}

		public void free(T obj)
		{
			// Objects not on the used list are ignored, so freeing the same object twice pushes it
			// only once.
			if (m_used.Remove(obj)) m_free.Push(obj);
		}
	}
}

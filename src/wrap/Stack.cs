/*
 * A stack on top of Vector: push appends and returns its argument, and pop removes and returns the
 * last element.
 */
namespace wrap
{
	/// <summary>java.util.Stack を真似したもの (Vector の末尾が先頭)。</summary>
	public class Stack : Vector
	{
		public object push(object o)
		{
			addElement(o);
			return o;
		}

		public object pop()
		{
			object o = lastElement();
			removeElementAt(size() - 1);
			return o;
		}

		public bool empty()
		{
			return size() == 0;
		}
	}
}

/*
 * Remembers one list scroll position per screen number. A position that was never set reads back
 * as 0, and delete forgets all of them.
 */
using System.Collections.Generic;

namespace drawLib
{
	/// <summary>
	/// 画面(ケース)ごとのリストの表示位置を覚えておく。
	/// </summary>
	public class SlidePosStock
	{
		private Dictionary<int, int> m_pos = new Dictionary<int, int>();

		/// <summary>ケースcaseNoの位置を覚える</summary>
		public void posSet(int caseNo, int pos)
		{
			// Overwrites any earlier position stored for the same case.
			m_pos[caseNo] = pos;
		}

		/// <summary>ケースcaseNoの覚えた位置(無ければ0)</summary>
		public int posGet(int caseNo)
		{
			int pos;
			return m_pos.TryGetValue(caseNo, out pos) ? pos : 0;
		}

		/// <summary>後始末(Delete.delete_SlidePosStockから)</summary>
		public void delete()
		{
			m_pos.Clear();
		}
	}
}

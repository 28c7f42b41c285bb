/*
 * Holds one item list as a committed copy plus an optional working copy, along with sequencing
 * values and two ID maps. While an edit is open, add, set, delete, lookup by ID and calcAllCrc all
 * act on the working copy. getItemListNum and the index getters still read the committed list.
 * endEdit(false) makes the working list the committed one; endEdit(true) or a second beginEdit
 * discards it.
 */
using System.Collections.Generic;

namespace misaRex
{
	/// <summary>
	/// サーバと同期するアイテムリスト1本。SyncItemManager が beginEdit～endEdit の間に
	/// 編集用リストへ操作を当て、endEdit(false) で確定、endEdit(true) で破棄する。
	/// セッションIDと最後に受け取った送信番号で順番を確認する。
	/// </summary>
	public class SyncItemDataList
	{
		private List<SyncItemDataSet>			m_list = new List<SyncItemDataSet>();		// 確定したリスト
		private List<SyncItemDataSet>			m_editList;									// 編集中のリスト (編集中以外は null)
		private int								m_syncSessionId;
		private int								m_prevRecvSendCnt;
		private int								m_itemListMaxNum;
		private int								m_itemListAllNum;
		private Dictionary<long, long>			m_replaceSyncDataIdMap = new Dictionary<long, long>();	// 旧ID -> 新ID
		/// <summary>
		/// Counts how many times each ID's detail has been requested; an ID absent from the map
		/// reads as 0.
		/// </summary>
		private Dictionary<long, int>			m_loadingDetail = new Dictionary<long, int>();			// 詳細取得待ちのID -> 待ち回数

		public SyncItemDataList(SyncItemManager.ItemListType itemListType)
		{
		}

		// 中身、編集状態、順番情報をすべて消す
		public void clearList()
		{
			m_list.Clear();
			m_editList = null;
			m_syncSessionId = 0;
			m_prevRecvSendCnt = 0;
			m_itemListMaxNum = 0;
			m_itemListAllNum = 0;
			m_replaceSyncDataIdMap.Clear();
			m_loadingDetail.Clear();
		}

		// 編集開始: 確定リストを写して編集する。編集中だった場合は断り、その編集を捨てる
		// (途中で中断された解析の編集が残り続けないように)。
		public bool beginEdit()
		{
			// The refused call leaves no edit open, so the next beginEdit succeeds and starts
			// again from the committed list.
			if (m_editList != null)
			{
				m_editList = null;
				return false;
			}
			// The copy is a new list holding the same element references. Adds and removes stay
			// private to the edit, but changes made inside an element are also seen through the
			// committed list.
			m_editList = new List<SyncItemDataSet>(m_list);
			return true;
		}

		// 編集終了: cancel なら編集を捨て、そうでなければ確定する
		public void endEdit(bool cancel)
		{
			if (m_editList == null)
			{
				return;
			}
			if (!cancel)
			{
				// The working list object itself becomes the committed list; no copy is made.
				m_list = m_editList;
			}
			m_editList = null;
		}

		// 編集中なら編集リスト、それ以外は確定リスト
		private List<SyncItemDataSet> workList()
		{
			return m_editList ?? m_list;
		}

		public void addItem(SyncItemDataSet syncItemDataSet)
		{
			workList().Add(syncItemDataSet);
		}

		// 同じIDの要素を置き換え、なければ末尾に足す
		public void setItem(SyncItemDataSet syncItemDataSet)
		{
			List<SyncItemDataSet> list = workList();
			// Matching is by sync data ID, so a replaced element keeps its position in the list.
			int idx = indexOf(list, syncItemDataSet.getSyncDataId());
			if (idx >= 0)
			{
				list[idx] = syncItemDataSet;
			}
			else
			{
				list.Add(syncItemDataSet);
			}
		}

		public bool delItem(long syncDataId)
		{
			List<SyncItemDataSet> list = workList();
			int idx = indexOf(list, syncDataId);
			if (idx < 0)
			{
				return false;
			}
			list.RemoveAt(idx);
			return true;
		}

		private static int indexOf(List<SyncItemDataSet> list, long syncDataId)
		{
			for (int i = 0; i < list.Count; i++)
			{
				// Null entries are skipped, and when IDs are duplicated the first one found wins.
				if (list[i] != null && list[i].getSyncDataId() == syncDataId)
				{
					return i;
				}
			}
			return -1;
		}

		public SyncItemDataSet getSyncItemDataSetFromSyncDataId(long syncDataId)
		{
			List<SyncItemDataSet> list = workList();
			int idx = indexOf(list, syncDataId);
			return idx < 0 ? null : list[idx];
		}

		// 確定リストの要素数と要素
		public int getItemListNum()						{ return m_list.Count; }
		/// <summary>
		/// Unlike getItemListNum, this count includes uncommitted changes while an edit is open.
		/// </summary>
		public int getEditItemListNum()					{ return workList().Count; }

		public SyncItemDataSet getSyncItemDataSet(int index)
		{
			if (index < 0 || index >= m_list.Count)
			{
				return null;
			}
			return m_list[index];
		}

		public ItemDataSet getItemDataSet(int index)
		{
			SyncItemDataSet set = getSyncItemDataSet(index);
			return set == null ? null : set.getItemDataSet();
		}

		// リスト全体のCRC: 各アイテムの nCrc の和 (32ビットで桁あふれ)
		public int calcAllCrc()
		{
			int crc = 0;
			List<SyncItemDataSet> list = workList();
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] != null && list[i].getItemDataSet() != null)
				{
					// unchecked lets the sum wrap instead of throwing, even in checked builds, so
					// int.MaxValue plus 1 becomes int.MinValue.
					crc = unchecked(crc + list[i].getItemDataSet().nCrc);
				}
			}
			return crc;
		}

		// 順番情報
		public int getSyncSessionId()					{ return m_syncSessionId; }
		public void setSyncSessionId(int id)			{ m_syncSessionId = id; }
		public int getPrevRecvSendCnt()					{ return m_prevRecvSendCnt; }
		public void setPrevRecvSendCnt(int cnt)			{ m_prevRecvSendCnt = cnt; }
		public void setItemListMaxNum(int num)			{ m_itemListMaxNum = num; }
		public int getItemListMaxNum()					{ return m_itemListMaxNum; }
		public int getItemListAllNum()					{ return m_itemListAllNum; }
		public void setItemListAllNum(int num)			{ m_itemListAllNum = num; }

		// ID置き換え (OP_TYPE_CHANGE_ID)
		public void addReplaceSyncDataId(long oldId, long newId)	{ m_replaceSyncDataIdMap[oldId] = newId; }
		public void clearReplaceSyncDataIdMap()						{ m_replaceSyncDataIdMap.Clear(); }

		// 詳細取得待ち: 取りに行くたびに数を増やし、届いたら消す
		public int nowLoadingDetail(long syncDataId)
		{
			int count;
			return m_loadingDetail.TryGetValue(syncDataId, out count) ? count : 0;
		}
		public void addLoadingDetail(long syncDataId)
		{
			// The first call stores 1, the next stores 2, and so on until clearLoadingDetail
			// removes the entry.
			m_loadingDetail[syncDataId] = nowLoadingDetail(syncDataId) + 1;
		}
		public void clearLoadingDetail(long syncDataId)
		{
			m_loadingDetail.Remove(syncDataId);
		}
	}
}

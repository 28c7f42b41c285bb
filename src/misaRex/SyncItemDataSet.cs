/*
 * Pairs a sync data ID with its item data. SyncItemDataList finds elements by that ID, and both
 * fields start as 0 and null.
 */
namespace misaRex
{
	/// <summary>
	/// 同期アイテムリストの1要素: 同期データIDとアイテム情報の組。
	/// </summary>
	public class SyncItemDataSet
	{
		private long		m_syncDataId;
		private ItemDataSet	m_itemDataSet;

		public long getSyncDataId()							{ return m_syncDataId; }
		public void setSyncDataId(long syncDataId)			{ m_syncDataId = syncDataId; }
		public ItemDataSet getItemDataSet()					{ return m_itemDataSet; }
		public void setItemDataSet(ItemDataSet itemDataSet)	{ m_itemDataSet = itemDataSet; }
	}
}

/*
 * Told when a synced item list of a given type is updated for a request number, is reloaded, or
 * loads details for the given ids.
 */
using misaRex;

namespace observer
{
	public interface ISyncItemManagerObserver
	{
		void onSyncItemListUpdate( SyncItemManager.ItemListType itemListType, int reqNo );
		void onSyncItemListReload( SyncItemManager.ItemListType itemListType );
		void onSyncItemListDetailLoad( SyncItemManager.ItemListType itemListType, long[] loadIds );
	}
}

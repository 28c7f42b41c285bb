// SKELETON
namespace misaRex { public partial class CItemWindow { public enum ItemCommandResult {}
 public int getType(){throw null;} public wrap.String getTypeName(){throw null;} public bool isOpenLayer(){throw null;} public bool openLayer(int p){throw null;} public void closeLayer(){} public void exitLayer(){} public bool proceed(float f){throw null;} public bool isReturnMenu(){throw null;} public void draw(drawLib.Graphics g){} public void rotateSetting(){}
 public void onSyncItemListUpdate(SyncItemManager.ItemListType t,int r){} public void onSyncItemListReload(SyncItemManager.ItemListType t){} public void onSyncItemListDetailLoad(SyncItemManager.ItemListType t,long[] ids){} } }

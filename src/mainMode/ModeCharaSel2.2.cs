// SKELETON
namespace mainMode { public partial class ModeCharaSel2 {
 public void keyEventProceed(){} public void draw(){} public void exitDraw(misaRex.GameDataSet.GAMEMODE n){} public void exit(){} public void rotateSetting(){}
 public bool checkInputText(util.ImeParam p){throw null;} public void resultInputText(bool r,int id,int p,wrap.String t){}
 public void resourcesReady(int id, util.ResourceIdDataSet[] l, miveVan.IDownloadResource[] d){} public void requestDeleted(int id, util.ResourceIdDataSet[] l){} } }

namespace misaRex
{
	/// <summary>
	/// アイテムウインドウ (簡易モード、ItemWindowControl の画面) の窓口。
	/// 別のウインドウへ移ったあと戻る先 (戻り作業) は持たないので、resetReturnWork は何もしない。
	/// </summary>
	public class CItemSimpleWindow
	{
		/// <summary>
		/// ItemWindowControl の画面の操作を受け取る側
		/// </summary>
		public interface ItemSimpleClickListener
		{
			void OnClickBack();
			void OnClickClose();
			void OnSellFinished(DialogWindow.Status status);
			void OnClickList(long itemNo);
			void OnClickRegist(long itemId, UnityEngine.GameObject parent);
			void OnClickItemUse(long itemId);
			void OnClickEquip(long itemId);
			void OnClickComp(long itemId);
			void OnClickCompRelease(long itemId);
			void OnClickDelivery();
			void OnClickStrengItem();
			void OnClickStrengItemRegist();
			void OnClickLock(long itemId, bool check);
			void OnClickRegistFinished(int switchNo, int no, int registId);
			void OnFlickNextPage(int index);
			void notFoundItemError();
		}

		// 戻り作業を消す (戻らずに閉じる)
		public void resetReturnWork()
		{
		}
	}
}

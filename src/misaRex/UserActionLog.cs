namespace misaRex
{
	/// <summary>
	/// ユーザーの操作の記録。操作ごとに種類・値・文言をログに出す。
	/// </summary>
	public class UserActionLog
	{
		// 操作の種類
		public enum ActionType
		{
			EASY_CAMERA_BTN = 1,	// かんたんカメラ (ドラッグ開始・終了・リセット)
			EASY_LOUPE_BTN,			// ルーペ (ズーム)
			OPERATION_NAVI,			// 操作ナビの表示
			SELL_CHECK_BOX_OP,		// 売却のチェックボックス操作
			ITEM_GACHA,				// アイテムガシャの操作 (値1 は ralleBex.ItemGachaActionLog.ActionType)
		}

		public void addUserActionLog(ActionType type, int param1, int param2, long param3, wrap.String text)
		{
			belmelin.Utilwl3d.log(1, "UserActionLog: " + type + " " + param1 + " " + param2 + " " + param3 + " " + text);
		}
	}
}

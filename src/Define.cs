/// <summary>
/// 画面共通の定義: 引き継ぎ画面のメッセージID。
/// </summary>
public static class Define
{
	public static class STB_MESSAGE
	{
		// メッセージID (int にして Util.getGameMessage に渡す)
		public enum ID
		{
			SUCCEED					= 10400,	// 成功
			TAKEOVER_FINISH			= 10401,	// 引き継ぎ完了
			ACCOUNT_CONN_ERROR		= 10402,	// 通信エラー
			YESNO_NO				= 689,	// いいえ
			TAKEOVER_CHK_ASSOCIATE	= 10404,	// 連携の確認
			YESNO_CANCEL			= 44,	// キャンセル
			YESNO_EXECUTE			= 10406,	// 実行
			TAKEOVER_LINKING_FAILED	= 10407,	// 連携失敗
		}
	}
}

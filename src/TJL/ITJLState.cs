namespace TJL
{
	/// <summary>
	/// 通信ライブラリの状態 (ITJL.getState の値)、エラー理由、通信方式
	/// </summary>
	public static class ITJLState
	{
		public const int STATE_IDLE = 0;			// 未接続
		public const int STATE_CONNECTING = 1;		// TCP 接続中
		public const int STATE_LOGIN = 2;			// 接続済み、ログイン結果待ち
		public const int STATE_CONNECTED = 3;		// ログイン済み (送受信可)
		public const int STATE_CLOSED = 4;			// こちらから切断した
		public const int STATE_ERROR = -1;			// エラーで切断 (理由は getErrorReason)

		/// <summary>
		/// エラー理由。ACCOUNT, MAINTENANCE, NO_GS はログイン中にサーバが
		/// SV_LOGOUT_REQUEST_ONREASON で返す理由コード (int32) と同じ値。
		/// </summary>
		public enum ERROR_REASON
		{
			NONE = 0,
			CONNECT_FAILED = 1,		// 接続できなかった
			DISCONNECTED = 2,		// 相手から切断された
			IO_ERROR = 3,			// 送受信エラー、不正なフレーム
			ACCOUNT = 4,			// アカウント認証エラー
			MAINTENANCE = 5,		// メンテナンス中
			NO_GS = 6,				// 指定のゲームサーバが動いていない
		}

		public enum NET_TYPE
		{
			TCP = 1,
			HTTP = 2,
		}
	}
}

namespace misaRex
{
	// サーバの状態 (ServerStateGetter.ServerInfo.m_state の値)
	public static class ServerController
	{
		public enum SERVER_STATE
		{
			UNDERSETUP = 0,	// 開店準備中
			PLAYABLE = 1,	// 遊べる (混雑レベルを出す)
			COMPLETED = 2,	// 準備完了
		}
	}
}

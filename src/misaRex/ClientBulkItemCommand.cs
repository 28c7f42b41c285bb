namespace misaRex
{
	// SendMessage.clientBulkItemCommandNotify のコマンド
	public enum ClientBulkItemCommand : uint
	{
		TradeSell = 1,	// まとめて売る
		Lock = 2,		// ロックする (個数は使わない)
		Unlock = 3,		// ロックを外す
	}
}

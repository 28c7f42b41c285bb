namespace misaRex
{
	// SendMessage.clientBulkItemCommandNotify のコマンド
	public enum ClientBulkItemCommand : uint
	{
		TradeSell = 1,	// まとめて売る
	}
}

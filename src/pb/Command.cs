namespace pb
{
	/// <summary>
	/// SendMessage.clientItemCommandNotify のコマンド (装備 0 と LINK は SendMessage.ITEM_COMMAND_TYPE)
	/// </summary>
	public enum Command
	{
		CLIENTITEMCOMMANDNOTIFY_COMMAND_ID_USE = 1,			// 使う (param1: 対象グループ, param2: 対象ID)
		CLIENTITEMCOMMANDNOTIFY_COMMAND_ID_DELETE = 2,		// 捨てる (param1: 個数)
		CLIENTITEMCOMMANDNOTIFY_COMMAND_ID_STATUS_INFO = 3,	// 装備したときのステータスを問い合わせる (param1: 装備箇所)
	}
}

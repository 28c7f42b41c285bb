namespace misaRex
{
	// ログの種類 (Utilwl3d.log に渡す)
	public static class Log
	{
		public const int DIALOG = belmelin.Utilwl3d.LOG_ERROR;	// ダイアログの読み込みの失敗
	}
}

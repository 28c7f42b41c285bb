namespace misaRex
{
	// ログのレベル (Utilwl3d.log に渡す)
	public static class LOGLEVEL
	{
		public const int ERROR = belmelin.Utilwl3d.LOG_ERROR;
	}
}

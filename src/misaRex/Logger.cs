namespace misaRex
{
	// ログのレベル (Utilwl3d.log に渡す)
	public static class Logger
	{
		public const int INFO	= 2;		// Utilwl3d.LOG_SYSTEM
		public const int WARN	= 3;		// Utilwl3d.LOG_RES
		public const int ERROR	= 4;		// Utilwl3d.LOG_ERROR
	}
}

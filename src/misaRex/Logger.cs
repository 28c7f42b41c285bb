/*
 * Maps three log levels to the Utilwl3d constants passed with log messages.
 */
namespace misaRex
{
	// ログのレベル (Utilwl3d.log に渡す)
	public static class Logger
	{
		public const int INFO	= belmelin.Utilwl3d.LOG_SYSTEM;
		public const int WARN	= belmelin.Utilwl3d.LOG_RES;
		public const int ERROR	= belmelin.Utilwl3d.LOG_ERROR;
	}
}

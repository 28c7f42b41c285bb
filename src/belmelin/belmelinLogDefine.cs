/*
 * Re-exports Utilwl3d's error log level under this class name.
 */
namespace belmelin
{
	/// <summary>Utilwl3d.log のレベル名。</summary>
	public static class belmelinLogDefine
	{
		public const int LOG_ERROR = Utilwl3d.LOG_ERROR;
	}
}

/*
 * Creating an instance overwrites util.AppInfo.appVersion with the native app version, but only
 * when that version is non-empty.
 */
namespace misaRex
{
	// アプリのバージョンを調べて util.AppInfo.appVersion に入れる (端末のアプリが知らせる版。端末がないときは今の値のまま)
	public class UpdateChecker
	{
		public UpdateChecker()
		{
			wrap.String version = wrap.JavaNativeInterface.getAppVersion();
			if (version != null && version.length > 0)
			{
				util.AppInfo.appVersion = version.ToString();
			}
		}
	}
}

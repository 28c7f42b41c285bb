// Stand-in for the ad tracker's Android plug-in (AppDriver.Android). There is no ad network here: a request
// is answered with nothing.
namespace AppDriver.Android
{
	public static class AppDriverTracker
	{
		public const int PROMTION_MODE = 1;
		public static void setTestMode(bool on) { }
		public static void requestAppDriver(int siteId, string siteKey, int mode) { }
	}
}

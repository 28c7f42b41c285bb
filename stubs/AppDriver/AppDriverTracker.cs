// Stand-in for the ad tracker's Android plug-in (AppDriver.Android). There is no ad network here: a request
// is kept and answered with nothing.
namespace AppDriver.Android
{
	public static class AppDriverTracker
	{
		public const int PROMTION_MODE = 1;
		public static bool testMode { get; private set; }
		public static int requestedSiteId { get; private set; } = -1;
		public static void setTestMode(bool on) { testMode = on; }
		public static void requestAppDriver(int siteId, string siteKey, int mode) { requestedSiteId = siteId; }
	}
}

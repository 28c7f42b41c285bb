/*
 * Fetches the sign-in app's app ID and session ID from wrap.JavaNativeInterface and returns each
 * converted with ToString.
 */
namespace misaRex
{
	// 端末のサインインアプリとの連携情報 (wrap.JavaNativeInterface から受け取る。端末がないときは空)
	public static class CooperationConnect
	{
		// ログイン配信用アプリID
		public static string getConnectAppIdJNI()
		{
			return wrap.JavaNativeInterface.getConnectAppId().ToString();
		}

		// ログインセッションID
		public static string getConnectSessionIdJNI()
		{
			return wrap.JavaNativeInterface.getConnectId().ToString();
		}
	}
}

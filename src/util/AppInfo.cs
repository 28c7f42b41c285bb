/*
 * Holds the build type, market, app id, version and login credentials as public static fields, so
 * any code can read or assign them. Defaults describe a standalone build with no market, app id 0
 * and empty credentials. log() writes the current values to one log line.
 */
namespace util
{
	/// <summary>
	/// アプリのビルド設定とログイン情報。
	/// エンジンの代役の上ではコード自身の Unity ビルド (BUILD_UNITY_DEV) として動く。
	/// </summary>
	public static class AppInfo
	{
		// ビルドの種類
		public enum BUILD_TYPE
		{
			BUILD_UNITY_DEV,		// Unity 単体 (端末のサインインアプリなし)
			BUILD_DEVELOPMENT,		// 開発サーバー接続
			BUILD_CONNECT_REAL,		// 本番接続
		}

		// 配信マーケット
		public enum MARKET
		{
			NO_MARKET,
			GOOGLE_PLAY,
			AU_SMART,
			D_MENU,
			APPLE_STORE,
			T_STORE,
			N_STORE,
			TWM,
		}

		// ログイン配信用アプリID
		public static class FLW_APPLICATION_ID
		{
			/// <summary>
			/// These ids are plain ints kept separate from MARKET, and nothing here maps one to the
			/// other.
			/// </summary>
			public const int EQUESTA_GOOGLE_PLAY_STORE_APPLICATION_ID		= 1;
			public const int MY_ISLAND_GOOGLE_PLAY_STORE_APPLICATION_ID		= 2;
			public const int ANDROID_WL2D3D_WOOLE_0_CLEAR					= 3;
			public const int ANDROID_WL2D3D_AUDIBLE							= 4;
			public const int ANDROID_WL2D3D_GOOGLE_PLAY						= 5;
			public const int EQUESTA_SMART_PASS_ROMKIYA_APPLICATION_ID		= 6;
			public const int EQUESTA_D_MENU_APPLICATION_ID					= 7;
			public const int EQUESTA_APP_STORE_APPLICATION_ID				= 8;
			public const int MY_ISLAND_APP_STORE_APPLICATION_ID				= 9;
			public const int ANDROID_WL2D3D_KINDLE_FIRE_NEW_FLORIA			= 10;
			public const int EQUESTA_T_STORE_APPLICATION_ID					= 11;
			public const int WOOLE_T_STORE_APPLICATION_ID					= 12;
			public const int EQUESTA_NOMARKET_STORE_APPLICATION_ID			= 13;
			public const int EQUESTA_TWM_STORE_APPLICATION_ID				= 14;
		}

		// ログイン情報 (端末のサインインアプリから受け取る。Unity ビルドでは空のまま)
		public static class LoginInfo
		{
			/// <summary>
			/// Each field starts as a wrap.String holding an empty string, and the field itself can
			/// be reassigned.
			/// </summary>
			public static wrap.String loginId = new wrap.String(string.Empty);
			public static wrap.String loginPassword = new wrap.String(string.Empty);
		}

		public static BUILD_TYPE buildSetting = BUILD_TYPE.BUILD_UNITY_DEV;
		/// <summary>
		/// 0 matches none of the FLW_APPLICATION_ID constants, which start at 1.
		/// </summary>
		public static int appId = 0;
		public static MARKET market = MARKET.NO_MARKET;
		public static string appVersion = "1.0.0";

		// 設定内容をログに出す (パスワードは出さない)
		public static void log()
		{
			// The loginId text comes from concatenating a wrap.String, so what appears depends on
			// that type's string conversion.
			belmelin.Utilwl3d.log(2, "AppInfo: buildSetting=" + buildSetting + " appId=" + appId
				+ " market=" + market + " appVersion=" + appVersion + " loginId=" + LoginInfo.loginId);
		}
	}
}

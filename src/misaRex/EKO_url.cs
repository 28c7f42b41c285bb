using LitJson;

namespace misaRex
{
	/// <summary>
	/// Web のアクセス先。サーバーの場所はクライアントの設定ファイル Resources/web.json の "web"
	/// (例 "http://127.0.0.1:7180") で、それに各アクセスのパスを付ける。
	/// </summary>
	public static class EKO_url
	{
		/// <summary>Web サーバーの場所 (スキームとホスト。GameDataSet.m_domainUrl)</summary>
		public static wrap.String getDomain() { return new wrap.String(getBase()); }

		public enum ACCESS_INDEX
		{
			MIGRATION_MAIL,				// 引き継ぎ: 登録情報の確認
			MIGRATION_CREATE_ACCOUNT,	// 引き継ぎ: アカウント作成
			MIGRATION_CREATE_KEY,		// 引き継ぎ: 引き継ぎコードの発行
			MIGRATION_GET_KEY,			// 引き継ぎ: 引き継ぎコードでデータを受け取る
			MIGRATION_FUTURE_PHONE,		// 引き継ぎ: 携帯電話版からの引き継ぎ
			MIGRATION_ASSOCIATE,		// 引き継ぎ: 端末との連携
			MIGRATION_WEB,				// 引き継ぎ: 問い合わせページ
			MIGRATION_COOKIE,			// 引き継ぎ後: セッションの設定ページ
			MIGRATION_LOGIN_TOP,		// 引き継ぎ後: ログインページ (&url= で次のページを渡す)
			SERVER_STATE,				// サーバー一覧と各サーバーの状態 (ServerStateGetter)
			MIGRATION_SET,				// 引き継ぎ後: 引き継いだ記録 (GameDataSet.strMigrationURL)
		}

		private const string SETTINGS_FILE = "web";

		private static readonly string[] PATHS =
		{
			"/index_api.php?branchId=ConnectApi&leafId=GetProfile",
			"/index.php?branchId=Relay&leafId=ManualRegisterFromApplication",
			"/index_api.php?branchId=ConnectApi&leafId=CreateMigrationKey",
			"/index_api.php?branchId=ConnectApi&leafId=GetMigrationData",
			"/index_rpgk.php?branchId=SiteApi&leafId=Migration",
			"/index_api.php?branchId=ConnectApi&leafId=Associate",
			"/index_rpgk.php?branchId=Location&leafId=ToInquiry&app=1",
			"/index_rpgk.php?branchId=Migration&leafId=SetCookie",
			"/index_rpgk.php?branchId=Login&leafId=Top",
			"/index_api.php?branchId=ServerApi&leafId=GetServerState",
			"/index_rpgk.php?branchId=Migration&leafId=SetMigration",
		};

		public static wrap.String getAccess(ACCESS_INDEX index)
		{
			return new wrap.String(getBase() + PATHS[(int)index]);
		}

		/// <summary>url のサーバー (スキームとホスト) を設定のサーバーに置き換える (パスはそのまま)</summary>
		public static wrap.String toWebServer(wrap.String url)
		{
			return new wrap.String(getBase() + new System.Uri(url.ToString()).PathAndQuery);
		}

		private static string getBase()
		{
			JsonData web = BootOption.getSetting(SETTINGS_FILE, "web");
			return (web != null) ? ((string)web).TrimEnd('/') : string.Empty;
		}
	}
}

namespace misaRex
{
	/// <summary>
	/// ゲーム共通の定数: アイテムの種別・ロック・特別なアイテム、ログの種類、効果音の優先度、メッセージID。
	/// </summary>
	public static class Def
	{
		// アイテムのカテゴリー (ItemDataSet.getCategory の値)
		public static class CATEGORY
		{
			public const int CATEGORY_ITEM	= GameDataSet.ITEM_CATEGORY_EQUIP;	// ロックできるアイテム (装備)
			public const int CATEGORY_USE	= GameDataSet.ITEM_CATEGORY_USE;	// 使用アイテム
		}

		// アイテムのロック状態 (ItemDataSet.nLockState)
		public const int NONE = 0;
		public const int LOCK = 1;

		// アイテムのフラグ (ItemDataSet.nFlag)
		public const int FLAG_DONT_SELL				= GameDataSet.ITEM_FLAG_NOSELL;	// 売却不可
		public const int FLAG_DONT_SELL_BY_SYSTEM	= 0x08;							// システムが売却させないもの

		// 所持品の一覧に出す特別なアイテム (アイテムIDとアイテム元IDは同じ値)
		public const int SC_ID_ITEM_COIN		= 0x7FFFFF01;	// コイン
		public const int SC_ID_ITEM_BALLS_TIDY	= 0x7FFFFF02;	// ボール
		public const long COIN_ITEM_ID			= SC_ID_ITEM_COIN;
		public const long BALLS_TIDY_ITEM_ID	= SC_ID_ITEM_BALLS_TIDY;

		// メッセージID
		public const int GM_ID_NUM	= 10600;	// 個数の単位
		public const int MI_ID_ROND	= 10601;	// お金の単位

		// メッセージID (int にして Util.getGameMessage に渡す)
		public enum STR
		{
			QUEST_INFO_MESSAGE		= 10500,	// クエスト情報の案内
			ENEMY_PROCESS_MESSAGE	= 10501,	// 敵の行動中の案内
		}

		// ログの種類 (Utilwl3d.log のレベル)
		public static class LOG_TYPE
		{
			public const int ERROR			= belmelin.Utilwl3d.LOG_ERROR;
			public const int PROGRAM_ERROR	= belmelin.Utilwl3d.LOG_ERROR;
		}

		// 効果音の優先度 (CSEManager のチャンネル)
		public enum ESoundPriority
		{
			SE_BATTLE = 2,	// 戦闘
		}
	}
}

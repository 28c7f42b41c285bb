namespace misaRex
{
	public static class ConstParameter
	{
		// コマンドID: ゲーム中のメニュー (GameMenu、別名 ci) の項目が実行するもの
		public enum COMMAND_ID
		{
			ITEM,				// アイテム
			EQUIP,				// 装備
			DRESSUP,			// ドレスアップ
			STATUS,				// ステータス
			SKILL,				// スキル (スキルウィンドウ)
			SKILL_TREE,			// スキルツリー
			SKILL_LIST,			// スキル一覧と転職
			PASSIVE,			// 恩恵 (パッシブスキル)
			STAT_ALLOCATION,	// ステータス振り分け
			PARTY,				// パーティ
			PARTY_RECRUIT,		// パーティ募集
			FINDER,				// ファインダー
			QUEST,				// 冒険の書 (クエスト)
			ACHIEVEMENT,		// 達成
			DEFENSIVE_WAR,		// 防衛戦
			OPTION,				// オプション
			SUCCESSION_SKILL,	// 恩恵スキル (引き継ぎスキル)
			WARP_LIST,			// ワープ一覧 (今いるワールドエリアの地点へワープ)
			GACHA,				// ガチャ
		}
	}
}

namespace util
{
	// ガシャ画面のメッセージID (Util.getGameMessage に渡す)
	public static class MESSAGE_ID
	{
		public const int GACHA_STATUS_CHECK	= 10300;	// ステータスを見る
		public const int GACHA_CHARA_CHECK	= 10301;	// キャラクターを見る
		public const int GACHA_STAR_NUM		= 10302;	// 星の数
	}
}

// ステータスポイント画面のメッセージID
public static class MessageId
{
	// メッセージID (int にして Util.getGameMessage に渡す)
	public enum CODE
	{
		STATPOINT_NAME_ATK		= 10100,	// 攻撃
		STATPOINT_NAME_DEF		= 10101,	// 防御
		STATPOINT_NAME_MAT		= 10102,	// 魔法攻撃
		STATPOINT_NAME_HEL		= 10103,	// 回復
		STATPOINT_NAME_RSL		= 10104,	// 抵抗
		STATPOINT_NAME_HIT		= 10105,	// 命中
		STATPOINT_NAME_AVO		= 10106,	// 回避
		STATPOINT_NAME_CRI		= 10107,	// クリティカル
		STATPOINT_NAME_MGC		= 10108,	// 魔法クリティカル
		STATPOINT_NAME_RES		= 10109,	// 残りポイント
		STATPOINT_NAME_RSC		= 10110,	// クリティカル抵抗
		STATPOINT_OSUSUME		= 10111,	// おすすめ
		STATPOINT_SUBMIT		= 10112,	// 決定
	}
}

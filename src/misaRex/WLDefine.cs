/*
 * Holds one game-wide constant, the number of party member slots.
 */
namespace misaRex
{
	// ゲーム全体の上限値
	public static class WLDefine
	{
		public const int PARTY_MEMBER_SLOT_MAX = 4;		// パーティーの人数
	}
}

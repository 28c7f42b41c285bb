/*
 * Each of the three setters, for players, monsters and NPCs, has an empty body and ignores its
 * flag.
 */
namespace misaRex
{
	/// <summary>
	/// 攻撃の保持とエフェクト: キャラクター頭上の名前表示の設定の変更を受ける (名前の表示は無い)
	/// </summary>
	public class AttackKeepAndEffect
	{
		public void setUpdateDispNamePC(bool disp)
		{
		}

		public void setUpdateDispNameMonster(bool disp)
		{
		}

		public void setUpdateDispNameNPC(bool disp)
		{
		}
	}
}

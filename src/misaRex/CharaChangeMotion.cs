namespace misaRex
{
	/// <summary>
	/// キャラクタービューでタップ等によりモデルのモーションを順に切り替える
	/// </summary>
	public class CharaChangeMotion
	{
		// 切り替えるモーション (StatAllocationCharaViewControl が使うモーション番号)
		private static readonly int[] MOTION_TABLE = { 15, 63, 65, 67, 68, 71, 72 };

		private int m_index = -1;		// 再生中のモーションの MOTION_TABLE の位置

		/// <summary>
		/// モーションを切り替える (dir: 負なら前、それ以外は次)
		/// </summary>
		public void changeCharaMotion(eko3DEngine.EKOPlayerCharacter chara, int dir)
		{
			if (chara == null)
			{
				return;
			}
			if (dir < 0)
			{
				m_index = (m_index <= 0) ? MOTION_TABLE.Length - 1 : m_index - 1;
			}
			else
			{
				m_index = (m_index + 1) % MOTION_TABLE.Length;
			}
			chara.changeCutsceneMotion(MOTION_TABLE[m_index], false, true);
		}
	}
}

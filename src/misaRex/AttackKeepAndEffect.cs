namespace misaRex
{
	/// <summary>
	/// 攻撃の保持とエフェクト: キャラクター頭上の名前表示の設定を持つ
	/// </summary>
	public class AttackKeepAndEffect
	{
		private bool m_dispNamePC		= true;
		private bool m_dispNameMonster	= true;
		private bool m_dispNameNPC		= true;
		private bool m_updateDispName	= false;	// 名前表示の設定が変わった (表示側の更新待ち)

		public void setUpdateDispNamePC(bool disp)
		{
			m_dispNamePC = disp;
			m_updateDispName = true;
		}

		public void setUpdateDispNameMonster(bool disp)
		{
			m_dispNameMonster = disp;
			m_updateDispName = true;
		}

		public void setUpdateDispNameNPC(bool disp)
		{
			m_dispNameNPC = disp;
			m_updateDispName = true;
		}

		/// <summary>
		/// グループ(1:PC 16:モンスター 64:NPC)の名前を表示するか
		/// </summary>
		public bool isDispName(int characterGroupId)
		{
			switch (characterGroupId)
			{
			case 1:		return m_dispNamePC;
			case 16:	return m_dispNameMonster;
			case 64:	return m_dispNameNPC;
			}
			return true;
		}

		/// <summary>
		/// 名前表示の設定が変わっていれば true を返して変更フラグを下ろす
		/// </summary>
		public bool checkUpdateDispName()
		{
			bool ret = m_updateDispName;
			m_updateDispName = false;
			return ret;
		}
	}
}

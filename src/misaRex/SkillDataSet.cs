using wrap;

namespace misaRex
{
	/// <summary>
	/// スキル1つ分の情報 (サーバーのスキル一覧から入る)。
	/// </summary>
	public class SkillDataSet
	{
		/// <summary>恩恵 (引き継ぎ) の種類</summary>
		public enum InheritType
		{
			None		= 0,	// 引き継がない
			Automatic	= 1,	// 自動で引き継ぐ
			Selectable	= 2,	// 選んで引き継ぐ
		}

		public int			m_id;
		public String		m_name = new String();
		public String		m_skillInfo = new String();		// 説明
		public int			m_iconId;						// アイコン番号 (1から)
		public int			m_skillType;					// 1:戦闘用
		public int			m_skillEffectType;				// 効果の種類 (リキャストバーの色)
		public int			m_targetType;					// GameDataSet.SKILLTGT_TYPE_*
		public int			m_subTargetType;				// GameDataSet.SKILLSUBTGT_TYPE_*
		public int			m_targetRange;					// 射程 (負なら無制限)
		public int			m_needMana;						// 消費MP
		public int			m_needEp;						// 消費属性チャージ (GameDataSet.ELEMENTAL_CHARGE_ONE が 1.0)
		public int			m_buffLine;						// リキャストを共有する系統 (0:なし)
		public InheritType	m_inheritType = InheritType.None;

		public int getId()				{ return m_id; }
		public String getName()			{ return m_name; }
		public String getSkillInfo()	{ return m_skillInfo; }
		public int getIconId()			{ return m_iconId; }
		public int getBuffLine()		{ return m_buffLine; }

		/// <summary>属性チャージを使うスキルか</summary>
		public bool isElementalCharge()	{ return m_needEp > 0; }
	}
}

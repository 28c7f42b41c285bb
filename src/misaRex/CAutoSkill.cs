/*
 * Each call to getActionSkill or isActionSkill runs select. select clears one shared ActionSkill
 * and walks the game data's skill view list in order. It skips entries that are null, whose skill
 * type is not 1, or that isSkillEnable does not report as OK. It keeps the first usable skill, but
 * a usable burst replaces it and ends the scan. The same object comes back every time and is
 * overwritten by the next call.
 */
namespace misaRex
{
	/// <summary>
	/// 自動スキル: 覚えているスキルの中から、今使える戦闘用スキルを1つ選ぶ。
	/// 属性チャージで撃てるバーストスキル (消費が ELEMENTAL_CHARGE_ONE 以上) を先に選ぶ。
	/// </summary>
	public class CAutoSkill
	{
		/// <summary>選んだ行動 (スキルもアイテムも 0 なら無し)</summary>
		public class ActionSkill
		{
			public int			m_skillId;
			public int			m_itemId;
			public bool			m_elementalCharge;		// 属性バースト
			public int			m_skillEffectType;
			public wrap.String	m_name = new wrap.String();
		}

		/// <summary>
		/// One instance reused for every query, so a reference kept by a caller changes on the next
		/// getActionSkill or isActionSkill call.
		/// </summary>
		private ActionSkill m_actionSkill = new ActionSkill();

		/// <summary>今使う行動を選び直して返す</summary>
		public ActionSkill getActionSkill()
		{
			select();
			return m_actionSkill;
		}

		public bool isActionSkill()
		{
			ActionSkill a = getActionSkill();
			// select never sets m_itemId to anything but 0, so here only a found skill makes this
			// true.
			return a.m_skillId != 0 || a.m_itemId != 0;
		}

		private void select()
		{
			m_actionSkill.m_skillId = 0;
			m_actionSkill.m_itemId = 0;
			m_actionSkill.m_elementalCharge = false;
			m_actionSkill.m_skillEffectType = 0;
			m_actionSkill.m_name = new wrap.String();

			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			SkillDataSet[] list = (gds != null) ? gds.getSkillViewList() : null;
			// Missing game data or a null list leaves the just-cleared, empty action.
			if (list == null)
			{
				return;
			}
			SkillDataSet found = null;
			for (int i = 0; i < list.Length; i++)
			{
				SkillDataSet sds = list[i];
				if (sds == null || sds.m_skillType != 1 || gds.isSkillEnable(sds.getId(), true, true, true) != GameDataSet.SkillEnableResult.OK)
				{
					continue;
				}
				bool burst = sds.isElementalCharge() && sds.m_needEp >= GameDataSet.ELEMENTAL_CHARGE_ONE;
				// Example: [A usable, B usable burst] picks B and stops; [A usable, C usable]
				// keeps A, the first one.
				if (found == null || burst)
				{
					found = sds;
					if (burst)
					{
						break;
					}
				}
			}
			if (found != null)
			{
				m_actionSkill.m_skillId = found.getId();
				m_actionSkill.m_elementalCharge = found.isElementalCharge() && found.m_needEp >= GameDataSet.ELEMENTAL_CHARGE_ONE;
				m_actionSkill.m_skillEffectType = found.m_skillEffectType;
				m_actionSkill.m_name = found.getName();
			}
		}
	}
}

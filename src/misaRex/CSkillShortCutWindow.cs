namespace misaRex
{
	/// <summary>
	/// スキル一覧画面 (SkillWindowControl) とショートカットが引くスキル: 表示用のスキル一覧 (GameDataSet の一覧) の
	/// 番号か スキルID で SkillDataSet を返す。
	/// </summary>
	public class CSkillShortCutWindow
	{
		/// <summary>表示用のスキル一覧の index 番目 (無ければ null)</summary>
		public SkillDataSet getSkillDataSet(int index)
		{
			SkillDataSet[] list = getGameDataSet().getSkillViewList();
			if (list == null || index < 0 || index >= list.Length)
			{
				return null;
			}
			return list[index];
		}

		/// <summary>表示用のスキル一覧からスキルIDで探す (無ければ null)</summary>
		public SkillDataSet getSkillDataSetFromSkillId(int skillId)
		{
			SkillDataSet[] list = getGameDataSet().getSkillViewList();
			if (list != null)
			{
				for (int i = 0; i < list.Length; i++)
				{
					if (list[i] != null && list[i].getId() == skillId)
					{
						return list[i];
					}
				}
			}
			return null;
		}

		private static GameDataSet getGameDataSet()
		{
			return (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}
	}
}

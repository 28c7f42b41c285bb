using misaRex;

/// <summary>
/// ステータス値から能力値を見積もる (ステータス配分画面で、振り分けた後の増え方を見せる)。
/// 係数はサーバーが送る計算用の値 (PlayerDataSet.m_cal*、SV_PLSTATUS_CAL_*)。率は % で持つ。
/// </summary>
public static class CalcStatusUtil
{
	/// <summary>最大HP: (レベル分 + VIT×10) × 職業の率</summary>
	public static int calcMAXHP(PlayerDataSet pds, int vit)
	{
		return (pds.m_calLevelHp + vit * 10) * pds.m_calJobHpRate / 100;
	}

	/// <summary>最大MP: (レベル分 + INT×5 + MND×5) × 職業の率</summary>
	public static int calcMAXMP(PlayerDataSet pds, int intPoint, int mnd)
	{
		return (pds.m_calLevelMp + intPoint * 5 + mnd * 5) * pds.m_calJobMpRate / 100;
	}

	/// <summary>攻撃力: レベル分 + STR×2 + 武器ATK × STR補正率 × 振り分けたSTR</summary>
	public static int calcATK(PlayerDataSet pds, int str, int addStr)
	{
		return pds.m_calLevelAtk + str * 2 + pds.m_calEquipWeaponAtk * pds.m_calAdjustStrRate * addStr / 10000;
	}

	/// <summary>防御力: (レベル分 + VIT×2 + AGI) × 職業の率</summary>
	public static int calcDEFENCE(PlayerDataSet pds, int vit, int agi)
	{
		return (pds.m_calLevelDefence + vit * 2 + agi) * pds.m_calJobDefenceRate / 100;
	}

	/// <summary>魔法攻撃力: レベル分 + INT×2</summary>
	public static int calcMATK(PlayerDataSet pds, int intPoint)
	{
		return pds.m_calLevelAtk + intPoint * 2;
	}

	/// <summary>回復量: MND×2</summary>
	public static int calcHEAL(PlayerDataSet pds, int mnd)
	{
		return mnd * 2;
	}

	/// <summary>クリティカル耐性: 基本値 + STR/2</summary>
	public static int calcRST_CRITICAL(PlayerDataSet pds, int str)
	{
		return pds.m_calRstCritical + str / 2;
	}

	/// <summary>状態異常耐性: MND/2</summary>
	public static int calcRESIST(PlayerDataSet pds, int mnd)
	{
		return mnd / 2;
	}

	/// <summary>回避率: 基本値 + AGI/2</summary>
	public static int calcAVOID(PlayerDataSet pds, int agi)
	{
		return pds.m_calAvoidRate + agi / 2;
	}

	/// <summary>命中: DEX×2</summary>
	public static int calcHIT(PlayerDataSet pds, int dex)
	{
		return dex * 2;
	}

	/// <summary>物理クリティカル発生率: 基本値 + DEX/4</summary>
	public static int calcHIT_CRITICAL(PlayerDataSet pds, int dex)
	{
		return pds.m_calCriticalHitRate + dex / 4;
	}

	/// <summary>魔法クリティカル発生率: 基本値 + DEX/4</summary>
	public static int calcMAGIC_CRITICAL(PlayerDataSet pds, int dex)
	{
		return pds.m_calCriticalMagicRate + dex / 4;
	}
}

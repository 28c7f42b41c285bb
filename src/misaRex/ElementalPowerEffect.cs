namespace misaRex
{
	/// <summary>
	/// 属性力の反映値 (SV_PLSTATUS_ELEMENTAL_POWER_EFFECT)。PlayerDataSet が属性ごとに Data を持つ。
	/// </summary>
	public class ElementalPowerEffect
	{
		/// <summary>属性1つ分</summary>
		public class Data
		{
			public int m_effectRate;	// 反映率 (%)
		}
	}
}

namespace misaRex
{
	/// <summary>
	/// エリアワープの行き先 (GameDataSet.m_areaWarpDataList)。GameDataSet が配列を持つだけで、呼び出し側が使うメンバーは無い。
	/// </summary>
	public class AreaWarpData
	{
	}
}

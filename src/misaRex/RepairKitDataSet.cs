namespace misaRex
{
	/// <summary>
	/// 修理キットの情報 (GameDataSet.m_repairKitDataSetList の要素)。今の呼び出し元はメンバーを読まない。
	/// </summary>
	public class RepairKitDataSet
	{
	}
}

namespace misaRex
{
	/// <summary>
	/// ブースト情報 (GameDataSet.m_boostItemInfo)。今の呼び出し元はメンバーを読まない。
	/// </summary>
	public class BoostItemInfo
	{
	}
}

namespace misaRex
{
	/// <summary>
	/// ドレスアップ処理の結果コード (GameDataSet.m_dressupApiResult)。
	/// </summary>
	public class CDressup
	{
		public enum DRESSUP_ERROR
		{
			NONE = 0,
		}
	}
}

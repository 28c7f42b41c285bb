namespace misaRex
{
	/// <summary>
	/// ヘイトの線 (GameDataSet.m_linkLine, m_myLinkLine)。GameDataSet が参照を持つだけで、呼び出し側が使うメンバーは無い。
	/// </summary>
	public class CHateLine
	{
	}
}

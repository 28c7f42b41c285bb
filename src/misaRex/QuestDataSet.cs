namespace misaRex
{
	/// <summary>
	/// クエストの位置情報 (GameDataSet.m_QuestList)。GameDataSet が配列を持つだけで、呼び出し側が使うメンバーは無い。
	/// </summary>
	public class QuestDataSet
	{
	}
}

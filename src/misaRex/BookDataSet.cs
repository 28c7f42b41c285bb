namespace misaRex
{
	/// <summary>
	/// アプリコレ用の本のデータ (GameDataSet.m_bookList)。GameDataSet が配列を持つだけで、呼び出し側が使うメンバーは無い。
	/// </summary>
	public class BookDataSet
	{
	}
}

namespace drawLib
{
	/// <summary>
	/// システムログ・チャットログの表示制御。GameDataSet の private フィールドの型としてだけ使われ、メンバーを使う呼び出し元はない。
	/// </summary>
	public class LogController
	{
	}
}

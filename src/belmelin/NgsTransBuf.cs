namespace belmelin
{
	/// <summary>
	/// 分割受信データの受け皿。GameDataSet のフィールドの型としてだけ使われ、メンバーを使う呼び出し元はない。
	/// </summary>
	public class NgsTransBuf
	{
	}
}

namespace parser
{
	/// <summary>
	/// 読み込まれたリソースの基底 (collision から名前だけ参照される; メンバの呼び出しは無い)
	/// </summary>
	public class Resource
	{
	}
}

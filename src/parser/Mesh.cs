namespace parser
{
	/// <summary>
	/// メッシュリソース (collision から名前だけ参照される; メンバの呼び出しは無い)
	/// </summary>
	public class Mesh : Resource
	{
	}
}

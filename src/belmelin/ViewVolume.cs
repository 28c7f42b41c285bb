namespace belmelin
{
	/// <summary>
	/// 3Dエンジンの視錐台。IEKO3DEngine.getViewVolume の戻り値の型としてだけ使われ、メンバーを読む呼び出し元はない。
	/// </summary>
	public class ViewVolume
	{
	}
}

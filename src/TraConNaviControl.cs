/// <summary>
/// 操作方法(トラディショナルコントローラー)のナビゲーション
/// </summary>
public class TraConNaviControl
{
	/// <summary>
	/// ナビの表示範囲 (MenuNavi.registerTraConOperation に渡す)
	/// </summary>
	public enum DispMode
	{
		All,	// 全ての操作説明
	}
}

namespace misaRex
{
	/// <summary>
	/// ドレスアップボックスの結果コード (負の値がエラー)。
	/// </summary>
	public class CDressupBoxWindow
	{
		public enum Error
		{
			LinkSetItemId = -1,		// リンクセットのアイテムがない
		}
	}
}

/// <summary>
/// 小さな情報ダイアログの設定値。UI_MessageDialog.Clear に渡す枠の種類。
/// </summary>
public class GuiSmallDialog
{
	public static class InfoParam
	{
		public const int SYSTEM = 1;	// システムからのお知らせの枠
	}
}

namespace drawLib
{
	/// <summary>
	/// 画面右のショートカットアイコン1つ分の表示制御。GameMenuがアイコンの数だけ作って持つ。
	/// </summary>
	public class GuiShortCutControl
	{
	}
}

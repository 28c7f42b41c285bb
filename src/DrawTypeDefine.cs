/// <summary>
/// 描画の配置の定義: 基本UIのレイアウトID とレイアウトの向き (CBaseUILayout が使う)。
/// </summary>
public static class DrawTypeDefine
{
	public enum LAYOUTID_BASEUI
	{
		MENU_STATUSBAR_SHORTCUT,	// ステータスバーのショートカット
		MENU_ATTACKBUTTON,			// 攻撃ボタン
	}

	public enum LAYOUT_TYPE
	{
		HORIZONTAL,		// 横並び
		VERTICAL,		// 縦並び
	}
}

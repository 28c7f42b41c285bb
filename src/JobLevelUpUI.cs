/// <summary>
/// 職業レベルアップ画面の定義のうち呼び出し側が使うもの: 振り分けるポイントの種類 (ステータス配分の一覧の並び順)。
/// </summary>
public class JobLevelUpUI
{
	public enum POINT_KIND
	{
		STR = 0,
		VIT = 1,
		INT = 2,
		MND = 3,
		AGI = 4,
		DEX = 5,
	}
}

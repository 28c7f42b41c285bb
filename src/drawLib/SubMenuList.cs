namespace drawLib
{
	/// <summary>
	/// スキルショートカットのサブメニュー。GameMenuが参照を持つだけで、項目は持たない。
	/// </summary>
	public class SubMenuList
	{
	}
}

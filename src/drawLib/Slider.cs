namespace drawLib
{
	/// <summary>
	/// メニューのスライダー。GameMenuが参照を持つだけで、項目は持たない。
	/// </summary>
	public class Slider
	{
	}
}

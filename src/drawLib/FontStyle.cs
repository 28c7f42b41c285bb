/*
 * Font styles in which BoldAndItalic equals Bold plus Italic (1 + 2).
 */
namespace drawLib
{
	/// <summary>文字の字体。</summary>
	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3,
	}
}

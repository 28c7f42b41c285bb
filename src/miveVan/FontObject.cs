/*
 * Measures text for layout without drawing anything. The height is the stored size. A string's
 * width adds half the size for each half-width character and the full size for any other
 * character. size / 2 is integer division, so a size of 15 counts 7.
 */
namespace miveVan
{
	/// <summary>
	/// 描画の代役: フォントの寸法だけを持つ。文字幅は半角 (ASCII・半角カナ) がサイズの半分、それ以外がサイズ分。
	/// 字体 (FontStyle) による幅の違いは見ない。
	/// </summary>
	public class FontObject
	{
		private readonly int m_size;

		public FontObject(int size)
		{
			m_size = size;
		}

		public int getHeight() { return m_size; }

		public int getBBoxWidth(string s) { return getBBoxWidth(s, m_size, drawLib.FontStyle.Normal); }

		public int getBBoxWidth(string s, int size, drawLib.FontStyle style)
		{
			if (s == null) return 0;
			int w = 0;
			foreach (char c in s) w += belmelin.Utilwl3d.isHankaku(c) ? size / 2 : size;
			return w;
		}
	}
}

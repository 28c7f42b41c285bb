/*
 * Wraps text by measured width: insertCR adds up each character's bbox width and inserts a newline
 * before any character that would push the line past maxWidth. Existing newlines reset the running
 * width, and a null string returns null.
 */
using System.Text;

namespace drawLib
{
	/// <summary>
	/// 描画の代役: 文字幅を測るフォント (寸法は miveVan.FontObject)。行の折り返しも計算する。
	/// </summary>
	public class Font : miveVan.FontObject
	{
		public Font(int size) : base(size)
		{
		}

		// 1行の幅が maxWidth を超えないよう改行を入れる (もとの改行はそのまま)
		public string insertCR(string s, int maxWidth)
		{
			if (s == null) return null;
			StringBuilder sb = new StringBuilder();
			int lineW = 0;
			foreach (char c in s)
			{
				if (c == '\n')
				{
					sb.Append(c);
					lineW = 0;
					continue;
				}
				int w = base.getBBoxWidth(c.ToString());
				// The lineW > 0 check keeps a single over-wide character on its own line instead
				// of producing an empty line.
				if (lineW > 0 && lineW + w > maxWidth)
				{
					sb.Append('\n');
					lineW = 0;
				}
				sb.Append(c);
				lineW += w;
			}
			return sb.ToString();
		}
	}
}

/*
 * Maps each half-width katakana code point to its full-width form by its offset into ZENKAKU. A
 * following voiced or semi-voiced mark is folded into the previous kana where a combined form
 * exists.
 */
using System.Text;

namespace util
{
	/// <summary>
	/// 半角カナを全角カナにする (濁点・半濁点は前の文字と合わせる)。ほかの文字はそのまま。
	/// </summary>
	public static class KanaConv
	{
		// U+FF61 (｡) から U+FF9F (ﾟ) までの全角
		private const string ZENKAKU =
			"。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン゛゜";
		private const string DAKUON_SRC = "カキクケコサシスセソタチツテトハヒフヘホウ";
		private const string DAKUON_DST = "ガギグゲゴザジズゼゾダヂヅデドバビブベボヴ";
		private const string HANDAKUON_SRC = "ハヒフヘホ";
		private const string HANDAKUON_DST = "パピプペポ";

		public static string ConvertToZenkaku(string src)
		{
			if (src == null)
			{
				return null;
			}
			StringBuilder sb = new StringBuilder(src.Length);
			foreach (char c in src)
			{
				if (c < '\uFF61' || c > '\uFF9F')
				{
					sb.Append(c);
					continue;
				}
				char z = ZENKAKU[c - '\uFF61'];
				// Example: U+FF76 is offset 21 and gives カ; a following U+FF9E gives ゛, and
				// because カ is at index 0 of DAKUON_SRC it is replaced by ガ. A mark with no
				// matching kana before it is kept as a separate character.
				if (sb.Length > 0 && (z == '゛' || z == '゜'))
				{
					char prev = sb[sb.Length - 1];
					int i = (z == '゛') ? DAKUON_SRC.IndexOf(prev) : HANDAKUON_SRC.IndexOf(prev);
					if (i >= 0)
					{
						sb[sb.Length - 1] = (z == '゛') ? DAKUON_DST[i] : HANDAKUON_DST[i];
						continue;
					}
				}
				sb.Append(z);
			}
			return sb.ToString();
		}

		public static wrap.String ConvertToZenkaku(wrap.String src)
		{
			if (src == null)
			{
				return null;
			}
			return new wrap.String(ConvertToZenkaku(src.ToString()));
		}
	}
}

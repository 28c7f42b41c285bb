/*
 * Converts message format codes into NGUI label markup in one left-to-right pass, tracking whether
 * a color tag is open so it can be closed. For example, "@cFF0000red@cdefault" becomes
 * "[FF0000]red[-]".
 */
using System.Text;

namespace util
{
	/// <summary>
	/// メッセージの書式コード (drawLib.FormatText が読むもの) を NGUI のラベルの書式にする。
	/// @@ → @、@n・@p → 改行、@cRRGGBB → [RRGGBB]、@cdefault → [-]、@l・@h (罫線) → 改行、
	/// @dN・@de (段落) と @m[...] (マーカー) は取り除く。
	/// </summary>
	public static class FormatTextCodeToNGUICode
	{
		public static string ConvertToNGUICode(wrap.String src)
		{
			if (src == null)
			{
				return string.Empty;
			}
			string s = src.ToString();
			StringBuilder sb = new StringBuilder(s.Length);
			bool colorOpen = false;
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				// A lone @ at the end of the text is copied as it is.
				if (c != '@' || i + 1 >= s.Length)
				{
					sb.Append(c);
					continue;
				}
				char code = s[++i];
				switch (code)
				{
				case '@':
					sb.Append('@');
					break;
				case 'n':
				case 'p':
					sb.Append('\n');
					break;
				case 'l':
				case 'h':
					// Rule codes add a newline only when the output is not empty and doesn't
					// already end in one.
					if (sb.Length > 0 && sb[sb.Length - 1] != '\n')
					{
						sb.Append('\n');
					}
					break;
				case 'c':
					if (i + 7 < s.Length && string.Compare(s, i + 1, "default", 0, 7, true) == 0)
					{
						if (colorOpen)
						{
							sb.Append("[-]");
							colorOpen = false;
						}
						i += 7;
					}
					else if (i + 6 < s.Length)
					{
						// Closing the previous color first keeps at most one color open; the six
						// characters are copied without checking that they are hex.
						if (colorOpen)
						{
							sb.Append("[-]");
						}
						sb.Append('[').Append(s, i + 1, 6).Append(']');
						colorOpen = true;
						i += 6;
					}
					break;
				case 'd':
					if (i + 1 < s.Length)
					{
						i++;
					}
					break;
				case 'm':
				{
					int end = s.IndexOf(']', i + 1);
					if (end > i)
					{
						i = end;
					}
					break;
				}
				default:
					// For an unknown code the @ is dropped, and the following character is output
					// normally on the next pass of the loop.
					i--;
					break;
				}
			}
			if (colorOpen)
			{
				sb.Append("[-]");
			}
			return sb.ToString();
		}
	}
}

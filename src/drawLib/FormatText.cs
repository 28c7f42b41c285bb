/*
 * Parses a markup string into styled text segments and lays them out into pages and rows for
 * drawing with a font object. setText must run first: it splits the text on '@' commands into
 * TextFormatOne segments grouped into PageFormatData pages, and fills a plain-text copy. preDraw
 * then measures each segment against a width and height limit, wrapping rows and splitting pages
 * into DrawTextFormatOne pieces. It caches these in m_drawFormatData together with the limits
 * used. draw renders those pieces from a chosen page and row, filling the m_drawMarker counts that
 * checkDrawMarker and countDrawMarker read afterwards, while calcTextSize repeats the layout
 * arithmetic only to report the size the text would need.
 */
using System;
using UnityEngine;

namespace drawLib
{
	public class FormatText
	{
		public FormatText()
		{
		}

		/// <summary>
		/// Raw markup last accepted by setText; m_plainText holds the same text with commands
		/// removed, '@@' kept as '@' and each line or page break turned into '\n'.
		/// </summary>
		private wrap.String m_text;

		private wrap.String m_plainText;

		/// <summary>
		/// The cached layout is dropped only when the new size differs from the size preDraw last
		/// used, so assigning the same value again does not force a relayout.
		/// </summary>
		public int fontSize
		{
			get
			{
				return this.m_fontSize;
			}
			set
			{
				this.m_fontSize = value;
				if (this.m_fontSize != this.m_drawFontSize)
				{
					this.clearDrawFormatData();
				}
			}
		}

		private int m_fontSize = 20;

		/// <summary>
		/// Same rule as fontSize: a style differing from the one the cached layout used drops that
		/// layout.
		/// </summary>
		public FontStyle fontStyle
		{
			get
			{
				return this.m_fontStyle;
			}
			set
			{
				this.m_fontStyle = value;
				if (this.m_fontStyle != this.m_drawFontStyle)
				{
					this.clearDrawFormatData();
				}
			}
		}

		private FontStyle m_fontStyle;

		public miveVan.FontEffect fontEffect
		{
			get
			{
				return this.m_fontEffect;
			}
			set
			{
				this.m_fontEffect = value;
			}
		}

		/// <summary>
		/// This effect is passed to every GuiManager.drawString call made by draw.
		/// </summary>
		private miveVan.FontEffect m_fontEffect = miveVan.FontEffect.Outline;

		/// <summary>
		/// Width-independent result of setText; null until a parse succeeds.
		/// </summary>
		private FormatText.FormatData m_formatData;

		private bool m_replacePtoN;

		/// <summary>
		/// Laid-out pages from preDraw; they are reused only while w, h, spH, fontScale, font size
		/// and style match the key fields stored after the last layout.
		/// </summary>
		private FormatText.DrawFormatData m_drawFormatData;

		private int m_limitW;

		private int m_limitH;

		private int m_spH;

		private float m_fontScale = 1f;

		private int m_drawFontSize;

		private FontStyle m_drawFontStyle;

		/// <summary>
		/// Maps a marker string to the number of times the latest draw call reached a piece
		/// carrying it.
		/// </summary>
		private wrap.Hashtable m_drawMarker = new wrap.Hashtable();

		public void clear()
		{
			this.m_text = null;
			this.m_plainText = null;
			this.m_formatData = null;
			this.m_drawFormatData = null;
			this.m_limitW = 0;
			this.m_limitH = 0;
			this.m_spH = 0;
			this.m_fontScale = 1f;
			this.m_drawFontSize = 0;
			this.m_drawMarker.clear();
		}

		public int getPageNum()
		{
			return (this.m_formatData != null && this.m_formatData.m_pageList != null) ? this.m_formatData.m_pageList.Length : 0;
		}

		public FormatText.PageFormatData getPageFormatData(int pageIndex)
		{
			if (this.m_formatData == null || this.m_formatData.m_pageList == null)
			{
				return null;
			}
			if (pageIndex < 0 || pageIndex >= this.m_formatData.m_pageList.Length)
			{
				return null;
			}
			return this.m_formatData.m_pageList[pageIndex];
		}

		public int getDrawPageNum()
		{
			return (this.m_drawFormatData != null && this.m_drawFormatData.m_pageList != null) ? this.m_drawFormatData.m_pageList.Length : 0;
		}

		public FormatText.DrawPageFormatData getDrawPageFormatData(int pageIndex)
		{
			if (this.m_drawFormatData == null || this.m_drawFormatData.m_pageList == null)
			{
				return null;
			}
			if (pageIndex < 0 || pageIndex >= this.m_drawFormatData.m_pageList.Length)
			{
				return null;
			}
			return this.m_drawFormatData.m_pageList[pageIndex];
		}

		public bool empty()
		{
			return this.m_text == null || this.m_text.length == 0;
		}

		public int numTotalLine()
		{
			if (this.empty())
			{
				return 0;
			}
			if (this.m_formatData == null)
			{
				return 0;
			}
			return this.m_formatData.m_numBR + 1;
		}

		public int numTotalDrawLine()
		{
			if (this.empty())
			{
				return 0;
			}
			if (this.m_drawFormatData == null)
			{
				return 0;
			}
			return this.m_drawFormatData.m_numBR + 1;
		}

		/// <summary>
		/// Returns a fresh empty string rather than null before any setText, so callers can use the
		/// result directly.
		/// </summary>
		public wrap.String getPlainText()
		{
			if (this.m_plainText == null)
			{
				return new wrap.String();
			}
			return this.m_plainText;
		}

		public wrap.String getText()
		{
			if (this.m_text == null)
			{
				return new wrap.String();
			}
			return this.m_text;
		}

		public bool setText(wrap.String text)
		{
			return this.setText(text, false);
		}

		public bool setText(wrap.String text, bool replacePtoN)
		{
			if (text == null)
			{
				return false;
			}
			// Both results are cleared before parsing, so after a failed parse getPageNum is 0
			// while m_text and m_plainText already hold the new input.
			this.m_formatData = null;
			this.m_drawFormatData = null;
			this.m_text = text;
			this.m_plainText = new wrap.String();
			this.m_replacePtoN = replacePtoN;
			this.m_drawMarker.clear();
			// CR and LF are stripped, so only '@n' (or '@p' in replace mode) produces a line
			// break; physical newlines in the source have no effect.
			wrap.String src = belmelin.Utilwl3d.replaceString(text, "\r", string.Empty);
			src = belmelin.Utilwl3d.replaceString(src, "\n", string.Empty);
			wrap.Vector pageList = new wrap.Vector();
			wrap.Vector textList = new wrap.Vector();
			// The current segment. Whenever a break, colour change, decoration or marker needs a
			// boundary, a copy made by the copy constructor is appended; the copy keeps colour and
			// indent.
			FormatText.TextFormatOne textFormatOne = new FormatText.TextFormatOne();
			textList.addElement(textFormatOne);
			int errorCount = 0;
			int lineIndex = 0;
			// pageBR counts breaks within the page being built and totalBR across the whole text;
			// numChars counts visible characters of the current page.
			int pageBR = 0;
			int totalBR = 0;
			int numChars = 0;
			// colorIndex holds the list size right after the last colour change, so '@l' and '@h'
			// can tell whether that change applies to the entry they mark.
			int colorIndex = 0;
			FormatText.DataType dataType = FormatText.DataType.NONE;
			wrap.String paragraph = new wrap.String();
			for (int i = 0; i < src.length && errorCount == 0; i++)
			{
				char c = src.charAt(i);
				if (c == '@')
				{
					i++;
					// A lone '@' at the end is logged and ends the loop without raising
					// errorCount, so the parse still succeeds without it.
					if (i >= src.length)
					{
						belmelin.Utilwl3d.log(4, "error!");
						break;
					}
					c = src.charAt(i);
					switch (c)
					{
					case '@':
						textFormatOne.m_text += c;
						this.m_plainText += c;
						dataType = FormatText.DataType.TEXT;
						numChars++;
						break;
					// '@n' ends the current segment with m_br 1 and continues in a copy, which
					// carries an active indent forward as m_alignParagraph.
					case 'n':
						textFormatOne.m_br = 1;
						textFormatOne = new FormatText.TextFormatOne(textFormatOne);
						textList.addElement(textFormatOne);
						dataType = FormatText.DataType.BR;
						this.m_plainText += '\n';
						totalBR++;
						pageBR++;
						break;
					case 'p':
						if (replacePtoN)
						{
							textFormatOne.m_br = 1;
							textFormatOne = new FormatText.TextFormatOne(textFormatOne);
							textList.addElement(textFormatOne);
							dataType = FormatText.DataType.BR;
							this.m_plainText += '\n';
							totalBR++;
							pageBR++;
						}
						else
						{
							// Closing a page drops the trailing segment when it has no text, no
							// decoration and no colour change, so "abc@p" stores one segment
							// rather than an empty second one.
							textFormatOne.m_br = 0;
							if (textFormatOne.empty() && !textFormatOne.m_changedColor)
							{
								textList.removeElementAt(textList.size() - 1);
							}
							FormatText.PageFormatData newPage = new FormatText.PageFormatData();
							newPage.m_textList = new FormatText.TextFormatOne[textList.size()];
							for (int m = 0; m < textList.size(); m++)
							{
								newPage.m_textList[m] = (FormatText.TextFormatOne)textList.elementAt(m);
							}
							textList.removeAllElements();
							newPage.m_numChars = numChars;
							newPage.m_numBR = pageBR;
							pageList.addElement(newPage);
							// The copy keeps colour and indent on the new page; lineIndex resets
							// so '@l' numbering restarts per page.
							textFormatOne = new FormatText.TextFormatOne(textFormatOne);
							textList.addElement(textFormatOne);
							dataType = FormatText.DataType.NONE;
							numChars = 0;
							pageBR = 0;
							lineIndex = 0;
							this.m_plainText += '\n';
						}
						break;
					case 'c':
					{
						// Six characters must follow 'c'; for "@cff8800" with i at the 'c' the
						// check needs i+7 <= length.
						if (i + 1 + 6 > src.length)
						{
							belmelin.Utilwl3d.log(4, "error! color length < 6 index=" + i + " text=" + src);
							errorCount++;
							break;
						}
						uint color = 0u;
						wrap.String code = src.substring(i + 1, i + 1 + 6);
						// A six-character prefix 'defaul' switches to matching the seven-character
						// word; the extra i++ plus the i += 6 below skip all seven letters.
						if (code.equals("defaul") || code.equals("DEFAUL"))
						{
							if (i + 1 + 7 > src.length)
							{
								belmelin.Utilwl3d.log(4, "error! 'defaul'! index=" + i + " text=" + src);
								errorCount++;
								break;
							}
							code = src.substring(i + 1, i + 1 + 7);
							if (code.equals("default") || code.equals("DEFAULT"))
							{
								color = 0u;
								i++;
							}
							else
							{
								belmelin.Utilwl3d.log(4, "error! not 'default'!");
								errorCount++;
								break;
							}
						}
						else
						{
							// Builds the colour four bits per digit, first digit highest: "ff8800"
							// yields 0xFF8800 before the top byte is added.
							for (int l = 0; l < 6; l++)
							{
								char hex = src.charAt(i + 1 + l);
								if (l > 0)
								{
									color <<= 4;
								}
								if (hex >= '0' && hex <= '9')
								{
									color |= hex - 48u;
								}
								else if (hex >= 'a' && hex <= 'f')
								{
									color |= hex - 97u + 10u;
								}
								else if (hex >= 'A' && hex <= 'F')
								{
									color |= hex - 65u + 10u;
								}
								else
								{
									belmelin.Utilwl3d.log(4, string.Concat(new object[]
									{
										"error! not color code '",
										code,
										"' index=",
										i,
										" text=",
										src
									}));
									errorCount++;
									// This break leaves only the for loop; the errorCount test
									// below then leaves the switch, and the outer loop condition
									// stops parsing.
									break;
								}
							}
							// Setting the top byte keeps every parsed colour non-zero, so it never
							// equals 0, the value that makes draw fall back to defaultColor.
							color |= 4278190080u;
						}
						if (errorCount > 0)
						{
							break;
						}
						// A segment that already has text is closed, so the new colour starts a
						// fresh segment; an empty one is just recoloured. m_changedColor keeps
						// such an empty segment from being dropped at a page end.
						if (textFormatOne.m_fontColor != color)
						{
							if (!textFormatOne.empty())
							{
								textFormatOne = new FormatText.TextFormatOne(textFormatOne);
								textList.addElement(textFormatOne);
							}
							textFormatOne.m_fontColor = color;
							textFormatOne.m_changedColor = true;
							colorIndex = textList.size();
						}
						// Skips the six code characters; the loop's i++ then moves past the last
						// one.
						i += 6;
						break;
					}
					case 'l':
						// A decoration occupies its own entry, so a segment with text or a pending
						// break is ended with m_br 1 first.
						if (!textFormatOne.empty() || textFormatOne.m_br != 0)
						{
							textFormatOne.m_br = 1;
							textFormatOne = new FormatText.TextFormatOne(textFormatOne);
							textList.addElement(textFormatOne);
							dataType = FormatText.DataType.COLOR;
						}
						// Colour is reset to 0 unless a '@c' directly preceded this entry (the
						// list size still equals colorIndex), so a decoration only takes a colour
						// set right before it.
						if (colorIndex != textList.size())
						{
							textFormatOne.m_fontColor = 0u;
						}
						textFormatOne.m_line = true;
						// '@l' numbers decorations 0, 1, 2 and so on within the page; '@h' below
						// always uses type 1.
						textFormatOne.m_lineType = lineIndex++;
						dataType = FormatText.DataType.LINE;
						break;
					case 'h':
						if (!textFormatOne.empty() || textFormatOne.m_br != 0)
						{
							textFormatOne.m_br = 1;
							textFormatOne = new FormatText.TextFormatOne(textFormatOne);
							textList.addElement(textFormatOne);
							dataType = FormatText.DataType.COLOR;
						}
						if (colorIndex != textList.size())
						{
							textFormatOne.m_fontColor = 0u;
						}
						textFormatOne.m_line = true;
						textFormatOne.m_lineType = 1;
						dataType = FormatText.DataType.LINE;
						break;
					case 'd':
					{
						if (i + 1 + 1 > src.length)
						{
							belmelin.Utilwl3d.log(4, "error! danraku length < 1 index=" + i + " text=" + src);
							errorCount++;
							break;
						}
						// '@d' takes a digit n followed by n indent characters, or 'e' to end
						// indenting.
						char ch = src.charAt(i + 1);
						int paraLen = 0;
						if (ch >= '0' && ch <= '9')
						{
							// The digit '0' gives paraLen 0, which stores nothing and only skips
							// the digit.
							paraLen = (int)(ch - '0');
						}
						else if (ch == 'e')
						{
							// '@de' clears the indent on the current segment, ending it first if
							// it has text, so later copies stop indenting.
							if (!textFormatOne.empty())
							{
								textFormatOne = new FormatText.TextFormatOne(textFormatOne);
								textList.addElement(textFormatOne);
								dataType = FormatText.DataType.PARAGRAPH;
							}
							textFormatOne.m_alignParagraph = false;
							textFormatOne.m_paragraph = new wrap.String();
							paragraph = new wrap.String();
						}
						else
						{
							belmelin.Utilwl3d.log(4, string.Concat(new object[]
							{
								"error! danraku invalid chara=",
								ch,
								" index=",
								i + 1,
								" text=",
								src
							}));
							errorCount++;
							break;
						}
						if (paraLen > 0)
						{
							if (i + 1 + 1 + paraLen > src.length)
							{
								belmelin.Utilwl3d.log(4, string.Concat(new object[]
								{
									"error! danraku length < 1+n(",
									paraLen,
									") index=",
									i,
									" text=",
									src
								}));
								errorCount++;
								break;
							}
							// For "@d2- x" the indent string is "- ". Only the digit is skipped by
							// the i++ below; the n characters are then read again as ordinary
							// text. They therefore appear at the start of the first line, while
							// lines after a break or wrap are offset by their measured width.
							paragraph = src.substring(i + 1 + 1, i + 1 + 1 + paraLen);
							textFormatOne.m_paragraph = paragraph;
							textFormatOne.m_alignParagraph = false;
						}
						i++;
						break;
					}
					case 'm':
					{
						if (i + 1 + 2 > src.length)
						{
							belmelin.Utilwl3d.log(4, "error! marker length < 2 index=" + i + " text=" + src);
							errorCount++;
							break;
						}
						// The '[' is searched from the character after 'm' onward and need not be
						// adjacent; a missing '[' or ']' is an error.
						int start = src.indexOf('[', i + 1);
						if (start < i + 1)
						{
							belmelin.Utilwl3d.log(4, "error! marker not found start '['. index=" + i + " text=" + src);
							errorCount++;
							break;
						}
						int end = src.indexOf(']', start + 1);
						if (end < start + 1)
						{
							belmelin.Utilwl3d.log(4, "error! marker not found end ']'. index=" + i + " text=" + src);
							errorCount++;
							break;
						}
						wrap.String marker = src.substring(start + 1, end);
						// Jumps to the ']' so parsing continues after it; "@m[]" is accepted and
						// sets nothing.
						i = end;
						if (marker.length != 0)
						{
							if (!textFormatOne.empty())
							{
								textFormatOne = new FormatText.TextFormatOne(textFormatOne);
								textList.addElement(textFormatOne);
								dataType = FormatText.DataType.MARKER;
							}
							// The copy constructor does not copy the marker, so it stays on this
							// segment only and ends at the next segment boundary.
							textFormatOne.m_marker = marker;
						}
						break;
					}
					default:
						// An unknown command letter is stepped back so the loop reads it again as
						// ordinary text; the '@' itself is dropped.
						i--;
						break;
					}
				}
				else
				{
					// Text following a decoration gets its own entry, and the decoration entry is
					// given m_br 1, so a decoration always occupies a full row.
					if (dataType == FormatText.DataType.LINE)
					{
						textFormatOne.m_br = 1;
						textFormatOne = new FormatText.TextFormatOne(textFormatOne);
						textList.addElement(textFormatOne);
					}
					textFormatOne.m_text += c;
					this.m_plainText += c;
					numChars++;
					dataType = FormatText.DataType.TEXT;
				}
			}
			if (errorCount > 0)
			{
				return false;
			}
			// Closes the last page the same way '@p' does, so text ending in "abc@p" yields two
			// pages, the second with no segments.
			if (textList.size() > 0)
			{
				textFormatOne.m_br = 0;
				if (textFormatOne.empty() && !textFormatOne.m_changedColor)
				{
					textList.removeElementAt(textList.size() - 1);
				}
				FormatText.PageFormatData pageFormatData = new FormatText.PageFormatData();
				pageFormatData.m_textList = new FormatText.TextFormatOne[textList.size()];
				for (int j = 0; j < textList.size(); j++)
				{
					pageFormatData.m_textList[j] = (FormatText.TextFormatOne)textList.elementAt(j);
				}
				textList.removeAllElements();
				pageFormatData.m_numChars = numChars;
				pageList.addElement(pageFormatData);
			}
			// The page list and total break count become the width-independent result that preDraw
			// reads.
			this.m_formatData = new FormatText.FormatData();
			this.m_formatData.m_numBR = totalBR;
			this.m_formatData.m_pageList = new FormatText.PageFormatData[pageList.size()];
			for (int k = 0; k < pageList.size(); k++)
			{
				this.m_formatData.m_pageList[k] = (FormatText.PageFormatData)pageList.elementAt(k);
			}
			pageList.removeAllElements();
			return true;
		}

		private bool IsLetter(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
		}

		private bool IsDigit(char c)
		{
			return c >= '0' && c <= '9';
		}

		/// <summary>
		/// Digits and ASCII letters are already below U+0100, so this returns true exactly for
		/// characters whose code is below 256; wider characters may be split anywhere.
		/// </summary>
		private bool isWordwrapChar(char c)
		{
			if (this.IsDigit(c))
			{
				return true;
			}
			if (this.IsLetter(c))
			{
				return true;
			}
			if ((int)(c & '\uff00') == 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Characters after which a word may be split when wrapping.
		/// </summary>
		private bool isBreakWordwrapChar(char c)
		{
			switch (c)
			{
			case ' ':
			case ',':
			case '-':
			case '.':
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Runs the same wrapping and paging arithmetic as preDraw without storing pieces, writing
		/// the widest line into result[0] and the tallest page height into result[1]; result needs
		/// at least two elements. Negative limits stand for the virtual screen size. With no pages,
		/// or a height limit below one line, both results stay 0.
		/// </summary>
		public void calcTextSize(int[] result, miveVan.FontObject f, int limitW, int limitH, int spH, float fontScale)
		{
			bool wordWrap = true;
			if (limitW < 0)
			{
				limitW = miveVan.LayoutObject.VirtualScrWidth;
			}
			if (limitH < 0)
			{
				limitH = miveVan.LayoutObject.VirtualScrHeight;
			}
			result[0] = 0;
			result[1] = 0;
			if (this.getPageNum() == 0)
			{
				return;
			}
			int fontSize = this.m_fontSize;
			// charH is the scaled font height, and lineH adds the spacing: fontSize 20, fontScale
			// 1.5 and spH 4 give charH 30 and lineH 34.
			int charH = (int)((float)fontSize * fontScale);
			int lineH = charH + spH;
			if (limitH < lineH)
			{
				return;
			}
			int maxW = 0;
			int maxH = 0;
			int restW = limitW;
			int restH = limitH;
			for (int i = 0; i < this.getPageNum(); i++)
			{
				FormatText.PageFormatData pageFormatData = this.getPageFormatData(i);
				if (pageFormatData == null)
				{
					break;
				}
				if (pageFormatData.m_textList == null)
				{
					break;
				}
				restW = limitW;
				restH = limitH;
				int curLineH = lineH;
				for (int j = 0; j < pageFormatData.m_textList.Length; j++)
				{
					FormatText.TextFormatOne textFormatOne = pageFormatData.m_textList[j];
					int paraW = 0;
					// The indent width is measured at the unscaled font size, while text widths
					// are multiplied by fontScale.
					if (textFormatOne.m_paragraph.Length() > 0)
					{
						paraW = f.getBBoxWidth(textFormatOne.m_paragraph.ToString(), this.m_fontSize, this.m_fontStyle);
					}
					if (textFormatOne.m_alignParagraph)
					{
						restW -= paraW;
					}
					if (textFormatOne.m_line)
					{
						restW = limitW;
						curLineH = BaseFrame.getDrawLineDecorationSizeY(textFormatOne.m_lineType);
						if (curLineH == 0)
						{
							curLineH = lineH;
						}
						if (textFormatOne.m_br != 0)
						{
							restH -= curLineH;
						}
					}
					else if (textFormatOne.m_text.length == 0)
					{
						restW = limitW;
						if (textFormatOne.m_br != 0)
						{
							restH -= curLineH;
							curLineH = lineH;
						}
					}
					else
					{
						int strW = (int)((float)f.getBBoxWidth(textFormatOne.m_text.ToString(), this.m_fontSize, this.m_fontStyle) * fontScale);
						// The segment does not fit; if even its first character does not fit, the
						// row is ended first, so wrapping starts on a fresh, indented row.
						if (strW > restW)
						{
							if (restW < (int)((float)f.getBBoxWidth(textFormatOne.m_text.substring(0, 1).ToString(), this.m_fontSize, this.m_fontStyle) * fontScale))
							{
								restH -= curLineH;
								restW = limitW - paraW;
								curLineH = lineH;
							}
							int start = 0;
							int end = textFormatOne.m_text.length;
							while (start < textFormatOne.m_text.length)
							{
								wrap.String str = textFormatOne.m_text.substring(start, end);
								// Shrinks the candidate one character at a time until it fits.
								// When the character just removed is in the kinsoku set and the
								// overflow is at most half a character height, it is put back and
								// hangs past the limit: with charH 20, restW 100 and a candidate
								// of 108, the character is kept because 108 - 10 <= 100.
								do
								{
									strW = (int)((float)f.getBBoxWidth(str.ToString(), this.m_fontSize, this.m_fontStyle) * fontScale);
									if (strW <= restW)
									{
										break;
									}
									end--;
									if (FormatText.checkKinsoku(textFormatOne.m_text.charAt(end)) && strW - charH / 2 <= restW)
									{
										end++;
										break;
									}
									str = textFormatOne.m_text.substring(start, end);
								}
								while (end > start);
								// If the cut falls between two characters below U+0100 and the row
								// does not already end in a break character, the end moves back to
								// just after the last space, comma, hyphen or period. For "hello
								// world" cut at "hello wo", the scan from 'r' stops at the space
								// and the row becomes "hello ". With no break character the cut
								// stays.
								if (wordWrap && str.length > 1 && end < textFormatOne.m_text.length)
								{
									char c = str.charAt(str.length - 1);
									if (this.isWordwrapChar(c) && !this.isBreakWordwrapChar(c))
									{
										char nextChar = textFormatOne.m_text.charAt(end);
										if (this.isWordwrapChar(nextChar))
										{
											int k = end;
											while (!this.isBreakWordwrapChar(textFormatOne.m_text.charAt(k)) && k > start)
											{
												k--;
											}
											if (k > start)
											{
												k++;
												end = k;
												str = textFormatOne.m_text.substring(start, end);
											}
										}
									}
								}
								// br 2 marks a break made by wrapping, and only such rows get the
								// indent subtracted from the width; the last piece keeps the
								// segment's own break.
								int br;
								if (end == textFormatOne.m_text.length)
								{
									br = textFormatOne.m_br;
								}
								else
								{
									br = 2;
								}
								int len = end - start;
								// If no character fits, the loop stops here and the rest of this
								// segment is not measured.
								if (len <= 0)
								{
									break;
								}
								start += len;
								end = textFormatOne.m_text.length;
								restW -= strW;
								if (maxW < limitW - restW)
								{
									maxW = limitW - restW;
								}
								curLineH = lineH;
								if (br != 0)
								{
									restH -= curLineH;
									restW = limitW;
									if (br == 2)
									{
										restW -= paraW;
									}
								}
								// A new page starts once less than charH of height remains (lineH
								// - spH). With h 100, charH 20 and spH 4 this happens after four
								// rows, since 100 - 4*24 = 4. In replace mode the height is never
								// reset.
								if (!this.m_replacePtoN)
								{
									if (restH < lineH - spH)
									{
										if (start < end)
										{
											restH = limitH;
											restW = limitW;
											if (br == 2)
											{
												restW -= paraW;
											}
										}
									}
								}
							}
						}
						else
						{
							restW -= strW;
							if (maxW < limitW - restW)
							{
								maxW = limitW - restW;
							}
							curLineH = lineH;
							if (textFormatOne.m_br != 0)
							{
								restH -= curLineH;
								restW = limitW;
							}
						}
						if (!this.m_replacePtoN)
						{
							if (restH < lineH - spH)
							{
								restH = limitH;
								restW = limitW;
								curLineH = lineH;
							}
						}
					}
				}
				// The last row counts its height without the trailing spacing; maxH then takes the
				// largest height used by any page, including the overflow when restH went
				// negative.
				restH -= curLineH - spH;
				if (restH < 0)
				{
					if (maxH < -restH + limitH)
					{
						maxH = limitH - restH;
					}
				}
				else if (maxH < limitH - restH)
				{
					maxH = limitH - restH;
				}
			}
			result[0] = maxW;
			result[1] = maxH;
		}

		/// <summary>
		/// True when ch is in the kinsoku set, the closing punctuation, small kana and similar
		/// characters that wrapping keeps at the end of a row rather than moving to the start of
		/// the next.
		/// </summary>
		public static bool checkKinsoku(char ch)
		{
			return FormatText.m_stKinsoku.indexOf(ch) != -1;
		}

		private static wrap.String m_stKinsoku = new wrap.String("’”，、〕〉》」』】〙〗〟｠»ゝゞーァィゥェォッャュョヮヵヶぁぃぅぇぉっゃゅょゎゕゖㇰㇱㇲㇳㇴㇵㇶㇷㇸㇹㇷ゚ㇺㇻㇼㇽㇾㇿ々〻～〰？！?!‼⁇⁈⁉。,.､｡ﾟﾞ");

		public void preDraw(miveVan.FontObject f, int w, int h, int spH, float fontScale, bool force)
		{
			bool wordWrap = true;
			if (w < 0)
			{
				w = miveVan.LayoutObject.VirtualScrWidth;
			}
			if (h < 0)
			{
				h = miveVan.LayoutObject.VirtualScrHeight;
			}
			if (!force)
			{
				if (this.m_drawFormatData != null)
				{
					if (w == this.m_limitW)
					{
						if (h == this.m_limitH)
						{
							if (spH == this.m_spH)
							{
								if (fontScale == this.m_fontScale)
								{
									if (this.m_fontSize == this.m_drawFontSize)
									{
										if (this.m_fontStyle == this.m_drawFontStyle)
										{
											return;
										}
									}
								}
							}
						}
					}
				}
			}
			// The cache and its key are reset before layout, so with no parsed pages
			// m_drawFormatData stays null and no key is stored.
			this.m_drawFormatData = null;
			this.m_limitW = 0;
			this.m_limitH = 0;
			this.m_spH = 0;
			this.m_fontScale = 1f;
			if (this.getPageNum() == 0)
			{
				return;
			}
			wrap.Vector pageList = new wrap.Vector();
			wrap.Vector textList = new wrap.Vector();
			int fontSize = this.m_fontSize;
			int charH = (int)((float)fontSize * fontScale);
			int lineH = charH + spH;
			int restW = w;
			int restH = h;
			int numChars = 0;
			int numBR = 0;
			int totalBR = 0;
			for (int i = 0; i < this.getPageNum(); i++)
			{
				FormatText.PageFormatData pageFormatData = this.getPageFormatData(i);
				if (pageFormatData == null)
				{
					break;
				}
				if (pageFormatData.m_textList == null)
				{
					break;
				}
				restW = w;
				restH = h;
				int curLineH = lineH;
				for (int j = 0; j < pageFormatData.m_textList.Length; j++)
				{
					FormatText.TextFormatOne textFormatOne = pageFormatData.m_textList[j];
					int paraW = 0;
					// ofsX is where the piece is drawn relative to the row start; it is set to the
					// indent width on indented rows.
					int ofsX = 0;
					if (textFormatOne.m_paragraph.Length() > 0)
					{
						paraW = f.getBBoxWidth(textFormatOne.m_paragraph.ToString(), this.m_fontSize, this.m_fontStyle);
					}
					if (textFormatOne.m_alignParagraph)
					{
						restW -= paraW;
						ofsX = paraW;
					}
					if (textFormatOne.m_line)
					{
						// Decoration entries carry the decoration's own height, falling back to
						// lineH when BaseFrame reports 0, and always restart the row at full
						// width.
						FormatText.DrawTextFormatOne lineData = new FormatText.DrawTextFormatOne();
						lineData.m_fontColor = textFormatOne.m_fontColor;
						lineData.m_line = textFormatOne.m_line;
						lineData.m_br = textFormatOne.m_br;
						lineData.m_lineType = textFormatOne.m_lineType;
						lineData.m_lineH = BaseFrame.getDrawLineDecorationSizeY(lineData.m_lineType);
						lineData.m_marker = textFormatOne.m_marker;
						if (lineData.m_lineH == 0)
						{
							lineData.m_lineH = lineH;
						}
						curLineH = lineData.m_lineH;
						textList.addElement(lineData);
						restW = w;
						if (lineData.m_br != 0)
						{
							restH -= lineData.m_lineH;
							numBR++;
							totalBR++;
						}
					}
					else if (textFormatOne.m_text.length == 0)
					{
						// An empty segment, such as one left by a colour change, still becomes an
						// entry, so its colour, marker and break reach draw; it takes the current
						// row height.
						FormatText.DrawTextFormatOne emptyData = new FormatText.DrawTextFormatOne();
						emptyData.m_fontColor = textFormatOne.m_fontColor;
						emptyData.m_br = textFormatOne.m_br;
						emptyData.m_lineH = curLineH;
						emptyData.m_marker = textFormatOne.m_marker;
						textList.addElement(emptyData);
						restW = w;
						if (emptyData.m_br != 0)
						{
							restH -= emptyData.m_lineH;
							numBR++;
							totalBR++;
							curLineH = lineH;
						}
					}
					else
					{
						int strW = (int)((float)f.getBBoxWidth(textFormatOne.m_text.ToString(), this.m_fontSize, this.m_fontStyle) * fontScale);
						if (strW > restW)
						{
							if (restW < (int)((float)f.getBBoxWidth(textFormatOne.m_text.substring(0, 1).ToString(), this.m_fontSize, this.m_fontStyle) * fontScale))
							{
								// An empty piece with br 2 ends the current row before wrapping
								// and is counted as a break like any other.
								FormatText.DrawTextFormatOne breakData = new FormatText.DrawTextFormatOne();
								breakData.m_fontColor = textFormatOne.m_fontColor;
								breakData.m_br = 2;
								breakData.m_lineH = curLineH;
								breakData.m_ofsX = ofsX;
								breakData.m_marker = textFormatOne.m_marker;
								curLineH = lineH;
								textList.addElement(breakData);
								restH -= lineH;
								restW = w - paraW;
								ofsX = paraW;
								numBR++;
								totalBR++;
							}
							int start = 0;
							int end = textFormatOne.m_text.length;
							while (start < textFormatOne.m_text.length)
							{
								wrap.String str = textFormatOne.m_text.substring(start, end);
								do
								{
									strW = (int)((float)f.getBBoxWidth(str.ToString(), this.m_fontSize, this.m_fontStyle) * fontScale);
									if (strW <= restW)
									{
										break;
									}
									end--;
									if (FormatText.checkKinsoku(textFormatOne.m_text.charAt(end)) && strW - charH / 2 <= restW)
									{
										end++;
										break;
									}
									str = textFormatOne.m_text.substring(start, end);
								}
								while (end > start);
								if (wordWrap && str.length > 1 && end < textFormatOne.m_text.length)
								{
									char c = str.charAt(str.length - 1);
									if (this.isWordwrapChar(c) && !this.isBreakWordwrapChar(c))
									{
										char nextChar = textFormatOne.m_text.charAt(end);
										if (this.isWordwrapChar(nextChar))
										{
											int k = end;
											while (!this.isBreakWordwrapChar(textFormatOne.m_text.charAt(k)) && k > start)
											{
												k--;
											}
											if (k > start)
											{
												k++;
												end = k;
												str = textFormatOne.m_text.substring(start, end);
											}
										}
									}
								}
								// Each wrapped piece records its measured width, so draw can
								// advance x and centre rows through calcLineStrW.
								FormatText.DrawTextFormatOne partData = new FormatText.DrawTextFormatOne();
								partData.m_text = str;
								partData.m_fontColor = textFormatOne.m_fontColor;
								int br;
								if (end == textFormatOne.m_text.length)
								{
									br = textFormatOne.m_br;
								}
								else
								{
									br = 2;
								}
								partData.m_br = br;
								partData.m_strW = strW;
								partData.m_lineH = lineH;
								partData.m_ofsX = ofsX;
								partData.m_marker = textFormatOne.m_marker;
								numChars += str.length;
								curLineH = lineH;
								textList.addElement(partData);
								int len = end - start;
								if (len <= 0)
								{
									break;
								}
								start += len;
								end = textFormatOne.m_text.length;
								restW -= strW;
								if (partData.m_br != 0)
								{
									restH -= partData.m_lineH;
									restW = w;
									ofsX = 0;
									if (partData.m_br == 2)
									{
										restW -= paraW;
										ofsX = paraW;
									}
									numBR++;
									totalBR++;
								}
								if (!this.m_replacePtoN)
								{
									if (restH < lineH - spH)
									{
										// The page is split only while text of this segment
										// remains; that text then continues on a new draw page,
										// indented if this piece ended by wrapping.
										if (start < end)
										{
											FormatText.DrawPageFormatData splitPage = new FormatText.DrawPageFormatData();
											splitPage.m_textList = new FormatText.DrawTextFormatOne[textList.size()];
											for (int l = 0; l < textList.size(); l++)
											{
												splitPage.m_textList[l] = (FormatText.DrawTextFormatOne)textList.elementAt(l);
											}
											textList.removeAllElements();
											splitPage.m_numChars = numChars;
											splitPage.m_numBR = numBR;
											pageList.addElement(splitPage);
											restH = h;
											restW = w;
											ofsX = 0;
											if (partData.m_br == 2)
											{
												restW -= paraW;
												ofsX = paraW;
											}
											numChars = 0;
											numBR = 0;
										}
									}
								}
							}
						}
						else
						{
							restW -= strW;
							FormatText.DrawTextFormatOne wholeData = new FormatText.DrawTextFormatOne();
							wholeData.m_text = textFormatOne.m_text;
							wholeData.m_fontColor = textFormatOne.m_fontColor;
							wholeData.m_br = textFormatOne.m_br;
							wholeData.m_strW = strW;
							wholeData.m_lineH = lineH;
							wholeData.m_ofsX = ofsX;
							wholeData.m_marker = textFormatOne.m_marker;
							numChars += textFormatOne.m_text.length;
							curLineH = wholeData.m_lineH;
							textList.addElement(wholeData);
							if (wholeData.m_br != 0)
							{
								restH -= wholeData.m_lineH;
								restW = w;
								ofsX = 0;
								numBR++;
								totalBR++;
							}
						}
						// After a segment that fits whole, a page that has run out of height is
						// closed and the row height reset.
						if (!this.m_replacePtoN)
						{
							if (restH < lineH - spH)
							{
								FormatText.DrawPageFormatData fullPage = new FormatText.DrawPageFormatData();
								fullPage.m_textList = new FormatText.DrawTextFormatOne[textList.size()];
								for (int l = 0; l < textList.size(); l++)
								{
									fullPage.m_textList[l] = (FormatText.DrawTextFormatOne)textList.elementAt(l);
								}
								textList.removeAllElements();
								fullPage.m_numBR = numBR;
								fullPage.m_numChars = numChars;
								pageList.addElement(fullPage);
								restH = h;
								restW = w;
								ofsX = 0;
								numChars = 0;
								numBR = 0;
								curLineH = lineH;
							}
						}
					}
				}
				// The remaining pieces close the parsed page, so every parsed page ends a draw
				// page even when its list is empty.
				FormatText.DrawPageFormatData lastPage = new FormatText.DrawPageFormatData();
				lastPage.m_textList = new FormatText.DrawTextFormatOne[textList.size()];
				for (int l = 0; l < textList.size(); l++)
				{
					lastPage.m_textList[l] = (FormatText.DrawTextFormatOne)textList.elementAt(l);
				}
				textList.removeAllElements();
				lastPage.m_numChars = numChars;
				lastPage.m_numBR = numBR;
				pageList.addElement(lastPage);
				numChars = 0;
				numBR = 0;
			}
			this.m_drawFormatData = new FormatText.DrawFormatData();
			this.m_drawFormatData.m_numBR = totalBR;
			this.m_drawFormatData.m_pageList = new FormatText.DrawPageFormatData[pageList.size()];
			for (int i = 0; i < pageList.size(); i++)
			{
				this.m_drawFormatData.m_pageList[i] = (FormatText.DrawPageFormatData)pageList.elementAt(i);
			}
			// Storing the key after the layout lets the next preDraw with the same arguments
			// return early.
			this.m_limitW = w;
			this.m_limitH = h;
			this.m_spH = spH;
			this.m_fontScale = fontScale;
			this.m_drawFontStyle = this.m_fontStyle;
			this.m_drawFontSize = this.m_fontSize;
		}

		/// <summary>
		/// Makes draw lay out again on its next call.
		/// </summary>
		public void clearDrawFormatData()
		{
			this.m_drawFormatData = null;
		}

		/// <summary>
		/// Draws from draw page ofsPage, skipping ofsLine rows, at ox, oy within a w by h area, and
		/// returns the height used. drawCharaMax limits the characters drawn, with a negative value
		/// meaning no limit, and pageBreak stops after one page. draw calls preDraw only when no
		/// layout is cached, so a caller that changes w, h, spH or fontScale must call preDraw or
		/// clearDrawFormatData first.
		/// </summary>
		public int draw(miveVan.FontObject f, int defaultColor, int ox, int oy, int w, int h, int spH, int centeringHadjustX, float fontScale, int ofsPage, int ofsLine, int drawCharaMax, bool centerlingH, bool centerlingV, bool centeringT, bool pageBreak, int pri)
		{
			this.m_drawMarker.clear();
			if (w < 0)
			{
				w = miveVan.LayoutObject.VirtualScrWidth;
			}
			if (h < 0)
			{
				h = miveVan.LayoutObject.VirtualScrHeight;
			}
			if (this.m_drawFormatData == null)
			{
				// After a fresh layout, each text piece is passed once to GuiManager.drawString at
				// 0,0 and the returned text is marked CalculateOnly before the real pass.
				this.preDraw(f, w, h, spH, fontScale, false);
				if (this.m_drawFormatData == null)
				{
					return 0;
				}
				for (int i = 0; i < this.m_drawFormatData.m_pageList.Length; i++)
				{
					FormatText.DrawPageFormatData drawPageFormatData = this.m_drawFormatData.m_pageList[i];
					if (drawPageFormatData.m_textList == null)
					{
						break;
					}
					for (int j = 0; j < drawPageFormatData.m_textList.Length; j++)
					{
						FormatText.DrawTextFormatOne drawTextFormatOne = drawPageFormatData.m_textList[j];
						if (drawTextFormatOne.m_text.length > 0)
						{
							miveVan.Text text = GuiManager.drawString(f, this.m_fontSize, this.m_fontStyle, this.m_fontEffect, this.m_fontScale, drawTextFormatOne.m_text, 0, 0, pri);
							text.CalculateOnly = true;
						}
					}
				}
			}
			int startPage = ofsPage;
			int startIndex = 0;
			// Skips ofsLine rows by counting entries with a break from ofsPage on, leaving
			// startPage and startIndex at the first entry after the ofsLine-th break. With ofsLine
			// 2 and breaks at indexes 1 and 3 of one page, startIndex is 4.
			if (ofsLine > 0)
			{
				int lineCount = 0;
				for (int k = ofsPage; k < this.m_drawFormatData.m_pageList.Length; k++)
				{
					FormatText.DrawPageFormatData skipPage = this.m_drawFormatData.m_pageList[k];
					if (skipPage.m_textList == null)
					{
						break;
					}
					int l = 0;
					startIndex = 0;
					while (l < skipPage.m_textList.Length)
					{
						FormatText.DrawTextFormatOne skipData = skipPage.m_textList[l];
						if (lineCount == ofsLine)
						{
							break;
						}
						if (skipData.m_br != 0)
						{
							lineCount++;
						}
						l++;
						startIndex++;
					}
					if (lineCount == ofsLine)
					{
						startPage = k;
						break;
					}
				}
			}
			int color = defaultColor;
			GuiManager.setColor(color);
			int x = ox;
			int y = oy;
			int fontSize = this.m_fontSize;
			int charH = (int)((float)fontSize * this.m_fontScale);
			int lineH = charH + this.m_spH;
			int restH = h;
			int restChars = drawCharaMax;
			// Vertical centring measures the height the rows from the start point would use, then
			// moves y down by half of the unused space; it runs only with horizontal centring or
			// text without any break.
			if (centerlingV)
			{
				if (centerlingH || this.m_drawFormatData.m_numBR == 0)
				{
					for (int l = startPage; l < this.m_drawFormatData.m_pageList.Length; l++)
					{
						FormatText.DrawPageFormatData measurePage = this.m_drawFormatData.m_pageList[l];
						if (measurePage.m_textList == null)
						{
							break;
						}
						for (int m = (l == startPage) ? startIndex : 0; m < measurePage.m_textList.Length; m++)
						{
							FormatText.DrawTextFormatOne measureData = measurePage.m_textList[m];
							if (restH < measureData.m_lineH - this.m_spH)
							{
								break;
							}
							if (measureData.m_br != 0)
							{
								restH -= measureData.m_lineH;
							}
						}
						restH -= lineH;
						if (restH < lineH - this.m_spH)
						{
							break;
						}
						if (pageBreak)
						{
							break;
						}
					}
					y = oy + restH / 2;
					restH = h;
				}
			}
			for (int l = startPage; l < this.m_drawFormatData.m_pageList.Length; l++)
			{
				FormatText.DrawPageFormatData page = this.m_drawFormatData.m_pageList[l];
				if (page.m_textList == null)
				{
					break;
				}
				// With horizontal centring, each row starts at ox plus half the space left beside
				// its calcLineStrW width, plus centeringHadjustX: w 200 and a row width of 120
				// give x = ox + 40 + adjust.
				if (centerlingH)
				{
					int lineW = page.calcLineStrW(0);
					x = ox + (w - lineW) / 2 + centeringHadjustX;
				}
				else
				{
					x = ox;
				}
				for (int n = (l == startPage) ? startIndex : 0; n < page.m_textList.Length; n++)
				{
					FormatText.DrawTextFormatOne data = page.m_textList[n];
					// Stops the page once the next entry needs more than the remaining height plus
					// the spacing allowance.
					if (restH < data.m_lineH - this.m_spH)
					{
						break;
					}
					// centeringT recentres only the first row of the first page.
					if (centeringT && n == 0 && l == 0)
					{
						int firstLineW = page.calcLineStrW(0);
						x = ox + (w - firstLineW) / 2 + centeringHadjustX;
					}
					// Every marked entry reached is counted for checkDrawMarker, including
					// decorations and empty entries.
					if (data.m_marker != null)
					{
						if (data.m_marker.length > 0)
						{
							if (!this.m_drawMarker.containsKey(data.m_marker))
							{
								this.m_drawMarker.put(data.m_marker, new wrap.Integer(1));
							}
							else
							{
								wrap.Integer integer = (wrap.Integer)this.m_drawMarker.get(data.m_marker);
								int count = integer.intValue();
								this.m_drawMarker.put(data.m_marker, new wrap.Integer(count + 1));
							}
						}
					}
					// Colour 0 selects defaultColor; the last value is remembered, so setColor is
					// called only on changes.
					if ((int)data.m_fontColor != color)
					{
						color = (int)data.m_fontColor;
						if (color != 0)
						{
							GuiManager.setColor(color);
						}
						else
						{
							GuiManager.setColor(defaultColor);
						}
					}
					if (data.m_line)
					{
						BaseFrame.drawLineDecoration(ox, y, w, data.m_lineH, data.m_lineType, pri);
					}
					else if (data.m_text.length > 0)
					{
						wrap.String s;
						// With drawCharaMax 5 and pieces "abc" and "defg", "abc" and "de" are
						// drawn and drawing stops; x advances by the full piece width even when
						// the piece is cut.
						if (restChars < 0)
						{
							s = data.m_text;
						}
						else if (data.m_text.length <= restChars)
						{
							s = data.m_text;
							restChars -= data.m_text.length;
						}
						else
						{
							s = data.m_text.substring(0, restChars);
							restChars = 0;
						}
						GuiManager.drawString(f, this.m_fontSize, this.m_fontStyle, this.m_fontEffect, this.m_fontScale, s, x + data.m_ofsX, y, pri);
						x += data.m_strW;
						if (restChars == 0)
						{
							break;
						}
					}
					if (data.m_br != 0)
					{
						restH -= data.m_lineH;
						y += data.m_lineH;
						if (centerlingH)
						{
							int nextLineW = page.calcLineStrW(n + 1);
							x = ox + (w - nextLineW) / 2 + centeringHadjustX;
						}
						else
						{
							x = ox;
						}
					}
				}
				// Pages are separated by one lineH of space; drawing also ends when the height or
				// the character budget runs out.
				y += lineH;
				restH -= lineH;
				if (restH < lineH - this.m_spH)
				{
					break;
				}
				if (restChars == 0)
				{
					break;
				}
				if (pageBreak)
				{
					break;
				}
			}
			// h - restH is the height consumed, including the gap after the last page drawn.
			return h - restH;
		}

		/// <summary>
		/// Returns how many times the latest draw reached an entry with this marker, or 0 for a
		/// null, empty or unseen marker.
		/// </summary>
		public int checkDrawMarker(wrap.String marker)
		{
			if (marker == null)
			{
				return 0;
			}
			if (marker.length == 0)
			{
				return 0;
			}
			if (!this.m_drawMarker.containsKey(marker))
			{
				return 0;
			}
			wrap.Integer integer = (wrap.Integer)this.m_drawMarker.get(marker);
			if (integer == null)
			{
				return 0;
			}
			return integer.intValue();
		}

		public int countDrawMarker()
		{
			return this.m_drawMarker.Count;
		}

		/// <summary>
		/// One run of text with a single colour, decoration, indent and optional marker, as
		/// produced by setText; m_br 1 means the run ends its line.
		/// </summary>
		public class TextFormatOne
		{
			public TextFormatOne()
			{
			}

			/// <summary>
			/// The copy starts with no text, break, decoration, marker or colour-change flag. It
			/// keeps colour and indent, and marks the indent active only when the previous run
			/// ended its line.
			/// </summary>
			public TextFormatOne(FormatText.TextFormatOne old)
			{
				this.m_fontColor = old.m_fontColor;
				this.m_paragraph = new wrap.String(old.m_paragraph);
				if (this.m_paragraph.length > 0)
				{
					if (old.m_br != 0)
					{
						this.m_alignParagraph = true;
					}
				}
			}

			/// <summary>
			/// A decoration counts as content even though its text is empty.
			/// </summary>
			public bool empty()
			{
				return !this.m_line && this.m_text.length == 0;
			}

			public uint m_fontColor;

			public bool m_changedColor;

			public bool m_line;

			public wrap.String m_text = new wrap.String();

			public int m_br;

			public int m_lineType;

			public wrap.String m_paragraph = new wrap.String();

			public bool m_alignParagraph;

			public wrap.String m_marker;
		}

		public class PageFormatData
		{
			public FormatText.TextFormatOne[] m_textList;

			public int m_numChars;

			public int m_numBR;
		}

		public class FormatData
		{
			public FormatText.PageFormatData[] m_pageList;

			public int m_numBR;
		}

		/// <summary>
		/// One drawable piece after wrapping: m_br 0 continues the row, 1 ends it by markup, and 2
		/// ends it by wrapping; m_strW is the scaled width and m_ofsX the indent offset.
		/// </summary>
		public class DrawTextFormatOne
		{
			public DrawTextFormatOne()
			{
			}

			public uint m_fontColor;

			public bool m_line;

			public wrap.String m_text = new wrap.String();

			public int m_br;

			public int m_lineType;

			public int m_strW;

			public int m_lineH;

			public int m_ofsX;

			public wrap.String m_marker;
		}

		public class DrawPageFormatData
		{
			public DrawPageFormatData()
			{
			}

			/// <summary>
			/// Sums piece widths from startIdx up to and including the first piece that ends a row,
			/// giving the width of that row.
			/// </summary>
			public int calcLineStrW(int startIdx)
			{
				if (this.m_textList == null)
				{
					return 0;
				}
				int width = 0;
				for (int i = startIdx; i < this.m_textList.Length; i++)
				{
					width += this.m_textList[i].m_strW;
					if (this.m_textList[i].m_br != 0)
					{
						break;
					}
				}
				return width;
			}

			public FormatText.DrawTextFormatOne[] m_textList;

			public int m_numChars;

			public int m_numBR;
		}

		public class DrawFormatData
		{
			public DrawFormatData()
			{
			}

			public FormatText.DrawPageFormatData[] m_pageList;

			public int m_numBR;
		}

		/// <summary>
		/// Kind of the last token parsed; setText checks it for LINE to make text after a
		/// decoration start a new entry.
		/// </summary>
		public enum DataType
		{
			NONE,
			TEXT,
			LINE,
			BR,
			COLOR,
			PARAGRAPH,
			MARKER
		}
	}
}

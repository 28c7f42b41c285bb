/*
 * A layout node holding a string, font settings and a colour. stringWidth measures through
 * FontObject.getBBoxWidth using fontSize when it is positive and the font's height otherwise. It
 * then applies the horizontal scale and truncates to int, and returns 0 without a font.
 */
using UnityEngine;

namespace miveVan
{
	/// <summary>
	/// 描画の代役: 文字列の節。位置は左上。文字列・フォント・色を保持するだけで何も描かない。
	/// </summary>
	public class Text : LayoutObject
	{
		// ダイナミックフォントを実サイズで描くか (オプション)
		public static bool DynamicFontRealSize;

		public string text = "";
		public FontObject font;
		public int fontSize;
		public drawLib.FontStyle fontStyle;
		public FontEffect fontEffect = FontEffect.Outline;
		// 大きさを測るためだけに置いたもの (表示しない)
		public bool CalculateOnly;
		// 縁取り・影のアルファ
		public float effectAlpha = 1f;
		private Color m_Color = Color.white;

		public void setColor(float r, float g, float b)
		{
			// Each component is clamped to 0..1. Through setColorRGB, 300 becomes 1 and a negative
			// value becomes 0.
			m_Color.r = Mathf.Clamp01(r);
			m_Color.g = Mathf.Clamp01(g);
			m_Color.b = Mathf.Clamp01(b);
		}

		public void setColorRGB(int r, int g, int b)
		{
			setColor(r / 255f, g / 255f, b / 255f);
		}

		// 表示幅 (拡大率込み)
		public int stringWidth()
		{
			if (font == null) return 0;
			int size = fontSize > 0 ? fontSize : font.getHeight();
			return (int)(font.getBBoxWidth(text, size, fontStyle) * m_ScaleX);
		}

		public override bool drawable() { return true; }
	}
}

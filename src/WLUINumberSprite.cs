/*
 * Lays out a string as child sprites, one per character from left to right, creating children on
 * demand and reusing them across calls. Sprites left over from a longer earlier string are hidden.
 * Each sprite name joins the prefix, the optional suffix and charName's name for the character.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 数字の文字列を、1文字ずつアトラスのスプライトで左から並べて表示する。
/// スプライト名は「接頭辞_文字」、接尾辞があれば「接頭辞_接尾辞_文字」。
/// </summary>
[AddComponentMenu("WLUI/Widget/Number Sprite")]
public class WLUINumberSprite : MonoBehaviour
{
	[SerializeField] private UIAtlas	m_atlas;				// 数字のアトラス
	[SerializeField] private string		m_prefix = "NUM";		// 既定の接頭辞
	[SerializeField] private int		m_charWidth = 20;		// アトラスに無い文字の幅
	[SerializeField] private int		m_charHeight = 26;		// アトラスに無い文字の高さ
	[SerializeField] private int		m_spacing = 0;			// 文字間隔

	private List<UISprite>	m_sprites = new List<UISprite>();

	/// <summary>既定の接頭辞で表示</summary>
	public void SetNumber(string number)
	{
		SetNumber(number, m_prefix, string.Empty);
	}

	/// <summary>接頭辞・接尾辞を指定して表示</summary>
	public void SetNumber(string number, string prefix, string suffix)
	{
		if (number == null)
		{
			number = string.Empty;
		}
		// For example, prefix NUM, suffix S and the character '%' give the name NUM_S_PERCENT;
		// with no suffix, '5' gives NUM_5.
		string head = prefix + "_";
		if (!string.IsNullOrEmpty(suffix))
		{
			head += suffix + "_";
		}

		int depth = 0;
		UIWidget baseWidget = GetComponent<UIWidget>();
		if (baseWidget != null)
		{
			// One above this object's widget so the characters draw over it; with no widget the
			// depth is 0.
			depth = baseWidget.depth + 1;
		}

		int x = 0;
		for (int i = 0; i < number.Length; i++)
		{
			UISprite sprite = getSprite(i);
			sprite.gameObject.SetActive(true);
			sprite.atlas = m_atlas;
			sprite.spriteName = head + charName(number[i]);
			sprite.pivot = UIWidget.Pivot.Left;
			sprite.depth = depth;
			// The fixed size is set before MakePixelPerfect, which sizes the sprite from the
			// atlas.
			sprite.SetDimensions(m_charWidth, m_charHeight);
			sprite.MakePixelPerfect();
			sprite.transform.localPosition = new Vector3(x, 0f, 0f);
			// Advances by each sprite's actual width plus spacing: widths of 20 with a spacing of
			// 2 place the sprites at x = 0, 22 and 44.
			x += sprite.width + m_spacing;
		}
		// 余った桁は隠す
		for (int i = number.Length; i < m_sprites.Count; i++)
		{
			m_sprites[i].gameObject.SetActive(false);
		}
	}

	private UISprite getSprite(int index)
	{
		// Grows the list until the index exists; the children are only hidden, never destroyed.
		while (m_sprites.Count <= index)
		{
			GameObject go = NGUITools.AddChild(gameObject);
			go.name = "num" + m_sprites.Count;
			m_sprites.Add(go.AddComponent<UISprite>());
		}
		return m_sprites[index];
	}

	private static string charName(char c)
	{
		switch (c)
		{
		case '%': return "PERCENT";
		case '.': return "DOT";
		case '+': return "PLUS";
		case '-': return "MINUS";
		case '/': return "SLASH";
		default: return c.ToString();
		}
	}
}

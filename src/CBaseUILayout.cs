/*
 * Keeps a size, scale, layout type and a single LayoutObject for each base-UI ID. set registers an
 * entry or updates it. setPosition places the entry at the bottom of the virtual screen, centered
 * for HORIZONTAL and right-aligned for any other type. set and changeTypeHorizontal do not move
 * anything, so setPosition must be called afterwards for a change to show.
 */
using System.Collections.Generic;
using miveVan;

/// <summary>
/// 画面の基本UI (ショートカットバー、攻撃ボタンなど) の配置。ID ごとに大きさと並べ方を持ち、
/// setPosition で画面の下端に置く (横並びは中央、それ以外は右端)。位置は LayoutObject に入れる。
/// </summary>
public class CBaseUILayout
{
	/// <summary>
	/// One per ID. Its LayoutObject is created once and reused, so a caller that keeps the
	/// reference returned by set also sees later position changes.
	/// </summary>
	private class Entry
	{
		public DrawTypeDefine.LAYOUT_TYPE	m_type;
		public int							m_width;
		public int							m_height;
		public float						m_scale;
		public LayoutObject					m_layoutObject;
	}

	private Dictionary<DrawTypeDefine.LAYOUTID_BASEUI, Entry> m_entryList = new Dictionary<DrawTypeDefine.LAYOUTID_BASEUI, Entry>();

	/// <summary>HUDの拡大率: 画面が基準より大きくても rate より大きくしない</summary>
	public static float getAdjustScaleHUD(float baseScale, float rate)
	{
		if (baseScale > 1f)
		{
			// Example: baseScale 2 and rate 1.5 give 0.75. Any baseScale of 1 or less returns rate
			// unchanged.
			return rate / baseScale;
		}
		return rate;
	}

	/// <summary>id の配置を登録する (登録済みなら大きさと並べ方を更新する)</summary>
	public LayoutObject @set(DrawTypeDefine.LAYOUTID_BASEUI id, DrawTypeDefine.LAYOUT_TYPE type, int width, int height, float scale)
	{
		Entry e;
		// The first call for an ID creates the LayoutObject and names it after the ID; later calls
		// keep the same object.
		if (!m_entryList.TryGetValue(id, out e))
		{
			e = new Entry();
			e.m_layoutObject = new LayoutObject();
			e.m_layoutObject.name = id.ToString();
			m_entryList.Add(id, e);
		}
		e.m_type = type;
		e.m_width = width;
		e.m_height = height;
		e.m_scale = scale;
		e.m_layoutObject.setScale(scale, scale);
		return e.m_layoutObject;
	}

	public void changeTypeHorizontal(DrawTypeDefine.LAYOUTID_BASEUI id)
	{
		Entry e;
		if (m_entryList.TryGetValue(id, out e))
		{
			// IDs that are not registered are ignored.
			e.m_type = DrawTypeDefine.LAYOUT_TYPE.HORIZONTAL;
		}
	}

	/// <summary>id の位置を今の画面の大きさで決め直す</summary>
	public void setPosition(DrawTypeDefine.LAYOUTID_BASEUI id)
	{
		Entry e;
		if (!m_entryList.TryGetValue(id, out e))
		{
			return;
		}
		// Scaled size in virtual-screen units, for example width 200 at scale 1.5 gives 300.
		float w = e.m_width * e.m_scale;
		float h = e.m_height * e.m_scale;
		// The top is placed at screen height minus the scaled height, so the bottom edge sits on
		// the bottom of the screen.
		float y = LayoutObject.VirtualScrHeight - h;
		if (e.m_type == DrawTypeDefine.LAYOUT_TYPE.HORIZONTAL)
		{
			// Example: if VirtualScrWidth were 960 and w 300, x would be 330.
			e.m_layoutObject.setPosition((LayoutObject.VirtualScrWidth - w) / 2f, y);
		}
		else
		{
			e.m_layoutObject.setPosition(LayoutObject.VirtualScrWidth - w, y);
		}
	}
}

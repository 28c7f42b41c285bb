/*
 * Fills one equipment cell in a grid. setEquip picks the cell by child index, looks up that slot's
 * body-part icon sprite and forwards it, with the names and click callback, to the cell's
 * PlayerStatusEquipItem.
 */
using System;
using UnityEngine;

/// <summary>
/// プレイヤーステータス 装備情報リスト
/// </summary>
public class PlayerStatusEquipControl : MonoBehaviour
{
	[SerializeField]
	private UIGrid m_grid;
	/// <summary>
	/// Sprite names in slot order, with index 0 for the first grid child. setEquip uses an empty
	/// name for any index outside this table, and the cell then hides its icon.
	/// </summary>
	private readonly string[] EQUIP_SPRITE_NAME_TBL = new []
	{
		"BODY_ICON_RIGHT_ARM",
		"BODY_ICON_LEFT_ARM",
		"BODY_ICON_WAIST",
		"BODY_ICON_LEG",
		"BODY_ICON_HEAD",
		"BODY_ICON_BACK",
		"BODY_ICON_SHOULDER",
		"BODY_ICON_RING"
	};

	public bool disp { set { this.gameObject.SetActive(value); } }

	public void setEquip(int index, string name, string dressName, Action<int> callbackFunc)
	{
		PlayerStatusEquipItem equipCell = m_grid.GetChild(index).gameObject.GetComponent<PlayerStatusEquipItem>();
		if (equipCell == null) { return; }
		string iconSpriteName = string.Empty;
		if (index >= 0 && index < EQUIP_SPRITE_NAME_TBL.Length)
		{
			iconSpriteName = EQUIP_SPRITE_NAME_TBL[index];
		}
		equipCell.setEquip(iconSpriteName, name, dressName, callbackFunc);
	}
}

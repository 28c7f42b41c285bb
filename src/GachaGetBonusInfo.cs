/*
 * Plain public data for a bonus: its gacha item id and item name, with no behaviour.
 */
using UnityEngine;

//----------------------------------------------
//
//	GachaGetBonusInfo
//
//----------------------------------------------
public class GachaGetBonusInfo : MonoBehaviour
{
	public string	m_gachaItemId = string.Empty;
	public string	m_itemName    = string.Empty;
}

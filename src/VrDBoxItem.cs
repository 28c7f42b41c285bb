/*
 * Shows one item's name, slot name and icon. When enable is false, the name is coloured red.
 */
using UnityEngine;
using misaRex;

public class VrDBoxItem : MonoBehaviour
{
	[SerializeField] UILabel m_name;
	[SerializeField] EquipThumbnail m_equipThumbnail;
	[SerializeField] UILabel m_slotName;
	
	public void setItemName(string itemName, string slotName, bool enable)
	{
		m_name.text = itemName;
		m_slotName.text = slotName;
		m_name.color = enable ? Color.white : Color.red;
	}
	
	public void setThumbnailIcon(ItemDataSet itemDataSet, bool isDressUp)
	{
		m_equipThumbnail.setIcon(itemDataSet, isDressUp);
	}
}

/*
 * Stores one obtained item's data and points its DownloadItemIcon at the item's source. It fills
 * the first child UILabel and forwards clicks to the owner as OnClick_GetItem with itself.
 */
using UnityEngine;

//----------------------------------------------
//
//	GachaGetItemElement
//
//----------------------------------------------
public class GachaGetItemElement : MonoBehaviour
{
	public	GameObject	m_owner;
	public	int			m_id;
	public	int			m_itemSrcId;
	public	int			m_sexBit;
	public	int			m_sexLimitBit;
    public  int         m_iconNo;
    public	bool		m_isCategoryEquip;
    public	string		m_itemName = string.Empty;
    public	string		m_description = string.Empty;
    /// <summary>
    /// Stored only, not displayed by this component.
    /// </summary>
    public	string		m_infoDescription = string.Empty;
    
	public void Init(string itemName, string description, string infoDescription, int id, int itemSrcId, int sexBit, int sexLimitBit,int iconNo,
        bool isCategoryEquip)
	{
		m_id = id;
		m_itemSrcId = itemSrcId;
		m_sexBit = sexBit;
		m_sexLimitBit = sexLimitBit;
		m_iconNo = iconNo;
		m_isCategoryEquip = isCategoryEquip;
		m_itemName = itemName;
		m_description = description;
		m_infoDescription = infoDescription;

		DownloadItemIcon dlItemIcon = (DownloadItemIcon)GetComponent<DownloadItemIcon>();
		if(dlItemIcon != null)
		{
			dlItemIcon.SetItemSrcId(itemSrcId, sexBit, sexLimitBit, iconNo);
		}

		// GetComponentInChildren also checks this object itself first. The label shows the
		// description, not the item name.
		UILabel uiLabel = (UILabel)GetComponentInChildren<UILabel>();
		if(uiLabel != null)
		{
			uiLabel.text = description;
		}
	}

	public void OnClick_GetItem()
	{
		if(m_owner != null)
		{
			m_owner.SendMessage("OnClick_GetItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}

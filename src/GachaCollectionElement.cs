/*
 * Holds one collection entry's item data, sets the icon source on its DownloadItemIcon, and
 * forwards clicks to the owner as OnClick_Collection with itself.
 */
using UnityEngine;

//----------------------------------------------
//
//	GachaCollectionElement
//
//----------------------------------------------
public class GachaCollectionElement : MonoBehaviour
{
	public GameObject	m_owner;
	[SerializeField]
	private UITexture	m_loadIcon;
	[SerializeField]
	private UISprite	m_fixedIcon;
	public	string		m_itemName;
	public	string		m_description;
	public	int			m_id;
	public	int			m_itemSrcId;
	public	int			m_sexBit;
	public	int			m_sexLimitBit;
    public  int         m_iconNo;
    public	bool		m_isCategoryEquip;
	public	bool		m_isCollected;
	public	bool		m_bonus;
    
	public void Init(string itemName, string description, int id, int itemSrcId, int sexBit, int sexLimitBit, int iconNo, 
	                 bool isCategoryEquip, bool isCollected, bool bonus)
	{
		m_itemName = itemName;
		m_description = description;
		m_id = id;
		m_itemSrcId = itemSrcId;
		m_sexBit = sexBit;
		m_sexLimitBit = sexLimitBit;
		m_iconNo = iconNo;
		m_isCategoryEquip = isCategoryEquip;
		m_isCollected = isCollected;
		m_bonus = bonus;
        
		DownloadItemIcon dlItemIcon = GetComponent<DownloadItemIcon>();
		if(dlItemIcon != null)
		{
			dlItemIcon.SetItemSrcId(itemSrcId, sexBit, sexLimitBit,iconNo);
			// Only bonus entries start their icon load here; other entries just get their source
			// set.
			if (m_bonus)
			{
				dlItemIcon.LoadIcon();
			}
		}
        

		// Entries not yet collected are tinted mid-grey, with alpha 1 from the three-argument
		// Color constructor.
		if(!isCollected)
		{
			Color col = new Color(0.5f,0.5f,0.5f);
			if(m_loadIcon != null)
			{
				m_loadIcon.color = col;
			}
			if(m_fixedIcon != null)
			{
				m_fixedIcon.color = col;
			}
		}
	}

	public void OnClick_Collection()
	{
		if(m_owner != null)
		{
			m_owner.SendMessage("OnClick_Collection", this, SendMessageOptions.DontRequireReceiver);
		}
	}

}

/*
 * Fills one row of the sub-link list with name, cost, enhancement gauge and icon. Its change and
 * info buttons pass the row's stored item id to EquipLinkSetEditControl, so setItemParam must run
 * before a tap.
 */
using UnityEngine;
using misaRex;

public class SubLinkItem : MonoBehaviour
{
	[SerializeField] UILabel m_name;
	[SerializeField] UISlider m_expSlider;
	[SerializeField] UILabel m_cost;
	[SerializeField] EquipThumbnail m_equipThumbnail;
	[SerializeField] GameObject m_infoButton;
	
	public DownloadItemIcon		m_downloadItemIcon;
	
	public EquipLinkSetEditControl m_equipLinkSetEditControl;
	
	public long m_itemId;

	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public void TapChangeButton()
	{
		m_equipLinkSetEditControl.TapChangeButtonSub(m_itemId);
	}
	
	public void TapInfoBuuton()
	{
		m_equipLinkSetEditControl.TapInfoButtonSub(m_itemId);
	}
	
	public void setItemParam(long itemId, int cost, string itemName, bool isEquipMark, bool isEquipOtherMark, bool enable)
	{
		m_itemId = itemId;
		m_cost.gameObject.SetActive(true);
		m_cost.text = "Cost " + cost;
		m_infoButton.SetActive(true);
		
		m_name.gameObject.SetActive(true);
		m_name.text = itemName;
		
		// Rows with enable set to false show the name in red.
		m_name.color = enable ? Color.white : Color.red;
	}
	
	public void setExp(float exp)
	{
		// An exp value of exactly -1 hides the gauge. Any other value also activates the gauge's
		// parent node, which can start inactive, before setting the value.
		if(exp == -1)
		{
			m_expSlider.gameObject.SetActive(false);
		}
		else
		{
			// 装備強化ゲージの親ノードを有効化
			m_expSlider.transform.parent.gameObject.SetActive(true);
			m_expSlider.gameObject.SetActive(true);

			m_expSlider.value = exp;
		}
		
	}
	
	public void setThumbnailIcon(ItemDataSet itemDataSet)
	{
		m_equipThumbnail.setIcon(itemDataSet, true);
	}
	
	public void HideMark()
	{
		m_equipThumbnail.HideMark();
	}

}

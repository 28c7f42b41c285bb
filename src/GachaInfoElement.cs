/*
 * Fills one gacha banner entry. Init writes the name and expiry text, SetGachaStar writes a star
 * count from a game message, and SetBadgeType pushes this entry's id, type and a badge category
 * into its GachaBadgeControl. A click forwards this component to m_owner through SendMessage, so
 * the owner learns which banner was chosen. Set m_gachaId and m_type before SetBadgeType, which
 * copies them at call time.
 */
using UnityEngine;
using ralleBex;

public class GachaInfoElement : MonoBehaviour
{
	[SerializeField]
	private UILabel m_gachaNameLabel;
	[SerializeField]
	private UILabel m_gachaExpireLabel;
	[SerializeField]
	private GachaBadgeControl m_badgeControl;
	public GameObject m_owner;
	public ItemGachaManager.GachaType m_type = ItemGachaManager.GachaType.NONE;
	public string m_gachaId = string.Empty;

	public bool m_byRandomBanner = false;

	[SerializeField]
	private GameObject m_gachaStar;
	[SerializeField]
	private UILabel m_starNumText;
	[SerializeField]
	private GameObject m_btnGetBonusUp;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

	public void Init(string gachaName, string gachaExpire, bool byRandomBanner)
	{
		m_byRandomBanner = byRandomBanner;
		if(m_gachaNameLabel != null)
		{
			m_gachaNameLabel.text = gachaName;
		}
		if(m_gachaExpireLabel != null)
		{
			m_gachaExpireLabel.text = gachaExpire;
		}
	}

	public void SetGachaStar(bool showStar, int sliverNum, bool bonusGet)
	{
		WLUITools.SetObjActive(m_gachaStar, showStar);
		if(showStar == true)
		{
			WLUITools.SetObjActive(m_btnGetBonusUp, bonusGet);
			if(m_starNumText != null)
			{
				wrap.String gachaStarText = util.Util.getGameMessage(util.MESSAGE_ID.GACHA_STAR_NUM);
				// The <COUNT> placeholder in the message is replaced by the number, so 3 puts "3"
				// in its place.
				gachaStarText = belmelin.Utilwl3d.replaceString(gachaStarText, "<COUNT>", (""+sliverNum));
				m_starNumText.text = gachaStarText.ToString();
			}
		}
	}

	public void SetBadgeType(bool badge, bool premiumGacha, bool enableFreePlayFlag, int[] gachaTicketIdList)
	{
		if(m_badgeControl != null)
		{
			m_badgeControl.m_gachaId = m_gachaId;
			m_badgeControl.m_itemGachaType = m_type;
			// Free play outranks premium: with badge and enableFreePlayFlag both true the type is
			// ITEM_GACHA_WITH_FREE_ONE whatever premiumGacha is, and badge false gives OTHER
			// whatever the flags are.
			if(badge == true)
			{
				if(enableFreePlayFlag == true)
				{
					m_badgeControl.m_gachaType = GachaBadgeControl.GachaType.ITEM_GACHA_WITH_FREE_ONE;
				}
				else
				{
					if(premiumGacha == true)
					{
						m_badgeControl.m_gachaType = GachaBadgeControl.GachaType.ITEM_GACHA_PREMIUM_WO_FREE_ONE;
					}
					else
					{
						m_badgeControl.m_gachaType = GachaBadgeControl.GachaType.ITEM_GACHA_NORMAL_WO_FREE_ONE;
					}
				}
			}
			else
			{
				m_badgeControl.m_gachaType = GachaBadgeControl.GachaType.OTHER;
			}
			m_badgeControl.SetGachaTicketIdList(gachaTicketIdList);
		}
	}

	public void OnBannerClick()
	{
		if(m_owner != null)
		{
			// DontRequireReceiver lets the click pass silently when the owner has no
			// OnGachaInfoBannerClick method.
			m_owner.SendMessage("OnGachaInfoBannerClick", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}

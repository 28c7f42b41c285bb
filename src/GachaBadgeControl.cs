//----------------------------------------------
//
// GachaBadgeControl
//
//----------------------------------------------
using UnityEngine;

public class GachaBadgeControl : MonoBehaviour
{
	/// <summary>
	/// Selects which badge rules UpdateBadge applies: the three item kinds differ in which
	/// free-ticket counts and general-ticket checks they use, and the two lottery kinds show a play
	/// count instead.
	/// </summary>
	public enum GachaType
	{
		OTHER,
		ITEM_GACHA_WITH_FREE_ONE,
		ITEM_GACHA_PREMIUM_WO_FREE_ONE,
		ITEM_GACHA_NORMAL_WO_FREE_ONE,
		SPECIAL,
		LOTTERY,
		RARE_LOTTERY,
	};
	public GachaType m_gachaType;
	/// <summary>
	/// Instantiated in Start only when m_badge was not assigned, and placed at m_offsetBadge in the
	/// parent's local space.
	/// </summary>
	[SerializeField]
	private GameObject m_prefabBadge;
	[SerializeField]
	private Vector2 m_offsetBadge;
	[SerializeField]
	private GachaMenuIconBadge m_badge;

	/// <summary>
	/// Used by the type-based free and half-price checks, which run only while m_gachaId is empty.
	/// </summary>
	public ralleBex.ItemGachaManager.GachaType m_itemGachaType = ralleBex.ItemGachaManager.GachaType.NONE;
	/// <summary>
	/// When non-empty, the id-based isMatchFirstFreeGacha and isMatchSecondHalfGacha checks take
	/// the place of the type-based ones.
	/// </summary>
	public string m_gachaId = string.Empty;
	public int[] m_gachaTicketIdList = new int[0];
	/// <summary>
	/// Kept in step with m_gachaTicketIdList by SetGachaTicketIdList; when true, isGeneralTicket on
	/// the list replaces the kind-specific general ticket check.
	/// </summary>
	public bool m_useGachaTicketIdList;

	/// <summary>
	/// Passed on only by ITEM_GACHA_WITH_FREE_ONE; the other item kinds pass false to
	/// isSecondHalfGacha.
	/// </summary>
	public bool m_isNewest;

	private misaRex.GameDataSet m_iGDS;

	/// <summary>
	/// Reads and writes go through to the badge; with no badge the getter returns false and the
	/// setter does nothing.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			return m_badge != null ? m_badge.isEnabled : false;
		}
		set
		{
			if (m_badge != null)
			{
				m_badge.isEnabled = value;
			}
		}
	}

	/// <summary>
	/// Fetches the shared game data set once and keeps it. It is called from both Start and Update,
	/// so the data is in place before UpdateBadge first reads it in the same frame.
	/// </summary>
	private void SetupEko() 
	{
		if(null == m_iGDS)
		{
			// Ekoネット通信クラス
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			m_iGDS = (misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
		}
	}

	// Use this for initialization
	void Start ()
	{
		// An assigned badge is used as is; otherwise one is created from the prefab.
		if (m_badge == null)
		{
			GameObject obj = WLUITools.OpenPrefab(gameObject, m_prefabBadge);
			obj.transform.localPosition = new Vector3(m_offsetBadge.x, m_offsetBadge.y, 0.0f);
			m_badge = obj.GetComponent<GachaMenuIconBadge>();
		}

		SetupEko();
	}
	// Update is called once per frame
	void Update ()
	{
		// The order matters: the data set is fetched before UpdateBadge reads it.
		SetupEko();
		UpdateBadge();
	}
	/// <summary>
	/// A non-null array is stored by reference and switches every item kind to the list-based
	/// general ticket check. Null switches back to the kind-specific check and leaves an empty
	/// list.
	/// </summary>
	public void SetGachaTicketIdList(int[] gachaTicketIdList)
	{
		if (gachaTicketIdList != null)
		{
			m_useGachaTicketIdList = true;
			m_gachaTicketIdList = gachaTicketIdList;
		}
		else
		{
			m_useGachaTicketIdList = false;
			m_gachaTicketIdList = new int[0];
		}
	}
	/// <summary>
	/// Compares the stored locale with entry 1 of STRING_LANGUAGE; true picks the _JP badge
	/// variants.
	/// </summary>
	private bool isLanguageJP()
	{
		return (m_iGDS.m_stLocale == miveVan.PhoneInfo.STRING_LANGUAGE[1]);
	}
	// バッジ更新
	private void UpdateBadge()
	{
		// With no badge nothing is updated, and the data set is not read.
		if (m_badge == null) return;

		switch (m_gachaType)
		{
			case GachaType.OTHER:
				m_badge.SetBadge(GachaMenuIconBadge.Badge.OFF);
				break;
			// Priority runs free-one, then free, then half-sale, then off. For example, with zero
			// free tickets, zero premium free tickets and isGeneralPremiumTicket true, ticketNum
			// is 1, so the badge shows FREE.
			case GachaType.ITEM_GACHA_WITH_FREE_ONE:
				// && binds tighter than ||, so the empty-id guard applies only to the third test.
				// The free-play flag or the type-based first-free check alone is enough.
				if ((m_iGDS.m_gachaBadgeInfo.isFreePlayFlag()) || 
				    (m_iGDS.m_gachaBadgeInfo.isFirstFreeGacha(m_itemGachaType, m_isNewest)) || 
				    string.IsNullOrEmpty(m_gachaId) == false && m_iGDS.m_gachaBadgeInfo.isMatchFirstFreeGacha(m_gachaId))
				{
					// フリーワンチャンス
					if (isLanguageJP()) m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE_ONE_JP);
					else m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE_ONE);
				}
				else
				{
					// A general ticket adds at most 1, whatever the number held; only whether the
					// sum is above zero matters.
					int ticketNum = m_iGDS.m_gachaBadgeInfo.m_freeTicketNum;
					ticketNum += m_iGDS.m_gachaBadgeInfo.getPremiumFreeTicketNum();
					if (m_useGachaTicketIdList)
					{
						ticketNum += m_iGDS.m_gachaBadgeInfo.isGeneralTicket(m_gachaTicketIdList) ? 1 : 0;
					}
					else
					{
						ticketNum += m_iGDS.m_gachaBadgeInfo.isGeneralPremiumTicket() ? 1 : 0;;
					}
					if (ticketNum > 0)
					{
						//フリー
						if (isLanguageJP()) m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE_JP);
						else m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE);
					}
					else
					{
						bool second = false;
						if (string.IsNullOrEmpty(m_gachaId))
						{
							// With no id, the half-price check is by gacha type and m_isNewest.
							second = m_iGDS.m_gachaBadgeInfo.isSecondHalfGacha(m_itemGachaType, m_isNewest);
						}
						else
						{
							second = m_iGDS.m_gachaBadgeInfo.isMatchSecondHalfGacha(m_gachaId);
						}
						if (second)
						{
							//半額セール
							m_badge.SetBadge(GachaMenuIconBadge.Badge.HALF_SALE);
						}
						else
						{
							m_badge.SetBadge(GachaMenuIconBadge.Badge.OFF);
						}
					}
				}
				break;
			// Same as the case above, except that free-one needs an id match only, and the
			// type-based half-price check is always called with false.
			case GachaType.ITEM_GACHA_PREMIUM_WO_FREE_ONE:
				if ((string.IsNullOrEmpty(m_gachaId) == false && m_iGDS.m_gachaBadgeInfo.isMatchFirstFreeGacha(m_gachaId)))
				{
					// フリーワンチャンス
					if (isLanguageJP()) m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE_ONE_JP);
					else m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE_ONE);
				}
				else
				{
					int ticketNum = m_iGDS.m_gachaBadgeInfo.m_freeTicketNum;
					ticketNum += m_iGDS.m_gachaBadgeInfo.getPremiumFreeTicketNum();
					if (m_useGachaTicketIdList)
					{
						ticketNum += m_iGDS.m_gachaBadgeInfo.isGeneralTicket(m_gachaTicketIdList) ? 1 : 0;
					}
					else
					{
						ticketNum += m_iGDS.m_gachaBadgeInfo.isGeneralPremiumTicket() ? 1 : 0;;
					}
					if (ticketNum > 0)
					{
						//フリー
						if (isLanguageJP()) m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE_JP);
						else m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE);
					}
					else
					{
						bool second = false;
						if (string.IsNullOrEmpty(m_gachaId))
						{
							second = m_iGDS.m_gachaBadgeInfo.isSecondHalfGacha(m_itemGachaType, false);
						}
						else
						{
							second = m_iGDS.m_gachaBadgeInfo.isMatchSecondHalfGacha(m_gachaId);
						}
						if (second)
						{
							//半額セール
							m_badge.SetBadge(GachaMenuIconBadge.Badge.HALF_SALE);
						}
						else
						{
							m_badge.SetBadge(GachaMenuIconBadge.Badge.OFF);
						}
					}
				}
				break;
			// Has no free-one step and no premium free count, and uses the normal-ticket check. So
			// only m_freeTicketNum and at most 1 from a general ticket can give FREE.
			case GachaType.ITEM_GACHA_NORMAL_WO_FREE_ONE:
				{
					int ticketNum = m_iGDS.m_gachaBadgeInfo.m_freeTicketNum;
					if (m_useGachaTicketIdList)
					{
						ticketNum += m_iGDS.m_gachaBadgeInfo.isGeneralTicket(m_gachaTicketIdList) ? 1 : 0;
					}
					else
					{
						ticketNum += m_iGDS.m_gachaBadgeInfo.isGeneralNormalTicket() ? 1 : 0;;
					}
					if (ticketNum > 0)
					{
						//フリー
						if (isLanguageJP()) m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE_JP);
						else m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE);
					}
					else
					{
						bool second = false;
						if (string.IsNullOrEmpty(m_gachaId))
						{
							second = m_iGDS.m_gachaBadgeInfo.isSecondHalfGacha(m_itemGachaType, false);
						}
						else
						{
							second = m_iGDS.m_gachaBadgeInfo.isMatchSecondHalfGacha(m_gachaId);
						}
						if (second)
						{
							//半額セール
							m_badge.SetBadge(GachaMenuIconBadge.Badge.HALF_SALE);
						}
						else
						{
							m_badge.SetBadge(GachaMenuIconBadge.Badge.OFF);
						}
					}
				}
				break;
			// Mirrors the premium rules, but counts special free tickets and uses the special
			// general-ticket check.
			case GachaType.SPECIAL:
				if ((string.IsNullOrEmpty(m_gachaId) == false && m_iGDS.m_gachaBadgeInfo.isMatchFirstFreeGacha(m_gachaId)))
				{
					// フリーワンチャンス
					if (isLanguageJP()) m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE_ONE_JP);
					else m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE_ONE);
				}
				else
				{
					int ticketNum = m_iGDS.m_gachaBadgeInfo.m_freeTicketNum;
					ticketNum += m_iGDS.m_gachaBadgeInfo.getSpecialFreeTicketNum();
					if (m_useGachaTicketIdList)
					{
						ticketNum += m_iGDS.m_gachaBadgeInfo.isGeneralTicket(m_gachaTicketIdList) ? 1 : 0;
					}
					else
					{
						ticketNum += m_iGDS.m_gachaBadgeInfo.isGeneralSpecialTicket() ? 1 : 0;;

					}
					if (ticketNum > 0)
					{
						//フリー
						if (isLanguageJP()) m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE_JP);
						else m_badge.SetBadge(GachaMenuIconBadge.Badge.FREE);
					}
					else
					{
						bool second = false;
						if (string.IsNullOrEmpty(m_gachaId))
						{
							second = m_iGDS.m_gachaBadgeInfo.isSecondHalfGacha(m_itemGachaType, false);
						}
						else
						{
							second = m_iGDS.m_gachaBadgeInfo.isMatchSecondHalfGacha(m_gachaId);
						}
						if (second)
						{
							//半額セール
							m_badge.SetBadge(GachaMenuIconBadge.Badge.HALF_SALE);
						}
						else
						{
							m_badge.SetBadge(GachaMenuIconBadge.Badge.OFF);
						}
					}
				}
				break;
			// Passes the remaining count itself to SetBadge; zero or a negative count hides the
			// badge.
			case GachaType.LOTTERY:
				// Ver3.0.0 抽選機の残り回数
				if (m_iGDS.m_gachaBadgeInfo.m_lotteryPlayCount > 0)
				{
					m_badge.SetBadge(m_iGDS.m_gachaBadgeInfo.m_lotteryPlayCount);
				}
				else
				{
					m_badge.SetBadge(GachaMenuIconBadge.Badge.OFF);
				}
				break;
			case GachaType.RARE_LOTTERY:
				// Same rule as LOTTERY, using the rare lottery count.
				if (m_iGDS.m_gachaBadgeInfo.m_rareLotteryPlayCount > 0)
				{
					m_badge.SetBadge(m_iGDS.m_gachaBadgeInfo.m_rareLotteryPlayCount);
				}
				else
				{
					m_badge.SetBadge(GachaMenuIconBadge.Badge.OFF);
				}
				break;
		}
	}
}

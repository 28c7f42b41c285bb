/*
 * Start hands the prize list to the owner through OnEnableBonusSelectPrizeItemList, then calls
 * Init on the list. Prize clicks are relayed to the owner as OnBonusSelectPopupPrizeClick, and
 * GetSelectedGachaItemId reads the choice back from the list's children.
 */
using UnityEngine;

//----------------------------------------------
//
//	GachaBonusSelectControl
//
//----------------------------------------------
public class GachaBonusSelectControl : MonoBehaviour
{
	public GameObject				m_owner;
	[SerializeField]
	private GachaPopupPrizeList		m_popupPrizeList;

	// Use this for initialization
	void Start ()
	{
		if(m_owner != null)
		{
			m_owner.SendMessage("OnEnableBonusSelectPrizeItemList", m_popupPrizeList, 
			                    SendMessageOptions.DontRequireReceiver);
		}
		if(m_popupPrizeList != null)
		{
			m_popupPrizeList.Init();
		}
	}

	/// <summary>
	/// Accepts the message and deliberately does nothing with it.
	/// </summary>
	public void OnEnablePopupPrizeList(GachaPopupPrizeList ppl)
	{
	}

	public void OnPopupPrizeClick(GachaPrizeElement elm)
	{
		if(m_owner != null)
		{
			m_owner.SendMessage("OnBonusSelectPopupPrizeClick", elm, 
			                    SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Returns the id of the first checked prize in child order, or an empty string when no prize
	/// is checked or there is no list. GachaBonusGetButton tests only whether the result is
	/// non-empty.
	/// </summary>
	public string GetSelectedGachaItemId()
	{
		if(m_popupPrizeList != null)
		{
			GachaPrizeElement[] prizes = m_popupPrizeList.GetComponentsInChildren<GachaPrizeElement>();
			if(prizes != null)
			{
				foreach(GachaPrizeElement prize in prizes)
				{
					if(prize.Checked)
					{
						return prize.m_gachaItemId;
					}
				}
			}
		}

		return string.Empty;
	}
}

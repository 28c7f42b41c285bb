/*
 * Forwards a click to the nearest GachaPopupBannerList above it via OnListClick, passing its own
 * GameObject. The list is looked up on the first click and cached; if none is found, the click is
 * ignored and the search runs again next time.
 */
using UnityEngine;

//--------------------------------------------------------------
//
//	GachaBanner
//
//--------------------------------------------------------------
public class GachaBannerElement : MonoBehaviour
{
	public int						m_index;
	public int						m_id;
	private GachaPopupBannerList	m_popupBannerList;

	//
	// Init
	//
	private void SetupCache()
	{
		if(m_popupBannerList != null)
		{
			return;
		}
		m_popupBannerList = NGUITools.FindInParents<GachaPopupBannerList>(gameObject);
	}
	
	void OnClick()
	{
		SetupCache();
		if (m_popupBannerList != null)
		{
			m_popupBannerList.OnListClick(gameObject);
		}
	}
}

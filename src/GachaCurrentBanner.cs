/*
 * Clicking this banner shows the popup banner list if it is hidden, or hides it if it is shown.
 */
using UnityEngine;

//--------------------------------------------------------------
//-- 開催中ガチャバナースプライト
//--------------------------------------------------------------
public class GachaCurrentBanner : MonoBehaviour
{
	[SerializeField]
	UnityEngine.GameObject	m_popupBannerList;


	void OnClick()
	{
		belmelin.Utilwl3d.log(2, "OnClick");
		if(m_popupBannerList != null)
		{
			bool isVisible = !m_popupBannerList.activeSelf;
			m_popupBannerList.SetActive(isVisible);	
		}
	}
}

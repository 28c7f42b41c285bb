/*
 * Keeps a popup banner list in step with its owner: enabling announces the list to the owner, and
 * a banner click copies that banner's texture into the current-banner texture and forwards its
 * element id to the owner.
 */
using UnityEngine;

public class GachaPopupBannerList : MonoBehaviour {

	public GameObject m_btnCurrentBanner;
	public UITexture m_gachaCurrentBannerTex;
	public GameObject m_owner;

	void Start() {
		// Start repeats the OnEnable announcement, so the owner hears from the list both when it
		// is enabled and at start.
		OnEnable();
	}

	public void OnEnable() {
		if (m_owner != null) m_owner.SendMessage("OnEnablePopupBannerList", this, SendMessageOptions.DontRequireReceiver);
	}

	public void OnListClick(GameObject gmobj) {
		UITexture utex = gmobj.GetComponent<UITexture>();
		if (utex != null && m_gachaCurrentBannerTex != null) m_gachaCurrentBannerTex.mainTexture = utex.mainTexture;
		GachaBannerElement gbe = gmobj.GetComponent<GachaBannerElement>();
		if (gbe != null) {
			int id = gbe.m_id;
			if (m_owner != null) m_owner.SendMessage("OnPopupBannerClick", id, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnListOuterClick() {
		if (m_btnCurrentBanner != null) {
		}
	}

	public void OnUpdateTexture(GachaBannerControl bc) {
		GachaBannerElement gbe = bc.gameObject.GetComponent<GachaBannerElement>();
		// Only the element at index 1 drives the current-banner texture; texture updates on other
		// banners leave it unchanged.
		if (gbe != null && gbe.m_index == 1) {
			UITexture utex = bc.gameObject.GetComponent<UITexture>();
			if (utex != null && m_gachaCurrentBannerTex != null) {
				m_gachaCurrentBannerTex.mainTexture = utex.mainTexture;
			}
		}
	}

}

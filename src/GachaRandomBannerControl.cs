/*
 * Fills a random-pick banner card from one set of gacha data. The banner control receives the
 * type, id and image path. The info element receives owner, type and id plus fixed badge and star
 * settings before its Init. Two labels show the name and the recommendation, and each target is
 * skipped when unassigned.
 */
using UnityEngine;

public class GachaRandomBannerControl : MonoBehaviour {
	[SerializeField] private UILabel m_recommendedLabel;
	
	[SerializeField] private UILabel m_gachaNameLabel;
	
	[SerializeField] private GachaBannerControl m_bannerControl;
	
	[SerializeField] private GachaInfoElement m_gachaInfo;
	
	public void Init(ralleBex.ItemGachaManager.GachaType type, string gachaId, string gachaName, string imagePath, string recommendMessage, GameObject owner) {
		if (m_bannerControl != null) {
			m_bannerControl.m_gachaType = type;
			m_bannerControl.m_gachaId = gachaId;
			m_bannerControl.SetImagePath(imagePath, type);
		}
		if (m_gachaInfo != null) {
			m_gachaInfo.m_owner = owner;
			m_gachaInfo.m_type = type;
			m_gachaInfo.m_gachaId = gachaId;
			m_gachaInfo.SetBadgeType(false, true, false, null);
			m_gachaInfo.SetGachaStar(false, 0, false);
			m_gachaInfo.Init(gachaName, string.Empty, true);
		}
		if (m_gachaNameLabel != null) {
			m_gachaNameLabel.text = gachaName;
		}
		if (m_recommendedLabel != null) {
			m_recommendedLabel.text = recommendMessage;
		}
	}
}

/*
 * Holds one prize entry's data, mirrors it into an icon and a name label, and turns user toggles
 * into list clicks. The parent GachaPopupPrizeList is looked up lazily and cached. OnValueChanged
 * forwards to that list's OnListClick only after the first Update and only when the change did not
 * come from the Checked setter.
 */
using UnityEngine;

public class GachaPrizeElement : MonoBehaviour {
	
	public string m_gachaItemId = string.Empty;
	public int m_id;
	public int m_itemSrcId;
	public string m_itemName = string.Empty;
	public string m_description = string.Empty;
	public int m_sexBit;
	public int m_sexLimitBit;
	public int m_iconNo;
	public bool m_isCategoryEquip; // true:装備可能なアイテム
	
	[SerializeField] private UIToggle m_toggle;
	[SerializeField] private DownloadItemIcon m_downloadItemIcon;
	[SerializeField] private UILabel m_labelName;
	
	private bool m_started = false;
	private bool m_disableValueChanged = false;

	private GachaPopupPrizeList m_popupPrizeList;
	
	public GachaPopupPrizeList GetPopupPrizeList() {
		return m_popupPrizeList;
	}
	
	private void SetupCache() {
		// The parent search runs only while the cache is empty, so a failed search is retried on
		// the next call.
		if (m_popupPrizeList != null) return;
		m_popupPrizeList = NGUITools.FindInParents<GachaPopupPrizeList>(gameObject);
	}
	
	void Start() {
		SetupCache();
	}

	void Update() {
		if (m_started == false) {
			// m_started turns true on the first frame, so toggle changes raised during setup
			// before then are dropped.
			m_started = true;
		}
	}
	
	public bool Checked {
		get {
			if (m_toggle != null) {
				return m_toggle.value;
			}
			return false;
		}
		set {
			if (m_toggle != null) {
				// The flag is raised around the assignment so that programmatic changes made by
				// the list do not call OnListClick again.
				m_disableValueChanged = true;
				m_toggle.value = value;
				m_disableValueChanged = false;
			}
		}
	}
	
	public void OnValueChanged() {
		if (m_started == false) return;
		if (m_disableValueChanged) return;
		SetupCache();
		if (m_popupPrizeList != null) m_popupPrizeList.OnListClick(this.gameObject);
	}

	public void Init(string gachaItemId, string itemName, string description, int id, int itemSrcId,
	                            int sexBit, int sexLimitBit, int iconNo, bool isCategoryEquip) {
		m_gachaItemId = gachaItemId;
		m_id = id;
		m_itemSrcId = itemSrcId;
		m_sexBit = sexBit;
		m_sexLimitBit = sexLimitBit;
		m_iconNo = iconNo;
		m_itemName = itemName;
		m_description = description;
		m_isCategoryEquip = isCategoryEquip;

		if (m_downloadItemIcon != null) m_downloadItemIcon.SetItemSrcId(itemSrcId, sexBit, sexLimitBit, iconNo);
		if (m_labelName != null) m_labelName.text = itemName;
	}
}

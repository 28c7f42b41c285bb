/*
 * Manages prize elements found among this object's children. A clicked element is reported to the
 * owner and to the view, and its name and description fill the status labels. The remaining
 * methods set the elements' checked state, either by numeric id or by item id string. These
 * methods set state through the element's Checked property, and the element ignores OnValueChanged
 * while that setter runs, so they do not loop back into OnListClick.
 */
using System;
using UnityEngine;

public class GachaPopupPrizeList : MonoBehaviour {

	public GameObject m_owner;
	public GameObject m_view;
	public UILabel m_statusName;
	public UILabel m_statusText;

	public void Init() {
		if (m_owner != null) m_owner.SendMessage("OnEnablePopupPrizeList", this, SendMessageOptions.DontRequireReceiver);
	}

	public void OnListClick(GameObject gmobj) {
		GachaPrizeElement gpe = gmobj.GetComponent<GachaPrizeElement>();
		if (gpe != null) {
			if (m_owner != null) m_owner.SendMessage("OnPopupPrizeClick", gpe, SendMessageOptions.DontRequireReceiver);
			if (m_statusName != null) m_statusName.text = gpe.m_itemName;
			if (m_statusText != null) m_statusText.text = gpe.m_description;
			if (m_view != null) m_view.SendMessage("OnPopupPrizeClick", gpe, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void ClearCheckedElementAll() {
		// GetComponentsInChildren without includeInactive skips inactive children, so hidden
		// elements keep their checked state.
		GachaPrizeElement[] gpeList = base.gameObject.GetComponentsInChildren<GachaPrizeElement>();
		if (gpeList != null) {
			foreach (GachaPrizeElement gpe in gpeList) {
				gpe.Checked = false;
			}
		}
		if (m_statusName != null) m_statusName.text = string.Empty;
		if (m_statusText != null) m_statusText.text = string.Empty;
		if (m_view != null) m_view.SendMessage("OnClearCheckedElementAll", this, SendMessageOptions.DontRequireReceiver);
	}

	public void SetCheckFirstItem() {
		GachaPrizeElement[] gpeList = base.gameObject.GetComponentsInChildren<GachaPrizeElement>();
		if (gpeList != null) {
			foreach (GachaPrizeElement gpe in gpeList) {
				// Only the first active element in hierarchy order is checked and selected; with
				// none active nothing happens and the labels keep their text.
				if (gpe.gameObject.activeSelf == false) continue;
				gpe.Checked = true;
				OnListClick(gpe.gameObject);
				break;
			}
		}
	}

	/// <summary>
	/// Radio-style: every found element whose m_id matches gets isChecked and all others are
	/// unchecked, so a missing id unchecks everything.
	/// </summary>
	public void SingelCheckedElement(int id, bool isChecked) {
		GachaPrizeElement[] gpeList = base.gameObject.GetComponentsInChildren<GachaPrizeElement>();
		if (gpeList != null) {
			foreach (GachaPrizeElement gpe in gpeList) {
				if (gpe.m_id == id) {
					gpe.Checked = isChecked;
				} else {
					gpe.Checked = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Changes only the first element whose m_id matches and leaves the rest untouched; no match
	/// does nothing.
	/// </summary>
	public void CheckedElement(int id, bool isChecked) {
		GachaPrizeElement[] gpeList = base.gameObject.GetComponentsInChildren<GachaPrizeElement>();
		if (gpeList != null) {
			foreach (GachaPrizeElement gpe in gpeList) {
				if (gpe.m_id == id) {
					gpe.Checked = isChecked;
					break;
				}
			}
		}
	}

	/// <summary>
	/// String-keyed form of the radio-style setter, comparing each element's m_gachaItemId by
	/// content.
	/// </summary>
	public void SingelCheckedElement(string gachaItemId, bool isChecked) {
		GachaPrizeElement[] gpeList = base.gameObject.GetComponentsInChildren<GachaPrizeElement>();
		if (gpeList != null) {
			foreach (GachaPrizeElement gpe in gpeList) {
				if (gpe.m_gachaItemId.Equals(gachaItemId)) {
					gpe.Checked = isChecked;
				} else {
					gpe.Checked = false;
				}
			}
		}
	}
	
	public void CheckedElement(string gachaItemId, bool isChecked) {
		GachaPrizeElement[] gpeList = base.gameObject.GetComponentsInChildren<GachaPrizeElement>();
		if (gpeList != null) {
			foreach (GachaPrizeElement gpe in gpeList) {
				if (gpe.m_gachaItemId.Equals(gachaItemId)) {
					gpe.Checked = isChecked;
					break;
				}
			}
		}
	}
}

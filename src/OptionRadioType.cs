/*
 * Runs a group of mutually exclusive choices whose selection is stored only as which check sprite
 * is active. Clicking a listed button activates its check, clears the others and sends the
 * button's index to m_owner as OnValueChanged. isEnabled applies the enabled state and colours to
 * every entry.
 */
using UnityEngine;
using System;

using belmelin;

//============================================================
public class OptionRadioType : MonoBehaviour {
	public GameObject m_owner;

	//============================
	// Inspector用設定
	//============================
	[SerializeField] RadioButton[]	m_buttonList;

	//============================
	// 内部ワーク
	//============================
	bool				m_enabled = true;		// ボタンの有効／無効


	//============================
	// OptionRadioType: ラジオボタンの設定データ
	//============================
	[Serializable]
	class RadioButton {
		public int	m_index;

		public UIButton	m_button;
		public UISprite	m_checked;
		public UILabel	m_label;

		public Color	m_normalColor  = new Color(1, 1, 1);			// 有効(不透明) ラベル文字色
		public Color	m_disbaleColor = new Color(0.5f, 0.5f, 0.5f);	// 無効(透明)   ラベル文字色

		//============================
		// OptionRadioType.RadioButton: Interface
		//============================
		public void SetEnable(bool enable) { 
			if (m_button != null) m_button.isEnabled = enable;
			WLUITools.SetSpriteEnableColor(m_checked, enable, m_normalColor, m_disbaleColor);
			WLUITools.SetLabelEnableColor(m_label, enable, m_normalColor, m_disbaleColor);
		}
	}
	//============================
	// OptionRadioType: Interface
	//============================
	public void SetLabel(int index, string text) {
		// Out-of-range indexes and missing labels are skipped without error, so a two-entry group
		// simply ignores a third label.
		if (m_buttonList != null && index>=0 && index<m_buttonList.Length && m_buttonList[index].m_label != null) {
			m_buttonList[index].m_label.text = text;
		}
	}
	public int	selectedIndex {	// 現在選択している項目 (0～)
		get {
			if (m_buttonList != null) {
				// Returns the first entry whose check sprite is active, or -1 when none is active
				// or the list is empty.
				for (int i=0; i<m_buttonList.Length; i++) 
					if (m_buttonList[i].m_checked != null && m_buttonList[i].m_checked.gameObject.activeSelf)
						return i;
			}
			return -1;
		}
		set {
			if (m_buttonList != null) {
				for (int i=0; i<m_buttonList.Length; i++) {
					if (m_buttonList[i].m_checked != null)
						WLUITools.SetObjActive(m_buttonList[i].m_checked, (i==value) );
				}
			}
		}
	}
	public void OnClick(UIButton btn) { 
		if (m_owner != null && m_buttonList != null) {
			for (int i=0; i<m_buttonList.Length; i++) {
				// Buttons are matched by reference; while m_owner is unset nothing changes, not
				// even the selection.
				if (m_buttonList[i].m_button == btn) {
					selectedIndex  = i;
					m_owner.SendMessage("OnValueChanged",  i, SendMessageOptions.DontRequireReceiver );
				}
			}
		}
	}
	public bool isEnabled {
		get {
			return m_enabled;
		}
		set {
			m_enabled = value;

			if (m_buttonList != null) {
				foreach (RadioButton rb in m_buttonList) { 
					rb.SetEnable(m_enabled);
				}
			}
		}
	}
}

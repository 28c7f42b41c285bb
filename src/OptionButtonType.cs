/*
 * Drives one push button inside an option row: it holds a label, a message name and an enabled
 * flag, and on click passes the name to m_owner as an OnClickedButton message. Changing the
 * enabled flag also switches the UIButton and recolours the label.
 */
using UnityEngine;

using belmelin;

//============================================================
public class OptionButtonType : MonoBehaviour {
	public GameObject m_owner;

	//============================
	// Inspector用設定
	//============================
	[SerializeField] UIButton	m_button;
	[SerializeField] UILabel	m_labelButton;
	[SerializeField] string		m_methodName;

	[SerializeField] public Color	m_normalColor  = new Color(1, 1, 1);			// 有効(不透明) ボタン文字色
	[SerializeField] public Color	m_disbaleColor = new Color(0.5f, 0.5f, 0.5f);	// 無効(透明)   ボタン文字色

	//============================
	// 内部ワーク
	//============================
	bool				m_enabled = true;		// ボタンの有効／無効

	//============================
	// OptionButton: Interface
	//============================
	public void SetMethodName(string methodName) {
		m_methodName = methodName;
	}
	public void SetButtonLabel(string text) {
		if (m_labelButton != null) m_labelButton.text = text;
	}
	/// <summary>
	/// Sends nothing unless m_owner is set and SetMethodName has stored a non-empty name; an owner
	/// without a matching receiver is ignored.
	/// </summary>
	public void OnClickButton() {
		if (m_owner != null && m_methodName.Length>0) m_owner.SendMessage("OnClickedButton", m_methodName, SendMessageOptions.DontRequireReceiver );
	}
	public bool isEnabled {
		get {
			return m_enabled;
		}
		set {
			m_enabled = value;
			if (m_button != null) m_button.isEnabled = m_enabled;
			WLUITools.SetLabelEnableColor(m_labelButton, m_enabled, m_normalColor, m_disbaleColor);
		}
	}
}

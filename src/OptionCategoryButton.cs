/*
 * Exposes the text of a category button's label, returning an empty string when no label is
 * assigned.
 */
using UnityEngine;

//============================================================
public class OptionCategoryButton : MonoBehaviour {
	// Inspector用設定
	[SerializeField] UILabel	m_labelButton;

	//============================
	// OptionCategoryButton: Interface
	//============================
	public string GetButtonLabel() {
		if (m_labelButton != null) {
			return m_labelButton.text;
		}
		return string.Empty;
	}
}

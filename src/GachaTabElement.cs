/*
 * Tints a tab button and its label for the focused or unfocused state. Unfocused colors are the
 * focus colors multiplied channel by channel by a dim color, so with the defaults white becomes
 * 0.8 grey with alpha unchanged at 1, and a black effect color stays black.
 */
using UnityEngine;

public class GachaTabElement : MonoBehaviour {
	[SerializeField] private UIButton m_button;
	[SerializeField] private UILabel m_label;

	[SerializeField] private Color m_focusColor = new Color(1.0f, 1.0f, 1.0f);
	[SerializeField] private Color m_infocusColor = new Color(0.8f, 0.8f, 0.8f);
	
	[SerializeField] private Color m_focusLabelGradientTop = new Color(1.0f, 1.0f, 1.0f);
	[SerializeField] private Color m_focusLabelGradientBottom = new Color(1.0f, 1.0f, 1.0f);
	[SerializeField] private Color m_focusLabelEffectColor = new Color(0.0f, 0.0f, 0.0f);
	[SerializeField] private Color m_infocusLableColor = new Color(0.8f, 0.8f, 0.8f);
	
	public void SetFocus(bool focus) {
		if (m_button != null) {
			if (focus) {
				// Only defaultColor is changed; the button's other state colors keep whatever they
				// were set to.
				m_button.defaultColor = m_focusColor;
			} else {
				m_button.defaultColor = m_focusColor * m_infocusColor;
			}
		}
		if (m_label != null) {
			if (focus) {
				m_label.gradientTop = m_focusLabelGradientTop;
				m_label.gradientBottom = m_focusLabelGradientBottom;
				m_label.effectColor = m_focusLabelEffectColor;
			} else {
				m_label.gradientTop = m_focusLabelGradientTop * m_infocusLableColor;
				m_label.gradientBottom = m_focusLabelGradientBottom * m_infocusLableColor;
				m_label.effectColor = m_focusLabelEffectColor * m_infocusLableColor;
			}
		}
	}
}

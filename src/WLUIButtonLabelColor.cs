/*
 * Mirrors an NGUI button's state onto a label. Update polls the button each frame and, only when
 * the state differs from the last one seen, copies color and effect color from the matching
 * ColorSet. Start applies the normal set once.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Button Label Color")]
// Button状態によって、ラベルのカラーを替えるスクリプト
public class WLUIButtonLabelColor : MonoBehaviour
{
	[System.Serializable]
	private class ColorSet
	{
		public Color m_color = new Color(1f, 1f, 1f);
		public Color m_effectColor = new Color(0f, 0f, 0f);
	}

	// ボタン系（UIButtonとか継承してるやつ）
	[SerializeField] private UIButton 	m_button;
	// UILabel
	[SerializeField] private UILabel	m_target;

	[SerializeField] private ColorSet	m_normal = null;
	[SerializeField] private ColorSet	m_hover = null;
	[SerializeField] private ColorSet	m_pressed = null;
	[SerializeField] private ColorSet	m_disabled = null;

	private UIButtonColor.State m_btnState;

	void Awake()
	{
		if (m_button == null) {
			// When no button is assigned, one on the same GameObject is used; if there is none,
			// Update never changes the colors after Start.
			m_button = gameObject.GetComponent<UIButton>();
		}
	}

	// Use this for initialization
	void Start()
	{
		m_btnState = UIButtonColor.State.Normal;
		SetButtonColor(m_btnState);
	}

	// Update is called once per frame
	void Update()
	{
		if (m_button != null && m_target != null) {
			if (m_button.state != m_btnState) {
				m_btnState = m_button.state;
				SetButtonColor(m_btnState);
			}
		}
	}

	/// <summary>
	/// Each of the four states reads its own ColorSet, so every set a button can reach needs a
	/// value in the inspector.
	/// </summary>
	void SetButtonColor(UIButtonColor.State state)
	{
		if (m_target == null) {
			return;
		}

		if (state == UIButtonColor.State.Normal) {
			// 離している
			m_target.color = m_normal.m_color;
			m_target.effectColor = m_normal.m_effectColor;
		}
		else if (state == UIButtonColor.State.Hover) {
			// ホバー
			m_target.color = m_hover.m_color;
			m_target.effectColor = m_hover.m_effectColor;
		}
		else if (state == UIButtonColor.State.Pressed) {
			m_target.color = m_pressed.m_color;
			m_target.effectColor = m_pressed.m_effectColor;
		}
		else if (state == UIButtonColor.State.Disabled) {
			m_target.color = m_disabled.m_color;
			m_target.effectColor = m_disabled.m_effectColor;
		}
	}
}

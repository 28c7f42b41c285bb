/*
 * Reveals a label's text one character at a time. Setting text, enabling the component or setting
 * ResetDisp raises m_reset; the next Update clears the label and restarts the timer. Later Updates
 * derive the visible count from elapsed time and m_speed until the whole string shows. With m_loop
 * and non-empty text, the count wraps and the reveal never ends.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/UI Display Char Tween")]
// 文字を一文字ずつに表示する
public class WLUIDispCharTween : MonoBehaviour
{
	public enum Type
	{
		Normal = 0,
		/// <summary>
		/// Shows the whole string at once, with the part not yet reached wrapped in a gray NGUI
		/// color tag.
		/// </summary>
		GrayToLight,
	}

	[SerializeField] private UILabel m_label = null;
	public Type m_type = Type.Normal;
	public bool m_loop = false;
	public string m_text = string.Empty;
	public float m_speed = 4f;

	[SerializeField] private bool m_reset = false;
	private string m_dispedText = string.Empty;
	private int m_dispCount = 0;
	private bool m_tween = true;
	private float m_elapsedTime = 0f;

	public bool ResetDisp {
		set {
			m_reset = true;
		}
	}

	public void setText(string text)
	{
		m_text = text;
		m_reset = true;
	}

	void OnEnable()
	{
		m_reset = true;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (m_reset) {
			m_reset = false;
			m_tween = true;
			m_dispedText = string.Empty;
			m_dispCount = 0;
			m_elapsedTime = 0f;

			if (m_label != null) {
				m_label.text = m_dispedText;
			}
		}
		// トゥイーン中
		else if (m_tween == true) {
			m_elapsedTime += RealTime.deltaTime;

			if (m_text.Length == 0) {
				// 空ならば
				m_dispCount = 0;
			}
			else {
				// 何文字目まで表示するか
				m_dispCount = (int)(m_elapsedTime * m_speed);
				// At speed 4, 1.3 seconds gives 5 characters; looping over a 5-character text
				// turns that into 0, and the reveal starts over.
				if (m_loop) {
					// ループなら、文字数内に戻す
					m_dispCount %= m_text.Length;
				}
				else {
					// 終わり
					if (m_dispCount > m_text.Length) {
						m_dispCount = m_text.Length;
					}
				}
			}

			// 表示文字のテキスト
			string tmpText = makeDispText(m_type);

			// The label is written only when the visible text changes, not every frame.
			if (!tmpText.Equals(m_dispedText)) {
				m_dispedText = tmpText;
				if (m_label != null) {
					m_label.text = m_dispedText;
				}
			}
			// Stopping needs the count to reach the full length exactly, which the clamp
			// guarantees for text that does not loop.
			if (m_dispCount == m_text.Length) {
				m_tween = false;
			}
		}
	}

	private string makeDispText(Type type)
	{
		switch (type) {
		case Type.Normal:
			// 指定カウント以下までの文字を表示
			return m_text.Substring(0, m_dispCount);

		case Type.GrayToLight:
			string allText = m_text.Substring(0, m_dispCount);
			string laterText = m_text.Substring(m_dispCount);
			string dispText = allText + "[808080]" + laterText + "[-]";
			return dispText;

		default:
			break;
		}
		return m_text;
	}
}

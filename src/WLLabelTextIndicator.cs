/*
 * Animates a label by adding one more copy of a character every m_interval seconds, up to m_length
 * copies, then going back to none. The base text is taken from the label at the first tick, so the
 * label must already hold the message by then. Reset makes the next tick take the base text again.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Label Text Indicator")]
public class WLLabelTextIndicator : MonoBehaviour {
	[SerializeField]
	private UILabel m_target;
	[SerializeField]
	private char m_indicatorCharacter = '.';
	[SerializeField]
	private int m_length = 3;
	[SerializeField]
	private float m_interval = 0.5f;

	private float m_time = 0;
	private int m_count = 0;
	private string m_text = string.Empty;
	private bool m_1st = true;

	public UILabel target {
		get { return m_target; }
		set { m_target = value; }
	}

	public char indicatorCharactor {
		get { return m_indicatorCharacter; }
		set { m_indicatorCharacter = value; }
	}

	public int length {
		get { return m_length; }
		set { m_length = value; }
	}

	public float intarval {
		get { return m_interval; }
		set { m_interval = value; }
	}

	void Start() {
		if (m_target == null) {
			m_target = this.gameObject.GetComponent<UILabel>();
		}
		m_1st = true;
	}

	void Update() {
		if (m_target == null) {
			return;
		}

		m_time += RealTime.deltaTime;
		if (m_time >= m_interval) {
			if (m_1st) {
				m_text = m_target.text;
				m_1st = false;
			}
			// The count runs 1 up to m_length, then back to 0. With a length of 3 the suffix goes
			// '.', '..', '...', '' and repeats.
			if (++m_count > m_length) {
				m_count = 0;
			}
			string ind = string.Empty;
			for (int i = 0; i < m_count; ++i) {
				ind += m_indicatorCharacter;
			}
			string text = m_text + ind;
			if (m_target.text != text) {
				m_target.text = text;
			}
			// When two or more intervals have built up, the timer restarts at zero instead of
			// catching up with several steps. Otherwise the leftover time carries over to the next
			// tick.
			if (m_time >= m_interval * 2f) {
				m_time = 0;
			}
			else {
				m_time -= m_interval;
			}
		}
	}

	public void Reset() {
		if (m_target != null) {
			m_count = 0;
			m_time = 0;
			m_1st = true;
		}
	}
}

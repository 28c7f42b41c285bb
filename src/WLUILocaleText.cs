#define FASTER_MODE

using UnityEngine;

//! ロケールに合わせたテキスト
[AddComponentMenu("WLUI/Interaction/Locale Text")]
public class WLUILocaleText : MonoBehaviour
{
	[SerializeField] UILabel m_target;
	[SerializeField] string m_messageId = string.Empty;
	[SerializeField] bool m_wrapText;
	[SerializeField] bool m_convertZenkaku;

	string m_defMessage;
	bool m_started;

	public string messageId
	{
		get {
			return m_messageId;
		}
		set {
			m_messageId = value;
#if FASTER_MODE
			if (m_started && !enabled)
				enabled = true;
#endif
		}
	}

	void Awake()
	{
		if (m_target == null)
			m_target = GetComponent<UILabel>();
	}

	void OnEnable()
	{
	}
	
	void Start()
	{
		m_started = true;
		
		if (m_target != null)
			m_defMessage = m_target.text;
		
		if (!m_wrapText)
			SetLabel();
	}
	
#if FASTER_MODE
	void Update()
	{
		SetLabel();
	}
#endif

	void SetLabel()
	{
		if (!WLUITools.IsEnableLocaleMessage())
			return;
		
		if (m_messageId.Length > 0 && (m_target != null)) {
			string message = WLUITools.GetLocaleMessage(m_messageId, m_defMessage, m_convertZenkaku);
			if (m_wrapText) {
				WLUIWrapText wrapText = m_target.gameObject.GetComponent<WLUIWrapText>();
				if (wrapText == null) {
					wrapText = m_target.gameObject.AddComponent<WLUIWrapText>();
				}

				wrapText.SetMessage(message);
			} else {
				m_target.text = message;
			}
		}
		enabled = false;
	}
}

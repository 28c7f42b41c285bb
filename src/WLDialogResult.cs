/*
 * Drives a message dialog. It shows wrapped text in a label, and its buttons can be relabelled or
 * disabled by index. Every click handler runs the same sequence: set Result, run the onFinished
 * EventDelegates, call onFinishedCallback, then destroy the object. Yes, No and Ok also record the
 * clicked button's index; Close and Cancel leave SelectedIndex as it was. The message is wrapped
 * again in Update while m_updateWrapText is set, and SetMessage, Start and OnValidate each set it.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Dialog Result")]
public class WLDialogResult : MonoBehaviour {
	public delegate void FinshedCallback(ResultCode resultCode);
	public enum ResultCode {
		Cancel = 0,
		Yes = 1,
		No = 2,
		Ok = 3,
	}

	[TextAreaAttribute(3, 10)]
	[SerializeField] private string m_messageText = string.Empty;
	[SerializeField] private UILabel m_messageLabel;
	[SerializeField] private bool m_updateWrapText;
	/// <summary>
	/// Number of unchanged frames still to wait, after the label last changed, before wrapping is
	/// treated as settled.
	/// </summary>
	private int m_updateWrapTextCnt = 0;
	[SerializeField] private GameObject[] m_buttons;
	/// <summary>
	/// Index into m_buttons of the button that closed the dialog. It stays -1 when no button
	/// matched or the dialog closed without one.
	/// </summary>
	private int m_selectedIndex = -1;
	private object m_userData;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public FinshedCallback onFinishedCallback;

	[SerializeField] private ResultCode m_result = ResultCode.Cancel;

	/// <summary>
	/// The label gets the raw text now, and Update replaces it with the wrapped version on later
	/// frames.
	/// </summary>
	public void SetMessage(string text) {
		m_messageText = text;
		m_updateWrapText = true;
		if (!m_messageLabel) {
			return;
		}
		m_messageLabel.text = text;
	}
	
	public string GetMessage() {
		return m_messageText;
	}

	/// <summary>
	/// Indices outside m_buttons are ignored. The label is looked for among the button's children.
	/// </summary>
	public void SetButtonLabel(int index, string text) {
		if (m_buttons == null) {
			return;
		}
		if (index < 0) {
			return;
		}
		if (index >= m_buttons.Length) {
			return;
		}
		UILabel label = m_buttons[index].GetComponentInChildren<UILabel>();
		if (label) {
			label.text = text;
		}
	}

	public void SetButtonEnable(int index, bool enabled) {
		if (m_buttons == null) {
			return;
		}
		if (index < 0) {
			return;
		}
		if (index >= m_buttons.Length) {
			return;
		}
		UIButton button = m_buttons[index].GetComponent<UIButton>();
		if (button) {
			button.isEnabled = enabled;
		}
	}

	public int SelectedIndex {
		get { return m_selectedIndex; }
	}

	/// <summary>
	/// Matches by GameObject identity and returns the first slot that holds go, so a button listed
	/// twice reports the lower index.
	/// </summary>
	private int FindButtonIndex(GameObject go) {
		if (go == null) {
			return -1;
		}
		if (m_buttons == null || m_buttons.Length == 0) {
			return -1;
		}

		for (int i = 0; i < m_buttons.Length; ++i) {
			if (m_buttons[i] != null && m_buttons[i].gameObject == go) {
				return i;
			}
		}

		return -1;
	}

	public void SetUserData(object userData) {
		m_userData = userData;
	}

	public object UserData {
		get { return m_userData; }
	}

	/// <summary>
	/// Closes as Cancel with no button, so SelectedIndex is not updated.
	/// </summary>
	public void CloseDialog() {
		OnClickClose(null);
	}
	
	/// <summary>
	/// The label's text at start replaces the serialized message, so text typed into the label
	/// itself wins over m_messageText.
	/// </summary>
	void Start() {
		m_updateWrapText = true;
		if (m_messageLabel) {
			m_messageText = m_messageLabel.text;
		}
	}

	// Update is called once per frame
	void Update() {
		if (m_updateWrapText && m_messageLabel != null) {
			// The input is always m_messageText, never the label's current text, so each pass
			// starts from the unwrapped message.
			string text = WLUITools.ConvertWrapText(m_messageLabel, m_messageText);
			if (m_messageLabel.text != text) {
				m_messageLabel.text = text;
				// すぐにはWrapTextされない?。
				m_updateWrapTextCnt = 2;
			}
			else {
				// A change sets the count to 2, and two unchanged frames then bring it to 0 and
				// stop wrapping. If the text never changed, the first frame stops it at once.
				if (m_updateWrapTextCnt > 0) {
					--m_updateWrapTextCnt;
				}
				if (m_updateWrapTextCnt == 0) {
					m_updateWrapText = false;
				}
			}
		}
	}

	void OnValidate() {
		m_updateWrapText = true;
	}

	/// <summary>
	/// Listeners run before the destroy, so they can still read Result, SelectedIndex and UserData
	/// from this component.
	/// </summary>
	public void OnClickClose(GameObject tmp) {
		Result = ResultCode.Cancel;
		EventDelegate.Execute(this.onFinished);
		if (this.onFinishedCallback != null) {
			this.onFinishedCallback(this.Result);
		}
		GameObject.DestroyObject(this.gameObject);
	}

	public void OnClickYes(GameObject tmp) {
		Result = ResultCode.Yes;
		m_selectedIndex = FindButtonIndex(tmp);
		EventDelegate.Execute(this.onFinished);
		if (this.onFinishedCallback != null) {
			this.onFinishedCallback(this.Result);
		}
		GameObject.DestroyObject(this.gameObject);
	}

	public void OnClickNo(GameObject tmp) {
		Result = ResultCode.No;
		m_selectedIndex = FindButtonIndex(tmp);
		EventDelegate.Execute(this.onFinished);
		if (this.onFinishedCallback != null) {
			this.onFinishedCallback(this.Result);
		}
		GameObject.DestroyObject(this.gameObject);
	}

	public void OnClickOk(GameObject tmp) {
		Result = ResultCode.Ok;
		m_selectedIndex = FindButtonIndex(tmp);
		EventDelegate.Execute(this.onFinished);
		if (this.onFinishedCallback != null) {
			this.onFinishedCallback(this.Result);
		}
		GameObject.DestroyObject(this.gameObject);
	}

	public void OnClickCancel(GameObject tmp) {
		Result = ResultCode.Cancel;
		EventDelegate.Execute(this.onFinished);
		if (this.onFinishedCallback != null) {
			this.onFinishedCallback(this.Result);
		}
		GameObject.DestroyObject(this.gameObject);
	}

	public ResultCode Result {
		get { return m_result; }
		set { m_result = value;}
	}

	/// <summary>
	/// Adds a WLLabelTextIndicator to the message label that animates copies of ch, for example
	/// '.', after the text.
	/// </summary>
	public void AddWaitTextAnimation(char ch = '.') {
		WLLabelTextIndicator com = this.gameObject.AddComponent<WLLabelTextIndicator>();
		com.target = m_messageLabel;
		com.indicatorCharactor = ch;
	}
}

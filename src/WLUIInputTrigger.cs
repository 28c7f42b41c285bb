using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/UIInput Trigger")]
/// <summary>
/// Usage
/// ダイアログ [onCancel] or クエスト詳細 [onClose]:Execute WLUIInputTrigger:Update
/// msg_input.onCancel - 文字入力キャンセル    window.SendMessage (“OnInputClose”, gameObject, SendMessageOptions.DontRequireReceiver)
/// quest_detail.onClose - 文字入力終了       window.SendMessage (“OnInputClose”, gameObject, SendMessageOptions.DontRequireReceiver)
/// </summary>
public class WLUIInputTrigger : MonoBehaviour
{
	[SerializeField] private UIInput m_input;

	public List<EventDelegate> onCancel = new List<EventDelegate>();
	public List<EventDelegate> onClose = new List<EventDelegate>();

	private bool m_isSelected = false;
	private string m_lastValue = null;

	void Awake()
	{
		if (m_input == null) {
			m_input = gameObject.GetComponent<UIInput>();
		}
	}

	void OnValidate()
	{
	}


	// Use this for initialization
	void Start()
	{
		m_isSelected = false;
		m_lastValue = null;
		if (m_input != null) {
			m_input.onChange.Add(new EventDelegate(this, "OnChangeValue"));
			m_input.onSubmit.Add(new EventDelegate(this, "OnSubmitValue"));
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (m_isSelected) {
			if (!m_input.isSelected) {
				m_isSelected = false;

				if (m_lastValue != null) {
					// キャンセル
					EventDelegate.Execute(onCancel);
				}
				m_lastValue = null;

				// ENTER
				EventDelegate.Execute(onClose);
			}
		}
		else if (m_input != null) {
			if (m_input.gameObject.activeSelf) {
				if (m_input.isSelected) {
					m_isSelected = true;
					m_lastValue = null;
				}
			}
		}
	}

	// ENTERで送られる
	void OnSubmitValue()
	{
		m_lastValue = null;
	}

	// 入力値が変更
	void OnChangeValue()
	{
		if (!m_input.isSelected) {
			return;
		}
		m_isSelected = true;
		m_lastValue = m_input.value;
	}
}

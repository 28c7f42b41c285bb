/*
 * Represents one row of the options screen that shows one of five control kinds: two- or
 * three-choice radio, fixed-count radio, gauge or push button. A SetData call stores the owner and
 * row id, picks the kind, shows only that child control and fills in the title, info text and
 * control values. Child controls report back through SendMessage to OnValueChanged or
 * OnClickedButton, which tag the event with the row id and forward it to the row's owner.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//============================================================
public class OptionElement : MonoBehaviour {
	//============================
	// Inspector用設定
	//============================
	[SerializeField] GameObject		m_owner;
	/// <summary>
	/// Row id sent back to the owner with every forwarded event so it can tell rows apart.
	/// </summary>
	[SerializeField] int			m_id;
	[SerializeField] OptionRadioType		m_radio2;
	[SerializeField] OptionRadioType		m_radio3;
	[SerializeField] OptionRadioType		m_strnum;
	[SerializeField] OptionGaugeType	m_gauge;
	[SerializeField] OptionButtonType	m_button;

	[SerializeField] UILabel		m_labelTitle;
	[SerializeField] UILabel		m_labelInfo;
	[SerializeField] WLUIWrapText	m_wtInfo;

	/// <summary>
	/// Selected control kind; decides which child SetActiveType shows and which child isEnabled
	/// updates.
	/// </summary>
	[SerializeField] Type			m_type;

	[SerializeField] Color			m_normalColor  = new Color(1, 1, 1);
	[SerializeField] Color			m_disableColor = new Color(0.5f, 0.5f, 0.5f);

	//============================
	// 内部ワーク
	//============================
	public enum Type {
		Radio2,
		Radio3,
		Gauge,
		Strnum,
		Button,
	}
	bool				m_enabled = true;
	
	//============================
	// OptionElement: Interface
	//============================
	void SetActiveType() {
		// Each child is active only when it matches m_type, so switching a row's kind hides the
		// control that was shown before.
		WLUITools.SetObjActive(m_radio2, m_type == Type.Radio2);
		WLUITools.SetObjActive(m_radio3, m_type == Type.Radio3);
		WLUITools.SetObjActive(m_strnum, m_type == Type.Strnum);
		WLUITools.SetObjActive(m_gauge , m_type == Type.Gauge );
		WLUITools.SetObjActive(m_button, m_type == Type.Button);
	}
	public void SetDataRadio2(GameObject owner, int id, string title, string info, string label0, string label1, int value) { 
		m_owner = owner;
		// m_type must be assigned before SetActiveType runs, or the previous kind's child would
		// stay visible.
		m_type = Type.Radio2;
		m_id   = id;

		SetActiveType();
		SetLabelTitle(title);
		SetLabelInfo(info);
		
		m_radio2.SetLabel(0, label0);
		m_radio2.SetLabel(1, label1);
		m_radio2.selectedIndex = value;
	}
	public void SetDataRadio3(GameObject owner, int id, string title, string info, string label0, string label1, string label2, int value) { 
		m_owner = owner;
		m_type = Type.Radio3;
		m_id   = id;
		
		SetActiveType();
		SetLabelTitle(title);
		SetLabelInfo(info);
		
		m_radio3.SetLabel(0, label0);
		m_radio3.SetLabel(1, label1);
		m_radio3.SetLabel(2, label2);
		m_radio3.selectedIndex = value;
	}
	public void SetDataStrnum(GameObject owner, int id, string title, string info, int value) { 
		m_owner = owner;
		m_type = Type.Strnum;
		m_id   = id;
		
		SetActiveType();
		SetLabelTitle(title);
		SetLabelInfo(info);
		
		// Fixed-count rows reuse the radio component without setting labels, so they keep whatever
		// choice texts the component already has.
		m_strnum.selectedIndex = value;
	}
	public void SetDataGauge(GameObject owner, int id, string title, string info, string labelMin, string labelMax, string formatThumb, int min, int max, int steps, int value) { 
		m_owner = owner;
		m_type = Type.Gauge;
		m_id   = id;
		
		SetActiveType();
		SetLabelTitle(title);
		SetLabelInfo(info);
		
		m_gauge.Init(labelMin, labelMax, formatThumb, min, max, steps, value);
	}
	public void SetDataButton(GameObject owner, int id, string title, string info, string buttonLabel, string methodName) { 
		m_owner = owner;
		m_type = Type.Button;
		m_id   = id;
		
		SetActiveType();
		SetLabelTitle(title);
		SetLabelInfo(info);
		
		m_button.SetButtonLabel(buttonLabel);
		m_button.SetMethodName(methodName);
	}
	void SetLabelTitle(string text) {
		if (m_labelTitle != null) m_labelTitle.text = text;
	}
	void SetLabelInfo(string text) {
		// Prefers the wrap-text component when present; the plain info label is only a fallback.
		if (m_wtInfo != null) m_wtInfo.SetMessage(text);
		else if (m_labelInfo != null) m_labelInfo.text = text;
	}
	void OnValueChanged(int value) { 
		// Repackages a child's bare value as (row id, value), e.g. row 3 choosing index 1 sends
		// KeyValuePair(3, 1), so the owner's single OnValueChanged handler can tell rows apart.
		if (m_owner != null) m_owner.SendMessage("OnValueChanged",  new KeyValuePair<int, int>(m_id, value), SendMessageOptions.DontRequireReceiver );
	}
	void OnClickedButton(string methodName) { 
		// The method name stored by SetDataButton becomes the message name on the owner, with the
		// row id as its argument; SendMessage also reaches non-public receivers.
		if (m_owner != null) m_owner.SendMessage(methodName, m_id, SendMessageOptions.DontRequireReceiver );
	}
	public bool isEnabled {
		get {
			return m_enabled;
		}
		set {
			m_enabled = value;
			WLUITools.SetLabelEnableColor(m_labelTitle, m_enabled, m_normalColor, m_disableColor);
			WLUITools.SetLabelEnableColor(m_labelInfo , m_enabled, m_normalColor, m_disableColor);

			// Only the control matching the current kind is updated; hidden children keep their
			// previous enabled state.
			switch (m_type) {
			case Type.Radio2: // ラジオ ２個タイプ
				if (m_radio2 != null) m_radio2.isEnabled = m_enabled;
				break;
			case Type.Radio3: // ラジオ ３個タイプ
				if (m_radio3 != null) m_radio3.isEnabled = m_enabled;
				break;
			case Type.Strnum: // 固定数タイプ
				if (m_strnum != null) m_strnum.isEnabled = m_enabled;
				break;
			case Type.Gauge: // ゲージタイプ
				if (m_gauge != null) m_gauge.isEnabled = m_enabled;
				break;
			case Type.Button: // ボタンタイプ
				if (m_button != null) m_button.isEnabled = m_enabled;
				break;
			}
		}
	}
}

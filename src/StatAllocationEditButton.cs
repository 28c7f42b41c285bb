/*
 * Drives one stat row's button and labels. Entering edit mode shows the silver, plus and minus
 * sprites and hides the gold one, and leaving it does the reverse. The value setters fill the
 * labels and enable one of two value labels depending on the pending points.
 */
using UnityEngine;

public class StatAllocationEditButton : MonoBehaviour
{
	public UISprite m_btnGold;
	public UISprite m_btnSilver;
	public UISprite m_btnPlus;
	public UISprite m_btnMinus;
	public UISprite m_effectIllumin;

	public UILabel m_name;
	public UILabel m_value0;
	public UILabel m_value00;
	public UILabel m_value1;
	public UILabel m_value2;

	private int m_statusId;
	private bool m_isEditMode;
	private int m_stPoint;
	private bool m_showName;
	private bool m_showValue;

	void Start()
	{
		// Each row starts outside edit mode, with the highlight hidden until SetValue01 reports
		// pending points.
		m_stPoint = 0;
		ExitEditMode();
		if(m_effectIllumin) {
			m_effectIllumin.gameObject.SetActive(false);
		}
	}

	void Update() 
	{
	}

	public void EnterEditMode()
	{
		if(m_btnGold) {
			m_btnGold.gameObject.SetActive(false);
		}
		if(m_btnSilver) {
			m_btnSilver.gameObject.SetActive(true);
		}
		if(m_btnPlus) {
			m_btnPlus.gameObject.SetActive(true);
		}
		if(m_btnMinus) {
			m_btnMinus.gameObject.SetActive(true);
		}
		ShowStatus(true, true);
		m_isEditMode = true;
	}

	public void ExitEditMode()
	{
		ExitEditMode(false);
	}
	
	public void ExitEditMode(bool isditmode)
	{
		if(m_btnGold) {
			m_btnGold.gameObject.SetActive(true);
		}
		if(m_btnSilver) {
			m_btnSilver.gameObject.SetActive(false);
		}
		if(m_btnPlus) {
			m_btnPlus.gameObject.SetActive(false);
		}
		if(m_btnMinus) {
			m_btnMinus.gameObject.SetActive(false);
		}

		m_isEditMode = false;
	}

	public bool IsEditMode()
	{
		return m_isEditMode;
	}

	public void SetStatusId(int n)
	{
		m_statusId = n;
	}

	public int GetStatusId()
	{
		return m_statusId;
	}
	
	/// <summary>
	/// m_value0 and m_value00 get the same text, and only one of them is enabled: m_value0 when n1
	/// is positive, m_value00 otherwise.
	/// </summary>
	public void SetValue01(int n0, int n1)
	{
		SetValue0(n0);
		SetValue1(n1);
		if(n1 > 0) {
			if(m_value0) {
				m_value0.enabled = true;
			}
			if(m_value00) {
				m_value00.enabled = false;
			}
		}
		else {
			if(m_value0) {
				m_value0.enabled = false;
			}
			if(m_value00) {
				m_value00.enabled = true;
			}
		}
	}

	private void SetValue0(int n)
	{
		// Negative values show as 0, so -3 displays "0".
		if(n < 0){
			n = 0;
		}
		if(m_value0) {
			m_value0.text = string.Empty + n;
		}
		if(m_value00) {
			m_value00.text = string.Empty + n;
		}
	}

	private void SetValue1(int n)
	{
		m_stPoint = n;
		if(m_value1) {
			// The highlight follows the pending points but is toggled only when m_value1 exists. A
			// value of 5 shows "+5" with the highlight on, while 0 blanks the label and hides the
			// highlight.
			if(m_effectIllumin) {
				m_effectIllumin.gameObject.SetActive(n > 0);
			}
			if(n > 0) {
				m_value1.text = "+" + n;
			}
			else {
				m_value1.text = string.Empty;
			}
		}
	}

	public void SetValue2(int n)
	{
		if(m_value2) {
			// Zero or negative blanks the label; 7 shows "(7)".
			if(n > 0) {
				m_value2.text = "(" + n + ")";
			}
			else {
				m_value2.text = string.Empty;
			}
		}
	}

	public void ShowStatus(bool showName, bool showValue)
	{
		if(m_name) {
			m_name.gameObject.SetActive(showName);
		}
		// m_value2 follows the name flag, not the value flag.
		if(m_value2) {
			m_value2.gameObject.SetActive(showName);
		}
		if(m_value0) {
			m_value0.gameObject.SetActive(showValue);
		}
		if(m_value1) {
			m_value1.gameObject.SetActive(showValue);
		}
		if(m_value00) {
			m_value00.gameObject.SetActive(showValue);
		}

		m_showName = showName;
		m_showValue = showValue;
	}
}

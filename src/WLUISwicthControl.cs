/*
 * Shows the ON or the OFF object according to m_value. The value setter and Awake refresh only the
 * display; a tap flips the value and then runs onChange. While isEnabled is false, taps are
 * ignored and the widgets are tinted.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ON/OFFのスイッチ。タップで切り替えてonChangeを呼ぶ。
/// isEnabledがfalseの間はタップを受け付けず、暗く表示する。
/// コードからvalueを設定したときは表示だけを変え、onChangeは呼ばない。
/// </summary>
[AddComponentMenu("WLUI/Interaction/Switch Control")]
public class WLUISwicthControl : MonoBehaviour
{
	[SerializeField] private GameObject		m_onObj;		// ON時に表示
	[SerializeField] private GameObject		m_offObj;		// OFF時に表示
	[SerializeField] private UIWidget[]		m_widgets;	// 無効時に暗くする
	[SerializeField] private Color			m_disabledColor = Color.grey;
	[SerializeField] private bool			m_value = false;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	private bool m_isEnabled = true;

	public bool value
	{
		get { return m_value; }
		set
		{
			m_value = value;
			apply();
		}
	}

	public bool isEnabled
	{
		get { return m_isEnabled; }
		set
		{
			m_isEnabled = value;
			foreach (UIWidget w in m_widgets)
			{
				if (w != null)
				{
					// This overwrites any other colour the widgets had, with white when enabled
					// and m_disabledColor when disabled.
					w.color = value ? Color.white : m_disabledColor;
				}
			}
		}
	}

	private void Awake()
	{
		apply();
	}

	private void OnClick()
	{
		if (!m_isEnabled)
		{
			return;
		}
		// The value goes through the property, so the display is updated before the onChange
		// handlers run.
		value = !m_value;
		EventDelegate.Execute(onChange);
	}

	private void apply()
	{
		WLUITools.SetObjActive(m_onObj, m_value);
		WLUITools.SetObjActive(m_offObj, !m_value);
	}
}

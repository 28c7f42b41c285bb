/*
 * Holds a named, inspector-assigned group of buttons and changes all of them at once. Null entries
 * are skipped, and nothing happens when no list is assigned.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Button Container")]
public class WLButtonContainer : MonoBehaviour {
	[SerializeField] private string m_containerName;
	[SerializeField] private UIButton[] m_buttonList;

	public WLButtonContainer() {
	}

	public string containerName {
		get { return m_containerName; }
	}

	/// <summary>
	/// Goes through WLUITools.SetObjActive for each button, whereas SetIsEnabled sets
	/// UIButton.isEnabled directly.
	/// </summary>
	public void SetButtonActive(bool active) {
		if (m_buttonList == null) {
			return;
		}

		foreach (UIButton button in m_buttonList) {
			if (button == null) {
				continue;
			}
			WLUITools.SetObjActive(button, active);
		}
	}

	public void SetIsEnabled(bool enabled) {
		if (m_buttonList == null) {
			return;
		}

		foreach (UIButton button in m_buttonList) {
			if (button == null) {
				continue;
			}
			button.isEnabled = enabled;
		}
	}
}

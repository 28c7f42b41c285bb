/*
 * Passes a click on the dimmer to its owner as an OnClick_Dimmer message; the owner does not have
 * to handle it.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Dimmer")]
public class WLDimmer : MonoBehaviour {
	public GameObject m_owner;

	public void OnClick() {
		if (m_owner != null) {
			m_owner.SendMessage("OnClick_Dimmer", SendMessageOptions.DontRequireReceiver);
		}
	}
}

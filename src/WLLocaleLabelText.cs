/*
 * On start, replaces the text of the UILabel on this object with the result of
 * WLUITools.GetLocaleMessage. The call uses the label's name and its current text, and with
 * m_recursive set, every descendant's label is handled the same way.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Locale Label Text")]
public class WLLocaleLabelText : MonoBehaviour {
	public bool m_recursive;

	void Start() {
		SetLabel(this.gameObject, m_recursive);
	}

	void Update() {
	}

	private void SetLabel(GameObject obj, bool recursive) {
		if (obj == null) {
			return;
		}

		UILabel label = obj.GetComponent<UILabel>();
		if (label != null) {
			label.text = WLUITools.GetLocaleMessage(label.name, label.text, false);
		}

		if (!recursive) {
			return;
		}

		// Walks children depth-first. Objects without a label are passed through, so their
		// children are still reached.
		for (int i = 0; i < obj.transform.childCount; ++i) {
			Transform child = obj.transform.GetChild(i);
			SetLabel(child.gameObject, recursive);
		}
	}
}

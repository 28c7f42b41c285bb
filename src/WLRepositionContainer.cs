/*
 * After the component is enabled, the next Update calls Reposition on the UIGrid and UITable of
 * each listed object, and the component then disables itself. Enabling it again triggers one more
 * pass.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Reposition Container")]
public class WLRepositionContainer : MonoBehaviour {

	[SerializeField]
	private GameObject[] m_list;

	private int m_count;

	public WLRepositionContainer() {
	}

	/// <summary>
	/// m_count is the number of Updates to skip before repositioning. Resetting it to 0 here makes
	/// the pass run on the first Update.
	/// </summary>
	void OnEnable() {
		m_count = 0;
	}

	void Update() {
		if (m_count == 0) {
			Reposition();
		}
		else {
			--m_count;
		}
	}

	public void Reposition() {
		// Disabling here stops further Updates, so a direct call also ends a pass that is still
		// pending.
		if (this.enabled) {
			this.enabled = false;
		}
		if (m_list == null) {
			return;
		}

		foreach (GameObject obj in m_list) {
			Reposition(obj);
		}
	}

	private void Reposition(GameObject go) {
		if (go == null) {
			return;
		}
		UIGrid grid = go.GetComponent<UIGrid>();
		if (grid != null) {
			grid.Reposition();
		}
		UITable table = go.GetComponent<UITable>();
		if (table != null) {
			table.Reposition();
		}
	}

}

/*
 * Lets an owner set this title background's label: on enable and again at Start it sends itself to
 * the owner, which may answer through SetLabel.
 */
using UnityEngine;

public class GachaTitleBGContorl : MonoBehaviour {

	[SerializeField] GameObject m_owner;
	[SerializeField] UILabel m_label;

	public void SetLabel(string text) {
		if (m_label != null) {
			m_label.text = text;
		}
	}

	public void SetupTitleBGLabel() {
		if (m_owner != null) {
			m_owner.SendMessage("OnSetupWindowTitleLabel", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnEnable() {
		SetupTitleBGLabel();
	}

	// Use this for initialization
	void Start () {
		SetupTitleBGLabel();
	}
}

/*
 * Exposes an inspector-assigned, named array of UILabels. values returns the array itself, so
 * callers share its entries.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Label Container")]
public class WLLabelContainer : MonoBehaviour {

	[SerializeField]
	private string m_containerName;
	[SerializeField]
	private UILabel[] m_labelList;

	public WLLabelContainer() {
	}

	public string containerName {
		get { return m_containerName; }
	}

	public UILabel[] values {
		get { return m_labelList; }
	}
}

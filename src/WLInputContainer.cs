/*
 * Exposes an inspector-assigned, named array of UIInput fields. values returns the array itself,
 * so callers share its entries.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Input Container")]
public class WLInputContainer : MonoBehaviour {

	[SerializeField]
	private string m_containerName;
	[SerializeField]
	private UIInput[] m_inputList;

	public WLInputContainer() {
	}

	public string containerName {
		get { return m_containerName; }
	}

	public UIInput[] values {
		get { return m_inputList; }
	}
}

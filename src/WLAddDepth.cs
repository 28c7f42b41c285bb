/*
 * On start, reads this object's depth through WLUITools and passes it back to
 * WLUITools.AddDepthChild for the same object.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Add Depth")]
public class WLAddDepth : MonoBehaviour {
	void Start() {
		AddDepthChild();
	}

	public void AddDepthChild() {
		int depthValue = WLUITools.GetDepth(this.gameObject);
		WLUITools.AddDepthChild(this.gameObject, depthValue);
	}
}

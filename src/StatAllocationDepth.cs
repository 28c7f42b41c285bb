/*
 * Switches the depth of this object's UIWidget between the depth it had when first initialised and
 * that depth plus depthIncrease. With m_recursively set, the other widgets below it shift by the
 * same amount.
 */
using UnityEngine;

public class StatAllocationDepth : MonoBehaviour
{
	public int depthId;
	public int depthIncrease = 200;
	public bool m_recursively;
	public bool anchor;
	private int depthNormal;
	private UIWidget depthWidget;
	private bool m_init;

	void Start()
	{
		init();
	}

	private void init()
	{
		if(!m_init){ 
			depthWidget = gameObject.GetComponent<UIWidget>();
			if(depthWidget) {
				depthNormal = depthWidget.depth;
				m_init = true;
			}
		}
	}

	public void ChangeDepthNormal()
	{
		if(!m_init) {
			init();
		}
		if(depthWidget) {
			int prev = depthWidget.depth;
			depthWidget.depth = depthNormal;
			// Children move only when this widget's depth actually changes. With depthNormal 10
			// and depthIncrease 200, a first emphasis sets 210 and adds 200 to each child; a
			// second emphasis finds 210 already and leaves the children alone.
			if(depthWidget.depth != prev) {
				if(m_recursively == true) {
					UIWidget[] widgetChildren = gameObject.GetComponentsInChildren<UIWidget>(true);
					foreach(UIWidget w in widgetChildren) {
						if(w != depthWidget) {
							w.depth -= depthIncrease;
						}
					}
				}
			}
		}
	}

	public void ChangeDepthEmphasis()
	{
		if(!m_init) {
			init();
		}
		if(depthWidget) {
			int prev = depthWidget.depth;
			depthWidget.depth = depthNormal + depthIncrease;
			if(depthWidget.depth != prev) {
				if(m_recursively == true) {
					UIWidget[] widgetChildren = gameObject.GetComponentsInChildren<UIWidget>(true);
					foreach(UIWidget w in widgetChildren) {
						if(w != depthWidget) {
							w.depth += depthIncrease;
						}
					}
				}
			}
		}
	}
}

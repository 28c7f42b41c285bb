/*
 * Caches the child UIGrid and, in Awake, works out the local position one half clip-region height
 * above this object. For example, a clip height of 400 at y 0 gives a top y of 200.
 * ClearCollectionList removes every item under the grid.
 */
using UnityEngine;

//----------------------------------------------
//
//	GachaCollectionControl
//
//----------------------------------------------
public class GachaCollectionControl : MonoBehaviour
{
	private	UIGrid		m_childGrid;
	private Vector3		m_topPos = new Vector3(0f, 0f, 0f);

	public void Awake()
	{
		m_childGrid = this.gameObject.GetComponentInChildren<UIGrid>();

		// UIPanelを見てスクロールビューの一番上にくる位置を計算
		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		if (panel != null)
		{
			// Stays at the origin when there is no UIPanel on this object.
			m_topPos = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + (panel.baseClipRegion.w/2), this.transform.localPosition.z);
		}
	}

	public Vector3 TopPos
	{
		get
		{
			return m_topPos;
		}
	}

	public void ClearCollectionList()
	{
		if(m_childGrid != null)
		{
			WLUITools.DestroyAllChild(m_childGrid.gameObject, false);
		}
	}
}

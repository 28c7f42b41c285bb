/*
 * Empties the first UIGrid found under this object at Awake; ClearBannerList does nothing if no
 * grid was found.
 */
using UnityEngine;

public class GachaInfoBannerList : MonoBehaviour
{
	private UIGrid m_childGrid;
	// Use this for initialization
	void Awake ()
	{
		m_childGrid = gameObject.GetComponentInChildren<UIGrid>();
	}

	public void ClearBannerList()
	{
		if(m_childGrid != null)
		{
			WLUITools.DestroyAllChild(m_childGrid.gameObject, false);
		}
	}
}

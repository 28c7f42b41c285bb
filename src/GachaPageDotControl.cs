/*
 * Keeps a row of page dots under a grid: Init shows the first dotNum children, creating missing
 * dots from the prefab, and SetLighting lights the dot at an index among the active ones. Surplus
 * children are hidden rather than destroyed, so later calls can reuse them.
 */
using UnityEngine;

public class GachaPageDotControl : MonoBehaviour
{
	[SerializeField]
	private GameObject m_prefabDotElement;
	[SerializeField]
	private UIGrid m_grid;

	public void Init(int dotNum)
	{
		if(m_grid.transform.childCount >= dotNum)
		{
			for(int i = 0; i < m_grid.transform.childCount; i++)
			{
				Transform child = m_grid.transform.GetChild(i);
				if(i < dotNum)
				{
					WLUITools.SetObjActive(child.gameObject, true);
				}
				else
				{
					WLUITools.SetObjActive(child.gameObject, false);
				}
			}
		}
		else
		{
			// All existing children are shown and new ones made for the rest; with 3 children and
			// dotNum 5, unlit dots "dot 003" and "dot 004" are added.
			for(int i = 0; i < m_grid.transform.childCount; i++)
			{
				WLUITools.SetObjActive(m_grid.transform.GetChild(i).gameObject, true);
			}
			for(int i = m_grid.transform.childCount; i < dotNum; i++)
			{
				GameObject dotElementPrefabInstance = (GameObject)GameObject.Instantiate(m_prefabDotElement);
				if (dotElementPrefabInstance == null)
				{
					// A failed Instantiate returns here, skipping Reposition.
					return;
				}
				dotElementPrefabInstance.transform.parent = m_grid.transform;
				dotElementPrefabInstance.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				dotElementPrefabInstance.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				dotElementPrefabInstance.name = "dot " + string.Format("{0:D3}", i);
				GachaPageDotElement dotElement = dotElementPrefabInstance.GetComponent<GachaPageDotElement>();
				if(dotElement != null)
				{
					dotElement.SetLighting(false);
				}

			}
		}
		
		m_grid.Reposition();
	}

	public void SetLighting(int index)
	{
		int count = 0;

		for(int i = 0; i < m_grid.transform.childCount; i++)
		{
			Transform child = m_grid.transform.GetChild(i);
			// Hidden children are not counted, so with only children 0 and 2 active, index 1
			// lights child 2.
			if(child.gameObject.activeSelf == false)
			{
				continue;
			}

			GachaPageDotElement dotElement = child.gameObject.GetComponent<GachaPageDotElement>();
			if(dotElement != null)
			{
				dotElement.SetLighting(count == index);
			}

			count++;
		}
	}
}

/*
 * Provides one lazily created item gacha manager that is cleaned up and filled with dummy data,
 * and advances it each frame by RealTime.deltaTime.
 */
using UnityEngine;

public class GachaDummyContorl : MonoBehaviour 
{
	/// <summary>
	/// Static, so it is shared by every instance; each active instance's Update advances it.
	/// </summary>
	private static ralleBex.ItemGachaManager m_itemGachaManager = null;
	public static ralleBex.ItemGachaManager InstanceItemGachaManager
	{
		get
		{
			if (m_itemGachaManager == null)
			{
				m_itemGachaManager = new ralleBex.ItemGachaManager();
				m_itemGachaManager.cleanup();
				m_itemGachaManager.makeDummyData();
			}
			return m_itemGachaManager;
		}
	}

	void Update()
	{
		if (m_itemGachaManager != null)
		{
			// Nothing advances until something reads InstanceItemGachaManager.
			m_itemGachaManager.proceed (RealTime.deltaTime);
		}
	}
} // end GachaDummyContorl

///========================================================================
///EOF

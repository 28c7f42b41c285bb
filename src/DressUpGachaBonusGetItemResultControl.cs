/*
 * Bonus get-item result page that tells its owner when it becomes active and exposes its item
 * list. The owner hears from Start the first time and from OnEnable afterwards, and disabling
 * clears the collection list.
 */
using UnityEngine;

public class DressUpGachaBonusGetItemResultControl : DressUpGachaBaseControl {

	[SerializeField]
	private GachaGetItemList m_getItemList = null;

	private bool m_started = false;
    private void OnEnable()
    {
		if(m_started && null != m_owner){
			m_owner.SendMessage("OnEnableDressUpGachaBonusGetItemResultControl", this, SendMessageOptions.DontRequireReceiver);
		}
    }
	/// <summary>
	/// Clears the inherited collection list so stale entries do not show when the page next opens.
	/// </summary>
	private void OnDisable()
	{
		if(null != CollectionControl){
			CollectionControl.ClearCollectionList();
		}
	}
	private void Start()
	{
		if(null != m_owner){
			m_owner.SendMessage("OnEnableDressUpGachaBonusGetItemResultControl", this, SendMessageOptions.DontRequireReceiver);
		}
		m_started = true;
	}

	public GachaGetItemList GetItemList
	{
		get { return m_getItemList; }
	}
}

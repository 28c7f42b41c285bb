/*
 * Holds one list entry's index and two callback lists. OnUpdateItem stores the new index before
 * running onUpdateItem, so those callbacks read the current ItemIndex, and OnClickItem runs
 * onClickItem.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 置于WLUIScrollVrView的Items集合中的所有子对象，做为单条显示的内容
/// </summary>

[AddComponentMenu("WLUI/Interaction/VR Item")]
public class WLUIVrItem : MonoBehaviour
{
	/// <summary>
	/// itemIndex表示该项的在所有子项中的下标，即从0开始数
	/// </summary>
	[SerializeField]
	int m_itemIndex = 0;

	public int ItemIndex
	{
		get { return m_itemIndex; }
		set { m_itemIndex = value; }
	}
	
	public List<EventDelegate> onUpdateItem = new List<EventDelegate>();
	public List<EventDelegate> onClickItem  = new List<EventDelegate>();

	void Start ()
	{
	
	}
	
	/// <summary>
	/// Virtual so that subclasses can add their own refresh; the item argument is not used here.
	/// </summary>
	public virtual void OnUpdateItem(Transform item, int index)
	{
		m_itemIndex = index;
		EventDelegate.Execute(onUpdateItem);
	}
	
	public void OnClickItem()
	{
		EventDelegate.Execute(onClickItem);
	}
}

/*
 * Drives a scrollable grid of face choices. Items are spawned under the grid, and the caller marks
 * one as selected by index. reposition then lays the items out and resets the scroll view. The
 * scroll bar handler greys out the arrow buttons at either end, and the random button only
 * forwards to ClickNotice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharaMakeFaceSelect : MonoBehaviour {

	[SerializeField]
	UIWidget m_base;
	[SerializeField]
	UIGrid m_grid;
	[SerializeField]
	UIScrollView m_scrollView;

	[SerializeField]
	UIScrollBar m_makeScrollBar;
	[SerializeField]
	UIButton m_makeScrollButtonLeft;
	[SerializeField]
	UIButton m_makeScrollButtonRight;

	public Action ClickNotice
	{
		get;
		set;
	}
	
	public bool disp{
		set{
			gameObject.SetActive(value);
		}
	}
	
	public void setAnchor() {
		GameObject obj = GameObject.Find( "UI Root" );
		
		if(obj == null) {
			return;
		}
		
		m_base.leftAnchor.target = obj.transform;
		m_base.rightAnchor.target = obj.transform;
		m_base.topAnchor.target = obj.transform;
		m_base.bottomAnchor.target = obj.transform;
		
		m_base.ResetAnchors();
		m_base.UpdateAnchors();
	}
	
	public GameObject addItem(GameObject prefab) {
		return NGUITools.AddChild(m_grid.gameObject, prefab);
	}
	
	public void resetItem() {
		// Children are detached before destroying because Destroy only takes effect at the end of
		// the frame; without this, GetChildList and Reposition in the same frame would still see
		// the old items.
		foreach( Transform tf in m_grid.GetChildList() ) {
			tf.parent = null;
			DestroyObject( tf.gameObject );
		}
	}
	
	public int selectCursor{
		set{
			List< Transform > list = m_grid.GetChildList();
			for( int i = 0 ; i < list.Count ; ++i ) {
				CharaMakeItemControl item = list[i].gameObject.GetComponent< CharaMakeItemControl >();
				item.setCursor( i == value );
			}
		}
	}
	
	public void reposition() {
		m_grid.Reposition();
		m_scrollView.ResetPosition();
		m_scrollView.UpdateScrollbars();
	}
	
	public void addScroll( float value ) {
		m_scrollView.Scroll( value );
	}
	
	public void OnMoveScrollBar() {
		// The bar value runs from 0 to 1: at 0.5 both arrows stay enabled, while at 0.005 only the
		// left one is disabled.
		m_makeScrollButtonLeft.isEnabled = (m_makeScrollBar.value <= 0.009f) ? false : true;
		m_makeScrollButtonRight.isEnabled = (m_makeScrollBar.value >= 0.99f) ? false : true;
	}
	
	public void OnClickRandomButton() {
		if(ClickNotice != null) {
			ClickNotice();
		}
	}
}

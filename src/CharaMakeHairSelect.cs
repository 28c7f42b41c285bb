/*
 * Follows the face picker's pattern but with two independent grids, one for hair types and one for
 * hair colours, each with its own scroll view, scroll bar and arrow buttons. Items are added to
 * either grid, and a cursor setter per grid marks the selected item by index. reposition should
 * follow adding items so that both grids are laid out and scrolled back to the start. resetItem
 * clears both grids at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharaMakeHairSelect : MonoBehaviour {

	[SerializeField]
	UIWidget m_base;
	
	// 髪タイプスクロールメンバ
	[SerializeField]
	UIGrid m_hairTypeGrid;
	[SerializeField]
	UIScrollView m_hairTypeScrollView;
	[SerializeField]
	UIScrollBar m_hairScrollBar;
	[SerializeField]
	UIButton m_hairScrollButtonLeft;
	[SerializeField]
	UIButton m_hairScrollButtonRight;
	
	// 髪カラースクロールメンバ
	[SerializeField]
	UIGrid m_hairColorGrid;
	[SerializeField]
	UIScrollView m_hairColorScrollView;
	[SerializeField]
	UIScrollBar m_hairColorScrollBar;
	[SerializeField]
	UIButton m_hairColorScrollButtonLeft;
	[SerializeField]
	UIButton m_hairColorScrollButtonRight;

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
	
	public GameObject addItemHairType(GameObject prefab) {
		return NGUITools.AddChild(m_hairTypeGrid.gameObject, prefab);
	}
	public GameObject addItemHairColor(GameObject prefab) {
		return NGUITools.AddChild(m_hairColorGrid.gameObject, prefab);
	}
	
	public void resetItem() {
		// タイプ
		foreach( Transform tf in m_hairTypeGrid.GetChildList() ) {
			tf.parent = null;
			DestroyObject( tf.gameObject );
		}
		// カラー
		foreach( Transform tf in m_hairColorGrid.GetChildList() ) {
			tf.parent = null;
			DestroyObject( tf.gameObject );
		}
	}
	
	public int hairTypeCursor{
		set{
			List< Transform > list = m_hairTypeGrid.GetChildList();
			// Any index outside 0 to Count-1, such as -1, leaves every item in this grid
			// unselected; each child must carry a CharaMakeItemControl or this throws.
			for( int i = 0 ; i < list.Count ; ++i ) {
				CharaMakeItemControl item = list[i].gameObject.GetComponent< CharaMakeItemControl >();
				item.setCursor( i == value );
			}
		}
	}
	public int hairColorCursor{
		set{
			List< Transform > list = m_hairColorGrid.GetChildList();
			for( int i = 0 ; i < list.Count ; ++i ) {
				CharaMakeItemControl item = list[i].gameObject.GetComponent< CharaMakeItemControl >();
				item.setCursor( i == value );
			}
		}
	}
	
	public void reposition() {
		m_hairTypeGrid.Reposition();
		m_hairTypeScrollView.ResetPosition();
		m_hairTypeScrollView.UpdateScrollbars();
		
		m_hairColorGrid.Reposition();
		m_hairColorScrollView.ResetPosition();
		m_hairColorScrollView.UpdateScrollbars();
	}
	
	public void addHairTypeScroll( float value ) {
		m_hairTypeScrollView.Scroll( value );
	}
	
	public void addHairColorScroll( float value ) {
		m_hairColorScrollView.Scroll( value );
	}
	
	public void OnMoveHairTypeScrollBar() {
		// With a bar value of 0.995 the right arrow is disabled and the left one stays on.
		m_hairScrollButtonLeft.isEnabled = (m_hairScrollBar.value <= 0.009f) ? false : true;
		m_hairScrollButtonRight.isEnabled = (m_hairScrollBar.value >= 0.99f) ? false : true;
	}
	
	public void OnMoveHairColorScrollBar() {
		m_hairColorScrollButtonLeft.isEnabled = (m_hairColorScrollBar.value <= 0.009f) ? false : true;
		m_hairColorScrollButtonRight.isEnabled = (m_hairColorScrollBar.value >= 0.99f) ? false : true;
	}
	
	/// <summary>
	/// Raised by the random button; it does nothing when no handler is set.
	/// </summary>
	public void OnClickRandomButton() {
		if(ClickNotice != null) {
			ClickNotice();
		}
	}
}

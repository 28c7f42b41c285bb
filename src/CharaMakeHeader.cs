/*
 * Tab bar for the character creation steps: each tab's click handler reports its step through
 * OnClickCallback as a ClickType. The select setter highlights one tab by its child position in
 * the grid, and setAnchor stretches the area to the scene's UI Root.
 */
using UnityEngine;
using System;

public class CharaMakeHeader : MonoBehaviour {
	
	public enum ClickType {
		Sex,
		Face,
		Hair,
		Job,
		Name,
	}

	[SerializeField]
	UIWidget m_area;
	[SerializeField]
	UIGrid m_grid;
	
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
		
		m_area.leftAnchor.target = obj.transform;
		m_area.rightAnchor.target = obj.transform;
		m_area.topAnchor.target = obj.transform;
		m_area.bottomAnchor.target = obj.transform;
		
		m_area.ResetAnchors();
		m_area.UpdateAnchors();
	}

	public int select{
		set{
			// Highlighting follows grid child order, so the children must be ordered to match the
			// steps; an out-of-range value highlights none.
			System.Collections.Generic.List< Transform > list = m_grid.GetChildList();
			for( int i = 0 ; i < list.Count ; ++i ) {
				UISprite sprite = list[i].gameObject.GetComponent< UISprite >();
				sprite.spriteName = ( value == i ) ? "CharaMakeHeaderButtonSelect" : "CharaMakeHeaderButton";
				
				UIButton button = list[i].gameObject.GetComponent< UIButton >();
				// The button's normal sprite is updated too, otherwise the button would swap back
				// to the old sprite after a hover or press.
				button.normalSprite = sprite.spriteName;
			}
		}
	}

	public Action<ClickType> OnClickCallback
	{
		get;
		set;
	}
	public void OnClickSex() {
		if( OnClickCallback != null ) {
			OnClickCallback(ClickType.Sex);
		}
	}
	public void OnClickFace() {
		if( OnClickCallback != null ) {
			OnClickCallback(ClickType.Face);
		}
	}
	public void OnClickHair() {
		if( OnClickCallback != null) {
			OnClickCallback(ClickType.Hair);
		}
	}
	public void OnClickJob() {
		if( OnClickCallback != null ) {
			OnClickCallback(ClickType.Job);
		}
	}
	public void OnClickName() {
		if( OnClickCallback != null ) {
			OnClickCallback(ClickType.Name);
		}
	}

}

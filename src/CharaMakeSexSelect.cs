/*
 * Two-choice picker whose button handlers forward Man or Woman through OnClickCallback using the
 * top screen's ClickType. selectCursor highlights one of the two entries and clears the other.
 */
using UnityEngine;
using System;

public class CharaMakeSexSelect : MonoBehaviour {
	
	[SerializeField]
	UIWidget m_base;
	
	[SerializeField]
	GameObject[] m_cursorObj = new GameObject[2];
	[SerializeField]
	UISprite[] m_iconSprite = new UISprite[2];
	[SerializeField]
	TweenScale[] m_tweenScale = new TweenScale[2];
	
	public Action<CharaMakeTop.ClickType> OnClickCallback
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
	
	/// <summary>
	/// Value must be 0 or 1, because the other entry is value ^ 1: 0 highlights entry 0 and clears
	/// entry 1. Any other value indexes outside the two-element arrays.
	/// </summary>
	public int selectCursor{
		set{
			if(!m_cursorObj[value].activeSelf) {
				m_iconSprite[value].spriteName = "CharaMakeIconSelect";
				m_cursorObj[value].SetActive( true );
			}
			m_cursorObj[value ^ 1].SetActive( false );
			m_iconSprite[value ^ 1].spriteName = "CharaMakeIconBase";
			// The tween restarts on every set, even when that entry was already active.
			m_tweenScale[value].ResetToBeginning();
			m_tweenScale[value].PlayForward();
		}
	}

	public void OnClickMan() {
		if(OnClickCallback != null) {
			OnClickCallback (CharaMakeTop.ClickType.Man);
		}
	}
	
	public void OnClickWoman() {
		if(OnClickCallback != null) {
			OnClickCallback (CharaMakeTop.ClickType.Woman);
		}
	}
}

/*
 * Top screen of character creation, whose Man, Woman and Make buttons each report a ClickType
 * through OnClickCallback. setAnchor stretches its base widget to the scene's UI Root when that
 * object exists.
 */
using UnityEngine;
using System;

public class CharaMakeTop : MonoBehaviour {
	
	public enum ClickType {
		Man,
		Woman,
		Make,
		NEXT,
		RETURN,
	}
	
	[SerializeField]
	UIWidget m_base;
	
	public Action<ClickType> OnClickCallback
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

	public void OnClickMan() {
		// Each handler does nothing when no callback is assigned.
		if(OnClickCallback != null) {
			OnClickCallback(ClickType.Man);
		}
	}
	
	public void OnClickWoman() {
		if(OnClickCallback != null) {
			OnClickCallback(ClickType.Woman);
		}
	}
	
	public void OnClickMake() {
		if(OnClickCallback != null) {
			OnClickCallback(ClickType.Make);
		}
	}
}

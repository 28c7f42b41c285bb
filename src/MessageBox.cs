/*
 * Builds a two-button confirmation dialog from a prefab and records which button the player
 * pressed. Show loads the prefab on demand, instantiates it, fills the button labels and the
 * message, and hooks both buttons to the click handlers. A click stores YES or NO, sets the done
 * flag and calls callback if one is set. Callers can poll isDone and GetResult or wait for the
 * callback, then call Release to destroy the instance.
 */
using System;
using drawLib;
using UnityEngine;
public class MessageBox
{
	public enum RESULT {
		YES=0,
		NO=1
	}
	public delegate void Callback(RESULT r);
	public Callback callback;
	
	private GameObject m_prefab;
	private GameObject m_gameobject;
	private bool m_isDone = false;
	private RESULT m_Result = RESULT.NO;

	/// <summary>
	/// If loading or the cast throws, m_prefab stays null, and Show turns that into an immediate
	/// NO.
	/// </summary>
	public void Init() {
		try {
			m_prefab = (GameObject)UnityEngine.Resources.Load("prefabs/ekoNGUI/MessageBox");
		} catch (System.Exception ) {
			m_prefab = null;
		}
	}
	public void Release() {
		try {
			if (m_gameobject != null) {
				GameObject.DestroyObject(m_gameobject);
			}
		} catch (System.Exception) {
			
		}
		m_gameobject = null;
	}
	
	public void Show(string textPositive, string textNegative, string textMessage) {
		if (m_prefab == null) {
			Init();
		}
		
		// Without a prefab there is no dialog to answer, so the call ends at once with isDone
		// already true and the result NO.
		if (m_prefab == null) {
			m_isDone = true;
			m_Result = RESULT.NO;
			return;
		}
		
		m_isDone = false;
		
		GameObject uiRoot = GameObject.Find( "UI Root" );
		m_gameobject = (GameObject)GameObject.Instantiate(m_prefab);
		
		// All four anchors target the UI Root transform so the widget follows the root's bounds;
		// ResetAnchors and UpdateAnchors then apply the new targets.
		UIWidget widget = m_gameobject.transform.GetComponent<UIWidget>();
		if (widget != null) {
			widget.leftAnchor.target = uiRoot.transform;
			widget.rightAnchor.target = uiRoot.transform;
			widget.topAnchor.target = uiRoot.transform;
			widget.bottomAnchor.target = uiRoot.transform;
			widget.ResetAnchors();
			widget.UpdateAnchors();
		}
		
		// The prefab must contain children named Button0, Button1 and Message, and each button
		// needs a Label child; Button0 answers YES and Button1 answers NO.
		GameObject buttonPositive = m_gameobject.transform.FindChild("Button0").gameObject;
		GameObject labelPositive = m_gameobject.transform.FindChild("Button0/Label").gameObject;	
		OptionWindowControl.SetUILabelText( labelPositive, textPositive );
		
		GameObject buttonNegative = m_gameobject.transform.FindChild("Button1").gameObject;
		GameObject labelNegative = m_gameobject.transform.FindChild("Button1/Label").gameObject;	
		OptionWindowControl.SetUILabelText( labelNegative,textNegative );
		
		UIButton pButton = buttonPositive.GetComponent<UIButton>();
		pButton.onClick.Add( new EventDelegate( OnClickPositive ) );
		UIButton nButton = buttonNegative.GetComponent<UIButton>();
		nButton.onClick.Add( new EventDelegate( OnClickNegative ) );
		
		GameObject message = m_gameobject.transform.FindChild("Message").gameObject;
		OptionWindowControl.SetUILabelText( message, textMessage );
	}
	
	public void OnClickPositive() {
		m_Result = RESULT.YES;
		m_isDone = true;
		if (callback != null) {
			callback(m_Result);
		}
	}
	public void OnClickNegative() {
		m_Result = RESULT.NO;
		m_isDone = true;
		if (callback != null) {
			callback(m_Result);
		}
	}
	
	public bool isDone() {
		return m_isDone;
	}
	public RESULT GetResult() {
		return m_Result;
	}
}

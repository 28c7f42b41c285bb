/*
 * Drives a one-button notice dialog that is this component's own GameObject rather than a spawned
 * prefab. Show anchors the panel to the UI Root and sizes the collider to a square of the larger
 * screen side. It then hooks Button0 and sets the message text. A click sets the done flag and
 * calls the argument-less callback if one is set.
 */
using drawLib;
using UnityEngine;

public class MessageBox3 : MonoBehaviour
{
	public delegate void Callback();
	public Callback callback;
	
	private bool m_isDone = false;
	
	/// <summary>
	/// Init and Release do nothing here, because the dialog is the GameObject this component sits
	/// on.
	/// </summary>
	public void Init() {

	}
	public void Release() {
	}
	
	public void Show(string textMessage) {
		
		m_isDone = false;
		
		GameObject uiRoot = GameObject.Find( "UI Root" );
		
		UIPanel panel = this.gameObject.transform.GetComponent<UIPanel>();
		if (panel != null) {
			panel.leftAnchor.target = uiRoot.transform;
			panel.rightAnchor.target = uiRoot.transform;
			panel.topAnchor.target = uiRoot.transform;
			panel.bottomAnchor.target = uiRoot.transform;
			panel.ResetAnchors();
			panel.UpdateAnchors();
		}
		
		BoxCollider collider = this.gameObject.GetComponent<BoxCollider>();
		if( collider != null ){
			int width = Screen.width;
			int height = Screen.height;
			if( width < height ){
				width = height;
			}
			collider.size = new Vector3( width, width, 1 );
		}
		
		GameObject buttonPositive = this.gameObject.transform.FindChild("Button0").gameObject;	
		UIButton pButton = buttonPositive.GetComponent<UIButton>();
		pButton.onClick.Add( new EventDelegate( OnClickPositive ) );
		
		GameObject message = this.gameObject.transform.FindChild("Message").gameObject;
		OptionWindowControl.SetUILabelText( message, textMessage );
	}
	
	public void OnClickPositive() {
		m_isDone = true;
		if (callback != null) {
			callback();
		}
	}
	
	public bool isDone() {
		return m_isDone;
	}

}

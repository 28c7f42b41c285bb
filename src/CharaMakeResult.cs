/*
 * Final summary panel showing the created character's name, class label and class mark. setAnchor
 * stretches its base widget to the scene's UI Root, and nothing here reacts to input.
 */
using UnityEngine;

public class CharaMakeResult : MonoBehaviour {


	[SerializeField]
	UILabel m_nameLabel;
	[SerializeField]
	UILabel m_jobLabel;
	[SerializeField]
	UISprite m_jobMark;
	[SerializeField]
	UIWidget m_base;
	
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
	
	public string charaName{
		set{
			m_nameLabel.text = value;
		}
	}
	
	/// <summary>
	/// Both values are applied exactly as given; no lookup happens here.
	/// </summary>
	public void setClassName(string className, string spriteName) {
		m_jobLabel.text = className;
		m_jobMark.spriteName = spriteName;
	}
}

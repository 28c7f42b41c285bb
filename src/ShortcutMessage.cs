/*
 * Shows a help message for a shortcut slot while the slot is held. setMessage fills the label with
 * the slot's skill or item text and arms a timer. Update shows the label once the press has lasted
 * 0.8 seconds and drops the press once the timer reaches 15 seconds, so the message shows from
 * about 0.8 to 15 seconds.
 */
using UnityEngine;
using misaRex;

public class ShortcutMessage : MonoBehaviour
{
	private const float MESSAGE_DISP_MAX = 15.0f;
	private const float MESSAGE_DISP_START = 0.8f;

	[SerializeField]
	UILabel m_messageLabel;

	GameDataSet m_iGDS;

	private bool m_isPressed;
	private float m_pressTimer;


	void Awake(){
		initialize();
	}
	
	void Start () {
		initialize();
	}

	private void initialize(){
		if(m_iGDS == null){
			m_iGDS = (GameDataSet) InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}
		disp = false;
	}

	private bool disp{
		set{
			m_messageLabel.transform.parent.gameObject.SetActive( value );
		}
	}

	void Update(){
		bool dispFlag = false;
		if( m_isPressed == true ){
			if( m_pressTimer >= MESSAGE_DISP_MAX ){
				m_pressTimer = 0.0f;
				m_isPressed = false;
			}else{
				m_pressTimer += Time.deltaTime;
				if( m_pressTimer >= MESSAGE_DISP_START ){
					dispFlag = true;
				}
			}
		}
		disp = dispFlag;
	}



	/// <summary>
	/// Every call clears the press first, so passing pressed false hides the message. A slot type
	/// other than 1 or 2, or a skill or item that cannot be found, leaves the press off and the
	/// label text unchanged.
	/// </summary>
	public void setMessage( bool pressed, int id ){
		m_pressTimer = 0.0f;
		m_isPressed = false;

		ShortcutManager2.ShortcutData data = m_iGDS.m_MainUI.m_shortcutManager2.getShortcutData( id );
		if( data.m_type == 2 ){ //skill
			SkillDataSet skillData = m_iGDS.getSkillDataSetFromAll( data.m_id );
			if( skillData != null ){
				m_messageLabel.text = skillData.getSkillInfo().ToString();
				m_isPressed = pressed;
			}
		}else if( data.m_type == 1 ){ //item
			ItemDataSet itemdata = m_iGDS.findItemDataSet( data.m_id );
			if( itemdata != null ){
				m_messageLabel.text = itemdata.getComment( 0 ).ToString();
				m_isPressed = pressed;
			}
		}
	}
}

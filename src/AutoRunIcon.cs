/*
 * Mirrors the character controller's auto-run state on a touch button. Every frame it picks the
 * button sprite, enables the button only when auto-run is allowed, and shows the navigation cursor
 * while menu navigation targets the auto-run button. Clicks are forwarded to the controller.
 */
using misaRex;
using drawLib;
using gameMainParts;
using UnityEngine;

public class AutoRunIcon : MonoBehaviour
{
	[SerializeField]
	private UIButton m_button = null; //タッチで使うボタンコンポーネント
	[SerializeField]
	private GameObject m_naviCursorObj; // カーソル差し込み口
	private MyCharacterController m_mcc = null;
	private GameDataSet m_iGDS = null;
	
	readonly string[] SPRITE_NAME_TBL = {
		"BUTTON_AUTORUN_OFF",
		"BUTTON_AUTORUN_ON",
	};
	
	private void Awake() {
		// 初期化
		initialize();
	}
	
	private void Start() {
		// 初期化
		initialize();
	}
	
	// 初期化
	private void initialize() {
		
		if(m_mcc == null) {
			m_mcc = (MyCharacterController)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_MYCHARACTERMOVE);
		}
		
		if( m_iGDS == null ) {
			m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}
		
		setIcon();
		
		m_naviCursorObj.SetActive(false);
	}
	
	
	private void Update() {
		
		setIcon();
		
		m_button.isEnabled = m_mcc.isAutoRunEnable();
		
		if(m_iGDS.m_gameMenu.m_menuNavi.mode == MenuNavi.Mode.AutoRunButton) {
			m_naviCursorObj.SetActive(true);
		}
		else if(m_naviCursorObj.activeSelf == true) {
			// In any other navigation mode the cursor is turned off, but only if it is currently
			// active.
			m_naviCursorObj.SetActive(false);
		}
	}
	
	private void setIcon() {
		// A true autoRunState selects the first table entry and false the second, and the sprite
		// is reassigned only when it differs.
		int index = m_mcc.autoRunState() ? 0 : 1;
		string spriteName = SPRITE_NAME_TBL[index];
		
		if(m_button.normalSprite.Equals(spriteName) == true) {
			return;
		}
		
		m_button.normalSprite = spriteName;
	}
	
	/// <summary>
	/// アイコン押下処理
	/// </summary>
	public void OnClickIcon() {
		m_mcc.OnClickAutoRun();
	}
}

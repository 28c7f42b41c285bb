/*
 * Shows the auto-run icon only while no exclusive window is open and the character controller says
 * the icon should be displayed, checking again every frame.
 */
using misaRex;
using gameMainParts;
using UnityEngine;

public class AutoRunControl : MonoBehaviour
{
	
	#region フィールド
	
	[SerializeField]
	private GameObject m_iconObj; // アイコン用
		
	private GameDataSet m_iGDS = null;
	private MyCharacterController m_mcc = null;
	
	#endregion
	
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
		
		if(m_iGDS == null) {
			m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}
		
		if(m_mcc == null) {
			m_mcc = (MyCharacterController)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_MYCHARACTERMOVE);
		}
		
		disp = false;
	}
	
	private void Update() {
		
		// 他の排他ウィンドウが開かれていなければ表示
		if(m_iGDS.isOpen_ExclusiveWindow()) {
			disp = false;
			return;
		}
					
		disp = m_mcc.isAutoRunDisp();
	}
	
	/// <summary>
	/// Write-only: setting it activates or deactivates the icon object, and no value is stored.
	/// </summary>
	bool disp {
		set {
			m_iconObj.SetActive(value);
		}
	}
}

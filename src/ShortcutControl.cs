/*
 * Controls the shortcut palette window. Each frame Update hides it during tutorial type 1 or any
 * menu navigation mode other than Normal; otherwise it follows dispFlag, which callers set. It
 * also rebuilds ShortcutItem children, starts their use animation, shows the current palette
 * number and moves to the next palette when the switch is pressed.
 */
using misaRex;
using drawLib;
using UnityEngine;

public class ShortcutControl : MonoBehaviour
{
	
	#region フィールド
	
	[SerializeField]
	private GameObject m_windowObj = null; // ショートカットウィンドウオブジェクト
	
	[SerializeField]
	private UISprite m_switchNumSprite = null; // スイッチ番号表示スプライト

	[SerializeField]
	private Animator m_switchAnimator = null;

	[SerializeField]
	private ShortcutMessage m_shortcutMessage = null;

	private GameDataSet m_iGDS = null;
	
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

		m_switchAnimator.Play("ShortcutSwitchStop");
			
		// 表示しない
		disp = false;
	}

	void Update() {
		//チュートリアル中
		if( m_iGDS.m_gameMenu.IsTutorrialEnable() && m_iGDS.m_gameMenu.getTutorialType() == 1) {
			disp = false;
			return;
		}
			
		//何かのウィンドウ展開中。メニューナビ中
		if(m_iGDS.m_gameMenu.m_menuNavi.mode != MenuNavi.Mode.Normal) {
			disp = false;
			return;
		}
		
		// Visibility is worked out again every frame, so disp set elsewhere, as in makeShortcut,
		// lasts only until the next Update.
		disp = dispFlag;
	}
	
	/// <summary>表示フラグ設定</summary>
	public bool dispFlag {
		get;
		set;
	}
	
	/// <summary>表示設定</summary>
	public bool disp {
		set {
			m_windowObj.SetActive(value);
		}
	}
	
	/// <summary>メッセージオブジェクト</summary>
	public ShortcutMessage shortcutMessage {
		
		get {
			return m_shortcutMessage;
		}
	}
	
	/// <summary>ショートカットウィンドウパレット番号設定</summary>
	public void setPalletNo(int no) {
		// Palette numbers start at 0 while sprite names start at 1, so palette 0 uses the suffix
		// _1.
		string spriteName = "SHORTCUT_CH_REGISTER_NUM_" + (no + 1);
		m_switchNumSprite.spriteName = spriteName;
	}
	
	/// <summary>ショートカットの作成</summary>
	public void makeShortcut(int id = -1) {
		
		// 表示
		disp = true;
		
		// アイテムコンポーネント
		ShortcutItem[] itemArray = gameObject.GetComponentsInChildren<ShortcutItem>(true);
		// Inactive children are included. An id of -1 rebuilds every item; any other id rebuilds
		// only the first item with that id.
		if(itemArray != null) {
			foreach(ShortcutItem item in itemArray) {
				// idが指定されていない場合は全て更新する
				if(id == -1) {
					item.makeItem();
				}
				// 指定されている場合はそのidのものだけ更新する
				else if(item.getId() == id) {
					item.makeItem();
					break;
				}
			}
		}
	}
	
	/// <summary>アイテム使用アニメーション開始</summary>
	public void startUseAnim(int id) {
		
		// アイテムコンポーネント
		ShortcutItem[] itemArray = gameObject.GetComponentsInChildren<ShortcutItem>();
		// Unlike makeShortcut, only active children are searched, so an item on an inactive object
		// does not animate.
		if(itemArray != null) {
			foreach(ShortcutItem item in itemArray) {
				// 指定されている場合はそのidのものだけ更新する
				if(item.getId() == id) {
					item.startUseAnim();
					break;
				}
			}
		}
	}

	/// <summary>切り替えボタン押下時処理</summary>
	public void OnClickSwitch() {
		
		m_iGDS.m_gameMenu.resetCharacterControllerEvent();

		// The next palette number comes from the shortcut manager and is set back on it, and then
		// the switch animation plays.
		m_iGDS.m_MainUI.m_shortcutManager2.setPalletNo(m_iGDS.m_MainUI.m_shortcutManager2.getNextPalletNo());
		m_switchAnimator.Play("ShortcutSwitchStart");
	}
}

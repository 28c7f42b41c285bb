/*
 * Drives a small item or skill shortcut button that sits beside the slide button held in
 * m_parentObj. Each frame Update hides it while the parent is inactive or data is missing.
 * Otherwise it shows the button only when the menu id picked by the subtype is not limited, and
 * for the item subtype it also refreshes the slot count. It shows the navigation cursor while menu
 * navigation points at this button. Clicks clear pending touch input and open the item or skill
 * window, but while navigation is active only when it targets this button.
 */
using drawLib;
using misaRex;
using UnityEngine;

public class ActionButtonSub : MonoBehaviour {
	/// <summary>ボタンのサブタイプ</summary>
	public enum ButtonSubType {
		Item,
		Skill,
	}


	#region フィールド
	[SerializeField]
	private ButtonSubType m_buttonSubType;

	[SerializeField]
	private GameObject m_parentObj; // 右下にあるスライドボタンのオブジェクト

	[SerializeField]
	private UILabel m_NumLabel; // アイテム周りスロットスロット数
	[SerializeField]
	private UILabel m_MaxLabel; // アイテム周りスロットスロット最大数

	[SerializeField]
	private GameObject m_naviCursorObj; // カーソル差し込み口
	
	private GameObject m_mainObj; // 透明度処理の差し込み口
	private GameDataSet m_iGDS;

	private int m_menuId = -1; // 使用制限をかけるメニューID
	#endregion

	/// <summary>
	/// Awake and Start both run initialize. The null checks stop the lookups from repeating, but
	/// the count reset and the hiding run again.
	/// </summary>
	private void Awake() {
		// 初期化
		initialize();
	}

	private void Start() {
		initialize();
	}

	private void initialize() {
		// インスタンス呼び出し
		if(m_iGDS == null) {
			m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}

		// メインの透過処理オブジェクトを取得
		if(m_mainObj == null) {
			// The first UISprite found on this object or its children becomes the object whose
			// visibility Update toggles.
			m_mainObj = GetComponentInChildren<UISprite>().transform.gameObject;
		}

		// アイテムボタンの数を初期化
		if(m_iGDS != null) {
			setItemNum(0);
		}

		// 使用制限をかけるメニューID
		switch(m_buttonSubType) {
		case ButtonSubType.Item:
			m_menuId = 197888;
			break;
		case ButtonSubType.Skill:
			m_menuId = 69632;
			break;
		}

		// カーソルの初期化（非表示）
		m_naviCursorObj.SetActive(false);
		
		// オブジェクトは最初は非表示
		m_mainObj.SetActive(false);
	}
	
	private void Update() {
		// フォルダが開かれていない、またはインスタンス取得がまだだったら処理を終了
		if(m_iGDS == null || !m_parentObj.activeSelf || m_menuId == -1) {
			m_mainObj.SetActive(false);
			return;
		}

		// 使用制限画像（ロック画像）設定
		m_mainObj.SetActive(!m_iGDS.isMenuLimit(m_menuId));

		// ボタン別
		switch(m_buttonSubType) {

		case ButtonSubType.Item:

			// アイテムボタンの数を更新
			setItemNum(m_iGDS.getItemUsedSlotNum());

			// カーソル表示設定
			m_naviCursorObj.SetActive(m_iGDS.m_gameMenu.m_menuNavi.mode == MenuNavi.Mode.ItemButton);
			break;

		case ButtonSubType.Skill:

			// カーソル表示設定
			m_naviCursorObj.SetActive(m_iGDS.m_gameMenu.m_menuNavi.mode == MenuNavi.Mode.SkillButton);
			break;
		}
	}

	// アイテムボタンの数を設定
	private void setItemNum(int num) {
		// アイテムボタンの数が（最大数 - 拡張スロット）以上なら表示
		if(num >= m_iGDS.getItemSlotMax() - 10) {
			m_NumLabel.enabled = true;
			m_NumLabel.text = num.ToString();
			m_MaxLabel.enabled = num >= m_iGDS.getItemSlotMax();
		}
		// 消す
		else {
			m_NumLabel.enabled = false;
			m_MaxLabel.enabled = false;
		}
	}

	/// <summary>ボタン押下処理</summary>
	public void OnClickButton() {

		GameMenu.characterController_touchEventclear();

		switch(m_buttonSubType) {
		case ButtonSubType.Item: // アイテムボタン

			// メニューナビ中は対象のボタンの時のみ
			if(!m_iGDS.m_gameMenu.m_menuNavi.enable || m_iGDS.m_gameMenu.m_menuNavi.mode == MenuNavi.Mode.ItemButton) {
				// ショートカットから移動
				m_iGDS.shortcutMoveFlag = true;

				//アイテムウィンドウを開く
				m_iGDS.openItemWindow(2);
			}
			break;

		case ButtonSubType.Skill: // スキルボタン

			// メニューナビ中は対象のボタンの時のみ
			if(!m_iGDS.m_gameMenu.m_menuNavi.enable || m_iGDS.m_gameMenu.m_menuNavi.mode == MenuNavi.Mode.SkillButton) {
				// スキルウィンドウを開く
				m_iGDS.m_gameMenu.openSkillWindow();
			}
			break;
		}
	}
}

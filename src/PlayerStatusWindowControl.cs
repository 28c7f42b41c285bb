/*
 * Runs the player status window. It builds the capability, second capability and profile pages and
 * a confirm dialog from prefabs. It switches which page, header, footer and 3D character render
 * are visible for each mode and picks the page animation. Closing or going back first asks whether
 * to send the comment when checkUpdateComment reports a change; after the server reply or a
 * restore, the close or back action is replayed. Shared state sits on the PlayerStatusWindow
 * reached through GameDataSet, including the return and C button flags that choose which action is
 * replayed.
 */
using UnityEngine;
using dradeVik;
using misaRex;
using wrap;
using util;
using belmelin;

public class PlayerStatusWindowControl : MonoBehaviour
{
	[SerializeField]
	private UILabel m_titleLabel = null;

	[SerializeField]
	private GameObject m_charaRenderPrefab = null;                 // プレイヤー情報：3Dキャラレンダリング用プレハブ

	[SerializeField]
	private PlayerStatusHeader m_playerStatusHeader = null;        // プレイヤー情報ステータス画面

	[SerializeField]
	private PlayerStatusEquipControl m_playerStatusEquipControl = null;  // プレイヤー情報装備画面

	[SerializeField]
	private PlayerStatusPotentialControl m_playerStatusPotentialControl = null;

	[SerializeField]
	private UIGrid m_footerGrid = null;

	[SerializeField]
	private PlayerStatusEquipInfo m_playerStatusEquipInfo = null;
	
	[SerializeField]
	private PlayerStatusFooter m_playerStatusFooter = null;        // プレイヤー情報フッターアイコン

	[SerializeField]
	private GameObject m_windowObj = null;

	[SerializeField]
	private WindowAnimation m_windowAnimation = null;

	[SerializeField]
	private GameObject m_statusCapabilityPrefab = null;

	[SerializeField]
	private GameObject m_statusCapability2Prefab = null;

	[SerializeField]
	private GameObject m_statusProfilePrefab = null;

	[SerializeField]
	private GameObject m_dialogPrefab = null;

	[SerializeField]
	private PlayerStatusAnimControl m_playerStatusAnimControl = null;

	private PlayerStatusCapability m_playerStatusCapability = null;

	private PlayerStatusCapability2 m_playerStatusCapability2 = null;

	private PlayerStatusProfileControl m_playerStatusProfile = null;

	/// <summary>
	/// Null until loadCharaRenderPrefab succeeds; it is created only once.
	/// </summary>
	private GameObject m_charaRenderObj = null;                  // プレイヤー情報：3Dキャラレンダリング用ウインド

	private CharaRenderWindow m_charaRenderWindow;               // プレイヤー情報：3Dキャラレンダリング

	private GameObject m_dialogObj = null;

	private DialogWindow m_dialogWindow = null;

	/// <summary>
	/// Cached in initialize; OnClickClose, OnClickBack and the dialog callbacks dereference it, so
	/// initialize must have run first.
	/// </summary>
	GameDataSet  m_iGDS;                                       // GameDataSet


	/// <summary>
	/// While a profile animation is playing, the profile page is hidden, and it is shown again once
	/// the animation stops. Other animations leave it alone.
	/// </summary>
	void Update()
	{
		if(m_playerStatusAnimControl == null) {
			return;
		}

		if(m_playerStatusAnimControl.animId == PlayerStatusAnimControl.AnimId.ProfileHori ||
		   m_playerStatusAnimControl.animId == PlayerStatusAnimControl.AnimId.ProfileVirt) {
			if(m_playerStatusAnimControl.isAnimation()) {
				m_playerStatusProfile.disp = false;
			} else if(!m_playerStatusProfile.disp) {
				m_playerStatusProfile.disp = true;
			}
		}
	}

	/// <summary>
	/// Must run, along with loadCharaRenderPrefab, before any setMode call, because those methods
	/// use the pages created here and the render window created there.
	/// </summary>
	public void initialize()
	{
		if(m_iGDS == null) {
			m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}

		GameObject obj;
		// status 
		obj = WLUITools.OpenPrefab(m_windowObj, m_statusCapabilityPrefab, true, true);
		obj.transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
		m_playerStatusCapability = obj.GetComponent<PlayerStatusCapability>();
		m_playerStatusCapability.disp = false;

		// status2 
		obj = WLUITools.OpenPrefab(m_windowObj, m_statusCapability2Prefab, true, true);
		obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_playerStatusCapability2 = obj.GetComponent<PlayerStatusCapability2>();
		m_playerStatusCapability2.disp = false;

		// profile
		obj = WLUITools.OpenPrefab(m_windowObj, m_statusProfilePrefab, true, true);
		obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_playerStatusProfile = obj.GetComponent<PlayerStatusProfileControl>();		
		m_playerStatusProfile.disp = false;

		// 確認ダイアログ
		if(m_dialogObj == null) {
			m_dialogObj = WLUITools.OpenPrefab(this.gameObject, m_dialogPrefab, true, true, 100);
			if(m_dialogObj != null) {
				m_dialogWindow = m_dialogObj.GetComponent<DialogWindow>();
			} else {
				Utilwl3d.log(4, m_dialogPrefab.name + " load error!");
			}
		}
	}

	/// <summary>
	/// Releases the main and profile render windows and destroys the dialog, so a later initialize
	/// creates a new dialog.
	/// </summary>
	public void release()
	{
		if(m_charaRenderWindow != null) {
			m_charaRenderWindow.release();
		}

		if(m_playerStatusProfile != null) {
			m_playerStatusProfile.release();
		}

		// 確認ダイアログ破棄
		if(m_dialogObj != null) {
			Destroy(m_dialogObj);
			m_dialogObj = null;
		}
	}

	public PlayerStatusCapability playerStatusCapability
	{
		get {
			return m_playerStatusCapability;
		}
	}

	public PlayerStatusCapability2 playerStatusCapability2
	{
		get {
			return m_playerStatusCapability2;
		}
	}

	public PlayerStatusEquipControl playerStatusEquipControl
	{
		get {
			return m_playerStatusEquipControl;
		}
	}

	public PlayerStatusPotentialControl playerStatusPotentialControl
	{
		get {
			return m_playerStatusPotentialControl;
		}
	}

	public PlayerStatusEquipInfo playerStatusEquipInfo
	{
		get {
			return m_playerStatusEquipInfo;
		}
	}

	public PlayerStatusHeader playerStatusHeader
	{
		get {
			return m_playerStatusHeader;
		}
	}

	public PlayerStatusFooter playerStatusFooter
	{
		get {
			return m_playerStatusFooter;
		}
	}

	public PlayerStatusProfileControl playerStatusProfile
	{
		get {
			return m_playerStatusProfile;
		}
	}

	public WindowAnimation windowAnimation
	{
		get {
			return m_windowAnimation;
		}
	}

	/// <summary>
	/// Each setMode method turns its own page on and the others off, sets the title, and then calls
	/// updateWindowAnim. That method reads the profile page's visibility, so the show and hide
	/// steps must come first.
	/// </summary>
	public void setModeStatus()
	{
		m_playerStatusCapability.disp = true;
		m_playerStatusHeader.disp = true;
		m_playerStatusFooter.disp = true;

		// プレイヤー情報キャラクターレンダリング有効化
		m_charaRenderWindow.dispEnable = true;

		m_playerStatusCapability2.disp = false;
		m_playerStatusProfile.disp = false;
		m_playerStatusEquipControl.disp = false;
		m_playerStatusPotentialControl.disp = false;
		m_playerStatusEquipInfo.disp = false;

		m_titleLabel.text = Util.getGameMessage((int)MessageStrId.PLAYER_INFO_CAPA).ToString();

		updateWindowAnim();
	}
	
	public void setModeCapability2()
	{
		m_playerStatusCapability2.disp = true;
		m_playerStatusFooter.disp = true;
		
		m_playerStatusHeader.disp = false;
		m_playerStatusCapability.disp = false;
		m_playerStatusProfile.disp = false;
		m_playerStatusEquipControl.disp = false;
		m_playerStatusPotentialControl.disp = false;

		// プレイヤー情報キャラクターレンダリング無効化
		m_charaRenderWindow.dispEnable = false;

		m_playerStatusEquipInfo.disp = false;

		m_titleLabel.text = Util.getGameMessage((int)MessageStrId.PLAYER_INFO_CAPA).ToString();
		
		updateWindowAnim();
	}

	public void setModeEquip()
	{
		m_playerStatusEquipControl.disp = true;
		m_playerStatusHeader.disp = true;
		m_playerStatusFooter.disp = true;
		
		// プレイヤー情報キャラクターレンダリング有効化
		m_charaRenderWindow.dispEnable = true;
		
		m_playerStatusCapability2.disp = false;
		m_playerStatusCapability.disp = false;
		m_playerStatusProfile.disp = false;
		m_playerStatusPotentialControl.disp = false;
		m_playerStatusEquipInfo.disp = false;

		m_titleLabel.text = Util.getGameMessage((int)MessageStrId.PLAYER_INFO_EQUIP).ToString();

		updateWindowAnim();
	}

	public void setModePotential()
	{
		m_playerStatusPotentialControl.disp = true;
		m_playerStatusFooter.disp = true;

		m_playerStatusCapability2.disp = false;
		m_playerStatusHeader.disp = false;
		m_playerStatusEquipControl.disp = false;
		m_playerStatusCapability.disp = false;
		m_playerStatusProfile.disp = false;

		// プレイヤー情報キャラクターレンダリング無効化
		m_charaRenderWindow.dispEnable = false;

		m_playerStatusEquipInfo.disp = false;

		m_titleLabel.text = Util.getGameMessage((int)MessageStrId.PLAYER_INFO_POTENTIAL).ToString();

		updateWindowAnim();
	}

	public void setModeProfile(int sex, int characterId, String url)
	{
		// The avatar request starts as the profile page is shown.
		m_playerStatusProfile.disp = true;
		m_playerStatusProfile.avatarLoad(sex, characterId, url);

		m_playerStatusCapability2.disp = false;
		m_playerStatusHeader.disp = false;
		m_playerStatusEquipControl.disp = false;
		m_playerStatusCapability.disp = false;
		m_playerStatusFooter.disp = true;

		// プレイヤー情報キャラクターレンダリング無効化
		m_charaRenderWindow.dispEnable = false;

		m_playerStatusPotentialControl.disp = false;
		m_playerStatusEquipInfo.disp = false;

		m_titleLabel.text = Util.getGameMessage((int)MessageStrId.PLAYER_INFO_PROFILE).ToString();

		updateWindowAnim();
	}

	public void setModeEquipInfo()
	{
		// Equip info is the only mode that hides the footer; OnClickBack returns from it to the
		// equip page instead of closing.
		m_playerStatusEquipInfo.disp = true;
		m_playerStatusCapability2.disp = false;
		m_playerStatusFooter.disp = false;

		m_playerStatusEquipControl.disp = false;
		m_playerStatusHeader.disp = false;
		
		// プレイヤー情報キャラクターレンダリング有効化
		m_charaRenderWindow.dispEnable = true;
		
		m_playerStatusCapability.disp = false;
		m_playerStatusProfile.disp = false;
		m_playerStatusPotentialControl.disp = false;

		m_titleLabel.text = Util.getGameMessage((int)MessageStrId.PLAYER_INFO_EQUIP).ToString();

		updateWindowAnim();
	}

	public CharaRenderWindow charaRenderWindow
	{
		get {
			return m_charaRenderWindow;
		}
	}

	// 3Dキャラクターレンダリング機能ロード
	// PlayerStatusWindowが立ち上がるタイミングで行う
	public void loadCharaRenderPrefab(PlayerDataSet dataSet)
	{
		// Runs only once, so later calls with another dataSet keep the first render window and
		// model.
		if(m_charaRenderObj == null) {
			m_charaRenderObj = WLUITools.OpenPrefab((GameObject)this.gameObject, m_charaRenderPrefab, true, true, 80);
			if(m_charaRenderObj != null) {
				m_charaRenderWindow = m_charaRenderObj.GetComponent<CharaRenderWindow>();
				m_charaRenderWindow.initialize();
				m_charaRenderWindow.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				m_charaRenderWindow.setPostion(m_windowObj, 420, 120);
				charaRenderWindow.dispEnable = true;
				charaRenderWindow.setViewModel(dataSet);
			} else {
				Utilwl3d.log(4, m_charaRenderPrefab.name + " load error!");
			}
		}
	}

	/// <summary>
	/// Sets the icon at index to status. When that status is Select, any other icon already at
	/// Select drops to Enable, so only index stays selected. Example: icons [Select, Enable,
	/// Enable] with index 2 and Select become [Enable, Enable, Select]. Children without a footer
	/// icon component still count toward the index.
	/// </summary>
	public void setFooterStatus(int index, PlayerStatusFooterIcon.Status status)
	{
		var list = m_footerGrid.GetChildList();
		for(int i = 0; i < list.Count; i++) {
			var footerIcon = list[i].gameObject.GetComponent<PlayerStatusFooterIcon>();
			if(footerIcon == null) {
				continue;
			}

			if(i == index) {
				footerIcon.status = status;
			} else {
				if(footerIcon.status == PlayerStatusFooterIcon.Status.Select &&
				   status == PlayerStatusFooterIcon.Status.Select) {
					footerIcon.status = PlayerStatusFooterIcon.Status.Enable;
				}
			}
		}
	}

	public void OnClickClose()
	{
		// Clearing both flags makes a replay after the comment dialog come back here rather than
		// to OnClickBack.
		m_iGDS.m_PlayerStatusWindow.m_CButtonFlg = false; // 「Cボタン終了」ではない
		m_iGDS.m_PlayerStatusWindow.m_returnBtnClicked = false; // 「戻る」ボタンからの終了フラグクリア

		if(m_iGDS.m_PlayerStatusWindow.checkUpdateComment()) {
			openUpdateCommentConfirmDialog();
		} else {
			m_iGDS.m_PlayerStatusWindow.closeLayer();
		}
	}

	public void OnClickBack()
	{
		// From equip info, back switches to the equip footer page instead of closing.
		if(playerStatusEquipInfo.disp) {
			m_iGDS.m_PlayerStatusWindow.OnCleckFooter(PlayerStatusFooterIcon.FooterIndex.Equip);

		} else {
			m_iGDS.m_PlayerStatusWindow.m_returnBtnClicked = true; // 「戻る」ボタンからの終了

			// 「Cボタン終了」かどうかはステータス画面のAutoUpdateを参照する
			m_iGDS.m_PlayerStatusWindow.m_CButtonFlg = m_iGDS.m_PlayerStatusWindow.m_AutoUpdateOK == -1 ? false : true;

			if(m_iGDS.m_PlayerStatusWindow.checkUpdateComment()) {
				openUpdateCommentConfirmDialog();
			} else {
				m_iGDS.m_PlayerStatusWindow.closeLayer();
			}
		}
	}

	public void openUpdateCommentConfirmDialog()
	{
		// The right button is update and the left restores; OnUpdateCommentConfirmFinished handles
		// the choice.
		m_dialogWindow.open(this.OnUpdateCommentConfirmFinished, Util.getGameMessage((int)MessageStrId.TITLE_CHARACTER_SELECT_UPDATE_COMMENT_CONFIRM).ToString(), // "一言を更新しますか？"
		                    Util.getGameMessage((int)MessageStrId.CMN_BTN_RESTORE).ToString(),  // "もとに戻す"
		                    Util.getGameMessage((int)MessageStrId.CMN_BTN_UPDATE).ToString(),        // "更新する"
		                    false);
	}
	public void OnUpdateCommentConfirmFinished(DialogWindow.Status status)
	{
		// Update sends the request and opens a loading dialog until recvUpdatePlayerCommentResult
		// or a timeout. Any other choice puts back the saved comment and replays the back or close
		// action chosen by m_returnBtnClicked.
		if(status == DialogWindow.Status.ClickButtonRight) {
			SendMessage sendMessage = (SendMessage)InstanceManager.getInstance().getInstance( INSTANCEID.SENDMESSAGE);
			sendMessage.sendUpdatePlayerCommentRequest( new wrap.String( m_iGDS.m_PlayerStatusWindow.m_inputPlayerComment));
			m_dialogWindow.open(this.OnUpdateCommentExecFinished, Util.getGameMessage((int)MessageStrId.TITLE_CHARACTER_SELECT_CHANGE_LOADING).ToString(),
			                    Util.getGameMessage((int)MessageStrId.CMN_BTN_OK).ToString(), true);
		} else {
			// 通信しない場合は元の一言を表示して終了する
			m_iGDS.m_PlayerStatusWindow.setPlayerComment(m_iGDS.m_myStatus.GetPlayerComment().ToString());

			// 戻るボタンを押下された場合
			if(m_iGDS.m_PlayerStatusWindow.m_returnBtnClicked) {
				OnClickBack();
			} else {
				// 戻るボタン以外（Cボタン）
				OnClickClose();
			}
		}
	}
	// 更新レスポンス
	public void recvUpdatePlayerCommentResult(util.BinaryAdapter binAdp)
	{
		// The first int of the reply is the result code; FailedReason.NONE means success.
		int result = binAdp.readInt32();
		
		// 成功
		if(result == (int)FailedReason.NONE) {
			// ステータス画面の一言コメントを、正しい一言コメントに戻しておく
			m_iGDS.m_PlayerStatusWindow.setPlayerComment(m_iGDS.m_myStatus.GetPlayerComment().ToString());

			// On success the dialog closes and the back or close action that started the update is
			// replayed.
			m_dialogWindow.close();

			// 戻るボタンを押下された場合
			if(m_iGDS.m_PlayerStatusWindow.m_returnBtnClicked) {
				OnClickBack();
			} else {
				// 戻るボタン以外（Cボタン）
				OnClickClose();
			}
		} else {
			// 失敗
			string   str = Util.getGameMessage((int)MessageStrId.TITLE_CHARACTER_SELECT_UPDATE_FAIL).ToString();
			string s = str;

			// パラメータを追加する
			str = s + "(" + result + ")";
			m_dialogWindow.resetLoadingWait(str);
		}
	}

	public void OnUpdateCommentExecFinished(DialogWindow.Status status)
	{
		// Only a timeout is handled: it replaces the loading dialog with a failure notice, and
		// other statuses do nothing here.
		if(status == DialogWindow.Status.Timeout) {
			m_dialogWindow.open(null, Util.getGameMessage((int)MessageStrId.CMN_MSG_FAILED).ToString(), Util.getGameMessage((int)MessageStrId.CMN_BTN_OK).ToString(), false);
			return;
		}
	}

	public void openApproachErrorDialog(string msg)
	{
		m_dialogWindow.open(null, msg, Util.getGameMessage((int)MessageStrId.CMN_BTN_OK).ToString(), false);
	}

	public void updateWindowAnim()
	{
		if(m_playerStatusAnimControl == null) {
			return;
		}

		// On the profile page the animation follows rotation. When leaving it, the return
		// animation matches the last profile animId, and any other case uses Default.
		if(m_playerStatusProfile.disp) {
			// プロフィールの場合は横or縦
			if(miveVan.ResolutionSetting.RotateScreenNormal()) {
				m_playerStatusAnimControl.startAnim(PlayerStatusAnimControl.AnimId.ProfileVirt);
			} else {
				m_playerStatusAnimControl.startAnim(PlayerStatusAnimControl.AnimId.ProfileHori);
			}
		} else if(m_playerStatusAnimControl.animId == PlayerStatusAnimControl.AnimId.ProfileVirt) {
			m_playerStatusAnimControl.startAnim(PlayerStatusAnimControl.AnimId.ProfileVirtToDef);
		} else if(m_playerStatusAnimControl.animId == PlayerStatusAnimControl.AnimId.ProfileHori) {
			m_playerStatusAnimControl.startAnim(PlayerStatusAnimControl.AnimId.ProfileHoriToDef);
		} else {
			// プロフィール以外は画面をウインド位置に合わせる
			m_playerStatusAnimControl.startAnim(PlayerStatusAnimControl.AnimId.Default);
		}
	}

	public void rotateSetting()
	{
		// The animation is chosen first, then each profile layout repositions its avatar and
		// render window.
		updateWindowAnim();

		m_playerStatusProfile.rotateSetting();
	}
}

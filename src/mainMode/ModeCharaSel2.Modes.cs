/*
 * ModeCharaSel2 の後半: フィールド、CHRSEL_MODE、proceedMode が呼ぶモードごとの処理、CharacterSelectControl から
 * 呼ばれる Tap* と、IMainMode / IInputTextObserver / IResourceManagerObserver / IRecvMessageObserver の残り。
 *
 * 流れ: cleanUp (前半) → renewCharacterSelectMenu → ログイン (CONNECT_LOGIN) か端末に残した一覧 (LOCAL_LOAD) →
 * キャラクター一覧 (LOAD: CharacterListManager が SV_CHARACTER_LIST_NOTIFY2 を読む) → モデル情報 (DLINFO_WAIT*) →
 * 共通リソース (DLRES_WAIT) → 選択 (SELECT)。スタートで SELECT_CONNECT → SELECT_WAIT → SELECT_RESULT →
 * ZONEINITIALIZE。作成は CREATE_CHARA (GameDataSet.m_charaMakeWindow)、削除は DELETE_CONFIRM1～4 → DELETE_*。
 *
 * 受信 (すべてビッグエンディアン、CHARASEL2 のときだけ):
 *   SV_LOGIN_REQUEST_RESULT_OK      : int32 体験版の上限レベル (-1: 上限なし), int32 上限経験値, int32 コースフラグ, int32 件数,
 *                                     件数分 {string モデル情報のリソースID, bin16 ハッシュ, int8 URLなら1},
 *                                     int32 OP_BOOT_PARAM のビット (GameDataSet.setBootParam)
 *   SV_CHARACTER_LIST_NOTIFY2       : CharacterListManager.makeCharaSelList の読む形
 *   SV_CHARACTER_DELETE_RESULT      : int32 結果 (0: 削除した), string メッセージ
 *   SV_CHARACTER_SELECT_RESULT      : int32 結果 (0: 始められる), string メッセージ
 *   SV_CHARACTER_CHANGE_NAME_RESULT : int32 結果 (0: 変えた), string メッセージ
 */
using System.Collections.Generic;
using UnityEngine;
using eko3DEngine;
using drawLib;
using misaRex;
using miveVan;
using observer;
using util;

using CharaSelData = misaRex.CharacterListManager.CharaSelData;
using CharaSelOne = misaRex.CharacterListManager.CharaSelOne;

namespace mainMode
{
	public partial class ModeCharaSel2 : IRecvMessageObserver
	{
		/// <summary>
		/// Each value is one step of the select-screen state machine. setMode logs every transition
		/// as old -&gt; new, which is the quickest way to trace a flow through these steps.
		/// </summary>
		public enum CHRSEL_MODE
		{
			NONE,						// 何もしない (ゲームモードが変わるのを待つ)
			CONNECT_LOGIN,				// ログインを待ってキャラクター一覧を要求する
			RECONNECT_WAIT,				// 切断してから少し待ってつなぎ直す
			CONNECT_RELOGIN,			// 切断してログインし直す (サーバー変更)
			LOCAL_LOAD,					// 端末に残した一覧を読む
			LOAD_CONNECT_WAIT,			// 一覧を取り直すための接続待ち
			LOAD,						// 一覧の受信待ち
			DLINFO_WAIT,				// モデル情報の読み込み開始
			DLINFO_WAIT2,				// モデル情報の読み込み待ち
			DLRES_WAIT,					// 共通リソースの読み込み待ち
			SELECT,						// 選択画面
			SELECT_CONNECT,				// 選んだキャラクターの開始要求を送る
			SELECT_DISCONNECT_WAIT,		// 接続エラーを片付けて切断を待つ
			SELECT_CONNECT_WAIT,		// 開始要求のための接続待ち
			SELECT_WAIT,				// 開始の返事待ち
			SELECT_RESULT,				// 開始の返事 (ゾーンへ)
			SELECT_NEWGAME,				// 作ったキャラクターのオープニング
			END_TRIAL,					// 体験プレイ終了のお知らせ
			NOMEMBER_INDUCEMENT,		// 会員登録の案内
			WARN_CHALLENGEMAP,			// チャレンジマップに入る確認
			CHANGE_NAME_WARN,			// 名前の変更が必要なお知らせ
			CHANGE_NAME_INPUT,			// 新しい名前の入力
			CHANGE_NAME_CONFIRM,		// 名前の変更の確認
			CHANGE_NAME_CONNECT,		// 名前の変更要求を送る
			CHANGE_NAME_CONNECT_WAIT,	// 名前の変更要求のための接続待ち
			CHANGE_NAME_WAIT,			// 名前の変更の返事待ち
			CHANGE_NAME_RESULT,			// 名前の変更の結果
			CREATE_CHARA,				// キャラクター作成画面
			DELETE_CONFIRM1,			// 削除の確認 1 (チェックを入れて次へ)
			DELETE_CONFIRM2,			// 削除の確認 2
			DELETE_CONFIRM3,			// 削除の確認 3
			DELETE_CONFIRM4,			// 削除の確認 4 (画面をタップすると削除)
			DELETE_CONNECT,				// 削除要求を送る
			DELETE_CONNECT_WAIT,		// 削除要求のための接続待ち
			DELETE_WAIT,				// 削除の返事待ち
			DELETE_RESULT,				// 削除の結果
			OPENINGRESGET_CONNECT,		// オープニングのリソース取得を始める
			OPENINGRESGET_DISCONNECT_WAIT,
			OPENINGRESGET_CONNECT_WAIT,
			OPENINGRESGET_WAIT,			// オープニングのリソース取得待ち
			OPTION,						// オプション画面
			ACCOUNT_DATA_TRANSFER,		// 引き継ぎ画面
			APP_EXIT_CONFIRM,			// 終了の確認
			ERROR,						// エラーのお知らせ
			CHAT_TYPE_SELECT,			// チャットの種類の選択 (使わない: 選択画面に戻す)
			SERVER_LIST_SELECT,			// サーバー一覧
			POPUPINFO_CHECK,			// お知らせのポップアップを出す
			POPUPINFO_GET_WAIT,			// ポップアップが閉じるのを待つ
			CONNECT_ACCOUNT,			// 連携アカウントの作成 (キャラクターがいないとき)
		}

		// メニュー (makeMenu)
		private const int MENU_SELECT = 1;			// キャラクター選択
		/// <summary>
		/// makeMenu acts only on MENU_SELECT and MENU_CREATE; any other value does nothing.
		/// </summary>
		private const int MENU_CREATE = 500;		// キャラクター作成

		private const int KEYTIMEOUT_NORMAL = GameDataSet.KEYTIMEOUT_NORMAL;
		/// <summary>
		/// resourcesReady and requestDeleted ignore any request ID other than this one.
		/// </summary>
		private const int DLREQID_COMMON = 1;		// 共通リソースの読み込み要求 (ResourceManager の要求ID)

		private const string CHARASEL_PREFAB = "prefabs/ekoNGUI/CharaSel/CharaSelect";
		private const string SERVERLIST_PREFAB = "prefabs/ekoNGUI/CharaSel/ServerList";

		private const int KEY_ESCAPE = 37;				// KeyMapper の番号
		private const int INPUT_ID_CHANGE_NAME = 2;
		/// <summary>
		/// Compared against m_requestTime in waitResult and proceedOfSelectWaitMode; a reply later
		/// than 30 s counts as a connection error.
		/// </summary>
		private const long REQUEST_TIMEOUT = 30000;		// 返事を待つ時間 (ms)
		private const long DLINFO_TIMEOUT = 30000;		// モデル情報を待つ時間 (ms)
		/// <summary>
		/// The counter is incremented before the test, so the first two timeouts retry and the
		/// third gives up with a load error.
		/// </summary>
		private const int DLINFO_RETRY_MAX = 3;
		/// <summary>
		/// Gap between dropping the connection in proceedOfConnectLogin and starting auto-connect
		/// again.
		/// </summary>
		private const long RECONNECT_WAIT_TIME = 1000;	// 切断してからつなぎ直すまで (ms)
		private const long CONNECT_ERROR_RESET_TIME = 60000;	// 選択画面の接続エラーを数え直すまで (ms)
		/// <summary>
		/// Three auto-connect errors on the select screen, each within 60 s of the previous one,
		/// raise the connection error dialog.
		/// </summary>
		private const int CONNECT_ERROR_MAX = 3;
		/// <summary>
		/// Counted only while in SELECT. m_uimCount is reset by gotoModeSelect, and
		/// m_startCharaSelectBGM is never cleared here, so the music starts once.
		/// </summary>
		private const int BGM_START_FRAME = 10;			// 選択画面に入ってから BGM を鳴らすまでのフレーム

		// メッセージ
		private const int MSG_SELECT_INFO = 1700;		// キャラクターを選んでください
		private const int MSG_START = 1701;				// スタートボタン
		private const int MSG_CREATE = 1702;			// 空きスロットのスタートボタン
		private const int MSG_LOADING = 1703;
		private const int MSG_LOAD_ERROR = 1704;
		private const int MSG_DELETE1 = 1705;
		private const int MSG_DELETE2 = 1706;
		private const int MSG_DELETE3 = 1707;
		private const int MSG_DELETE4 = 1708;
		private const int MSG_DELETE_WAIT = 1709;
		private const int MSG_DELETE_OK = 1710;
		private const int MSG_DELETE_NG = 1711;
		private const int MSG_SELECT_NG = 1712;
		private const int MSG_END_TRIAL = 1713;
		private const int MSG_NOMEMBER = 1714;
		private const int MSG_GO_SITE = 1715;
		private const int MSG_WARN_CHALLENGEMAP = 1716;
		private const int MSG_CHANGE_NAME_WARN = 1718;
		private const int MSG_CHANGE_NAME_CONFIRM = 1719;
		private const int MSG_CHANGE_NAME_OK = 1720;
		private const int MSG_CHANGE_NAME_NG = 1721;
		private const int MSG_PLACEHOLDER = 1695;		// 名前を入力
		private const int MSG_APP_EXIT = 227;
		private const int MSG_CONNECT_NG = 1781;		// 通信に失敗しました
		private const int MSG_CONNECTING = 1782;		// 通信中…
		private const int MSG_OK = 1784;
		private const int MSG_YES = 688;
		private const int MSG_NO = 689;
		private const int MSG_CLOSE = 2020;
		private const int WEB_INDEX_SITE = 6;			// 公式サイト (ModeConnectAccount と同じ)

		// 削除ウィンドウの操作 (Tap* が置き、proceedOfCharacterDelete* が受ける)
		private const int DELWIN_NONE = 0;
		/// <summary>
		/// m_delWinEvent holds at most one pending window action. Tap* methods and the escape key
		/// set it, and the proceed step consumes it by resetting it to DELWIN_NONE.
		/// </summary>
		private const int DELWIN_NEXT = 1;
		private const int DELWIN_CANCEL = 2;

		// ------------------------------------------------
		// サービス

		private InstanceManager				m_im = InstanceManager.getInstance();
		private GameDataSet					m_iGDS;
		private drawLib.Graphics			m_iGraphics;
		private mldUtil.MusicManager		m_mm;
		private mldUtil.CSEManager			m_seman;
		private GameOptionDataSet			m_gods;
		private SendMessage					m_sendMessage;
		private UI_ResourceManager			m_rsm;
		private ResourceManager				m_rm;
		private DownloadModelInfoManager2	m_dmim;
		private AutoConnect					m_ac;
		private CharacterListManager		m_clm;

		// ------------------------------------------------
		// 画面

		private CHRSEL_MODE					m_mode = CHRSEL_MODE.NONE;
		private CharacterSelectControl		m_charaSelectControl;
		private bool						m_reloadControl = false;		// 一覧を取り直したら選択画面を作り直す
		private bool						m_connectAccountAsked = false;	// 連携アカウントを作るか聞いた
		private ServerListControl			m_serverListControl;
		private COptionWindow2				m_optionWindow;
		private MessageBox4					m_msgBox;						// お知らせ・待ち (ボタン1つかくるくる)
		private MessageBox2					m_yesNoBox;						// はい・いいえ
		private DrawFrame					m_PaperFrame;
		private DrawFrame					m_CharSelFrame;
		private UI_MessageDialog			m_msUnderDialog = new UI_MessageDialog();	// 画面下の案内
		private UI_MessageDialog			m_msWaitDialog = new UI_MessageDialog();	// 待ち
		private UI_MessageDialog			m_msInfoDialog = new UI_MessageDialog();	// お知らせ
		private int[]						m_infoDialog = { MSG_SELECT_INFO };		// 画面下の案内のメッセージ
		private GuiButton					m_Button;
		private ImageHolder					m_BGFrame = new ImageHolder();		// 背景
		private ImageHolder					m_ViewBG = new ImageHolder();		// 空とか
		private ImageHolder					m_CharSelParts = new ImageHolder();	// キャラ選択
		private ImageHolder[]				m_bgImage = new ImageHolder[2];		// [0] 通常 [1] チャレンジマップ
		private ImageHolder[]				m_charaBgImage;						// スロットごとの場所の絵
		private int[]						m_charaBgNo;
		private util.MultiKeyInput			m_multiKeyInput = new util.MultiKeyInput();
		private wrap.String					m_VersionInfoString = new wrap.String(string.Empty);
		private int							m_uimCount;							// 選択画面に入ってからのフレーム
		private bool						m_startCharaSelectBGM;
		private List<WebviewPopupRequestData> m_WebviewPopupRequest = new List<WebviewPopupRequestData>();

		// ------------------------------------------------
		// モデル

		private CharaView					m_charaView;						// 選んでいるキャラクターの表示
		/// <summary>
		/// One model per slot, grown to getSlotMax by showCharaModel, built lazily and destroyed by
		/// cleanUpModelCharaSelect. The CharaView borrows one of them.
		/// </summary>
		private EKOPlayerCharacter[]		m_modelCharaSelect;					// スロットごとのモデル
		private EKOPlayerCharacter			m_modelCharaCreate;					// 作成画面のモデル
		private float						m_autoTurnSpeed;

		// ------------------------------------------------
		// 選択・接続の状態

		private int							m_selectIndex = -1;					// 選んでいるスロット
		/// <summary>
		/// The character that start, change name and the opening act on. It is a character ID, not
		/// a slot index, so it survives a list reload.
		/// </summary>
		private int							m_lastSelectCharacterId = -1;
		/// <summary>
		/// Compared every SELECT frame with the current challenge-map mode; a mismatch triggers a
		/// list reload for the other mode.
		/// </summary>
		private bool						m_isChallengeMap;					// 一覧を取ったときのチャレンジマップモード
		/// <summary>
		/// Read by proceedOfErrorMode: true returns to the select screen if a list exists, false
		/// goes back to the title.
		/// </summary>
		private bool						m_errToSelectMode;					// エラーを閉じたら選択画面へ (false: タイトルへ)
		private bool						m_errDlInfo;
		/// <summary>
		/// Reset by onCharacterListReady, so the retry limit applies per attempt to reach the list.
		/// </summary>
		private int							m_retryDlInfo;
		private bool						m_forceDownloadInfo = false;		// 次の cleanUp でモデル情報から読み直す
		/// <summary>
		/// Stops requestCommonResources from sending a second request while one is in flight.
		/// resourcesReady and requestDeleted clear it.
		/// </summary>
		private bool						m_isCMDataRequested;				// 共通リソースを要求中
		private bool						m_commonResourceLoaded;
		private bool						m_autoStartConnect;
		private long						m_requestFileListTimeStamp;
		private int							m_charaViewConnectErrorCount;
		private long						m_lastCharaViewConnectErrorTime;
		private long						m_reconnectStartTime;
		private long						m_requestTime;						// 要求を送った時刻
		private int							m_accountActionNotify_NowCmpNo;

		// 作成したキャラクター
		private bool						m_isCharacterCreated;
		/// <summary>
		/// -1 means none. onCharacterListReady consumes it before the lookup, so a missing
		/// character is not retried.
		/// </summary>
		private int							m_createCharacterId = -1;
		private wrap.String					m_createCharacterName = new wrap.String(string.Empty);
		private int							m_createCharacterClassId = -1;

		// 削除
		private int							m_delWinEvent = DELWIN_NONE;
		private int							m_deleteCharacterId = -1;
		private wrap.String					m_deleteCharacterName = new wrap.String(string.Empty);
		private bool						m_deleteSucceeded;

		// 返事 (SV_CHARACTER_*_RESULT)
		private int							m_resultProtocol = -1;				// 受けた返事 (-1: まだ)
		/// <summary>
		/// m_resultProtocol (-1 when empty) acts as a one-slot mailbox. recvMessage and recvError
		/// fill the code, the message and then the protocol; the wait steps read it and reset it to
		/// -1.
		/// </summary>
		private int							m_resultCode;
		private wrap.String					m_resultMessage = new wrap.String(string.Empty);

		// 名前の入力
		private bool						m_inputRequest;
		/// <summary>
		/// m_inputRequest asks checkInputText to open the IME once; resultInputText sets the ready
		/// flag, and this one records whether the input was confirmed.
		/// </summary>
		private bool						m_inputResultReady;
		private bool						m_inputResultCommitted;
		private wrap.String					m_changeName = new wrap.String(string.Empty);

		// サーバー
		private ServerStateGetter			m_serverStateGetter = new ServerStateGetter();
		/// <summary>
		/// Set once the loaded server list has been applied, so proceedServerState acts only once
		/// per request.
		/// </summary>
		private bool						m_serverStateApplied;				// 届いた一覧を画面に出した
		private bool						m_newbeServerSelect;				// 一覧が届いたらサーバーを選ぶ
		private ServerStateGetter.ServerInfo m_optimusServer;					// おすすめのサーバー
		private wrap.String					m_lastSelServerID = new wrap.String(string.Empty);
		private int							m_selectedServerPnumPct;
		private int							m_selectedServerCondition = -1;
		/// <summary>
		/// Null until the player picks an entry in the server list; OnSelectServer sets it, and
		/// proceedOfServerListSelectMode reads it.
		/// </summary>
		private string						m_selectedServerId;				// 一覧で選ばれたサーバー
		private bool						m_serverListClosed;
		private bool						m_serverListFilled;

		/// <summary>キャラクター選択画面とそのモデルのつながり (モデルを CharacterSelectControl に付ける)</summary>
		private class CharaView
		{
			/// <summary>
			/// Links one model to the select control. delLinkCharaView only detaches, which keeps
			/// slot models cached in m_modelCharaSelect; deleteModel destroys the model.
			/// </summary>
			private CharacterSelectControl	m_control;
			private EKOPlayerCharacter		m_model;

			public CharaView(CharacterSelectControl control, EKOPlayerCharacter model)
			{
				m_control = control;
				m_model = model;
				// The model is attached and the view enabled as soon as the object is built, so it
				// is visible right away.
				m_control.AttachModel(model);
				m_control.EnableViewModel(true);
			}

			// 画面から外す
			public void delLinkCharaView()
			{
				if (m_control != null)
				{
					m_control.DetachModel();
				}
				// Cleared after detaching so a second call does nothing.
				m_control = null;
			}

			// モデルを捨てる
			public void deleteModel()
			{
				if (m_model != null)
				{
					m_model.destroy();
				}
				m_model = null;
			}
		}

		public ModeCharaSel2()
		{
		}

		/// <summary>今のモード (DressUpGacha が選択画面にいるかを見る)</summary>
		public CHRSEL_MODE getModeChrsel()
		{
			return m_mode;
		}

		/// <summary>スタートボタンの横に出すサーバーの混み具合 (ServerController.SERVER_STATE、-1: 不明)</summary>
		public int SelectedServerCondition
		{
			get { return m_selectedServerCondition; }
		}

		private void setMode(CHRSEL_MODE mode)
		{
			// Every transition goes through here and is logged with the old and new mode.
			belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_SYSTEM, "ModeCharaSel2: " + m_mode + " -> " + mode);
			m_mode = mode;
		}

		// ------------------------------------------------
		// IMainMode の残り

		public void keyEventProceed()
		{
			// Modes not listed here ignore keys.
			switch (m_mode)
			{
			case CHRSEL_MODE.SELECT:
				// フッターから開いた排他ウィンドウが出ている間は、そちらが閉じる
				if (!m_iGDS.isOpen_ExclusiveWindow() && m_multiKeyInput.oneCheckKey(KEY_ESCAPE))
				{
					// Escape on the select screen only opens the exit confirmation;
					// APP_EXIT_CONFIRM decides the rest.
					showYesNo(Util.getGameMessage(MSG_APP_EXIT), Util.getGameMessage(MSG_YES), Util.getGameMessage(MSG_NO));
					setMode(CHRSEL_MODE.APP_EXIT_CONFIRM);
				}
				break;
			case CHRSEL_MODE.DELETE_CONFIRM1:
			case CHRSEL_MODE.DELETE_CONFIRM2:
			case CHRSEL_MODE.DELETE_CONFIRM3:
			case CHRSEL_MODE.DELETE_CONFIRM4:
				// Escape in any delete confirmation acts like the cancel button, through the same
				// DELWIN_CANCEL event.
				if (m_multiKeyInput.oneCheckKey(KEY_ESCAPE))
				{
					m_delWinEvent = DELWIN_CANCEL;
				}
				break;
			case CHRSEL_MODE.SERVER_LIST_SELECT:
				if (m_multiKeyInput.oneCheckKey(KEY_ESCAPE))
				{
					// Escape in the server list sets the same flag as the list's close callback.
					m_serverListClosed = true;
				}
				break;
			case CHRSEL_MODE.CREATE_CHARA:
				if (m_iGDS.m_charaMakeWindow != null)
				{
					m_iGDS.m_charaMakeWindow.keyEventProceed(m_multiKeyInput);
				}
				break;
			case CHRSEL_MODE.OPTION:
				// The option window gets the keys first, then escape closes it, and
				// proceedOfOptionMode notices the closed layer.
				m_optionWindow.keyEventProceed(m_multiKeyInput);
				if (m_multiKeyInput.oneCheckKey(KEY_ESCAPE))
				{
					// 戻るキーで閉じる (閉じると設定が保存される)
					m_optionWindow.closeLayer();
				}
				break;
			case CHRSEL_MODE.ACCOUNT_DATA_TRANSFER:
				m_iGDS.m_accountDataTransferWindow.keyEventProceed(m_multiKeyInput);
				break;
			case CHRSEL_MODE.SELECT_NEWGAME:
				m_iGDS.m_opening.checkUserSkipOpening_Soft1OrSelect(m_multiKeyInput);
				break;
			}
		}

		public void draw()
		{
			// Every draw happens between pushSetting and popSetting. The opening draws over the
			// creation window, then come the bottom dialog and the version string at the lower
			// left.
			GuiManPushData push = GuiManager.pushSetting("drawLib", 3000, (LayoutObject)null);
			if (m_mode == CHRSEL_MODE.CREATE_CHARA && m_iGDS.m_charaMakeWindow != null)
			{
				m_iGDS.m_charaMakeWindow.draw(m_iGraphics);
			}
			if (m_iGDS.m_opening.isPlaying())
			{
				m_iGDS.m_opening.draw(m_iGraphics);
			}
			m_msUnderDialog.Draw(m_iGraphics, false, 0, 0);
			GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 255, 255));
			GuiManager.drawString(m_VersionInfoString, 4, LayoutObject.VirtualScrHeight - 20, 10);
			GuiManager.popSetting(push);
		}

		public void exitDraw(GameDataSet.GAMEMODE nextGameMode)
		{
			// Staying in CHARASEL2 keeps the whole UI.
			if (nextGameMode == GameDataSet.GAMEMODE.CHARASEL2)
			{
				return;
			}
			// Tears down the dialogs, the server list and the select control, but only unlinks the
			// model; exit destroys the models.
			closeDialog();
			closeServerList();
			m_msUnderDialog.Close();
			if (m_charaView != null)
			{
				m_charaView.delLinkCharaView();
			}
			if (m_charaSelectControl != null)
			{
				Object.Destroy(m_charaSelectControl.gameObject);
				m_charaSelectControl = null;
			}
		}

		public void exit()
		{
			// Undoes the addObserver made in renewCharacterSelectMenu, so text input stops
			// reaching this mode.
			InputTextManager itm = (InputTextManager)m_im.getInstance(INSTANCEID.INPUT_TEXT_MANAGER);
			itm.removeObserver(this);
			clearInputRequest();
			if (m_iGDS.m_charaMakeWindow != null)
			{
				m_iGDS.m_charaMakeWindow.exitLayer();
			}
			if (m_optionWindow != null && m_optionWindow.isOpenLayer())
			{
				m_optionWindow.closeLayer();
			}
			if (m_charaView != null)
			{
				// The displayed model is destroyed through the CharaView first, then any remaining
				// slot models and the creation model are freed.
				m_charaView.delLinkCharaView();
				m_charaView.deleteModel();
				m_charaView = null;
			}
			cleanUpModelCharaSelect();
			if (m_modelCharaCreate != null)
			{
				m_modelCharaCreate.destroy();
				m_modelCharaCreate = null;
			}
			m_msUnderDialog.Close();
			unuseImageHolders();
			m_multiKeyInput.cleanup();
		}

		public void rotateSetting()
		{
			// Frames and the bottom dialog are placed first, then each open window handles the
			// rotation itself.
			baseSetPosition();
			if (m_charaSelectControl != null)
			{
				m_charaSelectControl.RotateSetting();
			}
			if (m_iGDS.m_charaMakeWindow != null)
			{
				m_iGDS.m_charaMakeWindow.rotateSetting();
			}
			if (m_optionWindow != null)
			{
				m_optionWindow.rotateSetting();
			}
			m_iGDS.m_opening.rotateSetting();
		}

		// 画面の大きさに合わせて枠とダイアログを置き直す
		private void baseSetPosition()
		{
			if (m_PaperFrame != null)
			{
				m_PaperFrame.setPos(0, 0);
				m_PaperFrame.setSize(LayoutObject.VirtualScrWidth, LayoutObject.VirtualScrHeight);
			}
			// The bottom dialog is centred for a width of 240 and sits 40 units above the bottom
			// of the virtual screen.
			m_msUnderDialog.rotateSetting((int)LayoutObject.getCenterPositionX(240, true), LayoutObject.VirtualScrHeight - 40, false);
		}

		// ------------------------------------------------
		// ダイアログ (NGUI のメッセージボックス)

		private void showWait(int msgId)
		{
			// Every show method closes the previous box first, so at most one message box or
			// yes/no box exists at a time.
			closeDialog();
			wrap.String msg = Util.getGameMessage(msgId);
			m_msgBox = new MessageBox4();
			m_msgBox.Show(null, msg.ToString());
			// A null button label plus the wait indicator makes a box the player cannot dismiss;
			// callers close it through closeDialog.
			m_msgBox.ShowKuruKuru(true);
		}

		private void showInfo(wrap.String msg)
		{
			closeDialog();
			m_msgBox = new MessageBox4();
			// A single OK button; isInfoClosed reports when it has been pressed.
			m_msgBox.Show(Util.getGameMessage(MSG_OK).ToString(), msg.ToString());
		}

		private void showYesNo(wrap.String msg, wrap.String yes, wrap.String no)
		{
			closeDialog();
			m_yesNoBox = new MessageBox2();
			m_yesNoBox.Show(yes.ToString(), no.ToString(), msg.ToString());
		}

		private void closeDialog()
		{
			if (m_msgBox != null)
			{
				m_msgBox.Release();
				m_msgBox = null;
			}
			if (m_yesNoBox != null)
			{
				m_yesNoBox.Release();
				m_yesNoBox = null;
			}
		}

		// お知らせのボタンが押された (押されたら閉じる)
		private bool isInfoClosed()
		{
			// Also returns true when no box is open, so a wait step whose box is already gone
			// advances at once.
			if (m_msgBox != null && !m_msgBox.isDone())
			{
				return false;
			}
			closeDialog();
			return true;
		}

		// はい・いいえが押されたか (押されたら閉じる)
		private bool isYesNoDone(out bool yes)
		{
			yes = false;
			if (m_yesNoBox != null && !m_yesNoBox.isDone())
			{
				return false;
			}
			// Counts as "no" when no box exists; the box is closed in every case once it is done.
			yes = (m_yesNoBox != null && m_yesNoBox.GetResult() == MessageBox2.RESULT.YES);
			closeDialog();
			return true;
		}

		/// <summary>
		/// Shows the message, stores where to go after OK, and enters ERROR; proceedOfErrorMode
		/// finishes the job.
		/// </summary>
		private void setError(wrap.String msg, bool toSelect)
		{
			showInfo(msg);
			m_errToSelectMode = toSelect;
			setMode(CHRSEL_MODE.ERROR);
		}

		// アカウントの行動を知らせる (GameDataSet.ACCOUNT_ACTION_TYPE_*)
		private void notifyAccountAction(int type, int characterId)
		{
			// Only the type and character ID carry data; the remaining arguments are empty strings
			// and zeros.
			m_sendMessage.clientAccountActionNotify(type, characterId, new wrap.String(), 0, 0, 0, new wrap.String(), new wrap.String());
		}

		private wrap.String getMessageWithName(int msgId, wrap.String name)
		{
			// Replaces the <NAME> token in the message. Example: "Delete <NAME>?" with the name
			// Hero becomes "Delete Hero?"; a null name leaves an empty string in its place.
			return Util.getGameMessage(msgId).Replace("<NAME>", (name == null) ? string.Empty : name.ToString());
		}

		// ------------------------------------------------
		// 選択画面

		/// <summary>
		/// 選択画面を作り、ログイン (needLogin) か端末の一覧の読み込みから始める。受信と文字入力の受け手もここで登録する。
		/// </summary>
		private void renewCharacterSelectMenu(bool needLogin)
		{
			// Handlers for the five protocols are registered only for the CHARASEL2 game mode, and
			// recvMessage below handles them.
			RecvMessage rm = (RecvMessage)m_im.getInstance(INSTANCEID.RECV_MESSAGE);
			rm.addRecvProcMap(PROTOCOL_ID.SV_LOGIN_REQUEST_RESULT_OK, this, GameDataSet.GAMEMODE.CHARASEL2, "ModeCharaSel2");
			rm.addRecvProcMap(PROTOCOL_ID.SV_CHARACTER_LIST_NOTIFY2, this, GameDataSet.GAMEMODE.CHARASEL2, "ModeCharaSel2");
			rm.addRecvProcMap(PROTOCOL_ID.SV_CHARACTER_DELETE_RESULT, this, GameDataSet.GAMEMODE.CHARASEL2, "ModeCharaSel2");
			rm.addRecvProcMap(PROTOCOL_ID.SV_CHARACTER_SELECT_RESULT, this, GameDataSet.GAMEMODE.CHARASEL2, "ModeCharaSel2");
			rm.addRecvProcMap(PROTOCOL_ID.SV_CHARACTER_CHANGE_NAME_RESULT, this, GameDataSet.GAMEMODE.CHARASEL2, "ModeCharaSel2");
			InputTextManager itm = (InputTextManager)m_im.getInstance(INSTANCEID.INPUT_TEXT_MANAGER);
			itm.addObserver(this);

			// A server list request is started only if none is in flight; m_serverStateApplied is
			// cleared so the result is applied again.
			if (!m_serverStateGetter.isRequesting())
			{
				m_serverStateApplied = false;
				m_serverStateGetter.request();
			}

			closeDialog();
			// The select control is reused if it already exists.
			if (m_charaSelectControl == null)
			{
				createCharacterSelectControl();
			}
			// Clears the selection, any pending reply and any pending delete event before the
			// first step runs.
			m_reloadControl = false;
			m_selectIndex = -1;
			m_resultProtocol = -1;
			m_delWinEvent = DELWIN_NONE;

			if (needLogin)
			{
				showWait(MSG_CONNECTING);
				setMode(CHRSEL_MODE.CONNECT_LOGIN);
			}
			else
			{
				setMode(CHRSEL_MODE.LOCAL_LOAD);
			}
		}

		private void createCharacterSelectControl()
		{
			GameObject prefab = (GameObject)Resources.Load(CHARASEL_PREFAB);
			GameObject obj = WLUITools.OpenPrefab(null, prefab, false, false, 0);
			m_charaSelectControl = obj.GetComponent<CharacterSelectControl>();
			// Back reference so the control's buttons call the Tap* methods of this instance.
			m_charaSelectControl.m_cs2 = this;
		}

		// 一覧を取り直したあと: 選択画面を作り直す
		private void recreateCharacterSelectControl()
		{
			// The CharaView is unlinked first, because it still refers to the control being
			// destroyed.
			unlinkCharaView();
			if (m_charaSelectControl != null)
			{
				Object.Destroy(m_charaSelectControl.gameObject);
				m_charaSelectControl = null;
			}
			createCharacterSelectControl();
			m_reloadControl = false;
		}

		private void clearInputRequest()
		{
			m_inputRequest = false;
			m_inputResultReady = false;
			m_inputResultCommitted = false;
		}

		private CharaSelOne getCharaSelOne(int index)
		{
			// Returns null for a missing list and for any out-of-range index, -1 included, so
			// callers use null as "empty slot".
			CharaSelData csd = m_clm.getCharaSelData();
			if (csd == null || csd.m_charaSelList == null || index < 0 || index >= csd.m_charaSelList.Length)
			{
				return null;
			}
			return csd.m_charaSelList[index];
		}

		private int findCharaSelIndex(int characterId)
		{
			// Returns the slot of a character ID, or -1 when there is no list or the ID is absent.
			CharaSelData csd = m_clm.getCharaSelData();
			if (csd == null || csd.m_charaSelList == null)
			{
				return -1;
			}
			for (int i = 0; i < csd.m_charaSelList.Length; i++)
			{
				if (csd.m_charaSelList[i] != null && csd.m_charaSelList[i].m_characterId == characterId)
				{
					return i;
				}
			}
			return -1;
		}

		private int getSlotMax()
		{
			CharaSelData csd = m_clm.getCharaSelData();
			// Falls back to CHARACTER_SLOTMAX when there is no list or the list reports no slots.
			return (csd != null && csd.m_slotMax > 0) ? csd.m_slotMax : GameDataSet.CHARACTER_SLOTMAX;
		}

		// 受け取った一覧を使う
		private void applyCharaSelData(CharaSelData csd)
		{
			// Records the challenge-map mode that the list belongs to, and keeps the current
			// selection only if that slot still holds a character.
			m_clm.changeCharaSelData(csd);
			m_isChallengeMap = m_iGDS.isChallengeMapMode();
			if (getCharaSelOne(m_selectIndex) == null)
			{
				m_selectIndex = -1;
			}
		}

		/// <summary>
		/// メニューを作る: MENU_SELECT は選択画面のスロット、MENU_CREATE はキャラクター作成画面 (CREATE_CHARA)
		/// </summary>
		private void makeMenu(int menu, string from)
		{
			// The caller name is logged to trace which path opened a menu.
			belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_SYSTEM, "ModeCharaSel2.makeMenu(" + menu + ") from " + from);
			switch (menu)
			{
			case MENU_SELECT:
				renewSelectUI();
				break;
			case MENU_CREATE:
				openCharaMake();
				break;
			}
		}

		// スロットと選んでいるキャラクターを画面に出す
		private void renewSelectUI()
		{
			// Nothing to update before the control exists.
			if (m_charaSelectControl == null)
			{
				return;
			}
			int slotMax = getSlotMax();
			for (int i = 0; i < slotMax; i++)
			{
				CharaSelOne one = getCharaSelOne(i);
				if (one != null)
				{
					m_charaSelectControl.SetCharacterSlot(i, one.m_name.ToString(), one.m_classId, one.m_level, i == m_selectIndex);
				}
				else
				{
					// An empty slot is passed a null name and -1 for class and level.
					m_charaSelectControl.SetCharacterSlot(i, null, -1, -1, i == m_selectIndex);
				}
			}

			CharaSelOne sel = getCharaSelOne(m_selectIndex);
			m_charaSelectControl.ShowDeleteButton(sel != null);
			m_charaSelectControl.ShowPlace(sel != null);
			if (sel != null)
			{
				bool cm = m_iGDS.isChallengeMapMode();
				// Zone ID and name come from the challenge-map fields when that mode is active.
				int zoneId = cm ? sel.m_zoneIdCM : sel.m_zoneId;
				wrap.String zoneName = cm ? sel.m_zoneNameCM : sel.m_zoneName;
				m_charaSelectControl.SetPlaceLabel((zoneName == null) ? string.Empty : zoneName.ToString());
				m_charaSelectControl.SetPlaceImage(zoneId);
				loadBgImage(m_selectIndex, zoneId);
				// The connect ID label is hidden (null) when the character has no name ID.
				m_charaSelectControl.SetConnectIdLabel((sel.m_nameId == null || sel.m_nameId.length == 0) ? null : sel.m_nameId.ToString());
				showCharaModel(m_selectIndex);
			}
			else
			{
				m_charaSelectControl.SetConnectIdLabel(null);
				unlinkCharaView();
				m_charaSelectControl.EnableViewModel(false);
			}
			// The start label for a filled slot, the create label for an empty one.
			m_charaSelectControl.SetStartButtonLabel(Util.getGameMessage(sel != null ? MSG_START : MSG_CREATE).ToString());
			CharaSelData csd = m_clm.getCharaSelData();
			// The mode switch is offered when the list has challenge-map data or that mode is
			// already active.
			m_charaSelectControl.EnableModeSwitch((csd != null && csd.m_isChallengeMap) || m_iGDS.isChallengeMapMode());
			updateServerUI();
		}

		// 選んでいるキャラクターの表示を画面から外す
		private void unlinkCharaView()
		{
			if (m_charaView != null)
			{
				m_charaView.delLinkCharaView();
				m_charaView = null;
			}
		}

		// 選んだスロットのモデルを出す (スロットごとに一度作る)
		private void showCharaModel(int index)
		{
			// An empty slot shows no model.
			CharaSelOne one = getCharaSelOne(index);
			if (one == null)
			{
				return;
			}
			int slotMax = getSlotMax();
			// The array grows while keeping models already built. Example: 4 entries and slotMax 6
			// give a new array of 6 with the first 4 copied.
			if (m_modelCharaSelect == null || m_modelCharaSelect.Length < slotMax)
			{
				EKOPlayerCharacter[] models = new EKOPlayerCharacter[slotMax];
				if (m_modelCharaSelect != null)
				{
					System.Array.Copy(m_modelCharaSelect, models, m_modelCharaSelect.Length);
				}
				m_modelCharaSelect = models;
			}
			// Each slot's model is built once and reused until cleanUpModelCharaSelect.
			if (m_modelCharaSelect[index] == null)
			{
				EKOPlayerCharacter model = new EKOPlayerCharacter();
				renewCharaViewModel(model, one.m_sex, one.m_face, one.m_hairType, one.m_hairColor, one.m_classId, one.m_equip,
					GameDataSet.isUseHiResoMode(), "CharaSelect" + index);
				m_modelCharaSelect[index] = model;
			}
			// Any earlier view is detached before the new one attaches its model to the same
			// control.
			if (m_charaView != null)
			{
				m_charaView.delLinkCharaView();
			}
			m_charaView = new CharaView(m_charaSelectControl, m_modelCharaSelect[index]);
		}

		/// <summary>見た目と装備からモデルを作り直す (model が null なら何もしない)</summary>
		private void renewCharaViewModel(EKOPlayerCharacter model, int sex, int face, int hairType, int hairColor, int classId,
			CharacterListManager.EquipOne[] equip, bool hiReso, string label)
		{
			// Does nothing for a null model.
			if (model == null)
			{
				return;
			}
			// With no equipment, a null table is passed. Otherwise at most as many entries as the
			// table holds are filled; extra equipment entries are dropped.
			EKOPlayerCharacter.EquipItemInfo[] table = null;
			if (equip != null)
			{
				table = EKOPlayerCharacter.createEquipItemInfoTable();
				for (int i = 0; i < equip.Length && i < table.Length; i++)
				{
					EKOPlayerCharacter.EquipItemInfo info = EKOPlayerCharacter.createEquipItemInfo();
					info.m_attachId = equip[i].m_equipPoint;
					info.m_modelId = equip[i].m_modelId;
					info.m_texId = equip[i].m_texId;
					info.m_weaponType = equip[i].m_weaponType;
					info.m_equipType = equip[i].m_equipType;
					table[i] = info;
				}
			}
			m_iGDS.makeCharaModel(model, sex, face, hairType, hairColor, classId, table, hiReso, label);
		}

		// スロットごとのモデルを捨てる
		private void cleanUpModelCharaSelect()
		{
			// Destroys and clears every built slot model; the array itself is kept.
			if (m_modelCharaSelect == null)
			{
				return;
			}
			for (int i = 0; i < m_modelCharaSelect.Length; i++)
			{
				if (m_modelCharaSelect[i] != null)
				{
					m_modelCharaSelect[i].destroy();
					m_modelCharaSelect[i] = null;
				}
			}
		}

		/// <summary>モデルを作り直す (オプションで高解像度テクスチャを切り替えたとき)</summary>
		public void renewAllCharacterModel()
		{
			// Unlinks before destroying so the control never holds a destroyed model, then
			// rebuilds only the selected slot's model.
			unlinkCharaView();
			cleanUpModelCharaSelect();
			if (getCharaSelOne(m_selectIndex) != null && m_charaSelectControl != null)
			{
				showCharaModel(m_selectIndex);
			}
		}

		/// <summary>
		/// 選択画面に戻る。reloadCharaList なら一覧を取り直してから。enableFooter ならフッターを出す。
		/// </summary>
		private void gotoModeSelect(bool reloadCharaList, bool enableFooter)
		{
			// The reload path returns at once; the select screen is entered later through
			// onCharacterListReady.
			if (reloadCharaList)
			{
				startReloadCharaList();
				return;
			}
			closeDialog();
			// The control is rebuilt after a reload or if it is missing.
			if (m_reloadControl || m_charaSelectControl == null)
			{
				recreateCharacterSelectControl();
			}
			m_charaSelectControl.gameObject.SetActive(true);
			m_charaSelectControl.ShowDeleteWindow(-1, string.Empty, false);
			// Without a valid selection, the last played character is chosen if found, else slot
			// 0. With no characters, slot 0 is selected and shows the create label.
			if (getCharaSelOne(m_selectIndex) == null && m_iGDS.getMyCharacterNum() > 0)
			{
				CharaSelData csd = m_clm.getCharaSelData();
				int index = findCharaSelIndex(csd.m_lastPlayerCharacterId);
				m_selectIndex = (index >= 0) ? index : 0;
			}
			if (m_selectIndex < 0)
			{
				m_selectIndex = 0;
			}
			// Restarts the frame count used for the music delay.
			m_uimCount = 0;
			m_msUnderDialog.Open();
			makeMenu(MENU_SELECT, "gotoModeSelect");
			setMode(CHRSEL_MODE.SELECT);
			if (enableFooter)
			{
				GameMain gMain = GameMain.getInstance();
				// The footer variant depends on whether the account has any characters.
				gMain.setAppFooter(m_iGDS.getMyCharacterNum() > 0);
				gMain.setAppFooterEnable(true);
			}
		}

		// 一覧を取り直す (つながっていなければつないでから)
		private void startReloadCharaList()
		{
			// Clears dialogs, models and the view before the reload; m_reloadControl makes the
			// next gotoModeSelect rebuild the control.
			closeDialog();
			m_msUnderDialog.Close();
			if (m_charaSelectControl != null)
			{
				m_charaSelectControl.ShowDeleteWindow(-1, string.Empty, false);
				m_charaSelectControl.SetReloadUI();
			}
			m_reloadControl = true;
			unlinkCharaView();
			cleanUpModelCharaSelect();
			showWait(MSG_LOADING);
			// Downloads right away if connected, otherwise waits in LOAD_CONNECT_WAIT for
			// auto-connect.
			if (m_ac.isConnected())
			{
				startDownload();
			}
			else
			{
				m_clm.startAutoConnect("ModeCharaSel2.reload");
				setMode(CHRSEL_MODE.LOAD_CONNECT_WAIT);
			}
		}

		private void startDownload()
		{
			// The mode is recorded before the request so the list can be matched to it later.
			m_isChallengeMap = m_iGDS.isChallengeMapMode();
			if (!m_clm.startDownloadCharacter(m_isChallengeMap))
			{
				setError(Util.getGameMessage(MSG_CONNECT_NG), false);
				return;
			}
			setMode(CHRSEL_MODE.LOAD);
		}

		// 一覧と共通リソースがそろった
		private void onCharacterListReady()
		{
			// Picks the next screen in this order: start a just-created character, resume the last
			// played one, create a first character, or the select screen.
			closeDialog();
			m_retryDlInfo = 0;

			// 作ったキャラクターで始める
			if (m_createCharacterId != -1)
			{
				// Consumed before the lookup, so a created character missing from the list falls
				// through to the normal checks.
				int index = findCharaSelIndex(m_createCharacterId);
				m_createCharacterId = -1;
				if (index >= 0)
				{
					CharaSelOne one = getCharaSelOne(index);
					// Kept for the opening, which shows this name.
					m_createCharacterName = one.m_name;
					m_selectIndex = index;
					// The select screen is built first so it sits behind the start dialogs.
					gotoModeSelect(false, false);
					startBySelectCharacter(index);
					return;
				}
			}

			// サーバーエラーからの再開: 前に遊んだキャラクターで始める
			if (m_iGDS.isContinueGame() || m_iGDS.isContinueGameByOpening())
			{
				// Resumes only if the last played character is still in the list.
				int index = findCharaSelIndex(m_clm.getCharaSelData().m_lastPlayerCharacterId);
				if (index >= 0)
				{
					m_selectIndex = index;
					gotoModeSelect(false, false);
					startBySelectCharacter(index);
					return;
				}
			}

			// キャラクターがいなければ作成から (連携アカウントがなければ、先に作るか聞く)
			if (m_iGDS.getMyCharacterNum() == 0)
			{
				// Asked at most once per instance, and only when there is no connect session ID.
				// If the window fails to open, character creation follows.
				if (!m_connectAccountAsked && string.IsNullOrEmpty(m_iGDS.m_connectSessionId))
				{
					m_connectAccountAsked = true;
					if (m_iGDS.openCreateConnectAccountWindow(CCreateConnectAccountWindow.MODE.CHARACTER_SELECT))
					{
						setMode(CHRSEL_MODE.CONNECT_ACCOUNT);
						return;
					}
				}
				if (m_reloadControl || m_charaSelectControl == null)
				{
					recreateCharacterSelectControl();
				}
				GameMain.getInstance().setAppFooter(false);
				// With no characters, the footer is hidden and the creation screen opens directly.
				makeMenu(MENU_CREATE, "onCharacterListReady");
				return;
			}
			gotoModeSelect(false, true);
		}

		/// <summary>タイトルに戻る (disconnect なら接続を切る)</summary>
		private void makeBackToTitleMenu(bool disconnect)
		{
			// With disconnect set, auto-connect is detached and the connection cleaned up before
			// the game mode switches to NEWS.
			closeDialog();
			closeServerList();
			if (disconnect)
			{
				m_clm.detachAutoConnect();
				m_ac.cleanup();
			}
			setMode(CHRSEL_MODE.NONE);
			m_iGDS.setGameMode(GameDataSet.GAMEMODE.NEWS, "ModeCharaSel2.makeBackToTitleMenu");
		}

		// ------------------------------------------------
		// キャラクター作成

		private void openCharaMake()
		{
			// Reports the start of character creation before the window opens.
			notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_CREATE_START, GameDataSet.INVALID_CHARACTER_ID);
			if (m_iGDS.m_charaMakeWindow == null)
			{
				m_iGDS.m_charaMakeWindow = new CCharaMakeWindow();
			}
			if (m_modelCharaCreate == null)
			{
				m_modelCharaCreate = new EKOPlayerCharacter();
			}
			m_iGDS.m_charaMakeWindow.setViewModel(m_modelCharaCreate);
			// If the creation window fails to open, the error returns to the select screen when
			// characters exist, otherwise to the title.
			if (!m_iGDS.m_charaMakeWindow.openLayer(0))
			{
				setError(Util.getGameMessage(MSG_LOAD_ERROR), m_iGDS.getMyCharacterNum() > 0);
				return;
			}
			closeDialog();
			m_msUnderDialog.Close();
			if (m_charaSelectControl != null)
			{
				// The select control is hidden, not destroyed, and gotoModeSelect re-activates it.
				m_charaSelectControl.gameObject.SetActive(false);
			}
			setMode(CHRSEL_MODE.CREATE_CHARA);
		}

		// 作成画面を閉じ、作ったキャラクターの記録を消す (画面に入るとき)
		private void resetCreateMenu()
		{
			// Clears the record of a created character so a later start does not play the opening.
			if (m_iGDS.m_charaMakeWindow != null)
			{
				m_iGDS.m_charaMakeWindow.exitLayer();
			}
			m_isCharacterCreated = false;
			m_createCharacterId = -1;
		}

		/// <summary>
		/// 作ったキャラクターで始める準備: 作ったキャラクターが一覧に入るように一覧を取り直し、
		/// そろったら (onCharacterListReady) そのキャラクターで始める。
		/// </summary>
		private void startBySelectCharacterPrev()
		{
			// The created flag lets startSelectedCharacter play the opening. The ID is picked up
			// by onCharacterListReady once the reloaded list contains it.
			m_isCharacterCreated = true;
			m_createCharacterId = m_iGDS.m_charaMakeWindow.resultCharaId;
			m_lastSelectCharacterId = m_createCharacterId;
			GameMain.getInstance().setAppFooter(false);
			startReloadCharaList();
		}

		// ------------------------------------------------
		// スタート

		// スタートの前の確認 (体験終了、名前の変更、チャレンジマップ)
		private void startBySelectCharacter(int index)
		{
			// An empty slot leads to creation. Otherwise the checks run in order: trial ended,
			// name change needed, challenge-map mismatch; only when none applies does the start go
			// ahead.
			CharaSelOne one = getCharaSelOne(index);
			if (one == null)
			{
				makeMenu(MENU_CREATE, "startBySelectCharacter");
				return;
			}
			m_selectIndex = index;
			m_lastSelectCharacterId = one.m_characterId;
			if (one.m_isEndTrial)
			{
				showInfo(Util.getGameMessage(MSG_END_TRIAL));
				setMode(CHRSEL_MODE.END_TRIAL);
			}
			else if (one.m_isNeedChangeName)
			{
				showInfo(getMessageWithName(MSG_CHANGE_NAME_WARN, one.m_oldName));
				setMode(CHRSEL_MODE.CHANGE_NAME_WARN);
			}
			else if (m_iGDS.isChallengeMapMode() && !one.m_isChallengeMap)
			{
				showYesNo(Util.getGameMessage(MSG_WARN_CHALLENGEMAP), Util.getGameMessage(MSG_YES), Util.getGameMessage(MSG_NO));
				setMode(CHRSEL_MODE.WARN_CHALLENGEMAP);
			}
			else
			{
				startSelectedCharacter();
			}
		}

		// 選んだキャラクターで始める (作ったばかりならオープニングから)
		private void startSelectedCharacter()
		{
			m_msUnderDialog.Close();
			showWait(MSG_CONNECTING);
			int id = m_lastSelectCharacterId;
			// The opening plays only for a just-created character, with openings enabled in the
			// options and for this character, and not yet played by it.
			if (m_isCharacterCreated && m_gods.isOpeningEnable() && m_iGDS.m_opening.isOpeningEnable(id)
				&& !m_iGDS.m_opening.isOpeningPlayedCharacter(id))
			{
				notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_MOVIE_DL, id);
				setMode(CHRSEL_MODE.OPENINGRESGET_CONNECT);
			}
			else
			{
				setMode(CHRSEL_MODE.SELECT_CONNECT);
			}
		}

		// 選んだキャラクターをゲームのデータにする
		private void applySelectedCharacter(CharaSelOne one)
		{
			// Copies appearance and status into GameDataSet. Zone and game server are overwritten
			// only when positive, so otherwise the existing values stay.
			bool cm = m_iGDS.isChallengeMapMode();
			m_iGDS.m_myCharacterId = one.m_characterId;
			m_iGDS.m_mySex = one.m_sex;
			m_iGDS.m_myFace = one.m_face;
			m_iGDS.m_myHairType = one.m_hairType;
			m_iGDS.m_myHairColor = one.m_hairColor;
			m_iGDS.m_myClass = one.m_classId;
			m_iGDS.m_myStatus.m_characterId = one.m_characterId;
			m_iGDS.m_myStatus.m_name = one.m_name;
			m_iGDS.m_myStatus.m_classId = one.m_classId;
			m_iGDS.m_myStatus.m_level = one.m_level;
			m_iGDS.m_myStatus.m_sex = one.m_sex;
			m_iGDS.m_myStatus.m_face = one.m_face;
			m_iGDS.m_myStatus.m_hairType = one.m_hairType;
			m_iGDS.m_myStatus.m_hairColor = one.m_hairColor;
			int zoneId = cm ? one.m_zoneIdCM : one.m_zoneId;
			int gsId = cm ? one.m_gsIdCM : one.m_gsId;
			if (zoneId > 0)
			{
				m_iGDS.m_zoneId = zoneId;
				m_iGDS.m_mapName = cm ? one.m_zoneNameCM : one.m_zoneName;
				m_iGDS.m_zoneImageId = cm ? one.m_zoneImageIdCM : one.m_zoneImageId;
			}
			if (gsId > 0)
			{
				m_iGDS.m_gsId = gsId;
			}
			m_iGDS.setLastPlayedCharacter(one.m_characterId);
			CharaSelData csd = m_clm.getCharaSelData();
			// Saved so the next local load selects this character and mode.
			csd.m_lastPlayerCharacterId = one.m_characterId;
			csd.m_lastPlayChallengeMapMode = cm;
			CharacterListManager.saveStorageCharaSelData(csd);
		}

		// ------------------------------------------------
		// proceedMode から呼ばれるモードごとの処理: 接続と一覧

		private void proceedOfLoginMode()
		{
			proceedConnectThenDownload(false);
		}

		private void proceedOfLoadConnectWaitMode()
		{
			// A connection error returns to the select screen only if a list is already loaded.
			proceedConnectThenDownload(m_clm.getCharaSelData() != null);
		}

		// つながったら一覧を要求する。つながらなければエラー (toSelect: 閉じたら選択画面へ)
		private void proceedConnectThenDownload(bool toSelect)
		{
			// An error detaches auto-connect; once connected, the list is requested; otherwise the
			// next frame checks again.
			if (m_clm.isAutoConnectError())
			{
				m_clm.detachAutoConnect();
				setError(Util.getGameMessage(MSG_CONNECT_NG), toSelect);
			}
			else if (m_ac.isConnected())
			{
				startDownload();
			}
		}

		/// <summary>
		/// Drops the connection, shows the reload UI and records the time; RECONNECT_WAIT then
		/// waits RECONNECT_WAIT_TIME before connecting again.
		/// </summary>
		private void proceedOfConnectLogin()
		{
			showWait(MSG_CONNECTING);
			m_msUnderDialog.Close();
			if (m_charaSelectControl != null)
			{
				m_charaSelectControl.SetReloadUI();
			}
			m_reloadControl = true;
			unlinkCharaView();
			cleanUpModelCharaSelect();
			m_clm.detachAutoConnect();
			m_ac.cleanup();
			m_reconnectStartTime = wrap.JavaSystem.currentTimeMillisStatic();
			setMode(CHRSEL_MODE.RECONNECT_WAIT);
		}

		private void proceedOfReconnectWait()
		{
			// Example: disconnected at 5000 ms, so at 6000 ms the difference reaches 1000 and
			// auto-connect starts.
			if (wrap.JavaSystem.currentTimeMillisStatic() - m_reconnectStartTime >= RECONNECT_WAIT_TIME)
			{
				m_clm.startAutoConnect("ModeCharaSel2.RECONNECT");
				setMode(CHRSEL_MODE.CONNECT_LOGIN);
			}
		}

		private void proceedOfLocalLoadMode()
		{
			// A stored list that loads is used at once, with no server round trip.
			if (m_clm.loadCharacter() == CharacterListManager.CHARA_LOAD_RESULT.OK)
			{
				applyCharaSelData(m_clm.getLoadedCharaSelData());
				// If common resources are already loaded the list is ready; otherwise DLRES_WAIT
				// waits for them.
				if (m_commonResourceLoaded)
				{
					onCharacterListReady();
				}
				else
				{
					showWait(MSG_LOADING);
					setMode(CHRSEL_MODE.DLRES_WAIT);
				}
				return;
			}
			// 端末に無い、または別のアカウントのもの: サーバーから取る
			showWait(MSG_CONNECTING);
			// Same connect-or-download choice as startReloadCharaList.
			if (m_ac.isConnected())
			{
				startDownload();
			}
			else
			{
				m_clm.startAutoConnect("ModeCharaSel2.LOCAL_LOAD");
				setMode(CHRSEL_MODE.LOAD_CONNECT_WAIT);
			}
		}

		private void proceedOfLoadMode()
		{
			// DATA_EMPTY is treated like OK, so an account with no characters still moves on.
			switch (m_clm.DownloadResult)
			{
			case CharacterListManager.CHARA_DOWNLOAD_RESULT.OK:
			case CharacterListManager.CHARA_DOWNLOAD_RESULT.DATA_EMPTY:
				{
					CharaSelData csd = m_clm.getDownloadedCharaSelData();
					// A non-zero result code shows the server's message if there is one, else the
					// generic load error, and goes back to the title.
					if (csd.m_resultCode != 0)
					{
						setError((csd.m_message != null && csd.m_message.length > 0) ? csd.m_message : Util.getGameMessage(MSG_LOAD_ERROR), false);
						return;
					}
					applyCharaSelData(csd);
					// The list is saved to storage before the model info is loaded.
					CharacterListManager.saveStorageCharaSelData(csd);
					setMode(CHRSEL_MODE.DLINFO_WAIT);
				}
				break;
			case CharacterListManager.CHARA_DOWNLOAD_RESULT.ERROR_LOAD:
				setError(Util.getGameMessage(MSG_CONNECT_NG), false);
				break;
			default:
				// アカウントを拒まれたときは結果が出ないので、接続の状態を見る
				if (m_ac.isError())
				{
					// The auto-connect is detached before the error so it does not keep retrying.
					m_clm.detachAutoConnect();
					setError(Util.getGameMessage(MSG_CONNECT_NG), false);
				}
				break;
			}
		}

		private void proceedOfDlinfoWaitMode()
		{
			// A null list becomes an empty array, so checkResourceList and startLoad get a
			// non-null argument.
			if (m_iGDS.m_loginResourceIdDataSet == null)
			{
				// ログインの返事にモデル情報が無い
				m_iGDS.m_loginResourceIdDataSet = new ResourceIdDataSet[0];
			}
			// If the model info is already complete, it goes straight to common resources.
			if (m_dmim.checkResourceList(m_iGDS.m_loginResourceIdDataSet))
			{
				requestCommonResources();
				setMode(CHRSEL_MODE.DLRES_WAIT);
				return;
			}
			// When startLoad refuses, the stored lists are deleted and the mode stays DLINFO_WAIT,
			// so the next frame checks again.
			if (!m_dmim.startLoad(m_rm.getRequestBlockSize(), m_iGDS.m_loginResourceIdDataSet))
			{
				// 読むモデル情報が無い: 残した一覧を消す (次は checkResourceList が通る)
				DownloadModelInfoManager2.deleteStorageCommonResourceIdList();
				DownloadModelInfoManager2.deleteStorageMovieResourceIdList();
				return;
			}
			// The timestamp starts the DLINFO_TIMEOUT clock for DLINFO_WAIT2.
			m_requestFileListTimeStamp = wrap.JavaSystem.currentTimeMillisStatic();
			setMode(CHRSEL_MODE.DLINFO_WAIT2);
		}

		private void proceedOfDlinfoWait2Mode()
		{
			// Completion is checked before the timeout, so a list that arrives late still
			// succeeds.
			if (m_dmim.checkResourceList(m_iGDS.m_loginResourceIdDataSet))
			{
				requestCommonResources();
				setMode(CHRSEL_MODE.DLRES_WAIT);
				return;
			}
			// Example: with 30000 ms elapsed plus one, the retry count goes from 0 to 1 and
			// loading restarts; the third timeout cancels the load and flags the next run to
			// reload model info.
			if (wrap.JavaSystem.currentTimeMillisStatic() - m_requestFileListTimeStamp > DLINFO_TIMEOUT)
			{
				if (++m_retryDlInfo < DLINFO_RETRY_MAX)
				{
					belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_SYSTEM, "ModeCharaSel2: retry model info " + m_retryDlInfo);
					setMode(CHRSEL_MODE.DLINFO_WAIT);
				}
				else
				{
					m_forceDownloadInfo = true;
					m_dmim.cencelLoad();
					setError(Util.getGameMessage(MSG_LOAD_ERROR), false);
				}
			}
		}

		// モデル情報の共通リソースを読む (そろっていれば済み)
		private void requestCommonResources()
		{
			// Stored ID lists are loaded first so the common list reflects what is on the device.
			m_dmim.loadStorageCommonResourceIdList();
			m_dmim.loadStorageMovieResourceIdList();
			ResourceIdDataSet[] idListCommon = m_dmim.getCommonResouceIdDataSet();
			CommonResourceManager crm = CommonResourceManager.getInstance();
			// An empty list or resources already loaded finish at once, with no request.
			if (idListCommon == null || idListCommon.Length == 0 || crm.isLoadedCommonResources(idListCommon, "ModeCharaSel2.requestCommonResources"))
			{
				m_commonResourceLoaded = true;
				return;
			}
			// One request at a time; resourcesReady or requestDeleted clears the flag.
			if (m_isCMDataRequested)
			{
				return;
			}
			m_commonResourceLoaded = false;
			m_isCMDataRequested = true;
			notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_COMMON_DLRES, GameDataSet.INVALID_CHARACTER_ID);
			// Old copies are removed before the download, so a partial load cannot leave them
			// mixed.
			crm.removeCommonResources(idListCommon, "ModeCharaSel2.requestCommonResources");
			// Results come back through resourcesReady on this instance under DLREQID_COMMON.
			m_rm.autoDLGetBytesFromResourceIds(idListCommon, DLREQID_COMMON, null, 1, false, this);
		}

		private void proceedOfDlResWaitMode()
		{
			// Waits until resourcesReady marks the resources loaded. A cancelled request is
			// resent.
			if (m_commonResourceLoaded)
			{
				onCharacterListReady();
			}
			else if (!m_isCMDataRequested)
			{
				// 要求が取り消された: もう一度
				requestCommonResources();
			}
		}

		// ------------------------------------------------
		// 選択画面

		private void proceedOfSelectMode()
		{
			// The server list is polled every SELECT frame.
			proceedServerState();

			// モードの切り替え (通常 / ドラゴンタワー): そのモードの一覧を取り直す
			if (m_iGDS.isChallengeMapMode() != m_isChallengeMap)
			{
				// Switching between normal and challenge-map mode clears the selection and reloads
				// the list for the new mode.
				m_selectIndex = -1;
				gotoModeSelect(true, true);
				return;
			}

			// モデルを読むための自動接続がつながらない
			if (m_clm.isAutoConnectError())
			{
				// Counts auto-connect errors; only the third one close in time shows the error
				// dialog.
				m_clm.detachAutoConnect();
				long now = wrap.JavaSystem.currentTimeMillisStatic();
				// Example: errors at 0 s and 30 s make the count 2. The next at 100 s is 70 s
				// after the last, so the count resets and becomes 1.
				if (now - m_lastCharaViewConnectErrorTime > CONNECT_ERROR_RESET_TIME)
				{
					m_charaViewConnectErrorCount = 0;
				}
				m_lastCharaViewConnectErrorTime = now;
				if (++m_charaViewConnectErrorCount >= CONNECT_ERROR_MAX)
				{
					m_charaViewConnectErrorCount = 0;
					setError(Util.getGameMessage(MSG_CONNECT_NG), true);
					return;
				}
				m_autoStartConnect = true;
			}

			// The counter advances only until the music starts, which is the 10th SELECT frame.
			if (!m_startCharaSelectBGM && ++m_uimCount >= BGM_START_FRAME)
			{
				m_mm.play(SoundData.MUSIC_CHARASEL, 0);
				m_startCharaSelectBGM = true;
			}
		}

		private void proceedOfEndTrialMode()
		{
			// After the trial notice is dismissed, the member registration prompt follows.
			if (isInfoClosed())
			{
				// 続けるには会員登録: 案内を出す
				showYesNo(Util.getGameMessage(MSG_NOMEMBER), Util.getGameMessage(MSG_GO_SITE), Util.getGameMessage(MSG_CLOSE));
				setMode(CHRSEL_MODE.NOMEMBER_INDUCEMENT);
			}
		}

		private void proceedOfNoMemberInducement()
		{
			bool yes;
			if (isYesNoDone(out yes))
			{
				// "Yes" opens the site; both answers return to the select screen.
				if (yes)
				{
					m_iGDS.openWebIndex(WEB_INDEX_SITE);
				}
				gotoModeSelect(false, true);
			}
		}

		private void proceedOfWarnChallengeMapMode()
		{
			bool yes;
			if (isYesNoDone(out yes))
			{
				// "Yes" starts anyway; "no" returns to the select screen.
				if (yes)
				{
					startSelectedCharacter();
				}
				else
				{
					gotoModeSelect(false, true);
				}
			}
		}

		private void proceedOfSelectConnectMode()
		{
			// A broken connection is cleaned up and waited out in SELECT_DISCONNECT_WAIT.
			// Otherwise, if connected, the start request is sent; if not, auto-connect starts.
			if (m_ac.isError())
			{
				m_clm.detachAutoConnect();
				m_ac.cleanup();
				setMode(CHRSEL_MODE.SELECT_DISCONNECT_WAIT);
			}
			else if (m_ac.isConnected())
			{
				m_resultProtocol = -1;
				// The pending reply is cleared before sending so only the new reply counts; a send
				// failure becomes an error that returns to the select screen.
				if (!m_sendMessage.clientCharacterSelectRequest(m_lastSelectCharacterId, m_iGDS.isChallengeMapMode()))
				{
					setError(Util.getGameMessage(MSG_SELECT_NG), true);
					return;
				}
				m_requestTime = wrap.JavaSystem.currentTimeMillisStatic();
				setMode(CHRSEL_MODE.SELECT_WAIT);
			}
			else
			{
				m_clm.startAutoConnect("ModeCharaSel2.SELECT");
				setMode(CHRSEL_MODE.SELECT_CONNECT_WAIT);
			}
		}

		private void proceedOfSelectDisconnectWaitMode()
		{
			// Reconnects only once the old connection is fully down, neither connected nor
			// connecting.
			if (!m_ac.isConnected() && !m_ac.isConnecting())
			{
				m_clm.startAutoConnect("ModeCharaSel2.SELECT");
				setMode(CHRSEL_MODE.SELECT_CONNECT_WAIT);
			}
		}

		private void proceedOfSelectConnectWaitMode()
		{
			// Once connected, SELECT_CONNECT sends the request on the next frame.
			if (m_clm.isAutoConnectError())
			{
				m_clm.detachAutoConnect();
				setError(Util.getGameMessage(MSG_CONNECT_NG), true);
			}
			else if (m_ac.isConnected())
			{
				setMode(CHRSEL_MODE.SELECT_CONNECT);
			}
		}

		private void proceedOfSelectWaitMode()
		{
			// Any other reply protocol is ignored; a timeout or connection error gives the
			// connection error.
			if (m_resultProtocol == PROTOCOL_ID.SV_CHARACTER_SELECT_RESULT)
			{
				setMode(CHRSEL_MODE.SELECT_RESULT);
			}
			else if (wrap.JavaSystem.currentTimeMillisStatic() - m_requestTime > REQUEST_TIMEOUT || m_ac.isError())
			{
				setError(Util.getGameMessage(MSG_CONNECT_NG), true);
			}
		}

		private void proceedOfSelectResultMode()
		{
			m_resultProtocol = -1;
			// The character is looked up again by ID after the reply; a failure code or a missing
			// character shows the server's message, else the generic one.
			CharaSelOne one = getCharaSelOne(findCharaSelIndex(m_lastSelectCharacterId));
			if (m_resultCode != 0 || one == null)
			{
				setError((m_resultMessage.length > 0) ? m_resultMessage : Util.getGameMessage(MSG_SELECT_NG), true);
				return;
			}
			applySelectedCharacter(one);
			// The character data is copied into GameDataSet before the switch to zone
			// initialisation.
			m_clm.detachAutoConnect();
			closeDialog();
			setMode(CHRSEL_MODE.NONE);
			m_iGDS.setGameMode(GameDataSet.GAMEMODE.ZONEINITIALIZE, "ModeCharaSel2.SELECT_RESULT");
		}

		// ------------------------------------------------
		// オープニング (作ったキャラクター)

		private void proceedOfOpeningResGetConnectMode()
		{
			// Same three-way connection handling as SELECT_CONNECT, but it starts the opening
			// resource download.
			if (m_ac.isError())
			{
				m_clm.detachAutoConnect();
				m_ac.cleanup();
				setMode(CHRSEL_MODE.OPENINGRESGET_DISCONNECT_WAIT);
			}
			else if (m_ac.isConnected())
			{
				m_iGDS.m_opening.startResourceGet();
				setMode(CHRSEL_MODE.OPENINGRESGET_WAIT);
			}
			else
			{
				m_clm.startAutoConnect("ModeCharaSel2.OPENING");
				setMode(CHRSEL_MODE.OPENINGRESGET_CONNECT_WAIT);
			}
		}

		private void proceedOfOpeningResGetDisconnectWaitMode()
		{
			// Reconnects only once the old connection is fully down.
			if (!m_ac.isConnected() && !m_ac.isConnecting())
			{
				m_clm.startAutoConnect("ModeCharaSel2.OPENING");
				setMode(CHRSEL_MODE.OPENINGRESGET_CONNECT_WAIT);
			}
		}

		private void proceedOfOpeningResGetConnectWaitMode()
		{
			// A failed connection also reports the opening download as cancelled.
			if (m_clm.isAutoConnectError())
			{
				m_clm.detachAutoConnect();
				notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_MOVIE_DL_CANCEL, m_lastSelectCharacterId);
				setError(Util.getGameMessage(MSG_CONNECT_NG), true);
			}
			else if (m_ac.isConnected())
			{
				setMode(CHRSEL_MODE.OPENINGRESGET_CONNECT);
			}
		}

		private void proceedOfOpeningResGetWaitMode()
		{
			// Waits for the opening download, then plays it with the created character's name.
			if (!m_iGDS.m_opening.isDownloadFinish())
			{
				return;
			}
			closeDialog();
			m_iGDS.m_opening.setName(m_createCharacterName);
			m_iGDS.m_opening.play();
			setMode(CHRSEL_MODE.SELECT_NEWGAME);
		}

		private void proceedOfSelectNewGame()
		{
			// Continues only after the opening finishes or is skipped.
			if (m_iGDS.m_opening.isPlaying())
			{
				return;
			}
			if (m_iGDS.m_opening.isSkipOpening())
			{
				notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_OP_MOVIE_SKIP, m_lastSelectCharacterId);
			}
			// The character is recorded as having seen the opening and saved, so it does not play
			// again; the start then goes through SELECT_CONNECT.
			m_iGDS.m_opening.setOpeningPlayedCharacter(m_lastSelectCharacterId);
			m_iGDS.m_opening.saveCharacterIds();
			notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_NEW_GAME, m_lastSelectCharacterId);
			showWait(MSG_CONNECTING);
			setMode(CHRSEL_MODE.SELECT_CONNECT);
		}

		// ------------------------------------------------
		// 名前の変更

		private void proceedOfChangeNameWarnMode()
		{
			// After the notice, the input flags are cleared and checkInputText is asked to open
			// the IME once.
			if (isInfoClosed())
			{
				clearInputRequest();
				m_inputRequest = true;
				setMode(CHRSEL_MODE.CHANGE_NAME_INPUT);
			}
		}

		private void proceedOfChangeNameInputMode()
		{
			// Waits for resultInputText, then clears the flag so each result is handled once.
			if (!m_inputResultReady)
			{
				return;
			}
			m_inputResultReady = false;
			// A cancelled input returns to the select screen.
			if (!m_inputResultCommitted)
			{
				gotoModeSelect(false, true);
				return;
			}
			// A non-zero result is used directly as the message ID. The flow goes back to the
			// warning mode, so after OK the input opens again.
			int err = CCharaMakeWindow.checkCharacterName(m_changeName);
			if (err != 0)
			{
				// 使えない名前: 知らせてから入れ直す
				showInfo(Util.getGameMessage(err));
				setMode(CHRSEL_MODE.CHANGE_NAME_WARN);
				return;
			}
			showYesNo(getMessageWithName(MSG_CHANGE_NAME_CONFIRM, m_changeName), Util.getGameMessage(MSG_YES), Util.getGameMessage(MSG_NO));
			setMode(CHRSEL_MODE.CHANGE_NAME_CONFIRM);
		}

		private void proceedOfChangeNameConfirmMode()
		{
			bool yes;
			if (isYesNoDone(out yes))
			{
				// "Yes" sends the request; "no" reopens the input with the name still filled in.
				if (yes)
				{
					showWait(MSG_CONNECTING);
					setMode(CHRSEL_MODE.CHANGE_NAME_CONNECT);
				}
				else
				{
					clearInputRequest();
					m_inputRequest = true;
					setMode(CHRSEL_MODE.CHANGE_NAME_INPUT);
				}
			}
		}

		private void proceedOfChangeNameConnectMode()
		{
			// Shared helpers carry the request, the reply wait and the result; the same pattern
			// serves deletion.
			sendWhenConnected(() => m_sendMessage.clientCharacterChangeNameRequest(m_lastSelectCharacterId, m_changeName),
				CHRSEL_MODE.CHANGE_NAME_WAIT, CHRSEL_MODE.CHANGE_NAME_CONNECT_WAIT, "ModeCharaSel2.CHANGE_NAME", setChangeNameResult);
		}

		private void proceedOfChangeNameConnectWaitMode()
		{
			waitConnection(CHRSEL_MODE.CHANGE_NAME_CONNECT, setChangeNameResult);
		}

		private void proceedOfChangeNameWaitMode()
		{
			waitResult(PROTOCOL_ID.SV_CHARACTER_CHANGE_NAME_RESULT, setChangeNameResult);
		}

		// つながっていれば要求を送って waitMode へ (送れなければ result(false, null))、でなければつなぎ直して connectWaitMode へ
		private void sendWhenConnected(System.Func<bool> send, CHRSEL_MODE waitMode, CHRSEL_MODE connectWaitMode, string from,
				System.Action<bool, wrap.String> result)
		{
			// The pending reply is cleared before sending. A failed send reports failure at once
			// with the default message; otherwise the timer starts.
			if (m_ac.isConnected())
			{
				m_resultProtocol = -1;
				if (!send())
				{
					result(false, null);
					return;
				}
				m_requestTime = wrap.JavaSystem.currentTimeMillisStatic();
				setMode(waitMode);
			}
			else
			{
				// A broken connection is cleaned up before auto-connect starts.
				if (m_ac.isError())
				{
					m_ac.cleanup();
				}
				m_clm.startAutoConnect(from);
				setMode(connectWaitMode);
			}
		}

		// つながったら connectMode に戻って送る (つながらなければ result(false, 接続エラー))
		private void waitConnection(CHRSEL_MODE connectMode, System.Action<bool, wrap.String> result)
		{
			// Failure goes straight to the result callback with the connection error message.
			if (m_clm.isAutoConnectError())
			{
				m_clm.detachAutoConnect();
				result(false, Util.getGameMessage(MSG_CONNECT_NG));
			}
			else if (m_ac.isConnected())
			{
				setMode(connectMode);
			}
		}

		// 結果 (int32 結果, string メッセージ) を待って result に渡す。時間切れ・切断は接続エラー
		private void waitResult(int protocol, System.Action<bool, wrap.String> result)
		{
			// Success means code 0. An empty server message becomes null so the callback uses its
			// default text.
			if (m_resultProtocol == protocol)
			{
				m_resultProtocol = -1;
				result(m_resultCode == 0, (m_resultMessage.length > 0) ? m_resultMessage : null);
			}
			else if (wrap.JavaSystem.currentTimeMillisStatic() - m_requestTime > REQUEST_TIMEOUT || m_ac.isError())
			{
				result(false, Util.getGameMessage(MSG_CONNECT_NG));
			}
		}

		// 名前の変更の結果を出す (message が null なら決まった文)
		private void setChangeNameResult(bool ok, wrap.String message)
		{
			// m_resultCode is overwritten to match ok, because proceedOfChangeNameResultMode reads
			// it to decide whether to reload.
			m_resultCode = ok ? 0 : -1;
			if (message == null)
			{
				message = Util.getGameMessage(ok ? MSG_CHANGE_NAME_OK : MSG_CHANGE_NAME_NG);
			}
			showInfo(message);
			setMode(CHRSEL_MODE.CHANGE_NAME_RESULT);
		}

		private void proceedOfChangeNameResultMode()
		{
			if (isInfoClosed())
			{
				// 変えたら一覧を取り直す (新しい名前で出る)
				gotoModeSelect(m_resultCode == 0, true);
			}
		}

		// ------------------------------------------------
		// 削除

		// 削除ウィンドウの操作を受ける: 次へなら次のウィンドウ (nextWindow) を出して nextMode へ、取り消しなら選択画面へ
		private void proceedDeleteConfirm(int nextWindow, int msgId, bool kurukuru, CHRSEL_MODE nextMode)
		{
			// The event is consumed every frame, so a tap counts once; with no event the window
			// stays.
			int ev = m_delWinEvent;
			m_delWinEvent = DELWIN_NONE;
			if (ev == DELWIN_CANCEL)
			{
				gotoModeSelect(false, true);
			}
			else if (ev == DELWIN_NEXT)
			{
				// Shows the next window index with the name filled in; kurukuru is only used on
				// the last step.
				m_charaSelectControl.ShowDeleteWindow(nextWindow, getMessageWithName(msgId, m_deleteCharacterName).ToString(), kurukuru);
				setMode(nextMode);
			}
		}

		private void proceedOfCharacterDeleteConfirm1Mode()
		{
			// Confirm 1 shows window 1, confirm 2 window 2, confirm 3 window 3.
			proceedDeleteConfirm(1, MSG_DELETE2, false, CHRSEL_MODE.DELETE_CONFIRM2);
		}

		private void proceedOfCharacterDeleteConfirm2Mode()
		{
			proceedDeleteConfirm(2, MSG_DELETE3, false, CHRSEL_MODE.DELETE_CONFIRM3);
		}

		private void proceedOfCharacterDeleteConfirm3Mode()
		{
			proceedDeleteConfirm(3, MSG_DELETE4, false, CHRSEL_MODE.DELETE_CONFIRM4);
		}

		private void proceedOfCharacterDeleteConfirm4Mode()
		{
			// The last confirm keeps window 3, shows the wait indicator and moves to sending the
			// request.
			proceedDeleteConfirm(3, MSG_DELETE_WAIT, true, CHRSEL_MODE.DELETE_CONNECT);
		}

		private void proceedOfCharacterDeleteConnectMode()
		{
			sendWhenConnected(() => m_sendMessage.clientCharacterDeleteRequest(m_deleteCharacterId),
				CHRSEL_MODE.DELETE_WAIT, CHRSEL_MODE.DELETE_CONNECT_WAIT, "ModeCharaSel2.DELETE", setDeleteResult);
		}

		private void proceedOfCharacterDeleteConnectWaitMode()
		{
			waitConnection(CHRSEL_MODE.DELETE_CONNECT, setDeleteResult);
		}

		private void proceedOfCharacterDeleteWaitMode()
		{
			waitResult(PROTOCOL_ID.SV_CHARACTER_DELETE_RESULT, setDeleteResult);
		}

		// 削除の結果を4つめのウィンドウに出す (message が null なら決まった文)
		private void setDeleteResult(bool ok, wrap.String message)
		{
			// The result reuses window 3. The pending event is cleared so a tap made during the
			// wait does not dismiss the result.
			m_deleteSucceeded = ok;
			if (message == null)
			{
				message = getMessageWithName(ok ? MSG_DELETE_OK : MSG_DELETE_NG, m_deleteCharacterName);
			}
			m_delWinEvent = DELWIN_NONE;
			m_charaSelectControl.ShowDeleteWindow(3, message.ToString(), false);
			setMode(CHRSEL_MODE.DELETE_RESULT);
		}

		private void proceedOfCharacterDeleteResultMode()
		{
			// Any tap dismisses the result.
			int ev = m_delWinEvent;
			m_delWinEvent = DELWIN_NONE;
			if (ev == DELWIN_NONE)
			{
				return;
			}
			m_charaSelectControl.ShowDeleteWindow(-1, string.Empty, false);
			if (m_deleteSucceeded)
			{
				// 消したキャラクターを一覧から外すため取り直す
				m_selectIndex = -1;
				// The selection is cleared and the list reloaded so the deleted character
				// disappears.
				gotoModeSelect(true, true);
			}
			else
			{
				gotoModeSelect(false, true);
			}
		}

		// ------------------------------------------------
		// ほかの画面

		private void proceedOfOptionMode()
		{
			// Returns to the select screen only once the option window is closed and the game mode
			// is still CHARASEL2.
			m_optionWindow.proceed(m_iGDS.m_oneFlameSpeed);
			if (!m_optionWindow.isOpenLayer() && m_iGDS.getGameMode() == GameDataSet.GAMEMODE.CHARASEL2)
			{
				gotoModeSelect(false, true);
			}
		}

		private void proceedOfAccountDataTransfer()
		{
			// Waits while the window is open. A finished transfer means another account, so the
			// stored list is deleted and the game goes back to the title.
			CAccountDataTransferWindow window = m_iGDS.m_accountDataTransferWindow;
			window.proceed(m_iGDS.m_oneFlameSpeed);
			if (window.isOpenLayer())
			{
				return;
			}
			if (window.isTransferFinished())
			{
				// 別のアカウントになった: タイトルからやり直す
				CharacterListManager.deleteStorageCharaSelData();
				makeBackToTitleMenu(true);
			}
			else
			{
				gotoModeSelect(false, true);
			}
		}

		// 連携アカウントの作成が閉じたら、キャラクター作成へ
		private void proceedOfConnectAccount()
		{
			// After the account window closes, onCharacterListReady runs again;
			// m_connectAccountAsked stops it asking twice, so creation follows.
			if (!m_iGDS.m_createConnectAccountWindow.isOpenLayer())
			{
				onCharacterListReady();
			}
		}

		private void proceedOfAppExitConfirmMode()
		{
			bool yes;
			if (isYesNoDone(out yes))
			{
				// "Yes" switches the game mode to APP_EXIT; "no" returns to the select screen.
				if (yes)
				{
					setMode(CHRSEL_MODE.NONE);
					m_iGDS.setGameMode(GameDataSet.GAMEMODE.APP_EXIT, "ModeCharaSel2.APP_EXIT_CONFIRM");
				}
				else
				{
					gotoModeSelect(false, true);
				}
			}
		}

		private void proceedOfErrorMode()
		{
			// After OK, returns to the select screen only if a list is loaded; otherwise
			// disconnects and goes to the title.
			if (!isInfoClosed())
			{
				return;
			}
			if (m_errToSelectMode && m_clm.getCharaSelData() != null)
			{
				gotoModeSelect(false, true);
			}
			else
			{
				makeBackToTitleMenu(true);
			}
		}

		// チャットの種類はこのクライアントでは選ばない (GameDataSet.CHAT_MODE_NONE: 未使用): 選択画面に戻す
		private void proceedOfChatTypeSelectMode()
		{
			gotoModeSelect(false, true);
		}

		// ------------------------------------------------
		// サーバー

		// サーバー一覧の返事を待ち、届いたら画面に出す
		private void proceedServerState()
		{
			// Applies the list once it has loaded: the saved server if listed, otherwise the
			// server of the current world, otherwise the recommended one.
			m_serverStateGetter.proceed();
			if (m_serverStateApplied || !m_serverStateGetter.isLoaded())
			{
				return;
			}
			m_serverStateApplied = true;
			m_optimusServer = getOptimusServer();
			ServerStateGetter.ServerInfo info = m_serverStateGetter.findServer(m_lastSelServerID);
			if (m_newbeServerSelect || info == null)
			{
				// 初めて: 今つないでいるワールドのサーバーにする (無ければおすすめ)
				m_newbeServerSelect = false;
				// Prefers the server matching the current world ID so no re-login is needed.
				info = m_serverStateGetter.findServerByWorldId(m_iGDS.m_worldId);
				if (info == null)
				{
					info = m_optimusServer;
				}
			}
			if (info != null)
			{
				changeServer(info);
			}
			else
			{
				updateServerUI();
			}
		}

		// サーバーのボタンとおすすめのサーバーを出す
		private void updateServerUI()
		{
			if (m_charaSelectControl == null)
			{
				return;
			}
			// The server is known only when the list has loaded and a server ID is set.
			bool known = m_serverStateGetter.isLoaded() && m_lastSelServerID.length > 0;
			m_charaSelectControl.SetServerButtonInfo(known, 1.0f);
			// The recommendation is shown only when it differs from the chosen server.
			bool recommend = known && m_optimusServer != null && !m_optimusServer.m_serverId.equals(m_lastSelServerID);
			m_charaSelectControl.ShowRecommendServer(recommend, m_optimusServer);
		}

		// おすすめのサーバー (一覧が無ければ null)
		private ServerStateGetter.ServerInfo getOptimusServer()
		{
			return m_serverStateGetter.getRecommendServer();
		}

		/// <summary>保存したサーバーを使う。一覧にあれば true、一覧がまだ無ければ ID だけ持って true</summary>
		private bool loadServerInfo(wrap.String serverId)
		{
			// False for an empty ID; true when the ID is found. If the list has not loaded yet it
			// still returns true, without applying anything.
			if (serverId == null || serverId.length == 0)
			{
				return false;
			}
			ServerStateGetter.ServerInfo info = m_serverStateGetter.findServer(serverId);
			if (info != null)
			{
				applyServer(info);
				return true;
			}
			return !m_serverStateGetter.isLoaded();
		}

		/// <summary>初めてのプレイ: おすすめのサーバーを選ぶ (一覧がまだ無ければ届いてから)</summary>
		private void newbeServerSelect()
		{
			// Without a list yet, m_newbeServerSelect lets proceedServerState choose once it
			// arrives.
			ServerStateGetter.ServerInfo info = getOptimusServer();
			if (info != null)
			{
				applyServer(info);
				m_gods.setLastServerSeleted(info.m_serverId.ToString());
				m_gods.save();
			}
			else
			{
				m_newbeServerSelect = true;
			}
		}

		private void applyServer(ServerStateGetter.ServerInfo info)
		{
			// Overwrites m_worldId, which is why changeServer compares world IDs before calling
			// it.
			m_lastSelServerID = info.m_serverId;
			GameDataSet.m_GameServerName = info.m_serverName;
			m_selectedServerCondition = info.m_state;
			m_iGDS.m_worldId = info.m_worldId;
		}

		// サーバーを変える (ワールドが変われば入り直して一覧を取り直す)
		private void changeServer(ServerStateGetter.ServerInfo info)
		{
			// Compared before applyServer overwrites the world ID. A different world clears the
			// selection and relogs in, which reloads the list.
			bool relogin = (info.m_worldId != m_iGDS.m_worldId);
			applyServer(info);
			m_gods.setLastServerSeleted(info.m_serverId.ToString());
			m_gods.save();
			if (relogin)
			{
				m_selectIndex = -1;
				setMode(CHRSEL_MODE.CONNECT_RELOGIN);
			}
			else
			{
				updateServerUI();
			}
		}

		private void proceedOfServerListSelectMode()
		{
			m_serverStateGetter.proceed();
			// The list is filled once, when it has loaded.
			if (!m_serverListFilled && m_serverStateGetter.isLoaded())
			{
				ServerStateGetter.ServerInfo[] list = m_serverStateGetter.getServerList();
				for (int i = 0; i < list.Length; i++)
				{
					m_serverListControl.addList(list[i], OnSelectServer);
				}
				m_serverListControl.resetPosition();
				m_serverListFilled = true;
			}
			// A pick wins over a close. The list is closed and the select screen entered before
			// changeServer, so its CONNECT_RELOGIN overrides SELECT.
			if (m_selectedServerId != null)
			{
				ServerStateGetter.ServerInfo info = m_serverStateGetter.findServer(new wrap.String(m_selectedServerId));
				closeServerList();
				gotoModeSelect(false, true);
				if (info != null)
				{
					changeServer(info);
				}
			}
			else if (m_serverListClosed)
			{
				closeServerList();
				gotoModeSelect(false, true);
			}
			else if (!m_serverListFilled && m_serverStateGetter.isError())
			{
				closeServerList();
				setError(Util.getGameMessage(MSG_CONNECT_NG), true);
			}
		}

		private void OnSelectServer(string serverId)
		{
			m_selectedServerId = serverId;
		}

		private void OnCloseServerList()
		{
			m_serverListClosed = true;
		}

		private void closeServerList()
		{
			if (m_serverListControl != null)
			{
				Object.Destroy(m_serverListControl.gameObject);
				m_serverListControl = null;
			}
		}

		// ------------------------------------------------
		// お知らせのポップアップ

		/// <summary>サーバーのポップアップを出すか: 今日まだ出していないか、マスターの版か更新日が変わった</summary>
		private bool CheckDisplayPopupInfo()
		{
			// Shown when the popup version or update date differs from the stored one, when no
			// valid stored date exists, or when the stored date is not today. A null current value
			// skips that test.
			if (m_iGDS.m_strPopupVersion != null && !m_iGDS.m_strPopupVersion.equals(m_iGDS.m_strPopupVersionOnFile))
			{
				return true;
			}
			if (m_iGDS.m_strPopupUpdateDate != null && !m_iGDS.m_strPopupUpdateDate.equals(m_iGDS.m_strPopupUpdateDateOnFile))
			{
				return true;
			}
			System.DateTime last;
			if (m_iGDS.m_strPopupLastDateOnFile == null || !System.DateTime.TryParse(m_iGDS.m_strPopupLastDateOnFile.ToString(), out last))
			{
				return true;
			}
			// Compares calendar dates in local time.
			return last.Date != System.DateTime.Now.Date;
		}

		/// <summary>WebView のポップアップを出す (hitClose: 閉じるボタン)</summary>
		private bool StartPopup(wrap.String url, bool hitClose)
		{
			// The app version goes to the native popup with the URL.
			return wrap.JavaNativeInterface.startPopup(url, new wrap.String(AppInfo.appVersion), hitClose);
		}

		private void proceedOfCheckPopupInfo()
		{
			// The app ID is appended to the popup URL. If there is no URL or the popup fails, it
			// returns to the select screen.
			if (m_iGDS.strPopupURL != null
				&& StartPopup(new wrap.String(m_iGDS.strPopupURL + "&connect_app_id=" + AppInfo.appId), true))
			{
				setMode(CHRSEL_MODE.POPUPINFO_GET_WAIT);
			}
			else
			{
				gotoModeSelect(false, true);
			}
		}

		private void proceedOfCheckPopupInfo2()
		{
			// Waits while the native status is 1 or 2 or webview requests are queued.
			int status = wrap.JavaNativeInterface.getStatusPopup();
			if (status == 1 || status == 2 || m_WebviewPopupRequest.Count > 0)
			{
				return;
			}
			gotoModeSelect(false, true);
		}

		// ------------------------------------------------
		// CharacterSelectControl から

		public void TapCharacterSlotBar(int index)
		{
			// Ignored outside SELECT, out of range, or on the already selected slot.
			if (m_mode != CHRSEL_MODE.SELECT || index < 0 || index >= getSlotMax() || index == m_selectIndex)
			{
				return;
			}
			m_selectIndex = index;
			renewSelectUI();
		}

		public void TapStartButton()
		{
			if (m_mode != CHRSEL_MODE.SELECT)
			{
				return;
			}
			// Filled slot: start checks. Empty slot: creation, only while a slot is free.
			if (getCharaSelOne(m_selectIndex) != null)
			{
				startBySelectCharacter(m_selectIndex);
			}
			else if (m_iGDS.getMyCharacterNum() < getSlotMax())
			{
				makeMenu(MENU_CREATE, "TapStartButton");
			}
		}

		public void TapDelete()
		{
			// Records the character to delete and resets the previous result before window 0.
			CharaSelOne one = getCharaSelOne(m_selectIndex);
			if (m_mode != CHRSEL_MODE.SELECT || one == null)
			{
				return;
			}
			m_deleteCharacterId = one.m_characterId;
			m_deleteCharacterName = one.m_name;
			m_deleteSucceeded = false;
			m_delWinEvent = DELWIN_NONE;
			notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_CHARACTER_DELETE_START, one.m_characterId);
			m_charaSelectControl.ShowDeleteWindow(0, getMessageWithName(MSG_DELETE1, one.m_name).ToString(), false);
			setMode(CHRSEL_MODE.DELETE_CONFIRM1);
		}

		public void SelectDelWinButton1()
		{
			// Both buttons and a frame tap all mean "next"; only the delete modes consume it.
			m_delWinEvent = DELWIN_NEXT;
		}

		public void SelectDelWinButton2()
		{
			m_delWinEvent = DELWIN_NEXT;
		}

		public void TapDelWinFrame()
		{
			m_delWinEvent = DELWIN_NEXT;
		}

		public void CancelDelWinButton()
		{
			m_delWinEvent = DELWIN_CANCEL;
		}

		public void TapOption()
		{
			if (m_mode != CHRSEL_MODE.SELECT)
			{
				return;
			}
			// The option window is built once and subscribed to option data; later opens reset it
			// with cleanup and initMenu.
			if (m_optionWindow == null)
			{
				m_optionWindow = new COptionWindow2();
				m_gods.addObserver(m_optionWindow);
			}
			m_optionWindow.cleanup();
			m_optionWindow.initMenu(false);
			if (m_optionWindow.openLayer(0))
			{
				setMode(CHRSEL_MODE.OPTION);
			}
		}

		public void TapTakeover()
		{
			if (m_mode != CHRSEL_MODE.SELECT)
			{
				return;
			}
			notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_DATA_TRANSFER, GameDataSet.INVALID_CHARACTER_ID);
			// The transfer window is built on first use.
			if (m_iGDS.m_accountDataTransferWindow == null)
			{
				m_iGDS.m_accountDataTransferWindow = new CAccountDataTransferWindow();
				m_iGDS.m_accountDataTransferWindow.initialize();
				// 移行コードとパスワードの入力を受ける
				((InputTextManager)m_im.getInstance(INSTANCEID.INPUT_TEXT_MANAGER)).addObserver(m_iGDS.m_accountDataTransferWindow);
			}
			// The mode changes only if the window opens.
			if (m_iGDS.m_accountDataTransferWindow.openLayer((int)CAccountDataTransferWindow.MODE.CHARACTER_SELECT))
			{
				setMode(CHRSEL_MODE.ACCOUNT_DATA_TRANSFER);
			}
		}

		public void TapInfo()
		{
			if (m_mode != CHRSEL_MODE.SELECT)
			{
				return;
			}
			// Popup check runs next frame from POPUPINFO_CHECK.
			notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_INFORMATION, GameDataSet.INVALID_CHARACTER_ID);
			setMode(CHRSEL_MODE.POPUPINFO_CHECK);
		}

		public void TapStampBook()
		{
			if (m_mode != CHRSEL_MODE.SELECT || m_iGDS.strRecommendAppURL == null)
			{
				return;
			}
			// Recommended-app URL with "&app=1" and no close button; the popup is waited out in
			// POPUPINFO_GET_WAIT.
			if (StartPopup(new wrap.String(m_iGDS.strRecommendAppURL + "&app=1"), false))
			{
				setMode(CHRSEL_MODE.POPUPINFO_GET_WAIT);
			}
		}

		public void TapRecommendGame()
		{
			if (m_mode != CHRSEL_MODE.SELECT || m_iGDS.strRecommendAppURL == null)
			{
				return;
			}
			notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_RECOMMEND_APP, GameDataSet.INVALID_CHARACTER_ID);
			m_iGDS.openWebString(m_iGDS.strRecommendAppURL, GameDataSet.WEB_JUMPID_NOP);
		}

		// ゲーム連携 (この端末にはボタンを出さない: 知らせるだけ)
		public void TapGameCenter()
		{
			// Only notifies the server; no screen changes.
			if (m_mode == CHRSEL_MODE.SELECT)
			{
				notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_GAME_LINK, GameDataSet.INVALID_CHARACTER_ID);
			}
		}

		public void TapChangeServer()
		{
			if (m_mode != CHRSEL_MODE.SELECT)
			{
				return;
			}
			notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_SERVER_SELECT, GameDataSet.INVALID_CHARACTER_ID);
			// Requests the list if not loaded or in flight; proceedOfServerListSelectMode fills it
			// when it arrives.
			if (!m_serverStateGetter.isLoaded() && !m_serverStateGetter.isRequesting())
			{
				m_serverStateApplied = false;
				m_serverStateGetter.request();
			}
			GameObject prefab = (GameObject)Resources.Load(SERVERLIST_PREFAB);
			GameObject obj = WLUITools.OpenPrefab(null, prefab, false, false, 0);
			m_serverListControl = obj.GetComponent<ServerListControl>();
			m_serverListControl.initialize();
			// The close callback shares the flag with escape.
			m_serverListControl.OnClickCallback = OnCloseServerList;
			// Flags reset so a previous pick or close does not end the new list at once.
			m_serverListFilled = false;
			m_serverListClosed = false;
			m_selectedServerId = null;
			setMode(CHRSEL_MODE.SERVER_LIST_SELECT);
		}

		public void TapRecommendServerButton()
		{
			// Needs a recommendation.
			if (m_mode != CHRSEL_MODE.SELECT || m_optimusServer == null)
			{
				return;
			}
			notifyAccountAction(GameDataSet.ACCOUNT_ACTION_TYPE_SERVER_OPTIMUS, GameDataSet.INVALID_CHARACTER_ID);
			changeServer(m_optimusServer);
		}

		// ------------------------------------------------
		// IInputTextObserver (名前の変更の入力)

		public bool checkInputText(ImeParam imeParam)
		{
			// One-shot: the request flag is cleared when the IME is set up, so it opens once per
			// request.
			if (!m_inputRequest)
			{
				return false;
			}
			m_inputRequest = false;
			// The current m_changeName is the initial text, so retries keep what was typed.
			imeParam.initParam(INPUT_ID_CHANGE_NAME, 0, CCharaMakeWindow.NAME_BYTE_MAX, false, ImeParam.DISPLAY_MODE_ANY, ImeParam.INPUT_MODE_DEFAULT,
				m_changeName, Util.getGameMessage(MSG_PLACEHOLDER), false);
			return true;
		}

		public void resultInputText(bool result, int id, int param, wrap.String text)
		{
			// Ignores other input IDs.
			if (id != INPUT_ID_CHANGE_NAME)
			{
				return;
			}
			m_inputResultReady = true;
			m_inputResultCommitted = result;
			// A cancel keeps the previous name.
			if (result)
			{
				m_changeName = text;
			}
		}

		// ------------------------------------------------
		// IResourceManagerObserver (共通リソース)

		public void resourcesReady(int id, ResourceIdDataSet[] idList, IDownloadResource[] datas)
		{
			// Ignores other request IDs.
			if (id != DLREQID_COMMON)
			{
				return;
			}
			// Cleared before checking, so a failure also allows a new request.
			m_isCMDataRequested = false;
			for (int i = 0; i < datas.Length; i++)
			{
				if (idList[i] != null && datas[i] == null)
				{
					// 読めなかった: 次はモデル情報から読み直す
					belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_RES, "ModeCharaSel2: common resource error " + idList[i].getId());
					// Any ID with null data fails the batch and sets the flag to reload model
					// info. The error shows only while DLRES_WAIT is active.
					m_forceDownloadInfo = true;
					if (m_mode == CHRSEL_MODE.DLRES_WAIT)
					{
						setError(Util.getGameMessage(MSG_LOAD_ERROR), false);
					}
					return;
				}
			}
			// Added only if every item loaded.
			CommonResourceManager.getInstance().addCommonResources(idList, datas, "ModeCharaSel2.resourcesReady");
			m_commonResourceLoaded = true;
		}

		public void requestDeleted(int id, ResourceIdDataSet[] idList)
		{
			// A cancelled request clears the flag so DLRES_WAIT sends it again.
			if (id == DLREQID_COMMON)
			{
				m_isCMDataRequested = false;
			}
		}

		// ------------------------------------------------
		// IRecvMessageObserver

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			switch (protocolType)
			{
			case PROTOCOL_ID.SV_LOGIN_REQUEST_RESULT_OK:
				{
					// An empty payload is skipped, leaving the previous values.
					if (binAdp.leftSize() == 0)
					{
						break;
					}
					m_iGDS.m_trialLimitLevel = binAdp.readInt32();
					m_iGDS.m_trialLimitExp = binAdp.readInt32();
					m_iGDS.setCourseFlags(binAdp.readInt32());
					// The count is a 32-bit integer.
					int num = binAdp.readInt32();
					ResourceIdDataSet[] list = new ResourceIdDataSet[num];
					for (int i = 0; i < num; i++)
					{
						wrap.String resourceId = binAdp.readString();
						byte[] hash = binAdp.readBin16();
						bool isUrl = binAdp.readUByte() == 1;
						list[i] = new ResourceIdDataSet(resourceId, hash, 0, isUrl);
					}
					m_iGDS.m_loginResourceIdDataSet = list;
					m_iGDS.setBootParam(binAdp.readInt32());
				}
				break;
			case PROTOCOL_ID.SV_CHARACTER_LIST_NOTIFY2:
				{
					// The whole buffer goes to the character list manager to parse.
					byte[] data = binAdp.getBuff();
					m_clm.renewCharaSelList(data, data.Length);
				}
				break;
			case PROTOCOL_ID.SV_CHARACTER_DELETE_RESULT:
			case PROTOCOL_ID.SV_CHARACTER_SELECT_RESULT:
			case PROTOCOL_ID.SV_CHARACTER_CHANGE_NAME_RESULT:
				// All three replies share the layout. The protocol is set last so waiters see the
				// code and message together.
				m_resultCode = binAdp.readInt32();
				m_resultMessage = binAdp.readString();
				m_resultProtocol = protocolType;
				break;
			}
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			recvMessage(protocolType, new BinaryAdapter(data, 0, dataLength));
		}

		// 要求が届かなかった: 待っている返事を失敗にする
		public void recvError(int protocolType, long requestId)
		{
			// Maps a failed request to its reply and stores a failure with an empty message, so
			// waiters use their default text.
			int resultProtocol;
			switch (protocolType)
			{
			case PROTOCOL_ID.CL_CHARACTER_DELETE_REQUEST:		resultProtocol = PROTOCOL_ID.SV_CHARACTER_DELETE_RESULT;		break;
			case PROTOCOL_ID.CL_CHARACTER_SELECT_REQUEST:		resultProtocol = PROTOCOL_ID.SV_CHARACTER_SELECT_RESULT;		break;
			case PROTOCOL_ID.CL_CHARACTER_CHANGE_NAME_REQUEST:	resultProtocol = PROTOCOL_ID.SV_CHARACTER_CHANGE_NAME_RESULT;	break;
			default:
				return;
			}
			m_resultCode = -1;
			m_resultMessage = new wrap.String(string.Empty);
			m_resultProtocol = resultProtocol;
		}

		/// <summary>
		/// Downloaded resources are not handled here; always returns false.
		/// </summary>
		public bool recvMessage(wrap.String resourceId, IDownloadResource dlRes)
		{
			return false;
		}
	}
}

/*
 * Holds the client-side state of a play session (own character, zone, connection, feature
 * switches, bag and skill lists, window objects) and answers queries over it for the rest of the
 * game. Game mode changes are requested with setGameMode and consumed by takeNextGameMode, which
 * moves the pending request into the current mode and clears it back to INIT. Exclusive windows
 * all go through changeExclusiveLayer, which keeps one open layer plus at most one layer left
 * underneath; getCurrentExclusiveLayer restores that lower layer and its control mode once the top
 * layer reports it has closed. Server notifications for the party member list and the skill list
 * are read field by field from a BinaryAdapter in a fixed order. Item helpers rebuild the bag
 * list, merge it with the dress-up link storage list, and derive equipment tables and "new
 * equipment" timestamps from that merged list.
 */
using System.Collections.Generic;
using wrap;
using util;
using belmelin;
using eko3DEngine;

namespace misaRex
{
	// GameDataSet の残り: 他のファイルが呼ぶメンバー (データ、状態の問い合わせ、排他ウィンドウの開閉)。
	public partial class GameDataSet
	{
		public CCharaMakeWindow				m_charaMakeWindow;		// キャラクター作成画面 (ModeCharaSel2 が開く)

		/// <summary>秘宝の情報 (setData で入る値)</summary>
		public partial class CTreasureInfoData {
			/// <summary>
			/// Plain data holder with no behaviour; nothing in it checks or links its fields, so
			/// every value is whatever the code filling it wrote.
			/// </summary>
			public int		type;
			public int		seqNo;
			public String	treasureId;
			public String	boxName;
			public String	treasureItemName;
			public int		treasureItemCount;
			public int		rare;
			public String	openMessage;
			public bool		enablePayItem;
			public int		payItemSrcId;
			public String	payItemName;
			public int		havePayItemNum;
			public int		characterId;
			public bool		closeBtnOnly;
			public String	closeBtnOnlyMessage;
			public int		equipPoint;
			public bool		brokenItem;
			public int		forgeItemIdHI;
			public int		forgeItemIdLO;
			public int		forgeItemSrcId;
			public String	forgeItemName;
			public int		nowLv;
			public int		maxLv;
			public int		expPct;
			public bool		dressUpItem;
			public int		itemSrcId;
			public String	itemName;
			public int		haveItemMax;
			public int		haveItemNum;
			public bool		enableItem;
			public int		totalRond;
			public int		useRond;
		}

		/// <summary>アップデート情報 (m_updateData)。呼び出し側が読むメンバーは無い</summary>
		public class CUpdateData {
		}

		// ------------------------------------------------
		// 定数

		public const int CHARACTER_SLOTMAX = CREATE_CHARA_NUM_MIN;		// キャラクタースロット数の下限

		/// <summary>職業名 (正式名) のメッセージID。CLASS_* 順</summary>
		public static readonly int[] classNameFull = {
			1300, 1301, 1302, 1303, 1304, 1305, 1306, 1307,
			1308, 1309, 1310, 1311, 1312, 1313, 1314, 1315,
		};
		/// <summary>職業名 (略称) のメッセージID。CLASS_* 順</summary>
		private static readonly int[] classNameShort = {
			1320, 1321, 1322, 1323, 1324, 1325, 1326, 1327,
			1328, 1329, 1330, 1331, 1332, 1333, 1334, 1335,
		};
		/// <summary>
		/// Message IDs are resolved through Util.getGameMessage each time they are used, so the
		/// text always follows the loaded message table.
		/// </summary>
		private const int MESSAGE_ID_ACCOUNT_POINT_NAME			= 1340;	// アカウントポイントの名前
		private const int MESSAGE_ID_ACCOUNT_POINT_UNIT_NAME	= 1341;	// アカウントポイントの単位
		/// <summary>
		/// The text for this ID is expected to contain the &lt;NAME&gt; placeholder, which
		/// addMonsterOtherLockedMessage replaces with the monster name.
		/// </summary>
		private const int MESSAGE_ID_MONSTER_OTHER_LOCKED		= 1342;	// 他人がロックしたモンスター (<NAME>)

		/// <summary>装備画面のスロット順 (右手、左手、頭、胴、脚、背中、肩、指輪)</summary>
		public readonly int[] ITEM_EQUIP_SLOT_TBL = {
			ITEM_EQUIP_SLOT_RIGHTHAND, ITEM_EQUIP_SLOT_LEFTHAND, ITEM_EQUIP_SLOT_HEAD, ITEM_EQUIP_SLOT_BODY,
			ITEM_EQUIP_SLOT_LEG, ITEM_EQUIP_SLOT_BACK, ITEM_EQUIP_SLOT_SHOULDER, ITEM_EQUIP_SLOT_RING,
		};

		/// <summary>操作の状態 (getControlMode と比べる)</summary>
		public enum CONTROL {
			/// <summary>
			/// ALL has the value CTRLMODE_NORMAL, the mode getCurrentExclusiveLayer falls back to
			/// when no exclusive window remains open.
			/// </summary>
			ALL = CTRLMODE_NORMAL,			// 通常操作
		}
		/// <summary>コントロールモード (getControlMode と比べる)</summary>
		public enum ControlMode {
			/// <summary>
			/// Values are aliases of CTRLMODE_* constants so they can be compared with
			/// getControlMode after a cast to int.
			/// </summary>
			CONF_MAP	= CTRLMODE_AREAWARP,	// マップ確認 (エリアワープ)
			EVENTSTATE	= CTRLMODE_NPC_EVENT,	// イベント中
		}
		/// <summary>描画制御フラグ</summary>
		public enum DC_FLAG {
			DF_NO_STATUS = 0x0001,			// ステータス類を描かない
		}
		/// <summary>性別 (GetSexIndex の値)</summary>
		public enum LocalSex {
			/// <summary>
			/// Aliases of SEX_TYPE_*; makeCharaModel compares only against SEX_TYPE_MALE, so any
			/// other value gets the second base model.
			/// </summary>
			Male	= SEX_TYPE_MALE,
			Female	= SEX_TYPE_FEMALE,
		}
		/// <summary>ボス討伐の挑戦状態 (PlayerDataSet.GetBossChallengeStatus の値)</summary>
		public enum BossChallengeStatus {
			/// <summary>
			/// Only the zero and one values are named here; any other status value returned falls
			/// outside this enum.
			/// </summary>
			NONE	= 0,
			WON		= 1,
		}
		/// <summary>公開設定・メニュー制限のビット (isMenuLimit に渡す)</summary>
		[System.Flags]
		public enum PublicFlagConfig {
			/// <summary>
			/// Bits may be OR-ed together; isMenuLimit returns true when any one of the passed bits
			/// is also set in m_menuLimitBit.
			/// </summary>
			Close			= 0x00000001,	// 非公開
			NoTrade			= 0x00000002,	// 交換を受けない
			NoPartyOmission	= 0x00000004,	// パーティ勧誘を受けない
		}

		// ------------------------------------------------
		// キャラクター・ゾーン

		public PlayerDataSet	m_myStatus = new PlayerDataSet();		// 自キャラのステータス
		/// <summary>
		/// Starts as INVALID_CHARACTER_ID and stays so until a character is chosen.
		/// </summary>
		public int				m_myCharacterId = INVALID_CHARACTER_ID;
		public Vector3D			m_myPos = new Vector3D();				// 自キャラの位置
		/// <summary>
		/// Degrees, written by lookAtTarget from Atan2(dx, dz), so 0 faces +Z and 90 faces +X; the
		/// value is not wrapped into 0..360.
		/// </summary>
		public float			m_myRotate;								// 自キャラの向き (度)
		public int				m_zoneId;
		public String			m_mapName = new String();
		public int				m_gsId;									// ゾーンサーバID
		public int				m_worldId;
		public int				m_channelId;
		public int				m_viewMode = VIEWMODE_BEHIND;			// VIEWMODE_*
		public int				m_trialLimitLevel;						// 体験版会員の上限レベル
		public int				m_myMapCollectMonsterNum;				// このマップで集めたモンスター数
		public int				m_myMapLeftCollectMonsterNum;			// このマップで残っているモンスター数
		/// <summary>
		/// Rewritten by setItemList from the right-hand slot: it stays WEAPON_TYPE_NONE until a
		/// weapon is first seen, then drops to WEAPON_TYPE_NOT_WEAPON when nothing is held;
		/// isLongRangeAttack reads it.
		/// </summary>
		public int				m_lastEquipWeaponType = WEAPON_TYPE_NONE;	// 装備中の武器種別
		/// <summary>
		/// Written by setMemberList from the first int32 of the party notification.
		/// </summary>
		public int				m_partyLeaderId = INVALID_CHARACTER_ID;
		/// <summary>
		/// Static, so one server name is shared by every GameDataSet instance.
		/// </summary>
		public static String	m_GameServerName = new String();		// 接続中のサーバー名
		public Dictionary<int, string> m_dressupSlotNameList = new Dictionary<int, string>();	// リンクセットID -> スロット名


		// 接続
		public int				m_connectionType = CONNECTIONTYPE_UNKNOWN;	// CONNECTIONTYPE_*
		/// <summary>
		/// Stays PORT_INVALID until a port is assigned.
		/// </summary>
		public int				m_connectionTCPPort = PORT_INVALID;
		public int				m_conChangeFlg;							// 接続種別変更 (1:TCP 2:HTTP)
		public string			m_connectSessionId;						// 連携アカウントのセッションID

		// 引継ぎ
		public String			m_migrationKey;
		/// <summary>
		/// The migration key and account id are concatenated into the URL by getSetMigrationUrl,
		/// while the match id and game uid go into the form.
		/// </summary>
		public String			m_migrationAccountId;
		public string			m_migrationMatchId;
		public String			m_migrationGameUid;

		// サーバーオプション
		public bool				m_svoptAutoTrackingQuest = false;		// クエスト自動追跡
		public bool				m_svoptFriendInvitePermission = false;	// フレンド招待を受ける
		public bool				m_enableAutoTargetPlayer = false;		// プレイヤーを自動ターゲット

		/// <summary>
		/// Zero means no override of the gacha star count.
		/// </summary>
		public int				m_debugItemGacha_Star = 0;				// デバッグ: ガチャの星の数 (0:なし)
		/// <summary>
		/// Only read through isMenuLimit, which tests it with a bitwise AND.
		/// </summary>
		public int				m_menuLimitBit = 0;						// 使えないメニューのビット (サーバーから)
		/// <summary>
		/// Any value other than INSTRUCTION_INFO_TYPE_NONE makes isActionInstructionDisp return
		/// true.
		/// </summary>
		public int				m_instructionInfoType = INSTRUCTION_INFO_TYPE_NONE;	// 画面ガイドの効果 (INSTRUCTION_INFO_TYPE_*)
		/// <summary>
		/// 24 * 60 = 1440 minutes, one day, until changed.
		/// </summary>
		public int				m_gachaImageExpireMinutes = 24 * 60;	// ガチャ画像キャッシュの有効時間(分)
		/// <summary>
		/// GetCompleteBookIdList returns this same list object, so callers that add or remove IDs
		/// change this field directly.
		/// </summary>
		public List<int>		m_completeBookIdList = new List<int>();	// 達成済みで未確認の本のID
		public ralleBex.GachaTutorialStatus.State m_gachaTutorialState = ralleBex.GachaTutorialStatus.State.NONE;	// ガチャチュートリアル
		public TutorialStatusData m_characterTutorialStatus = new TutorialStatusData();	// キャラクターのチュートリアル進行

		// ------------------------------------------------
		// 画面・マネージャー (ゲームの組み立て時に設定する)

		public CItemWindow					m_ItemWindow;
		/// <summary>
		/// m_ItemWindow, this field and the reinforce windows below are not created by the
		/// constructor; an open call made while the field is still null fails in
		/// changeExclusiveLayer.
		/// </summary>
		public CItemSimpleWindow			m_itemSimpleWindow;
		public CReinforceWindow				m_reinforceWindow;
		public CDressUpReinforceWindow		m_dressUpReinforceWindow;
		public CJobChangeWindow				m_jobChangeWindow;
		public CAccountDataTransferWindow	m_accountDataTransferWindow;
		public CAdventureNoteWindow			m_adventureNoteWindow;
		public CAchievementWindow			m_achievementWindow;
		public CPartyMemberWindow2			m_partyWindow;
		/// <summary>
		/// May stay null; mergeDressUpLinkItemDataSet checks for that and then returns the bag
		/// items alone.
		/// </summary>
		public SyncItemManager				m_syncItemManager;
		public ekoParty.PartyRecruitManager	m_partyRecruitManager;
		public UserActionLog				m_userActionLog;
		public GuiMessage					m_MessageUI = new GuiMessage();
		public FinderInfo					m_finderInfo = new FinderInfo();
		public ralleBex.ItemGachaBadgeInfo	m_gachaBadgeInfo = new ralleBex.ItemGachaBadgeInfo();
		public CAutoSkill					m_autoSkill = new CAutoSkill();
		public CAutoGreeting				m_autoGreeting = new CAutoGreeting();
		public CSkillShortCutWindow			m_skillShortCutWindow = new CSkillShortCutWindow();
		public CPartyManageInfo				m_PartyManageInfo = new CPartyManageInfo();
		public CTradeManageInfo				m_TradeManageInfo = new CTradeManageInfo();
		public CProgressBar					m_progBar = new CProgressBar();
		// 呼び出し側が排他ウィンドウとしてだけ使う画面
		public IExclusiveLayer				m_QuestWindow;
		/// <summary>
		/// Typed only as IExclusiveLayer, so code here can open and close these windows but reach
		/// nothing specific to them.
		/// </summary>
		public IExclusiveLayer				m_BookWindow;
		public IExclusiveLayer				m_operationNaviWindow;
		public IExclusiveLayer				m_partyRecruitInfoWindow;
		public IExclusiveLayer				m_partyRecruitRequestWaitWindow;
		/// <summary>
		/// These three fields each hold a separate CItemListWindow built in the constructor with a
		/// different list mode.
		/// </summary>
		public IExclusiveLayer				m_itemVendorWindow;		// アイテムショップ (CItemListWindow)
		public IExclusiveLayer				m_deliveryBoxWindow;	// 配送ボックス (CItemListWindow)
		public IExclusiveLayer				m_payItemVendorWindow;	// 課金アイテムの店 (CItemListWindow)
		// このフラグメントに画面の無い排他ウィンドウ (画面を持ち込む側が設定する)
		public IExclusiveLayer				m_repairWindow;
		/// <summary>
		/// Set by selectRepairWindowItem and not cleared when the repair window closes, so a stale
		/// selection stays until the next call.
		/// </summary>
		public ItemDataSet					m_repairWindowItem;		// 修理画面で選んだアイテム

		// ------------------------------------------------
		// 内部状態

		private static bool			m_useHiResoMode = false;			// 高解像度テクスチャを使う
		/// <summary>
		/// Static, so the filter chosen by changeTextureFilter applies to every instance.
		/// </summary>
		private static UnityEngine.FilterMode m_textureFilterMode = UnityEngine.FilterMode.Bilinear;
		private int					m_lastPlayedCharacterId = INVALID_CHARACTER_ID;
		private int					m_myCharaSelNum;					// キャラ選択の表示数
		private int					m_keyTimeOutLength = KEYTIMEOUT_NORMAL;
		/// <summary>
		/// Index 0 backs soft key 1 and index 1 backs soft key 2; the checkAndSet_SoftKey methods
		/// overwrite them on every call.
		/// </summary>
		private int[]				m_softKeyLabel = { SOFTKEY_LABEL_MENU, SOFTKEY_LABEL_RETURN };	// ソフトキーのラベル (SOFTKEY_LABEL_*)
		/// <summary>
		/// -1 means no saved selection; clearBackupSelectEquipIndex_PlayerStatusWindow puts it back
		/// to -1.
		/// </summary>
		private int					m_backupSelectEquipIndex_PlayerStatusWindow = -1;	// ステータス画面へ戻るときの装備選択
		/// <summary>
		/// Keyed by armsKey(slot, dressUp); the value is the newest nTimestamp already marked as
		/// seen and only ever grows. A missing key reads as 0.
		/// </summary>
		private Dictionary<int, long> m_armsTimeStamp = new Dictionary<int, long>();	// (部位, ドレスアップ) -> 確認済みの取得時刻
		/// <summary>
		/// Key is characterId * 100 + no, so character 12 with shortcut 3 is stored under 1203.
		/// </summary>
		private Dictionary<int, long> m_itemShortcutData = new Dictionary<int, long>();	// (キャラID, 番号) -> アイテムID
		/// <summary>
		/// A single slot, not a stack: opening a window over another replaces whatever was kept
		/// here before.
		/// </summary>
		private IExclusiveLayer		m_underExclusiveLayer;				// 上にウィンドウを開いて残した排他ウィンドウ
		/// <summary>
		/// Control mode to restore together with m_underExclusiveLayer when the top layer closes.
		/// </summary>
		private int					m_underControlMode;
		/// <summary>
		/// Cap for m_systemMessageLog; the oldest entry is removed once the count goes above it.
		/// </summary>
		private const int			SYSTEM_MESSAGE_LOG_MAX = 100;
		/// <summary>
		/// Each entry pairs the message with a colour packed by drawLib.Graphics.getColorOfRGB.
		/// </summary>
		private List<KeyValuePair<String, int>> m_systemMessageLog = new List<KeyValuePair<String, int>>();	// (メッセージ, 色)

		/// <summary>
		/// Builds the camera objects, an empty character ID list and the windows that exist for the
		/// whole session. m_partyRecruitInfoWindow and m_partyRecruitRequestWaitWindow are given
		/// the same CPartyRecruitInfoWindow instance.
		/// </summary>
		public GameDataSet()
		{
			m_myCamera			= new CameraParam();
			m_myCameraCfgFpv	= new CameraConfig();
			m_myCameraCfgBack	= new CameraConfig();
			m_myCameraCfgLock	= new CameraConfig();
			m_myCameraCfgFree	= new CameraConfig();
			m_myCameraCfgBtl	= new CameraConfig();
			m_myCameraCfgEvent	= new CameraConfig();
			// Empty rather than null, so setMyCharacterSlotMax can copy from it on first use.
			m_myCharIdList		= new int[0];
			m_jobChangeWindow	= new CJobChangeWindow();
			// 画面とHUD (windows)
			m_MainUI				= new CMainUI();
			m_PlayerStatusWindow	= new CPlayerStatusWindow();
			m_itemShortCutWindow	= new CItemShortCutWindow();
			m_partyRecruitWindow	= new CPartyRecruitWindow();
			// Both fields refer to one object, so opening either one opens the same layer and
			// closes it for both.
			m_partyRecruitInfoWindow = m_partyRecruitRequestWaitWindow = new CPartyRecruitInfoWindow();
			m_thumbnailImage		= new CThumbnailImage();
			m_passiveWindow			= new CPassiveWindow();
			m_successionSkillWindow	= new CSuccessionSkillWindow();
			m_finderWindow			= new CFinderWindow();
			m_ScreenShotControl		= new CScreenShotControl();
			m_mergeFriendList		= new CMergeFriendList();
			m_autoEquipDialog		= new CAutoEquipDialog();
			m_AreaWarpInfo			= new CAreaWarpInfo();
			m_skillTreeWindow		= new CSkillTreeWindow();
			m_skillListWindow		= new CSkillListWindow();
			m_statAllocationWindow	= new StatAllocationExclusiveLayer();
			m_defensiveWarWindow	= new CDefensiveWarWindow();
			m_degreeWindow			= new CDegreeWindow();
			m_operationNaviWindow	= new COperationNaviWindow();
			// Each shop-like window is the same class; the LIST_MODE_* argument decides which list
			// it shows.
			m_itemVendorWindow		= new CItemListWindow(drawLib.UI_ItemListDialog.LIST_MODE_BUY);
			m_deliveryBoxWindow		= new CItemListWindow(drawLib.UI_ItemListDialog.LIST_MODE_DELI);
			m_payItemVendorWindow	= new CItemListWindow(drawLib.UI_ItemListDialog.LIST_MODE_PAYITEM_VENDOR);
			m_presentWindow			= new CItemListWindow(drawLib.UI_ItemListDialog.LIST_MODE_PRESENT);
			m_chatLog				= new drawLib.LogController();
		}

		// ------------------------------------------------
		// ゲームモード (GameMain が毎フレーム takeNextGameMode で取り出す)

		/// <summary>次のゲームモードを要求する</summary>
		public void setGameMode(GAMEMODE mode, string reason)
		{
			// Logs old and new mode with the caller's reason so unexpected mode changes can be
			// traced.
			Utilwl3d.log(Utilwl3d.LOG_SYSTEM, "setGameMode: " + m_nowGameMode + " -> " + mode + " (" + reason + ")");
			// m_nextGameMode is the pending request that takeNextGameMode consumes; m_gameModeNext
			// is written alongside it and is not reset by takeNextGameMode.
			m_nextGameMode = mode;
			m_gameModeNext = mode;
		}

		public GAMEMODE getGameMode()
		{
			return m_nowGameMode;
		}

		/// <summary>まだ取り出されていないモードの要求があるか</summary>
		public bool isGameModeChangeRequested()
		{
			// INIT is the "no request" marker, so a request for GAMEMODE.INIT itself is
			// indistinguishable from none.
			return m_nextGameMode != GAMEMODE.INIT;
		}

		/// <summary>要求されたモードを取り出して現在のモードにする。要求が無ければ現在のモードを返す</summary>
		public GAMEMODE takeNextGameMode()
		{
			// Example: current MAIN, setGameMode(X) makes the pending mode X; the next call makes
			// current X and pending INIT, and a second call just returns X again.
			if (m_nextGameMode != GAMEMODE.INIT)
			{
				m_nowGameMode = m_nextGameMode;
				m_nextGameMode = GAMEMODE.INIT;
			}
			return m_nowGameMode;
		}

		public ResumePhase getResumePhase()
		{
			return m_resumePhase;
		}

		public void setResumePhase(ResumePhase phase)
		{
			m_resumePhase = phase;
			// Records when the phase was requested, in milliseconds, alongside the phase itself.
			m_resumeRequestTime = JavaSystem.currentTimeMillisStatic();
		}

		public void setContinueGame(bool flag)				{ m_continueGame = flag; }
		public bool isContinueGame()						{ return m_continueGame; }
		public void setContinueGameByOpening(bool flag)		{ m_continueGameByOpening = flag; }
		public bool isContinueGameByOpening()				{ return m_continueGameByOpening; }
		public void setKeyTimeOutLength(int ms)				{ m_keyTimeOutLength = ms; }

		/// <summary>
		/// Keeps the session ID together with the time given by the caller; nothing here checks how
		/// old it is.
		/// </summary>
		public void setRpgKingdomSessionId(String sessionId, long time)
		{
			m_rpgKingdomSessionId = sessionId;
			m_rpgKingdomSessionIdTime = time;
		}

		// ------------------------------------------------
		// 排他ウィンドウ

		/// <summary>開いている排他ウィンドウ。閉じていれば外して、下に残したウィンドウか通常操作に戻す</summary>
		public IExclusiveLayer getCurrentExclusiveLayer()
		{
			// A layer that closed itself is only noticed here, so every query through this method
			// clears it. The control mode drops to CTRLMODE_NORMAL, and if the layer kept
			// underneath is still open it becomes current again with its saved mode; the under
			// slot is emptied in both cases. Example: item window under, repair window on top;
			// after repair closes, the next call returns the item window with its item control
			// mode.
			if (m_exclusiveLayer != null && !m_exclusiveLayer.isOpenLayer())
			{
				m_exclusiveLayer = null;
				m_controlMode = CTRLMODE_NORMAL;
				if (m_underExclusiveLayer != null && m_underExclusiveLayer.isOpenLayer())
				{
					m_exclusiveLayer = m_underExclusiveLayer;
					m_controlMode = m_underControlMode;
				}
				m_underExclusiveLayer = null;
			}
			return m_exclusiveLayer;
		}

		public bool isOpen_ExclusiveWindow()
		{
			return getCurrentExclusiveLayer() != null;
		}

		/// <summary>排他ウィンドウを layer に切り替える (closeCurrent なら今のウィンドウを閉じる)</summary>
		public bool changeExclusiveLayer(IExclusiveLayer layer, int ctrlMode, bool closeCurrent, int param = 0)
		{
			// Going through getCurrentExclusiveLayer first makes a layer that closed since the
			// last query fall back before the switch is decided.
			IExclusiveLayer current = getCurrentExclusiveLayer();
			int currentControlMode = m_controlMode;
			// closeLayer then exitLayer on the outgoing window; afterwards current is null, so a
			// failed open below leaves no window at all.
			if (closeCurrent && current != null)
			{
				current.closeLayer();
				current.exitLayer();
				current = null;
			}
			// A null layer or a refused openLayer restores the previous window and mode when it
			// was kept, or normal control when it was closed above or none was open; the method
			// then returns false.
			if (layer == null || !layer.openLayer(param))
			{
				m_exclusiveLayer = current;
				m_controlMode = (current != null) ? currentControlMode : CTRLMODE_NORMAL;
				return false;
			}
			// 閉じずに上に開いたときは、今のウィンドウを下に残す
			if (current != null && current != layer)
			{
				// When current is the same object as layer it is reopened in place and not pushed
				// under itself. Any layer already kept underneath is overwritten here.
				m_underExclusiveLayer = current;
				m_underControlMode = currentControlMode;
			}
			m_exclusiveLayer = layer;
			m_controlMode = ctrlMode;
			return true;
		}

		public bool openItemWindow(int param)
		{
			// param is handed to the layer's openLayer; the current window is closed first.
			return changeExclusiveLayer(m_ItemWindow, CTRLMODE_ITEM_WINDOW, true, param);
		}

		public bool openDeliveryBoxWindow()
		{
			return changeExclusiveLayer(m_deliveryBoxWindow, CTRLMODE_DELIVERYBOX_WINDOW, true);
		}

		public bool openRepairWindow(int param)
		{
			// m_repairWindow is not created by the constructor; while it is null this returns
			// false after the current window has already been closed.
			return changeExclusiveLayer(m_repairWindow, CTRLMODE_REPAIRWINDOW, true, param);
		}

		/// <summary>アイテム画面の上に修理画面を開く (アイテム画面は閉じない)</summary>
		public bool openRepairWindowFromItemWindow()
		{
			// closeCurrent is false, so the item window is kept underneath; when the repair window
			// closes, getCurrentExclusiveLayer returns to the item window and its control mode.
			return changeExclusiveLayer(m_repairWindow, CTRLMODE_REPAIRWINDOW, false);
		}

		/// <summary>修理画面で修理するアイテムを選ぶ (修理画面が m_repairWindowItem を読む)</summary>
		public void selectRepairWindowItem(ItemDataSet itemDataSet)
		{
			m_repairWindowItem = itemDataSet;
		}

		public bool openItemVendorWindow()
		{
			return changeExclusiveLayer(m_itemVendorWindow, CTRLMODE_VENDOR_WINDOW, true);
		}

		public bool openPayItemVendorWindow(bool fromGacha)
		{
			// Opens the same layer as openPayItemVendorWindowEx, here with openLayer parameter 0
			// and the current window closed.
			return changeExclusiveLayer(m_payItemVendorWindow, CTRLMODE_VENDOR_WINDOW, true);
		}

		/// <summary>課金アイテムの購入画面を開く (vendor:店, category:商品カテゴリ, mode:開き方, windowId:画面ID)</summary>
		public bool openPayItemVendorWindowEx(int vendor, int category, int mode, int windowId)
		{
			// category becomes the openLayer parameter, and the current window is left underneath
			// instead of being closed.
			return changeExclusiveLayer(m_payItemVendorWindow, CTRLMODE_VENDOR_WINDOW, false, category);
		}

		public CDressUpGachaWindow			m_dressUpGachaWindow = new CDressUpGachaWindow();	// ガチャ画面

		/// <summary>ガチャ画面を開く (今の画面は閉じる)。着せ替えガチャのトップから</summary>
		public bool openDressUpGachaWindow()
		{
			// The gacha type is cast to int and passed as the openLayer parameter.
			return changeExclusiveLayer(m_dressUpGachaWindow, CTRLMODE_DRESSUP_GACHA_WINDOW, true, (int)ralleBex.ItemGachaManager.GachaType.DRESSUP);
		}

		/// <summary>鍛冶ウインドウを開く (CReinforceWindow が排他ウィンドウのとき)</summary>
		public bool openReinforceWindow(CReinforceWindow.Param param)
		{
			// The as-cast yields null when the window object does not implement IExclusiveLayer;
			// the call then returns false after closing the current window.
			return changeExclusiveLayer(m_reinforceWindow as IExclusiveLayer, CTRLMODE_ITEM_STRENGTHENING_WINDOW, true, (int)param);
		}

		/// <summary>ドレスアップの鍛冶ウインドウを開く (CDressUpReinforceWindow が排他ウィンドウのとき)</summary>
		public bool openDressUpReinforceWindow(CDressUpReinforceWindow.Param param)
		{
			// Same behaviour as openReinforceWindow: a failed cast gives null, which closes the
			// current window and returns false.
			return changeExclusiveLayer(m_dressUpReinforceWindow as IExclusiveLayer, CTRLMODE_CDISCIPLINE_WINDOW, true, (int)param);
		}

		public void clearBackupSelectEquipIndex_PlayerStatusWindow()
		{
			m_backupSelectEquipIndex_PlayerStatusWindow = -1;
		}

		public int getControlMode()
		{
			return m_controlMode;
		}

		public void changeControlMode(int mode)
		{
			// Changes the mode without touching the open layer; getCurrentExclusiveLayer
			// overwrites it again once that layer closes.
			m_controlMode = mode;
		}

		public bool isMiniMapFullScreenMode()
		{
			return m_miniMapMode == MINIMAP_MODE_FULLSCREEN;
		}

		/// <summary>全画面のウィンドウを開いている (ゲーム画面を描かない) か</summary>
		public void setFullScreenMode(bool flag)
		{
			m_fullScreenMode = flag;
		}

		/// <summary>ソフトキー1のラベルを設定し、押されたかを返す</summary>
		public bool checkAndSet_SoftKey1(MultiKeyInput mkeyInp, int label)
		{
			// The label is written on every call, so a screen that calls this each frame keeps the
			// displayed soft key text in step with its own state.
			m_softKeyLabel[0] = label;
			return mkeyInp.oneCheckKey(38);
		}

		/// <summary>ソフトキー2のラベルを設定し、押されたかを返す</summary>
		public bool checkAndSet_SoftKey2(MultiKeyInput mkeyInp, int label)
		{
			m_softKeyLabel[1] = label;
			return mkeyInp.oneCheckKey(39);
		}

		/// <summary>左右キーでカメラを回す</summary>
		public void cameraRoundControl(MultiKeyInput mkeyInp)
		{
			// Key 1 is tested before key 2, so if both are held the camera turns by -5 degrees.
			const float step = 5f;
			if (mkeyInp.checkKey(1)) {
				m_myCamera.m_rotateY -= step;
			} else if (mkeyInp.checkKey(2)) {
				m_myCamera.m_rotateY += step;
			}
			// Wraps the angle into 0..360 even for negatives: -5 gives (-5 + 360) % 360 = 355, and
			// 362 gives (2 + 360) % 360 = 2.
			m_myCamera.m_rotateY = ((m_myCamera.m_rotateY % 360f) + 360f) % 360f;
		}

		public float getCameraRotate()
		{
			return m_myCamera.m_rotateY;
		}

		public float getRotate()
		{
			return m_myRotate;
		}

		/// <summary>イベントカメラを解除する (id がいまのイベントカメラのとき、または強制解除)</summary>
		public void cancelEventCamera(int eventCameraId)
		{
			// EVENTCAMERA_FORCE_CLEAR clears whatever camera is active; any other ID only clears
			// when it matches the current event camera, so stale cancels are ignored.
			if (eventCameraId == EVENTCAMERA_FORCE_CLEAR || m_eventCameraId == eventCameraId)
			{
				m_eventCameraId = EVENTCAMERA_ID_NONE;
			}
		}

		/// <summary>自キャラをターゲットの方へ向ける (fromSubTarget: サブターゲットを見る)</summary>
		public void lookAtTarget(dradeVik.DrawObjectManagerObject target, bool fromSubTarget)
		{
			// A missing target or position leaves both the rotation and
			// m_lookAtTargetFromSubTarget unchanged.
			if (target == null || target.m_nowPos == null)
			{
				return;
			}
			float dx = target.m_nowPos.getX() - m_myPos.getX();
			float dz = target.m_nowPos.getZ() - m_myPos.getZ();
			// When the target stands exactly on the player Atan2 has no direction, so the old
			// heading is kept; the sub-target flag is still stored below.
			if (dx != 0f || dz != 0f)
			{
				// Atan2(dx, dz) measures from +Z toward +X: dx 1, dz 0 gives 90; dx 0, dz -1 gives
				// 180; dx -1, dz 0 gives -90.
				m_myRotate = (float)(System.Math.Atan2(dx, dz) * 180.0 / System.Math.PI);
			}
			m_lookAtTargetFromSubTarget = fromSubTarget;
		}

		// ------------------------------------------------
		// 行動の状態

		public bool isBattleMode()				{ return m_battleMode; }
		public bool isCasting()					{ return m_nowCasting; }
		public bool isDeadProc()				{ return m_deadProc; }
		public int getTargetActionMode()		{ return m_tgtActMode; }
		public void setTargetActionMode(int mode)	{ m_tgtActMode = mode; }
		public int getJumpCounter()				{ return m_myJumpCounter; }
		public int getMoveBackMode()			{ return m_moveBackMode; }
		public void setMoveBackMode(int mode)	{ m_moveBackMode = mode; }
		public void setMoveMode(int mode)		{ m_moveMode = mode; }
		public bool isPartyOperation()			{ return m_isPartyOperation; }

		public bool isMyDead()
		{
			// Dead means the CHARA_COND_DEAD bit is set in the condition mask; a missing status
			// counts as alive.
			return m_myStatus != null && (m_myStatus.GetCondition() & CHARA_COND_DEAD) != 0;
		}

		/// <summary>自キャラの歩く速さ (移動速度倍率込み)</summary>
		public int getWalkSpeed()
		{
			// m_myMoveSpeedRate is a percentage with integer division: 120 at 150% gives 180, and
			// 7 at 50% gives 3.
			return walkSpeedNew * m_myMoveSpeedRate / 100;
		}

		/// <summary>装備中の武器が遠距離攻撃か</summary>
		public bool isLongRangeAttack()
		{
			// Only these weapon types count as long range; NONE, NOT_WEAPON and every other type
			// return false.
			switch (m_lastEquipWeaponType)
			{
			case WEAPON_TYPE_STAFF:
			case WEAPON_TYPE_WAND:
			case WEAPON_TYPE_BIBLE:
			case WEAPON_TYPE_GLOVE:
			case WEAPON_TYPE_GUN:
				return true;
			}
			return false;
		}

		/// <summary>画面ガイドの行動指示を表示中か</summary>
		public bool isActionInstructionDisp()
		{
			return m_instructionInfoType != INSTRUCTION_INFO_TYPE_NONE;
		}

		public int getMyMana()
		{
			if (m_myStatus == null)
			{
				return 0;
			}
			// GetMana fills a two-element array; element 0 is returned as the current mana, and a
			// missing status gives 0.
			int[] mana = new int[2];
			m_myStatus.GetMana(mana);
			return mana[0];
		}

		public bool getTutorialCoreTimeFlag()	{ return m_tutorialCoreTimeFlag; }
		public bool tutorialSkillFlag			{ get { return m_tutorialSkillFlag; } set { m_tutorialSkillFlag = value; } }

		/// <summary>クエスト進行情報のカーソルを出すか (追跡中のクエスト情報があるとき)</summary>
		public bool showQuestProgressInfoCursor()
		{
			// True only when progress info exists and its type is not NONE.
			return m_questProgressInfo != null && m_questProgressInfo.m_type != QuestProgressInfoType.NONE;
		}

		// ------------------------------------------------
		// ゾーン

		public bool isTutorialZone()		{ return (m_mapTypeFlags & MAPTYPE_FLAG_TUTORIAL) != 0; }
		/// <summary>
		/// Each zone query tests one bit of m_mapTypeFlags, so several can be true for the same
		/// map.
		/// </summary>
		public bool isRaidBossZone()		{ return (m_mapTypeFlags & MAPTYPE_FLAG_RAIDBOSS) != 0; }
		public bool isNoZoneSave()			{ return (m_mapTypeFlags & MAPTYPE_FLAG_NO_ZONE_SAVE) != 0; }
		public bool isWorldEventZone()		{ return (m_mapTypeFlags & MAPTYPE_FLAG_WE_ZONE) != 0; }

		public bool isChallengeMapMode()					{ return m_challengeMapMode; }
		public void setChallengeMapMode(bool flag)			{ m_challengeMapMode = flag; }
		/// <summary>
		/// Any zone type other than NONE counts; the _BA variant below narrows to one type.
		/// </summary>
		public bool isChallengeMapZoneType()				{ return m_challengeMapZoneType != CHALLENGE_MAP_ZONE_TYPE_NONE; }
		public bool isChallengeMapZoneType_BA()				{ return m_challengeMapZoneType == CHALLENGE_MAP_ZONE_TYPE_BA; }

		// ------------------------------------------------
		// 会員・機能の有効無効

		public bool isPayMember()					{ return m_courseFlags != COURSE_FLAG_FREE; }
		/// <summary>
		/// isPayMember is the exact complement, so every course value other than COURSE_FLAG_FREE
		/// counts as paid.
		/// </summary>
		public bool isWLFreeMember()				{ return m_courseFlags == COURSE_FLAG_FREE; }
		public void setCourseFlags(int courseFlags)	{ m_courseFlags = courseFlags; }

		/// <summary>OP_BOOT_PARAM の ON/OFF ビット (ログインの結果で届く)。下位から 交換所, 交換所ボタン, アイテム情報アイコン,
		/// お留守番ボックス, チャットバルーン, ガチャ (着せ替え, スペシャル, 福引, レア福引), パーティー募集, スキルツリー, ステータス配分, パーティー操作</summary>
		public void setBootParam(int bits)
		{
			// Each bit maps to one switch and all thirteen are overwritten on each call. Example:
			// bits 0x21 (33) turns on trade and dress-up gacha and turns everything else off; bit
			// 4096 drives m_isPartyOperation.
			m_enableTrade = (bits & 1) != 0;
			m_enableTradeUI = (bits & 2) != 0;
			m_enableItemIconDetail = (bits & 4) != 0;
			m_enablePhyllisView = (bits & 8) != 0;
			m_enableChatBalloonUI = (bits & 16) != 0;
			m_enableItemGachaDressUp = (bits & 32) != 0;
			m_enableItemGachaSpecial = (bits & 64) != 0;
			m_enableItemGachaLottery = (bits & 128) != 0;
			m_enableItemGachaRareLottery = (bits & 256) != 0;
			m_enablePartyRecruit = (bits & 512) != 0;
			m_enableSkillTree = (bits & 1024) != 0;
			m_enableStatAllocation = (bits & 2048) != 0;
			m_isPartyOperation = (bits & 4096) != 0;
		}
		public bool isEnableTrade()					{ return m_enableTrade; }
		public bool isEnableTradeUI()				{ return m_enableTradeUI; }
		public bool isEnableItemIconDetail()		{ return m_enableItemIconDetail; }
		public bool isEnablePhyllisView()			{ return m_enablePhyllisView; }
		public bool isEnableChatBalloonUI()			{ return m_enableChatBalloonUI; }
		public bool isEnableItemGachaDressUp()		{ return m_enableItemGachaDressUp; }
		public bool isEnableItemGachaSpecial()		{ return m_enableItemGachaSpecial; }
		public bool isEnableItemGachaLottery()		{ return m_enableItemGachaLottery; }
		public bool isEnableItemGachaRareLottery()	{ return m_enableItemGachaRareLottery; }
		public bool isEnablePartyRecruit()			{ return m_enablePartyRecruit; }
		public bool isEnableSkillTree()				{ return m_enableSkillTree; }
		public bool isFuseFree()					{ return m_enableFuseFree; }
		public void setHeadModelScaling(bool flag)	{ m_headModelScaling = flag; }

		/// <summary>パーティを組めるか (パーティ自動参加の無いゾーンでない)</summary>
		public bool isEnableParty()
		{
			// Party play is allowed unless the map carries MAPTYPE_FLAG_NO_AUTO_PARTY.
			return (m_mapTypeFlags & MAPTYPE_FLAG_NO_AUTO_PARTY) == 0;
		}

		/// <summary>属性バーストスキルを使えるか (属性チャージ量の上限がある)</summary>
		public bool isEnableBurstSkill()
		{
			// Burst skills need a positive elemental charge cap; a missing status returns false.
			return m_myStatus != null && m_myStatus.m_elementalChargeMax > 0;
		}

		/// <summary>装備品の耐久が無限になっているか (GMフラグ)</summary>
		public bool isUnbreakableEquipItem()
		{
			// Reads a GM flag bit; when set, isRepairEnableItem reports nothing as repairable.
			return (m_myGMStatusFlags & GMFLAG_UNBREAKABLE_EQUIPITEM) != 0;
		}

		/// <summary>メニューが制限されているか (menuBit のどれかが制限中)</summary>
		public bool isMenuLimit(int menuBit)
		{
			// Example: limit bits 0x3 and menuBit 0x2 give true; menuBit 0x4 gives false.
			return (m_menuLimitBit & menuBit) != 0;
		}

		// ------------------------------------------------
		// 接続

		/// <summary>接続方法を選ぶ (true: TCP、false: HTTP)</summary>
		public void setNetConnectionType(bool tcp)
		{
			// Only true or false can be chosen here, so CONNECTIONTYPE_UNKNOWN is left only by
			// calling this.
			m_connectionType = tcp ? CONNECTIONTYPE_TCP : CONNECTIONTYPE_HTTP;
		}

		/// <summary>
		/// True only for TCP; HTTP and the initial UNKNOWN both return false.
		/// </summary>
		public bool isNetConnectionType()
		{
			return m_connectionType == CONNECTIONTYPE_TCP;
		}

		// ------------------------------------------------
		// キャラクター一覧

		public String getGameUid()								{ return m_gameUid; }
		public void setMyCharacterNum(int num)					{ m_myCharNum = num; }
		public int getMyCharacterNum()							{ return m_myCharNum; }
		public void setMyCharaSelNum(int num)					{ m_myCharaSelNum = num; }
		public void setLastPlayedCharacter(int characterId)		{ m_lastPlayedCharacterId = characterId; }

		/// <summary>作成できるキャラクター数を設定し、キャラクターIDの表を作り直す</summary>
		public void setMyCharacterSlotMax(int slotMax)
		{
			// m_myCharSlotMax keeps the raw value, even a negative one, while the array length is
			// clamped to 0.
			m_myCharSlotMax = slotMax;
			// Existing IDs are copied by index and new slots filled with INVALID_CHARACTER_ID: old
			// [5, 7] with slotMax 3 becomes [5, 7, INVALID], with slotMax 1 it becomes [5].
			int[] list = new int[slotMax < 0 ? 0 : slotMax];
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = (m_myCharIdList != null && i < m_myCharIdList.Length) ? m_myCharIdList[i] : INVALID_CHARACTER_ID;
			}
			m_myCharIdList = list;
		}

		/// <summary>キャラクター一覧をサーバーから取り直すか (キャラクターを作った直後)</summary>
		public bool isNeedDownloadCharacter()
		{
			return m_createCharaChangeZone;
		}

		/// <summary>アカウントのキャラクターで一番高いレベル</summary>
		public int getMyMaxCharacterLevel()
		{
			// Starts from the own character's level so a result exists even when no selection list
			// is available.
			int level = (m_myStatus != null) ? m_myStatus.GetLevel() : 0;
			// The character list manager is fetched from the instance registry; when it or its
			// selection data is missing only the own level is used.
			CharacterListManager clm = (CharacterListManager)InstanceManager.getInstance().getInstance(INSTANCEID.CHARACTER_LIST_MANAGER);
			CharacterListManager.CharaSelData csd = (clm != null) ? clm.getCharaSelData() : null;
			if (csd != null && csd.m_charaSelList != null)
			{
				for (int i = 0; i < csd.m_charaSelList.Length; i++)
				{
					if (csd.m_charaSelList[i] != null && csd.m_charaSelList[i].m_level > level)
					{
						level = csd.m_charaSelList[i].m_level;
					}
				}
			}
			return level;
		}

		// ------------------------------------------------
		// パーティ

		public bool isPartyMember(int characterId)
		{
			return getPartyMemberNo(characterId) > 0;
		}

		/// <summary>パーティ内の番号 (1から)。メンバーでなければ 0</summary>
		public int getPartyMemberNo(int characterId)
		{
			// Entries are searched in order and null entries are skipped; the number is index + 1,
			// so the third member gives 3 and 0 always means not found.
			if (m_partyMemberInfo == null)
			{
				return 0;
			}
			for (int i = 0; i < m_partyMemberInfo.Length; i++)
			{
				if (m_partyMemberInfo[i] != null && m_partyMemberInfo[i].GetCharacterID() == characterId)
				{
					return i + 1;
				}
			}
			return 0;
		}

		public PlayerDataSet getPartyMemberInfo(int characterId)
		{
			int no = getPartyMemberNo(characterId);
			// Relies on getPartyMemberNo being 1-based, so no - 1 is the array index.
			return no > 0 ? m_partyMemberInfo[no - 1] : null;
		}

		/// <summary>
		/// パーティメンバー一覧 (SV_PARTY_STATUS_NOTIFY6) を読む。ビッグエンディアン:
		/// int32 リーダーのキャラID, int8 人数, 人数分 {int32 キャラID, string 名前, string ID名, int8 職業, int16 レベル,
		/// int32 HP, int32 最大HP, int32 MP, int32 最大MP, int32 物攻, int32 物防, int32 魔攻, int32 ガード,
		/// int8 現在地公開, int8 現在地を隠す, int32 ゾーンID, string ゾーン名, int32 X, int32 Z,
		/// int32 モデルID, int32 モデルスケール, int8 性別, int8 顔, int8 髪型, int8 髪色,
		/// int8 装備数, 装備数分 {int32 装着位置, int32 モデルID, int32 テクスチャID, int32 武器種別, int32 装備種別}}
		/// </summary>
		public void setMemberList(byte[] recvData, int recvDataLength)
		{
			// Fields are read strictly in the order listed above; a change in the server layout
			// must be mirrored here field for field, or every later value shifts.
			BinaryAdapter ba = new BinaryAdapter(recvData, 0, recvDataLength);
			m_partyLeaderId = ba.readInt32();
			// Member count and per-member equipment count are single bytes.
			int num = ba.readInt8();
			PlayerDataSet[] list = new PlayerDataSet[num];
			for (int i = 0; i < num; i++)
			{
				PlayerDataSet p = new PlayerDataSet();
				p.m_characterId = ba.readInt32();
				p.m_name = ba.readString();
				p.m_nameId = ba.readString();
				p.m_classId = ba.readInt8();
				p.m_level = ba.readInt16();
				p.m_hp = ba.readInt32();
				p.m_maxHp = ba.readInt32();
				p.m_mp = ba.readInt32();
				p.m_maxMp = ba.readInt32();
				p.m_atk = ba.readInt32();
				p.m_def = ba.readInt32();
				p.m_matk = ba.readInt32();
				p.m_guard = ba.readInt32();
				p.m_onmap = ba.readInt8() != 0;
				p.m_hidePos = ba.readInt8() != 0;
				p.m_zoneId = ba.readInt32();
				p.m_zoneName = ba.readString();
				p.m_posX = ba.readInt32();
				p.m_posZ = ba.readInt32();
				p.m_modelId = ba.readInt32();
				p.m_modelScale = ba.readInt32();
				p.m_sex = ba.readInt8();
				p.m_face = ba.readInt8();
				p.m_hairType = ba.readInt8();
				p.m_hairColor = ba.readInt8();
				int equipNum = ba.readInt8();
				p.itemEquip = new ItemDataSet[equipNum];
				for (int j = 0; j < equipNum; j++)
				{
					ItemDataSet e = new ItemDataSet();
					e.nAttachId = ba.readInt32();
					e.nEquipDispModelId = ba.readInt32();
					e.nEquipDispTextureId = ba.readInt32();
					e.nWeaponType = ba.readInt32();
					e.nEquipType = ba.readInt32();
					// The category is forced to equipment so getEquipSlot and makeEquipInfo treat
					// these partial items as equipment even though only display fields were read.
					e.nCategory = ITEM_CATEGORY_EQUIP;
					p.itemEquip[j] = e;
				}
				list[i] = p;
			}
			// An empty party is stored as null, which getPartyMemberNo treats as "no member",
			// while m_partyMemberId becomes an empty array.
			m_partyMemberInfo = num > 0 ? list : null;
			m_partyMemberId = new int[num];
			for (int i = 0; i < num; i++)
			{
				m_partyMemberId[i] = list[i].m_characterId;
			}
		}

		// ------------------------------------------------
		// メッセージ

		/// <summary>システムメッセージのログに追加する</summary>
		public void addSystemMessage(string message)
		{
			// Plain system messages are always white.
			addSystemMessageToMessageWindow(new String(message), 255, 255, 255);
		}

		/// <summary>メッセージウィンドウ (システムログ) に色付きで追加する。古いものから消える</summary>
		public void addSystemMessageToMessageWindow(String message, int r, int g, int b)
		{
			// Appends first and then trims, so after the 101st message the count is 101, index 0
			// is removed and 100 remain.
			m_systemMessageLog.Add(new KeyValuePair<String, int>(message, drawLib.Graphics.getColorOfRGB(r, g, b)));
			if (m_systemMessageLog.Count > SYSTEM_MESSAGE_LOG_MAX)
			{
				m_systemMessageLog.RemoveAt(0);
			}
		}

		/// <summary>チャットログに発言 (名前: 本文) を追加する</summary>
		public void addChatLog(String name, String text)
		{
			// Stored as "name: text" in white; name and text are not null-checked here.
			m_chatLog.addLog(new String(name.ToString() + ": " + text.ToString()), drawLib.Graphics.getColorOfRGB(255, 255, 255));
		}

		/// <summary>他人がロックしたモンスターを選んだときのメッセージ</summary>
		public void addMonsterOtherLockedMessage(String name)
		{
			String msg = Util.getGameMessage(MESSAGE_ID_MONSTER_OTHER_LOCKED);
			// Red text; a null name becomes an empty string so the placeholder is still removed.
			addSystemMessageToMessageWindow(msg.Replace("<NAME>", name == null ? string.Empty : name.ToString()), 255, 0, 0);
		}

		/// <summary>メッセージ中の <MAX> をアカウントバフの上限数にする</summary>
		public String replaceAccountBuffSizeLimit(String message)
		{
			// string.Empty + constant turns the limit into its decimal text before replacing
			// <MAX>.
			return message.Replace("<MAX>", string.Empty + PARAM_ACCOUNT_BUFF_LIMIT_SIZE_NEW);
		}

		// ------------------------------------------------
		// 職業

		public static String getClassName(int classId, bool full)
		{
			// Out-of-range IDs give an empty String instead of indexing the tables.
			if (classId < 0 || classId >= CLASS_MAX)
			{
				return new String();
			}
			return Util.getGameMessage(full ? classNameFull[classId] : classNameShort[classId]);
		}

		public int getClassBit(int classId)
		{
			if (classId < 0 || classId >= CLASS_MAX)
			{
				return 0;
			}
			// One bit per class: class 3 gives 1 << 3 = 8. checkUseItemLimit tests this against an
			// item's class bits, and out-of-range IDs give 0.
			return 1 << classId;
		}

		/// <summary>職業ごとの素体テクスチャ番号 (職業IDで並ぶ)</summary>
		public static int getClassTextureNo(int classId)
		{
			if (classId < 0 || classId >= CLASS_MAX)
			{
				return 0;
			}
			// Texture number equals the class ID inside the valid range; anything outside falls
			// back to 0.
			return classId;
		}

		// ------------------------------------------------
		// アカウント・Web

		public String getAccountPointName()		{ return Util.getGameMessage(MESSAGE_ID_ACCOUNT_POINT_NAME); }
		public String getAccountPointUnitName()	{ return Util.getGameMessage(MESSAGE_ID_ACCOUNT_POINT_UNIT_NAME); }
		public int getGachaImageExpireMinutes()	{ return m_gachaImageExpireMinutes; }
		public String strMigrationURL			{ get { return m_strMigrationURL; } set { m_strMigrationURL = value; } }
		public String strPopupURL				{ get { return m_strPopupURL; } set { m_strPopupURL = value; } }
		public String strRecommendAppURL		{ get { return m_strRecommendAppURL; } set { m_strRecommendAppURL = value; } }

		/// <summary>端末のUUID (初回に作って保存する) をURLエンコードして返す</summary>
		public static string getUuidEncoded()
		{
			// Stored in PlayerPrefs, so it survives restarts; a new GUID is made only while the
			// stored value is empty.
			string uuid = UnityEngine.PlayerPrefs.GetString(uuidKey, string.Empty);
			if (uuid.Length == 0)
			{
				uuid = System.Guid.NewGuid().ToString();
				UnityEngine.PlayerPrefs.SetString(uuidKey, uuid);
				// Saved right away so later calls and later runs return the same ID.
				UnityEngine.PlayerPrefs.Save();
			}
			// Returned escaped for use as a URL query value; the stored value itself stays
			// unescaped.
			return System.Uri.EscapeDataString(uuid);
		}

		/// <summary>引継ぎ記録のURL。URLエンコード済みの引継ぎキーとアカウントはURLに付け、ほかの値は form に入れる</summary>
		public String getSetMigrationUrl(UnityEngine.WWWForm form, string oldSessionId, string oldAccountId, string oldAccountPw)
		{
			// Null inputs are sent as empty strings so every field is always present in the form.
			form.AddField("old_connect_session_id", oldSessionId ?? string.Empty);
			form.AddField("old_account_id", oldAccountId ?? string.Empty);
			form.AddField("old_account_pw", oldAccountPw ?? string.Empty);
			form.AddField("mig_match_id", m_migrationMatchId ?? string.Empty);
			form.AddField("game_uid", m_migrationGameUid == null ? string.Empty : m_migrationGameUid.ToString());
			// The appended parameters start with '&', so m_strMigrationURL must already include a
			// '?' query part.
			return new String(m_strMigrationURL.ToString() + "&mig_key=" + m_migrationKey + "&mig_account_id=" + m_migrationAccountId);
		}

		/// <summary>Webページをブラウザで開く (URLインデックス指定: サイトの open_web に渡す)</summary>
		public void openWebIndex(int urlIndex)
		{
			// Builds an open_web request on m_domainUrl from the URL index, with WEB_JUMPID_NOP as
			// the jump ID.
			String url = new String(m_domainUrl.ToString() + "/open_web?type=" + GDS_OPENWEB_TYPE_URLINDEX + "&url_index=" + urlIndex);
			openWebString(url, WEB_JUMPID_NOP);
		}

		/// <summary>URLをブラウザで開く</summary>
		public void openWebString(String url, int jumpId)
		{
			// Passes the highest character level of the account to the browser call, then records
			// OPEN_WEB as the resume phase with the current time.
			JavaNativeInterface.startBrowserURL(url, jumpId, getMyMaxCharacterLevel());
			setResumePhase(ResumePhase.OPEN_WEB);
		}

		public void sendAdjustEvent(string eventToken)
		{
			JavaNativeInterface.sendAdjustEvent(eventToken);
		}

		// ------------------------------------------------
		// 描画設定

		public static bool isUseHiResoMode()				{ return m_useHiResoMode; }
		public static void setUseHiResoMode(bool flag)		{ m_useHiResoMode = flag; }
		public static UnityEngine.FilterMode textureFilterMode_HiQuarity()	{ return UnityEngine.FilterMode.Trilinear; }
		public static UnityEngine.FilterMode textureFilterMode_Standard()	{ return UnityEngine.FilterMode.Bilinear; }

		/// <summary>以後読み込むテクスチャのフィルタを設定する</summary>
		public void changeTextureFilter(UnityEngine.FilterMode mode)
		{
			// Writes a static field, so the new filter affects texture loads for every instance
			// from now on.
			m_textureFilterMode = mode;
		}

		public void setGameMainNormalMusicId(int musicId)
		{
			m_musicGameMainNormal = musicId;
		}

		// ------------------------------------------------
		// チュートリアル

		public TutorialStatusData getCharacterTutorialStatus()
		{
			return m_characterTutorialStatus;
		}

		public ralleBex.GachaTutorialStatus.State getGachaTutorialState()
		{
			return m_gachaTutorialState;
		}

		public void changeGachaTutorialStatus(ralleBex.GachaTutorialStatus.State state)
		{
			m_gachaTutorialState = state;
		}

		public List<int> GetCompleteBookIdList()
		{
			return m_completeBookIdList;
		}

		// ------------------------------------------------
		// リクエスト番号

		public int generateItemCommandReqNo()					{ return m_sendedItemCommandReqNo + 1; }
		/// <summary>
		/// Each generate method returns the last sent number + 1 without storing it, so it repeats
		/// until the matching setSended call: after 41 was sent it returns 42 until setSended(42),
		/// then 43.
		/// </summary>
		public void setSendedItemCommandReqNo(int reqNo)		{ m_sendedItemCommandReqNo = reqNo; }
		public int generateSkillTreeCommandReqNo()				{ return m_sendedSkillTreeCommandReqNo + 1; }
		public void setSendedSkillTreeCommandReqNo(int reqNo)	{ m_sendedSkillTreeCommandReqNo = reqNo; }
		public int generateStatAllocationCommandReqNo()			{ return m_sendedStatAllocationCommandReqNo + 1; }
		public void setSendedStatAllocationCommandReqNo(int reqNo)	{ m_sendedStatAllocationCommandReqNo = reqNo; }

		// ------------------------------------------------
		// アイテム

		public int getItemSlotMax()			{ return m_itemSlotMax; }

		/// <summary>
		/// Receives a line each time setItemList finds an item count that has grown.
		/// </summary>
		public ItemDropGetManager m_itemDropGetManager = new ItemDropGetManager();	// アイテムを手に入れたときの表示

		/// <summary>
		/// 所持品一覧 (m_itemList) を同期したバッグのリストから作り直す。上限とドレスアップキットの数も合わせる。
		/// 前の一覧より増えたアイテムは手に入れたものとして表示する
		/// </summary>
		public void setItemList(SyncItemDataList list)
		{
			// The whole bag array is rebuilt from list; before keeps the old array so counts can
			// be compared.
			ItemDataSet[] items = new ItemDataSet[list.getItemListNum()];
			ItemDataSet[] before = m_itemList;
			// Kit counts are recomputed from zero on every call rather than adjusted.
			m_itemDressUpCompKitCount = 0;
			m_itemDressUpSepKitCount = 0;
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = list.getItemDataSet(i);
				// Quantity is stack count times item number, e.g. stack 2 and number 5 count as
				// 10.
				int num = items[i].getStackCnt() * items[i].getItemNum();
				if ((items[i].nUseFlagBit & ITEM_USE_FLAG_BIT_DU_COMP_KIT) != 0) m_itemDressUpCompKitCount += num;
				if ((items[i].nUseFlagBit & ITEM_USE_FLAG_BIT_DU_SEP_KIT) != 0) m_itemDressUpSepKitCount += num;
				// Old entries are matched by item ID; on the very first load before is null, so
				// nothing is reported as newly obtained.
				ItemDataSet had = (before == null) ? null : System.Array.Find(before, x => x != null && x.getItemId() == items[i].getItemId());
				// Example: 3 held before and 10 now gives got = 7; an item not held before reports
				// its whole count, and decreases report nothing.
				int got = num - ((had == null) ? 0 : had.getStackCnt() * had.getItemNum());
				if (before != null && got > 0)
				{
					String msg = Utilwl3d.replaceString(Util.getGameMessage(10606), "<ITEM>", items[i].getNameWithDU());
					// Fills <ITEM> and <NUM> in the message, and clamps nRank into 0..4 for the
					// display.
					m_itemDropGetManager.Add(Utilwl3d.replaceString(msg, "<NUM>", "" + got).ToString(), System.Math.Min(System.Math.Max(items[i].nRank, 0), 4), false, 0);
				}
			}
			// Replacing the array after the loop keeps before valid while comparing.
			m_itemList = items;
			m_itemSlotMax = list.getItemListMaxNum();
			// 右手に装備している武器の種別 (外したときは武器ではない)
			ItemDataSet weapon = System.Array.Find(items, x => x != null && x.nEquipPoint == ITEM_EQUIP_SLOT_RIGHTHAND);
			// While the type is still NONE and no right-hand item exists it stays NONE; once seen,
			// a missing right-hand item sets WEAPON_TYPE_NOT_WEAPON.
			if (weapon != null || m_lastEquipWeaponType != WEAPON_TYPE_NONE)
			{
				m_lastEquipWeaponType = (weapon != null) ? weapon.nWeaponType : WEAPON_TYPE_NOT_WEAPON;
			}
			// 自キャラのモデルも今の装備を着る
			mainMode.ModeGameMain main = (mainMode.ModeGameMain)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN);
			// The model only gets the new equipment while the game is in MAIN mode and the main
			// mode instance exists.
			if (main != null && getGameMode() == GAMEMODE.MAIN)
			{
				main.renewMyModelEquip(null);
			}
		}
		public void setDeliveryItem(bool flag)	{ m_isDeliveryItem = flag; }

		/// <summary>バッグの使用スロット数 (リクエスト送信時の値があればそれ)</summary>
		public int getItemUsedSlotNum()
		{
			// A non-negative m_itemUsedSlotNum takes priority over counting non-null entries in
			// m_itemList.
			if (m_itemUsedSlotNum >= 0)
			{
				return m_itemUsedSlotNum;
			}
			int num = 0;
			if (m_itemList != null)
			{
				for (int i = 0; i < m_itemList.Length; i++)
				{
					if (m_itemList[i] != null)
					{
						num++;
					}
				}
			}
			return num;
		}

		public ItemDataSet findItemDataSet(long itemId)
		{
			int idx = indexOfItemDataSet(itemId);
			return idx >= 0 ? m_itemList[idx] : null;
		}

		public int indexOfItemDataSet(long itemId)
		{
			if (m_itemList != null)
			{
				for (int i = 0; i < m_itemList.Length; i++)
				{
					if (m_itemList[i] != null && m_itemList[i].getItemId() == itemId)
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>バッグとドレスアップリンクの預かり所から探す</summary>
		public ItemDataSet findLinkItemDataSet(long itemId)
		{
			// The merged list is rebuilt on each call and bag items come first, so a bag item wins
			// over a storage item with the same ID.
			ItemDataSet[] list = mergeDressUpLinkItemDataSet(m_itemList);
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] != null && list[i].getItemId() == itemId)
				{
					return list[i];
				}
			}
			return null;
		}

		/// <summary>バッグのアイテムにドレスアップリンクの預かり所のアイテムを足した一覧</summary>
		public ItemDataSet[] mergeDressUpLinkItemDataSet(ItemDataSet[] itemList)
		{
			// Null entries from itemList are kept as they are, while null entries of the link
			// storage list are skipped.
			List<ItemDataSet> result = new List<ItemDataSet>();
			if (itemList != null)
			{
				result.AddRange(itemList);
			}
			SyncItemDataList linkList = (m_syncItemManager != null) ? m_syncItemManager.getSyncItemDataList(SyncItemManager.ItemListType.ITEM_LIST_STORAGEBOXDRESSUPLINK) : null;
			if (linkList != null)
			{
				for (int i = 0; i < linkList.getItemListNum(); i++)
				{
					ItemDataSet ids = linkList.getItemDataSet(i);
					if (ids != null)
					{
						result.Add(ids);
					}
				}
			}
			return result.ToArray();
		}

		/// <summary>装備スロットの番号 (ITEM_EQUIP_SLOT_*)。装備品でなければ 0</summary>
		private static int getEquipSlot(ItemDataSet ids)
		{
			// Gives the slot the item would go to from its source equip bits, whether or not it is
			// worn; null or non-equipment gives ITEM_EQUIP_SLOT_NONE.
			if (ids == null || !ids.isCategoryEquip())
			{
				return ITEM_EQUIP_SLOT_NONE;
			}
			return ids.convEquipPoint(ids.getSrcEquipPointBit());
		}

		/// <summary>装備中として表示する部位 (ドレスアップ装備は 100+部位)。装備していなければ 0</summary>
		private static int getEquipedSlot(ItemDataSet ids)
		{
			// Reads where the item is worn now; dress-up positions above ITEM_EQUIP_SLOT_DR_OFFSET
			// are shifted down to the plain slot, e.g. offset + 3 becomes 3.
			int point = ids.getEquipPoint();
			if (point > ITEM_EQUIP_SLOT_DR_OFFSET)
			{
				point -= ITEM_EQUIP_SLOT_DR_OFFSET;
			}
			// Anything outside START..MAX-1, including not worn, gives NONE.
			return (point >= ITEM_EQUIP_SLOT_START && point < ITEM_EQUIP_SLOT_MAX) ? point : ITEM_EQUIP_SLOT_NONE;
		}

		/// <summary>tempEquip を装備したとしたときの装備一覧 (同じ部位の装備を置き換える)</summary>
		public ItemDataSet[] makeDispEquipInfoItemList(ItemDataSet[] itemList, ItemDataSet tempEquip, bool dressUp)
		{
			// Indexed by slot number, so it holds at most one item per slot.
			ItemDataSet[] slots = new ItemDataSet[ITEM_EQUIP_SLOT_MAX];
			ItemDataSet[] list = mergeDressUpLinkItemDataSet(itemList);
			for (int i = 0; i < list.Length; i++)
			{
				ItemDataSet ids = list[i];
				if (ids == null || !ids.isCategoryEquip())
				{
					continue;
				}
				int slot = getEquipedSlot(ids);
				if (slot == ITEM_EQUIP_SLOT_NONE)
				{
					continue;
				}
				// ドレスアップの見た目は本体の上に重ねる
				if (slots[slot] == null || ids.isDressUpFlagComp())
				{
					// The first worn item in a slot stays unless a later one is a complete
					// dress-up item, which then replaces it.
					slots[slot] = ids;
				}
			}
			// A null tempEquip yields NONE through getEquipSlot, so no preview item is placed.
			int tempSlot = getEquipSlot(tempEquip);
			// The preview replaces the slot unless a complete dress-up item is shown there,
			// dressUp is false and the preview is not a complete dress-up item; this keeps a
			// normal preview from hiding the dress-up look.
			if (tempSlot != ITEM_EQUIP_SLOT_NONE && (dressUp || slots[tempSlot] == null || !slots[tempSlot].isDressUpFlagComp() || tempEquip.isDressUpFlagComp()))
			{
				slots[tempSlot] = tempEquip;
			}
			List<ItemDataSet> result = new List<ItemDataSet>();
			// Output follows slot order and skips empty slots.
			for (int i = ITEM_EQUIP_SLOT_START; i < ITEM_EQUIP_SLOT_MAX; i++)
			{
				if (slots[i] != null)
				{
					result.Add(slots[i]);
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// 装備の見た目の表を作る。allItemsEquiped: itemList がそのまま装備品 (他人の装備、makeDispEquipInfoItemList の結果)。
		/// dispList: 表示用の一覧。dressUp: ドレスアップの見た目で本体を置き換える。戻り値は右手の武器のモデルID (無ければ -1)
		/// </summary>
		public int makeEquipInfo(EKOPlayerCharacter.EquipItemInfo[] table, ItemDataSet[] itemList, PlayerDataSet pds, bool allItemsEquiped, bool dispList, bool dressUp)
		{
			// The table is cleared before anything else, so the caller never keeps stale entries
			// when itemList is null.
			if (table == null)
			{
				return -1;
			}
			for (int i = 0; i < table.Length; i++)
			{
				table[i] = null;
			}
			if (itemList == null)
			{
				return -1;
			}
			ItemDataSet[] slots = new ItemDataSet[ITEM_EQUIP_SLOT_MAX];
			for (int i = 0; i < itemList.Length; i++)
			{
				ItemDataSet ids = itemList[i];
				if (ids == null)
				{
					continue;
				}
				// With allItemsEquiped or dispList the source slot is used because every item is
				// meant to be shown; otherwise only items worn now count.
				int slot = (allItemsEquiped || dispList) ? getEquipSlot(ids) : getEquipedSlot(ids);
				if (allItemsEquiped && slot == ITEM_EQUIP_SLOT_NONE)
				{
					// For equipment lacking source slot bits, e.g. party members read in
					// setMemberList, the attach ID offset by ITEM_EQUIP_SLOT_START becomes the
					// slot.
					slot = ids.getAttachId() + ITEM_EQUIP_SLOT_START;
				}
				if (slot < ITEM_EQUIP_SLOT_START || slot >= ITEM_EQUIP_SLOT_MAX)
				{
					continue;
				}
				// Without dressUp the first item in a slot wins; with it a complete dress-up item
				// replaces the base item.
				if (slots[slot] == null || (dressUp && ids.isDressUpFlagComp()))
				{
					slots[slot] = ids;
				}
			}
			int weaponModelId = -1;
			int n = 0;
			// Stops early when the table is full, so slots past its length are dropped.
			for (int slot = ITEM_EQUIP_SLOT_START; slot < ITEM_EQUIP_SLOT_MAX && n < table.Length; slot++)
			{
				ItemDataSet ids = slots[slot];
				if (ids == null)
				{
					continue;
				}
				EKOPlayerCharacter.EquipItemInfo info = EKOPlayerCharacter.createEquipItemInfo();
				info.m_attachId = ids.getAttachId();
				info.m_modelId = ids.getEquipDispModelId();
				info.m_texId = ids.getEquipDispTextureId();
				info.m_weaponType = ids.getWeaponType();
				info.m_equipType = ids.getEquipType();
				info.m_label = ids.getNameWithDU();
				table[n++] = info;
				if (slot == ITEM_EQUIP_SLOT_RIGHTHAND)
				{
					// Only the right-hand slot decides the returned weapon model ID; -1 remains
					// when that slot is empty.
					weaponModelId = info.m_modelId;
				}
			}
			return weaponModelId;
		}

		/// <summary>部位 slot の装備品で、確認済みより後に手に入れたもの</summary>
		public List<ItemDataSet> GetNewArmsList(int slot, bool dressUp)
		{
			List<ItemDataSet> result = new List<ItemDataSet>();
			long seen;
			// A key never stored reads as 0, so every item with a positive timestamp counts as new
			// until UpdateArmsTimeStamp runs.
			m_armsTimeStamp.TryGetValue(armsKey(slot, dressUp), out seen);
			ItemDataSet[] list = mergeDressUpLinkItemDataSet(m_itemList);
			for (int i = 0; i < list.Length; i++)
			{
				ItemDataSet ids = list[i];
				// Strictly newer than the stored time, so an item equal to the newest seen one is
				// not new.
				if (getEquipSlot(ids) == slot && ids.isDressUpFlag() == dressUp && ids.nTimestamp > seen)
				{
					result.Add(ids);
				}
			}
			return result;
		}

		public bool IsNewArms(ItemDataSet itemData, bool dressUp)
		{
			// Builds the whole new list for the item's own slot and checks that this item is in
			// it.
			return itemData != null && GetNewArmsList(getEquipSlot(itemData), dressUp).Contains(itemData);
		}

		/// <summary>部位 slot (-1 で全部位) の装備品を確認済みにする</summary>
		public void UpdateArmsTimeStamp(int slot, bool dressUp)
		{
			// slot -1 walks every slot from START to MAX-1; any other value touches only that
			// slot.
			for (int s = ITEM_EQUIP_SLOT_START; s < ITEM_EQUIP_SLOT_MAX; s++)
			{
				if (slot != -1 && slot != s)
				{
					continue;
				}
				long latest;
				// Starts from the stored time and only raises it, so the mark never moves back
				// even if newer items are gone.
				m_armsTimeStamp.TryGetValue(armsKey(s, dressUp), out latest);
				ItemDataSet[] list = mergeDressUpLinkItemDataSet(m_itemList);
				for (int i = 0; i < list.Length; i++)
				{
					if (getEquipSlot(list[i]) == s && list[i].isDressUpFlag() == dressUp && list[i].nTimestamp > latest)
					{
						latest = list[i].nTimestamp;
					}
				}
				// Storing the newest timestamp makes GetNewArmsList return nothing for this slot
				// until a later item appears.
				m_armsTimeStamp[armsKey(s, dressUp)] = latest;
			}
		}

		public void SetUpdateArmsTimeStampFlag(int slot, bool dressUp)
		{
			UpdateArmsTimeStamp(slot, dressUp);
		}

		private static int armsKey(int slot, bool dressUp)
		{
			// Two keys per slot: slot 3 gives 6 for normal and 7 for dress-up.
			return slot * 2 + (dressUp ? 1 : 0);
		}

		// アイテム画面のカテゴリ番号: 0x100+部位 装備品、0x1FF ドレスアップ品、0x200 使用アイテム、0x2FF ポイントアイテム
		private const int ITEM_MENU_CATEGORY_EQUIP		= 0x100;
		private const int ITEM_MENU_CATEGORY_DRESS_UP	= 0x1FF;
		private const int ITEM_MENU_CATEGORY_POINT		= 0x2FF;

		/// <summary>
		/// 0x103 is equipment; 0x1FF shares the 0x100 high byte but is excluded as the dress-up
		/// category; 0x200 fails the mask.
		/// </summary>
		public bool IS_EQUIP_ITEM_CATEGORY(int category)	{ return (category & 0xff00) == ITEM_MENU_CATEGORY_EQUIP && category != ITEM_MENU_CATEGORY_DRESS_UP; }
		public bool IS_DRESS_UP_CATEGORY(int category)		{ return category == ITEM_MENU_CATEGORY_DRESS_UP; }
		public bool IS_POINT_ITEM_CATEGORY(int category)	{ return category == ITEM_MENU_CATEGORY_POINT; }

		/// <summary>ドレスアップのコンプレックスキットの数 (バッグ + 預かり所)</summary>
		public int getItemDressUpCompKitCountTotal()
		{
			// The storage count is added only when the delivery flag for that kit type is set.
			return m_itemDressUpCompKitCount + ((m_deliveryItemDUKitFlags & DELIVERY_DUKIT_FLAG_COMP) != 0 ? m_myStatus.m_numDeliDrCompKit : 0);
		}

		/// <summary>ドレスアップのセパレートキットの数 (バッグ + 預かり所)</summary>
		public int getItemDressUpSepKitCountTotal()
		{
			return m_itemDressUpSepKitCount + ((m_deliveryItemDUKitFlags & DELIVERY_DUKIT_FLAG_SEP) != 0 ? m_myStatus.m_numDeliDrSepKit : 0);
		}

		/// <summary>アイテムを使えるか (使用制限: レベル、職業、性別、リキャスト)</summary>
		public bool checkUseItemLimit(ItemDataSet itemDataSet, bool showMessage = true)
		{
			// Missing item or status is treated as not usable, without a message.
			if (itemDataSet == null || m_myStatus == null)
			{
				return false;
			}
			bool ok = true;
			// Checks run in order level, class, sex, recast, and the first failure stops the rest.
			if (itemDataSet.nUseLimitLevel > m_myStatus.GetLevel())
			{
				ok = false;
			}
			else if (itemDataSet.nUseLimitClassBit != 0 && (itemDataSet.nUseLimitClassBit & getClassBit(m_myStatus.GetClassID())) == 0)
			{
				// Zero class or sex bits mean no restriction.
				ok = false;
			}
			else if (itemDataSet.nUseLimitSexBit != 0 && (itemDataSet.nUseLimitSexBit & m_myStatus.GetSexBit()) == 0)
			{
				ok = false;
			}
			else
			{
				// An item whose buff line is in recast (down time above 0) is refused.
				SkillStatusSet sss = getSkillStatusSet(itemDataSet);
				if (sss != null && sss.getDownTime() > 0)
				{
					ok = false;
				}
			}
			// The same red message is shown for every failing reason, and only when showMessage is
			// true.
			if (!ok && showMessage)
			{
				addSystemMessageToMessageWindow(Util.getGameMessage(1527), 255, 0, 0);
			}
			return ok;
		}

		/// <summary>アカウントバフのアイテムを使えるか (CUAI_RESULT_*)</summary>
		public int checkUseAccountItem(ItemDataSet itemDataSet)
		{
			// Items without a buff line, or a missing status, always pass.
			if (itemDataSet == null || itemDataSet.nUseBuffLine == 0 || m_myStatus == null)
			{
				return CUAI_RESULT_OK;
			}
			int[] buffLines = m_myStatus.m_accountBuffLineList;
			int num = (buffLines == null) ? 0 : buffLines.Length;
			// A list already longer than the limit fails before any matching.
			if (num > PARAM_ACCOUNT_BUFF_LIMIT_SIZE_NEW)
			{
				return CUAI_RESULT_ERROR_SIZE;
			}
			// Using an item whose buff line is already active is always OK, even at the limit.
			for (int i = 0; i < num; i++)
			{
				if (buffLines[i] == itemDataSet.nUseBuffLine)
				{
					return CUAI_RESULT_OK;
				}
			}
			// A negative buff line not already in the list is rejected.
			if (itemDataSet.nUseBuffLine < 0)
			{
				return CUAI_RESULT_ERROR_BUFF_LINE;
			}
			// With the list full and no match there is no room: at limit L holding L other lines
			// gives COVER_MAX.
			if (num >= PARAM_ACCOUNT_BUFF_LIMIT_SIZE_NEW)
			{
				return CUAI_RESULT_ERROR_COVER_MAX;
			}
			return CUAI_RESULT_OK;
		}

		/// <summary>交換所に出せるか</summary>
		public bool isExchangeEnableItem(ItemDataSet itemDataSet)
		{
			// Needs trading enabled, no ITEM_FLAG_NOTRADE bit and a lock state of 0.
			return m_enableTrade && itemDataSet != null && (itemDataSet.nFlag & ITEM_FLAG_NOTRADE) == 0 && itemDataSet.nLockState == 0;
		}

		/// <summary>修理の対象になるアイテムか (耐久値のある装備品)</summary>
		public bool isRepairbleItem(ItemDataSet itemDataSet)
		{
			return itemDataSet != null && itemDataSet.isCategoryEquip() && itemDataSet.getDurabilityMax() > 0;
		}

		/// <summary>いま修理できるか (耐久が減っている)</summary>
		public bool isRepairEnableItem(ItemDataSet itemDataSet)
		{
			// Nothing is repairable while the GM unbreakable flag is set.
			if (!isRepairbleItem(itemDataSet) || isUnbreakableEquipItem())
			{
				return false;
			}
			// A complete dress-up item uses its second durability pair instead of the first.
			if (itemDataSet.isDressUpFlagComp())
			{
				return itemDataSet.getDurability2() < itemDataSet.getDurabilityMax2();
			}
			return itemDataSet.getDurability() < itemDataSet.getDurabilityMax();
		}

		/// <summary>キャラクターのアイテムショートカット (番号 -> アイテムID) を記録する</summary>
		public void setItemShortcutDataEx(int characterId, int no, long itemId)
		{
			// Overwrites any earlier item under the same characterId * 100 + no key.
			m_itemShortcutData[characterId * 100 + no] = itemId;
		}

		// ------------------------------------------------
		// スキル

		public int getSkillListViewNum()
		{
			return m_skillListView == null ? 0 : m_skillListView.Length;
		}

		/// <summary>
		/// 今の職業のスキル一覧 (SV_SKILLLIST_NOTIFY3) を読む: int16 個数、個数分 {int32 ID, string 名前, string 説明,
		/// int32 アイコン番号, int8 種類, int8 効果の種類, int8 対象, int8 副対象, int32 射程, int32 消費MP, int32 消費属性チャージ,
		/// int32 系統, int8 恩恵の種類, int8 スキル画面に出すか}
		/// </summary>
		public void setSkillList(BinaryAdapter ba)
		{
			// The count is int16 while each per-skill field follows the order listed above.
			int num = ba.readInt16();
			List<SkillDataSet> all = new List<SkillDataSet>();
			List<SkillDataSet> view = new List<SkillDataSet>();
			for (int i = 0; i < num; i++)
			{
				SkillDataSet sds = new SkillDataSet();
				sds.m_id = ba.readInt32();
				sds.m_name = ba.readString();
				sds.m_skillInfo = ba.readString();
				sds.m_iconId = ba.readInt32();
				sds.m_skillType = ba.readInt8();
				sds.m_skillEffectType = ba.readInt8();
				sds.m_targetType = ba.readInt8();
				sds.m_subTargetType = ba.readInt8();
				sds.m_targetRange = ba.readInt32();
				sds.m_needMana = ba.readInt32();
				sds.m_needEp = ba.readInt32();
				sds.m_buffLine = ba.readInt32();
				sds.m_inheritType = (SkillDataSet.InheritType)ba.readInt8();
				all.Add(sds);
				// The trailing byte is read after the skill is added to the full list; non-zero
				// also puts it in the view list, so the byte must stay last in each record.
				if (ba.readInt8() != 0)
				{
					view.Add(sds);
				}
			}
			// Both arrays are replaced together, so the view list is always a subset of the full
			// list.
			m_skillListAll = all.ToArray();
			m_skillListView = view.ToArray();
		}

		public SkillDataSet[] getSkillViewList()
		{
			return m_skillListView;
		}

		public SkillDataSet getSkillDataSetFromAll(int skillId)
		{
			if (m_skillListAll != null)
			{
				for (int i = 0; i < m_skillListAll.Length; i++)
				{
					if (m_skillListAll[i] != null && m_skillListAll[i].getId() == skillId)
					{
						return m_skillListAll[i];
					}
				}
			}
			return null;
		}

		/// <summary>バフ系統 buffLine のリキャスト状態</summary>
		public SkillStatusSet getSkillStatusSet(int buffLine)
		{
			// Linear search for the first status entry with this buff line; null when none
			// matches.
			if (m_skillStatus != null)
			{
				for (int i = 0; i < m_skillStatus.Length; i++)
				{
					if (m_skillStatus[i] != null && m_skillStatus[i].m_buffLine == buffLine)
					{
						return m_skillStatus[i];
					}
				}
			}
			return null;
		}

		/// <summary>アイテムの使用リキャスト状態 (アイテムのバフ系統で探す)</summary>
		public SkillStatusSet getSkillStatusSet(ItemDataSet itemDataSet)
		{
			if (itemDataSet == null || itemDataSet.nUseBuffLine == 0)
			{
				return null;
			}
			return getSkillStatusSet(itemDataSet.nUseBuffLine);
		}

		/// <summary>スキルのリキャストが終わっているか</summary>
		public bool checkSkillDowntime(int skillId)
		{
			// Unknown skills and skills without a buff line are treated as ready.
			SkillDataSet sds = getSkillDataSetFromAll(skillId);
			if (sds == null || sds.getBuffLine() == 0)
			{
				return true;
			}
			SkillStatusSet sss = getSkillStatusSet(sds.getBuffLine());
			return sss == null || sss.getDownTime() <= 0;
		}

		/// <summary>スキルに要る属性チャージがあるか</summary>
		public bool checkElementalCharge(int skillId)
		{
			SkillDataSet sds = getSkillDataSetFromAll(skillId);
			if (sds == null || !sds.isElementalCharge())
			{
				return true;
			}
			// Skills that do not use elemental charge always pass; others need the current charge
			// to reach m_needEp.
			return m_elementalCharge >= sds.m_needEp;
		}

		/// <summary>スキルを発動できるか (checkMana/checkDowntime/checkCharge で調べる項目を選ぶ)</summary>
		public SkillEnableResult isSkillEnable(int skillId, bool checkMana, bool checkDowntime, bool checkCharge)
		{
			// Checks run in order unknown, casting, MP, charge, down time, and the first failure
			// is returned. Casting is tested whatever the flags say.
			SkillDataSet sds = getSkillDataSetFromAll(skillId);
			if (sds == null)
			{
				return SkillEnableResult.NULL;
			}
			if (m_nowCasting)
			{
				return SkillEnableResult.CASTING;
			}
			if (checkMana && getMyMana() < sds.m_needMana)
			{
				return SkillEnableResult.MP;
			}
			if (checkCharge && !checkElementalCharge(skillId))
			{
				return SkillEnableResult.CHARGE;
			}
			if (checkDowntime && !checkSkillDowntime(skillId))
			{
				return SkillEnableResult.DOWNTIME;
			}
			return SkillEnableResult.OK;
		}

		// スキル対象タイプ -> 対象にするオブジェクトグループ
		public static int makeObjectGroupViewIdFromSkillTargetType(int targetType)
		{
			// All three player target types map to the PC group; types not listed give 0.
			switch (targetType)
			{
			case SKILLTGT_TYPE_PC:
			case SKILLTGT_TYPE_DEAD_PC:
			case SKILLTGT_TYPE_OTHER_PC:
				return OBJECT_GROUP_PC;
			case SKILLTGT_TYPE_MONSTER:
				return OBJECT_GROUP_MONSTER;
			case SKILLTGT_TYPE_SELF:
				return OBJECT_GROUP_MYSELF;
			}
			return 0;
		}

		// スキル対象タイプ -> 生死の条件 (1:生きている 2:死んでいる 0:問わない)
		public static int makeCheckAliveFromSkillTargetType(int targetType)
		{
			// Dead players are the only target type needing a dead target; unknown types give 0,
			// meaning no condition.
			switch (targetType)
			{
			case SKILLTGT_TYPE_PC:
			case SKILLTGT_TYPE_MONSTER:
			case SKILLTGT_TYPE_SELF:
			case SKILLTGT_TYPE_OTHER_PC:
				return 1;
			case SKILLTGT_TYPE_DEAD_PC:
				return 2;
			}
			return 0;
		}

		// ------------------------------------------------
		// モデル

		/// <summary>人型モデルを作る (装備があれば付ける)</summary>
		public void createHumanModel(EKOPlayerCharacter model, int modelId, EKOPlayerCharacter.EquipItemInfo[] equip, bool hiReso, String label, float scale, float heightScale)
		{
			// The base model is loaded before equipment is attached; null equipment entries are
			// skipped.
			model.loadModel(modelId, label, scale, heightScale);
			if (equip != null)
			{
				for (int i = 0; i < equip.Length; i++)
				{
					if (equip[i] != null)
					{
						model.setAttachItem(equip[i].m_attachId, equip[i].m_modelId, equip[i].m_texId, equip[i].m_weaponType, equip[i].m_equipType, equip[i].m_label);
					}
				}
			}
		}

		/// <summary>自キャラの見た目 (性別、顔、髪、職業、装備) でモデルを作る (equip: 試着の見た目。null なら今の装備)</summary>
		public EKOPlayerCharacter createMyCharacter2(EKOPlayerCharacter.EquipItemInfo[] equip = null)
		{
			EKOPlayerCharacter chara = new EKOPlayerCharacter();
			// Asynchronous loading with no wait, so the model may still be loading when it is
			// returned.
			chara.setAsync(true);
			chara.setAsyncNoWait(true);
			if (equip == null)
			{
				equip = EKOPlayerCharacter.createEquipItemInfoTable();
				// Without a given table, the worn items from bag and link storage are used with
				// dressUp true, so dress-up looks replace base equipment.
				makeEquipInfo(equip, mergeDressUpLinkItemDataSet(m_itemList), m_myStatus, false, false, true);
			}
			makeCharaModel(chara, m_myStatus.GetSexIndex(), m_myStatus.GetFace(), m_myStatus.GetHairType(), m_myStatus.GetHairColor(),
				m_myStatus.GetClassID(), equip, isUseHiResoMode(), "MyCharacter");
			return chara;
		}

		/// <summary>見た目 (性別、顔、髪、職業、装備) からモデルを作り直す (自キャラ、キャラクター作成と選択の表示)</summary>
		public void makeCharaModel(EKOPlayerCharacter model, int sex, int face, int hairType, int hairColor, int classId,
			EKOPlayerCharacter.EquipItemInfo[] equip, bool hiReso, string label)
		{
			// create resets the model before the base body, face, hair and texture are applied in
			// that order.
			model.create();
			createHumanModel(model, (sex == SEX_TYPE_MALE) ? 50000 : 50001, equip, hiReso, new String(label), 1.0f, 1.0f);
			model.setFace(face);
			model.setHair(hairType, hairColor);
			// The class texture number is used for both texture arguments.
			int texId = getClassTextureNo(classId);
			model.setBaseTexture(texId, texId);
		}

		// ------------------------------------------------
		// 画面とHUD (windows)

		public CMainUI				m_MainUI;				// ゲーム画面のHUD
		public CPlayerStatusWindow	m_PlayerStatusWindow;	// ステータス画面
		public CItemShortCutWindow	m_itemShortCutWindow;	// アイテムショートカット
		public CPartyRecruitWindow	m_partyRecruitWindow;	// パーティ募集一覧
		public CThumbnailImage		m_thumbnailImage;		// アイテムのサムネイル画像
		public CPassiveWindow		m_passiveWindow;		// 恩恵(パッシブスキル)画面
		public CSuccessionSkillWindow	m_successionSkillWindow;	// 恩恵スキル (引き継ぎスキル) 画面
		public CFinderWindow		m_finderWindow;			// ファインダー(コンテンツマッチング)画面
		public CScreenShotControl	m_ScreenShotControl;	// 写真撮影モード
		public CMergeFriendList		m_mergeFriendList;		// フレンド一覧 (ゲーム内 + SNS)
		public CAutoEquipDialog		m_autoEquipDialog;		// 自動装備の確認
		public CAreaWarpInfo		m_AreaWarpInfo;			// エリアワープの案内
		public CSkillTreeWindow		m_skillTreeWindow;		// スキルツリー画面
		public CSkillListWindow		m_skillListWindow;		// スキル一覧と転職の画面
		public StatAllocationExclusiveLayer	m_statAllocationWindow;	// ステータス振り分け画面
		public CDefensiveWarWindow	m_defensiveWarWindow;	// 防衛戦の画面
		public CDegreeWindow		m_degreeWindow;			// 称号の画面
		public IExclusiveLayer		m_presentWindow;		// 贈り物画面 (CItemListWindow)

		/// <summary>ステータス画面を開く (characterId: 0 なら自分、それ以外はそのキャラクター)</summary>
		public bool openPlayerStatusWindow(int characterId)
		{
			// The window's own type becomes the control mode, and characterId is the openLayer
			// parameter.
			return changeExclusiveLayer(m_PlayerStatusWindow, m_PlayerStatusWindow.getType(), true, characterId);
		}

		/// <summary>追跡中のクエストへの道 (SV_TRACKING_QUEST_NAVI_PATH_NOTIFY の本体) を受け取る</summary>
		public void recvTrackingQuestNaviPath(byte[] data, int length)
		{
			// The path object is created on the first notification and reused for later ones.
			if (m_naviPathData == null)
			{
				m_naviPathData = new NaviPathData();
			}
			m_naviPathData.recvTrackingQuestNaviPath(data, length);
		}

		/// <summary>pos から道に沿って次に向かう位置 (道が無ければ null)</summary>
		public Vector3D getTrackingPos(Vector3D pos)
		{
			// Returns null until a path has been received.
			return m_naviPathData == null ? null : m_naviPathData.getTrackingPos(pos);
		}

		public COptionWindow2		m_optionWindow;			// ゲーム中のオプション画面

		/// <summary>ゲーム中のオプション画面を開く (メニューに戻るボタン付き)</summary>
		public bool openOptionWindow()
		{
			// Created and registered as an observer of the game options only once; each open still
			// runs cleanup and initMenu(true) so the menu starts fresh.
			if (m_optionWindow == null)
			{
				m_optionWindow = new COptionWindow2();
				((GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET)).addObserver(m_optionWindow);
			}
			m_optionWindow.cleanup();
			m_optionWindow.initMenu(true);
			// Parameter 1 is passed to openLayer, and the current window is closed.
			return changeExclusiveLayer(m_optionWindow, m_optionWindow.getType(), true, 1);
		}

		public CCreateConnectAccountWindow	m_createConnectAccountWindow;	// 連携アカウントの作成

		/// <summary>連携アカウントの作成画面を開く (起動時、キャラクター選択: 作るか聞く。自動作成: すぐ作る)</summary>
		public bool openCreateConnectAccountWindow(CCreateConnectAccountWindow.MODE mode)
		{
			// Created and initialized once; the mode enum is cast to int and given as the
			// openLayer parameter.
			if (m_createConnectAccountWindow == null)
			{
				m_createConnectAccountWindow = new CCreateConnectAccountWindow();
				m_createConnectAccountWindow.initialize();
			}
			return changeExclusiveLayer(m_createConnectAccountWindow, m_createConnectAccountWindow.getType(), true, (int)mode);
		}
	}
}

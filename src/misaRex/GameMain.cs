/*
 * Builds the game's shared services at startup, registers them in an InstanceManager by
 * INSTANCEID, and then runs one frame per proceed() call. initialize() must run before proceed(),
 * because proceed() uses the GameDataSet, the TJL connection and the RecvMessage created there.
 * Each frame does these steps in order: apply any game mode requested through GameDataSet, pump
 * the connection and received messages, feed Unity key events into MultiKeyInput, and tick the
 * managers by Time.deltaTime. It then runs the current mode and the topmost exclusive layer, and
 * draws the mode first so the layer is drawn over it. GameDataSet is the shared state that modes
 * and windows use to request the next mode and to expose the current layer.
 */
using UnityEngine;
using mainMode;
using TJL;
using util;
using drawLib;

namespace misaRex
{
	/// <summary>
	/// ゲーム本体。起動時にサービスを作って InstanceManager に登録し、毎フレーム
	/// 通信の受信 → ゲームモードの切り替え → キー入力 → モードと排他ウィンドウの処理と描画 を行う。
	/// モードの流れ: CONNECT_ACCOUNT → NEWS → CHARASEL2 → ZONEINITIALIZE → ZONELOGIN → MAIN。APP_EXIT で終わる。
	/// </summary>
	public class GameMain
	{
		// 通信バッファの大きさ
		private const int RECV_BUFF_SIZE = 256 * 1024;
		/// <summary>
		/// 256 * 1024 = 262,144 for receive; the send and temporary response sizes are 65,536 each.
		/// They are passed to TJLTcp2.initialize in the order receive, send, temporary response.
		/// </summary>
		private const int SEND_BUFF_SIZE = 64 * 1024;
		private const int TMP_RESPONSE_SIZE = 64 * 1024;

		// Unityのキー → ゲームのキー (KeyMapper の番号)
		private static readonly KeyCode[] UNITY_KEYS = {
			KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow,
			KeyCode.Return, KeyCode.Backspace, KeyCode.Escape, KeyCode.Menu, KeyCode.Tab,
		};
		/// <summary>
		/// Parallel to UNITY_KEYS: index i of one maps to index i of the other, so Return (index 4)
		/// becomes 20 and Tab (index 8) becomes 39. keyInput loops over UNITY_KEYS.Length and
		/// indexes this array with it, so both arrays must keep the same length and order.
		/// </summary>
		private static readonly int[] GAME_KEYS = { 0, 1, 2, 3, 20, 21, 37, 35, 39 };

		/// <summary>
		/// Created lazily by getInstance() on first call, and the same object is returned after
		/// that.
		/// </summary>
		private static GameMain s_instance;

		private InstanceManager m_im = InstanceManager.getInstance();
		private GameDataSet m_iGDS;
		private ITJL m_tjl;
		private RecvMessage m_recvMessage;
		private InputTextManager m_inputTextManager;
		private ralleBex.ItemGachaManager m_itemGachaManager;
		/// <summary>
		/// Collects this frame's press and release events in keyInput() and is handed to the
		/// exclusive layer's keyEventProceed.
		/// </summary>
		private MultiKeyInput m_multiKeyInput = new MultiKeyInput();

		/// <summary>
		/// Starts as INIT, so the first changeMode() sees the mode requested by initialize() as
		/// different and builds it.
		/// </summary>
		private GameDataSet.GAMEMODE m_gameMode = GameDataSet.GAMEMODE.INIT;
		/// <summary>
		/// Stays null until the first changeMode(), and becomes null again when createMode has no
		/// case for the requested mode.
		/// </summary>
		private IMainMode m_mode;
		/// <summary>
		/// Kept as a single instance because initialize() registers it with m_recvMessage;
		/// createMode returns this object on every entry instead of building a new one.
		/// </summary>
		private ModeZoneInitialize m_zoneInitialize = new ModeZoneInitialize();
		private ModeZoneLogin m_zoneLogin = new ModeZoneLogin();	// 受信の受け手として登録するので1つだけ

		/// <summary>アプリのフッター</summary>
		public CAppFooter m_appFooter = new CAppFooter();

		/// <summary>ゲーム中の画面の配置</summary>
		public CBaseUILayout m_baseUILayout = new CBaseUILayout();

		public static GameMain getInstance()
		{
			if (s_instance == null)
			{
				// Only the constructor's field initialisers run here; services exist only after
				// initialize().
				s_instance = new GameMain();
			}
			return s_instance;
		}

		/// <summary>サービスを作って登録し、CONNECT_ACCOUNT から始める</summary>
		public void initialize()
		{
			m_iGDS = new GameDataSet();
			// GameOptionDataSet's constructor already reads PlayerPrefs and applies the screen
			// orientation at this point.
			m_im.setInstance(INSTANCEID.GAMEDATASET, m_iGDS);
			m_im.setInstance(INSTANCEID.GAMEOPTIONDATASET, new GameOptionDataSet());
			// 引き継ぎ (キャラ選択の引き継ぎボタン) の記録先
			m_iGDS.strMigrationURL = EKO_url.getAccess(EKO_url.ACCESS_INDEX.MIGRATION_SET);
			m_im.setInstance(INSTANCEID.GRAPHICS, new Graphics());

			TJLTcp2 tjl = new TJLTcp2();
			// The buffers are sized before run() starts the connection, and the instance is
			// registered only after both calls.
			tjl.initialize(RECV_BUFF_SIZE, SEND_BUFF_SIZE, TMP_RESPONSE_SIZE);
			tjl.run();
			m_tjl = tjl;
			m_im.setInstance(INSTANCEID.TJL, tjl);
			// Must exist before the windows and managers below call registerRecvMessage with it.
			m_recvMessage = new RecvMessage();
			m_im.setInstance(INSTANCEID.RECV_MESSAGE, m_recvMessage);
			m_im.setInstance(INSTANCEID.SENDMESSAGE, new SendMessage());
			m_im.setInstance(INSTANCEID.AUTO_CONNECT, new AutoConnect());

			m_im.setInstance(INSTANCEID.RESOURCE_MANAGER, new ResourceManager());
			m_im.setInstance(INSTANCEID.UI_RESOURCEMANAGER, new UI_ResourceManager());
			m_im.setInstance(INSTANCEID.DOWNLOADMODELINFO_MANAGER, new DownloadModelInfoManager2());
			m_im.setInstance(INSTANCEID.GETCONTENT_MANAGER, new GetContentManager());
			m_inputTextManager = new InputTextManager();
			m_im.setInstance(INSTANCEID.INPUT_TEXT_MANAGER, m_inputTextManager);
			m_im.setInstance(INSTANCEID.MUSIC_MANAGER, new mldUtil.MusicManager());
			m_im.setInstance(INSTANCEID.SE_MANAGER, new mldUtil.CSEManager());
			m_im.setInstance(INSTANCEID.VIBRATION_CTR, new CVibration());
			m_im.setInstance(INSTANCEID.ONESECMESSAGEKEEPER, new OneSecMessageKeeper());
			m_im.setInstance(INSTANCEID.GAMESTART_BACKGROUND_DRAW, new GameStartBackgroundDraw());
			// オプション画面はキャラ選択からも表示・描画の設定を渡す (ゲーム中はゲームのモードが作り直す)
			m_im.setInstance(INSTANCEID.GAMEMODE_GAMEMAIN_ATTACKKEEPANDEFFECT, new AttackKeepAndEffect());
			m_im.setInstance(INSTANCEID.DRAWOBJECT_MANAGER, new dradeVik.DrawObjectManager());

			CharacterListManager clm = new CharacterListManager();
			m_im.setInstance(INSTANCEID.CHARACTER_LIST_MANAGER, clm);
			// Registered first and initialised second, so the instance is already in
			// InstanceManager while its initialize() runs.
			clm.initialize();

			// GameDataSet が持つ窓と管理
			m_iGDS.m_syncItemManager = new SyncItemManager();
			m_iGDS.m_syncItemManager.registerRecvMessage(m_recvMessage);
			m_iGDS.m_partyRecruitManager = new ekoParty.PartyRecruitManager();
			// cleanup() runs before registration, so the manager starts empty when messages begin
			// arriving.
			m_iGDS.m_partyRecruitManager.cleanup();
			m_iGDS.m_partyRecruitManager.registerRecvMessage(m_recvMessage);
			m_iGDS.m_jobChangeWindow.registerRecvMessage(m_recvMessage);
			m_iGDS.m_skillTreeWindow.registerRecvMessage(m_recvMessage);
			m_iGDS.m_statAllocationWindow.registerRecvMessage(m_recvMessage);
			m_iGDS.m_userActionLog = new UserActionLog();
			m_iGDS.m_opening = new COpening();
			m_iGDS.m_opening.initialize();
			m_iGDS.m_ItemWindow = new CItemWindow();
			m_iGDS.m_ItemWindow.registerRecvMessage(m_recvMessage);
			m_iGDS.m_itemSimpleWindow = new CItemSimpleWindow();
			m_iGDS.m_reinforceWindow = new CReinforceWindow();
			m_iGDS.m_dressUpReinforceWindow = new CDressUpReinforceWindow();
			m_iGDS.m_adventureNoteWindow = new CAdventureNoteWindow();
			m_iGDS.m_achievementWindow = new CAchievementWindow();
			m_iGDS.m_achievementWindow.registerRecvMessage(m_recvMessage);
			m_iGDS.m_defensiveWarWindow.registerRecvMessage(m_recvMessage);
			// Same window class used twice; only the control mode constant and the name tell the
			// quest and book windows apart.
			m_iGDS.m_QuestWindow = new CQuestDetailWindow(GameDataSet.CTRLMODE_QUEST_WINDOW, "QuestWindow");
			m_iGDS.m_BookWindow = new CQuestDetailWindow(GameDataSet.CTRLMODE_BOOK_WINDOW, "BookWindow");
			m_iGDS.m_partyWindow = new CPartyMemberWindow2();
			m_iGDS.m_partyWindow.cleanup();
			m_iGDS.m_partyWindow.registerRecvMessage(m_recvMessage);
			m_iGDS.m_PartyManageInfo.registerRecvMessage(m_recvMessage);
			m_iGDS.m_mergeFriendList.registerRecvMessage(m_recvMessage);

			m_itemGachaManager = new ralleBex.ItemGachaManager();
			m_itemGachaManager.cleanup();
			m_itemGachaManager.registerRecvMessage(m_recvMessage);
			m_im.setInstance(INSTANCEID.ITEMGACHA_MANAGER, m_itemGachaManager);
			GameDataSet.m_domainUrl = EKO_url.getDomain();

			ModeCharaSel2 charaSel = new ModeCharaSel2();
			// Stored in InstanceManager so createMode hands back this same object each time
			// CHARASEL2 is entered.
			m_im.setInstance(INSTANCEID.GAMEMODE_CHARASEL2, charaSel);
			m_zoneInitialize.registerRecvMessage(m_recvMessage);

			// This only requests the mode; the switch happens in the first proceed() through
			// changeMode().
			m_iGDS.setGameMode(GameDataSet.GAMEMODE.CONNECT_ACCOUNT, "GameMain.initialize()");
		}

		/// <summary>1フレーム分の処理。APP_EXIT になったら false</summary>
		public bool proceed()
		{
			// Runs before the exit check, so an APP_EXIT requested during the previous frame is
			// seen here; the connection is then closed and nothing else runs.
			changeMode();
			if (m_gameMode == GameDataSet.GAMEMODE.APP_EXIT)
			{
				m_tjl.close();
				return false;
			}

			// The connection is pumped before RecvMessage, so registered receivers get this
			// frame's data before modes and windows run.
			m_tjl.proceed();
			m_recvMessage.proceed();

			// Keys are read before the mode and layer run, so both act on this frame's input.
			keyInput();
			m_inputTextManager.proceed();
			m_itemGachaManager.proceed(Time.deltaTime);
			miveVan.ResPoolUnity.getCommonPool().proceed(Time.deltaTime);
			miveVan.DownloadResourceInfoManager.getInstance().proceed(Time.deltaTime);

			m_mode.proceed();
			m_mode.keyEventProceed();
			// Read after m_mode.proceed(), so a layer the mode opened this frame gets input on the
			// same frame.
			IExclusiveLayer layer = m_iGDS.getCurrentExclusiveLayer();
			if (layer != null)
			{
				// false: the window is done (one that leaves its closing to its caller is closed here)
				if (!layer.keyEventProceed(m_multiKeyInput) && layer.isOpenLayer())
				{
					layer.closeLayer();
				}
				// The layer still gets its time tick on the frame it is closed.
				layer.proceed(Time.deltaTime);
			}

			m_mode.draw();
			// Read again because the mode or the layer's key handling may have closed or replaced
			// the layer since the first read.
			layer = m_iGDS.getCurrentExclusiveLayer();
			if (layer != null)
			{
				// The Graphics instance registered in initialize() is looked up on every draw.
				layer.draw((Graphics)m_im.getInstance(INSTANCEID.GRAPHICS));
			}
			return true;
		}

		// 要求されたゲームモードに切り替える
		private void changeMode()
		{
			GameDataSet.GAMEMODE next = m_iGDS.takeNextGameMode();
			// Requesting the mode that is already active does nothing, so the mode is not
			// restarted.
			if (next == m_gameMode)
			{
				return;
			}
			if (m_mode != null)
			{
				// The outgoing mode is told the next mode before exit(), so it can draw its exit
				// for that target.
				m_mode.exitDraw(next);
				m_mode.exit();
			}
			m_gameMode = next;
			// Returns null for modes with no case, such as APP_EXIT. For example, a request for
			// APP_EXIT exits the old mode, leaves m_mode null, and proceed() then closes the
			// connection and returns false before m_mode is used.
			m_mode = createMode(next);
			if (m_mode != null)
			{
				// cleanUp() then start() runs on every entry, including for reused instances, so
				// each entry starts from a reset state.
				m_mode.cleanUp();
				m_mode.start();
			}
		}

		private IMainMode createMode(GameDataSet.GAMEMODE mode)
		{
			switch (mode)
			{
			// A new instance is built on every entry to this mode and to NEWS.
			case GameDataSet.GAMEMODE.CONNECT_ACCOUNT:	return new ModeConnectAccount();
			case GameDataSet.GAMEMODE.NEWS:				return new ModeNews();
			case GameDataSet.GAMEMODE.CHARASEL2:		return (ModeCharaSel2)m_im.getInstance(INSTANCEID.GAMEMODE_CHARASEL2);
			case GameDataSet.GAMEMODE.ZONEINITIALIZE:	return m_zoneInitialize;
			case GameDataSet.GAMEMODE.ZONELOGIN:		return m_zoneLogin;
			case GameDataSet.GAMEMODE.MAIN:
				// Built on the first entry to MAIN and stored in InstanceManager, so later entries
				// reuse the same object.
				ModeGameMain main = (ModeGameMain)m_im.getInstance(INSTANCEID.GAMEMODE_GAMEMAIN);
				if (main == null)
				{
					main = new ModeGameMain();
					m_im.setInstance(INSTANCEID.GAMEMODE_GAMEMAIN, main);
				}
				return main;
			}
			return null;
		}

		// Unityのキーを KeyMapper に押した・離したとして渡す
		private void keyInput()
		{
			// One timestamp is shared by all key events of this frame.
			long now = wrap.JavaSystem.currentTimeMillisStatic();
			for (int i = 0; i < UNITY_KEYS.Length; i++)
			{
				if (Input.GetKeyDown(UNITY_KEYS[i]))
				{
					// The first argument is 0 for a key that went down this frame and 1 for a key
					// that came up.
					m_multiKeyInput.keyEvent(0, GAME_KEYS[i], now);
				}
				if (Input.GetKeyUp(UNITY_KEYS[i]))
				{
					m_multiKeyInput.keyEvent(1, GAME_KEYS[i], now);
				}
			}
			// Runs after all of this frame's events are queued.
			m_multiKeyInput.proceed();
		}

		/// <summary>アプリのフッターを出す・消す</summary>
		public void setAppFooter(bool show)
		{
			m_appFooter.setVisible(show);
		}

		/// <summary>アプリのフッターのアイコンを押せるか</summary>
		public void setAppFooterEnable(bool enable)
		{
			m_appFooter.setEnable(enable);
		}

		public int imeGetInfo()
		{
			// Passed straight to InputTextManager, as is imeGetInputText below.
			return m_inputTextManager.imeGetInfo();
		}

		public wrap.String imeGetInputText()
		{
			return m_inputTextManager.imeGetInputText();
		}
	}
}

/*
 * Runs the in-game mode. cleanUp builds the per-zone helpers, publishes them in the shared
 * InstanceManager registry under their INSTANCEID keys, creates the player model and registers
 * handlers for server messages. start then tells the server the client is on the map. Each frame,
 * proceed advances the controllers, managers, model, popups and menu by Time.deltaTime;
 * keyEventProceed routes the shared key input and draw renders the model, trade UI and popups.
 * recvMessage hands each incoming packet to the helper that owns that data, and exit tears down
 * the UI, model and popups that cleanUp set up.
 */
using UnityEngine;
using misaRex;
using dradeVik;
using gameMainParts;
using eko3DEngine;
using drawLib;

namespace mainMode
{
	/// <summary>
	/// ゲーム中 (MAIN) のモード。入場したゾーンの部品 (カメラ、自キャラの操作、ステージ、描画物の管理、
	/// 位置管理、ポップ感情、NPC、カットシーン) を作って InstanceManager に登録し、自キャラのモデルを作る。
	/// 毎フレーム自キャラの操作とメニュー (GameMenu) を動かす。
	/// 入ったときに自キャラのステータスを求め、ステータス (SV_MY_PLSTATUS_NOTIFY5) とスキル一覧 (SV_SKILLLIST_NOTIFY3) を受ける。
	/// ゾーンに入り終えたらサーバーに伝え (CL_ONMAP_READY_NOTIFY)、マップの情報を受けて部品に渡す:
	/// ワールドマップのデータ (StageAdapter)、ほかのキャラクターの位置 (CLIENT_POSITION_NOTIFY、CharaPosManager)、
	/// 追跡中のクエストへの道 (GameDataSet)、宝箱 (TreasureBoxManager)、ゾーンのエリアワープ地点 (SV_AREAWARPDATA_NOTIFY、StageAdapter)。
	/// サーバーのお知らせ (SV_ADVENTURE_NOTE_POPUP_NOTIFY: string 文, int32 色 0xRRGGBB) は SimplePopInfo が順に出す。
	/// </summary>
	public class ModeGameMain : PROTOCOL_ID, IMainMode, observer.IRecvMessageObserver
	{
		/// <summary>
		/// Shared registry. This mode fetches the game data set, sender, receiver, graphics and
		/// input-text manager from it, and cleanUp publishes the new per-zone helpers into it.
		/// </summary>
		private InstanceManager m_im = InstanceManager.getInstance();
		private GameDataSet m_iGDS;
		private CharacterListManager m_clm;
		private MyCharacterController m_myCharacterController;
		private CharaPosManager m_charaPosManager;
		/// <summary>
		/// Unlike the other helpers, this object survives later cleanUp calls, so its
		/// character-create limit is read from the option data set only when it is first built.
		/// </summary>
		private DrawObjectManager m_drawObjectManager;
		private StageAdapter m_stageAdapter;
		private TreasureBoxManager m_treasureBoxManager;
		private SimplePopInfo m_simplePopInfo;
		/// <summary>
		/// Set to null by exit, which turns renewMyModelEquip into a no-op until cleanUp creates a
		/// model again.
		/// </summary>
		private EKOPlayerCharacter m_myModel;
		/// <summary>
		/// One input object is shared: the game menu receives it in initialize, and keyEventProceed
		/// passes it to chat, trade and the character controller.
		/// </summary>
		private util.MultiKeyInput m_multiKeyInput = new util.MultiKeyInput();
		private CChatControl m_chat = new CChatControl();

		public void cleanUp()
		{
			// cleanUp runs on every entry to the mode, so both references are re-read from the
			// registry each time.
			m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
			m_clm = (CharacterListManager)m_im.getInstance(INSTANCEID.CHARACTER_LIST_MANAGER);

			// The same camera instance goes to the character controller and into the registry, so
			// both refer to one camera.
			CameraController camera = new CameraController();
			m_myCharacterController = new MyCharacterController(camera);
			m_charaPosManager = new CharaPosManager();
			// 描画オブジェクトの一覧は受信の登録ごと持ち越す (ゾーンに入ると一覧をすぐ求め直す)
			if (m_drawObjectManager == null)
			{
				m_drawObjectManager = new DrawObjectManager();
				m_drawObjectManager.setCharaCreateMax(((GameOptionDataSet)m_im.getInstance(INSTANCEID.GAMEOPTIONDATASET)).getCharaCreateMax());
			}
			m_im.setInstance(INSTANCEID.GAMEMODE_GAMEMAIN_CAMERAMOVE, camera);
			m_im.setInstance(INSTANCEID.GAMEMODE_GAMEMAIN_MYCHARACTERMOVE, m_myCharacterController);
			m_im.setInstance(INSTANCEID.GAMEMODE_GAMEMAIN_INPUTCONTROLLER, new InputController());
			m_stageAdapter = new StageAdapter();
			m_im.setInstance(INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER, m_stageAdapter);
			m_im.setInstance(INSTANCEID.GAMEMODE_GAMEMAIN_CHARAPOSMANAGER, m_charaPosManager);
			m_im.setInstance(INSTANCEID.GAMEMODE_GAMEMAIN_DRAWPOPEMOTION, new CDrawPopEmotion());
			m_im.setInstance(INSTANCEID.GAMEMODE_GAMEMAIN_ATTACKKEEPANDEFFECT, new AttackKeepAndEffect());
			m_im.setInstance(INSTANCEID.DRAWOBJECT_MANAGER, m_drawObjectManager);
			m_im.setInstance(INSTANCEID.NPC_MANAGER, new CNpcManager());
			m_im.setInstance(INSTANCEID.CUTSCENEMANAGER, new cutscene.CutsceneManager());

			// The game menu lives in the game data set and is reused across entries. Only the main
			// UI built around it is recreated here, and exit destroys that UI again.
			if (m_iGDS.m_gameMenu == null)
			{
				m_iGDS.m_gameMenu = new GameMenu();
			}
			m_iGDS.m_MainUI.create(m_iGDS.m_gameMenu);
			m_iGDS.m_gameMenu.initialize(m_multiKeyInput, m_iGDS);
			// Called with no equipment argument, so the model shows the current equipment.
			m_myModel = m_iGDS.createMyCharacter2();
			m_iGDS.m_itemDropGetManager.Init();
			// 所持品とドレスアップの預かり所はゾーンに入ってから取り寄せる (届くと SyncItemManager が m_itemList を作る)
			SendMessage sm = (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);
			sm.clientItemListRequest((int)SyncItemManager.ItemListType.ITEM_LIST_ITEMBOX);
			sm.clientItemListRequest((int)SyncItemManager.ItemListType.ITEM_LIST_STORAGEBOXDRESSUPLINK);

			RecvMessage rm = (RecvMessage)m_im.getInstance(INSTANCEID.RECV_MESSAGE);
			// The status and skill-list handlers are registered before the status request further
			// down is sent.
			rm.addRecvProcMap(SV_MY_PLSTATUS_NOTIFY5, this, GameDataSet.GAMEMODE.MAIN, "ModeGameMain");
			rm.addRecvProcMap(SV_SKILLLIST_NOTIFY3, this, GameDataSet.GAMEMODE.MAIN, "ModeGameMain");
			m_chat.registerRecvMessage(rm);
			m_drawObjectManager.registerRecvMessage(rm);
			// Trade state is cleared before its handlers are registered again for this entry.
			m_iGDS.m_TradeManageInfo.cleanup();
			m_iGDS.m_TradeManageInfo.registerRecvMessage(rm);
			((util.InputTextManager)m_im.getInstance(INSTANCEID.INPUT_TEXT_MANAGER)).addObserver(m_chat);
			sm.clientMyPlStatusRequest5();
			m_treasureBoxManager = new TreasureBoxManager();
			m_treasureBoxManager.cleanup();
			m_simplePopInfo = new SimplePopInfo();
			m_simplePopInfo.cleanup();

			// Each of these IDs is routed to this object under GAMEMODE.MAIN and is handled by a
			// case in recvMessage.
			int[] ids = { SV_AREA_WARP_MENU_DATA_NOTIFY, CLIENT_POSITION_NOTIFY, SV_TRACKING_QUEST_NAVI_PATH_NOTIFY, SV_TREASURE_BOX_INFO_NOTIFY,
				SV_AREAWARPDATA_NOTIFY, SV_ADVENTURE_NOTE_POPUP_NOTIFY };
			foreach (int id in ids)
			{
				rm.addRecvProcMap(id, this, GameDataSet.GAMEMODE.MAIN, "ModeGameMain");
			}
		}

		/// <summary>
		/// 宝箱 (SV_TREASURE_BOX_INFO_NOTIFY): int32 落としたキャラクターID, int8 グループID, int32 x, y, z,
		/// int8 クエストアイテム, int32 装備品の種類 (-1: 無し), int32 装備品のランク, int8 お金, int8 消費アイテム
		/// </summary>
		public void recvMessage(int protocolType, util.BinaryAdapter binAdp)
		{
			// Protocol IDs without a case are ignored.
			switch (protocolType)
			{
			case SV_MY_PLSTATUS_NOTIFY5:
				m_iGDS.m_myStatus.setStatus(binAdp);
				break;
			case SV_SKILLLIST_NOTIFY3:
				m_iGDS.setSkillList(binAdp);
				// The shortcuts are rebuilt right after the skill list is replaced, so they match
				// the new list.
				m_iGDS.m_gameMenu.m_shortcutControl.makeShortcut();
				break;
			case SV_AREA_WARP_MENU_DATA_NOTIFY:
				m_stageAdapter.recvAreaWarpMenuData(binAdp);
				break;
			case CLIENT_POSITION_NOTIFY:
				// The rest of the packet is passed on raw, as buffer plus remaining size, and the
				// manager parses it itself.
				m_charaPosManager.renewCharaPosList(binAdp.getBuff(), binAdp.leftSize());
				break;
			case SV_TRACKING_QUEST_NAVI_PATH_NOTIFY:
				m_iGDS.recvTrackingQuestNaviPath(binAdp.getBuff(), binAdp.leftSize());
				break;
			case SV_TREASURE_BOX_INFO_NOTIFY:
				// C# evaluates arguments left to right, so the reads consume the packet in field
				// order. Reordering the arguments would shift every later field. Each 8-bit flag
				// becomes a bool through != 0.
				m_treasureBoxManager.requestTreasureBox(binAdp.readInt32(), binAdp.readInt8(), binAdp.readInt32(), binAdp.readInt32(), binAdp.readInt32(),
					binAdp.readInt8() != 0, binAdp.readInt32(), binAdp.readInt32(), binAdp.readInt8() != 0, binAdp.readInt8() != 0);
				break;
			case SV_AREAWARPDATA_NOTIFY:
				m_stageAdapter.recvAreaWarpData(binAdp);
				break;
			case SV_ADVENTURE_NOTE_POPUP_NOTIFY:
				// The string is read before the int32 colour, matching the packet order given in
				// the class summary.
				m_simplePopInfo.addInfo(binAdp.readString(), binAdp.readInt32());
				break;
			}
		}

		/// <summary>
		/// Raw bytes from offset 0 are wrapped in a BinaryAdapter and passed to the overload above,
		/// so both forms share one dispatch.
		/// </summary>
		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			recvMessage(protocolType, new util.BinaryAdapter(data, 0, dataLength));
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		/// <summary>
		/// This mode handles no downloaded resources.
		/// </summary>
		public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}

		/// <summary>
		/// Sent on mode start, after cleanUp has registered every handler for the map data that
		/// follows.
		/// </summary>
		public void start()
		{
			((SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE)).clientOnmapReadyNotify();
		}

		public void proceed()
		{
			// Seconds since the last frame, passed to every time-based update below.
			float frameTime = Time.deltaTime;
			m_myCharacterController.proceed(frameTime);
			m_charaPosManager.proceed(frameTime);
			// The renew-request timer advances before the manager's own per-frame update.
			m_drawObjectManager.proceedRenewRequest(frameTime);
			m_drawObjectManager.proceed();
			m_myModel.proceed(frameTime, 100, wrap.JavaSystem.currentTimeMillisStatic(), true);
			m_treasureBoxManager.proceed(frameTime);
			m_simplePopInfo.proceed(frameTime);
			m_iGDS.m_gameMenu.proceed();
			m_clm.proceed(frameTime);
			m_iGDS.m_itemDropGetManager.proceed();
		}

		public void resumeEventProceed()
		{
		}

		public void keyEventProceed()
		{
			m_iGDS.m_gameMenu.keyEventProceed();
			m_chat.keyEventProceed(m_multiKeyInput);
			m_iGDS.m_TradeManageInfo.keyEventProceed(m_multiKeyInput);
			m_myCharacterController.keyEventProceed(m_multiKeyInput);
		}

		public void draw()
		{
			m_myModel.draw();
			// The graphics object is looked up from the registry on each draw call rather than
			// cached.
			m_iGDS.m_TradeManageInfo.draw((drawLib.Graphics)m_im.getInstance(INSTANCEID.GRAPHICS), false);
			m_simplePopInfo.draw((drawLib.Graphics)m_im.getInstance(INSTANCEID.GRAPHICS), 0, 0);
		}

		public void exitDraw(GameDataSet.GAMEMODE nextGameMode)
		{
		}

		public void exit()
		{
			// The menu is closed before the main UI built around it is destroyed.
			m_iGDS.m_gameMenu.closeMainMenu();
			m_iGDS.m_MainUI.destroy(m_iGDS.m_gameMenu);
			m_drawObjectManager.destroyNameBB();
			m_iGDS.m_TradeManageInfo.destroy();
			m_iGDS.m_itemDropGetManager.clear();
			((util.InputTextManager)m_im.getInstance(INSTANCEID.INPUT_TEXT_MANAGER)).removeObserver(m_chat);
			m_myModel.destroy();
			// Cleared so that renewMyModelEquip does nothing between exit and the next cleanUp.
			m_myModel = null;
			m_treasureBoxManager.exit();
			m_simplePopInfo.exit();
			m_stageAdapter.clearNextMapNameBB();
		}

		public void rotateSetting()
		{
			m_iGDS.m_gameMenu.UpdateMenuWindow();
		}

		/// <summary>チュートリアルで向かわせるNPC: チュートリアルゾーンで、描画物の管理が持つ最初のNPC</summary>
		public DrawObjectManagerObject getTutorialTarget()
		{
			// Outside the tutorial zone there is no target.
			if (!m_iGDS.isTutorialZone())
			{
				return null;
			}
			// The list is scanned in index order. The first object that reports isNPC wins, and
			// null is returned if none does.
			for (int i = 0; i < m_drawObjectManager.getCharaListNum(); i++)
			{
				DrawObjectManagerObject obj = m_drawObjectManager.getCharaByIndex(i);
				if (obj.isNPC())
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>モデルを作り直す (高解像度テクスチャの設定を変えたとき)</summary>
		public void renewAllCharacterModel()
		{
			// Passing null rebuilds the model with the current equipment.
			renewMyModelEquip(null);
		}

		/// <summary>自キャラのモデルに装備の見た目を着せ直す (equip: 試着の見た目。null なら今の装備)</summary>
		public void renewMyModelEquip(EKOPlayerCharacter.EquipItemInfo[] equip)
		{
			// There is no model between exit and the next cleanUp, so there is nothing to rebuild.
			if (m_myModel == null)
			{
				return;
			}
			// The old model is destroyed before its replacement is created and stored.
			m_myModel.destroy();
			m_myModel = m_iGDS.createMyCharacter2(equip);
		}
	}
}

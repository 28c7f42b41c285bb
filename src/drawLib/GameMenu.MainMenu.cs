/*
 * GameMenu の残りの部分: 入れ子の型(メニュー項目、メニューの積み上げ、予約スキル、アクションボタンの種類、
 * カーソル演出)と、GameMenu.cs / GameMenu.SkillWindowAndIcons.cs と HUD の部品が呼ぶメソッド。
 * ショートカットメニューのアイコンから各画面を開き、スキルウィンドウの選択結果を毎フレーム(proceed)処理する。
 * スプライトやレイアウトの節は描画系の代役(GuiManager)に渡すだけで、ここでは何も描かない。
 */
using UnityEngine;
using miveVan;
using ci = misaRex.ConstParameter.COMMAND_ID;

namespace drawLib
{
public partial class GameMenu
{
	/// <summary>メニューを1段降りるときに積む、元の階層の状態</summary>
	public class MenuPushData
	{
		public int m_menuRoot;		// 表示していた階層
		public int m_cursor;		// 選んでいた項目
		public int m_dispTop;		// 先頭に表示していた項目

		public MenuPushData(int menuRoot, int cursor, int dispTop)
		{
			m_menuRoot = menuRoot;
			m_cursor = cursor;
			m_dispTop = dispTop;
		}
	}

	/// <summary>メニュー項目1つ分</summary>
	public class MenuData
	{
		public int		m_id;			// 項目ID
		public string	m_name;			// 表示名
		public int		m_parentId;		// 親の項目ID(-1なら最上位)
		public int		m_type;			// 0:コマンド 1:下の階層を持つ
		public int		m_commandId;	// 実行するコマンド(ショートカットID)
		public int		m_class;		// 使える職業(CLASS_ALLなら全職業)
		public int		m_limitLevel;	// 使えるレベル(-1なら制限なし)
		public int		m_flag;			// 表示の設定
		public string	m_exposition;	// 説明
		public int		m_imageNo;		// アイコン画像(GuiImageIndex.IMAGE_NO、-1なら無し)
		public string	m_param;		// コマンドに渡す値

		public MenuData(int id, string name, int parentId, int type, int commandId, int classId, int limitLevel,
						int flag, string exposition, int imageNo, string param)
		{
			m_id = id;
			m_name = name;
			m_parentId = parentId;
			m_type = type;
			m_commandId = commandId;
			m_class = classId;
			m_limitLevel = limitLevel;
			m_flag = flag;
			m_exposition = exposition;
			m_imageNo = imageNo;
			m_param = param;
		}
	}

	/// <summary>詠唱中に次に使うよう予約されたスキル</summary>
	public class SkillStackData
	{
		public int m_skillId = -1;		// 予約されたスキルのID(-1なら予約なし)
	}

	/// <summary>アクションボタンの種類(ActionButtonType.ButtonTypeと同じ並び)</summary>
	public enum ActionButtonType
	{
		NORMAL,				// 通常
		ELEMENTAL_BURST,	// エレメンタルバースト
		AUTO_SKILL,			// 自動スキル
		ACTION,				// アクション攻撃
		NO_ANIMATION,		// アニメーション無し
		DISABLE,			// 非表示
	}

	/// <summary>指差しカーソルの上下の揺れ(updateCursorAnimInfoが進める)</summary>
	public class CursorAnimInfo
	{
		public float	m_animCnt = 0.0f;	// 0～-20
		public int		m_animDir = -1;		// 1:下へ -1:上へ 0:止める
	}

	/// <summary>ショートカットメニューの開閉ボタンが送るID(開閉アイコンのショートカットIDと同じ)</summary>
	public enum MESSAGE_ID
	{
		/// <summary>
		/// Because these values equal the open and close shortcut IDs, OnClickShortcutMenu handles
		/// them in the same switch as the icon IDs.
		/// </summary>
		MSG_SHORTCUTMENU_OPEN	= SHORTCUT_ID_ICONOPEN,
		MSG_SHORTCUTMENU_CLOSE	= SHORTCUT_ID_ICONCLOSE,
	}

	// キー(KeyMapperの番号)
	private const int KEY_SELECT = 20;
	// スキル使用のアクションコマンド
	private const int ACTION_COMMAND_SKILL = 65542;

	//======================================================= メニューの項目

	// メニューの項目: 最上位の「メニュー」の下に、各画面を開くコマンドを並べる
	private static GameMenu.MenuData command(int id, string name, misaRex.ConstParameter.COMMAND_ID commandId)
	{
		// Every command item has parent 0, type 0, no class or level limit, no icon and empty
		// text, so each one appears under the root item for all classes.
		return new GameMenu.MenuData(id, name, 0, 0, (int)commandId, CLASS_ALL, -1, 0, string.Empty, -1, string.Empty);
	}

	/// <summary>メニューの元データを作る(一度だけ)。作れればtrue。</summary>
	private bool loadBaseMenuData()
	{
		// Later calls return true at once without rebuilding, and the method never returns false.
		if (m_menuBaseData != null)
		{
			return true;
		}
		// buildMenu matches m_parentId against the selected item's m_id, so the commands' parent 0
		// places them under this root item (ID 0, parent -1, type 1).
		m_menuBaseData = new GameMenu.MenuData[] {
			new GameMenu.MenuData(0, "ﾒﾆｭｰ", -1, 1, -1, CLASS_ALL, -1, 0, string.Empty, -1, string.Empty),
			command(1,	"ｱｲﾃﾑ",			ci.ITEM),
			command(2,	"装備",			ci.EQUIP),
			command(3,	"ﾄﾞﾚｽｱｯﾌﾟ",		ci.DRESSUP),
			command(4,	"ｽﾃｰﾀｽ",		ci.STATUS),
			command(5,	"ｽｷﾙ",			ci.SKILL),
			command(6,	"ｽｷﾙﾂﾘｰ",		ci.SKILL_TREE),
			command(7,	"ｽｷﾙ一覧",		ci.SKILL_LIST),
			command(8,	"恩恵",			ci.PASSIVE),
			command(9,	"ｽﾃｰﾀｽ振り分け",	ci.STAT_ALLOCATION),
			command(10,	"ﾊﾟｰﾃｨ",		ci.PARTY),
			command(11,	"ﾊﾟｰﾃｨ募集",	ci.PARTY_RECRUIT),
			command(12,	"ﾌｧｲﾝﾀﾞｰ",		ci.FINDER),
			command(13,	"冒険の書",		ci.QUEST),
			command(14,	"達成",			ci.ACHIEVEMENT),
			command(15,	"防衛戦",		ci.DEFENSIVE_WAR),
			command(16,	"ｵﾌﾟｼｮﾝ",		ci.OPTION),
			command(17,	"恩恵ｽｷﾙ",		ci.SUCCESSION_SKILL),
			command(18,	"ﾜｰﾌﾟ",			ci.WARP_LIST),
			command(19,	"ｶﾞﾁｬ",			ci.GACHA),
		};
		return true;
	}

	/// <summary>今の階層(m_topMenuRoot)の、今の職業で使える項目を並べ直す</summary>
	private void buildMenu()
	{
		// The list is cleared first so that items from the previous level do not carry over.
		m_menuList.removeAllElements();
		for (int i = 0; i < m_menuBaseData.Length; i++)
		{
			GameMenu.MenuData data = m_menuBaseData[i];
			if (data.m_parentId != m_topMenuRoot)
			{
				continue;
			}
			// Items for another class are dropped here; level limits are not filtered out but are
			// checked in selectMenu.
			if (data.m_class != CLASS_ALL && data.m_class != m_currentClass)
			{
				continue;
			}
			m_menuList.addElement(data);
		}
		m_menuData = new GameMenu.MenuData[m_menuList.size()];
		m_menuEnable = new bool[m_menuData.Length];
		for (int i = 0; i < m_menuData.Length; i++)
		{
			m_menuData[i] = (GameMenu.MenuData)m_menuList.elementAt(i);
			// Every built item starts enabled; selectMenu still checks m_menuEnable.
			m_menuEnable[i] = true;
		}
		// Resets the cursor and scroll to the top; callers that return to a saved level restore
		// them after this call.
		m_nowMenuRoot = m_topMenuRoot;
		m_nowCursorSelectMenu = 0;
		m_dispTopPos = 0;
	}

	/// <summary>メニュー一覧の土台をステータスバーの下に置く</summary>
	private void menuListPosition()
	{
		m_menuListBase.parent = m_guiBase;
		// Places the list directly below the status bar by adding the bar image's height to
		// MENU_BUTTON_Y.
		m_menuListBase.setPosition(MENU_BUTTON_X, MENU_BUTTON_Y + GuiImage.getH(GuiImageIndex.IMAGE_NO.PLAYER_STATUS_BAR_RECT));
	}

	//======================================================= メニュー(メニューキーかソフトキー1で開く)

	// キー(KeyMapperの番号)
	private const int KEY_DOWN = 0;
	private const int KEY_UP = 3;
	private const int KEY_CLEAR = 21;
	private const int KEY_MENU = 35;
	private const int KEY_ESCAPE = 37;

	private misaRex.IExclusiveLayer m_menuOpenedLayer;	// メニューから開いた画面(閉じたらメニューに戻るかを見る)
	private int m_menuOpenedCursor;						// その画面を開いた項目

	/// <summary>メニューを開いている</summary>
	public bool isMainMenuOpen()
	{
		return m_subWindowCase == MENUSUB_CASE_MAIN;
	}

	/// <summary>メニューを最上位から開く(cursor: 選ぶ項目)</summary>
	public void openMainMenu(int cursor = 0)
	{
		// Clearing the stack means escape at the top level closes the menu instead of returning to
		// an older level.
		m_subWindowCase = MENUSUB_CASE_MAIN;
		m_menuStack.removeAllElements();
		m_topMenuRoot = 0;
		buildMenu();
		// A cursor past the end of the list is ignored, and the selection stays at the 0 set by
		// buildMenu.
		if (cursor < m_menuData.Length)
		{
			m_nowCursorSelectMenu = cursor;
		}
		logMenuCursor();
	}

	/// <summary>メニューを閉じる</summary>
	public void closeMainMenu()
	{
		m_subWindowCase = MENUSUB_CASE_INIT;
		m_menuStack.removeAllElements();
		m_topMenuRoot = 0;
	}

	// 選んでいる項目を記録に出す(メニューは描画の代役が描かないので、これが画面の代わり)
	private void logMenuCursor()
	{
		if (m_nowCursorSelectMenu >= 0 && m_nowCursorSelectMenu < m_menuData.Length)
		{
			// Example: cursor 2 in the 19-item root list logs "3/19" followed by that item's name.
			belmelin.Utilwl3d.log(2, "GameMenu: menu " + (m_nowCursorSelectMenu + 1) + "/" + m_menuData.Length + " " + m_menuData[m_nowCursorSelectMenu].m_name);
		}
	}

	/// <summary>
	/// メニューのキー操作。画面(排他ウィンドウ)もスキルウィンドウも開いていないとき、メニューキーかソフトキー1で開き、
	/// 上下で選んで決定で実行(下の階層なら降りる)、戻るキーで1段戻るか閉じる。
	/// </summary>
	public void keyEventProceed()
	{
		// While any exclusive window or the skill window is open, every key is ignored here,
		// including the open key.
		if (m_iGDS.isOpen_ExclusiveWindow() || m_skillWindowObj != null)
		{
			return;
		}
		// The soft key 1 label passed in depends on whether the menu is open, and the returned
		// flag is used both to open and to close.
		bool softKey1 = m_iGDS.checkAndSet_SoftKey1(m_keyInput, isMainMenuOpen() ? misaRex.GameDataSet.SOFTKEY_LABEL_CLOSE : misaRex.GameDataSet.SOFTKEY_LABEL_MENU);
		if (!isMainMenuOpen())
		{
			// While the menu is closed, only the menu key or soft key 1 act; all other keys are
			// ignored that frame.
			if (softKey1 || m_keyInput.oneCheckKey(KEY_MENU))
			{
				openMainMenu();
			}
			return;
		}
		// The else-if chain handles at most one key per frame, in this order, and the Length
		// checks avoid a modulo by zero on an empty list.
		if (m_menuData.Length > 0 && m_keyInput.repeatCheckKey(KEY_UP))
		{
			// Adding Length - 1 before the modulo wraps upward without going negative: with 19
			// items, cursor 0 moves to 18.
			m_nowCursorSelectMenu = (m_nowCursorSelectMenu + m_menuData.Length - 1) % m_menuData.Length;
			logMenuCursor();
		}
		else if (m_menuData.Length > 0 && m_keyInput.repeatCheckKey(KEY_DOWN))
		{
			// Down wraps from the last item back to 0.
			m_nowCursorSelectMenu = (m_nowCursorSelectMenu + 1) % m_menuData.Length;
			logMenuCursor();
		}
		else if (m_keyInput.oneCheckKey(KEY_SELECT))
		{
			selectMenu();
		}
		else if (softKey1 || m_keyInput.oneCheckKey(KEY_MENU))
		{
			// The key that opened the menu closes it from any level and discards the stack.
			closeMainMenu();
		}
		else if (m_keyInput.oneCheckKey(KEY_ESCAPE) || m_keyInput.oneCheckKey(KEY_CLEAR))
		{
			// Escape or clear climbs one saved level; when the stack is empty the menu closes.
			GameMenu.MenuPushData back = popMenu();
			if (back == null)
			{
				closeMainMenu();
				return;
			}
			m_topMenuRoot = back.m_menuRoot;
			buildMenu();
			// Cursor and scroll are restored after buildMenu because buildMenu resets both to 0.
			m_nowCursorSelectMenu = back.m_cursor;
			m_dispTopPos = back.m_dispTop;
			logMenuCursor();
		}
	}

	// 選んでいる項目を実行する: 下の階層を持つなら降り、コマンドならその画面を開く
	private void selectMenu()
	{
		// Out-of-range or disabled selections do nothing.
		if (m_nowCursorSelectMenu < 0 || m_nowCursorSelectMenu >= m_menuData.Length || !m_menuEnable[m_nowCursorSelectMenu])
		{
			return;
		}
		GameMenu.MenuData data = m_menuData[m_nowCursorSelectMenu];
		// The level limit applies only when the player's status is known; with m_myStatus null the
		// item is allowed.
		if (data.m_limitLevel >= 0 && m_iGDS.m_myStatus != null && m_iGDS.m_myStatus.GetLevel() < data.m_limitLevel)
		{
			return;
		}
		if (data.m_type == 1)
		{
			// The current level, cursor and scroll are saved before descending, so escape returns
			// to the same spot.
			pushMenu(new GameMenu.MenuPushData(m_topMenuRoot, m_nowCursorSelectMenu, m_dispTopPos));
			m_topMenuRoot = data.m_id;
			buildMenu();
			logMenuCursor();
			return;
		}
		// The cursor is copied before execCommand, which may close the menu.
		int cursor = m_nowCursorSelectMenu;
		if (execCommand((ci)data.m_commandId))
		{
			// Remembers the window just opened and the item that opened it, so checkReturnMenu can
			// reopen the menu on that item after the window closes.
			m_menuOpenedLayer = m_iGDS.getCurrentExclusiveLayer();
			m_menuOpenedCursor = cursor;
		}
	}

	// 画面を開く(開けたらtrue)。開けたらメニューは閉じる
	private bool execCommand(ci command)
	{
		misaRex.GameDataSet gds = m_iGDS;
		bool opened = false;
		switch (command)
		{
		case ci.ITEM:			opened = gds.openItemWindow(0); break;
		case ci.EQUIP:			opened = gds.openItemWindow(1); break;
		case ci.DRESSUP:		opened = gds.openItemWindow(8); break;
		case ci.STATUS:			opened = gds.openPlayerStatusWindow(0); break;
		// The skill window returns false, so selectMenu records no window to return from; the way
		// back to the menu is handled in proceed instead.
		case ci.SKILL:
			closeMainMenu();
			openSkillWindow();
			return false;
		case ci.SKILL_TREE:		opened = openLayer(gds.m_skillTreeWindow, 0); break;
		case ci.SKILL_LIST:		opened = openLayer(gds.m_skillListWindow, -1); break;	// -1: no skill to jump to
		case ci.PASSIVE:		opened = openLayer(gds.m_passiveWindow, 0); break;
		case ci.SUCCESSION_SKILL:	opened = openLayer(gds.m_successionSkillWindow, 0); break;
		case ci.STAT_ALLOCATION:
			// This window, like the defensive war window, is initialized each time before it is
			// opened.
			gds.m_statAllocationWindow.initialize();
			opened = openLayer(gds.m_statAllocationWindow, 0);
			break;
		case ci.PARTY:			opened = openLayer(gds.m_partyWindow, 0); break;
		case ci.PARTY_RECRUIT:	opened = openLayer(gds.m_partyRecruitWindow, 0); break;
		case ci.FINDER:			opened = openLayer(gds.m_finderWindow, 0); break;
		case ci.QUEST:			opened = openLayer(gds.m_adventureNoteWindow, misaRex.CAdventureNoteWindow.OPEN_PARAM_FROM_MENU); break;
		case ci.ACHIEVEMENT:	opened = openLayer(gds.m_achievementWindow, misaRex.CAchievementWindow.ACHIEVEMENT_MODE_NORMAL); break;
		case ci.DEFENSIVE_WAR:
			gds.m_defensiveWarWindow.initialize();
			opened = openLayer(gds.m_defensiveWarWindow, 0);
			break;
		case ci.OPTION:			opened = gds.openOptionWindow(); break;
		case ci.WARP_LIST:
			// Success is judged by whether the world map is open afterwards, not by a return
			// value.
			gameMainParts.StageAdapter stageAdapter = (gameMainParts.StageAdapter)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER);
			stageAdapter.openWarpList();
			opened = stageAdapter.isWorldMapOpened();
			break;
		case ci.GACHA:			opened = gds.openDressUpGachaWindow(); break;
		}
		// Only a successful open closes the menu; on failure the menu stays open on the same item.
		if (opened)
		{
			closeMainMenu();
		}
		return opened;
	}

	// 画面を排他ウィンドウとして開く(今の画面は閉じる)
	private bool openLayer(misaRex.IExclusiveLayer layer, int param)
	{
		// A null window counts as a failure; otherwise changeExclusiveLayer decides.
		return layer != null && m_iGDS.changeExclusiveLayer(layer, layer.getType(), true, param);
	}

	// メニューから開いた画面が閉じた: 画面がメニューに戻ると言えば、開いた項目を選んだメニューに戻る
	private void checkReturnMenu()
	{
		// Nothing happens until the window remembered by selectMenu has closed.
		if (m_menuOpenedLayer == null || m_menuOpenedLayer.isOpenLayer())
		{
			return;
		}
		misaRex.IExclusiveLayer closed = m_menuOpenedLayer;
		// Cleared before any reopening, so the check runs once per opened window.
		m_menuOpenedLayer = null;
		// The menu reopens only if the closed window asks for it and no other exclusive window has
		// taken its place.
		if (closed.isReturnMenu() && !m_iGDS.isOpen_ExclusiveWindow())
		{
			openMainMenu(m_menuOpenedCursor);
		}
	}

	//======================================================= 予約スキル

	/// <summary>予約スキルを消す</summary>
	public void initSkillStackData()
	{
		// Replacing the object puts the reserved skill ID back to -1.
		m_skillStackData = new GameMenu.SkillStackData();
	}

	/// <summary>予約スキルのID(無ければ-1)</summary>
	public int getSkillStackId()
	{
		// A null object is treated as no reservation.
		return (m_skillStackData == null) ? -1 : m_skillStackData.m_skillId;
	}

	//======================================================= アクションボタン

	private ActionButtonControl getActionButton()
	{
		return m_actionButtonControl;
	}

	/// <summary>アクションボタンを出すか</summary>
	public bool isActionButtonDisp()
	{
		// Hidden when the control is missing or the button type is DISABLE.
		return getActionButton() != null && m_guiAttackButtonType != ActionButtonType.DISABLE;
	}

	/// <summary>アクションボタンは決定キーと同じ入力として、キャラクター操作へ渡す。
	/// 離すと押した印も消える (KeyMapper) ので、離すのは次のフレームのキー処理が済んでから (proceed 2回目)</summary>
	public void OnClickActionButton()
	{
		if (!isActionButtonDisp() || m_keyInput == null)
		{
			return;
		}
		// Sends a press (event 0) of the select key stamped with the current time; proceed sends
		// the matching release (event 1) later.
		m_keyInput.keyEvent(0, KEY_SELECT, wrap.JavaSystem.currentTimeMillisStatic());
		// Example: the click sets 2, the next proceed lowers it to 1, and the one after lowers it
		// to 0 and releases the key.
		m_actionButtonHoldCount = 2;
	}

	private int m_actionButtonHoldCount = 0;	// アクションボタンの決定キーを離すまでの proceed の回数

	//======================================================= キャラクター操作への入力

	/// <summary>HUDのボタンを押したタッチを、キャラクター操作(移動・ターゲット)に使わせない</summary>
	public static void characterController_touchEventclear()
	{
		new util.MultiKeyInput().cleanup();
		miveVan.InputUnity.Reset();
	}

	/// <summary>characterController_touchEventclearと同じ(インスタンスから呼ぶ形)</summary>
	public void resetCharacterControllerEvent()
	{
		characterController_touchEventclear();
	}

	//======================================================= チュートリアル

	public bool IsTutorrialEnable()
	{
		return m_flagTutorialEnable;
	}

	public int getTutorialType()
	{
		return m_tutorialType;
	}

	//======================================================= スキルウィンドウ

	/// <summary>スキルウィンドウを開く。スキルボタンの案内中なら、その案内はこれで済む</summary>
	public void openSkillWindow()
	{
		// m_nowCursorSelectMenu doubles as the skill window's result code read in proceed, so it
		// is reset to 0 first.
		m_nowCursorSelectMenu = 0;
		if (!loadSkillPrefab())
		{
			// If the prefab cannot be loaded, no list is made and the skill button guide step
			// stays pending.
			return;
		}
		// 今の職業のスキルを並べる
		m_skillWindowControl.makeList();
		// The skill button guide step is removed only when it is the current step.
		if (m_menuNavi.mode == MenuNavi.Mode.SkillButton)
		{
			m_menuNavi.delAction(MenuNavi.Mode.SkillButton);
		}
	}

	//======================================================= ショートカットメニュー

	public bool IsGuiShortCutCtlWiedView()
	{
		return m_GuiShortCutCtlWiedView;
	}

	public int getGuiShortCutControlProcMode()
	{
		return m_GuiShortCutControlProc_Mode;
	}

	/// <summary>ショートカットメニューを閉じた(通常)表示に戻す</summary>
	public void resetShortCutCtlWiedView()
	{
		m_GuiShortCutCtlWiedView = false;
		m_GuiShortCutAnimFlag = false;
		// The animation flag and process mode are reset too, so the next open starts from the
		// check state.
		m_GuiShortCutControlProc_Mode = GUISHORTCUTCTL_EFFECTPROC_CHECK;
		RefreshShortcutButton();
	}

	/// <summary>
	/// 旧来のショートカットアイコン(スプライト)の表示を今の状態に合わせる。
	/// メニューを広げている間だけ出し、閉じているときは隠す。
	/// </summary>
	private void RefreshShortcutButton()
	{
		if (m_guiShortcutButton == null)
		{
			return;
		}
		// Icons show only while the buttons are enabled and the menu is expanded; null entries are
		// skipped.
		bool disp = m_GuiShortCutlCtlButtonEnable && m_GuiShortCutCtlWiedView;
		for (int i = 0; i < m_guiShortcutButton.Length; i++)
		{
			if (m_guiShortcutButton[i] != null)
			{
				m_guiShortcutButton[i].setDispFlag(0, disp, true);
			}
		}
	}

	/// <summary>ショートカットメニューのアイコン(ショートカットID)か開閉ボタン(MESSAGE_ID)が押された</summary>
	public void OnClickShortcutMenu(int id)
	{
		misaRex.GameDataSet gds = m_iGDS;
		switch (id)
		{
		// Open and close arrive through the same method as icon clicks because the MESSAGE_ID
		// values equal the open and close shortcut IDs.
		case (int)MESSAGE_ID.MSG_SHORTCUTMENU_OPEN:
			m_GuiShortCutCtlWiedView = true;
			RefreshShortcutButton();
			break;
		case (int)MESSAGE_ID.MSG_SHORTCUTMENU_CLOSE:
			resetShortCutCtlWiedView();
			break;
		case SHORTCUT_ID_ITEMSHOP:
			gds.openItemVendorWindow();
			break;
		case SHORTCUT_ID_GACHA:
			gds.openDressUpGachaWindow();
			break;
		case SHORTCUT_ID_CHARGE:
		case SHORTCUT_ID_SALE_SHOP:
			gds.openPayItemVendorWindow(true);
			break;
		case SHORTCUT_ID_DELIVERYBOX:
			gds.openDeliveryBoxWindow();
			break;
		case SHORTCUT_ID_ADVNOTE:
		case SHORTCUT_ID_TRACKING_QUEST:
		case SHORTCUT_ID_QUEST_WARP:
			// These three IDs all open the adventure note with no extra parameter.
			gds.changeExclusiveLayer(gds.m_adventureNoteWindow, gds.m_adventureNoteWindow.getType(), true);
			break;
		case SHORTCUT_ID_BOOK:
			gds.changeExclusiveLayer(gds.m_adventureNoteWindow, gds.m_adventureNoteWindow.getType(), true, misaRex.CAdventureNoteWindow.OPEN_PARAM_BOOK);
			break;
		case SHORTCUT_ID_ACHIEVEMENT:
			gds.changeExclusiveLayer(gds.m_achievementWindow, gds.m_achievementWindow.getType(), true, misaRex.CAchievementWindow.ACHIEVEMENT_MODE_NORMAL);
			break;
		case SHORTCUT_ID_PARTY_WANTED:
			gds.changeExclusiveLayer(gds.m_partyRecruitWindow, gds.m_partyRecruitWindow.getType(), true);
			break;
		case SHORTCUT_ID_PARTY_DETAIL:
		case SHORTCUT_ID_PARTY_WARP_OK:
			gds.changeExclusiveLayer(gds.m_partyRecruitInfoWindow, gds.m_partyRecruitInfoWindow.getType(), true);
			break;
		case SHORTCUT_ID_PARTY_MATCHING:
			gds.changeExclusiveLayer(gds.m_partyRecruitRequestWaitWindow, gds.m_partyRecruitRequestWaitWindow.getType(), true);
			break;
		case SHORTCUT_ID_OPERATION_NAVI:
			openLayer(gds.m_operationNaviWindow, 0);
			break;
		case SHORTCUT_ID_FINDER:
			openLayer(gds.m_finderWindow, 0);
			break;
		case SHORTCUT_ID_DEGREE:
			openLayer(gds.m_degreeWindow, 0);
			break;
		case SHORTCUT_ID_DEFENSIVE_WAR01:
		case SHORTCUT_ID_DEFENSIVE_WAR02:
			// Both defensive war shortcuts reinitialize the same window before opening it.
			gds.m_defensiveWarWindow.initialize();
			openLayer(gds.m_defensiveWarWindow, 0);
			break;
		default:
			// 鍛錬・自動パーティ・ボス・支援確認は、
			// それぞれの通知から開く画面なので、ここでは何も開かない
			belmelin.Utilwl3d.log(2, "GameMenu.OnClickShortcutMenu: no screen for shortcut " + id);
			break;
		}
	}

	//======================================================= 毎フレーム

	/// <summary>
	/// 毎フレームの処理。スキルウィンドウで選ばれた結果を実行し、指差しカーソルと
	/// ショートカットの残り時間の表示を進める。
	/// </summary>
	public void proceed()
	{
		// The pre-decrement runs only while the count is positive, and the select key pressed by
		// OnClickActionButton is released when it reaches 0.
		if (m_actionButtonHoldCount > 0 && --m_actionButtonHoldCount == 0)
		{
			m_keyInput.keyEvent(1, KEY_SELECT, wrap.JavaSystem.currentTimeMillisStatic());
		}
		if (m_skillClickType != SkillWindowControl.ClickType.None)
		{
			// The click type is copied and cleared first, so each skill window result is handled
			// exactly once.
			SkillWindowControl.ClickType type = m_skillClickType;
			m_skillClickType = SkillWindowControl.ClickType.None;
			if (type == SkillWindowControl.ClickType.Select)
			{
				useSelectSkill();
			}
			// 選択・戻る・閉じる・スキルツリーのどれでもスキルウィンドウは閉じる。
			// 行き先は m_nowCursorSelectMenu: -1 メニューへ戻る、-2 閉じるだけ、-3 スキルツリー
			closeSkillWindow();
			m_iGDS.shortcutMoveFlag = false;
			// -2 and any other value leave the window closed without opening anything.
			if (m_nowCursorSelectMenu == -3)
			{
				openLayer(m_iGDS.m_skillTreeWindow, 0);
			}
			else if (m_nowCursorSelectMenu == -1)
			{
				openMainMenu();
			}
		}

		// Runs every frame, so the menu reopens on the first frame after a window opened from the
		// menu has closed.
		checkReturnMenu();
		// HUD visibility is recomputed every frame from the current window state rather than
		// switched on open and close.
		updateHud();
		updateCursorAnimInfo(m_shortcutCursorAnimInfo);
		if (m_guiShortcutButton != null)
		{
			updateTrackingQuestInfoCursor();
			updateSpriteTime();
		}
	}

	// HUDの部品を出すか(画面もメニューもスキルウィンドウも開いていないとき)と、ショートカットメニューに並べるアイコン
	private void updateHud()
	{
		// HUD parts show only when no exclusive window, main menu or skill window is open.
		bool disp = !m_iGDS.isOpen_ExclusiveWindow() && !isMainMenuOpen() && m_skillWindowObj == null;
		if (m_shortcutControl != null)
		{
			m_shortcutControl.dispFlag = disp;
		}
		if (m_actionButtonControl != null)
		{
			m_actionButtonControl.dispFlag = disp;
		}
		// カメラのドラッグはかんたん操作のときだけ
		bool drag = disp && zalbeRo.PlayerControlData.IsEasyPadMode;
		// Both drags follow one flag, on only while the HUD is visible and easy pad mode is
		// active.
		if (m_iGDS.m_MainUI.m_cameraDrag != null)
		{
			m_iGDS.m_MainUI.m_cameraDrag.Enable(drag);
			m_iGDS.m_MainUI.m_zoomDrag.Enable(drag);
		}
		if (m_shortcutMenuControl != null)
		{
			m_shortcutMenuControl.dispFlag = disp;
			// Every shortcut ID below SHORTCUT_ID_END is refreshed each frame, so an icon appears
			// or disappears as soon as its condition changes.
			for (int id = 0; id < SHORTCUT_ID_END; id++)
			{
				m_shortcutMenuControl.updateList(id, isShortcutMenuEnable(id));
			}
		}
	}

	// ショートカットメニューにそのアイコンを出すか: 開く画面があり、その機能が今使えるもの
	private bool isShortcutMenuEnable(int id)
	{
		misaRex.GameDataSet gds = m_iGDS;
		switch (id)
		{
		case SHORTCUT_ID_GACHA:				return gds.isEnableItemGachaDressUp();
		case SHORTCUT_ID_ADVNOTE:			return gds.m_adventureNoteWindow != null;
		case SHORTCUT_ID_ACHIEVEMENT:		return gds.m_achievementWindow != null;
		case SHORTCUT_ID_DEGREE:			return gds.m_degreeWindow != null;
		case SHORTCUT_ID_DELIVERYBOX:		return gds.m_deliveryBoxWindow != null;
		case SHORTCUT_ID_ITEMSHOP:			return gds.m_itemVendorWindow != null;
		case SHORTCUT_ID_BOOK:				return gds.m_BookWindow != null;
		case SHORTCUT_ID_FINDER:			return gds.m_finderWindow != null;
		case SHORTCUT_ID_PARTY_WANTED:		return gds.isEnablePartyRecruit();
		// Time-limited entries show only while their remaining time is positive.
		case SHORTCUT_ID_DEFENSIVE_WAR01:	return gds.m_defensiveWarTimeLeft01 > 0;
		case SHORTCUT_ID_DEFENSIVE_WAR02:	return gds.m_defensiveWarTimeLeft02 > 0;
		case SHORTCUT_ID_SALE_SHOP:			return gds.m_saleShopTimer > 0 && gds.m_payItemVendorWindow != null;
		// The operation guide icon disappears once the player's level reaches
		// OPERATION_NAVI_LIMIT_LEVEL, and it stays hidden while the status is unknown.
		case SHORTCUT_ID_OPERATION_NAVI:	return gds.m_myStatus != null && gds.m_myStatus.GetLevel() < OPERATION_NAVI_LIMIT_LEVEL;
		// Any ID without a case here is never listed.
		default:							return false;
		}
	}

	// スキルウィンドウで選ばれたスキルを使う
	private void useSelectSkill()
	{
		// The selected command is read and reset to -1 in the same step, so a later result cannot
		// reuse it.
		misaRex.SkillDataSet sds = m_iGDS.m_skillShortCutWindow.getSkillDataSet(m_selectCommand);
		m_selectCommand = -1;
		if (sds == null)
		{
			return;
		}
		misaRex.SendMessage sendMessage = (misaRex.SendMessage)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.SENDMESSAGE);
		// Sends the skill use through SendMessage with the player's position, jump counter, skill
		// ID, target type and name.
		sendMessage.clientActionCommandNotify(m_iGDS.m_myPos, m_iGDS.getJumpCounter(), ACTION_COMMAND_SKILL, sds.m_id, sds.m_targetType, sds.m_name);
	}

	/// <summary>
	/// ショートカットアイコンidの残り時間(ミリ秒)を「分:秒」で表示する。
	/// 数字はsetSpriteChildTimerで作った子(名前_time0～3、4はコロン)。1分を切ると赤い数字。
	/// </summary>
	private void updateSpriteTime(int id, long timeMs)
	{
		string name = getSpriteChildTimerName(id);
		if (name == null || m_guiShortcutButton[id] == null)
		{
			return;
		}
		// Negative times show as 00:00.
		long sec = (timeMs < 0) ? 0 : timeMs / 1000;
		// Minutes are capped at 99 to fit two digits; for example, 125000 ms gives sec 125, min 2
		// and the digits 0, 2, 0, 5.
		int min = (int)System.Math.Min(sec / 60, 99);
		int[] digits = { min / 10, min % 10, (int)(sec % 60) / 10, (int)(sec % 60) % 10 };
		// Under a minute the digits shift from the white range to the red range, which relies on
		// both ranges having the same order.
		int red = (sec < 60) ? (int)GuiImageIndex.IMAGE_NO.BOSS_RED_NUM_0 - (int)GuiImageIndex.IMAGE_NO.BOSS_WHITE_NUM_0 : 0;
		for (int i = 0; i < digits.Length; i++)
		{
			SpriteObject digit = (SpriteObject)m_guiShortcutButton[id].GetChild(name + "_time" + i);
			if (digit == null)
			{
				// A missing digit child is skipped, and the other digits still update.
				continue;
			}
			GuiImageIndex.IMAGE_NO image = (GuiImageIndex.IMAGE_NO)((int)GuiImageIndex.IMAGE_NO.BOSS_WHITE_NUM_0 + red + digits[i]);
			// Only the UV position changes, so the existing child sprite is reused to show the new
			// digit.
			digit.setUV(GuiImage.getX(image), GuiImage.getY(image));
		}
	}

	// setSpriteChildTimerが付ける子の名前
	private static string getSpriteChildTimerName(int id)
	{
		// IDs without a timer return null, and updateSpriteTime then does nothing.
		switch (id)
		{
		case 7:							return "Raidboss";
		case 9:							return "DefensiveWar01";
		case 10:						return "DefensiveWar02";
		case SHORTCUT_ID_PARTY_WARP_OK:	return "PartyWarpOK";
		case SHORTCUT_ID_SALE_SHOP:		return "SaleShop";
		default:						return null;
		}
	}
}
}

/*
 * Holds the state and lookup tables of a game menu screen, along with the members that set it up.
 * That state covers a stack of menu entries for nested navigation, the central menu data, shortcut
 * icons, skill and slide windows, and tutorial dialogs. initialize runs these steps in order: it
 * stores the key input and game data set, settles the base menu data (loaded, or a one-entry
 * fallback), creates the window, empties the stack, builds the menu, fetches the stage adapter and
 * resets a few per-menu fields. After that, pushMenu and popMenu use m_menuStack as a last-in,
 * first-out store, and popMenu gives null when the stack is empty. SHORTCUT_MENU_ICON_TBL has one
 * row per SHORTCUT_ID from 0 to 27, so SHORTCUT_ID_FORGE (4) reads row 4, but rows hold one to
 * three image numbers, so code reading a row must check its length. Coordinate tables such as
 * iconPos and GuiShortCutControlIconPos store flat x, y pairs, so pair n sits at indices 2n and
 * 2n+1.
 */
namespace drawLib {
using System;
using util;
using miveVan;

using s = wrap.String;
using v = wrap.Vector;
using t2 = wrap.Stack;
using tt = wrap.JavaSystem;
using ci = misaRex.ConstParameter.COMMAND_ID;
using gi = GuiImageIndex.IMAGE_NO;


/*************************************/	public partial class GameMenu : IRotatedScreen {
/*************************************/	
		public GameMenu() {
		}
		/// <summary>
		/// Static, so a single wrap.JavaSystem object is created when the type is initialised and
		/// is shared by every GameMenu instance instead of being made per menu.
		/// </summary>
		private static tt JSystem = new tt();

/*************************************/	private void pushMenu(GameMenu.MenuPushData pushMenuData) {
									// Adds one navigation level on top of m_menuStack, and popMenu
									// hands entries back in reverse order: pushing A then B gives
									// B on the first pop and A on the second. initialize empties
									// this stack with removeAllElements, so anything pushed before
									// a re-initialize is dropped.
									m_menuStack.push(pushMenuData);
								}
/*************************************/	private GameMenu.MenuPushData popMenu() {
									// Emptiness is checked first so an empty stack never reaches
									// pop; in that case the method returns null instead, and
									// callers must test the result for null before using it.
									if (!m_menuStack.empty()) {
										// pop does not hand back a MenuPushData directly, so the
										// value is cast; an explicit reference cast throws
										// InvalidCastException if an element of another type was
										// stored, while pushMenu itself only accepts MenuPushData.
										GameMenu.MenuPushData ret = (GameMenu.MenuPushData)m_menuStack.pop();
										// The entry is removed as it is returned, so a second
										// popMenu yields the level beneath it rather than the same
										// one again.
										return ret;
									}
									else {
										// Reached whenever the stack holds nothing, which includes
										// the state right after initialize has cleared it and
										// before any pushMenu call.
										return null;
									}
								}
								
/*************************************/	static GameMenu.MenuData[] m_menuBaseData = null;
											
/*************************************/	static GameMenu.MenuData[] m_menuGMData = null;
/*************************************/	private bool m_subMenuEnable = false;
/*************************************/	public int m_subWindowType  = -1;
/*************************************/	public int m_shortcutID		= -1;
/*************************************/	public int m_selectCommand	= -1;
/*************************************/	private int m_quickSetSkillID	= -1;
/*************************************/	private int m_currentClass		= -1;
/*************************************/	private UI_MessageDialog	m_shortcutDialog	= new UI_MessageDialog();
/*************************************/	private int					m_shortcutDialogType	=	-1;

/*************************************/	public int				MENU_BUTTON_X			= 5;
/*************************************/	public int				MENU_BUTTON_Y			= 19;
/*************************************/	private v				m_menuList				= new v();
/*************************************/	private t2				m_menuStack				= new t2();
/*************************************/	private util.MultiKeyInput	m_keyInput;

/*************************************/	private misaRex.GameDataSet	m_iGDS;
/*************************************/	static public readonly GuiImageIndex.IMAGE_NO[][] SHORTCUT_MENU_ICON_TBL = {
																// SHORTCUT_ID_GACHA
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_GACHA,  //通常アイコン用.
																 GuiImageIndex.IMAGE_NO.MENU_NAME_ITEMSHOP,
																 GuiImageIndex.IMAGE_NO.RED_NAME_GACHA
																},	// SHORTCUT_ID_GACHA
																// SHORTCUT_ID_ITEMSHOP
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_ITEMSHOP,
                                                                 GuiImageIndex.IMAGE_NO.MENU_NAME_ITEMSHOP
																},	// SHORTCUT_ID_ITEMSHOP
																// SHORTCUT_ID_ADVNOTE
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_ADV_NOTE1,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_ADV_NOTE1
																},	// SHORTCUT_ID_ADVNOTE
																// SHORTCUT_ID_BOOK
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_BOOK,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_BOOK
																},	// SHORTCUT_ID_BOOK
																// SHORTCUT_ID_FORGE
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_ITEM_BROKEN
																},	// SHORTCUT_ID_FORGE
																// SHORTCUT_ID_CHARGE
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_CHARGE
																},	// SHORTCUT_ID_CHARGE
																// SHORTCUT_ID_AUTOPARTY
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_AUTOPARTY,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_AUTOPARTY
																},	// SHORTCUT_ID_AUTOPARTY
																// SHORTCUT_ID_RAIDBOSS
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_RAIDBOSS,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_RAIDBOSS
																},	// SHORTCUT_ID_RAIDBOSS
																// SHORTCUT_ID_RAIDBOSS_RELIEF
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_RAIDBOSS,
																 GuiImageIndex.IMAGE_NO.RED_NAME_RAIDBOSS_RELIEF
																},	// SHORTCUT_ID_RAIDBOSS_RELIEF
																// SHORTCUT_ID_DEFENSIVE_WAR01
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_DEFENSIVE_WAR01,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_DEFENSIVE_WAR01
																},	// SHORTCUT_ID_DEFENSIVE_WAR01
																// SHORTCUT_ID_DEFENSIVE_WAR02
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_DEFENSIVE_WAR02,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_DEFENSIVE_WAR02
																},	// SHORTCUT_ID_DEFENSIVE_WAR02
																// SHORTCUT_ID_DELIVERYBOX
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_ITEM_RECIEVE,   
																 GuiImageIndex.IMAGE_NO.RED_NAME_DELIVERYBOX
																},	// SHORTCUT_ID_DELIVERYBOX
																// SHORTCUT_ID_CONFIRMSUPPORT
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_CONSUPP,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_CONFIRMSUPPORT
																},	// SHORTCUT_ID_CONFIRMSUPPORT
																// SHORTCUT_ID_TRACKING_QUEST
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_TRACKING_QUEST,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_TRACKING_QUEST
																},	// SHORTCUT_ID_TRACKING_QUEST
																// SHORTCUT_ID_DEGREE
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_DEGREE,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_DEGREE
																},	// SHORTCUT_ID_DEGREE
																// SHORTCUT_ID_ICONOPEN
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_END   
																},	// SHORTCUT_ID_ICONOPEN
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_ICONCLOSE
																},	// SHORTCUT_ID_ICONCLOSE
																// SHORTCUT_ID_FINDER
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_FINDER,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_FINDER
																},	// SHORTCUT_ID_FINDER
																// SHORTCUT_ID_FINDER_MATCHING
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_FINDER,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_FINDER_MATCHING
																},	// SHORTCUT_ID_FINDER_MATCHING
																// SHORTCUT_ID_QUEST_WARP
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_QUEST_WARP,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_QUEST_WARP
																},	// SHORTCUT_ID_QUEST_WARP
																// SHORTCUT_ID_PARTY_WANTED
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_PARTY_WANTED,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_PARTY_WANTED
																},	// SHORTCUT_ID_PARTY_WANTED
																// SHORTCUT_ID_PARTY_DETAIL
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_PARTY_DETAIL,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_PARTY_DETAIL
																},	// SHORTCUT_ID_PARTY_DETAIL
																// SHORTCUT_ID_PARTY_MATCHING
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_PAERT_MATCHING,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_PARTY_MATCHING
																},	// SHORTCUT_ID_PARTY_MATCHING
																// SHORTCUT_ID_PARTY_WARP_OK
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_PARTY_WARP_OK,
                                                                 GuiImageIndex.IMAGE_NO.RED_NAME_PARTY_WARP_OK
																},	// SHORTCUT_ID_PARTY_WARP_OK
																// SHORTCUT_ID_OPERATION_NAVI
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_COMPOSITION,
																 GuiImageIndex.IMAGE_NO.MENU_NAME_COMPOSITION
																},	// SHORTCUT_ID_OPERATION_NAVI
																// SHORTCUT_ID_ACHIEVEMENT
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_MISSION,
																 GuiImageIndex.IMAGE_NO.MENU_NAME_LOTTERY_GACHA
																},	// SHORTCUT_ID_ACHIEVEMENT
																// SHORTCUT_ID_SALE_SHOP
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_FORGE_CHARGE,
																 GuiImageIndex.IMAGE_NO.MENU_NAME_CHARGE
																},	// SHORTCUT_ID_SALE_SHOP
																// SHORTCUT_ID_END
																new GuiImageIndex.IMAGE_NO[] 
																{ 
																 GuiImageIndex.IMAGE_NO.MENU_ICON_END
																}	// SHORTCUT_ID_END
															  };

/*************************************/	public void initialize( util.MultiKeyInput mkeyImput, misaRex.GameDataSet gds ) {
									// Only stores the caller's key input object; initialize never
									// reads it again, so a null argument passes through this
									// method without an error at this point.
									m_keyInput	= mkeyImput;
									// The game data set is likewise kept by reference for other
									// members of the class and is not touched again inside this
									// method.
									m_iGDS	= gds;
									// loadBaseMenuData reports success as a bool; only a false
									// result triggers the fallback below, so on success
									// m_menuBaseData is left exactly as the loader set it.
									if( !loadBaseMenuData() ) {
										// m_menuBaseData is static and starts as null, so this
										// replacement is shared by every GameMenu instance and
										// stays until something assigns the field again; after a
										// failed load the array has exactly one element instead of
										// staying null.
										m_menuBaseData = new GameMenu.MenuData[1];
										// The single fallback entry, built with id 0 and a fixed
										// half-width katakana label, means m_menuBaseData holds
										// one non-null element before CreateMenuWindow and
										// buildMenu run, whichever branch was taken.
										m_menuBaseData[0] = new GameMenu.MenuData( 0, "ﾒﾆｭｰ", -1, 1, -1, -1, -1, 0, string.Empty, -1, string.Empty);
									}

									// Runs only after m_menuBaseData has been settled, either
									// loaded or replaced by the fallback, and before the
									// navigation stack is cleared and buildMenu runs.
									CreateMenuWindow();

									// Empties the navigation stack before the menu is rebuilt, so
									// calling initialize a second time discards every MenuPushData
									// pushed earlier, and popMenu returns null until pushMenu is
									// called again.
									m_menuStack.removeAllElements();
									// buildMenu therefore always starts from an empty stack and
									// from base menu data that holds at least the single fallback
									// entry.
									buildMenu();
									// The shared registry is fetched through the static
									// getInstance and is then queried with the
									// GAMEMODE_GAMEMAIN_STAGEADAPTER id on the next line.
									misaRex.InstanceManager inmgr = misaRex.InstanceManager.getInstance();
									// The registry result is cast to StageAdapter. A null result
									// leaves m_sa null without an exception. An object of another
									// type makes the explicit cast throw InvalidCastException,
									// which ends initialize before the field resets and
									// initSkillStackData below are reached.
									m_sa = (gameMainParts.StageAdapter)inmgr.getInstance(misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER);
									// -1 is the same value as CLASS_ALL, one below CLASS_FIGHTER
									// (0), the first of the class constants that run up to
									// CLASS_THIEF (4); this also matches the field initializer, so
									// each initialize puts m_currentClass back to its starting
									// value.
									m_currentClass = -1;
									// Set back to -1, the same value as its field initializer, so
									// a repeated initialize does not carry over a key stored by
									// the earlier run.
									m_closeShortCutKey = -1;
									// initSkillStackData is the final step and runs only after
									// m_sa has been fetched and the two fields above have been
									// reset.
									initSkillStackData();
								}
/*************************************/	public const int SKILLDIALOG_SIZE_X = 380;
/*************************************/	public const int SKILLDIALOG_SIZE_Y = 520;
/*************************************/	public const int SKILLRECT_SIZE_X = 235;
/*************************************/	public const int SKILLRECT_SIZE_Y = 55;
/*************************************/	public const int CHATRECT_SIZE_X = 290;
/*************************************/	public const int CHATRECT_SIZE_Y = 55;
/*************************************/	private int m_nMaxWidth = 96;
/*************************************/	private int m_closeShortCutKey = -1;
/*************************************/	private int m_buttonType = -1;
/*************************************/	private bool m_bOutAreaPush = false;
/*************************************/	public GuiElement m_guiWindow;
/*************************************/	public GuiButton m_guiWindowButton;
/*************************************/	public int m_mainMenuSelecting;
/*************************************/	public SpriteObject[] m_guiShortcutButton;
/*************************************/	public SpriteObject m_guiScreenMask;
/*************************************/	public SpriteObject m_guiShortcutScreenMask;

/* rectangle for title */		///////////////////// 画面右端 丸ボタンの座標
/*************************************/	public RectObject m_guiWinBtnSlideRect;
		
			//=======================================================
/*************************************/	private UnityEngine.GameObject m_mainScreenObj;
/*************************************/						gameMainParts.StageAdapter		m_sa;
/*************************************/						UI_ResourceManager				m_urm;
/*************************************/	private int						m_effectCount;
/*************************************/	private int						m_effectMove;
/*************************************/	private int						m_shortcutPalletNo;
/*************************************/	public const int				ICON_SPACE	= 10;
/*************************************/	private const int				ICON_SCALE	= 75;
/*************************************/	private const int				SHORTCUT_ICON_ANIMATION_TIME			= 1650;
/*************************************/	private const int				SHORTCUT_ICON_ANIMATION_MINIMUM_FRAME	= 10;
/*************************************/	private CBaseMenuWindow			m_baseMenuWindow;
/*************************************/	private CBaseMenuWindow			m_baseMenuWindowHS;
/*************************************/	private FormatText				m_fmtExposition;
/*************************************/	private v						m_logMsg;
/*************************************/	private UI_MessageDialog		m_infoDialog;
/*************************************/	private GameMenu.SkillStackData	m_skillStackData;
/*************************************/// ショートカットメニュー 制御システム(シンプル) ここから.
/*************************************/// 各ショートカットを Key:ShortCutID ,Value:アイコンを表示する位置の番号 でリストに登録
/*************************************/	private static System.Collections.Generic.Dictionary<int, int> s_guiShortcutIdTable = null;
/*************************************/	static int[] iconPos = { 
								// GUI_MENU_ICON_GACHA （画面左下 １～５を結ぶ線分を枠と考えて見る）
									435, 215,	// １
									755, 215,
								
									435, 295,// ２
									755, 295,
									
									435, 375,// ３
									755, 375,
								
									435, 455,// ４
									755, 455,
									
									435, 535,// ５
									755, 535
								}; // end of GUI_MENU_ICON_GACHA
/*************************************/

/*************************************/	public const int MID_VIRTUALPAD			= 268435712;
/*************************************/	public const int MID_ATTACKBUTTON		= 268435713;
/*************************************/	public const int MID_SKILLPALETTE		= 268435714;
/*************************************/	public const int MID_ITEMPALETTE		= 268435715;
/*************************************/	public const int MID_MINIMAP			= 268435968;
/*************************************/	public const int MID_AUTORUNBUTTON		= 268436224;
/*************************************/	public const int MID_DELIVERYBOX		= 268436480;
/*************************************/	public const int MID_TARGETBUTTON		= 268436736;
/*************************************/	public const int MID_CONFIRMSUPPORT		= 268436992;
/*************************************/	public const int MID_SHORTCUT			= 268437248;
/*************************************/	public const int MID_RAIDBOSS			= 268437504;
/*************************************/	public const int MID_RAIDBOSS_RELIEF	= 268437760;
/*************************************/	public const int MID_DEFENSIVE_WAR		= 268439552;
/*************************************/	public const int MID_TRACKING_QUEST		= 268439568;
/*************************************/	public const int MID_DEGREE				= 268443648;
/*************************************/	public const int MID_ITEMSHOP			= 268443904;
/*************************************/	public const int MID_GACHA				= 268443905;
/*************************************/	public const int MID_FINDER				= 268444496;
/*************************************/	public const int MID_FINDER_MATCHING	= 268444497;
/*************************************/	public const int MID_MENU_NAVI			= 268444672;
/*************************************/	public const int MID_CAMERA_NAVI		= 268444928;
/*************************************/	public const int MID_QUEST_WARP			= 268444944;
/*************************************/	public const int MID_LOGINSTAMPBOOK		= 268445008;
/*************************************/	public const int MID_PARTY_WANTED		= 268445184;
/*************************************/	public const int MID_PARTY_DETAIL		= 268445185;
/*************************************/	public const int MID_PARTY_MATCHING		= 268445186;
/*************************************/	public const int MID_PARTY_WARP_OK		= 268445187;
/*************************************/	public const int MID_OPERATION_NAVI		= 268445188;
/*************************************/	public const int MID_ACHIEVEMENT		= 268445189;
/*************************************/	public const int MID_TRADE				= 268445440;
/*************************************/	public const int MID_SALE_SHOP			= 268445696;

/*************************************/	public const int CLASS_ALL			= -1;
/*************************************/	public const int CLASS_FIGHTER		= 0;
/*************************************/	public const int CLASS_WIZARD		= 1;
/*************************************/	public const int CLASS_CLERIC		= 2;
/*************************************/	public const int CLASS_ENCHANTER		= 3;
/*************************************/	public const int CLASS_THIEF		= 4;

/*************************************///透明状態用、間隔で配置.
/*************************************/	public const int SHORTCUT_ID_GACHA	=	0;
/*************************************/	public const int SHORTCUT_ID_ITEMSHOP	=	1;
/*************************************/	public const int SHORTCUT_ID_ADVNOTE	=	2;
/*************************************/	public const int SHORTCUT_ID_BOOK	=	3;
/*************************************/	public const int SHORTCUT_ID_FORGE	=	4;
/*************************************/	public const int SHORTCUT_ID_CHARGE	=	5;
/*************************************/	public const int SHORTCUT_ID_AUTOPARTY	=	6;
/*************************************/	public const int SHORTCUT_ID_RAIDBOSS	=	7;
/*************************************/	public const int SHORTCUT_ID_RAIDBOSS_RELIEF	=	8;
/*************************************/	public const int SHORTCUT_ID_DEFENSIVE_WAR01	=	9;
/*************************************/	public const int SHORTCUT_ID_DEFENSIVE_WAR02	=	10;
/*************************************/	public const int SHORTCUT_ID_DELIVERYBOX	=	11;
/*************************************/	public const int SHORTCUT_ID_CONFIRMSUPPORT	=	12;
/*************************************/	public const int SHORTCUT_ID_TRACKING_QUEST	=	13;
/*************************************/	public const int SHORTCUT_ID_DEGREE	=	14;
/*************************************/	public const int SHORTCUT_ID_ICONOPEN	=	15;
/*************************************/	public const int SHORTCUT_ID_ICONCLOSE	=	16;
/*************************************/	public const int SHORTCUT_ID_FINDER	=	17;
/*************************************/	public const int SHORTCUT_ID_FINDER_MATCHING	=	18;
/*************************************/	public const int SHORTCUT_ID_QUEST_WARP	=	19;
/*************************************/	public const int SHORTCUT_ID_PARTY_WANTED	=	20;
/*************************************/	public const int SHORTCUT_ID_PARTY_DETAIL	=	21;
/*************************************/	public const int SHORTCUT_ID_PARTY_MATCHING	=	22;
/*************************************/	public const int SHORTCUT_ID_PARTY_WARP_OK	=	23;
/*************************************/	public const int SHORTCUT_ID_OPERATION_NAVI	=	24;
/*************************************/	public const int SHORTCUT_ID_ACHIEVEMENT    =   25;
/*************************************/	public const int SHORTCUT_ID_SALE_SHOP      =   26;
/*************************************/	public const int SHORTCUT_ID_END	=	27;
/*************************************/	public const int GUISHORTCUT_ID_MAX	= SHORTCUT_ID_END;
/*************************************/	public const int GUISHORTCUT_CONTRIOL_MAX	=	(GUISHORTCUT_ID_MAX+2);
/*************************************/	public const int GUISHORTCUT_DISP_MAX	=	4;

/*************************************/	private const float GUISHORTCUT_CHILD_INFO_SCALE = (float)0.8;
/*************************************/	public const int SPRITE_BADGE_ID_NONE = 0;
/*************************************/	public const int SPRITE_BADGE_ID_NUM = 1;
/*************************************/	public const int SPRITE_BADGE_ID_FREE = 2;
/*************************************/	public const int SPRITE_BADGE_ID_FREE_ONE = 3;
/*************************************/	public const int SPRITE_BADGE_ID_GACHAP = 4;

// 表示制御.
/*************************************/	public GuiShortCutControl[] m_GuiShortCutControl;
/*************************************/	private int m_GuiShortCutlCtlChenge;				// 状態の変更.
/*************************************/	private bool m_GuiShortCutlCtlButtonEnable = true;			// ボタン類の表示.
/*************************************/	
/*************************************/	public bool m_GuiShortCutCtlWiedView = false;				// 現在ワイド表示であるかどうか
/*************************************/	private bool m_GuiShortCutAnimFlag = false;					// ワイド表示のアニメーション中であるかどうか
/*************************************/
	
/*************************************/	private int m_GuiShortCutControlProc_Mode = 0;								/* 実行モード */
/*************************************/	private const float GUISHORTCUTCTRL_EFFTYPE_DELAY_COUNT_RATE	= 100.0f;
/*************************************/	private const float GUISHORTCUTCTRL_ICONVIEW_INIT_TIME			= 0.0f;
/*************************************/	private const float GUISHORTCUTCTRL_ICONVIEW_DELAY_COUNT_RATE	= 20.0f;
/*************************************/	private const float GUISHORTCUTCTRL_SCREEN_MASK_ALPHA_SPEED		= 0.1f;	
/*************************************/	public float m_guiShortcutScreenMask_alpha = 0.0f;
/*************************************/	public float m_MenuItem_alpha = 0.0f;
/*************************************/	
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_CHECK			= 0;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_EFFTYPE1_INIT	= 1;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_EFFTYPE1			= 2;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_EFFTYPE2_INIT	= 3;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_EFFTYPE2_1		= 4;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_EFFTYPE2_2		= 5;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_EFFTYPE3_INIT	= 6;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_ICONWIDEVIEW_INIT = 7;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_ICONWIDEVIEW_1 = 8;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_ICONWIDEVIEW_2 = 9;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_ICONWIDEVIEW_3 = 10;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_ICONWIDEVIEW_4 = 11;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_ICONNORMALVIEW_INIT = 12;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_ICONNORMALVIEW_1 = 13;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_ICONNORMALVIEW_2 = 14;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_ICONNORMALVIEW_3 = 15;
/*************************************/	public const int GUISHORTCUTCTL_EFFECTPROC_ICONNORMALVIEW_4 = 16;
/*************************************/
/*************************************/	public miveVan.SpriteObject m_guiTutorialHand;						/* チュートリアルの手(タッチ) */
/*************************************/	public miveVan.SpriteObject m_guiTutorialPlay;
/*************************************/	public miveVan.LayoutObject m_guiBase;
/*************************************/	public miveVan.LayoutObject m_menuListBase;
		
/* 毎回生成していてメモリの消費が凄いので一時回避*/
/*************************************/	public miveVan.LayoutObject m_subMenuBase = new miveVan.LayoutObject();

/*************************************/	public Slider m_MenuSlider = new Slider();
/*************************************/	public MenuNavi m_menuNavi = new MenuNavi();
		
/*************************************/	private miveVan.LayoutObject m_shortcutLayoutObj;
/*************************************/	public miveVan.LayoutObject m_attackButtonLayoutObj;
		
/*************************************/	private animeCounter m_shortcutIconAnimeCounter;
		
/*************************************/	public MenuLimitInfo m_menuLimitInfo;

// パフォーマンスの向上のためにもとの数に戻す.
/*************************************/	public const int DISP_MENU_MAX = 15;		
/*************************************/	private GameMenu.MenuData[] m_menuData = null;	
/*************************************/	private bool[] m_menuEnable = null;		
/*************************************/// ショートカットメニュー 制御システム(シンプル) ここまで.
		
/*************************************/	private GameMenu.ActionButtonType m_guiAttackButtonType;
/*************************************/		public const int EXECID_GM_AREAWARP = 20000;
/*************************************/	public const int				DEBUG_GMMENU_START				= 131072;
/*************************************/	public const int				DEBUG_GMMENU_END				= 159744;
		
/*************************************/// 中央メニュー関連.
/*************************************/	private int m_topMenuRoot;
/*************************************/	private int m_nowMenuRoot;
/*************************************/	private int m_nowCursorSelectMenu;
/*************************************/	private int m_dispTopPos;
/*************************************/	public int m_subWindowCase = MENUSUB_CASE_INIT;
/*************************************/	private int m_animCnt;
/*************************************/	private s m_menuName;
/*************************************/	private const int		RM_PARAM_NONE			= 0;
/*************************************/	private const int		RM_PARAM_PUSH			= 1;
/*************************************/	private const int		RM_PARAM_POP			= 2;
/*************************************/	public v m_subWindList;
/*************************************/	public const int MENUSUB_CASE_INIT = 0;
/*************************************/	public const int MENUSUB_CASE_MAIN = 1;
/*************************************/	public const int MENUSUB_CASE_SHORTCUT = 2;
/*************************************/
/*************************************/// ドラッグ＆ドロップ
/*************************************/	GuiElement m_DragObject = null;
		
		#region スキルショートカットメニューの定義
/*************************************/
/*************************************/	private SubMenuList m_subMenuWindow;

/*************************************/	public const int SKILL_SHORTCUT_TAB = 100;
/*************************************/	private readonly string PREFAB_SKILL_WINDOW = "prefabs/ekoNGUI/Skill/SkillWindow";
/*************************************/	private UnityEngine.GameObject m_skillWindowObj;
/*************************************/	private SkillWindowControl m_skillWindowControl;
/*************************************/	private SkillWindowControl.ClickType m_skillClickType = SkillWindowControl.ClickType.None;
/*************************************/		
		#endregion
/*************************************/	public miveVan.SpriteObject m_book_Assistance_sprite;
		
		
		#region チュートリアル@冒険の手引(おそらく初期案?)
/*************************************/	private bool m_flagTutorialEnable = false;
/*************************************/	private s m_tutorialDialogMsg;
/*************************************/		
		#endregion
		
		#region チュートリアルの手(タッチ)の定義
		
		private GameMenu.CursorAnimInfo m_shortcutCursorAnimInfo = new GameMenu.CursorAnimInfo();

		#endregion
		
		#region スライドメニュー(横)の表示.

/*************************************/	public ListSlide m_subMenuSlider;
/*************************************/	const int SITE_MENU_WINDOW_WIDTH = 380;
/*************************************/	const int SITE_MENU_WINDOW_HEIGHT = 520;
/*************************************/	const int SITE_SLIDER_MENU_LIST_MAX = 4;
/*************************************/	const int SITE_SLIDER_WINDOW_OFFSET_X = 94;
/*************************************/	const int SITE_SLIDER_WINDOW_OFFSET_Y = 81;
/*************************************/	const int SITE_SLIDER_LIST_INTERVAL = 44;
								
/*************************************/	private miveVan.LayoutObject m_siteLayoutObject;
/*************************************/	private ListSlide m_siteListSlider;
/*************************************/	private	CloseButton m_siteCloseButton = null;
								
/*************************************/	private miveVan.LayoutObject m_helpLayoutObject = new miveVan.LayoutObject();
/*************************************/	private	ListSlide m_helpListSlider = null;
/*************************************/	private	CloseButton m_helpCloseButton = null;
/*************************************/	private	CloseButton m_helpReturnButton = null;
								
/*************************************/	private miveVan.LayoutObject m_gmLayoutObject = new miveVan.LayoutObject();
/*************************************/	private	ListSlide m_gmListSlider = null;
/*************************************/	private	CloseButton m_gmCloseButton = null;
/*************************************/	private	CloseButton m_gmReturnButton = null;
/*************************************/	const int HELP_MENU_WINDOW_WIDTH = 380;
/*************************************/	const int HELP_MENU_WINDOW_HEIGHT = 520;
/*************************************/	const int GM_MENU_WINDOW_WIDTH = 380;
/*************************************/	const int GM_MENU_WINDOW_HEIGHT = 520;
								
/*************************************/	public CloseButton m_CButton;
/*************************************/	public CloseButton m_RButton;

/* 最下部メニューの表示制限関連 */
/*************************************/	public	const int OPERATION_NAVI_LIMIT_LEVEL = 8;
/*************************************/	public const int QUEST_NAVI_LIMIT_LEVEL = 6;
		#endregion
		
/*************************************/
					public ActionButtonControl m_actionButtonControl;
/*************************************/			
					public ShortcutControl m_shortcutControl;
/*************************************/			
					public AutoRunControl m_autoRunControl;
/*************************************/			
					public ShortcutMenuControl m_shortcutMenuControl;
		
		/// <summary>
		/// Flat table of 38 x, y pairs, read as pair n at indices 2n and 2n+1; for example, pair 9
		/// gives x = 90, y = 120. Pairs 0 to 7 lie on y = 0 with x from -20 to 260. Pairs 8 to 37
		/// form five more rows at y = 120, 240, 360, 480 and 600, six pairs each, using x values
		/// 65, 90, 150, 175, 235 and 260. Within a row, x values come in couples 25 apart, the
		/// couples starting 85 apart (65, 150, 235), and rows sit 120 apart. When adding or
		/// removing an entry, keep both values together so every later pair index stays aligned.
		/// </summary>
		private static int[]	GuiShortCutControlIconPos = {
// 通常の位置
/* 0*/ -20, 0,
/* 1*/	5, 0,
/* 2*/	65, 0,
/* 3*/	90, 0,
/* 4*/	150, 0,
/* 5*/	175, 0,
/* 6*/	235, 0,
/* 7*/	260, 0,
/* 8*/	65, 120,
/* 9*/	90, 120,
/*10*/	150, 120,
/*11*/	175, 120,
/*12*/	235, 120,
/*13*/	260, 120,
/*14*/	65, 240,
/*15*/	90, 240,
/*16*/	150, 240,
/*17*/	175, 240,
/*18*/	235, 240,
/*19*/	260, 240,
/*20*/	65, 360,
/*21*/	90, 360,
/*22*/	150, 360,
/*23*/	175, 360,
/*24*/	235, 360,
/*25*/	260, 360,
/*26*/	65, 480,
/*27*/	90, 480,
/*28*/	150, 480,
/*29*/	175, 480,
/*30*/	235, 480,
/*31*/	260, 480,
/*32*/	65, 600,
/*33*/	90, 600,
/*34*/	150, 600,
/*35*/	175, 600,
/*36*/	235, 600,
/*37*/	260, 600
		  };

/*************/	private UI_MessageDialog m_tutorialDialog = new UI_MessageDialog();
/*************/	private int m_tutorialType = -1;
		// チュートリアルタイについて
/*************/	public const int TUTORIAL_TYPE_ATTACK = 1;
/*************/	public const int TUTORIAL_TYPE_MOVE = 2;
/*************/	public const int TUTORIAL_TYPE_CAMERA_L = 3;
/*************/	public const int TUTORIAL_TYPE_CAMERA_R = 4;

	}
}

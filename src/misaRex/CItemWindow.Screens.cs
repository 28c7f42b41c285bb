/*
 * CItemWindow の残りの部分: フィールド、メニューID、画面の組み立て (一覧、詳細、ドレスアップ)、
 * タッチ操作、IExclusiveLayer と ISyncItemManagerObserver のメンバー。
 * 絵を描く部分は GuiManager / ListSlide / ボタン (描画役の代役) へ渡すだけ。
 * openParam: 0 アイテム, 1 装備画面, 2 アイテム一覧 (ItemWindowControl, CItemSimpleWindow が操作を受ける),
 *            3 装備品の一覧, 5 ドレスアップ合成, 6 ドレスアップ分離, 7 ブーストの一括使用,
 *            8 ドレスアップ装備画面 (1, 2, 8 は NGUI のプレハブが操作を受ける)。
 */
using UnityEngine;
using drawLib;
using wrap;
using belmelin;
using util;
using observer;

/// <summary>
/// 小ダイアログの種類 (UI_MessageDialog.Clear の引数)
/// </summary>
public static class GuiSmallDialog
{
	public static class InfoParam
	{
		public const int SYSTEM = 1;
	}
}

namespace misaRex
{
	public partial class CItemWindow : IExclusiveLayer, ISyncItemManagerObserver, IRecvMessageObserver
	{
		// ---- 型 ----
		// アイテムコマンドの結果 (負はエラー)
		public enum ItemCommandResult
		{
			/// <summary>
			/// recvMessage casts the raw int it reads straight to this enum, so values other than
			/// these two can arrive and are passed through unchanged to the equip screen controls.
			/// </summary>
			ERROR = -1,
			SUCCESS = 0,
		}

		// カテゴリ1個: 名前と説明のメッセージID、カテゴリ番号、選べるか
		public class ItemCategory
		{
			/// <summary>
			/// Message ID looked up with Util.getGameMessage in makeCategoryMenu for the row text;
			/// m_menuInfo is looked up the same way for the row's description.
			/// </summary>
			public int	m_name;
			public int	m_menuInfo;
			/// <summary>
			/// matchCategory decodes this value as kind = value &gt;&gt; 8 and part = value &amp;
			/// 0xff; the delivery-box value is handled by itemTouchPlay instead.
			/// </summary>
			public int	m_category;
			/// <summary>
			/// Copied to MenuData.m_enable; touches on a row whose flag is false are ignored.
			/// </summary>
			public bool	m_enable;

			public ItemCategory(int name, int menuInfo, int category, bool enable)
			{
				m_name = name;
				m_menuInfo = menuInfo;
				m_category = category;
				m_enable = enable;
			}
		}

		// 一覧のボタン1個分: 表示名、実行するID、説明、カテゴリ、アイテムと付け足す表示
		public class MenuData
		{
			public String	m_name;
			/// <summary>
			/// Menu ID that itemTouchPlay or compPlay pass to makeWindow when the row is touched;
			/// -1 marks rows such as the "none" row and the detail lines.
			/// </summary>
			public int		m_execId;
			public String	m_menuInfo;
			public int		m_category;
			public bool		m_enable = true;
			/// <summary>
			/// Item ID the row was built from, so the row can be tied back to its ItemDataSet.
			/// </summary>
			public long		m_lItemId;
			/// <summary>
			/// Count suffix such as "x15" set by makeCategoryItemListMenu when the total count is
			/// above 1; it stays empty otherwise.
			/// </summary>
			public String	m_extName = new String();
			/// <summary>
			/// Dress-up name shown in yellow for items that have a dress-up look, with
			/// m_isExtName2DUN marking that the text is such a name.
			/// </summary>
			public String	m_extName2 = new String();
			public int		m_extName2Color;
			public bool		m_isExtName2DUN;
			/// <summary>
			/// True when the item is worn (nEquipPoint != 0); drawSliderButtonName then draws the
			/// equip mark left of the name.
			/// </summary>
			public bool		m_EquipFlag;
			public String	m_DressUpItemName = new String();

			/// <summary>
			/// Builds a row with no description by passing null through to the three-argument
			/// constructor.
			/// </summary>
			public MenuData(String name, int execId) : this(name, execId, null)
			{
			}

			public MenuData(String name, int execId, String menuInfo)
			{
				m_name = name;
				m_execId = execId;
				m_menuInfo = menuInfo;
			}
		}

		// メニューを1段降りるときに積む、元のメニューとカーソル
		public class MenuPushData
		{
			/// <summary>
			/// Menu that was showing before the descent; returnCategoryWindow and compInfoPlay pop
			/// entries until they find a given ID, dropping everything above it.
			/// </summary>
			public int m_menuId;
			public int m_menuPos;

			public MenuPushData(int menuId, int menuPos)
			{
				m_menuId = menuId;
				m_menuPos = menuPos;
			}
		}

		// 画面上の位置
		public class IconPos
		{
			public int m_posx;
			public int m_posy;
			public IconPos(int x, int y) { m_posx = x; m_posy = y; }
		}

		// OK / NG ボタン: 表示状態と押されたか
		public class ConfirmButton
		{
			/// <summary>
			/// Only m_disp is stored; setDispFlag ignores its no and anim arguments.
			/// </summary>
			private bool m_disp;
			private bool m_selected;
			public void setDispFlag(int no, bool disp, bool anim)	{ m_disp = disp; }
			public bool isDisp()									{ return m_disp; }
			/// <summary>
			/// A press counts only while the button is shown, and isSelected then stays true until
			/// reset is called.
			/// </summary>
			public void select()									{ if (m_disp) m_selected = true; }
			public bool isSelected()								{ return m_selected; }
			public void reset()										{ m_selected = false; }
		}

		// 耐久度表示の数値ラベル
		public class DurabilityBar
		{
			public bool m_labelEnable;
			public void setLabelEnable(bool enable) { m_labelEnable = enable; }
		}

		// ブーストの一括使用のチェック欄
		public class SelectCheckBox
		{
			/// <summary>
			/// Flipped by itemTouchPlay on each touch of the row, unless disable is set.
			/// </summary>
			public bool			m_check;
			/// <summary>
			/// Set in makeBoostItemList from GameDataSet.checkUseItemLimit; while true, touches
			/// leave m_check as it is.
			/// </summary>
			public bool			disable;
			public ItemDataSet	m_itemDataSet;
		}

		// ---- メニューID ----
		public const int MID_CATEGORY_TOP					= 500;
		public const int MID_CATEGORY_ITEM					= 499;
		public const int MID_CATEGORY_EQUIP2				= 498;
		public const int MID_CATEGORY_DRESSUP				= 4100;
		public const int MID_DRESSUP_LIST					= 4000;
		public const int MID_CTG_ITEM_LIST					= 501;
		public const int MID_CTG_ITEM_SELECT				= 510;
		public const int MID_CTG_ITEM_EQUIP					= 511;
		public const int MID_CTG_ITEM_UNEQUIP				= 512;
		public const int MID_CTG_ITEM_USE					= 513;
		public const int MID_CTG_ITEM_DROP					= 514;
		public const int MID_CTG_ITEM_EQUIP_ERR				= 515;
		public const int MID_CTG_ITEM_DETAILS				= 516;
		public const int MID_CTG_ITEM_EQUIP_DU				= 517;
		public const int MID_CTG_ITEM_USE_ERROR_SIZE		= 518;
		public const int MID_CTG_ITEM_USE_ERROR_BUFF_LINE	= 519;
		public const int MID_CTG_ITEM_REPAIR_DIALOG			= 600;
		public const int MID_CTG_ITEM_EXCHANGE				= 700;
		public const int MID_ITEM_EQUIP_POINT				= 231;
		public const int MID_ITEM_EQUIP_ON					= 232;
		public const int MID_ITEM_EQUIP_OFF					= 233;
		public const int MID_CTG_ITEM_DU_COMP_SI			= 3000;
		public const int MID_CTG_ITEM_DU_SEP_EXEC			= 3001;
		public const int MID_CTG_DU_COMP_ITEM_SELECT		= 3002;
		public const int MID_CTG_DU_COMP_ITEM_SELECT_EXEC	= 3003;
		public const int MID_CTG_DU_COMP_ITEM_DETAILS		= 3004;
		public const int MID_CTG_DU_COMP_ITEM_SELECT_SP		= 3010;
		public const int MID_CTG_DU_COMP_ITEM_SELECT2_SP	= 3011;
		public const int MID_CTG_DU_COMP_ITEM_CONFIRM_SP	= 3012;
		public const int MID_CTG_DU_SEP_ITEM_SELECT_SP		= 3013;
		public const int MID_CTG_DU_SEP_ITEM_CONFIRM_SP		= 3014;
		public const int MID_CTG_DU_COMP_ITEM_CATEGORY_B	= 3015;
		public const int MID_CTG_DU_COMP_ITEM_CATEGORY_M	= 3016;
		public const int MID_CTG_DU_COMP_ITEM_LIST_B		= 3017;
		public const int MID_CTG_DU_COMP_ITEM_LIST_M		= 3018;
		public const int MID_CTG_DU_COMP_ITEM_INFO_B		= 3019;
		public const int MID_CTG_DU_COMP_ITEM_INFO_M		= 3020;
		public const int MID_CTG_BOOST_ITEM_SELECT			= 3030;

		// 画面の種類 (m_itemCase)
		public const int ITEMSCREEN_CASE_BOOSTLIST			= 16;
		// 1ボタンのダイアログのボタン名 (メッセージID)
		public const int ITEMSCREEN_CASE_BOOSTLISTSHORT		= 20;

		// 小ダイアログの幅
		public const int ITEMSUB_DIALOG_Y					= 308;

		// ドレスアップコマンド
		public const int ITEM_DRESS_UP_COMMAND_ID_COMP		= 0;
		public const int ITEM_DRESS_UP_COMMAND_ID_SEP		= 1;

		// カテゴリ番号: 上位バイトはアイテムのカテゴリ、下位バイトは部位 (0xff は全部)
		public const int DELIVERYBOX_CATEGORY				= 2048;

		// コマンドの結果待ち
		private const int WAIT_NONE							= 0;
		private const int WAIT_DRESSUP						= 1;
		private const int WAIT_EXCHANGE						= 2;
		/// <summary>
		/// Compared in proceed with the difference between two JavaSystem.currentTimeMillisStatic
		/// readings, the first taken when the wait starts.
		/// </summary>
		private const long WAIT_TIMEOUT						= 30000;

		// 一覧の並び (ListSlide)
		private const int LIST_X							= 0;
		private const int LIST_Y							= 150;
		private const int LIST_W							= 380;
		private const int LIST_H							= 300;
		private const int LIST_BUTTON_W						= 252;
		private const int LIST_BUTTON_H						= 68;
		private const int LIST_DISP_NUM						= 4;

		// ---- フィールド ----
		private InstanceManager		m_im;
		private GameDataSet			m_iGDS;
		private GameOptionDataSet	m_iGOP;
		private SendMessage			m_sendMessage;

		/// <summary>
		/// Set only by openLayer and cleared by closeLayer and baseMenuWindowAnimEnd; proceed, draw
		/// and every observer callback do nothing while it is false.
		/// </summary>
		private bool				m_bOpenFlag;
		/// <summary>
		/// Read through isReturnMenu: true when closing should go back to the calling menu, false
		/// when the window is closed outright.
		/// </summary>
		public bool					m_isReturnMenu;
		/// <summary>
		/// When true, openLayer keeps the menu stack, m_menuId and the dress-up picks and rebuilds
		/// the same menu, and closeLayer keeps m_menuData and m_selItemDataSet; each open clears it
		/// again.
		/// </summary>
		private bool				m_intactMode;
		/// <summary>
		/// Mode the layer was opened with (see the header table); it decides which screen proceed,
		/// draw, the sync callbacks and recvMessage talk to.
		/// </summary>
		private int					m_openParam;
		private int					m_baseWindowEndType;
		private bool				m_isOpenSS;

		private CBaseMenuWindow		m_baseMenuWindow;
		private ListSlide			m_itemSlider;
		/// <summary>
		/// Touch areas created in openLayer; only entries 5, 6 and 12 get positions there.
		/// </summary>
		private TouchRect[]			m_itemButton = new TouchRect[13];
		/// <summary>
		/// Index 0 is the right-hand close button, which closes the window; index 1 is the
		/// left-hand one, which goes back one menu or closes when the stack is empty.
		/// </summary>
		private CloseButton[]		m_itemClose = new CloseButton[2];
		private TouchRect			m_boostButton;
		private TouchRect			m_shortcutBoostButton;
		/// <summary>
		/// Remembers a scroll position for each m_itemCase; itemWindowSetUp restores it through
		/// posGet.
		/// </summary>
		private SlidePosStock		m_SlidePos = new SlidePosStock();
		private DurabilityBar		m_durabilityBar = new DurabilityBar();
		private ConfirmButton		buttonOK = new ConfirmButton();
		private ConfirmButton		buttonNG = new ConfirmButton();
		private IconPos				iconSP1 = new IconPos(28, 73);
		private IconPos				iconSP2 = new IconPos(28, 168);

		private UI_MessageDialog	m_msInfoDialog = new UI_MessageDialog();
		private UI_MessageDialog	m_msSellWarnDialog = new UI_MessageDialog();
		private UI_MessageDialog	m_msCommentDialog = new UI_MessageDialog();
		private UI_MessageDialog	m_infoDialog = new UI_MessageDialog();
		private UI_NumSelectDialog	m_numSelectDialog = new UI_NumSelectDialog();
		private UI_ItemInfoPanel	m_itemInfoPanel;
		private GameObject			m_equipWindowObj;
		/// <summary>
		/// Consumed once by openEquipWindow, which passes it to EquipWindowControl.initialize and
		/// then clears it.
		/// </summary>
		private bool				m_equipFromItem;		// アイテム一覧 (openParam 2) から装備画面へ来た

		// メニュー
		private MenuData[]			m_menuData;
		/// <summary>
		/// draw compares this reference with m_menuData and rebuilds the slider when they differ,
		/// so assigning a new m_menuData array is enough to refresh the list.
		/// </summary>
		private MenuData[]			m_sliderMenuData;			// 一覧 (ListSlide) を作ったときのメニュー
		/// <summary>
		/// Stack of MenuPushData; an empty stack makes the back button close the window.
		/// </summary>
		private Stack				m_menuStack = new Stack();
		private int					m_menuId;
		private int					m_menuPos;
		private int					m_menuPosPrev;
		/// <summary>
		/// First visible row, kept by adjustDispTopPos so that m_menuPos stays within m_dispNumMax
		/// rows from it.
		/// </summary>
		private int					m_dispTopPos;
		private int					m_dispTopPosPrev;
		private int					m_dispNumMax = 8;
		private bool				m_noSelect;
		private bool				m_dispMenu = true;
		private bool				isPrevWindow;
		private int					m_keyWait;
		private String				m_stTitle = new String();
		private String				m_stDressUpOKMessage = new String();
		private String				m_infoMsg;
		private float				m_infoTimer;
		private float				m_animTimer;
		private bool				m_tutorialFlag;

		// カテゴリと一覧
		private ItemCategory[]		m_categoryList;
		private ItemCategory[]		m_categoryList_normal;
		private ItemCategory[]		m_categoryList_item;
		private ItemCategory[]		m_categoryList_equip;
		/// <summary>
		/// Index into m_categoryList, not a category value; makeCategoryItemList reads
		/// m_categoryList[m_selCategory].m_category.
		/// </summary>
		private int					m_selCategory;
		/// <summary>
		/// Category row picked in the dress-up base or look category menu; compMenuListSet copies
		/// it into m_selCategory before filtering.
		/// </summary>
		private int					m_compCategory;
		private Vector				m_categoryItemList = new Vector();
		private int					m_itemCase;
		private bool				m_flagNoItem;
		private int					m_shortcutPalletNo;
		private SelectCheckBox[]	m_selectItemCheckBox;

		// 選択中のアイテム
		private ItemDataSet			m_selItemDataSet;
		private ItemDataSet			m_selItemDataSetDressUpComp;
		/// <summary>
		/// Base item (SP1) and look item (SP2) for the dress-up flow; onSyncItemListUpdate clears
		/// both once a command finishes, and onSyncItemListReload clears them together with the
		/// other picks.
		/// </summary>
		private ItemDataSet			m_selItemDataSetDressUpCompSP1;
		private ItemDataSet			m_selItemDataSetDressUpCompSP2;
		private ItemDataSet			m_tempEquipItem;			// 詳細表示で試着中のアイテム
		/// <summary>
		/// Index of the selected row; -1 until a row is picked.
		/// </summary>
		private int					m_selItemIdx = -1;
		private int					m_selEquip;
		private Vector				m_pointList = new Vector();
		private int					m_deleteItemNum;
		private int					m_dressUpMode;
		private int					m_compAndEquipMode;
		private int					m_exchangeMode;
		private int					m_itemListIndexListSelIdx = -1;
		private int					m_targetItemSelIdx = -1;
		/// <summary>
		/// Position of the item in the full item list when a dress-up is started from the item
		/// list; -1 otherwise, and closeLayer resets it.
		/// </summary>
		private int					m_itemScreenSelectItemNum = -1;
		private int					m_waitCommand = WAIT_NONE;
		private long				m_waitTimer;

		// 装備画面 (openParam 1, 8) が読む
		public int					selEquipPartIdx;
		public ItemDataSet			selEquipItemData;
		/// <summary>
		/// Ordered so that equip point p uses entry p - 1; drawEquipPointIcon draws only points 1
		/// to 8.
		/// </summary>
		public readonly GuiImageIndex.IMAGE_NO[] imgNoBodyList =
		{
			GuiImageIndex.IMAGE_NO.EQUIP_PARTS_R_HAND,
			GuiImageIndex.IMAGE_NO.EQUIP_PARTS_L_HAND,
			GuiImageIndex.IMAGE_NO.EQUIP_PARTS_HEAD,
			GuiImageIndex.IMAGE_NO.EQUIP_PARTS_BODY,
			GuiImageIndex.IMAGE_NO.EQUIP_PARTS_LEG,
			GuiImageIndex.IMAGE_NO.EQUIP_PARTS_BACK,
			GuiImageIndex.IMAGE_NO.EQUIP_PARTS_SHOULDER,
			GuiImageIndex.IMAGE_NO.EQUIP_PARTS_RING,
		};

		/// <summary>
		/// Builds both category sets once; openLayer then chooses which one is active.
		/// </summary>
		public CItemWindow()
		{
			// 名前と説明は makeWindow が Util.getGameMessage で引く
			m_categoryList_item = new ItemCategory[]
			{
				new ItemCategory(560, 561, 512, true),					// 回復
				new ItemCategory(562, 563, 767, true),					// 便利
				new ItemCategory(564, 565, 0, true),					// その他
				new ItemCategory(566, 567, 256, true),					// 装備品
				new ItemCategory(568, 569, 511, true),					// ドレスアップ
				new ItemCategory(570, 574, DELIVERYBOX_CATEGORY, true),	// 預かり所
			};
			// One entry per equip slot except one; the value 0x100 | (i + 1) gives kind 1 and part
			// i + 1 (i = 0 gives 0x101), so matchCategory filters equipment by that part.
			m_categoryList_equip = new ItemCategory[GameDataSet.ITEM_EQUIP_SLOT_MAX - 1];
			for (int i = 0; i < m_categoryList_equip.Length; i++)
			{
				m_categoryList_equip[i] = new ItemCategory(550 + i, 550 + i, 0x100 | (i + 1), true);
			}
			// Both fields refer to the same array, so a change through either one is seen by both.
			m_categoryList_normal = m_categoryList_equip;
			m_categoryList = m_categoryList_item;
		}

		// ---- IExclusiveLayer ----
		public int getType()					{ return GameDataSet.CTRLMODE_ITEM_WINDOW; }
		public String getTypeName()				{ return new String("ItemWindow"); }
		public bool isOpenLayer()				{ return m_bOpenFlag; }
		public bool isReturnMenu()				{ return m_isReturnMenu; }

		/// <summary>
		/// Returns false if the layer is already open or the game data is missing. Modes 1, 2 and 8
		/// open an NGUI prefab and stop there; the other modes build the base menu window, its
		/// buttons and touch areas, then either rebuild the kept menu (intact mode) or pick the
		/// first menu from the mode.
		/// </summary>
		public bool openLayer(int param)
		{
			if (m_bOpenFlag)
			{
				return false;
			}
			m_im = InstanceManager.getInstance();
			m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
			m_iGOP = (GameOptionDataSet)m_im.getInstance(INSTANCEID.GAMEOPTIONDATASET);
			m_sendMessage = (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);
			if (m_iGDS == null)
			{
				return false;
			}
			// Registers for item-list notifications on every open; the handlers return at once
			// while the layer is closed.
			m_iGDS.m_syncItemManager.addObserver(this);

			m_openParam = param;
			m_isReturnMenu = true;
			m_bOpenFlag = true;
			m_isOpenSS = false;
			m_baseWindowEndType = 0;
			m_waitCommand = WAIT_NONE;
			initInfoMessage();

			// Runs before the NGUI branch, so a non-intact open of the equip screens also starts
			// from an empty menu stack.
			if (!m_intactMode)
			{
				m_menuStack = new Stack();
				m_menuId = 0;
				m_menuPos = 0;
				m_selItemDataSetDressUpCompSP1 = null;
				m_selItemDataSetDressUpCompSP2 = null;
			}

			if (param == 1 || param == 2 || param == 8)
			{
				openEquipWindow(param);
				// The NGUI screens do not keep menu state, so intact mode is cleared here as well.
				m_intactMode = false;
				return true;
			}

			// The window animates unless the option data says otherwise; with no option data it
			// animates.
			m_baseMenuWindow = new CBaseMenuWindow(m_iGOP == null || m_iGOP.isAnimation());
			m_baseMenuWindow.init();
			m_baseMenuWindow.setOpen();
			for (int i = 0; i < m_itemClose.Length; i++)
			{
				m_itemClose[i] = new CloseButton();
			}
			m_itemClose[0].setupRight(m_baseMenuWindow.getBaseObject(), 382, 1);
			m_itemClose[1].setup(m_baseMenuWindow.getBaseObject(), -4, 1);
			// タッチ枠: 5 は合成の下 (元)、6 は上 (見た目)、12 はショップ。ほかはブーストとその登録
			for (int i = 0; i < m_itemButton.Length; i++)
			{
				m_itemButton[i] = new TouchRect("ItemButton" + i, m_baseMenuWindow.getBaseObject());
			}
			m_itemButton[5].setPos(iconSP1.m_posx, iconSP1.m_posy, 324, 80);
			m_itemButton[6].setPos(iconSP2.m_posx, iconSP2.m_posy, 324, 80);
			m_itemButton[12].setPos(8, 452, 120, 50);
			m_boostButton = new TouchRect("BoostButton", m_baseMenuWindow.getBaseObject());
			m_boostButton.setPos(10, 60, 293, 55);
			m_shortcutBoostButton = new TouchRect("ShortcutBoostButton", m_baseMenuWindow.getBaseObject());
			m_shortcutBoostButton.setPos(306, 60, 64, 55);

			if (m_intactMode)
			{
				// 別のウインドウから戻った: 同じメニューを作り直す
				m_intactMode = false;
				// m_menuId is saved and zeroed before makeWindow, the same way
				// returnCategoryWindow, compInfoPlay and openDressUpFromItem clear it before
				// rebuilding a menu.
				int menuId = m_menuId;
				m_menuId = 0;
				makeWindow(menuId);
				return true;
			}

			// 合成・分離は装備品のカテゴリから選ぶ
			m_categoryList = m_categoryList_item;
			// Index 3 of m_categoryList_item is the 256 entry (kind 1, part 0).
			m_selCategory = 3;
			switch (param)
			{
				case 3:		makeWindow(MID_CATEGORY_TOP);					break;
				case 5:		makeWindow(MID_CTG_DU_COMP_ITEM_SELECT_SP);		break;
				case 6:		makeWindow(MID_CTG_DU_SEP_ITEM_SELECT_SP);		break;
				case 7:		makeWindow(MID_CTG_BOOST_ITEM_SELECT);			break;
				// Mode 0 and any other mode not listed start at the item category menu.
				default:	makeWindow(MID_CATEGORY_ITEM);					break;
			}
			return true;
		}

		// NGUI の画面を開く: 装備画面 (1)、アイテム一覧 (2、操作は CItemSimpleWindow が受ける)、ドレスアップ装備画面 (8)
		private void openEquipWindow(int param)
		{
			GameObject root = GameObject.Find("UI Root");
			// Mode 8 loads the dress-up equip prefab and mode 2 the item window; every other value
			// falls back to the equip window prefab.
			string path = (param == 8) ? "prefabs/ekoNGUI/EquipDressupWindow" : (param == 2) ? "prefabs/ekoNGUI/ItemWindow" : "prefabs/ekoNGUI/EquipWindow";
			// The prefab is added as a child of the scene's "UI Root" object; m_equipWindowObj
			// owns it until ChangeEquipMode or closeLayer destroys it.
			m_equipWindowObj = NGUITools.AddChild(root, Resources.Load(path) as GameObject);
			switch (param)
			{
				case 1:		m_equipWindowObj.GetComponent<EquipWindowControl>().initialize(m_equipFromItem);	break;
				case 2:		m_iGDS.m_itemSimpleWindow.open(m_equipWindowObj.GetComponent<ItemWindowControl>());	break;
				case 8:		m_equipWindowObj.GetComponent<EquipDressupWindowControl>().initialize();			break;
			}
			m_equipFromItem = false;
		}

		// アイテム一覧で選んだ装備品を装備画面で見せる (装備画面の「戻る」でアイテム一覧へ戻る)
		public void openEquipFromItem(ItemDataSet itemDataSet)
		{
			// closeLayer may clear selEquipItemData and selEquipPartIdx through
			// renewCharaModelEquip, so the new values are set only after it. m_equipFromItem must
			// be set before the reopen because openEquipWindow reads it.
			closeLayer();
			selEquipItemData = itemDataSet;
			selEquipPartIdx = itemDataSet.convEquipPoint(itemDataSet.nSrcEquipPointBit) - 1;
			m_equipFromItem = true;
			m_iGDS.openItemWindow(1);
		}

		// アイテム一覧で選んだアイテムをドレスアップ合成 (5) か分離 (6) の確認から始める (やめるとアイテム一覧へ戻る)
		public void openDressUpFromItem(int param, ItemDataSet itemDataSet)
		{
			// The layer is reopened with the dress-up mode first, which builds that mode's first
			// menu; the selection and menu set afterwards replace it. Mode 5 starts at the look
			// pick with the item as base; mode 6 goes straight to the separation confirm.
			closeLayer();
			m_iGDS.openItemWindow(param);
			m_itemScreenSelectItemNum = m_iGDS.indexOfItemDataSet(itemDataSet.lItemId);
			m_selItemDataSet = itemDataSet;
			m_selItemDataSetDressUpCompSP1 = itemDataSet;
			m_menuId = 0;
			makeWindow(param == 5 ? MID_CTG_DU_COMP_ITEM_SELECT2_SP : MID_CTG_DU_SEP_ITEM_CONFIRM_SP);
		}

		// 装備画面とドレスアップ装備画面を切り替える
		public void ChangeEquipMode(int param)
		{
			// The current prefab is destroyed first so that only one equip screen exists at a
			// time.
			if (m_equipWindowObj != null)
			{
				Object.Destroy(m_equipWindowObj);
				m_equipWindowObj = null;
			}
			// m_openParam must change before the rebuild, since recvMessage and
			// onSyncItemListUpdate choose the control type from it.
			m_openParam = param;
			openEquipWindow(param);
		}

		/// <summary>
		/// Releases everything openLayer created: the mode 2 window, the NGUI prefab, the four
		/// dialogs, the base window, the close buttons and the slider. Menu data and the selected
		/// item are kept only in intact mode. Returns at once when already closed.
		/// </summary>
		public void closeLayer()
		{
			if (!m_bOpenFlag)
			{
				return;
			}
			m_bOpenFlag = false;
			if (m_openParam == 2)
			{
				m_iGDS.m_itemSimpleWindow.close();
			}
			if (m_equipWindowObj != null)
			{
				Object.Destroy(m_equipWindowObj);
				m_equipWindowObj = null;
			}
			m_itemScreenSelectItemNum = -1;
			m_msInfoDialog.Close();
			m_msSellWarnDialog.Close();
			m_msCommentDialog.Close();
			m_infoDialog.Close();
			if (m_baseMenuWindow != null)
			{
				m_baseMenuWindow.setClose();
				m_baseMenuWindow = null;
			}
			for (int i = 0; i < m_itemClose.Length; i++)
			{
				// The Delete helpers' return value replaces each field, which is how the released
				// objects are dropped.
				m_itemClose[i] = Delete.delete_CloseButton(m_itemClose[i]);
			}
			m_itemSlider = Delete.delete_ListSlide(m_itemSlider);
			// A try-on left from a detail view is ended here, and the equip screen selection is
			// cleared with it.
			if (clearTempEquipInfoList())
			{
				renewCharaModelEquip();
			}
			if (!m_intactMode)
			{
				m_menuData = null;
				m_selItemDataSet = null;
			}
		}

		public void exitLayer()
		{
			closeLayer();
		}

		// 別のウインドウへ移っても状態を残す (戻ったとき同じメニューを開き直す)
		public void setIntactMode(bool intact)	{ m_intactMode = intact; }
		public void clearIntactMode()			{ m_intactMode = false; }

		// 閉じる (keep が false なら状態も捨てる)
		private void closeLayerIntactMode(bool keep)
		{
			// Intact mode has to be set before closeLayer, which reads it to decide whether menu
			// data survives.
			m_intactMode = keep;
			m_isReturnMenu = false;
			closeLayer();
		}

		/// <summary>
		/// Runs once per frame while open: advances the animation timer and the base window,
		/// updates the info message, and ends a pending command wait once it runs past
		/// WAIT_TIMEOUT. Returns whether the layer is still open.
		/// </summary>
		public bool proceed(float oneFrameSpeed)
		{
			if (!m_bOpenFlag)
			{
				return false;
			}
			m_animTimer += Time.deltaTime;
			if (m_baseMenuWindow != null)
			{
				m_baseMenuWindow.proceed();
			}
			updateInfoMessage();
			// コマンドの結果が来ないまま時間切れ
			if (m_waitCommand != WAIT_NONE && JavaSystem.currentTimeMillisStatic() - m_waitTimer > WAIT_TIMEOUT)
			{
				m_waitCommand = WAIT_NONE;
				setInfoMessage(Util.getGameMessage(16));
			}
			return m_bOpenFlag;
		}

		/// <summary>
		/// Draws nothing for the NGUI modes, which have no base window. Top-level cases 0 and 15
		/// use menuTopDraw, modes 5 and 6 use itemCtgDraw, and the rest use itemDraw; all run
		/// inside a GuiManager setting that is popped at the end.
		/// </summary>
		public void draw(drawLib.Graphics g)
		{
			if (!m_bOpenFlag || m_baseMenuWindow == null)
			{
				return;
			}
			// メニューが作り直されていたら一覧も合わせる
			if (m_itemSlider == null || m_sliderMenuData != m_menuData)
			{
				itemWindowSetUp(m_itemCase);
			}
			GuiManPushData push = GuiManager.pushSetting("drawLib", 3700, m_baseMenuWindow.getBaseObject());
			m_baseMenuWindow.draw();
			if (m_itemCase == 0 || m_itemCase == 15)
			{
				menuTopDraw(g);
			}
			else if (m_openParam == 5 || m_openParam == 6)
			{
				itemCtgDraw(g);
			}
			else
			{
				itemDraw(g);
			}
			drawInfoMessage(190, 440, 30, GuiManager.ANC_CC);
			GuiManager.popSetting(push);
		}

		/// <summary>
		/// Rebuilds the slider for the current case so its layout follows the new orientation; it
		/// does nothing before the first slider exists.
		/// </summary>
		public void rotateSetting()
		{
			if (m_itemSlider != null)
			{
				itemWindowSetUp(m_itemCase);
			}
		}

		// ---- ISyncItemManagerObserver ----
		// 所持品が変わった: 結果待ちを終え、一覧を作り直す
		public void onSyncItemListUpdate(SyncItemManager.ItemListType itemListType, int reqNo)
		{
			if (!m_bOpenFlag || itemListType != SyncItemManager.ItemListType.ITEM_LIST_ITEMBOX)
			{
				return;
			}
			if (m_openParam == 2)
			{
				m_iGDS.m_itemSimpleWindow.onItemListUpdate();
				return;
			}
			if (m_equipWindowObj != null)
			{
				if (m_openParam == 1)
				{
					m_equipWindowObj.GetComponent<EquipWindowControl>().syncItemListNotify();
				}
				else
				{
					m_equipWindowObj.GetComponent<EquipDressupWindowControl>().syncItemListNotify();
				}
				return;
			}
			if (m_waitCommand != WAIT_NONE)
			{
				// The kind is copied before clearing, so the message choice below still sees which
				// command finished.
				int wait = m_waitCommand;
				m_waitCommand = WAIT_NONE;
				if (wait == WAIT_DRESSUP && m_stDressUpOKMessage.Length() > 0)
				{
					setInfoMessage(m_stDressUpOKMessage);
				}
				// Both dress-up picks may refer to items the command used up, so they are cleared
				// before any menu is rebuilt.
				m_selItemDataSetDressUpCompSP1 = null;
				m_selItemDataSetDressUpCompSP2 = null;
				if (m_openParam == 5 || m_openParam == 6)
				{
					int menuId = (m_openParam == 5) ? MID_CTG_DU_COMP_ITEM_SELECT_SP : MID_CTG_DU_SEP_ITEM_SELECT_SP;
					m_menuStack = new Stack();
					m_menuId = 0;
					makeWindow(menuId);
				}
				else
				{
					returnCategoryWindow(true);
				}
				return;
			}
			// 一覧を表示中なら中身を作り直す (選択位置はそのまま)
			if (m_menuId == MID_CTG_ITEM_LIST || m_menuId == MID_CTG_DU_COMP_ITEM_SELECT_SP || m_menuId == MID_CTG_DU_SEP_ITEM_SELECT_SP)
			{
				// The cursor is kept when it still fits: with pos 5 and a rebuilt list of 3 rows
				// it falls back to 0.
				int pos = m_menuPos;
				makeCategoryItemList();
				makeCategoryItemListMenu(MID_CTG_ITEM_SELECT);
				m_menuPos = (m_menuData != null && pos < m_menuData.Length) ? pos : 0;
				onMenuChanged();
			}
			else if (m_selItemDataSet != null)
			{
				// Replaces the held reference with the instance now in the item list; if the ID is
				// no longer found, the result of findItemDataSet is stored as it is.
				m_selItemDataSet = m_iGDS.findItemDataSet(m_selItemDataSet.lItemId);
			}
		}

		// 同期がずれた (SyncItemManager が送り直しを頼む): 所持品が届き直すまで選択を捨て、一覧から開き直す
		public void onSyncItemListReload(SyncItemManager.ItemListType itemListType)
		{
			if (!m_bOpenFlag || itemListType != SyncItemManager.ItemListType.ITEM_LIST_ITEMBOX)
			{
				return;
			}
			m_waitCommand = WAIT_NONE;
			m_selItemDataSet = null;
			m_selItemDataSetDressUpComp = null;
			m_selItemDataSetDressUpCompSP1 = null;
			m_selItemDataSetDressUpCompSP2 = null;
			if (m_menuId != MID_CATEGORY_ITEM && m_menuId != MID_CATEGORY_TOP && m_menuId != MID_CATEGORY_EQUIP2)
			{
				returnCategoryWindow(true);
			}
		}

		// 詳細のないアイテムがある: リストを送り直してもらう (詳細付きで届く)
		public void onSyncItemListDetailLoad(SyncItemManager.ItemListType itemListType, long[] loadIds)
		{
			if (m_bOpenFlag && m_sendMessage != null && loadIds != null && loadIds.Length > 0)
			{
				m_sendMessage.clientItemListRequest((int)itemListType);
			}
		}

		// ---- 受信: アイテムコマンドとドレスアップの結果、リンクセット ----
		public void registerRecvMessage(RecvMessage rm)
		{
			int[] ids = { PROTOCOL_ID.SV_ITEM_COMMAND_RESULT, PROTOCOL_ID.SV_ITEM_DRESS_UP_COMMAND_RESULT, PROTOCOL_ID.SV_ITEM_EXCHANGE_RESULT,
				PROTOCOL_ID.SV_DRESSUP_LINK_COMMAND_RESULT, PROTOCOL_ID.SV_DRESSUP_LINK_SET_NAME_NOTIFY, PROTOCOL_ID.SV_JOB_SELECT_LINK_SET_NOTIFY,
				PROTOCOL_ID.SV_JOB_LINK_SET_CHANGE_RESULT, PROTOCOL_ID.SV_DRESSUP_LINK_SET_NAME_CHANGE_RESULT };
			foreach (int id in ids)
			{
				rm.addRecvProcMap(id, this, GameDataSet.GAMEMODE.MAIN, "CItemWindow");
			}
		}

		// SV_ITEM_COMMAND_RESULT: int command, int result (負はエラー)
		// SV_ITEM_DRESS_UP_COMMAND_RESULT: int command, int result / SV_ITEM_EXCHANGE_RESULT: int result
		// SV_DRESSUP_LINK_COMMAND_RESULT: int result
		// SV_DRESSUP_LINK_SET_NAME_NOTIFY: int n, n x { int linkSetId, String name }
		// SV_JOB_SELECT_LINK_SET_NOTIFY: int n, n x { int jobId, int linkSetId }
		// SV_JOB_LINK_SET_CHANGE_RESULT: int result, int jobId, int linkSetId
		// SV_DRESSUP_LINK_SET_NAME_CHANGE_RESULT: int result, int linkSetId, String name
		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			EquipWindowControl equip = (m_equipWindowObj == null || m_openParam != 1) ? null : m_equipWindowObj.GetComponent<EquipWindowControl>();
			EquipDressupWindowControl dressUp = (m_equipWindowObj == null || m_openParam != 8) ? null : m_equipWindowObj.GetComponent<EquipDressupWindowControl>();
			switch (protocolType)
			{
				case PROTOCOL_ID.SV_ITEM_COMMAND_RESULT:
				{
					int command = binAdp.readInt32();
					ItemCommandResult result = (ItemCommandResult)binAdp.readInt32();
					if (equip != null) equip.recvItemCommandResult(command, result);
					if (dressUp != null) dressUp.recvItemCommandResult(command, result);
					break;
				}
				case PROTOCOL_ID.SV_ITEM_DRESS_UP_COMMAND_RESULT:
				case PROTOCOL_ID.SV_ITEM_EXCHANGE_RESULT:
				{
					if (protocolType == PROTOCOL_ID.SV_ITEM_DRESS_UP_COMMAND_RESULT)
					{
						// The command field is read and thrown away so that the next read gets the
						// result.
						binAdp.readInt32();
					}
					// 失敗したら結果待ちをやめて知らせる (成功は所持品の更新で終わる)
					if (binAdp.readInt32() < 0 && m_waitCommand != WAIT_NONE)
					{
						m_waitCommand = WAIT_NONE;
						setInfoMessage(Util.getGameMessage(1781));
					}
					break;
				}
				case PROTOCOL_ID.SV_DRESSUP_LINK_COMMAND_RESULT:
				{
					int result = binAdp.readInt32();
					if (dressUp != null) dressUp.recvDressUpLinkCommandResult(result);
					break;
				}
				case PROTOCOL_ID.SV_DRESSUP_LINK_SET_NAME_NOTIFY:
				{
					// The notice carries the full set, so the map is emptied first and filled
					// again; names missing from the notice disappear. For example, n = 2 gives two
					// ID and name pairs.
					gds.m_dressupSlotNameList.Clear();
					for (int n = binAdp.readInt32(); n > 0; n--)
					{
						int linkSetId = binAdp.readInt32();
						gds.m_dressupSlotNameList[linkSetId] = binAdp.readString().ToString();
					}
					break;
				}
				case PROTOCOL_ID.SV_JOB_SELECT_LINK_SET_NOTIFY:
				{
					for (int n = binAdp.readInt32(); n > 0; n--)
					{
						int jobId = binAdp.readInt32();
						int linkSetId = binAdp.readInt32();
						// Job IDs outside the array are skipped, but their link-set values have
						// still been read, which keeps the stream aligned.
						if (jobId >= 0 && jobId < gds.m_myStatus.m_jobLinkSetId.Length) gds.m_myStatus.m_jobLinkSetId[jobId] = linkSetId;
					}
					break;
				}
				case PROTOCOL_ID.SV_JOB_LINK_SET_CHANGE_RESULT:
				{
					int result = binAdp.readInt32();
					int jobId = binAdp.readInt32();
					int linkSetId = binAdp.readInt32();
					// The stored link set changes only when result >= 0 and the job ID is in
					// range, but the result is always published and the communication flag always
					// cleared so the waiting dress-up screen can continue.
					if (result >= 0 && jobId >= 0 && jobId < gds.m_myStatus.m_jobLinkSetId.Length) gds.m_myStatus.m_jobLinkSetId[jobId] = linkSetId;
					gds.m_dressupApiResult = result;
					gds.m_dressupApiCommunication = false;
					break;
				}
				case PROTOCOL_ID.SV_DRESSUP_LINK_SET_NAME_CHANGE_RESULT:
				{
					int result = binAdp.readInt32();
					int linkSetId = binAdp.readInt32();
					String name = binAdp.readString();
					// Like the job case, the name is stored only on success, while the result and
					// the communication flag are set in both cases.
					if (result >= 0) gds.m_dressupSlotNameList[linkSetId] = name.ToString();
					gds.m_dressupApiResult = result;
					gds.m_dressupApiCommunication = false;
					break;
				}
			}
		}

		// 受信の他の形は使わない
		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}

		// ---- 描画の補助 (描画役の代役へ渡す) ----
		private void priAdd()			{ GuiManager.addBasePriority(1); }
		private void priAdd(int add)	{ GuiManager.addBasePriority(add); }

		/// <summary>
		/// Draws the row text through the slider and, for worn items, the equip mark 8 pixels left
		/// of the text, one priority step above it.
		/// </summary>
		private void drawSliderButtonName(ListSlide slider, int i, String name, int color, int x, int y, int prio, bool equipFlag)
		{
			slider.buttonMsg(i, name, color, x, y, prio);
			if (equipFlag)
			{
				slider.imageDraw(i, GuiImageIndex.IMAGE_NO.EQUIP_MARK_LEFT, x - 8, y, prio + 1);
			}
		}

		/// <summary>
		/// Draws a base plate at (-60, 3) and the item icon 4 pixels inside it at (-56, 7), each
		/// one priority step higher. The icon number comes from DrawItemUtility, using the
		/// thumbnail option when option data exists; a null item draws nothing.
		/// </summary>
		private void itemIconDraw(int i, ItemDataSet itemDataSet, int prio)
		{
			if (itemDataSet == null)
			{
				return;
			}
			bool thumb = m_iGOP != null && m_iGOP.isThumbnail();
			m_itemSlider.imageDraw(i, GuiImageIndex.IMAGE_NO.ICON_OTHER_BASE2, -60, 3, prio + 1);
			m_itemSlider.imageDraw(i, (GuiImageIndex.IMAGE_NO)DrawItemUtility.getItemIconNo(m_iGDS, itemDataSet, true, thumb), -56, 7, prio + 2);
		}

		/// <summary>
		/// Same plate and icon layout as itemIconDraw, for a given image, with fixed priorities 1
		/// and 2.
		/// </summary>
		private void othersIconDraw(int i, GuiImageIndex.IMAGE_NO imageNo)
		{
			m_itemSlider.imageDraw(i, GuiImageIndex.IMAGE_NO.ICON_OTHER_BASE2, -60, 3, 1);
			m_itemSlider.imageDraw(i, imageNo, -56, 7, 2);
		}

		// 装備部位の絵
		private void drawEquipPointIcon(int i, ItemDataSet itemDataSet)
		{
			if (itemDataSet == null)
			{
				return;
			}
			// The equip point is 1-based; for example point 3 draws imgNoBodyList[2], and values
			// outside 1 to 8 draw nothing.
			int point = itemDataSet.convEquipPoint(itemDataSet.nSrcEquipPointBit);
			if (point >= 1 && point <= imgNoBodyList.Length)
			{
				m_itemSlider.imageDraw(i, imgNoBodyList[point - 1], 200, 4, 3);
			}
		}

		private bool drawThumbnailImage(ItemDataSet itemDataSet, ListSlide slider, int i, int x, int y)
		{
			return DrawItemUtility.drawThumbnailImage(m_iGDS, itemDataSet, false, slider, i, 0, x, y, m_iGOP != null && m_iGOP.isThumbnail(), 2);
		}

		// 表示中の行のアイテムで詳細のないものを取りに行く
		private void downloadDispThumnail(ListSlide slider)
		{
			if (m_categoryItemList == null || m_categoryItemList.size() == 0)
			{
				return;
			}
			int start = slider.m_listSliderUD.counter;
			int end = System.Math.Min(slider.m_listSliderUD.disp_end, m_categoryItemList.size());
			System.Collections.Generic.List<long> ids = new System.Collections.Generic.List<long>();
			for (int i = start; i < end; i++)
			{
				ItemDataSet ids1 = (ItemDataSet)m_categoryItemList.elementAt(i);
				if (ids1 != null && !ids1.bDetailInfo)
				{
					ids.Add(ids1.lItemId);
				}
			}
			if (ids.Count > 0)
			{
				m_iGDS.m_syncItemManager.loadItemDetail(SyncItemManager.ItemListType.ITEM_LIST_ITEMBOX, ids.ToArray(), ids.Count);
			}
		}

		// 開いているダイアログを描く
		private void itemDialogDraw(drawLib.Graphics g)
		{
			priAdd(10);
			if (m_msCommentDialog.IsOpen())
			{
				m_msCommentDialog.Draw(g, false, Utilwl3d.DISPLAY_COFS_X, Utilwl3d.DISPLAY_COFS_Y);
			}
			if (m_msSellWarnDialog.IsOpen())
			{
				m_msSellWarnDialog.Draw(g, false, Utilwl3d.DISPLAY_COFS_X, Utilwl3d.DISPLAY_COFS_Y);
			}
			if (m_msInfoDialog.IsOpen())
			{
				m_msInfoDialog.Draw(g, false, Utilwl3d.DISPLAY_COFS_X, Utilwl3d.DISPLAY_COFS_Y);
			}
			if (m_infoDialog.IsOpen())
			{
				m_infoDialog.Draw(g, false, Utilwl3d.DISPLAY_COFS_X, Utilwl3d.DISPLAY_COFS_Y);
			}
		}

		// ---- 操作の補助 ----
		private void keyWaitSet(int frames)		{ m_keyWait = frames; }

		// 確認の OK / NG に答える: 決定キーで OK、戻るキー (Escape) で NG を押す (出ているときだけ)
		private void confirmButtonPlay(MultiKeyInput mkeyInp)
		{
			if (mkeyInp.oneCheckKey(20))
			{
				buttonOK.select();
			}
			else if (mkeyInp.oneCheckKey(37))
			{
				buttonNG.select();
			}
		}

		// 操作待ちのフレームを消化する (待っている間は true)
		private bool itemDialogPlay(MultiKeyInput mkeyInp)
		{
			if (m_keyWait > 0)
			{
				m_keyWait--;
				return true;
			}
			return false;
		}

		private bool isItemConnectFlg()				{ return m_waitCommand != WAIT_NONE; }
		/// <summary>
		/// Marks a dress-up or exchange command as pending and starts the timer read by proceed.
		/// </summary>
		private void waitDressUpCommandResult()		{ m_waitCommand = WAIT_DRESSUP; m_waitTimer = JavaSystem.currentTimeMillisStatic(); }
		private void waitExchangeCommandResult()	{ m_waitCommand = WAIT_EXCHANGE; m_waitTimer = JavaSystem.currentTimeMillisStatic(); }

		// 開くアニメーション中 (その間は操作を受けない)
		private bool baseMenuWindowAnimPlay()
		{
			return m_baseMenuWindow != null && !m_baseMenuWindow.isActive();
		}

		// 閉じる (使ったアイテムのターゲット選択へ移る)
		private void baseMenuWindowAnimEnd()
		{
			m_isReturnMenu = false;
			m_bOpenFlag = false;
		}

		/// <summary>
		/// Scrolls the view just far enough to show the cursor: with 8 visible rows, top 0 and
		/// cursor 10, the top becomes 10 - 8 + 1 = 3. A cursor above the top moves the top up to
		/// it, and the result never goes below 0.
		/// </summary>
		private void adjustDispTopPos()
		{
			if (m_menuPos < m_dispTopPos)
			{
				m_dispTopPos = m_menuPos;
			}
			else if (m_menuPos >= m_dispTopPos + m_dispNumMax)
			{
				m_dispTopPos = m_menuPos - m_dispNumMax + 1;
			}
			if (m_dispTopPos < 0)
			{
				m_dispTopPos = 0;
			}
		}

		private void dialogPosSet(UI_MessageDialog dialog)
		{
			dialogPosSet(dialog, ITEMSUB_DIALOG_Y, 100);
		}

		/// <summary>
		/// Centres the dialog horizontally in the 380-wide window at height 80: a width of 308
		/// gives x = (380 - 308) / 2 = 36.
		/// </summary>
		private void dialogPosSet(UI_MessageDialog dialog, int w, int h)
		{
			dialog.SetXY((380 - w) / 2, 80);
			dialog.SetSize(w, h);
		}

		// ---- 選択 ----
		// カーソルが動いた: 選んでいるカテゴリやアイテムを合わせる
		private void onMenuChanged()
		{
			if (m_menuData == null || m_menuPos < 0 || m_menuPos >= m_menuData.Length)
			{
				return;
			}
			switch (m_menuId)
			{
				case MID_CATEGORY_TOP:
				case MID_CATEGORY_ITEM:
				case MID_CATEGORY_EQUIP2:
				case MID_CATEGORY_DRESSUP:
					// The cursor becomes the category index only while it fits the active category
					// set.
					if (m_categoryList != null && m_menuPos < m_categoryList.Length)
					{
						m_selCategory = m_menuPos;
					}
					break;
				case MID_CTG_ITEM_LIST:
				case MID_DRESSUP_LIST:
				case MID_CTG_DU_COMP_ITEM_SELECT_SP:
				case MID_CTG_DU_SEP_ITEM_SELECT_SP:
				case MID_CTG_BOOST_ITEM_SELECT:
					// On the "none" row of an empty list this stores null, because getItemDataSet
					// finds nothing at index 0.
					m_selItemDataSet = getItemDataSet(m_menuPos);
					m_selItemIdx = m_menuPos;
					break;
				case MID_CTG_ITEM_DU_COMP_SI:
				case MID_CTG_DU_COMP_ITEM_SELECT2_SP:
					m_selItemDataSetDressUpComp = getItemDataSet(m_menuPos);
					break;
			}
		}

		// 一覧の idx 番のアイテム
		private ItemDataSet getItemDataSet(int idx)
		{
			// Returns null for any index outside the current filtered list instead of failing.
			if (m_categoryItemList == null || idx < 0 || idx >= m_categoryItemList.size())
			{
				return null;
			}
			return (ItemDataSet)m_categoryItemList.elementAt(idx);
		}

		// 装備できるか (クラス、性別、レベル)
		private bool equipCheck(ItemDataSet itemDataSet)
		{
			// Checks the item's equip limits against the player's level, sex bits and class bits.
			return itemDataSet.checkEquipLimit(m_iGDS.m_myStatus.GetLevel(), m_iGDS.m_myStatus.GetSexBit(), m_iGDS.m_myStatus.GetClassBit());
		}

		// i 行目のアイテムが使えるか (ショートカット登録の印)
		private bool itemUseCheck(int i)
		{
			// True only for usable items that are none of the three kit types.
			ItemDataSet itemDataSet = getItemDataSet(i);
			return itemDataSet != null && itemDataSet.nCategory == GameDataSet.ITEM_CATEGORY_USE
				&& !itemDataSet.isDressUpKit() && !itemDataSet.isRepairKit() && !itemDataSet.isForgeKit();
		}

		// 売却で警告するアイテムか
		public bool checkRareItem(ItemDataSet itemDataSet)
		{
			// An item counts as rare when getItemSellWarnMessage returns a non-empty text for it.
			return getItemSellWarnMessage(itemDataSet).Length() > 0;
		}

		// ---- 一覧の組み立て ----
		// カテゴリ番号にアイテムが入るか (CItemSimpleWindow のフッターも同じカテゴリ番号)
		internal static bool matchCategory(ItemDataSet ids, int category)
		{
			if (category == CItemSimpleWindow.CATEGORY_SELL)
			{
				return (ids.nFlag & GameDataSet.ITEM_FLAG_NOSELL) == 0 && ids.nEquipPoint == 0 && ids.nLockState != Def.LOCK;
			}
			int kind = category >> 8;
			int low = category & 0xff;
			if (kind == GameDataSet.ITEM_CATEGORY_EQUIP)
			{
				if (!ids.isCategoryEquip())
				{
					return false;
				}
				if (low == 0)
				{
					return true;
				}
				if (low == 0xff)
				{
					return ids.isDressUpFlag();
				}
				return (ids.nSrcEquipPointBit & ids.convEquipPointBit(low)) != 0;
			}
			if (kind == GameDataSet.ITEM_CATEGORY_USE)
			{
				if (ids.nCategory != GameDataSet.ITEM_CATEGORY_USE)
				{
					return false;
				}
				// An item heals if it restores HP or MP; for example 512 (part 0) lists healing
				// items and 767 (part 0xff) lists the others.
				bool heal = ids.nUseHealHp > 0 || ids.nUseHealMp > 0;
				return (low == 0) ? heal : !heal;
			}
			if (category == 0xff)
			{
				return ids.isDressUpFlag();
			}
			// Only category 0 reaches here for normal items; any value not handled above matches
			// nothing.
			return category == 0 && ids.nCategory == GameDataSet.ITEM_CATEGORY_NORMAL;
		}

		// 選んでいるカテゴリのアイテムを並べる
		private void makeCategoryItemList()
		{
			// A new empty list is made first, so an invalid category or a missing item list leaves
			// an empty list rather than the old one.
			m_categoryItemList = new Vector();
			if (m_iGDS.m_itemList == null || m_categoryList == null || m_selCategory < 0 || m_selCategory >= m_categoryList.Length)
			{
				return;
			}
			int category = m_categoryList[m_selCategory].m_category;
			for (int i = 0; i < m_iGDS.m_itemList.Length; i++)
			{
				ItemDataSet ids = m_iGDS.m_itemList[i];
				if (ids == null || !matchCategory(ids, category))
				{
					continue;
				}
				// 分離の一覧はドレスアップ済みのものだけ
				if (m_openParam == 6 && !ids.isDressUpFlagTarget())
				{
					continue;
				}
				m_categoryItemList.addElement(ids);
			}
		}

		// 合成の相手になれるアイテム: 部位が同じで、元のアイテムとは別で、まだ合成していない装備
		private void makeCategoryDressUpCompItemList()
		{
			m_categoryItemList = new Vector();
			ItemDataSet baseItem = (m_openParam == 5) ? m_selItemDataSetDressUpCompSP1 : m_selItemDataSet;
			if (m_iGDS.m_itemList == null || baseItem == null)
			{
				return;
			}
			for (int i = 0; i < m_iGDS.m_itemList.Length; i++)
			{
				ItemDataSet ids = m_iGDS.m_itemList[i];
				if (ids == null || ids == baseItem || !ids.isCategoryEquip() || ids.isDressUpFlag() || ids.nEquipPoint != 0)
				{
					continue;
				}
				if ((ids.nSrcEquipPointBit & baseItem.nSrcEquipPointBit) == 0)
				{
					continue;
				}
				m_categoryItemList.addElement(ids);
			}
		}

		// ブーストに使えるアイテム (バフのある使用アイテム) とチェック欄
		private void makeBoostItemList()
		{
			m_categoryItemList = new Vector();
			if (m_iGDS.m_itemList != null)
			{
				for (int i = 0; i < m_iGDS.m_itemList.Length; i++)
				{
					ItemDataSet ids = m_iGDS.m_itemList[i];
					if (ids != null && ids.nCategory == GameDataSet.ITEM_CATEGORY_USE && ids.nUseBuffLine != 0)
					{
						m_categoryItemList.addElement(ids);
					}
				}
			}
			m_selectItemCheckBox = new SelectCheckBox[m_categoryItemList.size()];
			for (int i = 0; i < m_selectItemCheckBox.Length; i++)
			{
				m_selectItemCheckBox[i] = new SelectCheckBox();
				m_selectItemCheckBox[i].m_itemDataSet = (ItemDataSet)m_categoryItemList.elementAt(i);
				m_selectItemCheckBox[i].disable = !m_iGDS.checkUseItemLimit(m_selectItemCheckBox[i].m_itemDataSet, false);
			}
			makeCategoryItemListMenu(MID_CTG_BOOST_ITEM_SELECT);
		}

		// 一覧から1行1アイテムのメニューを作る (空なら「なし」の1行)
		private void makeCategoryItemListMenu(int execId)
		{
			int num = m_categoryItemList.size();
			m_flagNoItem = (num == 0);
			if (num == 0)
			{
				m_menuData = new MenuData[1];
				m_menuData[0] = new MenuData(Util.getGameMessage(37), -1);
				return;
			}
			m_menuData = new MenuData[num];
			for (int i = 0; i < num; i++)
			{
				ItemDataSet ids = (ItemDataSet)m_categoryItemList.elementAt(i);
				MenuData m = new MenuData(ids.getName(), execId);
				m.m_lItemId = ids.lItemId;
				m.m_EquipFlag = ids.nEquipPoint != 0;
				int count = ids.getStackCnt() * ids.getItemNum();
				if (count > 1)
				{
					m.m_extName = new String("x" + count);
				}
				if (ids.isDressUpFlagTarget())
				{
					m.m_extName2 = ids.getDressUpItemName();
					m.m_isExtName2DUN = true;
					// Yellow (RGB 255, 255, 0) for the dress-up name.
					m.m_extName2Color = drawLib.Graphics.getColorOfRGB(255, 255, 0);
					m.m_DressUpItemName = ids.getDressUpItemName();
				}
				m_menuData[i] = m;
			}
		}

		// カテゴリの行 (名前と説明) を作る
		private void makeCategoryMenu(ItemCategory[] list, int execId)
		{
			m_categoryList = list;
			m_menuData = new MenuData[list.Length];
			for (int i = 0; i < list.Length; i++)
			{
				m_menuData[i] = new MenuData(Util.getGameMessage(list[i].m_name), execId, Util.getGameMessage(list[i].m_menuInfo));
				m_menuData[i].m_category = list[i].m_category;
				m_menuData[i].m_enable = list[i].m_enable;
			}
		}

		// ドレスアップ合成の上下、一覧、ドレスアップのカテゴリ
		private void compMenuListSet(int menuId)
		{
			switch (menuId)
			{
				case MID_CTG_DU_COMP_ITEM_CATEGORY_B:
					makeCategoryMenu(m_categoryList_equip, MID_CTG_DU_COMP_ITEM_LIST_B);
					break;
				case MID_CTG_DU_COMP_ITEM_CATEGORY_M:
					makeCategoryMenu(m_categoryList_equip, MID_CTG_DU_COMP_ITEM_LIST_M);
					break;
				case MID_CTG_DU_COMP_ITEM_LIST_B:
				case MID_CTG_DU_COMP_ITEM_LIST_M:
				{
					m_categoryList = m_categoryList_equip;
					// m_selCategory is overwritten with the category picked in the base or look
					// category menu so that makeCategoryItemList filters by that part.
					m_selCategory = m_compCategory;
					makeCategoryItemList();
					// 下 (元) は合成していない装備、上 (見た目) は下と部位が同じもの
					ItemDataSet other = (menuId == MID_CTG_DU_COMP_ITEM_LIST_B) ? m_selItemDataSetDressUpCompSP2 : m_selItemDataSetDressUpCompSP1;
					Vector list = new Vector();
					for (int i = 0; i < m_categoryItemList.size(); i++)
					{
						ItemDataSet ids = (ItemDataSet)m_categoryItemList.elementAt(i);
						if (ids.isDressUpFlag() || ids == other)
						{
							continue;
						}
						list.addElement(ids);
					}
					m_categoryItemList = list;
					makeCategoryItemListMenu(menuId == MID_CTG_DU_COMP_ITEM_LIST_B ? MID_CTG_DU_COMP_ITEM_INFO_B : MID_CTG_DU_COMP_ITEM_INFO_M);
					itemWindowSetUp(menuId == MID_CTG_DU_COMP_ITEM_LIST_B ? 4 : 6);
					break;
				}
				case MID_CATEGORY_DRESSUP:
					makeCategoryMenu(m_categoryList_equip, MID_DRESSUP_LIST);
					itemWindowSetUp(0);
					break;
				case MID_DRESSUP_LIST:
				{
					makeCategoryItemList();
					Vector list = new Vector();
					for (int i = 0; i < m_categoryItemList.size(); i++)
					{
						ItemDataSet ids = (ItemDataSet)m_categoryItemList.elementAt(i);
						if (ids.isDressUpFlag())
						{
							list.addElement(ids);
						}
					}
					m_categoryItemList = list;
					makeCategoryItemListMenu(MID_CTG_ITEM_SELECT);
					itemWindowSetUp(1);
					break;
				}
			}
		}

		// アイテムの部位のカテゴリ (m_categoryList_equip の番号)
		private int compItemCategoryGet(ItemDataSet itemDataSet)
		{
			int point = itemDataSet.convEquipPoint(itemDataSet.nSrcEquipPointBit);
			for (int i = 0; i < m_categoryList_equip.Length; i++)
			{
				if ((m_categoryList_equip[i].m_category & 0xff) == point)
				{
					return i;
				}
			}
			return 0;
		}

		// 一覧 (ListSlide) を今のメニューで作り直す
		private void itemWindowSetUp(int itemCase)
		{
			m_itemCase = itemCase;
			m_sliderMenuData = m_menuData;
			int num = (m_menuData == null) ? 0 : m_menuData.Length;
			m_itemSlider = Delete.delete_ListSlide(m_itemSlider);
			m_itemSlider = new ListSlide();
			m_itemSlider.areaSet(LIST_X, 0, LIST_W, LIST_Y + LIST_H, LIST_BUTTON_W, LIST_BUTTON_H);
			m_itemSlider.clickSet((LIST_W - LIST_BUTTON_W) / 2, LIST_Y);
			m_itemSlider.spaceSet(0);
			m_itemSlider.setupType(m_baseMenuWindow == null ? null : m_baseMenuWindow.getBaseObject(), num, LIST_DISP_NUM, 0);
			m_itemSlider.dispSet(LIST_DISP_NUM, m_SlidePos.posGet(itemCase));
		}

		private void createEquipPartsWindow_SmartPhone()	{ itemWindowSetUp(0); }
		private void createEquipItemWindow_SmartPhone()		{ itemWindowSetUp(1); }

		// 選んだアイテムの操作の一覧。装備画面が読む選択も合わせる
		private void createEquipConfirmWindow_SmartPhone()
		{
			selEquipItemData = m_selItemDataSet;
			if (m_selItemDataSet != null)
			{
				selEquipPartIdx = m_selItemDataSet.convEquipPoint(m_selItemDataSet.nSrcEquipPointBit) - 1;
			}
			// 操作の行はアイテムではないので、カテゴリの行と同じ描き方 (0)
			itemWindowSetUp(0);
		}

		// 詳細: 行に性能を並べ、詳細がなければ取りに行く。装備品は試着する
		private void refreshItemDetails()
		{
			ItemDataSet ids = (m_menuId == MID_CTG_ITEM_DETAILS) ? m_selItemDataSet : m_selItemDataSetDressUpComp;
			if (ids == null)
			{
				m_menuData = null;
				return;
			}
			if (!ids.bDetailInfo)
			{
				m_iGDS.m_syncItemManager.loadItemDetail(SyncItemManager.ItemListType.ITEM_LIST_ITEMBOX, new long[] { ids.lItemId }, 1);
			}
			m_stTitle = ids.getNameWithDU();
			Vector vec = new Vector();
			vec.addElement(new MenuData(ids.getNameWithDU(), -1));
			if (ids.isCategoryEquip())
			{
				m_tempEquipItem = ids;
				vec.addElement(new MenuData(new String("ATK " + ids.getEquipWeaponDmg() + " / DEF " + ids.getEquipArmorDef() + " / SPD " + ids.getEquipWeaponDelay()), -1));
				vec.addElement(new MenuData(new String("Lv " + ids.nEquipLimitLevel + " " + ids.getLimitSexStr(ids.nEquipLimitSexBit)), -1));
				if (ids.getDurabilityMax() > 0)
				{
					vec.addElement(new MenuData(new String(ids.getDurability() + "/" + ids.getDurabilityMax()), -1));
				}
			}
			if (ids.isEquipEffectStr())
			{
				vec.addElement(new MenuData(ids.getEquipEffectStr(), -1));
			}
			vec.addElement(new MenuData(Util.getGameMessage(583), -1));
			m_menuData = new MenuData[vec.size()];
			for (int i = 0; i < vec.size(); i++)
			{
				m_menuData[i] = (MenuData)vec.elementAt(i);
			}
			m_menuPos = m_menuData.Length - 1;
		}

		// 試着を終える (試着していたら true)
		private bool clearTempEquipInfoList()
		{
			bool had = m_tempEquipItem != null;
			m_tempEquipItem = null;
			return had;
		}

		// 装備の見た目を本来の装備に戻す (装備画面の選択も外す)
		private void renewCharaModelEquip()
		{
			selEquipItemData = null;
			selEquipPartIdx = -1;
		}

		// 合成・分離のキットが足りないときの案内
		private String makeGotoShopMessage(bool comp)
		{
			String s = Util.getGameMessage(comp ? 888 : 889);
			return Utilwl3d.replaceString(s, "<NUM>", new String("" + (comp ? m_iGDS.getItemDressUpCompKitCountTotal() : m_iGDS.getItemDressUpSepKitCountTotal())));
		}

		private String makeShopComment(bool comp)
		{
			return makeGotoShopMessage(comp);
		}

		// ドレスアップの画面でキットがなければ案内を出す
		private void refreshDressUpKitDialog()
		{
			if (m_openParam != 5 && m_openParam != 6)
			{
				return;
			}
			bool comp = (m_openParam == 5);
			int kit = comp ? m_iGDS.getItemDressUpCompKitCountTotal() : m_iGDS.getItemDressUpSepKitCountTotal();
			if (!m_iGDS.isFuseFree() && kit <= 0 && !m_msInfoDialog.IsOpen())
			{
				m_msCommentDialog.Clear(1);
				m_msCommentDialog.SetNoDrawWaitMarkMode(true);
				m_msCommentDialog.SetString(makeShopComment(comp));
				m_msCommentDialog.Open();
				m_msCommentDialog.SetStringMove(false);
			}
		}

		// 合成で作られるアイテムの名前 (見た目側の名前を元の名前に付ける)
		private String getDUCompItemName()
		{
			ItemDataSet baseItem = (m_openParam == 5) ? m_selItemDataSetDressUpCompSP1 : m_selItemDataSet;
			ItemDataSet look = (m_openParam == 5) ? m_selItemDataSetDressUpCompSP2 : m_selItemDataSetDressUpComp;
			if (baseItem == null)
			{
				return new String();
			}
			if (look == null)
			{
				return baseItem.getName();
			}
			return new String(baseItem.getName().ToString() + "x" + look.getName().ToString());
		}

		// 分離で戻ってくるアイテムの名前 (ドレスアップ側)
		private String getDUSepItemName()
		{
			// In mode 6 the pick from the separation list is used when present; otherwise the
			// selected item is used.
			ItemDataSet ids = (m_openParam == 6 && m_selItemDataSetDressUpCompSP1 != null) ? m_selItemDataSetDressUpCompSP1 : m_selItemDataSet;
			return ids == null ? new String() : ids.getDressUpItemName();
		}

		// ---- 売却 ----
		private void openItemSellWarn()
		{
			// Both sell dialogs use a yes/no pair with the cursor starting at index 1 and are
			// centred.
			m_msSellWarnDialog.Clear(13);
			m_msSellWarnDialog.SetCustomSelect(true);
			m_msSellWarnDialog.SetString(getItemSellWarnMessage(m_selItemDataSet));
			m_msSellWarnDialog.SetDefaultYesNoButton();
			m_msSellWarnDialog.SetSelectIndex(1);
			m_msSellWarnDialog.SetCalcSize((String)null, 0, 0);
			m_msSellWarnDialog.setCenterPos();
			m_msSellWarnDialog.Open();
		}

		private void openItemSellConfirm()
		{
			// m_menuId is set to the drop ID, so the menu code treats the dialog's answer as a
			// sell confirmation.
			m_menuId = MID_CTG_ITEM_DROP;
			m_msInfoDialog.Clear(13);
			m_msInfoDialog.SetCustomSelect(true);
			m_msInfoDialog.SetString(getItemSellMessage(m_selItemDataSet, m_deleteItemNum));
			m_msInfoDialog.SetDefaultYesNoButton();
			m_msInfoDialog.SetSelectIndex(1);
			m_msInfoDialog.SetCalcSize((String)null, 0, 0);
			m_msInfoDialog.setCenterPos();
			m_msInfoDialog.Open();
		}

		// アイテム一覧のメニューまで戻る (refresh なら一覧を作り直す)
		private void returnCategoryWindow(bool refresh)
		{
			int pos = 0;
			bool found = false;
			while (m_menuStack.size() > 0)
			{
				MenuPushData m = (MenuPushData)m_menuStack.pop();
				if (m.m_menuId == MID_CTG_ITEM_LIST)
				{
					pos = m.m_menuPos;
					found = true;
					break;
				}
			}
			m_msInfoDialog.Close();
			if (!found)
			{
				m_menuId = 0;
				makeWindow(m_openParam == 3 ? MID_CATEGORY_TOP : MID_CATEGORY_ITEM);
				return;
			}
			m_menuId = 0;
			if (refresh)
			{
				makeWindow(MID_CTG_ITEM_LIST);
			}
			else
			{
				m_menuId = MID_CTG_ITEM_LIST;
			}
			m_menuPos = (m_menuData != null && pos < m_menuData.Length) ? pos : 0;
			adjustDispTopPos();
			onMenuChanged();
		}

		// ---- タッチ操作 ----
		// 一覧のタッチ: 閉じる・戻る・行の選択。閉じるなら false
		private bool itemTouchPlay(MultiKeyInput mkeyInp)
		{
			if (m_itemClose[0] != null && m_itemClose[0].pushCheck())
			{
				m_isReturnMenu = false;
				return false;
			}
			if (m_itemClose[1] != null && m_itemClose[1].pushCheck())
			{
				if (m_menuStack.size() == 0)
				{
					m_isReturnMenu = true;
					return false;
				}
				makeWindow(-1);
				return true;
			}
			if (m_itemSlider == null || m_menuData == null)
			{
				return true;
			}
			int i = m_itemSlider.touchCheck();
			if (i < 0 || i >= m_menuData.Length)
			{
				m_itemSlider.playUD();
				return true;
			}
			m_menuPos = i;
			onMenuChanged();
			if (!m_menuData[i].m_enable)
			{
				return true;
			}
			switch (m_menuId)
			{
				case MID_CTG_BOOST_ITEM_SELECT:
					// チェックを切り替え、押したら確認
					if (m_selectItemCheckBox != null && i < m_selectItemCheckBox.Length && !m_selectItemCheckBox[i].disable)
					{
						m_selectItemCheckBox[i].m_check = !m_selectItemCheckBox[i].m_check;
					}
					return true;
				case MID_CTG_DU_COMP_ITEM_SELECT_SP:
					m_selItemDataSetDressUpCompSP1 = getItemDataSet(i);
					// A null pick, such as the "none" row, makes makeWindow(-1), the same call the
					// back button uses.
					makeWindow(m_selItemDataSetDressUpCompSP1 == null ? -1 : MID_CTG_DU_COMP_ITEM_SELECT2_SP);
					return true;
				case MID_CTG_DU_COMP_ITEM_SELECT2_SP:
					m_selItemDataSetDressUpCompSP2 = getItemDataSet(i);
					makeWindow(m_selItemDataSetDressUpCompSP2 == null ? -1 : MID_CTG_DU_COMP_ITEM_CONFIRM_SP);
					return true;
				case MID_CTG_DU_SEP_ITEM_SELECT_SP:
					m_selItemDataSetDressUpCompSP1 = getItemDataSet(i);
					makeWindow(m_selItemDataSetDressUpCompSP1 == null ? -1 : MID_CTG_DU_SEP_ITEM_CONFIRM_SP);
					return true;
			}
			int execId = m_menuData[i].m_execId;
			// The delivery-box category opens its own window and does not change this menu.
			if (execId == MID_CTG_ITEM_LIST && m_menuData[i].m_category == DELIVERYBOX_CATEGORY)
			{
				m_iGDS.openDeliveryBoxWindow();
				return true;
			}
			makeWindow(execId);
			// makeWindow can close the layer, so the open flag tells the caller whether to keep
			// going.
			return m_bOpenFlag;
		}

		// 装備品のカテゴリのタッチ
		private void procEquip2()
		{
			categoryTouch(MID_CTG_ITEM_LIST);
		}

		// ドレスアップのカテゴリのタッチ
		private void procDressUp()
		{
			categoryTouch(MID_DRESSUP_LIST);
		}

		/// <summary>
		/// Unlike itemTouchPlay, the enable check comes before the cursor moves, so a touch on a
		/// disabled row changes nothing.
		/// </summary>
		private void categoryTouch(int execId)
		{
			if (m_itemSlider == null)
			{
				return;
			}
			int i = m_itemSlider.touchCheck();
			if (i < 0 || i >= m_menuData.Length)
			{
				m_itemSlider.playUD();
				return;
			}
			if (!m_menuData[i].m_enable)
			{
				return;
			}
			m_menuPos = i;
			onMenuChanged();
			makeWindow(execId);
		}

		// 合成の上下の選択: カテゴリから一覧、一覧から詳細へ
		private void compPlay(int menuId)
		{
			if (m_itemSlider == null)
			{
				return;
			}
			int i = m_itemSlider.touchCheck();
			if (i < 0 || i >= m_menuData.Length)
			{
				m_itemSlider.playUD();
				return;
			}
			m_menuPos = i;
			if (menuId == MID_CTG_DU_COMP_ITEM_CATEGORY_B || menuId == MID_CTG_DU_COMP_ITEM_CATEGORY_M)
			{
				m_compCategory = i;
				makeWindow(m_menuData[i].m_execId);
				return;
			}
			ItemDataSet ids = getItemDataSet(i);
			if (ids == null)
			{
				return;
			}
			m_selItemDataSetDressUpComp = ids;
			makeWindow(m_menuData[i].m_execId);
		}

		// 合成の上下の詳細: タッチで決めて確認へ戻る
		private void compInfoPlay(int menuId)
		{
			if (m_itemSlider == null || m_itemSlider.touchCheck() < 0)
			{
				return;
			}
			if (menuId == MID_CTG_DU_COMP_ITEM_INFO_B)
			{
				m_selItemDataSetDressUpCompSP1 = m_selItemDataSetDressUpComp;
			}
			else
			{
				m_selItemDataSetDressUpCompSP2 = m_selItemDataSetDressUpComp;
			}
			// 確認の画面まで戻る
			while (m_menuStack.size() > 0)
			{
				MenuPushData m = (MenuPushData)m_menuStack.pop();
				if (m.m_menuId == MID_CTG_DU_COMP_ITEM_CONFIRM_SP)
				{
					break;
				}
			}
			// m_menuId is cleared before the rebuild in the same way openLayer and
			// returnCategoryWindow do.
			m_menuId = 0;
			makeWindow(MID_CTG_DU_COMP_ITEM_CONFIRM_SP);
		}
	}
}

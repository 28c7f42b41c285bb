/*
 * Holds the constants, shared state and lifecycle of an item list dialog, and draws its current
 * screen each frame. Draw chooses what to draw from m_nDispMode: list-style modes share one list
 * renderer, and select and delivery modes share another. m_bOpenFlag gates the calls: Open sets
 * it, Close clears it, and Draw does nothing while it is false. The constructor leaves m_iGDS
 * null; cleanup, which Clear calls, fetches it and the other managers from InstanceManager. Close
 * and unityClose dereference m_iGDS. Close tears down the sub-dialogs, the try-on equipment and
 * the widgets, then resets the category state.
 */
using System;
using UnityEngine;
using misaRex;
using wrap;
using eqUtil;
using eqPrune;
using  belmelin;

namespace drawLib
{
	public partial class UI_ItemListDialog
	{
		// ダイアログの表示モード
		public const int DISP_MODE_NONE = 0;
		/// <summary>
		/// Draw sends LIST, BULKSELL, BULKDELI, CATEGORY_LIST and STORAGE to the list renderer, and
		/// SELECT and DELI to the select renderer. DETAIL and NONE draw no mode content in Draw.
		/// </summary>
		public const int DISP_MODE_ITEM_LIST = 1;
		public const int DISP_MODE_ITEM_SELECT = 2;
		public const int DISP_MODE_ITEM_DETAIL = 3;
		public const int DISP_MODE_ITEM_BULKSELL = 4;
		public const int DISP_MODE_ITEM_DELI = 5;
		public const int DISP_MODE_ITEM_BULKDELI = 6;
		public const int DISP_MODE_CATEGORY_LIST = 7;
		public const int DISP_MODE_ITEM_STORAGE	 = 8;
		public const int DISP_MODE_ITEM_MAX = 9;

		// リスト表示モード
		public const int LIST_MODE_NONE = 0;
		/// <summary>
		/// Each value below LIST_MODE_MAX has one entry in m_listModeStr, in the same order. Adding
		/// a mode needs a matching entry there, or the array and the constant will disagree in
		/// length.
		/// </summary>
		public const int LIST_MODE_BUY = 1;
		public const int LIST_MODE_SELL	= 2;
		public const int LIST_MODE_BULKSELL = 3;
		public const int LIST_MODE_DELI = 4;
		public const int LIST_MODE_BULKDELI = 5;
		public const int LIST_MODE_STORAGE_OUT = 6;
		public const int LIST_MODE_STORAGE_IN = 7;
		public const int LIST_MODE_MEDAL_TRADE = 8;
		public const int LIST_MODE_PRESENT = 9;
		public const int LIST_MODE_PAYITEM_VENDOR = 10;
		public const int LIST_MODE_TRADE = 11;
		public const int LIST_MODE_TRADE_TO = 12;
		public const int LIST_MODE_TRADE_FROM = 13;
		public const int LIST_MODE_SHARED_STORAGE_OUT = 14;
		public const int LIST_MODE_SHARED_STORAGE_IN = 15;
        public const int LIST_MODE_STORAGE_FOR_DRESSUP_OUT = 16;
        public const int LIST_MODE_STORAGE_FOR_DRESSUP_IN  = 17;
		public const int LIST_MODE_MAX = 18;

		// 詳細画面用定数追加.
		// 説明表示ページ
		private const int DISP_PAGE_STATUS = 0;
		/// <summary>
		/// These values also give the order of m_detailPageStr, which has DISP_PAGE_MAX entries.
		/// </summary>
		private const int DISP_PAGE_COMMENT = 1;
		private const int DISP_PAGE_MAX = 2;

		// 選択位置
		private const int SELECT_POS_NUM = 0;
		private const int SELECT_POS_OK = 1;
		private const int SELECT_POS_CANCEL = 2;


		// アイテム詳細表示の「状態」(どの段階など)をあらわす定数.
		private const int ITEM_PHASE_NONE = 0;		// 該当なし. 重ね着/装備外し済み.
		/// <summary>
		/// Only ITEM_PHASE_EQUIP and ITEM_PHASE_DU describe an item that is worn. RARE and END mark
		/// items that cannot be equipped, and NONE means neither.
		/// </summary>
		private const int ITEM_PHASE_EQUIP = 1;		// 装備中(未重ね着)
		private const int ITEM_PHASE_DU = 2;		// 重ね着中
		private const int ITEM_PHASE_RARE = 3;		// レア(装備できない).
		private const int ITEM_PHASE_END = 4;		// ぼろぼろ(装備できない).

		// 情報表示用ダイアログのタイプ
		private const int INFO_DIALOG_NONE	= 0;
		private const int INFO_DIALOG_ERROR = 1;	// アイテム受け取りエラーダイアログ
		private const int INFO_DIALOG_BULK_SELL = 2;// アイテム一括売却確認ダイアログ
		private const int INFO_DIALOG_BULK_DELI = 3;// アイテム一括送り確認ダイアログ
		private const int INFO_DIALOG_BUY_ACCOUNTPOINT = 4;	// アカウントポイントでの購入確認ダイアログ
		private const int INFO_DIALOG_PAYITEM_CONFIRM = 5;	// 課金アイテム受取確認ダイアログ

		//-- アイテムを送る時のチェック結果値
		private const int RECEIPT_NUMCHECK_RESULT_OK		 =  0;	// 受け取り可能
		/// <summary>
		/// A negative result does not always mean refusal. STACK_WARN is -4, yet the item can still
		/// be received, so callers must compare against specific constants rather than test for a
		/// value below zero.
		/// </summary>
		private const int RECEIPT_NUMCHECK_RESULT_NG		 = -1;	// 受け取り不可
		private const int RECEIPT_NUMCHECK_RESULT_CNT_ERR	 = -2;	// 受け取り不可(所持可能数を超えているアイテム有り)
		private const int RECEIPT_NUMCHECK_RESULT_STACK_ERR	 = -3;	// 受け取り不可(所持可能数を超えているスタック有り)
		private const int RECEIPT_NUMCHECK_RESULT_STACK_WARN = -4;	// 受け取り可能(複数受け取る場合に組み合わせ次第でエラーの可能性有り)
		private const int RECEIPT_NUMCHECK_RESULT_SEX_ERR	 = -5;	// 受け取り不可(性別が異なるアイテム有り)

		//---------------------------
		// ダイアログの終了モード
		//---------------------------
		// 訪問施設の表示終了中に抜けるモード
		public const int DECIDE_PARAM_NONE			= 0;
		/// <summary>
		/// Clear resets the decide state through setDecide(false, DECIDE_PARAM_NONE). IsDecide
		/// reports only the flag half of that pair.
		/// </summary>
		public const int DECIDE_PARAM_RETURN		= 1;
		public const int DECIDE_PARAM_INVENTORY		= 2;
		public const int DECIDE_PARAM_STORAGE_OUT	= 3;
		public const int DECIDE_PARAM_DECIDE		= 4;

		// アイテムが選択できかどうかを判定するためのチェック結果定数
		private const int CHECK_RESULT_OK = 0;
		/// <summary>
		/// This numbering differs from RECEIPT_NUMCHECK_RESULT_*: here -1 is a count error, but
		/// there -1 is a plain refusal. Results from the two checks must not be compared with each
		/// other's constants.
		/// </summary>
		private const int CHECK_RESULT_CNT_ERR = -1;
		private const int CHECK_RESULT_STACK_ERR = -2;
		private const int CHECK_RESULT_STACK_WARN = -3;

		// カテゴリ分類
		private const int CATEGORY_LIST_ALL				= 0;
		// ↓武器系カテゴリは基本はこれだけだが、他アイテムタイプを兜割りするときは武器防具系を見る
		private const int CATEGORY_LIST_SPACE			= 0;	// 開いている装備スロットを表すだけの特殊アイテム
		/// <summary>
		/// Each value is an index into m_categoryList, and the filter bit of entry i is 1 &lt;&lt;
		/// i. For example, RING is 8 and CATEGORY_FILTER_BIT_RING is 0x100. CATEGORY_LIST_SPACE has
		/// the same value 0 as CATEGORY_LIST_ALL.
		/// </summary>
		private const int CATEGORY_LIST_RHAND			= 1;
		private const int CATEGORY_LIST_LHAND			= 2;
		// ↓防具系カテゴリは基本はこれだけだが、武器系を兜割りするときも武器防具系を見る
		private const int CATEGORY_LIST_BODY			= 3;
		private const int CATEGORY_LIST_LEG				= 4;
		private const int CATEGORY_LIST_HEAD			= 5;
		private const int CATEGORY_LIST_BACK			= 6;
		private const int CATEGORY_LIST_SHOULDER		= 7;
		private const int CATEGORY_LIST_RING			= 8;
		private const int CATEGORY_LIST_POTION			= 9;
		private const int CATEGORY_LIST_NORMAL			= 10;
		private const int CATEGORY_LIST_DRESSUP			= 11;
		private const int CATEGORY_LIST_USEFUL			= 12;	// 便利アイテム
		private const int CATEGORY_LIST_MAX				= 13;

		// カテゴリフィルタ
		public const int CATEGORY_FILTER_BIT_ALL				= 0x0001;
		/// <summary>
		/// Bits 0 to 12 mirror the CATEGORY_LIST indices. The dummy bits sit at bits 28 to 30,
		/// clear of the category bits and of the sign bit.
		/// </summary>
		public const int CATEGORY_FILTER_BIT_RHAND				= 0x0002;
		public const int CATEGORY_FILTER_BIT_LHAND				= 0x0004;
		public const int CATEGORY_FILTER_BIT_BODY				= 0x0008;
		public const int CATEGORY_FILTER_BIT_LEG				= 0x0010;
		public const int CATEGORY_FILTER_BIT_HEAD				= 0x0020;
		public const int CATEGORY_FILTER_BIT_BACK				= 0x0040;
		public const int CATEGORY_FILTER_BIT_SHOULDER			= 0x0080;
		public const int CATEGORY_FILTER_BIT_RING				= 0x0100;
		public const int CATEGORY_FILTER_BIT_POTION				= 0x0200;
		public const int CATEGORY_FILTER_BIT_NORMAL				= 0x0400;
		public const int CATEGORY_FILTER_BIT_DRESSUP			= 0x0800;
		public const int CATEGORY_FILTER_BIT_USEFUL				= 0x1000;
		public const int CATEGORY_FILTER_BIT_DUMMY_DRESSUP		= 0x40000000;	// 訪問アイテム置き場で使うことを前提に追加. ダミー着せ替え
		public const int CATEGORY_FILTER_BIT_DUMMY_EQUIP		= 0x20000000;	// 訪問アイテム置き場で使うことを前提に追加. ダミー装備
		public const int CATEGORY_FILTER_BIT_DUMMY_ALL			= 0x10000000;	// 訪問アイテム置き場で使うことを前提に追加. ダミーすべて
		/// <summary>
		/// The combined masks are ORs of the bits above. EQUIP 0x01FE is RHAND through RING without
		/// ALL, and NORMAL 0x1FFF is all thirteen category bits. DELI_DRESSUP 0x400001FF is
		/// DUMMY_DRESSUP | ALL | EQUIP, and DELI_USEFUL 0x1201 is ALL | POTION 0x200 | USEFUL
		/// 0x1000. STORAGE_FOR_DRESSUP 0x0801 is ALL | DRESSUP, and DELI_ALL has the same value as
		/// DUMMY_ALL.
		/// </summary>
		public const int CATEGORY_FILTER_EQUIP					= 0x01FE;		// 防具系武器系
		public const int CATEGORY_FILTER_NORMAL					= 0x1FFF;		// リストモード通常用
		public const int CATEGORY_FILTER_DELI_ALL				= 0x10000000;	// 送り追加. オールダミーしか含まない
		public const int CATEGORY_FILTER_DELI_DRESSUP			= 0x400001FF;	// 送り追加. ダミー着せ替え+すべて+武器防具
		public const int CATEGORY_FILTER_DELI_EQUIP				= 0x200001FF;	// 送り追加. ダミー武器防具+すべて+武器防具
		public const int CATEGORY_FILTER_DELI_USEFUL			= 0x1201;		// 送り追加. すべて+薬+便利
		public const int CATEGORY_FILTER_DELI_ETC				= 0x0001;		// 送り追加. 素材・材料
		public const int CATEGORY_FILTER_SHARED_STORAGE		    = 0x1FFF;		// 共通倉庫のフィルタ
		public const int CATEGORY_FILTER_STORAGE_FOR_DRESSUP    = 0x0801;		// 着せ替え収納/Out画面のフィルタ

		// ボタン数
		private const int DIALOG_BUTTON_MAX = 2;

		// 交換可能なメダルアイテムのアイテムSRCID
		private const int TRADE_MEDAL_ITEM_SRCID = 2801;

		// アイコンスケールのデフォルト値
		private const int ICON_SCALE = 75;

		// アイテム選択・数値選択の基本サイズ
		private const int ITEMDIALOG_SIZE_X = 380;
		private const int ITEMDIALOG_SIZE_Y = 520;
		private const int ITEMSUB_SIZE_X = 264;	//メニューリストのサブウィンドウのサイズ
		private const int ITEMSUB_SIZE_Y = 168;
		private const int ITEMNUMDIALOG_SIZE_X = 410;
		private const int ITEMNUMDIALOG_SIZE_Y = 300;
		//ボタンTYPE
		private const int ITEMBUTTON_TYPE_RIGHT = 0;
		private const int ITEMBUTTON_TYPE_LEFT = 1;
		private const int ITEMBUTTON_TYPE_DECIDE = 2;
		private const int ITEMBUTTON_TYPE_YES1 = 3;
		private const int ITEMBUTTON_TYPE_NO1 = 4;
		private const int ITEMBUTTON_TYPE_BULKSELL = 5;
		private const int ITEMBUTTON_TYPE_CHECKBOX = 6;
		/// <summary>
		/// ITEMBUTTON_TYPE_MAX sets the length of m_buttonDecide, which is 7. unityClose also loops
		/// up to it, so a new button type needs both to grow together.
		/// </summary>
		private const int ITEMBUTTON_TYPE_MAX = 7;

		private const int INVALID_ITEM_ID = -1;

		/// <summary>
		/// These are static fields rather than constants, so a change made through any instance is
		/// seen by every instance.
		/// </summary>
		private static int DELIVERY_ITEM_MAX = 3000;
		private static int BULK_DELI_CHECK_NUM_LIMIT = 10;
		
		
		//-----------------
		// 更新して欲しい
		//-----------------
		private wrap.String m_titleStr = new wrap.String(string.Empty);
		private wrap.String m_modeStr  = new wrap.String(string.Empty);
		/// <summary>
		/// Because this field is static, every instance of the dialog reads and writes the same
		/// value.
		/// </summary>
		public static int m_titleID;				// コマンド番号をNPCに渡す変数

		/// <summary>
		/// These four references start null. cleanup fetches them from the InstanceManager
		/// singleton.
		/// </summary>
		private misaRex.InstanceManager m_im = null;
		private misaRex.GameDataSet			m_iGDS = null;
		private misaRex.GameOptionDataSet		m_iGOP = null;
		private UI_ResourceManager				m_urm = null;
		/// <summary>
		/// Open returns at once while this flag is set. Close does nothing and Draw draws nothing
		/// while it is clear.
		/// </summary>
		private bool							m_bOpenFlag = false; // 利用中フラグ
		private bool							m_bActiveFlag = false; // 処理中フラグ
		private bool							m_bControlMode = false;
		private bool							m_bDecideFlag = false;
		private int								m_decideParam = DECIDE_PARAM_NONE;
		private int								m_nDispMode = DISP_MODE_NONE;
		private misaRex.ItemDataSet[] m_itemList = null;
		private misaRex.ItemDataSet[] m_categoryItemList = null;
		private misaRex.ItemDataSet[] m_vendorItemList = null;
		private misaRex.ItemDataSet[] m_deliveryItemList = null;
		private misaRex.ItemDataSet[] m_storageItemList = null;
		private int								m_storageItemUsedSlotNum = 0;
		private int								m_storageItemSlotMax = 0;
		private misaRex.ItemDataSet[] m_tradeItemList = null;
		private int								m_dispItemListMax = 0;
		private int								m_listTop = 0;
		private int								m_listPos = 0;
		private misaRex.ItemDataSet			m_selItemData = null;
		private int								m_selectPos = SELECT_POS_NUM;
		private int								m_selectNum = 0;
		private int								m_nDispPage = DISP_PAGE_STATUS; // 現在表示ページ
		private int								m_itemPhase = ITEM_PHASE_NONE;	// アイテムの「フェーズ」(装備/重ね着/レア/終末スロット...など)


		private DrawUtility						m_DrawUtil=null;
		private int								m_nListMode = LIST_MODE_NONE;	// リストの表示モード
		private int								m_deliveryItemNum = 0;

		//一括売却用送信データリスト
		public class t_BulkSellDataSet{
			public long itemID;
			public int num;
			public int ofs;
			public int checkFlag;	//checkされているか0:not 1:checked
		};
		/// <summary>
		/// Holds one entry per item for bulk selection. checkFlag records whether the entry is
		/// ticked.
		/// </summary>
		private t_BulkSellDataSet[] m_selectItemCheckBox;
		private int	m_infoDialogType		= INFO_DIALOG_NONE;
		private bool m_refresh				= false;
		private int m_deliveryItemCategory	= 0;

		private int m_buttonNum				= DIALOG_BUTTON_MAX;

		// カテゴリ関連
		private bool m_useCategory			= false;
		private bool m_dispStorageMode		= false;
		private int m_selCategory;
		private int m_selCategoryIndex;
		/// <summary>
		/// The constructor, Clear and Close all reset this filter to CATEGORY_FILTER_NORMAL, so a
		/// narrowed filter does not carry over between openings.
		/// </summary>
		private int m_categoryFilter		= CATEGORY_FILTER_NORMAL;
		private PRICE_UNIT m_priceUnit;

		// 情報メッセージ
		private wrap.String m_infoMsg;
		private float m_infoTimer;
		private ClosedType m_closedType;
		private int m_menuPosTop;
		private int m_frameNo;
		private UI_MessageDialog m_mainDiag = new UI_MessageDialog();

		/// <summary>
		/// Clear and Close empty this stack together with the filter reset.
		/// </summary>
		private wrap.Vector m_selCategoryPosStack = new wrap.Vector();
		/// <summary>
		/// The values are string IDs indexed by list mode. LIST_MODE_NONE holds -1, and several
		/// modes reuse one ID: the trade modes share 421, and each storage variant shares the plain
		/// storage ID for its direction.
		/// </summary>
		int[] m_listModeStr = {
				-1,		// LIST_MODE_NONE
				413,	// LIST_MODE_BUY
				414,	// LIST_MODE_SELL
				415,	// LIST_MODE_BULKSELL
				416,	// LIST_MODE_DELI
				417,	// LIST_MODE_BULKDELI
				418,	// LIST_MODE_STORAGE_OUT
				419,	// LIST_MODE_STORAGE_IN
				420,	// LIST_MODE_MEDAL_TRADE
				421,	// LIST_MODE_PRESENT
				422,	// LIST_MODE_PAYITEM_VENDOR
				421,	// LIST_MODE_TRADE
				421,	// LIST_MODE_TRADE_TO
				421,	// LIST_MODE_TRADE_FROM
				418,	// LIST_MODE_SHARED_STORAGE_OUT
				419,	// LIST_MODE_SHARED_STORAGE_IN
                418,	// LIST_MODE_STORAGE_FOR_DRESSUP_OUT
                419,	// LIST_MODE_STORAGE_FOR_DRESSUP_IN
		};
		/// <summary>
		/// Indexed by DISP_PAGE_STATUS and DISP_PAGE_COMMENT.
		/// </summary>
		int[] m_detailPageStr = {
				423,	// DISP_PAGE_STATUS
				424,	// DISP_PAGE_COMMENT
		};
		private wrap.String[] m_categoryNameStr = new wrap.String[0];
		/// <summary>
		/// Array creation leaves both slots null until they are filled.
		/// </summary>
		private ButtonInfo[] m_buttonInfo = new ButtonInfo[DIALOG_BUTTON_MAX];

		// カテゴリ一覧
		private CategoryData[] m_categoryList = {
			new CategoryData(0, 0, CATEGORY_FILTER_BIT_ALL, 426),			// CATEGORY_LIST_ALL
			new CategoryData(1, 1, CATEGORY_FILTER_BIT_RHAND, 427),			// CATEGORY_LIST_RHAND
			new CategoryData(1, 2, CATEGORY_FILTER_BIT_LHAND, 428),			// CATEGORY_LIST_LHAND
			new CategoryData(1, 4, CATEGORY_FILTER_BIT_BODY, 429),			// CATEGORY_LIST_BODY
			new CategoryData(1, 5, CATEGORY_FILTER_BIT_LEG, 430),			// CATEGORY_LIST_LEG
			new CategoryData(1, 3, CATEGORY_FILTER_BIT_HEAD, 431),			// CATEGORY_LIST_HEAD
			new CategoryData(1, 6, CATEGORY_FILTER_BIT_BACK, 432),			// CATEGORY_LIST_BACK
			new CategoryData(1, 7, CATEGORY_FILTER_BIT_SHOULDER, 433),		// CATEGORY_LIST_SHOULDER
			new CategoryData(1, 8, CATEGORY_FILTER_BIT_RING, 434),			// CATEGORY_LIST_RING
			new CategoryData(2, 0, CATEGORY_FILTER_BIT_POTION, 435),		// CATEGORY_LIST_POTION
			new CategoryData(0, 0, CATEGORY_FILTER_BIT_NORMAL, 436),		// CATEGORY_LIST_NORMAL
			new CategoryData(1, 255, CATEGORY_FILTER_BIT_DRESSUP, 437),		// CATEGORY_LIST_DRESSUP
			new CategoryData(2, 255, CATEGORY_FILTER_BIT_USEFUL, 438),		// CATEGORY_LIST_USEFUL
		};

		//------------------------
		// パーツ引数
		//------------------------
		belmelin.Utilwl3d.DrawScrollText        m_drawClass = new belmelin.Utilwl3d.DrawScrollText();
		belmelin.Utilwl3d.DrawScrollText        m_nameScrollText = new belmelin.Utilwl3d.DrawScrollText();
		belmelin.Utilwl3d.DrawScrollText        m_priceScrollText = new belmelin.Utilwl3d.DrawScrollText();
		/// <summary>
		/// Unlike the three fields above, this one is built through the createDrawScrollText
		/// factory rather than with new.
		/// </summary>
		belmelin.Utilwl3d.DrawScrollText        m_equipEffectStrScrollText = belmelin.Utilwl3d.createDrawScrollText();
		public miveVan.LayoutObject       baseObject = new miveVan.LayoutObject ();
		public bool                         m_listSliderInitFlag = true;
		public TouchRect                    []m_buttonDecide = new TouchRect[7];
		/// <summary>
		/// unityClose deletes slots 0 and 1 by index, which matches DIALOG_BUTTON_MAX of 2.
		/// </summary>
		public CloseButton                  []m_CButton = new CloseButton[DIALOG_BUTTON_MAX];	// 閉じるボタン
		public int                          m_subPosX;
		public int                          m_subPosY;
		public ListSlide                    m_listSlider = null;
		public ScrollSlider                 m_rlSlide = null;

		//---------------------------
		// 個数入力ダイアログ関連
		//---------------------------
		private int								m_selectNumDialog	= -1;
		private UI_NumSelectDialog				m_numSelectDialog	= new UI_NumSelectDialog();

		//---------------------------
		// 売却額の情報開示制限
		//---------------------------
		private	UI_MessageDialog				m_limitDialog = new UI_MessageDialog();

		//-------
		// ウィンドウ
		//-------
		CBaseMenuWindow                           m_baseMenuWindow = null;
		UI_MessageDialog                          m_itemDialog = null;			// ダイアログ
		UI_MessageDialog                          m_itemSellWarnDialog = null;	// 売却警告
		UI_MessageDialog                          m_msInfoDialog = new UI_MessageDialog();
		
		//-------
		// その他
		//-------
		private int m_listDataNum = 0;
		public SlidePosStock m_SlidePos = null;
		/// <summary>
		/// Starts at -1, which matches no valid start index.
		/// </summary>
		private int m_lastDrawStartIndex = -1;
		private long m_continuePosDownTimer = 0;
		private long m_continuePosPullTimer = 0;
		private bool	m_enableWindowAnimeOpen	 = true;
		private bool	m_enableWindowAnimeSlide = true;
		private bool	m_bulkMode = false;		
		private wrap.String m_targetName;
		UI_ItemInfoPanel	m_itemInfoPanel = null;
		misaRex.ItemDataSet m_tempEquipItem = null;
		misaRex.ItemDataSet[] m_tempEquipItemList = null;
		long				m_infoItemId = -1;
		int					itemInfoFlag = -1;
		
		/// <summary>
		/// m_tempEquipInfoCount holds how many entries of this array are in use.
		/// </summary>
		eko3DEngine.EKOPlayerCharacter.EquipItemInfo[] m_tempEquipInfo;
		int					m_tempEquipInfoCount = 0;

		// アイテムのセット
		public GuiImageIndex.IMAGE_NO[] imgNoBodyList = {
			GuiImageIndex.IMAGE_NO.BODY_ICON_START,		//	BODY_ICON_BASE  = 0,
			GuiImageIndex.IMAGE_NO.BODY_ICON_LEFT_ARM,	//	BODY_ICON_SHIELD,
			GuiImageIndex.IMAGE_NO.BODY_ICON_HEAD,		//	BODY_ICON_HEAD,
			GuiImageIndex.IMAGE_NO.BODY_ICON_WAIST,		//	BODY_ICON_WAIST,
			GuiImageIndex.IMAGE_NO.BODY_ICON_LEG,		//	BODY_ICON_LEG,
			GuiImageIndex.IMAGE_NO.BODY_ICON_BACK,		//	BODY_ICON_BACK,
			GuiImageIndex.IMAGE_NO.BODY_ICON_SHOULDER,	//	BODY_ICON_SHOULDER,
			GuiImageIndex.IMAGE_NO.BODY_ICON_RING,		//	BODY_ICON_RING
		};

		/// <summary>
		/// Holds three alternative layouts. Each row lists ten x/y offsets in the same key order,
		/// so a key's index selects the same field in every layout.
		/// </summary>
		misaRex.IconRectPos [][]itemDataInfoDrawPos = {
			new misaRex.IconRectPos[] {				// 枠の右側
				new misaRex.IconRectPos(0,0),			// keyDataInfoMapName
				new misaRex.IconRectPos(0,38),			// keyDataInfoEquipStatusUpDown
				new misaRex.IconRectPos(0,57),			// KeyDataInfoEquipStatus
				new misaRex.IconRectPos(0,76),			// keyDataInfoMapCateg
				new misaRex.IconRectPos(160,38),		// keyDataInfoComment
				new misaRex.IconRectPos(160,19),		// keyDataInfolevLimitText
				new misaRex.IconRectPos(0,95),			// KeyDataInfoDrawItemChangeText
				new misaRex.IconRectPos(0,133),		// KeyDataInfoStorebuyItemPrice
				new misaRex.IconRectPos(0,152),		// KeyDataInfoCategoryChangeText
				new misaRex.IconRectPos(0,19),			// KeyDataInfomapEvils
			},
			new misaRex.IconRectPos[] {				// fullmoon枠の左上
				new misaRex.IconRectPos(0,0),			// keyDataInfoMapName
				new misaRex.IconRectPos(0,19),			// keyDataInfoEquipStatusUpDown
				new misaRex.IconRectPos(0,38),			// KeyDataInfoEquipStatus
				new misaRex.IconRectPos(0,57),			// keyDataInfoMapCateg
				new misaRex.IconRectPos(164,38),		// keyDataInfoComment
				new misaRex.IconRectPos(164,57),		// keyDataInfolevLimitText
				new misaRex.IconRectPos(0,76),			// KeyDataInfoDrawItemChangeText
				new misaRex.IconRectPos(0,114),		// KeyDataInfoStorebuyItemPrice
				new misaRex.IconRectPos(0,133),		// KeyDataInfoCategoryChangeText
				new misaRex.IconRectPos(164,19),		// KeyDataInfomapEvils
			},
			new misaRex.IconRectPos[] {				// 枠の左
				new misaRex.IconRectPos(0,0),			// keyDataInfoMapName
				new misaRex.IconRectPos(0,76),			// keyDataInfoEquipStatusUpDown
				new misaRex.IconRectPos(0,95),			// KeyDataInfoEquipStatus
				new misaRex.IconRectPos(0,114),		// keyDataInfoMapCateg
				new misaRex.IconRectPos(0,38),			// keyDataInfoComment
				new misaRex.IconRectPos(0,57),			// keyDataInfolevLimitText
				new misaRex.IconRectPos(0,133),		// KeyDataInfoDrawItemChangeText
				new misaRex.IconRectPos(0,152),		// KeyDataInfoStorebuyItemPrice
				new misaRex.IconRectPos(0,181),		// KeyDataInfoCategoryChangeText
				new misaRex.IconRectPos(0,19),			// KeyDataInfomapEvils
			},
		};
		#region ItemDialog私

		/****************************************************
		 * 初期化
		 ***************************************************/
		public UI_ItemListDialog()
		{
			// The constructor leaves m_iGDS null; it is assigned only in cleanup.
			m_iGDS = null;
			m_itemList = null;
			m_vendorItemList = null;
			m_bOpenFlag = false;
			m_bActiveFlag = false;
			m_bControlMode = false;
			m_bDecideFlag = false;
			m_decideParam = DECIDE_PARAM_NONE;
			m_nDispMode = DISP_MODE_NONE;
			m_nListMode = LIST_MODE_NONE;
			m_listTop = 0;
			m_listPos = 0;
			m_selItemData = null;
			m_selectPos = SELECT_POS_NUM;
			m_selectNum = 0;
			m_nDispPage = DISP_PAGE_STATUS;
			m_itemPhase = ITEM_PHASE_NONE;
			m_storageItemSlotMax	 = 0;
			m_storageItemUsedSlotNum = 0;
			m_dispItemListMax = 0;
			m_infoDialogType = INFO_DIALOG_NONE;
			m_refresh = false;
			m_useCategory = false;
			m_dispStorageMode = false;
			m_bulkMode = false;
			m_categoryFilter = CATEGORY_FILTER_NORMAL;
			m_listDataNum = 0;

			// Both the effect parameters and the edit parameters get the same move and count
			// values.
			m_DrawUtil = new DrawUtility();
			m_DrawUtil.m_EffectParam.EffectMove = 1;
			m_DrawUtil.m_EffectParam.EffectCount = 96;
			m_DrawUtil.m_EffectEditParam.EffectMove = 1;
			m_DrawUtil.m_EffectEditParam.EffectCount = 96;

			// This runs last, after every field above has its starting value.
			itemDialogInit();

		}

		/************************************************ 
		 * 終了処理
		 ************************************************/
		public void cleanup()
		{
			// This method acquires rather than frees: it fetches the game data, resource manager
			// and option singletons. Only the number-select dialog is actually cleaned up here.
			m_im  = misaRex.InstanceManager.getInstance ();
			m_iGDS = (misaRex.GameDataSet)m_im.getInstance ( misaRex.INSTANCEID.GAMEDATASET );
			m_urm = (UI_ResourceManager)m_im.getInstance ( misaRex.INSTANCEID.UI_RESOURCEMANAGER );
			m_iGOP = (misaRex.GameOptionDataSet)m_im.getInstance ( misaRex.INSTANCEID.GAMEOPTIONDATASET );
			m_numSelectDialog.cleanup();
		}

		// 全データの破棄
		public void Clear()
		{
			// cleanup runs first, so m_iGDS and the other managers are set before any later step
			// needs them.
			cleanup();
			m_bOpenFlag = false;
			m_bActiveFlag = false;
			setDecide(false, DECIDE_PARAM_NONE);
			m_nListMode = LIST_MODE_NONE;

			m_categoryFilter = CATEGORY_FILTER_NORMAL;
			m_selCategoryPosStack.removeAllElements();
			m_priceUnit = PRICE_UNIT.NONE;
			// The display mode is reset last, after the list mode, filter, category stack and
			// price unit have been cleared.
			changeDispMode(DISP_MODE_NONE);
		}

		/************************
		 * 表示処理開始
		 *************************/
		public bool Open()
		{
			// A second Open while the dialog is already open returns true without rebuilding the
			// window or resetting the display mode.
			if (m_bOpenFlag)
			{// 起動済みの場合は処理を終了する
				return true;
			}
			m_bOpenFlag = true;
			// CLOSE is the default close type for each new opening; GetClosedType reports the
			// current value.
			m_closedType = ClosedType.CLOSE;

			// The display mode is reset before openMainWindow, so the window opens with no mode
			// content selected.
			changeDispMode(DISP_MODE_NONE);

			openMainWindow();

			initInfoMessage();

			// Returns the flag set above, which is true unless openMainWindow or initInfoMessage
			// cleared it.
			return m_bOpenFlag;
		}

		// 状態を解除する
		public void Close()
		{
			// Calling Close on a dialog that is not open does nothing.
			if(m_bOpenFlag)
			{
				m_bOpenFlag		= false;
				m_bActiveFlag	= false;
				m_numSelectDialog.close();
				// 試着をやめて今の装備に戻す
				if (clearTempEquipInfoList())
				{
					renewCharaModelEquip();
				}
				m_mainDiag.Close();
				m_msInfoDialog.Close ();

				// ダイアログが閉じた、リザルトに戻る時カメライベントを解除
				m_iGDS.cancelEventCamera(2);
				// The thumbnail image is kept in storage display mode and in trade list modes, and
				// deleted in every other mode.
				if (!m_dispStorageMode && !isTradeListMode())
				{
					m_iGDS.m_thumbnailImage.delete ();
				}

				m_categoryFilter = CATEGORY_FILTER_NORMAL;
				m_selCategoryPosStack.removeAllElements();

				// unityClose runs before the counter and category flag are reset, and it also
				// clears the death-shop flag on m_iGDS.
				unityClose ();

				// 格納種類数カウンタを０にクリア
				m_listDataNum = 0;


				m_useCategory = false;

			}
		}

		public void unityClose(){
			// Each Delete helper's return value replaces its field.
			m_listSlider = Delete.delete_ListSlide(m_listSlider);
			m_CButton[0] = Delete.delete_CloseButton(m_CButton[0]);
			m_CButton[1] = Delete.delete_CloseButton(m_CButton[1]);
			// The loop bound ITEMBUTTON_TYPE_MAX equals the length of m_buttonDecide, 7, so every
			// slot is visited.
			for (int i = 0; i < (int)ITEMBUTTON_TYPE_MAX; ++i) {
				m_buttonDecide[i]	 = Delete.delete_TouchRect(m_buttonDecide[i]);
			}
			m_rlSlide = Delete.delete_ScrollSlider(m_rlSlide);
			m_iGDS.m_deathShopFlag = false;
			m_SlidePos = Delete.delete_SlidePosStock(m_SlidePos);
			baseMenuWindowAnimDelete();

			// After cleanup the info panel is set to null, so the null check skips it on a
			// repeated call.
			itemDialogClose();
			if(m_itemInfoPanel != null){
				m_itemInfoPanel.cleanup();
				m_itemInfoPanel = null;
			}
		}


		/*************************
		 * アクティブ状態のチェック
		 *************************/
		public bool IsOpen()
		{
			return m_bOpenFlag;
		}

		public bool	IsActive()
		{
			return m_bActiveFlag;
		}

		public bool IsDecide()
		{
			return m_bDecideFlag;
		}

		public UI_ItemListDialog.ClosedType GetClosedType()
		{
			return (m_closedType);
		}

		/****************************************************
		 * 描画処理
		 ***************************************************/

		public void Draw(Graphics g, int pri)
        {
			// Both early returns happen before pushSetting, so no popSetting is left unmatched.
			if(g == null)
			{
				return;
			}
			if(m_bOpenFlag == false)
			{
				return;
			}

			GuiManPushData pushData = GuiManager.pushSetting("drawLib", pri, baseObject);

			// The window animation is drawn only when a display mode is set.
			if(m_nDispMode != DISP_MODE_NONE) {
				baseMenuWindowAnimDraw(pri);
			}
			// The priority is lowered by one level here so that buttons and thumbnails drawn next
			// can appear.
			priAdd(8); // 1階層下げてボタンやサムネイルを表示出来るようにします

			switch(m_nDispMode) {
				case DISP_MODE_ITEM_LIST:		// アイテム一覧
					drawItemList_Unity (g);
					break;

				case DISP_MODE_ITEM_BULKSELL:	// アイテム一括売却
				case DISP_MODE_ITEM_BULKDELI:	// アイテム一括送り
				case DISP_MODE_CATEGORY_LIST:	// カテゴリ一覧
				case DISP_MODE_ITEM_STORAGE:	// 訪問アイテム一括引き出し(一括送りと同じダイアログ内に居ます)
					drawItemList_Unity (g);
					break;

				case DISP_MODE_ITEM_DELI:			// アイテム送り受け取り
					drawItemSelect_unity (g);
					break;

				case DISP_MODE_ITEM_SELECT:		// アイテム選択
					drawItemSelect_unity (g);
					break;

				// Detail mode draws nothing at this point.
				case DISP_MODE_ITEM_DETAIL:		// アイテム詳細
					break;

				default:
					break;
			}


			// メッセージは上限をなしにします
			if( m_msInfoDialog.IsOpen() ){
				m_msInfoDialog.Draw (g, false ,belmelin.Utilwl3d.DISPLAY_COFS_X,belmelin.Utilwl3d.DISPLAY_COFS_Y);
			}

			//--------------------------------------
			// 数値選択ダイアログ描画
			//--------------------------------------
			if(m_numSelectDialog.isOpen()){
				m_numSelectDialog.draw(g, 20);
			}

			// This restores the settings pushed at the top of Draw, which is the one exit point
			// after the push.
			GuiManager.popSetting(pushData);
        }

		/// <summary>
		/// Draws a list row's stats for weapon damage, armor defense and weapon delay, with rows 22
		/// px apart at y 2, 24 and 46. If the class and sex check passes, it also shows each stat's
		/// difference from equipItem. For example, a new damage of 30 against an equipped 45 gives
		/// -15, drawn as red "15" with a down mark. A positive difference is green with an up mark
		/// for every stat, delay included.
		/// </summary>
		void drawEquipStatusUpDown(int num, misaRex.ItemDataSet itemData, misaRex.ItemDataSet equipItem)
		{
			// Non-equipment items return here; a null item passes this test and is caught by the
			// next one.
			if (itemData != null && !itemData.isCategoryEquip ()) {
				return;
			}

			if (itemData == null) {
				return;
			}

			wrap.String [] str = new wrap.String[3];
			int [] def = new int[3];
			// plus_color is used for gains and minus_color for losses in the difference column.
			int plus_color = (int)Graphics.getColorOfRGB(0x3F,0xFF,0x3F);
			int minus_color = (int)Graphics.getColorOfRGB(0xFF,0x0,0x0);

			m_listSlider.imageDraw (num, GuiImageIndex.IMAGE_NO.ITEM_PARAM_FRAME, 222, 0, 1);

			def [0] = itemData.getEquipWeaponDmg();
			def [1] = itemData.getEquipArmorDef();
			def [2] = itemData.getEquipWeaponDelay();

			GuiManager.setColor( Graphics.getColorOfRGB(0xFF, 0xFF, 0xFF));
			for (int i = 0; i < 3; ++i) {
				str[i] = new wrap.String(string.Empty + def[i]);
				// Values are right-aligned at x 302 using 8 px per character. For example, "120"
				// has length 3 and starts at x 278.
				m_listSlider.buttonMsg(num, str[i] , Graphics.getColorOfRGB(0xFF,0xFF,0xFF), 302 - str[i].length * 8, 2 + i * 22, 0, 2, 0.8f);
			}

			// Differences appear only when equipClassSexCheck passes; otherwise only the raw stats
			// stay drawn.
			if (equipClassSexCheck (itemData)) {
				// With no equipped item nothing is subtracted, so each difference equals the raw
				// stat.
				if (equipItem != null) {
					def [0] -= equipItem.getEquipWeaponDmg ();
					def [1] -= equipItem.getEquipArmorDef ();
					def [2] -= equipItem.getEquipWeaponDelay ();
				}
				for (int i = 0; i < 3; ++i) {
					// A difference of zero draws neither a number nor a mark.
					if (def [i] != 0) {
						int val = def [i];
						// The number is shown without its sign, because colour and arrow carry the
						// direction.
						if (val < 0) {
							val *= -1;
						}
						str [0] = new wrap.String (string.Empty + val);
						// The difference column sits at x 328, with its arrow mark at x 314 on the
						// same row.
						m_listSlider.buttonMsg (num, str [0], ((def [i] > 0) ? plus_color : minus_color), 328, 2 + i * 22, 0, 2, 0.8f);
						m_listSlider.imageDraw (num, (def [i] > 0) ? GuiImageIndex.IMAGE_NO.DEATH_MARK_UP : GuiImageIndex.IMAGE_NO.DEATH_MARK_DOWN, 314, 3 + i * 22, 2);
					}
				}
			}
		}
		#endregion
	}
}

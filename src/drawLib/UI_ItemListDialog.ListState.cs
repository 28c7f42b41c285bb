/*
 * UI_ItemListDialog の残りの部分: 表示中の一覧と選択中のアイテム、一括操作のチェック表、
 * 所持品・倉庫の空きとスタックの検査、確認・エラー・制限ダイアログ、土台ウィンドウの演出、試着。
 * 描画(drawItemList_Unity / drawItemSelect_unity)は部品(ListSlide、TouchRect、CloseButton…)と
 * GuiManager へ渡すだけで、自分では何も描かない。
 */
using misaRex;
using eko3DEngine;
using util;
using belmelin;
using wrap;

namespace drawLib
{
	public partial class UI_ItemListDialog
	{
		/// <summary>ダイアログが閉じた理由</summary>
		public enum ClosedType
		{
			CLOSE,		// 閉じるボタン・呼び出し側が閉じた
		}

		/// <summary>
		/// drawInfoMessage subtracts the frame's deltaTime from this value on each call and clears
		/// the message once it reaches zero. Time therefore only runs down while a draw method that
		/// calls drawInfoMessage is running.
		/// </summary>
		private const float INFO_MESSAGE_TIME = 2.0f;		// 情報メッセージを出す秒数
		/// <summary>
		/// Passed to setupType as the number of rows the ListSlide shows at once.
		/// drawItemList_Unity only draws the rows between the slider's counter and disp_end.
		/// </summary>
		private const int LIST_DISP_NUM = 5;				// 一覧に一度に出す数
		/// <summary>
		/// The list button width also centres the click area, (ITEMDIALOG_SIZE_X - 340) / 2. It
		/// also places the count text at 280 and the check icon at 310 within each row.
		/// </summary>
		private const int LIST_BUTTON_W = 340;
		private const int LIST_BUTTON_H = 68;
		/// <summary>
		/// Decide buttons are stacked upward from the bottom edge at y = ITEMDIALOG_SIZE_Y - (56 +
		/// 8) * (ITEMBUTTON_TYPE_MAX - i). The last index therefore sits 64 above the bottom, and
		/// each earlier index sits another 64 higher.
		/// </summary>
		private const int DECIDE_BUTTON_W = 160;
		private const int DECIDE_BUTTON_H = 56;

		//======================================================= 呼び出し側の画面から

		/// <summary>
		/// listModeの一覧(LIST_MODE_BUYなら店の品)を開き、先頭のアイテムを選んだ状態で始める。
		/// keyTouchDecidoが決定ボタンの番号を返したら、選んだアイテム(getDecideItem)をgetSelectNum個で実行する
		/// </summary>
		public bool Open(int listMode, ItemDataSet[] list)
		{
			cleanup();
			// The mode is set before the list is stored because isBuyListMode and isDeliveryMode
			// read m_nListMode to choose the field. Only one of the three list fields is written
			// here.
			m_nListMode = listMode;
			if (isBuyListMode())
			{
				m_vendorItemList = list;
			}
			else if (isDeliveryMode())
			{
				m_deliveryItemList = list;
			}
			else
			{
				m_itemList = list;
			}
			// If the parameterless Open fails, nothing is selected and the display mode is left as
			// it was.
			if (!Open())
			{
				return false;
			}
			// getSelectItem(0) returns null for a null or empty list, so m_selItemData can be null
			// here. isStackSet then reports false.
			setSelItemData(getSelectItem(0), 0);
			// changeDispMode also resets the page to DISP_PAGE_STATUS and the phase to
			// ITEM_PHASE_NONE, so the select screen always starts from its first page.
			changeDispMode(DISP_MODE_ITEM_SELECT);
			return true;
		}

		public ItemDataSet getDecideItem()	{ return m_selItemData; }
		public int getSelectNum()			{ return m_selectNum; }

		/// <summary>呼び出し側からのお知らせ (OKで閉じる)</summary>
		public void openMessage(String msg)	{ limitDialogSet(msg); }

		//======================================================= 一覧と選択

		// 今のリストモードで表示している一覧
		private ItemDataSet[] getDispItemList()
		{
			// Every list lookup in this class goes through this switch, so a mode missing from it
			// falls to the default. The default returns m_categoryItemList when m_useCategory is
			// set, otherwise m_itemList; sell modes get their list this way.
			switch (m_nListMode)
			{
			case LIST_MODE_BUY:
			case LIST_MODE_MEDAL_TRADE:
			case LIST_MODE_PAYITEM_VENDOR:
				return m_vendorItemList;
			case LIST_MODE_DELI:
			case LIST_MODE_BULKDELI:
				return m_deliveryItemList;
			case LIST_MODE_STORAGE_OUT:
			case LIST_MODE_SHARED_STORAGE_OUT:
			case LIST_MODE_STORAGE_FOR_DRESSUP_OUT:
				return m_storageItemList;
			case LIST_MODE_TRADE:
			case LIST_MODE_TRADE_TO:
			case LIST_MODE_TRADE_FROM:
				return m_tradeItemList;
			default:
				return m_useCategory ? m_categoryItemList : m_itemList;
			}
		}

		/// <summary>一覧のindex番目(範囲外ならnull)</summary>
		private ItemDataSet getSelectItem(int index)
		{
			ItemDataSet[] list = getDispItemList();
			// Out-of-range and null-list requests both return null, and each caller here skips or
			// guards null items.
			if (list == null || index < 0 || index >= list.Length)
			{
				return null;
			}
			return list[index];
		}

		/// <summary>一覧の選択位置のアイテム</summary>
		private ItemDataSet getSelectItem()
		{
			return getSelectItem(m_listPos);
		}

		private ItemDataSet getSelItemData()
		{
			return m_selItemData;
		}

		/// <summary>詳細を出すアイテムと、その一覧の位置を決める</summary>
		private void setSelItemData(ItemDataSet item, int pos)
		{
			// The item and its list position are always set together, so getDecideItem and
			// getSelectItem() agree unless the displayed list changes afterwards.
			m_selItemData = item;
			m_listPos = pos;
		}

		private void setItemInfoFlag(int index)
		{
			itemInfoFlag = index;
		}

		private int getItemInfoFlag()
		{
			return itemInfoFlag;
		}

		private void setDecide(bool decide, int param)
		{
			m_bDecideFlag = decide;
			m_decideParam = param;
		}

		private void changeDispMode(int mode)
		{
			m_nDispMode = mode;
			m_nDispPage = DISP_PAGE_STATUS;
			m_itemPhase = ITEM_PHASE_NONE;
		}

		//======================================================= リストモード

		private bool isDeliveryMode()
		{
			return m_nListMode == LIST_MODE_DELI || m_nListMode == LIST_MODE_BULKDELI;
		}

		private bool isBuyListMode()
		{
			return m_nListMode == LIST_MODE_BUY || m_nListMode == LIST_MODE_MEDAL_TRADE || m_nListMode == LIST_MODE_PAYITEM_VENDOR;
		}

		private bool isListModeSell()
		{
			return m_nListMode == LIST_MODE_SELL || m_nListMode == LIST_MODE_BULKSELL;
		}

		private bool isTradeListMode()
		{
			return m_nListMode == LIST_MODE_TRADE || m_nListMode == LIST_MODE_TRADE_TO || m_nListMode == LIST_MODE_TRADE_FROM;
		}

		private bool isBulkMode()
		{
			return m_bulkMode;
		}

		/// <summary>選んだアイテムの個数を選べる(一括モードでは選べない)</summary>
		private bool isStackSet()
		{
			return !m_bulkMode && m_selItemData != null;
		}

		//======================================================= 所持品・倉庫の数

		private int getPlayerItemSlotMax()			{ return m_iGDS.getItemSlotMax(); }
		private int getPlayerItemUsedSlotNum()		{ return m_iGDS.getItemUsedSlotNum(); }
		private int getStorageItemSlotMax()			{ return m_storageItemSlotMax; }
		private int getStorageItemUsedSlotNum()		{ return m_storageItemUsedSlotNum; }

		// listの中のsrcIdのアイテムのスタック数の合計(無ければ-1)
		private static int countStack(ItemDataSet[] list, int srcId)
		{
			if (list == null)
			{
				return -1;
			}
			// -1 means no matching entry, which is distinct from 0, a held stack of zero. The
			// first match turns -1 into 0 before adding. Example: stacks of 3 and 5 give 0+3=3,
			// then 3+5=8.
			int num = -1;
			foreach (ItemDataSet item in list)
			{
				if (item != null && item.getItemSrcId() == srcId)
				{
					num = ((num < 0) ? 0 : num) + item.getStackCnt();
				}
			}
			return num;
		}

		// listの中のsrcIdのアイテムの最大スタック数(無ければ0)
		private static int maxStack(ItemDataSet[] list, int srcId)
		{
			// Only the first matching entry's max stack count is used; later entries with the same
			// srcId are not looked at.
			if (list != null)
			{
				foreach (ItemDataSet item in list)
				{
					if (item != null && item.getItemSrcId() == srcId)
					{
						return item.getMaxStackCnt();
					}
				}
			}
			return 0;
		}

		/// <summary>所持品にあるsrcIdのアイテムのスタック数(持っていなければ-1)</summary>
		private int getHaveStackItemNum(int srcId)
		{
			return countStack(m_iGDS.m_itemList, srcId);
		}

		/// <summary>所持品のsrcIdのスタックにあと入る数</summary>
		private int countPlayerStackCnt(int srcId)
		{
			int have = getHaveStackItemNum(srcId);
			// The maximum is taken from both the player's items and the displayed list, so an item
			// not held yet still gets its limit from the list entry. Example: not held, so have=-1
			// is treated as 0, and max 99 gives 99. Holding 30 gives 69.
			int max = System.Math.Max(maxStack(m_iGDS.m_itemList, srcId), maxStack(getDispItemList(), srcId));
			return System.Math.Max(0, max - System.Math.Max(0, have));
		}

		/// <summary>倉庫のsrcIdのスタックにあと入る数</summary>
		private int countStorageStackCnt(int srcId)
		{
			int have = countStack(m_storageItemList, srcId);
			int max = System.Math.Max(maxStack(m_storageItemList, srcId), maxStack(getDispItemList(), srcId));
			return System.Math.Max(0, max - System.Math.Max(0, have));
		}

		//======================================================= 一括操作のチェック表

		/// <summary>一覧のpos番目のチェックを付け(外し)、数を覚える。スタック品はstackCnt、それ以外はitemNum</summary>
		private void changeSellCheckBox(int pos, bool check, int stackCnt, int itemNum, bool stackItem)
		{
			// Positions refer to the currently displayed list, so the table is indexed the same
			// way as getDispItemList().
			ItemDataSet[] list = getDispItemList();
			int size = (list == null) ? 0 : list.Length;
			if (pos < 0 || pos >= size)
			{
				return;
			}
			// The table is rebuilt whenever its length differs from the list length, which drops
			// every existing check.
			if (m_selectItemCheckBox == null || m_selectItemCheckBox.Length != size)
			{
				m_selectItemCheckBox = new t_BulkSellDataSet[size];
			}
			if (m_selectItemCheckBox[pos] == null)
			{
				m_selectItemCheckBox[pos] = new t_BulkSellDataSet();
			}
			t_BulkSellDataSet data = m_selectItemCheckBox[pos];
			data.itemID = (list[pos] != null) ? list[pos].getItemId() : INVALID_ITEM_ID;
			data.ofs = pos;
			// Stack items record stackCnt and others record itemNum. Unchecking keeps the entry
			// but sets num to 0 and checkFlag to 0, so counters and checkMove skip it.
			data.num = check ? (stackItem ? stackCnt : itemNum) : 0;
			data.checkFlag = check ? 1 : 0;
		}

		/// <summary>チェックの付いた数</summary>
		private int countRecepitNum()
		{
			int num = 0;
			if (m_selectItemCheckBox != null)
			{
				foreach (t_BulkSellDataSet data in m_selectItemCheckBox)
				{
					if (data != null && data.checkFlag != 0)
					{
						num++;
					}
				}
			}
			return num;
		}

		/// <summary>
		/// チェックの付いたものを、dstの所持品(使用枠used/最大枠max)へ移せるか調べる。
		/// cntには入る数を返す。戻り値: 0 入る / overCount 枠が足りない / noSpace 空きが無い /
		/// overStack スタックがあふれる / sexErr 性別が合わない装備がある
		/// </summary>
		private int checkMove(ItemDataSet[] dst, int used, int max, bool sexCheck, ref int cnt,
							  int overCount, int noSpace, int overStack, int sexErr)
		{
			ItemDataSet[] list = getDispItemList();
			int free = max - used;
			int needSlot = 0;
			// cnt is set to the free slot count before any check, so callers get it even when
			// nothing is checked or an error code is returned.
			cnt = free;
			if (m_selectItemCheckBox == null || list == null)
			{
				return 0;
			}
			foreach (t_BulkSellDataSet data in m_selectItemCheckBox)
			{
				// Entries whose offset is past the list end, or whose list item is null, are
				// ignored rather than treated as errors.
				if (data == null || data.checkFlag == 0 || data.ofs >= list.Length || list[data.ofs] == null)
				{
					continue;
				}
				ItemDataSet item = list[data.ofs];
				// The sex check applies only to the equipment category. The first unequippable
				// item returns sexErr at once, before slot totals are known.
				if (sexCheck && item.getCategory() == GameDataSet.ITEM_CATEGORY_EQUIP &&
					(item.getEquipLimitSexBit() & m_iGDS.m_myStatus.GetSexBit()) == 0)
				{
					return sexErr;
				}
				// A stackable item needs one new slot only when dst holds none of its srcId. If
				// dst already holds it, the item must fit in that stack, and overflow returns
				// overStack at once. Each checked entry is compared on its own against the held
				// amount.
				if (item.getMaxStackCnt() > 1)
				{
					int have = countStack(dst, item.getItemSrcId());
					if (have < 0)
					{
						needSlot++;
					}
					else if (have + data.num > item.getMaxStackCnt())
					{
						return overStack;
					}
				}
				else
				{
					// Non-stackable items take one slot per unit, so num is added directly.
					needSlot += data.num;
				}
			}
			// The full-inventory case is reported before the shortfall case. Example: used 48 of
			// 50 gives free 2; needSlot 2 returns 0 and needSlot 3 returns overCount. With used 50
			// and any needSlot, noSpace is returned.
			if (needSlot > 0 && free <= 0)
			{
				return noSpace;
			}
			if (needSlot > free)
			{
				return overCount;
			}
			return 0;
		}

		/// <summary>チェックしたものを所持品に受け取れるか(RECEIPT_NUMCHECK_RESULT_*)</summary>
		private int checkReceipt(ref int cnt)
		{
			// Maps checkMove's results to CNT_ERR for too few free slots, STACK_ERR for no free
			// slot, STACK_WARN for an overflowing stack and SEX_ERR for gear the player's sex
			// cannot equip.
			return checkMove(m_iGDS.m_itemList, getPlayerItemUsedSlotNum(), getPlayerItemSlotMax(), true, ref cnt,
							 RECEIPT_NUMCHECK_RESULT_CNT_ERR, RECEIPT_NUMCHECK_RESULT_STACK_ERR,
							 RECEIPT_NUMCHECK_RESULT_STACK_WARN, RECEIPT_NUMCHECK_RESULT_SEX_ERR);
		}

		/// <summary>チェックしたものを倉庫へ入れられるか(0 / -1 個数 / -2 容量 / -3 スタック)</summary>
		private int checkStorageIn(ref int cnt)
		{
			// sexCheck is false, so the sexErr value -1 passed here is never returned. -1 comes
			// only from too few slots.
			return checkMove(m_storageItemList, getStorageItemUsedSlotNum(), getStorageItemSlotMax(), false, ref cnt,
							 -1, -2, -3, -1);
		}

		/// <summary>チェックしたものを倉庫から所持品へ出せるか(0 / -1 個数 / -2 容量 / -3 スタック)</summary>
		private int checkStorageOut(ref int cnt)
		{
			return checkMove(m_iGDS.m_itemList, getPlayerItemUsedSlotNum(), getPlayerItemSlotMax(), false, ref cnt,
							 -1, -2, -3, -1);
		}

		/// <summary>選んだ配送品を受け取ると所持の上限を超える</summary>
		private bool itemLimitDeliCheck()
		{
			ItemDataSet item = getSelectItem();
			if (item == null)
			{
				return false;
			}
			// A stackable item that is already held is judged only by whether it fits into the
			// existing stack. Example: holding 95 of max 99 and receiving 10 gives true. Otherwise
			// a full inventory decides.
			if (item.getMaxStackCnt() > 1)
			{
				int have = getHaveStackItemNum(item.getItemSrcId());
				if (have >= 0)
				{
					return have + item.getStackCnt() > item.getMaxStackCnt();
				}
			}
			return getPlayerItemUsedSlotNum() >= getPlayerItemSlotMax();
		}

		/// <summary>自分の職業・性別で装備できる</summary>
		private bool equipClassSexCheck(ItemDataSet item)
		{
			PlayerDataSet my = m_iGDS.m_myStatus;
			// Both the sex bitmask and the class bitmask must share at least one bit with the
			// player's.
			return (item.getEquipLimitSexBit() & my.GetSexBit()) != 0 &&
				   (item.getEquipLimitClassBit() & my.GetClassBit()) != 0;
		}

		//======================================================= 値段の単位

		private int shopGetPriceUnitColor(ItemDataSet item)
		{
			// Medal units use yellow and all other units use green. The item argument does not
			// affect the result.
			return (m_priceUnit == PRICE_UNIT.MEDAL) ? Graphics.getColorOfRGB(0xFF, 0xFF, 0x00) : Graphics.getColorOfRGB(0x5F, 0xE6, 0x46);
		}

		/// <summary>値段の単位。メダル交換ならメダルの名前、それ以外はお金の単位</summary>
		private String shopGetPriceUnit(ItemDataSet item)
		{
			// The medal name comes from the player's own held medal item. If none is held, or the
			// unit is money, game message 1928 is returned.
			if (m_priceUnit == PRICE_UNIT.MEDAL && m_iGDS.m_itemList != null)
			{
				foreach (ItemDataSet have in m_iGDS.m_itemList)
				{
					if (have != null && have.getItemSrcId() == TRADE_MEDAL_ITEM_SRCID)
					{
						return have.getName();
					}
				}
			}
			return Util.getGameMessage(1928);
		}

		/// <summary>色(0xRRGGBB)を「@c」の後ろに付ける6桁の16進にする</summary>
		private static String convertColorCode(int color)
		{
			// Masking keeps only the low 24 bits, and "x6" pads to six lowercase hex digits.
			// Example: 0x5FE646 gives "5fe646", and 0x0000FF gives "0000ff".
			return new String((color & 0xFFFFFF).ToString("x6"));
		}

		//======================================================= 情報メッセージ

		private void initInfoMessage()
		{
			m_infoMsg = null;
			m_infoTimer = 0.0f;
			// -1 marks that no item owns the message.
			m_infoItemId = -1;
		}

		/// <summary>アイテムitemIdについての短いメッセージを一定時間出す</summary>
		private void setInfoMessage(long itemId, String msg)
		{
			m_infoItemId = itemId;
			m_infoMsg = msg;
			m_infoTimer = INFO_MESSAGE_TIME;
		}

		//======================================================= ダイアログ

		private void itemDialogInit()
		{
			m_itemDialog = new UI_MessageDialog();
			m_itemSellWarnDialog = new UI_MessageDialog();
			// -1 holds until itemDialogOpen or openBulkDeliDialog stores a button number.
			// m_limitDialog and m_msInfoDialog are not created here, yet itemDialogClose calls
			// m_limitDialog.Close(), so it must already exist by then.
			m_selectNumDialog = -1;
		}

		private void itemDialogClose()
		{
			m_itemDialog.Close();
			m_itemSellWarnDialog.Close();
			m_limitDialog.Close();
		}

		// 「はい」「いいえ」の確認ダイアログを開く
		private static void openYesNo(UI_MessageDialog dialog, String msg)
		{
			// The string and centering are set before SetCalcSize and setCenterPos, and Open is
			// called last, so the dialog opens fully set up. openOk follows the same order.
			dialog.Clear(13);
			dialog.SetCustomSelect(true);
			dialog.SetDefaultYesNoButton();
			dialog.SetSelectIndex(0);
			dialog.SetString(msg);
			dialog.SetCenteringMode(true);
			dialog.SetCalcSize(null, 0, 0);
			dialog.setCenterPos();
			dialog.Open();
		}

		// ボタン1つのお知らせダイアログを開く
		private static void openOk(UI_MessageDialog dialog, String msg)
		{
			dialog.Clear(13);
			dialog.SetCustomSelect(true);
			dialog.SetButtonNum(1);
			// The single button uses game message 20, the same text as the decide button in
			// drawItemSelect_unity.
			dialog.SetButtonText(0, Util.getGameMessage(20));
			dialog.SetSelectIndex(0);
			dialog.SetString(msg);
			dialog.SetCenteringMode(true);
			dialog.SetCalcSize(null, 0, 0);
			dialog.setCenterPos();
			dialog.Open();
		}

		/// <summary>確認ダイアログ。はいならkeyTouchDecidoがnumを返す</summary>
		private void itemDialogOpen(int num, String msg)
		{
			// The number is stored before opening so the answer handler can return it when "yes"
			// is chosen.
			m_selectNumDialog = num;
			openYesNo(m_itemDialog, msg);
		}

		/// <summary>レアアイテムを売る前の警告</summary>
		private void openItemSellWarn(ItemDataSet item)
		{
			openYesNo(m_itemSellWarnDialog, m_iGDS.m_ItemWindow.getItemSellWarnMessage(item));
		}

		/// <summary>受け取りの確認。はいならkeyTouchDecidoが決定ボタンの番号を返す</summary>
		private void openBulkDeliDialog(String msg)
		{
			m_infoDialogType = INFO_DIALOG_BULK_DELI;
			// This shares m_itemDialog and m_selectNumDialog with itemDialogOpen, so opening one
			// replaces the other's pending number.
			m_selectNumDialog = ITEMBUTTON_TYPE_DECIDE;
			openYesNo(m_itemDialog, msg);
		}

		/// <summary>エラーのお知らせ</summary>
		private void openErrDialog(String msg)
		{
			m_infoDialogType = INFO_DIALOG_ERROR;
			// This uses m_msInfoDialog, not m_limitDialog, so limitDialogPlay does not route input
			// to it.
			openOk(m_msInfoDialog, msg);
		}

		/// <summary>数の制限のお知らせ</summary>
		private void limitDialogSet(String msg)
		{
			openOk(m_limitDialog, msg);
		}

		/// <summary>制限のお知らせが出ている間は入力をそちらへ渡す。渡したらtrue</summary>
		private bool limitDialogPlay(MultiKeyInput mkeyInput)
		{
			if (!m_limitDialog.IsOpen())
			{
				// Returning true tells the caller to skip its own input handling for this frame
				// while the notice is open.
				return false;
			}
			m_limitDialog.KeyInput(mkeyInput);
			return true;
		}

		//======================================================= 土台ウィンドウ

		/// <summary>土台のウィンドウと一覧・ボタンの部品を作り、一覧を表示する</summary>
		private void openMainWindow()
		{
			m_baseMenuWindow = new CBaseMenuWindow(m_enableWindowAnimeOpen);
			m_baseMenuWindow.init();
			m_baseMenuWindow.setOpen();
			// Every part below is attached to this base object, so the base window must be created
			// first.
			baseObject = m_baseMenuWindow.getBaseObject();

			m_CButton[0] = new CloseButton();
			m_CButton[0].setupRight(baseObject, ITEMDIALOG_SIZE_X + 2, 1);
			m_CButton[1] = new CloseButton();
			m_CButton[1].setup(baseObject, -4, 1);

			ItemDataSet[] list = getDispItemList();
			// The row count is captured once when the window opens; the slider does not follow
			// later changes to the list's length.
			m_listDataNum = (list == null) ? 0 : list.Length;
			m_listSlider = new ListSlide();
			m_listSlider.areaSet(0, 0, ITEMDIALOG_SIZE_X, ITEMDIALOG_SIZE_Y, LIST_BUTTON_W, LIST_BUTTON_H);
			m_listSlider.clickSet((ITEMDIALOG_SIZE_X - LIST_BUTTON_W) / 2, 80);
			m_listSlider.spaceSet(4);
			m_listSlider.setupType(baseObject, m_listDataNum, LIST_DISP_NUM, 0);
			m_listSliderInitFlag = false;

			m_rlSlide = new ScrollSlider();
			m_SlidePos = new SlidePosStock();
			for (int i = 0; i < ITEMBUTTON_TYPE_MAX; i++)
			{
				m_buttonDecide[i] = new TouchRect("ItemListDecide" + i, baseObject);
				m_buttonDecide[i].setPos((ITEMDIALOG_SIZE_X - DECIDE_BUTTON_W) / 2, ITEMDIALOG_SIZE_Y - (DECIDE_BUTTON_H + 8) * (ITEMBUTTON_TYPE_MAX - i), DECIDE_BUTTON_W, DECIDE_BUTTON_H);
			}
			m_itemInfoPanel = new UI_ItemInfoPanel(baseObject, 20, 80, ITEMDIALOG_SIZE_X - 40, 200);
			// Only LIST_MODE_MEDAL_TRADE prices in medals. Every other mode, including the other
			// buy modes, uses money.
			m_priceUnit = (m_nListMode == LIST_MODE_MEDAL_TRADE) ? PRICE_UNIT.MEDAL : PRICE_UNIT.MONEY;

			m_bActiveFlag = true;
			// The main window always starts on the list display mode.
			changeDispMode(DISP_MODE_ITEM_LIST);
		}

		/// <summary>土台の演出を進め、スライドを頼まれていたら前後の項目へ送る</summary>
		private void baseMenuWindowAnimPlay()
		{
			if (m_baseMenuWindow == null)
			{
				return;
			}
			m_baseMenuWindow.proceed();
			// A value of 1 moves to the next item and 2 moves to the previous one. Any other value
			// does nothing.
			switch (m_baseMenuWindow.popSlideTurn())
			{
			case 1:
				keyTouchRightScene();
				break;
			case 2:
				keyTouchLeftScene();
				break;
			}
		}

		/// <summary>土台の演出を1フレーム進めて描く (スライドはここで最後まで進む)</summary>
		private void baseMenuWindowAnimDraw(int pri)
		{
			if (m_baseMenuWindow != null)
			{
				// The animation advances once per draw call, so any requested slide is handled
				// before the window is drawn.
				baseMenuWindowAnimPlay();
				m_baseMenuWindow.draw();
			}
		}

		private void baseMenuWindowAnimDelete()
		{
			if (m_baseMenuWindow != null)
			{
				m_baseMenuWindow.setClose();
				// Clearing the reference makes later Play, Draw and Delete calls no-ops.
				m_baseMenuWindow = null;
			}
		}

		/// <summary>このあと描く物の優先度をn下げる</summary>
		private void priAdd(int n)
		{
			GuiManager.addBasePriority(n);
		}

		//======================================================= 描画(部品とGuiManagerへ渡すだけ)

		/// <summary>一覧: 表示中の項目の下地・名前・数、上下矢印、閉じるボタン、情報メッセージ</summary>
		private void drawItemList_Unity(Graphics g)
		{
			if (m_listSlider == null)
			{
				return;
			}
			int white = Graphics.getColorOfRGB(0xFF, 0xFF, 0xFF);
			// Only the visible rows from counter up to disp_end are drawn.
			for (int i = m_listSlider.m_listSliderUD.counter; i < m_listSlider.m_listSliderUD.disp_end; i++)
			{
				ItemDataSet item = getSelectItem(i);
				if (item == null)
				{
					continue;
				}
				m_listSlider.buttonImage(i, GuiImageIndex.IMAGE_NO.JOBCHANGE_BASE, GuiImageIndex.IMAGE_NO.SHOP_ITEM_BACKGROUND, 0, 0, 0);
				m_listSlider.buttonMsg(i, item.getName(), white, 10, 8, 1);
				// The shown amount is stackCnt times itemNum. Example: a stack of 3 with itemNum 1
				// shows "x3".
				m_listSlider.buttonMsg(i, new String("x" + item.getStackCnt() * item.getItemNum()), white, LIST_BUTTON_W - 60, 8, 1);
				// The check table can be null or shorter than the list, so the index is
				// bounds-checked before reading a checkmark.
				if (m_selectItemCheckBox != null && i < m_selectItemCheckBox.Length &&
					m_selectItemCheckBox[i] != null && m_selectItemCheckBox[i].checkFlag != 0)
				{
					m_listSlider.imageDraw(i, GuiImageIndex.IMAGE_NO.ITEM_SHORTCUT_REGIST, LIST_BUTTON_W - 30, 8, 2);
				}
				drawEquipStatusUpDown(i, item, null);
			}
			m_listSlider.drawArrowUD(0, 0, 3);
			drawCloseButtons();
			drawInfoMessage();
		}

		/// <summary>選んだアイテム: 情報欄と決定ボタン、閉じるボタン</summary>
		private void drawItemSelect_unity(Graphics g)
		{
			if (m_itemInfoPanel != null)
			{
				// m_selItemData may be null here when the list was empty.
				m_itemInfoPanel.draw(m_selItemData, 1);
			}
			TouchRect decide = m_buttonDecide[ITEMBUTTON_TYPE_DECIDE];
			if (decide != null)
			{
				decide.msgDraw(Util.getGameMessage(20), Graphics.getColorOfRGB(0xFF, 0xFF, 0xFF), 20, 16, 2);
			}
			drawCloseButtons();
			drawInfoMessage();
		}

		private void drawCloseButtons()
		{
			for (int i = 0; i < m_CButton.Length; i++)
			{
				if (m_CButton[i] != null)
				{
					m_CButton[i].draw(i);
				}
			}
		}

		// 情報メッセージを時間切れまで出す
		private void drawInfoMessage()
		{
			if (m_infoMsg == null)
			{
				return;
			}
			m_infoTimer -= UnityEngine.Time.deltaTime;
			// When time runs out, the message is cleared and not drawn that frame. Otherwise it is
			// drawn in red, centred 40 above the dialog's bottom edge.
			if (m_infoTimer <= 0.0f)
			{
				initInfoMessage();
				return;
			}
			GuiManager.setColor(Graphics.getColorOfRGB(0xFF, 0x00, 0x00));
			GuiManager.drawString(m_infoMsg, ITEMDIALOG_SIZE_X / 2, ITEMDIALOG_SIZE_Y - 40, 5, GuiManager.ANC_CC);
		}

		//======================================================= 試着

		/// <summary>試着用の装備表を消す。消すものがあればtrue</summary>
		private bool clearTempEquipInfoList()
		{
			// The return value reports whether a try-on table existed; the other fields are
			// cleared either way.
			bool ret = (m_tempEquipInfo != null);
			m_tempEquipItem = null;
			m_tempEquipItemList = null;
			m_tempEquipInfo = null;
			m_tempEquipInfoCount = 0;
			return ret;
		}

		/// <summary>itemを装備したことにした装備表を作る。装備品でなければfalse</summary>
		private bool makeTempEquipInfoList(ItemDataSet item)
		{
			// Clearing first means a non-equipment or null item leaves no earlier try-on state
			// behind.
			clearTempEquipInfoList();
			if (item == null || item.getCategory() != GameDataSet.ITEM_CATEGORY_EQUIP)
			{
				return false;
			}
			m_tempEquipItem = item;
			m_tempEquipItemList = m_iGDS.makeDispEquipInfoItemList(m_iGDS.m_itemList, m_tempEquipItem, false);
			m_tempEquipInfo = EKOPlayerCharacter.createEquipItemInfoTable();
			m_iGDS.makeEquipInfo(m_tempEquipInfo, m_tempEquipItemList, m_iGDS.m_myStatus, false, true, true);
			// The count covers only non-null slots of the created table.
			foreach (EKOPlayerCharacter.EquipItemInfo info in m_tempEquipInfo)
			{
				if (info != null)
				{
					m_tempEquipInfoCount++;
				}
			}
			return true;
		}

		/// <summary>自キャラのモデルに今の自分の装備を着せ直す (試着をやめた)</summary>
		private void renewCharaModelEquip()
		{
			renewCharaModelEquip(null, 0);
		}

		/// <summary>自キャラのモデルにinfoの装備を着せる (試着。null なら今の装備)</summary>
		private void renewCharaModelEquip(EKOPlayerCharacter.EquipItemInfo[] info, int count)
		{
			// If the main game mode instance is missing, the model is left unchanged. A null info
			// argument requests the current equipment.
			mainMode.ModeGameMain main = (mainMode.ModeGameMain)m_im.getInstance(INSTANCEID.GAMEMODE_GAMEMAIN);
			if (main != null)
			{
				main.renewMyModelEquip(info);
			}
		}
	}
}

/*
 * Serves as the listener for an ItemWindowControl. open wires the callbacks and picks the first
 * footer category that holds any item. refresh rebuilds the footer, list and header from
 * GameDataSet's item list, and the details when an item is shown. m_category, m_filter and
 * m_infoItemId are the shared state: clicks change them and then call refresh, showInfo or
 * showList. Item actions look the item up by id first and call notFoundItemError when it is gone.
 * Use, equip, dress-up and delivery hand off to other windows, while lock changes are sent as bulk
 * commands.
 */
using UnityEngine;

namespace misaRex
{
	/// <summary>
	/// アイテムウインドウ (簡易モード、ItemWindowControl の画面) の窓口。
	/// CItemWindow が openParam 2 で画面を開くと open で受け取り、フッターのカテゴリ、絞り込み、一覧、詳細を作って、
	/// 画面の操作 (ItemSimpleClickListener) をサーバーへのコマンドにする。所持品が届き直すと一覧を作り直す。
	/// 別のウインドウへ移ったあと戻る先 (戻り作業) は持たないので、resetReturnWork は何もしない。
	/// </summary>
	public class CItemSimpleWindow : CItemSimpleWindow.ItemSimpleClickListener
	{
		/// <summary>
		/// ItemWindowControl の画面の操作を受け取る側
		/// </summary>
		public interface ItemSimpleClickListener
		{
			void OnClickBack();
			void OnClickClose();
			void OnSellFinished(DialogWindow.Status status);
			void OnClickList(long itemNo);
			void OnClickRegist(long itemId, UnityEngine.GameObject parent);
			void OnClickItemUse(long itemId);
			void OnClickEquip(long itemId);
			void OnClickComp(long itemId);
			void OnClickCompRelease(long itemId);
			void OnClickDelivery();
			void OnClickStrengItem();
			void OnClickStrengItemRegist();
			void OnClickLock(long itemId, bool check);
			void OnClickRegistFinished(int switchNo, int no, int registId);
			void OnFlickNextPage(int index);
			void notFoundItemError();
		}

		// 売るカテゴリ (売れるアイテムをチェック欄つきで並べる。ItemFooterControl が絞り込みを許すカテゴリの1つ)
		public const int CATEGORY_SELL = 3584;

		// フッターのカテゴリ (CItemWindow のカテゴリ番号) とその名前
		private static readonly int[] FOOTER_CATEGORY	= { 512, 767, 0, 256, 511, CATEGORY_SELL };
		/// <summary>
		/// Parallel to FOOTER_CATEGORY: entry i is the message id for category i's label, and
		/// makeFooter indexes both with the same i.
		/// </summary>
		private static readonly int[] FOOTER_NAME		= { 560, 562, 564, 566, 568, 10602 };

		// 絞り込みは装備の部位 (1: 右手 ... 8: 指輪。0 は絞り込まない)
		private const int FILTER_NUM = 8;

		private const int MSG_FILTER_TITLE	= 10603;
		private const int MSG_FILTER_NONE	= 10604;
		private const int MSG_NOT_FOUND		= 10605;

		// 特別なショートカット: ブーストの一括使用 (ShortcutItem の特別な枠の番号)
		private const int REGIST_ID_BOOST = 3;

		/// <summary>
		/// Filled in open; every other method assumes open ran first.
		/// </summary>
		private GameDataSet			m_iGDS;
		private ItemWindowControl	m_control;
		private int					m_category;
		private int					m_filter;
		private long				m_infoItemId = -1;		// 詳細を出しているアイテム (-1: 一覧)

		// 画面を受け取って、持っているアイテムのある最初のカテゴリの一覧を出す
		public void open(ItemWindowControl control)
		{
			m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			m_control = control;
			m_control.listener = this;
			m_control.windowTitle = util.Util.getGameMessage(571).ToString();
			m_control.itemFilterControl.ClickCallbackFunc = OnClickFilter;
			m_control.itemFilterControl.titleLabel = util.Util.getGameMessage(MSG_FILTER_TITLE).ToString();
			m_control.itemFilterControl.dispEnable = false;
			m_control.itemHeaderControl.dispStrengItemRegist = true;
			m_control.vrItemListControl.resetSelListData();
			// Falls back to the first category when no category holds items.
			m_category = FOOTER_CATEGORY[0];
			for (int i = 0; i < FOOTER_CATEGORY.Length; i++)
			{
				if (countItem(FOOTER_CATEGORY[i], 0) > 0)
				{
					m_category = FOOTER_CATEGORY[i];
					break;
				}
			}
			// Filter and detail are reset on each open.
			m_filter = 0;
			m_infoItemId = -1;
			refresh();
		}

		// 画面を閉じた (CItemWindow.closeLayer から)
		public void close()
		{
			if (m_control != null)
			{
				// After release the reference is dropped, so onItemListUpdate returns without
				// doing anything.
				m_control.release();
				m_control = null;
			}
		}

		// 戻り作業を消す (戻らずに閉じる)
		public void resetReturnWork()
		{
		}

		// 所持品が変わった: 売却の結果待ち (ItemWindowControl がボタン無しのダイアログを出している) なら終え、一覧と詳細を作り直す
		public void onItemListUpdate()
		{
			if (m_control == null)
			{
				return;
			}
			DialogWindow dialog = m_control.dialogWindow;
			// In the sell category, a visible buttonless dialog counts as the sell result
			// arriving: it is closed and OnSellFinished rebuilds instead of refresh.
			if (m_category == CATEGORY_SELL && dialog.gameObject.activeSelf && !dialog.dispButton)
			{
				dialog.close();
				OnSellFinished(DialogWindow.Status.Close);
				return;
			}
			refresh();
		}

		// ---- 組み立て ----
		private static bool isFilterCategory(int category)
		{
			// Only these categories accept the filter button; OnClickFooter ignores it in all
			// others.
			return category == 256 || category == 511 || category == CATEGORY_SELL;
		}

		private bool match(ItemDataSet ids, int category, int filter)
		{
			// Filter 0 matches every item in the category; otherwise the item's source equip bits
			// must overlap the bit that convEquipPointBit gives for the filter.
			return ids != null && CItemWindow.matchCategory(ids, category)
				&& (filter == 0 || (ids.nSrcEquipPointBit & ids.convEquipPointBit(filter)) != 0);
		}

		private int countItem(int category, int filter)
		{
			int num = 0;
			// A null item list counts as 0 items.
			if (m_iGDS.m_itemList != null)
			{
				foreach (ItemDataSet ids in m_iGDS.m_itemList)
				{
					if (match(ids, category, filter))
					{
						num++;
					}
				}
			}
			return num;
		}

		private void refresh()
		{
			// The details come last, so showInfo reads the rebuilt list length and check boxes.
			makeFooter();
			makeList();
			ItemHeaderControl header = m_control.itemHeaderControl;
			header.rond = m_iGDS.m_myStatus.GetMoney();
			header.setItemNum(m_iGDS.getItemUsedSlotNum(), m_iGDS.getItemSlotMax());
			header.dispDelivery = m_iGDS.m_deliveryBoxWindow != null;
			// The badge shows whenever the delivery box holds any item.
			header.dispDeliveryBadge = m_iGDS.m_syncItemManager.getSyncItemDataList(SyncItemManager.ItemListType.ITEM_LIST_DELIVERYBOX).getItemListNum() > 0;
			int[] boost = m_iGDS.m_MainUI.m_shortcutManager2.getShortcutItem(REGIST_ID_BOOST);
			// With no boost shortcut registered the header entry is reset; otherwise the first two
			// values are passed on.
			if (boost == null)
			{
				header.resetStrengItemRegist();
			}
			else
			{
				header.setStrengItemRegist(boost[0], boost[1]);
			}
			// The details are shown again by id; if the item is gone, showInfo falls back to the
			// list.
			if (m_infoItemId != -1)
			{
				showInfo(m_infoItemId);
			}
		}

		private void makeFooter()
		{
			ItemFooterControl footer = m_control.itemFooterControl;
			for (int i = 0; i < FOOTER_CATEGORY.Length; i++)
			{
				footer.setIcon(i, FOOTER_CATEGORY[i], util.Util.getGameMessage(FOOTER_NAME[i]).ToString(), countItem(FOOTER_CATEGORY[i], 0), OnClickFooter);
			}
			footer.dispCursor(m_category);
			// 最後のアイコンは絞り込みのボタン (カテゴリ -1)
			footer.setIcon(footer.GetComponentsInChildren<ItemFooterIcon>(true).Length - 1, -1, string.Empty, -1, OnClickFooter);
			footer.setFilterLabel(util.Util.getGameMessage(MSG_FILTER_TITLE).ToString(),
				util.Util.getGameMessage(m_filter == 0 ? MSG_FILTER_NONE : 550 + m_filter - 1).ToString());
		}

		private void makeList()
		{
			bool sell = m_category == CATEGORY_SELL;
			VrItemListControl list = m_control.vrItemListControl;
			list.reset();
			if (m_iGDS.m_itemList != null)
			{
				foreach (ItemDataSet ids in m_iGDS.m_itemList)
				{
					if (match(ids, m_category, m_filter))
					{
						// Check boxes are used only in the sell category.
						list.addItem(ids.getItemId(), sell);
					}
				}
			}
			list.addItem();
			m_control.dispSellButton = sell;
			m_control.itemHeaderControl.dispSellRond = sell;
			// Check boxes are updated once, after every item has been added.
			list.updateCheckBox();
		}

		// 詳細: 名前、性能、説明、できる操作のボタン、前後へ送る矢印。装備品は着せたモデルを見せる
		private void showInfo(long itemId)
		{
			ItemDataSet ids = m_iGDS.findItemDataSet(itemId);
			if (ids == null)
			{
				// A vanished item drops back to the list, which also resets m_infoItemId to -1.
				showList();
				return;
			}
			m_infoItemId = itemId;
			ItemInfoControl info = m_control.itemInfoControl;
			info.itemId = itemId;
			info.itemName = ids.getNameWithDU().ToString();
			info.itemInfo = infoText(ids);
			info.itemComment = ids.getComment(0).ToString();
			// The use button shows only for use-category items that are not dress-up, repair or
			// forge kits.
			bool use = ids.nCategory == GameDataSet.ITEM_CATEGORY_USE && !ids.isDressUpKit() && !ids.isRepairKit() && !ids.isForgeKit();
			info.useButton = use;
			info.equipButton = ids.isCategoryEquip();
			info.compButton = ids.isCategoryEquip() && !ids.isDressUpFlag();
			info.compReleaseButton = ids.isDressUpFlagTarget();
			int point = ids.convEquipPoint(ids.nSrcEquipPointBit);
			info.dispEquipIcon = ids.isCategoryEquip() && point >= 1 && point <= m_iGDS.m_ItemWindow.imgNoBodyList.Length;
			// The icon index is point-1, so point must lie in 1..imgNoBodyList.Length; e.g. point
			// 3 uses imgNoBodyList[2].
			if (ids.isCategoryEquip() && point >= 1 && point <= m_iGDS.m_ItemWindow.imgNoBodyList.Length)
			{
				info.equipIconSprite = GuiImage.getItemIconSpriteName((int)m_iGDS.m_ItemWindow.imgNoBodyList[point - 1]);
			}
			info.dispExpSlider = false;
			info.dispElementalSlider = ids.isDispElementalPower();
			bool sell = m_category == CATEGORY_SELL;
			info.dispCheckBox = sell;
			if (sell)
			{
				// In sell mode the detail mirrors the list's check state and selected count for
				// this item.
				info.isCheckBox = m_control.vrItemListControl.getSellCheckBoxFlag(itemId);
				info.checkBoxNum = m_control.vrItemListControl.getSelCheckBoxNum(itemId);
			}
			// The flick arrows appear only when the list has more than one entry.
			bool more = m_control.vrItemListControl.listLength > 1;
			info.setFlick(more, more);
			if (m_control.charaRenderWindow != null)
			{
				m_control.charaRenderWindow.dispEnable = ids.isCategoryEquip();
				if (ids.isCategoryEquip())
				{
					m_control.charaRenderPosition();
					m_control.charaRenderWindow.setViewModel(ids);
				}
			}
			m_control.setActiveItemInfo();
		}

		private static string infoText(ItemDataSet ids)
		{
			if (ids.isCategoryEquip())
			{
				return "ATK " + ids.getEquipWeaponDmg() + " / DEF " + ids.getEquipArmorDef() + " / SPD " + ids.getEquipWeaponDelay()
					+ "\nLv " + ids.getEquipLimitLevel();
			}
			// For example, a stack count of 5 with item count 2 gives "x10"; HP and MP are added
			// only when positive.
			string s = "x" + (ids.getStackCnt() * ids.getItemNum());
			if (ids.nUseHealHp > 0)
			{
				s += " HP+" + ids.nUseHealHp;
			}
			if (ids.nUseHealMp > 0)
			{
				s += " MP+" + ids.nUseHealMp;
			}
			return s;
		}

		private void showList()
		{
			m_infoItemId = -1;
			if (m_control.charaRenderWindow != null)
			{
				m_control.charaRenderWindow.dispEnable = false;
			}
			m_control.setActiveItemList();
		}

		// ---- フッター、絞り込み ----
		// カテゴリのアイコン (-1 は絞り込みのボタン)
		private void OnClickFooter(int categoryId)
		{
			if (categoryId == -1)
			{
				// The filter button does nothing outside the filter categories.
				if (isFilterCategory(m_category))
				{
					openFilter();
				}
				return;
			}
			m_category = categoryId;
			// Switching category clears the filter and returns to the list.
			m_filter = 0;
			showList();
			refresh();
		}

		private void openFilter()
		{
			ItemFilterControl filter = m_control.itemFilterControl;
			filter.dispEnable = true;
			for (int i = 0; i < FILTER_NUM; i++)
			{
				// Icon i carries filter id i+1 (1..8) and the count of matching items in the
				// current category.
				filter.setIcon(i, i + 1, util.Util.getGameMessage(550 + i).ToString(), countItem(m_category, i + 1), true);
			}
			filter.dispCursor(m_filter);
		}

		private void OnClickFilter(int filterId)
		{
			m_filter = filterId;
			refresh();
		}

		// ---- ItemSimpleClickListener ----
		public void OnClickBack()
		{
			// Back from the details returns to the list; back from the list closes the window and
			// flags a return to the menu.
			if (m_infoItemId != -1)
			{
				showList();
				return;
			}
			m_iGDS.m_ItemWindow.m_isReturnMenu = true;
			m_iGDS.m_ItemWindow.closeLayer();
		}

		public void OnClickClose()
		{
			m_iGDS.m_ItemWindow.m_isReturnMenu = false;
			m_iGDS.m_ItemWindow.closeLayer();
		}

		// 売却が終わった (結果が届いた、または待ちきれなかった): 選んだものを捨てて一覧を作り直す
		public void OnSellFinished(DialogWindow.Status status)
		{
			// Clears the selection so the next sale starts empty.
			m_control.vrItemListControl.resetSelListData();
			showList();
			refresh();
		}

		public void OnClickList(long itemNo)
		{
			showInfo(itemNo);
		}

		public void OnFlickNextPage(int index)
		{
			showInfo(m_control.vrItemListControl.getItemId(index));
		}

		// ショートカット登録の窓を出す (登録先が決まると OnClickRegistFinished)
		public void OnClickRegist(long itemId, GameObject parent)
		{
			ItemDataSet ids = m_iGDS.findItemDataSet(itemId);
			if (ids == null)
			{
				notFoundItemError();
				return;
			}
			// The item id is passed as an int registration id, which OnClickRegistFinished then
			// looks up again as an item id.
			m_control.openShortcutRegistWindow(-1, parent, (int)itemId, ids.getName().ToString());
		}

		public void OnClickStrengItemRegist()
		{
			// The boost uses REGIST_ID_BOOST as its id, so OnClickRegistFinished takes the special
			// branch.
			m_control.openShortcutRegistWindow(-1, m_control.itemHeaderControl.strengItemRegistObj, REGIST_ID_BOOST, util.Util.getGameMessage(913).ToString());
		}

		public void OnClickRegistFinished(int switchNo, int no, int registId)
		{
			ShortcutManager2 shortcut = m_iGDS.m_MainUI.m_shortcutManager2;
			if (registId == REGIST_ID_BOOST)
			{
				shortcut.setShortcutSpecial(switchNo, no, REGIST_ID_BOOST);
			}
			else
			{
				ItemDataSet ids = m_iGDS.findItemDataSet(registId);
				if (ids == null)
				{
					notFoundItemError();
					return;
				}
				shortcut.setShortcutItem(switchNo, no, ids);
			}
			// Saved at once, then the list's registration marks and the header are refreshed.
			shortcut.save(true);
			m_control.vrItemListControl.updateRegist();
			refresh();
		}

		// 使う (詳細の確認で「はい」): ショートカットと同じ確かめで、今のターゲットへ使う
		public void OnClickItemUse(long itemId)
		{
			ItemDataSet ids = m_iGDS.findItemDataSet(itemId);
			if (ids == null)
			{
				notFoundItemError();
				return;
			}
			m_iGDS.m_itemShortCutWindow.checkShortCutItem(ids);
		}

		public void OnClickEquip(long itemId)
		{
			ItemDataSet ids = m_iGDS.findItemDataSet(itemId);
			if (ids == null)
			{
				notFoundItemError();
				return;
			}
			m_iGDS.m_ItemWindow.openEquipFromItem(ids);
		}

		public void OnClickComp(long itemId)
		{
			openDressUp(5, itemId);
		}

		public void OnClickCompRelease(long itemId)
		{
			openDressUp(6, itemId);
		}

		private void openDressUp(int param, long itemId)
		{
			ItemDataSet ids = m_iGDS.findItemDataSet(itemId);
			if (ids == null)
			{
				notFoundItemError();
				return;
			}
			m_iGDS.m_ItemWindow.openDressUpFromItem(param, ids);
		}

		public void OnClickDelivery()
		{
			m_iGDS.openDeliveryBoxWindow();
		}

		// ブーストの一括使用の画面へ
		public void OnClickStrengItem()
		{
			m_iGDS.openItemWindow(7);
		}

		// ロックの切り替え: 一覧でサーバーと違うもの (切り替えたもの) をまとめて送る
		public void OnClickLock(long itemId, bool check)
		{
			SendMessage sm = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
			// Sends one bulk command per id with count 1, in a direction based on the current lock
			// state: locked gives Unlock, anything else gives Lock.
			foreach (long id in m_control.vrItemListControl.getLockList())
			{
				ItemDataSet ids = m_iGDS.findItemDataSet(id);
				ClientBulkItemCommand command = (ids.nLockState == Def.LOCK) ? ClientBulkItemCommand.Unlock : ClientBulkItemCommand.Lock;
				sm.clientBulkItemCommandNotify((uint)command, new long[] { id }, new int[] { 1 });
			}
		}

		// 一覧のアイテムがもう無い
		public void notFoundItemError()
		{
			// Shows the message dialog, then returns to the list and rebuilds it.
			m_control.dialogWindow.open(null, util.Util.getGameMessage(MSG_NOT_FOUND).ToString(), util.Util.getGameMessage(20).ToString(), false);
			showList();
			refresh();
		}
	}
}

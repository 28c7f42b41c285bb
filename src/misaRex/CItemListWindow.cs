/*
 * One class serves four item lists, chosen by the constructor's listMode, each as its own
 * exclusive layer. openLayer registers four receive handlers and registers itself as a sync-item
 * observer. It then sends a request whose reply later fills the list, or opens the list at once in
 * the remaining modes. Shop lists are rebuilt from vendor notifications and the delivery and
 * present lists from sync-item updates, with openList always closing the dialog and reopening it
 * only when items remain. keyEventProceed turns the chosen item and count into a buy, receive or
 * present command. Command results are only logged, except a failed paid-item buy, which may show
 * the shortfall.
 */
using util;
using drawLib;
using observer;

namespace misaRex
{
	/// <summary>
	/// UI_ItemListDialog で開くアイテム一覧の排他ウィンドウ。一覧の種類 (UI_ItemListDialog.LIST_MODE_*) ごとに1つ:
	///   LIST_MODE_BUY (GameDataSet.m_itemVendorWindow): アイテムショップ。店の品を要求し
	///     (clientVendorCommandNotify VENDOR_COMMAND_LIST)、買うと VENDOR_COMMAND_BUY を送る。
	///   LIST_MODE_PAYITEM_VENDOR (m_payItemVendorWindow): 課金アイテムの店。アカウントポイントと品を要求し
	///     (VENDOR_COMMAND_PAYITEM_LIST。openLayer の param: 商品カテゴリ、0 なら全部)、買うと VENDOR_COMMAND_PAYITEM_BUY を送る
	///     (個数は品のスタック数の組の数)。
	///     ポイントが足りずに断られたら、足りない分を知らせる。ゲームの外 (キャラクター選択のフッター) では
	///     所持品の同期が無いので、空きを調べるために所持品を要求し、その間はその受信も受ける。
	///   LIST_MODE_DELI (m_deliveryBoxWindow): 配送ボックス。同期した配送ボックス (ITEM_LIST_DELIVERYBOX) を要求して開き、
	///     受け取ると DELIVERY_COMMAND_RECEIVE を送る。
	///   LIST_MODE_PRESENT (m_presentWindow): 贈り物。所持品の贈れる品 (装備していないもの) を開き、贈ると
	///     DELIVERY_COMMAND_PRESENT を送る (openLayer の param: 贈る相手のキャラクターID。品は相手の配送ボックスへ)。
	/// 品の出入りはアイテムの同期で届き、開いている一覧も作り直す。
	/// 送信 CL_DELIVERY_ITEM_COMMAND_REQUEST: int32 コマンド, int64 アイテムID, int32 個数, int32 相手のキャラクターID
	/// 受信 (ビッグエンディアン):
	///   SV_VENDOR_DATA_NOTIFY / SV_VENDOR_PAYITEM_DATA_NOTIFY: 店の品 (SyncItemManager.analyzeSyncItemDataStream の形式。買値は DTID_BUY_PRICE)
	///   SV_VENDOR_COMMAND_RESULT / SV_DELIVERY_ITEM_COMMAND_RESULT: int32 コマンド, int32 結果 (0: 成功)
	///   (課金アイテムの買値はアカウントポイント)
	/// 閉じるボタンかエスケープキーで閉じる。
	/// </summary>
	public class CItemListWindow : PROTOCOL_ID, IExclusiveLayer, IRecvMessageObserver, ISyncItemManagerObserver
	{
		/// <summary>
		/// Vendor and delivery command codes share the values 0 and 1 but travel in different
		/// requests, so a code only has meaning together with its protocol.
		/// </summary>
		public const int VENDOR_COMMAND_LIST		= 0;	// 店の品を要求する
		public const int VENDOR_COMMAND_BUY			= 1;	// 買う
		public const int VENDOR_COMMAND_PAYITEM_LIST	= 2;	// 課金アイテムの店の品を要求する
		public const int VENDOR_COMMAND_PAYITEM_BUY	= 3;	// 課金アイテムを買う
		public const int DELIVERY_COMMAND_RECEIVE	= 0;	// 配送ボックスから受け取る
		public const int DELIVERY_COMMAND_PRESENT	= 1;	// 相手に贈る
		private const int KEY_ESCAPE = 37;					// KeyMapper の番号
		private const int MSG_POINT_SHORT = 2327;			// <UNIT>が足りません。(<POINT><UNIT>不足しています)

		/// <summary>
		/// Fixed at construction; it decides the layer type, the requests sent, the notifications
		/// accepted and the commands built.
		/// </summary>
		private int					m_listMode;
		/// <summary>
		/// Set from openLayer's param in every mode, but only sent with the delivery and present
		/// commands.
		/// </summary>
		private int					m_targetCharacterId;
		private bool				m_openLayerFlag = false;
		private int					m_payPrice;			// 最後に買おうとした課金アイテムの代金
		/// <summary>
		/// One dialog is reused across opens and is closed before every rebuild.
		/// </summary>
		private UI_ItemListDialog	m_dialog = new UI_ItemListDialog();

		public CItemListWindow(int listMode)
		{
			m_listMode = listMode;
		}

		public int getType()
		{
			switch (m_listMode)
			{
			case UI_ItemListDialog.LIST_MODE_DELI:		return GameDataSet.CTRLMODE_DELIVERYBOX_WINDOW;
			case UI_ItemListDialog.LIST_MODE_PRESENT:	return GameDataSet.CTRLMODE_PRESENT_WINDOW;
			// Both shop modes fall here and share CTRLMODE_VENDOR_WINDOW.
			default:									return GameDataSet.CTRLMODE_VENDOR_WINDOW;
			}
		}

		public wrap.String getTypeName()
		{
			// The name carries the mode number, e.g. mode 2 gives "ItemListWindow2".
			return new wrap.String("ItemListWindow" + m_listMode);
		}

		public bool isOpenLayer()
		{
			return m_openLayerFlag;
		}

		public bool openLayer(int param)
		{
			InstanceManager im = InstanceManager.getInstance();
			GameDataSet gds = (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
			RecvMessage rm = (RecvMessage)im.getInstance(INSTANCEID.RECV_MESSAGE);
			SendMessage sendMessage = (SendMessage)im.getInstance(INSTANCEID.SENDMESSAGE);
			if (m_openLayerFlag || rm == null || sendMessage == null)
			{
				return false;
			}
			// Set before the requests, so replies handled later pass the m_openLayerFlag checks in
			// recvMessage and onSyncItemListUpdate.
			m_openLayerFlag = true;
			m_targetCharacterId = param;
			GameDataSet.GAMEMODE mode = gds.getGameMode();
			rm.addRecvProcMap(SV_VENDOR_DATA_NOTIFY, this, mode, "CItemListWindow");
			rm.addRecvProcMap(SV_VENDOR_PAYITEM_DATA_NOTIFY, this, mode, "CItemListWindow");
			rm.addRecvProcMap(SV_VENDOR_COMMAND_RESULT, this, mode, "CItemListWindow");
			rm.addRecvProcMap(SV_DELIVERY_ITEM_COMMAND_RESULT, this, mode, "CItemListWindow");
			gds.m_syncItemManager.addObserver(this);
			switch (m_listMode)
			{
			case UI_ItemListDialog.LIST_MODE_BUY:
				sendMessage.clientVendorCommandNotify(VENDOR_COMMAND_LIST, 0, 0);
				break;
			case UI_ItemListDialog.LIST_MODE_PAYITEM_VENDOR:
				if (mode != GameDataSet.GAMEMODE.MAIN)
				{
					// These registrations route the item-box sync protocols to m_syncItemManager
					// itself, not to this window.
					rm.addRecvProcMap(SV_SYNC_ITEMDATA_LIST_NOTIFY, gds.m_syncItemManager, mode, "SyncItemManager");
					rm.addRecvProcMap(SV_SYNC_ITEMDATA_OPERATION_NOTIFY, gds.m_syncItemManager, mode, "SyncItemManager");
					sendMessage.clientItemListRequest((int)SyncItemManager.ItemListType.ITEM_LIST_ITEMBOX);
				}
				sendMessage.clientAccountPointRequest();
				// openLayer's param goes to the server as the product category.
				sendMessage.clientVendorCommandNotify(VENDOR_COMMAND_PAYITEM_LIST, param, 0);
				break;
			case UI_ItemListDialog.LIST_MODE_DELI:
				sendMessage.clientItemListRequest((int)SyncItemManager.ItemListType.ITEM_LIST_DELIVERYBOX);
				break;
			default:
				// The present list (and any other mode) opens straight from held items without any
				// server request.
				openList(null);
				break;
			}
			return true;
		}

		// 一覧を開き直す (list: 店の品。null なら配送ボックスか所持品の贈れる品)
		private void openList(ItemDataSet[] list)
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			System.Collections.Generic.List<ItemDataSet> items = new System.Collections.Generic.List<ItemDataSet>();
			if (list != null)
			{
				items.AddRange(list);
			}
			else if (m_listMode == UI_ItemListDialog.LIST_MODE_DELI)
			{
				SyncItemDataList box = gds.m_syncItemManager.getSyncItemDataList(SyncItemManager.ItemListType.ITEM_LIST_DELIVERYBOX);
				for (int i = 0; i < box.getItemListNum(); i++)
				{
					items.Add(box.getItemDataSet(i));
				}
			}
			else if (gds.m_itemList != null)
			{
				// Present candidates are non-null, presentable items with equip point 0.
				items.AddRange(System.Array.FindAll(gds.m_itemList, x => x != null && x.isPresentable() && x.getEquipPoint() == 0));
			}
			// Nulls from any source are dropped before the count decides whether the dialog opens.
			items.RemoveAll(x => x == null);
			// Closing first means an empty result leaves no dialog, e.g. after the last delivery
			// item is received, while the layer itself stays open.
			m_dialog.Close();
			if (items.Count > 0)
			{
				m_dialog.Open(m_listMode, items.ToArray());
			}
		}

		public void closeLayer()
		{
			m_dialog.Close();
			m_openLayerFlag = false;
		}

		public void exitLayer()
		{
		}

		public bool keyEventProceed(MultiKeyInput mkeyInput)
		{
			// This method never calls closeLayer; escape, the dialog's first button or a closed
			// layer only make it return false.
			if (!m_openLayerFlag || mkeyInput.oneCheckKey(KEY_ESCAPE) || (m_dialog.IsOpen() && m_dialog.m_CButton[0].pushCheck()))
			{
				return false;
			}
			// An item is taken only when the dialog is open and keyTouchDecido returns a
			// non-negative value.
			ItemDataSet item = m_dialog.IsOpen() && m_dialog.keyTouchDecido(mkeyInput) >= 0 ? m_dialog.getDecideItem() : null;
			SendMessage sendMessage = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
			if (item != null && m_listMode == UI_ItemListDialog.LIST_MODE_BUY)
			{
				// Shop buys send the item's source id and the selected count.
				sendMessage.clientVendorCommandNotify(VENDOR_COMMAND_BUY, item.getItemSrcId(), m_dialog.getSelectNum());
			}
			else if (item != null && m_listMode == UI_ItemListDialog.LIST_MODE_PAYITEM_VENDOR)
			{
				// For example, a buy price of 120 with 3 selected stores 360, which tellPointShort
				// later compares with the account points.
				m_payPrice = item.getBuyPrice() * m_dialog.getSelectNum();
				sendMessage.clientVendorCommandNotify(VENDOR_COMMAND_PAYITEM_BUY, item.getItemSrcId(), m_dialog.getSelectNum());
			}
			else if (item != null)
			{
				int command = (m_listMode == UI_ItemListDialog.LIST_MODE_DELI) ? DELIVERY_COMMAND_RECEIVE : DELIVERY_COMMAND_PRESENT;
				// Receive and present send the item's own id, the selected count and the character
				// id from openLayer's param.
				sendMessage.clientDeliveryItemCommandRequest(command, item.getItemId(), m_dialog.getSelectNum(), m_targetCharacterId);
			}
			return true;
		}

		public bool proceed(float oneFrameSpeed)
		{
			return m_openLayerFlag;
		}

		public bool isReturnMenu()
		{
			return false;
		}

		public void draw(Graphics g)
		{
			m_dialog.Draw(g, 3700);
		}

		public void rotateSetting()
		{
		}

		// 配送ボックスか所持品が変わったら、開いている一覧を作り直す
		public void onSyncItemListUpdate(SyncItemManager.ItemListType itemListType, int reqNo)
		{
			// The delivery list watches the delivery box; every other mode, the present list
			// included, watches the item box.
			SyncItemManager.ItemListType mine = (m_listMode == UI_ItemListDialog.LIST_MODE_DELI) ?
				SyncItemManager.ItemListType.ITEM_LIST_DELIVERYBOX : SyncItemManager.ItemListType.ITEM_LIST_ITEMBOX;
			// Shops ignore sync updates, because their list comes only from vendor notifications.
			if (m_openLayerFlag && !isShop() && itemListType == mine)
			{
				openList(null);
			}
		}

		public void onSyncItemListReload(SyncItemManager.ItemListType itemListType)
		{
			// A full reload is treated like an update with reqNo 0.
			onSyncItemListUpdate(itemListType, 0);
		}

		public void onSyncItemListDetailLoad(SyncItemManager.ItemListType itemListType, long[] loadIds)
		{
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			bool goods = (protocolType == SV_VENDOR_DATA_NOTIFY || protocolType == SV_VENDOR_PAYITEM_DATA_NOTIFY);
			// Goods are accepted only when the notification kind matches the shop kind: in BUY
			// mode a paid notification gives (true)==(false), so it is ignored.
			if (goods && m_openLayerFlag && isShop() && (protocolType == SV_VENDOR_PAYITEM_DATA_NOTIFY) == (m_listMode == UI_ItemListDialog.LIST_MODE_PAYITEM_VENDOR))
			{
				GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
				wrap.Vector items = new wrap.Vector();
				// Parsed into a wrap.Vector, then copied into a typed array for openList.
				gds.m_syncItemManager.analyzeSyncItemDataStream(items, binAdp);
				ItemDataSet[] list = new ItemDataSet[items.size()];
				for (int i = 0; i < list.Length; i++)
				{
					list[i] = (ItemDataSet)items.elementAt(i);
				}
				openList(list);
			}
			else if (!goods)
			{
				int command = binAdp.readInt32();
				int result = binAdp.readInt32();
				belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_SYSTEM, "CItemListWindow: " + protocolType + " command " + command + " result " + result);
				// Only a failed paid-item buy while the paid shop is open leads to the shortfall
				// check; other failures are only logged.
				if (result != 0 && command == VENDOR_COMMAND_PAYITEM_BUY && m_openLayerFlag && m_listMode == UI_ItemListDialog.LIST_MODE_PAYITEM_VENDOR)
				{
					tellPointShort();
				}
			}
		}

		// 店の品の一覧 (ゲーム内通貨か課金アイテム)
		private bool isShop()
		{
			return m_listMode == UI_ItemListDialog.LIST_MODE_BUY || m_listMode == UI_ItemListDialog.LIST_MODE_PAYITEM_VENDOR;
		}

		// 課金アイテムを買えなかった: ポイントが足りなければ、足りない分を知らせる
		private void tellPointShort()
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			// For example, a price of 360 with 300 points gives need 60 and a message; with 400
			// points need is -40 and nothing is shown.
			int need = m_payPrice - gds.m_myStatus.GetAccountPoint();
			if (need > 0)
			{
				// <UNIT> becomes the account point unit name and <POINT> becomes the shortfall.
				wrap.String msg = belmelin.Utilwl3d.replaceString(Util.getGameMessage(MSG_POINT_SHORT), new wrap.String("<UNIT>"), gds.getAccountPointUnitName());
				msg = belmelin.Utilwl3d.replaceString(msg, new wrap.String("<POINT>"), new wrap.String("" + need));
				belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_SYSTEM, "CItemListWindow: " + msg);
				m_dialog.openMessage(msg);
			}
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			recvMessage(protocolType, new BinaryAdapter(data, 0, dataLength));
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}
	}
}

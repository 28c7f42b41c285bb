// Stands in for the game server: the item lists in the format that the client's SyncItemManager reads, and the
// item commands (use, drop, equip by job, bulk sell and lock, dress-up compose and separate, exchange, boost use, the
// dress-up box's link sets, buying from the item shop, receiving from the delivery box and
// presents) applied to the world's items.
//
// An item record ("ALL"): int8 opType 1, long syncDataId, int8 attr (1 header | 2 detail),
//   header: int24 count, int crc, int8 category, int8 slotType, int syncFlags, String8 name,
//   then fields { int8 dataType, int8 dataId, value } for each field the item has, then int8 0.
// The item's crc is a hash of its record (without the crc); a list's checksum is the sum of its items' crcs
// (SyncItemDataList.calcAllCrc), sent in every operation notify as a CHECK_CRC operation.
using System.Collections.Generic;

namespace ServerStandIn
{
	// what this client was last sent for one list type
	public class ItemSyncState
	{
		public int SyncSessionId;
		public int SendCount;
	}

	public static class ItemHandlers
	{
		// SyncItemManager.OperationType
		private const int OP_END = 0;
		private const int OP_ALL = 1;
		private const int OP_DEL = 2;
		private const int OP_CLEAR_LIST = 7;
		private const int OP_CHECK_CRC = 11;
		private const int OP_NOP = 12;

		// SyncItemManager.DataType
		private const int BE1 = 1, BE2 = 2, BE3 = 3, BE4 = 4, ST8 = 5, ST16 = 6, BN16 = 10;

		// ItemDataSet's item commands (pb.Command, SendMessage.ITEM_COMMAND_TYPE)
		private const int COMMAND_EQUIP = 0;
		private const int COMMAND_USE = 1;
		private const int COMMAND_DELETE = 2;
		private const int BULK_TRADE_SELL = 1;	// ClientBulkItemCommand.TradeSell
		private const int BULK_LOCK = 2;		// ClientBulkItemCommand.Lock
		private const int BULK_UNLOCK = 3;		// ClientBulkItemCommand.Unlock

		private const int ITEMBOX = 1;
		private const int DELIVERYBOX = 3;
		private const int VENDOR_LIST = 0;		// CItemListWindow's commands (vendor: 0 the list, 1 buy, 2 and 3 those
		private const int VENDOR_PAYITEM_LIST = 2;	// of the pay items; delivery: 0 receive)
		private const int DELIVERY_RECEIVE = 0;
		private const int DRESSUPLINKBOX = 6;	// SyncItemManager.ItemListType.ITEM_LIST_STORAGEBOXDRESSUPLINK

		// CItemWindow's dress-up commands; GameDataSet.ITEM_DRESS_UP_FLAG_BIT_*
		private const int DRESS_UP_COMP = 0, DRESS_UP_SEP = 1;
		private const int DU_FLAG_COMP = 1, DU_FLAG_TARGET = 2;

		private static int s_syncSessionId = 0x5000;

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_ITEMLIST_REQUEST, itemList);
			server.SetHandler(Protocol.CL_ITEM_COMMAND_NOTIFY, itemCommand);
			server.SetHandler(Protocol.CL_BULK_ITEM_COMMAND_NOTIFY, bulkItemCommand);
			server.SetHandler(Protocol.CL_ITEM_DRESS_UP_COMMAND_NOTIFY, dressUpCommand);
			server.SetHandler(Protocol.CL_ITEM_EXCHANGE_NOTIFY, exchange);
			server.SetHandler(Protocol.CL_BOOSTITEM_USED_AT_ONCE_LIST_REQUEST, boostUse);
			server.SetHandler(Protocol.CL_DRESSUP_LINK_COMMAND_REQUEST, linkCommand);
			server.SetHandler(Protocol.CL_JOB_LINK_SET_CHANGE_REQUEST, jobLinkSetChange);
			server.SetHandler(Protocol.CL_DRESSUP_LINK_SET_NAME_CHANGE_REQUEST, linkSetNameChange);
			server.SetHandler(Protocol.CL_VENDOR_COMMAND_NOTIFY, vendorCommand);
			server.SetHandler(Protocol.CL_DELIVERY_ITEM_COMMAND_REQUEST, deliveryCommand);
		}

		// CL_DELIVERY_ITEM_COMMAND_REQUEST: int command (0 receive, 1 present), long itemId, int num, int characterId
		//   receive: num of the delivery box's item go to the item box; present: num of the item box's item go to the
		//   delivery box of the character characterId (a player or one of the account's characters)
		//   -> SV_SYNC_ITEMDATA_OPERATION_NOTIFY for each of this client's lists that changed,
		//      then SV_DELIVERY_ITEM_COMMAND_RESULT: int command, int result (0 done, -1 no such item or character)
		private static void deliveryCommand(Session s, FrameReader r)
		{
			int command = r.I32();
			long itemId = r.Long();
			int num = r.I32();
			int characterId = r.I32();
			Character c = s.Character;
			bool receive = command == DELIVERY_RECEIVE;
			Item it = c == null ? null : c.Items.Find(x => x.Id == itemId && x.ListType == (receive ? DELIVERYBOX : ITEMBOX));
			Character to = receive ? c : s.World.FindAnyCharacter(characterId);
			if (it == null || to == null || num <= 0 || num > it.Count)
			{
				s.Send(Protocol.SV_DELIVERY_ITEM_COMMAND_RESULT, new FrameWriter().I32(command).I32(-1));
				return;
			}
			s.Server.Trace("#" + s.No + (receive ? " received " : " gave " + to.Name + " ") + num + " " + it.Name);
			List<Item> changed = new List<Item>();
			List<long> deleted = new List<long>();
			takeCount(c, it, num, changed, deleted);
			Item moved = Give(s.World, to, it, receive ? ITEMBOX : DELIVERYBOX, num);
			moved.EquipPoint = null;
			moved.EquipedClassBit = null;
			SendChanges(s, it.ListType, 0, changed, deleted);
			if (receive)
			{
				SendChanges(s, ITEMBOX, 0, new List<Item> { moved }, new List<long>());
			}
			s.Send(Protocol.SV_DELIVERY_ITEM_COMMAND_RESULT, new FrameWriter().I32(command).I32(0));
		}

		// CL_VENDOR_COMMAND_NOTIFY: int command (0 the list, 1 buy; 2, 3 the same for pay items), int itemSrcId, int num
		//   the list -> SV_VENDOR_DATA_NOTIFY: the world's shop (WriteItemStream); pay items: SV_VENDOR_PAYITEM_DATA_NOTIFY,
		//   the world's payShop (the pay items of the category in itemSrcId's place; 0: all)
		//   buy: num of the shop's item at its buyPrice each; a stackable one joins the one in the item box
		//   (a pay item: num sets of its stackCnt, paid with the account's points)
		//   -> SV_MY_PLSTATUS_NOTIFY5 with the money (pay items: SV_ACCOUNT_POINT_NOTIFY: int points),
		//      SV_SYNC_ITEMDATA_OPERATION_NOTIFY for the item box,
		//      then SV_VENDOR_COMMAND_RESULT: int command, int result (0 bought, -1 no such item or not enough money or points)
		private static void vendorCommand(Session s, FrameReader r)
		{
			int command = r.I32(), srcId = r.I32(), num = r.I32();
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			bool pay = command >= VENDOR_PAYITEM_LIST;
			List<Item> shop = pay ? s.World.PayShop : s.World.Shop;
			if (command == VENDOR_LIST || command == VENDOR_PAYITEM_LIST)
			{
				FrameWriter list = new FrameWriter();
				WriteItemStream(list, pay ? shop.FindAll(x => srcId == 0 || x.PayCategory == srcId) : shop);
				s.Send(pay ? Protocol.SV_VENDOR_PAYITEM_DATA_NOTIFY : Protocol.SV_VENDOR_DATA_NOTIFY, list);
				return;
			}
			Item sold = shop.Find(x => x.ItemSrcId == srcId);
			int price = sold == null ? 0 : (sold.BuyPrice ?? 0) * num;
			List<Item> changed = new List<Item>();
			if (sold != null && num > 0 && (pay ? s.World.Account.Point : c.Money) >= price)
			{
				if (pay)
				{
					s.World.Account.Point -= price;
					num *= sold.StackCnt ?? 1;
					sold = sold.Copy();
					sold.StackCnt = null;
				}
				else
				{
					c.Money -= price;
				}
				s.Server.Trace("#" + s.No + " bought " + num + " " + sold.Name + " for " + price + (pay ? " points" : ""));
				GiveToItemBox(s.World, c, sold, num, changed);
				if (pay)
				{
					s.Send(Protocol.SV_ACCOUNT_POINT_NOTIFY, new FrameWriter().I32(s.World.Account.Point));
				}
				else
				{
					PlayerHandlers.SendMoney(s, c);
				}
				SendChanges(s, ITEMBOX, 0, changed, new List<long>());
			}
			else if (sold != null)
			{
				s.Server.Trace("#" + s.No + " refused " + sold.Name + " for " + price + (pay ? " points" : ""));
			}
			s.Send(Protocol.SV_VENDOR_COMMAND_RESULT, new FrameWriter().I32(command).I32(changed.Count > 0 ? 0 : -1));
		}

		// CL_ITEMLIST_REQUEST: int itemListType -> SV_SYNC_ITEMDATA_LIST_NOTIFY (ListBody); the dress-up box comes with
		// its link sets: SV_DRESSUP_LINK_SET_NAME_NOTIFY: int n, n x { int linkSetId, String name } and
		// SV_JOB_SELECT_LINK_SET_NOTIFY: int n, n x { int jobId, int linkSetId }
		private static void itemList(Session s, FrameReader r)
		{
			int listType = r.I32();
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			s.Send(Protocol.SV_SYNC_ITEMDATA_LIST_NOTIFY, ListBody(s, listType, c, 0));
			if (listType == DRESSUPLINKBOX)
			{
				FrameWriter names = new FrameWriter().I32(c.LinkSetNames.Count);
				foreach (KeyValuePair<string, string> e in c.LinkSetNames)
				{
					names.I32(int.Parse(e.Key)).Str(e.Value);
				}
				s.Send(Protocol.SV_DRESSUP_LINK_SET_NAME_NOTIFY, names);
				FrameWriter jobs = new FrameWriter().I32(c.JobLinkSets.Count);
				foreach (KeyValuePair<string, int> e in c.JobLinkSets)
				{
					jobs.I32(int.Parse(e.Key)).I32(e.Value);
				}
				s.Send(Protocol.SV_JOB_SELECT_LINK_SET_NOTIFY, jobs);
			}
		}

		// CL_ITEM_COMMAND_NOTIFY: int commandId, long itemId, int param1, int param2, int reqNo
		//   0 equip for the job param2 (param1: equip point, 0 takes it off; what that job had there comes off),
		//   1 use (one fewer), 2 drop (param1 fewer)
		// -> SV_SYNC_ITEMDATA_OPERATION_NOTIFY for the item box with reqNo (the changed or deleted item), then
		//    SV_ITEM_COMMAND_RESULT: int commandId, int result (0 done)
		private static void itemCommand(Session s, FrameReader r)
		{
			int command = r.I32();
			long itemId = r.Long();
			int param1 = r.I32();
			int param2 = r.I32();
			int reqNo = r.I32();
			Character c = s.Character;
			Item it = c == null ? null : c.Items.Find(x => x.Id == itemId);
			if (it == null)
			{
				s.Server.Trace("#" + s.No + " item command " + command + ": no item " + itemId);
				return;
			}
			List<Item> changed = new List<Item>();
			List<long> deleted = new List<long>();
			switch (command)
			{
				case COMMAND_EQUIP:
				{
					// the job's item in that place comes off; the character's own job wears what it has equipped
					int jobBit = 1 << param2;
					bool own = param2 == c.ClassId;
					foreach (Item other in c.Items)
					{
						if (other != it && param1 != 0 && ((other.EquipedClassBit ?? 0) & jobBit) != 0
							&& ((other.EquipPointBit ?? 0) & (1 << param1)) != 0)
						{
							other.EquipedClassBit &= ~jobBit;
							if (own) other.EquipPoint = 0;
							changed.Add(other);
						}
					}
					it.EquipedClassBit = param1 != 0 ? (it.EquipedClassBit ?? 0) | jobBit : (it.EquipedClassBit ?? 0) & ~jobBit;
					if (own) it.EquipPoint = param1;
					changed.Add(it);
					break;
				}
				case COMMAND_USE:
					takeCount(c, it, 1, changed, deleted);
					break;
				case COMMAND_DELETE:
					takeCount(c, it, param1, changed, deleted);
					break;
				default:
					return;
			}
			SendChanges(s, it.ListType, reqNo, changed, deleted);
			s.Send(Protocol.SV_ITEM_COMMAND_RESULT, new FrameWriter().I32(command).I32(0));
		}

		// CL_ITEM_DRESS_UP_COMMAND_NOTIFY: int command (0 compose, 1 separate), long itemId, long materialItemId
		//   compose: of the two, the equipment takes the look item's look (its name and source id) and the look item is
		//   used up; separate: the look comes off again as an item of its own. Each uses one of its kits (use flag 1, 2).
		// -> SV_SYNC_ITEMDATA_OPERATION_NOTIFY for the item box, then SV_ITEM_DRESS_UP_COMMAND_RESULT: int command, int result
		private static void dressUpCommand(Session s, FrameReader r)
		{
			int command = r.I32();
			long itemId = r.Long(), materialId = r.Long();
			Character c = s.Character;
			Item it = c == null ? null : c.Items.Find(x => x.Id == itemId);
			Item material = c == null ? null : c.Items.Find(x => x.Id == materialId);
			if (it != null && material != null && ((it.DuFlags ?? 0) & DU_FLAG_COMP) != 0)
			{
				Item look = it;
				it = material;
				material = look;
			}
			List<Item> changed = new List<Item>();
			List<long> deleted = new List<long>();
			int result = -1;
			Item kit = c == null ? null : c.Items.Find(x => ((x.UseFlags ?? 0) & (command == DRESS_UP_COMP ? 1 : 2)) != 0);
			if (kit != null && it != null && command == DRESS_UP_COMP && material != null && material != it)
			{
				it.DuFlags = DU_FLAG_TARGET;
				it.DuName = material.Name;
				it.DuItemSrcId = material.ItemSrcId;
				changed.Add(it);
				takeCount(c, material, material.Count, changed, deleted);
				result = 0;
			}
			else if (kit != null && it != null && command == DRESS_UP_SEP && ((it.DuFlags ?? 0) & DU_FLAG_TARGET) != 0)
			{
				Item look = new Item { Id = s.World.NewItemId(), ItemSrcId = it.DuItemSrcId ?? 0, Name = it.DuName ?? "", Category = it.Category,
					EquipPointBit = it.EquipPointBit, AttachId = it.AttachId, LimitClassBit = it.LimitClassBit, LimitSexBit = it.LimitSexBit };
				c.Items.Add(look);
				it.DuFlags = null;
				it.DuName = null;
				it.DuItemSrcId = null;
				changed.Add(it);
				changed.Add(look);
				result = 0;
			}
			if (result == 0)
			{
				takeCount(c, kit, 1, changed, deleted);
			}
			SendChanges(s, ITEMBOX, 0, changed, deleted);
			s.Send(Protocol.SV_ITEM_DRESS_UP_COMMAND_RESULT, new FrameWriter().I32(command).I32(result));
		}

		// CL_ITEM_EXCHANGE_NOTIFY: long itemId -> the item goes to the exchange: it leaves the item box;
		// SV_ITEM_EXCHANGE_RESULT: int result (0 done)
		private static void exchange(Session s, FrameReader r)
		{
			long itemId = r.Long();
			Character c = s.Character;
			Item it = c == null ? null : c.Items.Find(x => x.Id == itemId);
			List<long> deleted = new List<long>();
			if (it != null)
			{
				c.Items.Remove(it);
				deleted.Add(it.Id);
			}
			SendChanges(s, ITEMBOX, 0, new List<Item>(), deleted);
			s.Send(Protocol.SV_ITEM_EXCHANGE_RESULT, new FrameWriter().I32(it != null ? 0 : -1));
		}

		// CL_BOOSTITEM_USED_AT_ONCE_LIST_REQUEST: int targetGroup, int targetId, int n, n x long itemId: one of each is used
		private static void boostUse(Session s, FrameReader r)
		{
			r.I32();
			r.I32();
			int n = r.I32();
			Character c = s.Character;
			List<Item> changed = new List<Item>();
			List<long> deleted = new List<long>();
			for (int i = 0; i < n; i++)
			{
				long itemId = r.Long();
				Item it = c == null ? null : c.Items.Find(x => x.Id == itemId);
				if (it != null)
				{
					takeCount(c, it, 1, changed, deleted);
				}
			}
			SendChanges(s, ITEMBOX, 0, changed, deleted);
		}

		// CL_DRESSUP_LINK_COMMAND_REQUEST: int linkSetId, int equipIndex, long mainItemId (0: none), long appearanceItemId,
		//   int specialSkillId, int n, n x long subItemId: the set's main look and sub items at that place become these
		// -> SV_SYNC_ITEMDATA_OPERATION_NOTIFY for the dress-up box, then SV_DRESSUP_LINK_COMMAND_RESULT: int result
		private static void linkCommand(Session s, FrameReader r)
		{
			int linkSetId = r.I32(), equipIndex = r.I32();
			long mainId = r.Long();
			r.Long();
			r.I32();
			int n = r.I32();
			List<long> subs = new List<long>();
			for (int i = 0; i < n; i++)
			{
				subs.Add(r.Long());
			}
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			int placeBit = 1 << (equipIndex + 1);
			List<Item> changed = new List<Item>();
			foreach (Item it in c.Items)
			{
				if (it.ListType != DRESSUPLINKBOX || ((it.EquipPointBit ?? 0) & placeBit) == 0)
				{
					continue;
				}
				bool main = it.Id == mainId, sub = subs.Contains(it.Id);
				if (setLink(it.LinkMain ?? (it.LinkMain = new List<int>()), linkSetId, main)
					| setLink(it.LinkSub ?? (it.LinkSub = new List<int>()), linkSetId, sub))
				{
					changed.Add(it);
				}
			}
			wornBy(c, changed);
			SendChanges(s, DRESSUPLINKBOX, 0, changed, new List<long>());
			s.Send(Protocol.SV_DRESSUP_LINK_COMMAND_RESULT, new FrameWriter().I32(0));
		}

		// a dress-up box item is worn by the jobs whose link set has it as the main look (its equipped class bits)
		private static void wornBy(Character c, List<Item> changed)
		{
			foreach (Item it in c.Items)
			{
				if (it.ListType != DRESSUPLINKBOX)
				{
					continue;
				}
				int bits = 0;
				foreach (KeyValuePair<string, int> e in c.JobLinkSets)
				{
					if (it.LinkMain != null && it.LinkMain.Contains(e.Value)) bits |= 1 << int.Parse(e.Key);
				}
				if (bits != (it.EquipedClassBit ?? 0))
				{
					it.EquipedClassBit = bits;
					if (!changed.Contains(it)) changed.Add(it);
				}
			}
		}

		private static bool setLink(List<int> sets, int linkSetId, bool on)
		{
			if (on == sets.Contains(linkSetId))
			{
				return false;
			}
			if (on) sets.Add(linkSetId); else sets.Remove(linkSetId);
			return true;
		}

		// CL_JOB_LINK_SET_CHANGE_REQUEST: int jobId, int linkSetId -> SV_JOB_LINK_SET_CHANGE_RESULT: int result, int jobId, int linkSetId
		private static void jobLinkSetChange(Session s, FrameReader r)
		{
			int jobId = r.I32(), linkSetId = r.I32();
			Character c = s.Character;
			bool ok = c != null && c.LinkSetNames.ContainsKey(linkSetId.ToString());
			if (ok)
			{
				c.JobLinkSets[jobId.ToString()] = linkSetId;
				List<Item> changed = new List<Item>();
				wornBy(c, changed);
				SendChanges(s, DRESSUPLINKBOX, 0, changed, new List<long>());
			}
			s.Send(Protocol.SV_JOB_LINK_SET_CHANGE_RESULT, new FrameWriter().I32(ok ? 0 : -1).I32(jobId).I32(linkSetId));
		}

		// CL_DRESSUP_LINK_SET_NAME_CHANGE_REQUEST: int linkSetId, String name
		// -> SV_DRESSUP_LINK_SET_NAME_CHANGE_RESULT: int result, int linkSetId, String name
		private static void linkSetNameChange(Session s, FrameReader r)
		{
			int linkSetId = r.I32();
			string name = r.Str();
			Character c = s.Character;
			bool ok = c != null && c.LinkSetNames.ContainsKey(linkSetId.ToString());
			if (ok)
			{
				c.LinkSetNames[linkSetId.ToString()] = name;
			}
			s.Send(Protocol.SV_DRESSUP_LINK_SET_NAME_CHANGE_RESULT, new FrameWriter().I32(ok ? 0 : -1).I32(linkSetId).Str(name));
		}

		// CL_BULK_ITEM_COMMAND_NOTIFY: int command (1 sell, 2 lock, 3 unlock), list of { long itemId, int num }; a sale pays
		// the sell price: SV_MY_PLSTATUS_NOTIFY5 with the money (as PlayerHandlers) comes first
		// -> SV_SYNC_ITEMDATA_OPERATION_NOTIFY for the item box (reqNo 0)
		private static void bulkItemCommand(Session s, FrameReader r)
		{
			int command = r.I32();
			int n = r.I32();
			Character c = s.Character;
			List<Item> changed = new List<Item>();
			List<long> deleted = new List<long>();
			for (int i = 0; i < n; i++)
			{
				long itemId = r.Long();
				int num = r.I32();
				Item it = c == null ? null : c.Items.Find(x => x.Id == itemId);
				if (command == BULK_TRADE_SELL && it != null)
				{
					c.Money += (it.SellPrice ?? 0) * num;
					takeCount(c, it, num, changed, deleted);
				}
				else if ((command == BULK_LOCK || command == BULK_UNLOCK) && it != null)
				{
					it.LockState = command == BULK_LOCK ? 1 : 0;
					changed.Add(it);
				}
			}
			if (command == BULK_TRADE_SELL && c != null)
			{
				PlayerHandlers.SendMoney(s, c);
			}
			SendChanges(s, ITEMBOX, 0, changed, deleted);
		}

		// a copy of src with a new id, given to owner in the list listType, count of it (the gacha's prizes, the shop's
		// goods, a delivery)
		public static Item Give(World world, Character owner, Item src, int listType, int count)
		{
			Item it = src.Copy();
			it.Id = world.NewItemId();
			it.ListType = listType;
			it.Count = count;
			owner.Items.Add(it);
			return it;
		}

		// num of src into owner's item box, the changed items into changed: a stackable item joins the one there, other
		// items come one each (a buy, an achievement's reward)
		public static void GiveToItemBox(World world, Character owner, Item src, int num, List<Item> changed)
		{
			bool stack = (src.StackMax ?? 1) > 1;
			Item had = stack ? owner.Items.Find(x => x.ListType == ITEMBOX && x.ItemSrcId == src.ItemSrcId) : null;
			if (had != null)
			{
				had.Count += num;
				changed.Add(had);
			}
			else if (stack)
			{
				changed.Add(Give(world, owner, src, ITEMBOX, num));
			}
			else
			{
				for (int i = 0; i < num; i++)
				{
					changed.Add(Give(world, owner, src, ITEMBOX, 1));
				}
			}
		}

		private static void takeCount(Character c, Item it, int num, List<Item> changed, List<long> deleted)
		{
			it.Count -= num;
			if (it.Count <= 0)
			{
				c.Items.Remove(it);
				deleted.Add(it.Id);
			}
			else
			{
				changed.Add(it);
			}
		}

		//------------------------------------------------------------
		// messages

		// SV_SYNC_ITEMDATA_LIST_NOTIFY: int hdrSize, int8 itemListType, int reqNo, int syncSessionId, int sendCount,
		//   int 0, int24 maxItemNum, int24 itemNum, int24 opStart (0), int24 opEnd (itemNum + 1), int allCrc,
		//   int8 CLEAR_LIST, itemNum x item record (ALL)
		// Each list starts a new sync session for this client; operation notifies then count on from it.
		public static FrameWriter ListBody(Session s, int listType, Character c, int reqNo)
		{
			List<Item> items = c.Items.FindAll(x => x.ListType == listType);
			ItemSyncState st = new ItemSyncState();
			st.SyncSessionId = ++s_syncSessionId;
			st.SendCount = 1;
			s.ItemSync[listType] = st;

			FrameWriter recs = new FrameWriter();
			recs.I8(OP_CLEAR_LIST);
			foreach (Item it in items)
			{
				int crc;
				recs.I8(OP_ALL).Long(it.Id).Bytes(Record(it, out crc));
			}
			FrameWriter w = new FrameWriter();
			w.I32(33).I8(listType).I32(reqNo).I32(st.SyncSessionId).I32(st.SendCount).I32(0);
			w.I24(c.ItemMax).I24(items.Count).I24(0).I24(items.Count + 1).I32(ListCrc(items));
			w.Bytes(recs.ToArray());
			return w;
		}

		// SV_SYNC_ITEMDATA_OPERATION_NOTIFY: int hdrSize, int8 itemListType, int reqNo, int syncSessionId,
		//   int sendCount, int maxItemNum, then operations: int8 DEL + long id / item record (ALL),
		//   then int8 CHECK_CRC, int 8, int itemNum, int allCrc, then int8 0.
		// Sent only when this client holds the list (it asked for it on this connection); otherwise the next list
		// request gives the whole list.
		public static void SendChanges(Session s, int listType, int reqNo, List<Item> changed, List<long> deleted)
		{
			ItemSyncState st;
			Character c = s.Character;
			if (c == null || !s.ItemSync.TryGetValue(listType, out st))
			{
				return;
			}
			st.SendCount++;
			FrameWriter w = new FrameWriter();
			w.I32(17).I8(listType).I32(reqNo).I32(st.SyncSessionId).I32(st.SendCount).I32(c.ItemMax);
			foreach (long id in deleted)
			{
				w.I8(OP_DEL).Long(id);
			}
			foreach (Item it in changed)
			{
				int crc;
				w.I8(OP_ALL).Long(it.Id).Bytes(Record(it, out crc));
			}
			List<Item> items = c.Items.FindAll(x => x.ListType == listType);
			w.I8(OP_CHECK_CRC).I32(8).I32(items.Count).I32(ListCrc(items));
			w.I8(OP_END);
			s.Send(Protocol.SV_SYNC_ITEMDATA_OPERATION_NOTIFY, w);
		}

		// the list's check: the sum of its records' CRCs
		private static int ListCrc(List<Item> items)
		{
			int allCrc = 0;
			foreach (Item it in items)
			{
				int crc;
				Record(it, out crc);
				allCrc = unchecked(allCrc + crc);
			}
			return allCrc;
		}

		// items as SyncItemManager.analyzeSyncItemDataStream reads them: one record a slot (ALL, or NOP for none),
		// then int8 0
		public static void WriteItemStream(FrameWriter w, List<Item> slots)
		{
			foreach (Item it in slots)
			{
				if (it == null)
				{
					w.I8(OP_NOP).Long(0);
				}
				else
				{
					int crc;
					w.I8(OP_ALL).Long(it.Id).Bytes(Record(it, out crc));
				}
			}
			w.I8(OP_END);
		}

		// the record after opType and id: attr, header, fields, 0
		public static byte[] Record(Item it, out int crc)
		{
			FrameWriter f = new FrameWriter();
			field(f, BE4, 1, it.ItemSrcId);			// DTID_ITEM_SRC_ID
			field(f, BE1, 4, it.EquipPoint);		// DTID_EQUIP_POINT
			field(f, BE4, 5, it.EquipPointBit);		// DTID_EQUIP_POINT_BIT
			field(f, BE1, 6, it.AttachId);			// DTID_ATTACH_ID
			field(f, BE4, 7, it.ModelId);			// DTID_MODEL_ID
			field(f, BE4, 8, it.TexNo);				// DTID_TEX_NO
			field(f, BE2, 11, it.StackMax);			// DTID_STACK_MAX
			field(f, BE4, 13, it.LimitClassBit);	// DTID_LIMIT_CLASS_BIT
			field(f, BE2, 14, it.LimitLevel);		// DTID_LIMIT_LEVEL
			field(f, BE1, 15, it.LimitSexBit);		// DTID_LIMIT_SEX_BIT
			field(f, BE2, 16, it.Atk);				// DTID_ATK
			field(f, BE2, 17, it.Def);				// DTID_DEF
			field(f, BE1, 19, it.Rank);				// DTID_RANK
			field(f, BE1, 21, it.UseTargetType);	// DTID_USE_TARGET_TYPE
			field(f, BE4, 23, it.UseFlags);			// DTID_USE_FLAGS
			field(f, BE4, 26, it.HealHp);			// DTID_HEAL_HP
			field(f, BE4, 27, it.HealMp);			// DTID_HEAL_MP
			if (it.Comment != null)
			{
				f.I8(ST16).I8(28).Str16(it.Comment);	// DTID_COMMENT
			}
			field(f, BE4, 29, it.SellPrice);		// DTID_SELL_PRICE
			field(f, BE4, 30, it.BuyPrice);			// DTID_BUY_PRICE
			field(f, BE1, 31, it.WeaponType);		// DTID_WEAPON_TYPE
			field(f, BE4, 37, it.IconNo);			// DTID_ICON_NO
			field(f, BE2, 43, it.StackCnt);			// DTID_STACK_CNT
			field(f, BE1, 64, it.LockState);		// DTID_LOCK_STATE
			field(f, BE4, 65, it.SortIdx);			// DTID_SORT_IDX
			field(f, BE4, 66, it.PayItemId);		// DTID_PAY_ITEM_ID
			field(f, BE3, 81, it.EquipType);		// DTID_EQUIP_TYPE
			field(f, BE4, 69, it.EquipedClassBit);	// DTID_EQUIPED_CLASS_BIT
			field(f, BE1, 35, it.DuFlags);			// DTID_DU_FLAGS
			field(f, BE4, 2, it.DuItemSrcId);		// DTID_DU_ITEM_SRC_ID
			if (it.DuName != null)
			{
				f.I8(ST8).I8(3).Str8(it.DuName);	// DTID_DU_NAME
			}
			if (it.Effects != null)
			{
				// DTID_DRESSUP_DISP_EFFECT_PARAM: bin16 { int8 n, n x { int type, String name, int value, int rate } }
				FrameWriter e = new FrameWriter().I8(it.Effects.Count);
				foreach (ItemEffect x in it.Effects)
				{
					e.I32(x.Type).Str(x.Name).I32(x.Value).I32(x.Rate);
				}
				byte[] eb = e.ToArray();
				f.I8(BN16).I8(78).I16(eb.Length).Bytes(eb);
			}
			links(f, 79, it.LinkMain);				// DTID_DRESSUP_LINK_MAIN_EQUIP_INFO
			links(f, 80, it.LinkSub);				// DTID_DRESSUP_LINK_SUB_EQUIP_INFO
			f.I8(0);
			byte[] fields = f.ToArray();

			FrameWriter hashed = new FrameWriter();
			hashed.Long(it.Id).I24(it.Count).I8(it.Category).I8(it.SlotType).I32(it.SyncFlags).Str8(it.Name).Bytes(fields);
			crc = hash(hashed.ToArray());

			FrameWriter rec = new FrameWriter();
			rec.I8(3);		// header | detail
			rec.I24(it.Count).I32(crc).I8(it.Category).I8(it.SlotType).I32(it.SyncFlags).Str8(it.Name);
			rec.Bytes(fields);
			return rec.ToArray();
		}

		// a link set list: bin16 { int n, n x int8 linkSetId }
		private static void links(FrameWriter f, int dataId, List<int> sets)
		{
			if (sets == null)
			{
				return;
			}
			f.I8(BN16).I8(dataId).I16(4 + sets.Count).I32(sets.Count);
			foreach (int id in sets)
			{
				f.I8(id);
			}
		}

		private static void field(FrameWriter f, int dataType, int dataId, int? v)
		{
			if (!v.HasValue)
			{
				return;
			}
			f.I8(dataType).I8(dataId);
			switch (dataType)
			{
				case BE1: f.I8(v.Value); break;
				case BE2: f.I16(v.Value); break;
				case BE3: f.I24(v.Value); break;
				default: f.I32(v.Value); break;
			}
		}

		// FNV-1a 32
		private static int hash(byte[] b)
		{
			uint h = 2166136261;
			foreach (byte x in b)
			{
				h = (h ^ x) * 16777619;
			}
			return (int)h;
		}
	}
}

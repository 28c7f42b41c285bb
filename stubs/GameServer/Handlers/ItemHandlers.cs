// Stands in for the game server: the item lists in the format that the client's SyncItemManager reads, and the
// item commands (use, drop, equip, bulk sell) applied to the world's items.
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
		private const int BE1 = 1, BE2 = 2, BE3 = 3, BE4 = 4, ST16 = 6;

		// ItemDataSet's item commands (pb.Command, SendMessage.ITEM_COMMAND_TYPE)
		private const int COMMAND_EQUIP = 0;
		private const int COMMAND_USE = 1;
		private const int COMMAND_DELETE = 2;
		private const int BULK_TRADE_SELL = 1;	// ClientBulkItemCommand.TradeSell
		private const int BULK_LOCK = 2;		// ClientBulkItemCommand.Lock
		private const int BULK_UNLOCK = 3;		// ClientBulkItemCommand.Unlock

		private const int ITEMBOX = 1;

		private static int s_syncSessionId = 0x5000;

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_ITEMLIST_REQUEST, itemList);
			server.SetHandler(Protocol.CL_ITEM_COMMAND_NOTIFY, itemCommand);
			server.SetHandler(Protocol.CL_BULK_ITEM_COMMAND_NOTIFY, bulkItemCommand);
		}

		// CL_ITEMLIST_REQUEST: int itemListType -> SV_SYNC_ITEMDATA_LIST_NOTIFY (ListBody)
		private static void itemList(Session s, FrameReader r)
		{
			int listType = r.I32();
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			s.Send(Protocol.SV_SYNC_ITEMDATA_LIST_NOTIFY, ListBody(s, listType, c, 0));
		}

		// CL_ITEM_COMMAND_NOTIFY: int commandId, long itemId, int param1, int param2, int reqNo
		//   0 equip (param1: equip point, 0 takes it off; what was there comes off), 1 use (one fewer), 2 drop (param1 fewer)
		// -> SV_SYNC_ITEMDATA_OPERATION_NOTIFY for the item box with reqNo (the changed or deleted item)
		private static void itemCommand(Session s, FrameReader r)
		{
			int command = r.I32();
			long itemId = r.Long();
			int param1 = r.I32();
			r.I32();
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
					// what was in that place comes off
					foreach (Item other in c.Items)
					{
						if (other != it && param1 != 0 && other.EquipPoint == param1)
						{
							other.EquipPoint = 0;
							changed.Add(other);
						}
					}
					it.EquipPoint = param1;
					changed.Add(it);
					break;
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
		}

		// CL_BULK_ITEM_COMMAND_NOTIFY: int command (1 sell, 2 lock, 3 unlock), list of { long itemId, int num }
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
					takeCount(c, it, num, changed, deleted);
				}
				else if ((command == BULK_LOCK || command == BULK_UNLOCK) && it != null)
				{
					it.LockState = command == BULK_LOCK ? 1 : 0;
					changed.Add(it);
				}
			}
			SendChanges(s, ITEMBOX, 0, changed, deleted);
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

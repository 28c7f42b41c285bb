// Stands in for the game server: the gacha messages as the client's ItemGachaManager reads them.
// A play draws from the gacha's prize table by the prizes' weights (prizes marked bonusOnly left out), with the
// world's seeded random (a world file always draws the same). It costs what the mode says: the price in account
// points (bulk: the bulk price; the half-price play: half, while the gacha offers it), a free ticket a draw, the
// first free play once, or the gacha points; what the account cannot pay is refused. The prizes' items go to my
// item box through the item sync notifications. A gacha with stars gives a silver star a draw, and a drawn star
// prize one more; a bonus exchange costs the gacha's bonusStarCost silver stars.
// Dates are strings "yyyy/MM/dd HH:mm:ss" (empty: none). An image path without a scheme lies on the web part.
using System.Collections.Generic;

namespace ServerStandIn
{
	public static class GachaHandlers
	{
		// ItemGachaManager.GachaPlayResult
		private const int OK = 0;
		private const int ERROR_POINT = 4;
		private const int ERROR_TICKET = 5;
		private const int ERROR_PLAYED = 6;
		private const int ERROR_ENDED = 8;
		private const int ERROR_STAR = 9;

		// ItemGachaManager.PlayMode
		private const int MODE_BULK = 3;
		private const int MODE_SECOND_HALF = 5;
		private const int MODE_FREE = 7;
		private const int MODE_FIRST_FREE = 8;
		private const int MODE_GACHA_POINT = 9;
		private const int MODE_LOTTERY = 11;

		private const int PRIZE_STAR = 4;	// ItemGachaDataSet.PrizeItemType.STAR_PROV: a silver star

		// ItemGachaDataSet.FreePlayStatus
		private const int FREE_FIRST = 0;
		private const int FREE_SECOND_HALF = 1;
		private const int FREE_NONE = 2;

		private const int TICKET_GENERAL = 6;	// ItemGachaDataSet.TicketType.GENERAL

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_ITEM_GACHA_INFO_REQUEST, info);
			server.SetHandler(Protocol.CL_ITEM_GACHA_LIST_REQUEST, list);
			server.SetHandler(Protocol.CL_ITEM_GACHA_PLAY_REQUEST, play);
			server.SetHandler(Protocol.CL_ITEM_GACHA_PLAY_RESPONSE_ANSWER, ack);
			server.SetHandler(Protocol.CL_ITEM_GACHA_BONUS_GET_ITEM_REQUEST, bonus);
			server.SetHandler(Protocol.CL_ITEM_GACHA_BONUS_GET_ITEM_RESPONSE_ANSWER, ack);
			server.SetHandler(Protocol.CL_ITEM_GACHA_BADGE_INFO_REQUEST, badge);
			server.SetHandler(Protocol.CL_GACHA_TUTORIAL_STATUS_RESPONSE, tutorialStatus);
			server.SetHandler(Protocol.CL_ACCOUNT_POINT_REQUEST, accountPoint);
			server.SetHandler(Protocol.CL_GACHA_POINT_REQUEST, gachaPoint);
			server.SetHandler(Protocol.CL_GACHA_IMAGE_HASH_REQUEST, imageHash);
		}

		// the client's acknowledgement of a result: nothing to answer
		private static void ack(Session s, FrameReader r)
		{
		}

		// CL_ITEM_GACHA_INFO_REQUEST: int gachaType, String gachaId (empty: the type's gacha)
		// -> SV_ITEM_GACHA_INFO_REQUEST_ANSWER: int8 gachaType, int result, and when 0:
		//   String gachaId, gachaName, giftText, publicTo, lImagePath, sImagePath, appImagePath, siteDetailPageUrl,
		//   int price, int ticketRatePoint, int8 enableStar, int8 canFreePlay, String canFreePlayDateTo,
		//   int8 canSecondHalf, String canSecondHalfDateTo, int16 n x { int amount, int discountPrice },
		//   int16 n x { String dataText, imagePath, description }, user data (writeUser),
		//   int16 n x { int payItemId, String gachaItemId, int8 prizeType, String name, String description },
		//   the prizes' items (one record a prize, NOP for a prize without item; ItemHandlers.WriteItemStream)
		private static void info(Session s, FrameReader r)
		{
			int type = r.I32();
			string gachaId = r.Str();
			Gacha g = s.World.FindGacha(type, gachaId);
			FrameWriter w = new FrameWriter().I8(type);
			if (g == null)
			{
				s.Send(Protocol.SV_ITEM_GACHA_INFO_REQUEST_ANSWER, w.I32(ERROR_ENDED));
				return;
			}
			w.I32(OK);
			w.Str(g.GachaId).Str(g.Name).Str(g.GiftText).Str(g.PublicTo);
			w.Str(url(s, g.LImagePath)).Str(url(s, g.SImagePath)).Str(url(s, g.AppImagePath)).Str(url(s, g.SiteDetailPageUrl));
			w.I32(g.Price).I32(g.TicketRatePoint).Bool(g.EnableStar);
			w.Bool(g.CanFreePlay).Str(g.CanFreePlayDateTo).Bool(g.CanSecondHalf).Str(g.CanSecondHalfDateTo);
			w.I16(g.Bulk.Count);
			foreach (GachaBulk b in g.Bulk)
			{
				w.I32(b.Amount).I32(b.DiscountPrice);
			}
			w.I16(g.AppExt.Count);
			foreach (GachaAppExt e in g.AppExt)
			{
				w.Str(e.DataText).Str(url(s, e.ImagePath)).Str(e.Description);
			}
			writeUser(w, g, s.World.GachaUserOf(g));
			w.I16(g.Prizes.Count);
			List<Item> slots = new List<Item>();
			foreach (Prize p in g.Prizes)
			{
				w.I32(p.PayItemId).Str(p.GachaItemId).I8(p.Type).Str(p.Name).Str(p.Description);
				Item it = null;
				if (p.Item != null)
				{
					it = p.Item.Copy();
					it.Id = p.PayItemId != 0 ? p.PayItemId : slots.Count + 1;
				}
				slots.Add(it);
			}
			ItemHandlers.WriteItemStream(w, slots);
			s.Send(Protocol.SV_ITEM_GACHA_INFO_REQUEST_ANSWER, w);
		}

		// CL_ITEM_GACHA_LIST_REQUEST (no body) -> SV_ITEM_GACHA_LIST_REQUEST_ANSWER: int result (0),
		//   int16 n x { int8 gachaType, String gachaId, gachaName, publicTo, lImagePath, sImagePath, appImagePath,
		//   int price, int8 canGachaBonus, int silverStarNum (stars for a bonus), int canBonusExchange,
		//   int16 n x int generalTicketId }
		private static void list(Session s, FrameReader r)
		{
			FrameWriter w = new FrameWriter().I32(OK).I16(s.World.Gachas.Count);
			foreach (Gacha g in s.World.Gachas)
			{
				GachaUser u = s.World.GachaUserOf(g);
				w.I8(g.GachaType).Str(g.GachaId).Str(g.Name).Str(g.PublicTo);
				w.Str(url(s, g.LImagePath)).Str(url(s, g.SImagePath)).Str(url(s, g.AppImagePath));
				w.I32(g.Price).Bool(g.EnableStar).I32(g.EnableStar ? g.BonusStarCost : 0).I32(canBonusExchange(g, u));
				w.I16(g.GeneralTicketIds.Count);
				foreach (int id in g.GeneralTicketIds)
				{
					w.I32(id);
				}
			}
			s.Send(Protocol.SV_ITEM_GACHA_LIST_REQUEST_ANSWER, w);
		}

		// CL_ITEM_GACHA_PLAY_REQUEST: int gachaType, String gachaId, int playMode, int playCount
		// -> SV_ITEM_GACHA_PLAY_REQUEST_ANSWER: int8 gachaType, int result; when 0 then SV_ACCOUNT_POINT_NOTIFY or
		//    SV_GACHA_POINT_NOTIFY (when points were spent), SV_ITEM_GACHA_PLAY_RESPONSE: int8 gachaType, user data,
		//    int16 n x { int payItemId, String name, String description }, and the items' operation notify (item box).
		// The draws: one (bulk: the gacha's bulk amount; free ticket and lottery plays: playCount).
		private static void play(Session s, FrameReader r)
		{
			int type = r.I32();
			string gachaId = r.Str();
			int mode = r.I32();
			int count = System.Math.Max(1, r.I32());
			Gacha g = s.World.FindGacha(type, gachaId);
			Account a = s.World.Account;
			List<Prize> pool = g == null ? new List<Prize>() : g.Prizes.FindAll(p => !p.BonusOnly && p.Weight > 0);
			GachaUser u = g == null ? null : s.World.GachaUserOf(g);
			int price = 0, gachaPoint = 0, tickets = 0;
			int result = OK;
			if (g == null || pool.Count == 0)
			{
				result = ERROR_ENDED;
			}
			else if (mode == MODE_FIRST_FREE)
			{
				count = 1;
				result = (g.CanFreePlay && u.FreePlayStatus == FREE_FIRST) ? OK : ERROR_PLAYED;
			}
			else if (mode == MODE_SECOND_HALF)
			{
				count = 1;
				price = g.Price / 2;
				result = (g.CanSecondHalf && u.FreePlayStatus == FREE_SECOND_HALF) ? OK : ERROR_PLAYED;
			}
			else if (mode == MODE_FREE || mode == MODE_LOTTERY)
			{
				tickets = count;
				result = ticketCount(u) >= tickets ? OK : ERROR_TICKET;
			}
			else if (mode == MODE_GACHA_POINT)
			{
				count = 1;
				gachaPoint = g.TicketRatePoint;
				result = (gachaPoint > 0 && a.GachaPoint >= gachaPoint) ? OK : ERROR_POINT;
			}
			else if (mode == MODE_BULK)
			{
				GachaBulk b = g.Bulk.Find(x => x.Amount > 0);
				count = b != null ? b.Amount : 10;
				price = g.Price * count - (b != null ? b.DiscountPrice : 0);
			}
			else
			{
				count = 1;
				price = g.Price;
			}
			if (result == OK && a.Point < price)
			{
				result = ERROR_POINT;
			}
			s.Send(Protocol.SV_ITEM_GACHA_PLAY_REQUEST_ANSWER, new FrameWriter().I8(type).I32(result));
			if (result != OK)
			{
				return;
			}
			a.Point -= price;
			a.GachaPoint -= gachaPoint;
			spendTickets(u, tickets);
			if (mode == MODE_FIRST_FREE)
			{
				u.FreePlayStatus = g.CanSecondHalf ? FREE_SECOND_HALF : FREE_NONE;
			}
			else if (mode == MODE_SECOND_HALF)
			{
				u.FreePlayStatus = FREE_NONE;
			}
			List<Prize> got = new List<Prize>();
			for (int i = 0; i < count; i++)
			{
				got.Add(draw(s.World, pool));
			}
			if (g.EnableStar)
			{
				u.SilverStarNum += count + got.FindAll(p => p.Type == PRIZE_STAR).Count;
			}
			List<Item> items = give(s, u, got);
			s.Server.Trace("#" + s.No + " gacha " + g.GachaId + " mode " + mode + ": " + count + " draw(s), " + price + " points, left " + a.Point
				+ (gachaPoint > 0 ? ", " + gachaPoint + " gacha points, left " + a.GachaPoint : "") + (tickets > 0 ? ", " + tickets + " ticket(s)" : ""));

			if (price > 0)
			{
				s.Send(Protocol.SV_ACCOUNT_POINT_NOTIFY, new FrameWriter().I32(a.Point));
			}
			if (gachaPoint > 0)
			{
				s.Send(Protocol.SV_GACHA_POINT_NOTIFY, new FrameWriter().I32(a.GachaPoint));
			}
			FrameWriter w = new FrameWriter().I8(type);
			writeUser(w, g, u);
			w.I16(got.Count);
			foreach (Prize p in got)
			{
				w.I32(p.PayItemId).Str(p.Name).Str(p.Description);
			}
			s.Send(Protocol.SV_ITEM_GACHA_PLAY_RESPONSE, w);
			ItemHandlers.SendChanges(s, 1, 0, items, new List<long>());
		}

		// one prize of the pool, each by its weight
		private static Prize draw(World world, List<Prize> pool)
		{
			int total = 0;
			foreach (Prize p in pool)
			{
				total += p.Weight;
			}
			int n = world.GachaRandom().Next(total);
			foreach (Prize p in pool)
			{
				n -= p.Weight;
				if (n < 0)
				{
					return p;
				}
			}
			return pool[pool.Count - 1];
		}

		private static int ticketCount(GachaUser u)
		{
			int n = 0;
			foreach (GachaTicket t in u.Tickets)
			{
				n += t.Num;
			}
			return n;
		}

		// spends n tickets, the first ones first
		private static void spendTickets(GachaUser u, int n)
		{
			foreach (GachaTicket t in u.Tickets)
			{
				int spent = System.Math.Min(n, t.Num);
				t.Num -= spent;
				n -= spent;
			}
		}

		// how many bonus exchanges the silver stars pay for
		private static int canBonusExchange(Gacha g, GachaUser u)
		{
			return (g.EnableStar && g.BonusStarCost > 0) ? u.SilverStarNum / g.BonusStarCost : 0;
		}

		// an image or page path without a scheme lies on the web part (the avatars' too: StatHandlers)
		internal static string url(Session s, string path)
		{
			if (path.Length == 0 || path.Contains("://"))
			{
				return path;
			}
			return "http://127.0.0.1:" + s.Server.Web.Port + "/" + path.TrimStart('/');
		}

		// CL_ITEM_GACHA_BONUS_GET_ITEM_REQUEST: int gachaType, String gachaId, String gachaItemId
		// -> SV_ITEM_GACHA_BONUS_GET_ITEM_REQUEST_ANSWER: int8 gachaType, int result; when 0 then
		//    SV_ITEM_GACHA_BONUS_GET_ITEM_RESPONSE: int8 gachaType, user data, int payItemId, String name, String description
		//    and the item's operation notify (item box).
		private static void bonus(Session s, FrameReader r)
		{
			int type = r.I32();
			string gachaId = r.Str();
			string gachaItemId = r.Str();
			Gacha g = s.World.FindGacha(type, gachaId);
			Prize p = g == null ? null : g.Prizes.Find(x => x.GachaItemId == gachaItemId);
			GachaUser u = g == null ? null : s.World.GachaUserOf(g);
			int result = OK;
			if (p == null)
			{
				result = ERROR_ENDED;
			}
			else if (u.SilverStarNum < g.BonusStarCost)
			{
				result = ERROR_STAR;
			}
			s.Send(Protocol.SV_ITEM_GACHA_BONUS_GET_ITEM_REQUEST_ANSWER, new FrameWriter().I8(type).I32(result));
			if (result != OK)
			{
				return;
			}
			u.SilverStarNum -= g.BonusStarCost;
			List<Item> items = give(s, u, new List<Prize> { p });
			FrameWriter w = new FrameWriter().I8(type);
			writeUser(w, g, u);
			w.I32(p.PayItemId).Str(p.Name).Str(p.Description);
			s.Send(Protocol.SV_ITEM_GACHA_BONUS_GET_ITEM_RESPONSE, w);
			ItemHandlers.SendChanges(s, 1, 0, items, new List<long>());
		}

		// marks the prizes got and puts their items in my character's item box
		private static List<Item> give(Session s, GachaUser u, List<Prize> prizes)
		{
			List<Item> items = new List<Item>();
			Character c = s.Character;
			foreach (Prize p in prizes)
			{
				if (!u.Got.Contains(p.GachaItemId))
				{
					u.Got.Add(p.GachaItemId);
				}
				if (p.Item != null && c != null)
				{
					items.Add(ItemHandlers.Give(s.World, c, p.Item, 1, p.Item.Count));
				}
			}
			return items;
		}

		// CL_ITEM_GACHA_BADGE_INFO_REQUEST (no body) -> SV_ITEM_GACHA_BADGE_INFO_NOTIFY:
		//   String freePlayGachaId, String freePlayDateTo, int freeTicketNum, String freeTicketExpire,
		//   int premiumFreeTicketNum, String premiumFreeTicketExpire, int specialFreeTicketNum, String specialFreeTicketExpire,
		//   int lotteryPlayCount, int minimumNeedGachaPoint, int rareLotteryPlayCount,
		//   int16 n x { int ticketId, int8 ticketType, int ticketNum, String expire },
		//   int16 n x { int8 gachaType, String gachaId, String expire, int8 isNewest } (first free),
		//   int16 n x { int8 gachaType, String gachaId, String expire, int8 isNewest } (second half)
		// from the account's gacha data: the gachas whose first-free / second-half play is still there, and the
		// general tickets left.
		private static void badge(Session s, FrameReader r)
		{
			List<Gacha> firstFree = new List<Gacha>();
			List<Gacha> secondHalf = new List<Gacha>();
			int tickets = 0, minGachaPoint = 0;
			string ticketExpire = "";
			foreach (Gacha g in s.World.Gachas)
			{
				GachaUser u = s.World.GachaUserOf(g);
				if (g.TicketRatePoint > 0 && (minGachaPoint == 0 || g.TicketRatePoint < minGachaPoint))
				{
					minGachaPoint = g.TicketRatePoint;
				}
				if (g.CanFreePlay && u.FreePlayStatus == FREE_FIRST)
				{
					firstFree.Add(g);
				}
				if (g.CanSecondHalf && u.FreePlayStatus == FREE_SECOND_HALF)
				{
					secondHalf.Add(g);
				}
				foreach (GachaTicket t in u.Tickets)
				{
					if (t.Type == TICKET_GENERAL && t.Num > 0)
					{
						tickets += t.Num;
						ticketExpire = t.ExpireDate;
					}
				}
			}
			FrameWriter w = new FrameWriter();
			w.Str(firstFree.Count > 0 ? firstFree[0].GachaId : "").Str(firstFree.Count > 0 ? firstFree[0].CanFreePlayDateTo : "");
			w.I32(tickets).Str(ticketExpire).I32(0).Str("").I32(0).Str("");
			w.I32(0).I32(minGachaPoint).I32(0);
			w.I16(0);
			w.I16(firstFree.Count);
			for (int i = 0; i < firstFree.Count; i++)
			{
				w.I8(firstFree[i].GachaType).Str(firstFree[i].GachaId).Str(firstFree[i].CanFreePlayDateTo).Bool(i == 0);
			}
			w.I16(secondHalf.Count);
			for (int i = 0; i < secondHalf.Count; i++)
			{
				w.I8(secondHalf[i].GachaType).Str(secondHalf[i].GachaId).Str(secondHalf[i].CanSecondHalfDateTo).Bool(i == 0);
			}
			s.Send(Protocol.SV_ITEM_GACHA_BADGE_INFO_NOTIFY, w);
			// and where the account's gacha tutorial stands: SV_GACHA_TUTORIAL_STATUS_NOTIFY: int8 state
			s.Send(Protocol.SV_GACHA_TUTORIAL_STATUS_NOTIFY, new FrameWriter().I8(s.World.Account.GachaTutorialState));
		}

		// CL_GACHA_TUTORIAL_STATUS_RESPONSE: int state -> kept in the account (no answer)
		private static void tutorialStatus(Session s, FrameReader r)
		{
			s.World.Account.GachaTutorialState = r.I32();
		}

		// CL_ACCOUNT_POINT_REQUEST (no body) -> SV_ACCOUNT_POINT_REQUEST_NOTIFY: int account points
		private static void accountPoint(Session s, FrameReader r)
		{
			s.Send(Protocol.SV_ACCOUNT_POINT_REQUEST_NOTIFY, new FrameWriter().I32(s.World.Account.Point));
		}

		// CL_GACHA_POINT_REQUEST (no body) -> SV_GACHA_POINT_REQUEST_NOTIFY: int gacha points
		private static void gachaPoint(Session s, FrameReader r)
		{
			s.Send(Protocol.SV_GACHA_POINT_REQUEST_NOTIFY, new FrameWriter().I32(s.World.Account.GachaPoint));
		}

		// CL_GACHA_IMAGE_HASH_REQUEST: String imagePath, String hash: the client shows a banner from its own copy
		// (no answer: the copy is kept with the account)
		private static void imageHash(Session s, FrameReader r)
		{
			string path = r.Str();
			s.World.Account.GachaImageHashes[path] = r.Str();
		}

		// user data: int8 freePlayStatus, String freePlayExpireDate, int canBonusExchange, int silverStarNum,
		//   int goldStarNum, int grandTotal (free tickets of every kind), int16 n x String gachaItemId (got),
		//   int16 n x { int8 ticketType, int ticketNum, String expireDate }
		private static void writeUser(FrameWriter w, Gacha g, GachaUser u)
		{
			w.I8(u.FreePlayStatus).Str(u.FreePlayExpireDate).I32(canBonusExchange(g, u));
			w.I32(u.SilverStarNum).I32(u.GoldStarNum).I32(ticketCount(u));
			w.I16(u.Got.Count);
			foreach (string id in u.Got)
			{
				w.Str(id);
			}
			w.I16(u.Tickets.Count);
			foreach (GachaTicket t in u.Tickets)
			{
				w.I8(t.Type).I32(t.Num).Str(t.ExpireDate);
			}
		}
	}
}

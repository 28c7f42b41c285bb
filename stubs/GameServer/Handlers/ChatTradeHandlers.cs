// Stands in for the game server: chat lines (as CChatControl reads them) and trade requests between characters (as
// CTradeManageInfo reads them).
using System.Collections.Generic;
using System.Threading;

namespace ServerStandIn
{
	public static class ChatTradeHandlers
	{
		// CL_TRADE_COMMAND_NOTIFY2's and SV_TRADE_COMMAND_NOTIFY2's commands
		private const int TRADE_REQUEST = 1;
		private const int TRADE_REFUSE = 2;		// from the client: refused
		private const int TRADE_CANCEL = 2;		// to the client: the request is over

		private static int s_tradeId;
		// open trade requests: trade id -> (requester, requested)
		private static readonly Dictionary<int, int[]> s_trades = new Dictionary<int, int[]>();

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_CHAT_MESSAGE_REQUEST, chat);
			server.SetHandler(Protocol.CL_TRADE_COMMAND_NOTIFY2, trade);
		}

		// CL_CHAT_MESSAGE_REQUEST: String message -> to every logged-in client SV_CHAT_MESSAGE_NOTIFY: int characterId,
		//   String name, String message (the speaker: my character)
		private static void chat(Session s, FrameReader r)
		{
			string text = r.Str();
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			s.Server.Trace("#" + s.No + " chat from " + c.Name + ": " + text);
			foreach (Session o in s.Server.Sessions())
			{
				if (o.LoggedIn)
				{
					o.Send(Protocol.SV_CHAT_MESSAGE_NOTIFY, new FrameWriter().I32(c.CharacterId).Str(c.Name).Str(text));
				}
			}
		}

		// CL_TRADE_COMMAND_NOTIFY2: int command, then for 1 (request) int characterId: the request goes to that character
		// (Request); for 2 (refuse) int tradeId: the request ends and its requester is told (SV command 2)
		private static void trade(Session s, FrameReader r)
		{
			int command = r.I32();
			int arg = r.I32();
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			if (command == TRADE_REQUEST)
			{
				Request(s.Server, c, arg);
				return;
			}
			if (command != TRADE_REFUSE)
			{
				return;
			}
			int[] t;
			lock (s_trades)
			{
				if (!s_trades.TryGetValue(arg, out t) || t[1] != c.CharacterId)
				{
					s.Server.Trace("#" + s.No + " trade " + arg + ": no such request to " + c.Name);
					return;
				}
				s_trades.Remove(arg);
			}
			s.Server.Trace("#" + s.No + " trade " + arg + " refused by " + c.Name);
			s.Server.SendToCharacter(t[0], Protocol.SV_TRADE_COMMAND_NOTIFY2, new FrameWriter().I32(TRADE_CANCEL).I32(arg));
		}

		// sends a trade request from a character to another: SV_TRADE_COMMAND_NOTIFY2: int 1, int tradeId,
		//   int characterId, String name, String nameId (the requester); returns the trade id
		public static int Request(GameServer server, Character from, int toCharacterId)
		{
			int id = Interlocked.Increment(ref s_tradeId);
			lock (s_trades)
			{
				s_trades[id] = new[] { from.CharacterId, toCharacterId };
			}
			server.Trace("trade " + id + " requested by " + from.Name + " to " + toCharacterId);
			server.SendToCharacter(toCharacterId, Protocol.SV_TRADE_COMMAND_NOTIFY2,
				new FrameWriter().I32(TRADE_REQUEST).I32(id).I32(from.CharacterId).Str(from.Name).Str(from.NameId));
			return id;
		}
	}
}

// Stands in for the game server: the party (its status to its members, the leader's invite and the answer), the
// friend list, and the finder's content matching, as the client's GameDataSet.setMemberList, CPartyManageInfo,
// CMergeFriendList and CFinderWindow read them.
// A member is one of the account's characters or one of the world's other players.
using System.Collections.Generic;

namespace ServerStandIn
{
	public static class PartyHandlers
	{
		private const int MATCHING_SIZE = 4;		// players that make a party: the matching is then done
		private const int MATCHING_STATUS_WAIT = 0;
		private const int MATCHING_STATUS_MATCHED = 1;
		private const int MATCHING_DELAY_MSEC = 1000;	// from the last join to the party made

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_PARTY_INVITE_RESULT, inviteResult);
			server.SetHandler(Protocol.CL_PARTY_MATCHING_AREA_LIST_REQUEST, matchingAreaList);
			server.SetHandler(Protocol.CL_PARTY_MATCHING_JOIN_REQUEST, matchingJoin);
			server.SetHandler(Protocol.CL_PARTY_MATCHING_WITHDRAW_REQUEST, matchingWithdraw);
			server.SetHandler(Protocol.CL_FRIEND_COMMAND_NOTIFY, friendCommand);
		}

		// CL_FRIEND_COMMAND_NOTIFY: int command (1: invite), int characterId -> logged (the invited player answers nothing)
		private static void friendCommand(Session s, FrameReader r)
		{
			int command = r.I32();
			s.Server.Trace("#" + s.No + " friend command " + command + " to " + r.I32());
		}

		// After my character enters a zone: the party's status when I am a member, else the leader's invite when I am
		// invited (SV_PARTY_INVITE_REQUEST: String message); and my friends (SV_FRIENDLIST2_NOTIFY: int n x
		// { int characterId, String name, String nameId }).
		public static void ZoneIn(Session s)
		{
			Party p = s.World.Party;
			if (p.Members.Contains(s.CharacterId))
			{
				s.Send(Protocol.SV_PARTY_STATUS_NOTIFY6, status(s.World, p));
			}
			else if (p.Invited.Contains(s.CharacterId))
			{
				s.Send(Protocol.SV_PARTY_INVITE_REQUEST, new FrameWriter().Str(p.InviteMessage));
			}
			FrameWriter w = new FrameWriter().I32(s.World.Friends.Count);
			foreach (int id in s.World.Friends)
			{
				Character f = s.World.FindAnyCharacter(id);
				w.I32(id).Str(f != null ? f.Name : "").Str(f != null ? f.NameId : "");
			}
			s.Send(Protocol.SV_FRIENDLIST2_NOTIFY, w);
		}

		// CL_PARTY_INVITE_RESULT: int result (0 accept, 1 refuse). Accepted, I join the party and its members get its status.
		private static void inviteResult(Session s, FrameReader r)
		{
			int result = r.I32();
			Party p = s.World.Party;
			if (!p.Invited.Remove(s.CharacterId))
			{
				return;
			}
			s.Server.Trace("#" + s.No + " party invite " + (result == 0 ? "accepted" : "refused") + " by " + s.CharacterId);
			if (result != 0)
			{
				return;
			}
			p.Members.Add(s.CharacterId);
			foreach (int id in p.Members)
			{
				s.Server.SendToCharacter(id, Protocol.SV_PARTY_STATUS_NOTIFY6, status(s.World, p));
			}
		}

		// SV_PARTY_STATUS_NOTIFY6: int leaderId, int8 n x { int characterId, String name, String nameId, int8 classId,
		//   int16 level, int hp, int maxHp, int mp, int maxMp, int atk, int def, int matk, int guard, int8 onmap,
		//   int8 hidePos, int zoneId, String zoneName, int x, int z, int modelId, int modelScale, int8 sex, int8 face,
		//   int8 hairType, int8 hairColor, int8 n x { int attachId, int modelId, int texId, int weaponType, int equipType } }
		private static FrameWriter status(World world, Party p)
		{
			List<Character> members = new List<Character>();
			foreach (int id in p.Members)
			{
				Character c = world.FindAnyCharacter(id);
				if (c != null)
				{
					members.Add(c);
				}
			}
			FrameWriter w = new FrameWriter().I32(p.LeaderId).I8(members.Count);
			foreach (Character c in members)
			{
				w.I32(c.CharacterId).Str(c.Name).Str(c.NameId).I8(c.ClassId).I16(c.Level);
				w.I32(c.Hp).I32(c.MaxHP).I32(c.Mp).I32(c.MaxMP).I32(c.Atk).I32(c.Def).I32(c.Matk).I32(0);
				w.Bool(true).Bool(false).I32(c.ZoneId).Str(c.ZoneName).I32(c.PosX).I32(c.PosZ);
				w.I32(c.ModelId).I32(c.ModelScale).I8(c.Sex).I8(c.Face).I8(c.HairType).I8(c.HairColor).I8(c.Equips.Count);
				foreach (CharaEquip e in c.Equips)
				{
					w.I32(e.EquipPoint).I32(e.ModelId).I32(e.TexId).I32(e.WeaponType).I32(e.EquipType);
				}
			}
			return w;
		}

		// CL_PARTY_MATCHING_AREA_LIST_REQUEST (no body) -> SV_PARTY_MATCHING_AREA_LIST_RESULT: int result (0), int16 n x
		//   { int contentId, String name, int16 level, int mapId, int8 available, int8 cleared, String info }
		private static void matchingAreaList(Session s, FrameReader r)
		{
			FrameWriter w = new FrameWriter().I32(0).I16(s.World.FinderContents.Count);
			foreach (FinderContent c in s.World.FinderContents)
			{
				w.I32(c.ContentId).Str(c.Name).I16(c.Level).I32(c.MapId).Bool(c.Available).Bool(c.Cleared).Str(c.Info);
			}
			s.Send(Protocol.SV_PARTY_MATCHING_AREA_LIST_RESULT, w);
		}

		// CL_PARTY_MATCHING_JOIN_REQUEST: int type, int contentId -> SV_PARTY_MATCHING_JOIN_RESULT: int result (0 waiting;
		//   1 no such content, not available or already waiting), then SV_PARTY_MATCHING_STATUS_NOTIFY: int status (0 waiting),
		//   int contentId; when the players waiting for it make a party with me, a second later the same with status 1 (matched)
		private static void matchingJoin(Session s, FrameReader r)
		{
			r.I32();
			int contentId = r.I32();
			FinderContent c = s.World.FinderContents.Find(x => x.ContentId == contentId);
			if (c == null || !c.Available || s.World.FinderContents.Exists(x => x.Matching.Contains(s.CharacterId)))
			{
				s.Send(Protocol.SV_PARTY_MATCHING_JOIN_RESULT, new FrameWriter().I32(1));
				return;
			}
			c.Matching.Add(s.CharacterId);
			s.Send(Protocol.SV_PARTY_MATCHING_JOIN_RESULT, new FrameWriter().I32(0));
			s.Send(Protocol.SV_PARTY_MATCHING_STATUS_NOTIFY, new FrameWriter().I32(MATCHING_STATUS_WAIT).I32(contentId));
			if (c.Waiting + c.Matching.Count >= MATCHING_SIZE)
			{
				// the party is made a moment later, unless I withdraw first
				System.Threading.Tasks.Task.Delay(MATCHING_DELAY_MSEC).ContinueWith(t =>
				{
					lock (s.Server.Lock)
					{
						if (c.Matching.Remove(s.CharacterId))
						{
							s.Send(Protocol.SV_PARTY_MATCHING_STATUS_NOTIFY, new FrameWriter().I32(MATCHING_STATUS_MATCHED).I32(contentId));
						}
					}
				});
			}
		}

		// CL_PARTY_MATCHING_WITHDRAW_REQUEST (no body) -> SV_PARTY_MATCHING_WITHDRAW_RESULT: int result (0 withdrawn, 1 not waiting)
		private static void matchingWithdraw(Session s, FrameReader r)
		{
			FinderContent c = s.World.FinderContents.Find(x => x.Matching.Contains(s.CharacterId));
			if (c != null)
			{
				c.Matching.Remove(s.CharacterId);
			}
			s.Send(Protocol.SV_PARTY_MATCHING_WITHDRAW_RESULT, new FrameWriter().I32(c != null ? 0 : 1));
		}
	}
}

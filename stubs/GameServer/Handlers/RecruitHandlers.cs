// Stands in for the game server: the party recruits as the client's PartyRecruitManager reads them.
// A recruit has at most 4 members; its owner starts, edits, stops it and departs (then the members may warp).
// When a recruit changes, each member who is online gets SV_PARTY_RECRUIT_INFO_NOTIFY.
using System;
using System.Collections.Generic;

namespace ServerStandIn
{
	public static class RecruitHandlers
	{
		private const int MEMBER_MAX = 4;

		// PartyRecruitManager.RecruitState
		private const int STATE_REQUESTED = 1;
		private const int STATE_STOPPED = 2;

		// PartyRecruitManager.JoinRecruitResult
		private const int JRR_OK = 0;
		private const int JRR_NG = 1;
		private const int JRR_NG_NO_RECRUIT = 2;
		private const int JRR_NG_PASSWORD = 3;

		// PartyRecruitManager.StartRecruitResult
		private const int SRR_OK = 0;
		private const int SRR_ERROR = 1;

		private const int RIR_NG_NOT_FOUND = 1;		// RecruitInfoResult

		// PartyRecruitManager.RecruitType
		private const int TYPE_ALL = 0;
		private const int TYPE_ZONE = 1;
		private const int TYPE_QUEST = 2;
		private const int TYPE_TOWER = 3;

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_LIST_REQUEST, list);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_CONDITION_DATA_REQUEST, conditionData);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_COUNT_MAP_REQUEST, countMap);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_INFO_REQUEST, info);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_START_REQUEST, start);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_EDIT_REQUEST, edit);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_STOP_REQUEST, stop);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_LEAVE_REQUEST, leave);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_JOIN_REQUEST, join);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_AUTO_JOIN_REQUEST, autoJoin);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_MEMBER_READY_REQUEST, memberReady);
			server.SetHandler(Protocol.CL_PARTY_RECRUIT_OWNER_READY_REQUEST, ownerReady);
		}

		// CL_PARTY_RECRUIT_LIST_REQUEST: bool byName, String recruitName, int recruitType, int zoneId, int questId,
		//   int towerId, int lvMin, int lvMax, int conditionFlags
		// -> SV_PARTY_RECRUIT_LIST_REQUEST_ANSWER: int result (0), int16 n x list info (writeListInfo)
		// The recruits that are recruiting: by name, those whose name holds the text; else those of the type
		// (0: any) and place (0: any) whose level range meets lvMin..lvMax and that have all the flags asked.
		private static void list(Session s, FrameReader r)
		{
			bool byName = r.Bool();
			string name = r.Str();
			int type = r.I32();
			int zoneId = r.I32();
			int questId = r.I32();
			int towerId = r.I32();
			int lvMin = r.I32();
			int lvMax = r.I32();
			int flags = r.I32();
			List<Recruit> found = s.World.Recruits.FindAll(x =>
			{
				if (x.State != STATE_REQUESTED)
				{
					return false;
				}
				if (byName)
				{
					return x.RecruitName.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0;
				}
				return (type == TYPE_ALL || x.RecruitType == type)
					&& (zoneId == 0 || x.ZoneId == zoneId)
					&& (questId == 0 || x.QuestId == questId)
					&& (towerId == 0 || x.TowerId == towerId)
					&& x.LvFilterMin <= lvMax && lvMin <= x.LvFilterMax
					&& (x.ConditionFlags & flags) == flags;
			});
			FrameWriter w = new FrameWriter().I32(0).I16(found.Count);
			foreach (Recruit x in found)
			{
				writeListInfo(w, x);
			}
			s.Send(Protocol.SV_PARTY_RECRUIT_LIST_REQUEST_ANSWER, w);
		}

		// CL_PARTY_RECRUIT_CONDITION_DATA_REQUEST (no body) -> SV_PARTY_RECRUIT_CONDITION_DATA_NOTIFY:
		//   int16 n x { int zoneId, String zoneName }, int16 n x { int questId, String questName, String zoneName, int lvMin },
		//   int16 n x { int towerId, String name, int minLevel, int recommendLevel }
		private static void conditionData(Session s, FrameReader r)
		{
			RecruitConditions c = s.World.RecruitConditions;
			FrameWriter w = new FrameWriter().I16(c.Zones.Count);
			foreach (ConditionZone z in c.Zones)
			{
				w.I32(z.ZoneId).Str(z.ZoneName);
			}
			w.I16(c.Quests.Count);
			foreach (ConditionQuest q in c.Quests)
			{
				w.I32(q.QuestId).Str(q.QuestName).Str(q.ZoneName).I32(q.LvMin);
			}
			w.I16(c.Towers.Count);
			foreach (ConditionTower t in c.Towers)
			{
				w.I32(t.TowerId).Str(t.Name).I32(t.MinLevel).I32(t.RecommendLevel);
			}
			s.Send(Protocol.SV_PARTY_RECRUIT_CONDITION_DATA_NOTIFY, w);
		}

		// CL_PARTY_RECRUIT_COUNT_MAP_REQUEST: int recruitType -> SV_PARTY_RECRUIT_COUNT_MAP_RESPONSE: int8 recruitType,
		//   int16 n x { int paramId, int count }: the recruiting recruits of the type by zone / quest / tower id
		//   (type 0: all of them under id 0)
		private static void countMap(Session s, FrameReader r)
		{
			int type = r.I32();
			SortedDictionary<int, int> counts = new SortedDictionary<int, int>();
			foreach (Recruit x in s.World.Recruits)
			{
				if (x.State != STATE_REQUESTED || (type != TYPE_ALL && x.RecruitType != type))
				{
					continue;
				}
				int id = type == TYPE_ZONE ? x.ZoneId : type == TYPE_QUEST ? x.QuestId : type == TYPE_TOWER ? x.TowerId : 0;
				int n;
				counts.TryGetValue(id, out n);
				counts[id] = n + 1;
			}
			FrameWriter w = new FrameWriter().I8(type).I16(counts.Count);
			foreach (KeyValuePair<int, int> kv in counts)
			{
				w.I32(kv.Key).I32(kv.Value);
			}
			s.Send(Protocol.SV_PARTY_RECRUIT_COUNT_MAP_RESPONSE, w);
		}

		// CL_PARTY_RECRUIT_INFO_REQUEST: int recruitId -> SV_PARTY_RECRUIT_INFO_REQUEST_ANSWER: int recruitId,
		//   int result (0, 1 not found), when 0 the detail (writeDetail)
		private static void info(Session s, FrameReader r)
		{
			int recruitId = r.I32();
			Recruit x = s.World.FindRecruit(recruitId);
			FrameWriter w = new FrameWriter().I32(recruitId);
			if (x == null)
			{
				w.I32(RIR_NG_NOT_FOUND);
			}
			else
			{
				w.I32(0);
				writeDetail(w, x, s.Character);
			}
			s.Send(Protocol.SV_PARTY_RECRUIT_INFO_REQUEST_ANSWER, w);
		}

		// CL_PARTY_RECRUIT_START_REQUEST: int recruitType, int zoneId, int questId, int towerId, int lvMin, int lvMax,
		//   int conditionFlags, String recruitName, String comment, String password
		// -> SV_PARTY_RECRUIT_START_REQUEST_ANSWER: int result (0, 1 error: already in a recruit), int recruitId;
		//    then the detail to me (SV_PARTY_RECRUIT_INFO_NOTIFY)
		private static void start(Session s, FrameReader r)
		{
			Character me = s.Character;
			if (me == null || s.World.FindRecruitOf(me.CharacterId) != null)
			{
				s.Send(Protocol.SV_PARTY_RECRUIT_START_REQUEST_ANSWER, new FrameWriter().I32(SRR_ERROR).I32(0));
				return;
			}
			Recruit x = newRecruit(s.World, me);
			readEdit(r, x, s.World);
			x.Members.Add(memberOf(me));
			s.Send(Protocol.SV_PARTY_RECRUIT_START_REQUEST_ANSWER, new FrameWriter().I32(SRR_OK).I32(x.RecruitId));
			notifyMembers(s, x);
		}

		// CL_PARTY_RECRUIT_EDIT_REQUEST: as the start request -> SV_PARTY_RECRUIT_EDIT_REQUEST_ANSWER: int result
		//   (0, 1 error: not the owner of a recruit); the recruit recruits again; its members get the detail
		private static void edit(Session s, FrameReader r)
		{
			Recruit x = ownRecruit(s);
			if (x == null)
			{
				s.Send(Protocol.SV_PARTY_RECRUIT_EDIT_REQUEST_ANSWER, new FrameWriter().I32(SRR_ERROR));
				return;
			}
			readEdit(r, x, s.World);
			x.State = STATE_REQUESTED;
			s.Send(Protocol.SV_PARTY_RECRUIT_EDIT_REQUEST_ANSWER, new FrameWriter().I32(SRR_OK));
			notifyMembers(s, x);
		}

		// CL_PARTY_RECRUIT_STOP_REQUEST (no body) -> SV_PARTY_RECRUIT_STOP_REQUEST_ANSWER: int result (0, 1 not the owner);
		//   the members get the detail
		private static void stop(Session s, FrameReader r)
		{
			Recruit x = ownRecruit(s);
			if (x == null)
			{
				s.Send(Protocol.SV_PARTY_RECRUIT_STOP_REQUEST_ANSWER, new FrameWriter().I32(1));
				return;
			}
			x.State = STATE_STOPPED;
			s.Send(Protocol.SV_PARTY_RECRUIT_STOP_REQUEST_ANSWER, new FrameWriter().I32(0));
			notifyMembers(s, x);
		}

		// CL_PARTY_RECRUIT_LEAVE_REQUEST (no body) -> SV_PARTY_RECRUIT_LEAVE_REQUEST_ANSWER: int result (0, 1 in none).
		// The owner leaving ends the recruit: the others get SV_PARTY_RECRUIT_LEAVE_NOTIFY: int recruitId;
		// else the others get the detail.
		private static void leave(Session s, FrameReader r)
		{
			Character me = s.Character;
			Recruit x = me == null ? null : s.World.FindRecruitOf(me.CharacterId);
			if (x == null)
			{
				s.Send(Protocol.SV_PARTY_RECRUIT_LEAVE_REQUEST_ANSWER, new FrameWriter().I32(1));
				return;
			}
			x.Members.RemoveAll(m => m.CharacterId == me.CharacterId);
			s.Send(Protocol.SV_PARTY_RECRUIT_LEAVE_REQUEST_ANSWER, new FrameWriter().I32(0));
			if (x.OwnerId == me.CharacterId)
			{
				s.World.Recruits.Remove(x);
				foreach (RecruitMember m in x.Members)
				{
					s.Server.SendToCharacter(m.CharacterId, Protocol.SV_PARTY_RECRUIT_LEAVE_NOTIFY, new FrameWriter().I32(x.RecruitId));
				}
			}
			else
			{
				notifyMembers(s, x);
			}
		}

		// CL_PARTY_RECRUIT_JOIN_REQUEST: int recruitId, String password
		// -> SV_PARTY_RECRUIT_JOIN_REQUEST_ANSWER: int recruitId, int result (0; 1 full or already in one;
		//    2 not recruiting; 3 wrong password); when 0 the members get the detail
		private static void join(Session s, FrameReader r)
		{
			int recruitId = r.I32();
			string password = r.Str();
			Recruit x = s.World.FindRecruit(recruitId);
			Character me = s.Character;
			int result = JRR_OK;
			if (x == null || x.State != STATE_REQUESTED)
			{
				result = JRR_NG_NO_RECRUIT;
			}
			else if (x.Password.Length > 0 && x.Password != password)
			{
				result = JRR_NG_PASSWORD;
			}
			else if (me == null || x.Members.Count >= MEMBER_MAX || s.World.FindRecruitOf(me.CharacterId) != null)
			{
				result = JRR_NG;
			}
			if (result == JRR_OK)
			{
				x.Members.Add(memberOf(me));
			}
			s.Send(Protocol.SV_PARTY_RECRUIT_JOIN_REQUEST_ANSWER, new FrameWriter().I32(recruitId).I32(result));
			if (result == JRR_OK)
			{
				notifyMembers(s, x);
			}
		}

		// CL_PARTY_RECRUIT_AUTO_JOIN_REQUEST: int recruitType, int questId
		// -> SV_PARTY_RECRUIT_AUTO_JOIN_REQUEST_ANSWER: int result (0, 1 already in one), int recruitId;
		//    joins a recruiting recruit of that type and quest that has room and no password, else starts one;
		//    then the members get the detail
		private static void autoJoin(Session s, FrameReader r)
		{
			int type = r.I32();
			int questId = r.I32();
			Character me = s.Character;
			if (me == null || s.World.FindRecruitOf(me.CharacterId) != null)
			{
				s.Send(Protocol.SV_PARTY_RECRUIT_AUTO_JOIN_REQUEST_ANSWER, new FrameWriter().I32(JRR_NG).I32(0));
				return;
			}
			Recruit x = s.World.Recruits.Find(y => y.State == STATE_REQUESTED && y.RecruitType == type && y.QuestId == questId
				&& y.Members.Count < MEMBER_MAX && y.Password.Length == 0);
			if (x == null)
			{
				x = newRecruit(s.World, me);
				x.RecruitType = type;
				x.QuestId = questId;
				namePlaces(x, s.World);
			}
			x.Members.Add(memberOf(me));
			s.Send(Protocol.SV_PARTY_RECRUIT_AUTO_JOIN_REQUEST_ANSWER, new FrameWriter().I32(JRR_OK).I32(x.RecruitId));
			notifyMembers(s, x);
		}

		// CL_PARTY_RECRUIT_MEMBER_READY_REQUEST (no body) -> SV_PARTY_RECRUIT_MEMBER_READY_REQUEST_ANSWER: int result
		//   (0, 1 in none); I am ready; the members get the detail
		private static void memberReady(Session s, FrameReader r)
		{
			Character me = s.Character;
			Recruit x = me == null ? null : s.World.FindRecruitOf(me.CharacterId);
			if (x == null)
			{
				s.Send(Protocol.SV_PARTY_RECRUIT_MEMBER_READY_REQUEST_ANSWER, new FrameWriter().I32(1));
				return;
			}
			x.Members.Find(m => m.CharacterId == me.CharacterId).Ready = true;
			s.Send(Protocol.SV_PARTY_RECRUIT_MEMBER_READY_REQUEST_ANSWER, new FrameWriter().I32(0));
			notifyMembers(s, x);
		}

		// CL_PARTY_RECRUIT_OWNER_READY_REQUEST (no body) -> SV_PARTY_RECRUIT_OWNER_READY_REQUEST_ANSWER: int result
		//   (0, 1 not the owner); the owner departs: the members get the detail and
		//   SV_PARTY_RECRUIT_WARP_START_NOTIFY: int seconds (the world's recruitWarpSec)
		private static void ownerReady(Session s, FrameReader r)
		{
			Recruit x = ownRecruit(s);
			if (x == null)
			{
				s.Send(Protocol.SV_PARTY_RECRUIT_OWNER_READY_REQUEST_ANSWER, new FrameWriter().I32(1));
				return;
			}
			x.OwnerReady = true;
			s.Send(Protocol.SV_PARTY_RECRUIT_OWNER_READY_REQUEST_ANSWER, new FrameWriter().I32(0));
			notifyMembers(s, x);
			foreach (RecruitMember m in x.Members)
			{
				s.Server.SendToCharacter(m.CharacterId, Protocol.SV_PARTY_RECRUIT_WARP_START_NOTIFY, new FrameWriter().I32(s.World.RecruitWarpSec));
			}
		}

		//------------------------------------------------------------

		private static Recruit ownRecruit(Session s)
		{
			Character me = s.Character;
			Recruit x = me == null ? null : s.World.FindRecruitOf(me.CharacterId);
			return (x != null && x.OwnerId == me.CharacterId) ? x : null;
		}

		private static void readEdit(FrameReader r, Recruit x, World world)
		{
			x.RecruitType = r.I32();
			x.ZoneId = r.I32();
			x.QuestId = r.I32();
			x.TowerId = r.I32();
			x.LvFilterMin = r.I32();
			x.LvFilterMax = r.I32();
			x.ConditionFlags = r.I32();
			x.RecruitName = r.Str();
			x.Comment = r.Str();
			x.Password = r.Str();
			namePlaces(x, world);
		}

		// the names of the recruit's places, from the choices
		private static void namePlaces(Recruit x, World world)
		{
			RecruitConditions c = world.RecruitConditions;
			ConditionZone z = c.Zones.Find(y => y.ZoneId == x.ZoneId);
			ConditionQuest q = c.Quests.Find(y => y.QuestId == x.QuestId);
			ConditionTower t = c.Towers.Find(y => y.TowerId == x.TowerId);
			x.ZoneName = z != null ? z.ZoneName : q != null ? q.ZoneName : "";
			x.QuestName = q != null ? q.QuestName : "";
			x.TowerName = t != null ? t.Name : "";
		}

		// a new recruit of the owner's, recruiting
		private static Recruit newRecruit(World world, Character owner)
		{
			Recruit x = new Recruit();
			x.RecruitId = world.NewRecruitId();
			x.RecruitNumber = x.RecruitId;
			x.OwnerId = owner.CharacterId;
			x.State = STATE_REQUESTED;
			x.Started = DateTime.Now;
			world.Recruits.Add(x);
			return x;
		}

		private static RecruitMember memberOf(Character c)
		{
			RecruitMember m = new RecruitMember();
			m.CharacterId = c.CharacterId;
			m.Name = c.Name;
			m.NameId = c.NameId;
			m.ClassId = c.ClassId;
			m.Level = c.Level;
			m.MaxHP = c.MaxHP;
			m.MaxMP = c.MaxMP;
			m.Atk = c.Atk;
			m.Def = c.Def;
			m.Matk = c.Matk;
			m.ZoneId = c.ZoneId;
			m.ZoneName = c.ZoneName;
			m.PosX = c.PosX;
			m.PosZ = c.PosZ;
			m.ModelId = c.ModelId;
			m.ModelScale = c.ModelScale;
			m.FaceNo = c.Face;
			m.HairType = c.HairType;
			m.HairColor = c.HairColor;
			foreach (CharaEquip e in c.Equips)
			{
				MemberEquip me = new MemberEquip();
				me.AttachId = e.EquipPoint;
				me.ModelId = e.ModelId;
				me.TexId = e.TexId;
				me.WeaponType = e.WeaponType;
				me.EquipType = e.EquipType;
				m.Equips.Add(me);
			}
			return m;
		}

		// SV_PARTY_RECRUIT_INFO_NOTIFY to each member who is online
		private static void notifyMembers(Session s, Recruit x)
		{
			foreach (RecruitMember m in x.Members)
			{
				FrameWriter w = new FrameWriter();
				writeDetail(w, x, s.World.FindCharacter(m.CharacterId));
				s.Server.SendToCharacter(m.CharacterId, Protocol.SV_PARTY_RECRUIT_INFO_NOTIFY, w);
			}
		}

		// list info: int recruitId, int8 recruitType, String recruitName, int recruitNumber, String ownerName,
		//   int memberNum, int lvFilterMin, int lvFilterMax, int zoneId, String zoneName, int questId, String questName,
		//   int towerId, String towerName, int conditionFlags, String comment, String password
		private static void writeListInfo(FrameWriter w, Recruit x)
		{
			RecruitMember owner = x.Members.Find(m => m.CharacterId == x.OwnerId);
			w.I32(x.RecruitId).I8(x.RecruitType).Str(x.RecruitName).I32(x.RecruitNumber);
			w.Str(owner != null ? owner.Name : "").I32(x.Members.Count);
			w.I32(x.LvFilterMin).I32(x.LvFilterMax);
			w.I32(x.ZoneId).Str(x.ZoneName).I32(x.QuestId).Str(x.QuestName).I32(x.TowerId).Str(x.TowerName);
			w.I32(x.ConditionFlags).Str(x.Comment).Str(x.Password);
		}

		// detail: list info, int ownerId, int leaderId (the owner), int8 recruitState, int8 questState, int8 ownerReady,
		//   int8 enableInvite (the viewer's level is in the range), int8 enableWarp (the owner departed), int8 warpReady
		//   (every member is ready: the owner may depart), int elapsedSec (-1: not started), int timeoutSec, int secondsToWarp (0 after the owner
		//   departed, else -1), String towerInfo, int16 n x member:
		//   { int characterId, String name, String nameId, int classId, int level, int maxHP, int maxMP, int atk,
		//   int def, int matk, int zoneId, String zoneName, int posX, int posZ, int8 onmap, int8 hidePos, int8 ready,
		//   int8 enableWarp, int8 warped, int modelId, int modelScale, int faceNo, int hairType, int hairColor,
		//   int16 n x { int attachId, int modelId, int texId, int weaponType, int equipType } }
		private static void writeDetail(FrameWriter w, Recruit x, Character viewer)
		{
			writeListInfo(w, x);
			bool invite = viewer != null && x.LvFilterMin <= viewer.Level && viewer.Level <= x.LvFilterMax;
			int elapsed = x.Started == DateTime.MinValue ? -1 : (int)(DateTime.Now - x.Started).TotalSeconds;
			w.I32(x.OwnerId).I32(x.OwnerId).I8(x.State).I8(x.QuestState).Bool(x.OwnerReady);
			w.Bool(invite).Bool(x.OwnerReady).Bool(x.Members.TrueForAll(m => m.Ready));
			w.I32(elapsed).I32(x.TimeoutSec).I32(x.OwnerReady ? 0 : -1).Str(x.TowerInfo);
			w.I16(x.Members.Count);
			foreach (RecruitMember m in x.Members)
			{
				w.I32(m.CharacterId).Str(m.Name).Str(m.NameId).I32(m.ClassId).I32(m.Level);
				w.I32(m.MaxHP).I32(m.MaxMP).I32(m.Atk).I32(m.Def).I32(m.Matk);
				w.I32(m.ZoneId).Str(m.ZoneName).I32(m.PosX).I32(m.PosZ);
				w.Bool(m.Onmap).Bool(m.HidePos).Bool(m.Ready).Bool(m.EnableWarp || x.OwnerReady).Bool(m.Warped);
				w.I32(m.ModelId).I32(m.ModelScale).I32(m.FaceNo).I32(m.HairType).I32(m.HairColor);
				w.I16(m.Equips.Count);
				foreach (MemberEquip e in m.Equips)
				{
					w.I32(e.AttachId).I32(e.ModelId).I32(e.TexId).I32(e.WeaponType).I32(e.EquipType);
				}
			}
		}
	}
}

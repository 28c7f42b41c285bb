// Stands in for the game server: my character's skill rank, the classes using the skill tree and the stat
// allocation, and its stat points (as PlayerDataSet.setStatus reads them), allocating stat points, and a character's
// status page (as CPlayerStatusWindow reads it).
using System.Collections.Generic;

namespace ServerStandIn
{
	public static class StatHandlers
	{
		// GameDataSet.SV_PLSTATUS_*
		private const int STR = 20, SKILLLEVEL = 61, STPT_BASE = 100, ST_POINT = 106, LEFT_ST_POINT = 113,
			LEFT_SKILL_ST_POINT = 116, ST_BETTER_POINT = 131, CLASS_SAMODE_STATUS = 137, CLASS_SAMODE_SKILL_TREE = 138;

		// PlayerDataSet.StatAllocationResult
		private const int RESULT_OK = 0;
		private const int RESULT_ERROR = 2;

		// TutorialStatusData
		private const string TUTORIAL_STAT_ALLOCATION = "2";

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_STAT_ALLOCATION_COMMAND_REQUEST, statAllocationCommand);
			server.SetHandler(Protocol.CL_GET_PCSTATUS_NOTIFY8, pcStatus);
		}

		// CL_GET_PCSTATUS_NOTIFY8: int characterId -> SV_GET_PCSTATUS_RESULT8 (CPlayerStatusWindow's layout): a character
		//   of the world (the account's or another player), or a recruit's member, with what the world holds of it (the
		//   rest 0; a character's avatar path lies on the web part); result 1: no such one
		private static void pcStatus(Session s, FrameReader r)
		{
			int id = r.I32();
			Character c = s.World.FindAnyCharacter(id);
			Recruit recruit = s.World.FindRecruitOf(id);
			RecruitMember m = (c != null || recruit == null) ? null : recruit.Members.Find(x => x.CharacterId == id);
			FrameWriter w = new FrameWriter().I32(c != null || m != null ? 0 : 1).I32(id);
			if (c == null && m == null)
			{
				s.Send(Protocol.SV_GET_PCSTATUS_RESULT8, w);
				return;
			}
			w.Str(c != null ? c.Name : m.Name).Str(c != null ? c.NameId : m.NameId).Str("").Str(c != null ? c.PlayerComment : "");
			w.Str(c != null ? GachaHandlers.url(s, c.AvatarUrl) : "");	// the avatar picture's address
			w.I8(c != null ? c.ClassId : m.ClassId).I8(c != null ? c.Sex : 0).I8(c != null ? c.Face : m.FaceNo);
			w.I8(c != null ? c.HairType : m.HairType).I8(c != null ? c.HairColor : m.HairColor);
			w.I32(c != null ? c.ModelId : m.ModelId).I32(c != null ? c.ModelScale : m.ModelScale).I16(c != null ? c.Level : m.Level);
			w.I32(c != null ? c.Exp : 0).I32(0).I16(0).I32(0).I32(0);
			int maxHp = c != null ? c.MaxHP : m.MaxHP, maxMp = c != null ? c.MaxMP : m.MaxMP;
			w.I32(c != null ? c.Hp : maxHp).I32(maxHp).I32(c != null ? c.Mp : maxMp).I32(maxMp);
			w.I32(c != null ? c.Atk : m.Atk).I32(0).I32(c != null ? c.Def : m.Def).I32(0).I32(c != null ? c.Matk : m.Matk).I32(0);
			foreach (int stat in new[] { 0, 1, 2, 3, 5, 4 })		// STR, VIT, AGI, INT, DEX, MND: x10 and the passive part
			{
				w.I32(c != null ? (c.StatBase[stat] + c.StatAllocated[stat]) * 10 : 0).I32(0);
			}
			for (int i = 0; i < 6 + 15 + 7; i++)				// guard ... casting speed, the resistances, the effect ranges
			{
				w.I32(0);
			}
			List<Item> equips = c != null ? c.Items.FindAll(it => it.EquipPoint > 0) : new List<Item>();
			w.I8(equips.Count);
			foreach (Item it in equips)
			{
				w.I32(it.EquipPoint.Value).Str(it.Name).Str("").I32(it.ItemSrcId).I32(it.AttachId ?? 0).I32(it.ModelId ?? 0);
				w.I32(it.TexNo ?? 0).I32(it.WeaponType ?? 0).I32(it.EquipType ?? 0);
			}
			w.I16(0);
			s.Send(Protocol.SV_GET_PCSTATUS_RESULT8, w);
		}

		// SV_MY_PLSTATUS_NOTIFY5 (as PlayerHandlers): the skill rank (the class's tree's), the classes whose skill tree is
		//   used, the class's bit if it allocates stat points, each stat (STR, VIT, AGI, INT, MND, DEX: x10 the base plus
		//   the allocated points), its base, allocated and recommended points, and the left stat and skill points
		public static void SendStatus(Session s)
		{
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			ClassSkillTree tree = c.SkillTree.Find(t => t.ClassId == c.ClassId);
			int treeBit = 0;
			foreach (ClassSkillTree t in c.SkillTree)
			{
				treeBit |= t.SkillTreeMode ? 1 << t.ClassId : 0;
			}
			FrameWriter w = new FrameWriter().I16(5 + 4 * 6);
			w.I16(SKILLLEVEL).I32(tree != null ? tree.SkillRank : 0).I16(CLASS_SAMODE_SKILL_TREE).I32(treeBit);
			w.I16(CLASS_SAMODE_STATUS).I32(c.StatAllocation ? 1 << c.ClassId : 0);
			w.I16(LEFT_ST_POINT).I32(c.StPointLeft).I16(LEFT_SKILL_ST_POINT).I32(c.SkillPointLeft);
			for (int i = 0; i < 6; i++)
			{
				w.I16(STR + i).I32((c.StatBase[i] + c.StatAllocated[i]) * 10).I16(STPT_BASE + i).I32(c.StatBase[i]);
				w.I16(ST_POINT + i).I32(c.StatAllocated[i]).I16(ST_BETTER_POINT + i).I32(c.StatBetter[i]);
			}
			s.Send(Protocol.SV_MY_PLSTATUS_NOTIFY5, w);
		}

		// CL_STAT_ALLOCATION_COMMAND_REQUEST: int reqNo, int command (1 one stat, 2 bulk), int n x { int statusId
		//   (PlayerDataSet.StatusId: STR, VIT, INT, MND, AGI, DEX), int addPoint, int totalPoint } -> the points are added
		//   if the left stat points pay for them all
		//   -> SV_STAT_ALLOCATION_COMMAND_RESULT: int reqNo, int command, int result (0 added, 2 refused); then the
		//   status (SendStatus). The first allocation finishes its tutorial.
		private static void statAllocationCommand(Session s, FrameReader r)
		{
			int reqNo = r.I32();
			int command = r.I32();
			int n = r.I32();
			int[] add = new int[6];
			int sum = 0;
			bool valid = true;
			for (int i = 0; i < n; i++)
			{
				int id = r.I32();
				int point = r.I32();
				r.I32();
				valid &= id >= 0 && id < 6 && point > 0;
				if (valid)
				{
					add[new[] { 0, 1, 3, 4, 2, 5 }[id]] += point;	// the world's order: STR, VIT, AGI, INT, MND, DEX
					sum += point;
				}
			}
			Character c = s.Character;
			int result = (c != null && c.StatAllocation && valid && sum > 0 && sum <= c.StPointLeft) ? RESULT_OK : RESULT_ERROR;
			if (result == RESULT_OK)
			{
				for (int i = 0; i < 6; i++)
				{
					c.StatAllocated[i] += add[i];
				}
				c.StPointLeft -= sum;
			}
			s.Send(Protocol.SV_STAT_ALLOCATION_COMMAND_RESULT, new FrameWriter().I32(reqNo).I32(command).I32(result));
			SendStatus(s);
			if (result == RESULT_OK)
			{
				SkillHandlers.FinishTutorial(s, TUTORIAL_STAT_ALLOCATION);
			}
		}
	}
}

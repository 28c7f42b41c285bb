// Stands in for the game server: my character's skill rank, the classes using the skill tree and the stat
// allocation, and its stat points (as PlayerDataSet.setStatus reads them), and allocating stat points.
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

		// CL_STAT_ALLOCATION_COMMAND_REQUEST: int reqNo, int command (1 one stat, 2 bulk), int n x { int statusId,
		//   int addPoint, int totalPoint } -> the points are added if the left stat points pay for them all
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
					add[id] += point;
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

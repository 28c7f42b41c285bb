// Stands in for the game server: my character in game. Its status (as PlayerDataSet.setStatus reads it) and its
// job's skills (as GameDataSet.setSkillList reads them) when the client asks on entering the game, and the action
// commands the client sends (a skill used from the shortcut bar...), which the server logs.
using System.Collections.Generic;

namespace ServerStandIn
{
	public static class PlayerHandlers
	{
		// GameDataSet.SV_PLSTATUS_*
		private const int HP = 0, MANA = 1, LEVEL = 3, MONEY = 6, MAXHP = 7, MAXMANA = 8, NAME = 11, CLASS = 12, ATTACK = 13,
			DEFENSE = 14, SEX = 15, FACE = 16, HAIRTYPE = 17, HAIRCOLOR = 18, NOWEXP = 19, NAME_ID = 44, MATK = 54,
			TOTAL_ST_POINT = 112, TOTAL_SKILL_ST_POINT = 115,
			HAS_JOB_BIT = 118, JOB_LEVEL = 119, PLAYER_COMMENT = 144;

		// SV_MY_PLSTATUS_NOTIFY5 with the money alone (a sale, a buy)
		public static void SendMoney(Session s, Character c)
		{
			s.Send(Protocol.SV_MY_PLSTATUS_NOTIFY5, new FrameWriter().I16(1).I16(MONEY).I32(c.Money));
		}

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_MY_PLSTATUS_REQUEST5, myStatus);
			server.SetHandler(Protocol.CL_ACTION_COMMAND_NOTIFY, actionCommand);
		}

		// CL_MY_PLSTATUS_REQUEST5 (no body) -> SV_MY_PLSTATUS_NOTIFY5: int16 n, n x { int16 statusId, value (String for
		//   names and the comment, int8 job + int level for each job's level (the world's jobLevels, else the level), int
		//   otherwise) }; then SV_SKILLLIST_NOTIFY3 (SkillListBody)
		private static void myStatus(Session s, FrameReader r)
		{
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			int jobBit = 1 << c.ClassId;
			List<int> jobs = new List<int> { c.ClassId };
			foreach (int job in c.Jobs)
			{
				jobBit |= 1 << job;
				if (!jobs.Contains(job))
				{
					jobs.Add(job);
				}
			}
			int[][] values = {
				new[] { LEVEL, c.Level }, new[] { CLASS, c.ClassId }, new[] { SEX, c.Sex }, new[] { FACE, c.Face },
				new[] { HAIRTYPE, c.HairType }, new[] { HAIRCOLOR, c.HairColor }, new[] { NOWEXP, c.Exp },
				new[] { HP, c.Hp }, new[] { MAXHP, c.MaxHP }, new[] { MANA, c.Mp }, new[] { MAXMANA, c.MaxMP },
				new[] { ATTACK, c.Atk }, new[] { DEFENSE, c.Def }, new[] { MATK, c.Matk }, new[] { MONEY, c.Money },
				new[] { TOTAL_ST_POINT, c.StPointTotal }, new[] { TOTAL_SKILL_ST_POINT, c.SkillPointTotal },
				new[] { HAS_JOB_BIT, jobBit },
			};
			FrameWriter w = new FrameWriter().I16(values.Length + 3 + jobs.Count);
			w.I16(NAME).Str(c.Name).I16(NAME_ID).Str(c.NameId).I16(PLAYER_COMMENT).Str(c.PlayerComment);
			foreach (int job in jobs)
			{
				int level;
				w.I16(JOB_LEVEL).I8(job).I32(c.JobLevels.TryGetValue(job.ToString(), out level) ? level : c.Level);
			}
			foreach (int[] v in values)
			{
				w.I16(v[0]).I32(v[1]);
			}
			s.Send(Protocol.SV_MY_PLSTATUS_NOTIFY5, w);
			StatHandlers.SendStatus(s);	// the skill rank, skill tree and stat allocation
			s.Send(Protocol.SV_SKILLLIST_NOTIFY3, SkillListBody(s.World, c.ClassId));
		}

		// SV_SKILLLIST_NOTIFY3: int16 n, n x { int id, String name, String info, int iconId, int8 type, int8 effectType,
		//   int8 targetType, int8 subTargetType, int range, int mana, int ep, int buffLine, int8 inheritType, int8 view }
		//   (the world's jobSkills of the class)
		public static FrameWriter SkillListBody(World world, int classId)
		{
			List<JobSkill> skills;
			if (!world.JobSkills.TryGetValue(classId.ToString(), out skills))
			{
				skills = new List<JobSkill>();
			}
			FrameWriter w = new FrameWriter().I16(skills.Count);
			foreach (JobSkill k in skills)
			{
				w.I32(k.Id).Str(k.Name).Str(k.Exposition).I32(k.IconId).I8(k.SkillType).I8(k.EffectType).I8(k.TargetType)
					.I8(k.SubTargetType).I32(k.Range).I32(k.Mana).I32(k.Ep).I32(k.BuffLine).I8(k.InheritType).Bool(k.View);
			}
			return w;
		}

		// CL_ACTION_COMMAND_NOTIFY: float x, y, z (IEEE754 bits), int jumpCounter, int commandId, int param1, int param2,
		//   String text, int param3, int param4 -> logged
		private static void actionCommand(Session s, FrameReader r)
		{
			r.I32(); r.I32(); r.I32(); r.I32();
			int commandId = r.I32(), param1 = r.I32(), param2 = r.I32();
			string text = r.Str();
			s.Server.Trace("#" + s.No + " action command " + commandId + " (" + param1 + ", " + param2 + ") " + text);
			MapHandlers.QuestCommand(s, commandId, param1, param2);
		}
	}
}

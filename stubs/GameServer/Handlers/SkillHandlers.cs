// Stands in for the game server: the skill trees (as SkillTreeDataSet reads them), unlocking skills in my
// character's tree, my character's tutorial states (as TutorialStatusData reads them), and the passive and the
// succession skills it learned (as CPassiveWindow and CSuccessionSkillWindow read them).
using System;
using System.Collections.Generic;

namespace ServerStandIn
{
	public static class SkillHandlers
	{
		// SkillTreeStatus.SkillTreeCommandResult
		private const int OK_OPENED = 1;
		private const int ERROR_NOT_ENOUGH_POINT = -2;
		private const int ERROR_INVALID_SKILL_ID = -3;
		private const int ERROR_INVALID_LEVEL = -4;
		private const int ERROR_INVALID_CLASS_ID = -8;
		private const int ERROR_UNUSED_SKILL_TREE = -9;

		// TutorialStatusData
		public const string TUTORIAL_SKILL_TREE = "1";
		public const int TUTORIAL_FINISHED = 2;

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_SKILL_TREE_COMMAND_REQUEST, skillTreeCommand);
			server.SetHandler(Protocol.CL_PASSIVE_SKILL_LIST_REQUEST, passiveList);
			server.SetHandler(Protocol.CL_SUCCESSION_SKILLLIST_REQUEST, successionList);
			server.SetHandler(Protocol.CL_SUCCESSION_SKILL_COMMAND_NOTIFY, successionCommand);
		}

		// my character's learned skills, by class: (class id, group, skill at its level)
		private static List<Tuple<int, SkillTreeGroup, TreeSkill>> learned(World world, Character c)
		{
			List<Tuple<int, SkillTreeGroup, TreeSkill>> list = new List<Tuple<int, SkillTreeGroup, TreeSkill>>();
			foreach (ClassSkillTree t in c.SkillTree)
			{
				SkillTreeClass tree = world.SkillTrees.Find(x => x.ClassId == t.ClassId);
				foreach (SkillState k in t.Skills)
				{
					SkillTreeGroup g = tree == null ? null : tree.Groups.Find(x => x.BaseSkillId == k.BaseSkillId);
					if (g != null && k.Level > 0 && k.Level <= g.Skills.Count)
					{
						list.Add(Tuple.Create(t.ClassId, g, g.Skills[k.Level - 1]));
					}
				}
			}
			return list;
		}

		// CL_PASSIVE_SKILL_LIST_REQUEST (no body) -> SV_PASSIVE_SKILL_LIST_NOTIFY: int result (0), int16 n x { int skillId,
		//   String name, String exposition, int iconNo, int8 inheritType (SkillDataSet.InheritType: a succession skill is
		//   automatic if its passive type is TRUE, else selectable), int8 classId }: the learned passive skills of every class
		private static void passiveList(Session s, FrameReader r)
		{
			Character c = s.Character;
			List<Tuple<int, SkillTreeGroup, TreeSkill>> list = c == null ? new List<Tuple<int, SkillTreeGroup, TreeSkill>>() : learned(s.World, c);
			list.RemoveAll(x => x.Item2.PassiveType == 0);
			FrameWriter w = new FrameWriter().I32(0).I16(list.Count);
			foreach (Tuple<int, SkillTreeGroup, TreeSkill> x in list)
			{
				w.I32(x.Item3.SkillId).Str(x.Item3.Name).Str(x.Item3.Exposition).I32(x.Item3.IconNo);
				w.I8(!x.Item2.Succession ? 0 : x.Item2.PassiveType == 1 ? 1 : 2).I8(x.Item1);
			}
			s.Send(Protocol.SV_PASSIVE_SKILL_LIST_NOTIFY, w);
		}

		// CL_SUCCESSION_SKILLLIST_REQUEST (no body) -> SV_SUCCESSION_SKILLLIST_RESULT: int16 n x { int skillId, String name,
		//   String exposition, int iconNo, int8 equipped }: the succession skills learned in my character's other classes,
		//   equipped if its class's tree holds them among its succession skills
		private static void successionList(Session s, FrameReader r)
		{
			Character c = s.Character;
			ClassSkillTree mine = c == null ? null : c.SkillTree.Find(t => t.ClassId == c.ClassId);
			List<Tuple<int, SkillTreeGroup, TreeSkill>> list = c == null ? new List<Tuple<int, SkillTreeGroup, TreeSkill>>() : learned(s.World, c);
			list.RemoveAll(x => !x.Item2.Succession || x.Item1 == c.ClassId);
			FrameWriter w = new FrameWriter().I16(list.Count);
			foreach (Tuple<int, SkillTreeGroup, TreeSkill> x in list)
			{
				w.I32(x.Item3.SkillId).Str(x.Item3.Name).Str(x.Item3.Exposition).I32(x.Item3.IconNo);
				w.Bool(mine != null && mine.SuccessionSkills.Contains(x.Item3.SkillId));
			}
			s.Send(Protocol.SV_SUCCESSION_SKILLLIST_RESULT, w);
		}

		// CL_SUCCESSION_SKILL_COMMAND_NOTIFY: int skillId -> an equipped one is taken off; another is put on if the class
		//   has room (maxSuccessionSkillNum); then the list again (successionList)
		private static void successionCommand(Session s, FrameReader r)
		{
			int skillId = r.I32();
			Character c = s.Character;
			ClassSkillTree mine = c == null ? null : c.SkillTree.Find(t => t.ClassId == c.ClassId);
			if (mine != null && !mine.SuccessionSkills.Remove(skillId) && mine.SuccessionSkills.Count < mine.MaxSuccessionSkillNum
				&& learned(s.World, c).Exists(x => x.Item3.SkillId == skillId && x.Item2.Succession && x.Item1 != c.ClassId))
			{
				mine.SuccessionSkills.Add(skillId);
			}
			successionList(s, r);
		}

		// sent on zone entry: the skill trees and my character's tutorial states
		public static void SendZoneEntry(Session s)
		{
			s.Send(Protocol.SV_SKILL_TREE_DATA_NOTIFY, SkillTreeDataBody(s.World));
			if (s.Character != null)
			{
				s.Send(Protocol.SV_CHARACTER_TUTORIAL_STATUS_LIST_NOTIFY, TutorialListBody(s.Character));
			}
		}

		// SV_SKILL_TREE_DATA_NOTIFY: int timestamp, int8 classNum x { int8 classId, int16 groupNum x { int baseSkillId,
		//   int parentBaseSkillId, int16 layer, int16 index, int8 succession, int8 passiveType, int8 maxLevel, maxLevel x
		//   { int skillId, String8 name, int8 elementalCharge, int8 targetType, int8 subTargetType, int buffLine,
		//   String16 exposition, int shortcutGroupId, int16 requestLevel, int8 effectType, int16 needMp, int16 needHp,
		//   int iconNo, int8 skillType, int castingTime, int afterDownTime, int16 targetRange, int16 effectRange,
		//   int8 attackAtCast, int8 succession, int8 passiveType, int8 level, int16 needPoint, int8 needSkillRank,
		//   int16 n x int needSkillId, int16 n x { int questId, String8 title } } }, int16 n x int prioritySkillId }
		public static FrameWriter SkillTreeDataBody(World world)
		{
			FrameWriter w = new FrameWriter();
			w.I32((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()).I8(world.SkillTrees.Count);
			foreach (SkillTreeClass t in world.SkillTrees)
			{
				w.I8(t.ClassId).I16(t.Groups.Count);
				foreach (SkillTreeGroup g in t.Groups)
				{
					w.I32(g.BaseSkillId).I32(g.ParentBaseSkillId).I16(g.Layer).I16(g.Index).Bool(g.Succession).I8(g.PassiveType).I8(g.Skills.Count);
					for (int i = 0; i < g.Skills.Count; i++)
					{
						TreeSkill k = g.Skills[i];
						w.I32(k.SkillId).Str8(k.Name).I8(0).I8(k.TargetType).I8(0).I32(0).Str16(k.Exposition).I32(0).I16(0).I8(0);
						w.I16(k.NeedMp).I16(0).I32(k.IconNo).I8(k.SkillType).I32(0).I32(0).I16(0).I16(0).I8(0);
						w.Bool(g.Succession).I8(g.PassiveType).I8(i + 1).I16(k.NeedPoint).I8(k.NeedSkillRank);
						w.I16(k.NeedSkills.Count);
						foreach (int id in k.NeedSkills)
						{
							w.I32(id);
						}
						w.I16(0);
					}
				}
				w.I16(t.Priority.Count);
				foreach (int id in t.Priority)
				{
					w.I32(id);
				}
			}
			return w;
		}

		// SV_CHARACTER_TUTORIAL_STATUS_LIST_NOTIFY: int8 n x { int8 type, int8 state }
		public static FrameWriter TutorialListBody(Character c)
		{
			FrameWriter w = new FrameWriter().I8(c.Tutorials.Count);
			foreach (KeyValuePair<string, int> t in c.Tutorials)
			{
				w.I8(int.Parse(t.Key)).I8(t.Value);
			}
			return w;
		}

		// CL_SKILL_TREE_COMMAND_REQUEST: int reqNo, int command (1: bulk unlock), int classId, int n x { int skillId,
		//   int level } -> each skill in turn is unlocked if it is the next level of its group and the class's left
		//   points pay for it; the first that can't be stops the rest.
		//   -> SV_SKILL_TREE_COMMAND_RESULT: int reqNo, int result (OK_OPENED, else the first refusal), int last
		//   unlocked skill id (0: none); then SV_SKILL_TREE_INFO_NOTIFY, and after an unlock the left skill points
		//   (StatHandlers.SendStatus). The first unlock finishes the tree's tutorial.
		private static void skillTreeCommand(Session s, FrameReader r)
		{
			int reqNo = r.I32();
			r.I32();
			int classId = r.I32();
			int n = r.I32();
			Character c = s.Character;
			ClassSkillTree state = c == null ? null : c.SkillTree.Find(t => t.ClassId == classId);
			SkillTreeClass tree = s.World.SkillTrees.Find(t => t.ClassId == classId);
			int result = (state == null || tree == null) ? ERROR_INVALID_CLASS_ID : !state.SkillTreeMode ? ERROR_UNUSED_SKILL_TREE : OK_OPENED;
			int last = 0;
			for (int i = 0; i < n; i++)
			{
				int skillId = r.I32();
				int level = r.I32();
				if (result != OK_OPENED)
				{
					continue;
				}
				SkillTreeGroup group = tree.Groups.Find(g => g.Skills.Exists(k => k.SkillId == skillId));
				TreeSkill skill = group == null ? null : group.Skills.Find(k => k.SkillId == skillId);
				SkillState have = group == null ? null : state.Skills.Find(k => k.BaseSkillId == group.BaseSkillId);
				int now = have == null ? 0 : have.Level;
				result = skill == null ? ERROR_INVALID_SKILL_ID
					: (level != now + 1 || group.Skills.IndexOf(skill) != now) ? ERROR_INVALID_LEVEL
					: skill.NeedPoint > state.LeftPoint ? ERROR_NOT_ENOUGH_POINT : OK_OPENED;
				if (result != OK_OPENED)
				{
					continue;
				}
				if (have == null)
				{
					have = new SkillState { BaseSkillId = group.BaseSkillId };
					state.Skills.Add(have);
				}
				have.Level = level;
				have.SkillId = skillId;
				state.LeftPoint -= skill.NeedPoint;
				c.SkillPointLeft -= skill.NeedPoint;
				last = skillId;
			}
			s.Send(Protocol.SV_SKILL_TREE_COMMAND_RESULT, new FrameWriter().I32(reqNo).I32(result).I32(last));
			if (c != null)
			{
				s.Send(Protocol.SV_SKILL_TREE_INFO_NOTIFY, StatusHandlers.SkillTreeInfoBody(c));
				if (last != 0)
				{
					StatHandlers.SendStatus(s);
					FinishTutorial(s, TUTORIAL_SKILL_TREE);
				}
			}
		}

		// marks my character's tutorial finished and tells the client, if it wasn't
		public static void FinishTutorial(Session s, string type)
		{
			Character c = s.Character;
			int state;
			if (c.Tutorials.TryGetValue(type, out state) && state == TUTORIAL_FINISHED)
			{
				return;
			}
			c.Tutorials[type] = TUTORIAL_FINISHED;
			s.Send(Protocol.SV_CHARACTER_TUTORIAL_STATUS_LIST_NOTIFY, TutorialListBody(c));
		}
	}
}

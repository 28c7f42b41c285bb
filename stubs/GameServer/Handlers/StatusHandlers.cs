// Stands in for the game server: my character's skill tree state (as SkillTreeStatus reads it), achievements (as
// CAchievementWindow and AchievementWindowControl read them) and profile comment.
using System;
using System.Collections.Generic;

namespace ServerStandIn
{
	public static class StatusHandlers
	{
		// AchievementWindowControl's COMMAND_RESULT_*
		private const int RESULT_OK = 0;
		private const int RESULT_STATUS_ERROR = -2;

		// CAchievementWindow.AchievementStatus
		private const int ACHIEVE = 2;
		private const int FINISH = 3;

		// SyncItemManager.ItemListType
		private const int ITEMBOX = 1;

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_SKILL_TREE_INFO_REQUEST, skillTreeInfo);
			server.SetHandler(Protocol.CL_ACHIEVEMENT_REWARD_REQUEST, achievementReward);
			server.SetHandler(Protocol.CL_ACHIEVEMENT_ACCEPT_REWARD_REQUEST, achievementAcceptReward);
			server.SetHandler(Protocol.CV_UPDATE_PLAYER_COMMENT_REQUEST, playerComment);
		}

		// CL_SKILL_TREE_INFO_REQUEST: int reqNo -> SV_SKILL_TREE_INFO_NOTIFY (SkillTreeInfoBody)
		private static void skillTreeInfo(Session s, FrameReader r)
		{
			r.I32();
			Character c = s.Character;
			if (c != null)
			{
				s.Send(Protocol.SV_SKILL_TREE_INFO_NOTIFY, SkillTreeInfoBody(c));
			}
		}

		// SV_SKILL_TREE_INFO_NOTIFY: int characterId, int timestamp, int8 classNum, classNum x { int8 classId,
		//   int totalPoint, int leftPoint, int16 0, int8 skillRank, int8 skillTreeMode, int16 0, int 0, String16 "",
		//   int16 n x { int baseSkillId, int8 level, int skillId, int successionClassBit }, int16 n x int questId,
		//   int8 maxSuccessionSkillNum, int8 n x int successionSkillId }
		public static FrameWriter SkillTreeInfoBody(Character c)
		{
			FrameWriter w = new FrameWriter();
			w.I32(c.CharacterId).I32((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()).I8(c.SkillTree.Count);
			foreach (ClassSkillTree t in c.SkillTree)
			{
				w.I8(t.ClassId).I32(t.TotalPoint).I32(t.LeftPoint).I16(0).I8(t.SkillRank).Bool(t.SkillTreeMode);
				w.I16(0).I32(0).Str16("");
				w.I16(t.Skills.Count);
				foreach (SkillState k in t.Skills)
				{
					w.I32(k.BaseSkillId).I8(k.Level).I32(k.SkillId).I32(k.SuccessionClassBit);
				}
				w.I16(t.Quests.Count);
				foreach (int q in t.Quests)
				{
					w.I32(q);
				}
				w.I8(t.MaxSuccessionSkillNum).I8(t.SuccessionSkills.Count);
				foreach (int id in t.SuccessionSkills)
				{
					w.I32(id);
				}
			}
			return w;
		}

		// CL_ACHIEVEMENT_REWARD_REQUEST: int achievementId
		// -> SV_ACHIEVEMENT_REWARD_RESULT: int result (0; -2 not achieved or already taken), int achievementId;
		//    when 0 the achievement's reward is taken: its items go to the item box (SV_SYNC_ITEMDATA_OPERATION_NOTIFY) and
		//    its points to the account's (SV_ACCOUNT_POINT_NOTIFY, as a gacha play) before the result, and
		//    SV_ACHIEVEMENT_LIST_NOTIFY (AchievementListBody) follows
		private static void achievementReward(Session s, FrameReader r)
		{
			int id = r.I32();
			Character c = s.Character;
			Achievement a = c == null ? null : c.Achievements.Find(x => x.AchievementId == id);
			int result = (a != null && a.Status == ACHIEVE) ? RESULT_OK : RESULT_STATUS_ERROR;
			if (result == RESULT_OK)
			{
				a.Status = FINISH;
				List<Item> got = new List<Item>();
				foreach (RewardItem it in a.RewardItems)
				{
					if (it.Item != null)
					{
						ItemHandlers.GiveToItemBox(s.World, c, it.Item, it.Num, got);
					}
				}
				ItemHandlers.SendChanges(s, ITEMBOX, 0, got, new List<long>());
				if (a.RewardPoint > 0)
				{
					s.World.Account.Point += a.RewardPoint;
					s.Send(Protocol.SV_ACCOUNT_POINT_NOTIFY, new FrameWriter().I32(s.World.Account.Point));
				}
				s.Server.Trace("#" + s.No + " achievement " + id + " reward: " + got.Count + " item(s), " + a.RewardPoint + " points");
			}
			s.Send(Protocol.SV_ACHIEVEMENT_REWARD_RESULT, new FrameWriter().I32(result).I32(id));
			if (result == RESULT_OK)
			{
				s.Send(Protocol.SV_ACHIEVEMENT_LIST_NOTIFY, AchievementListBody(c));
			}
		}

		// CL_ACHIEVEMENT_ACCEPT_REWARD_REQUEST (no body): the client closed the window after taking rewards; the
		// rewards are already taken, nothing to answer
		private static void achievementAcceptReward(Session s, FrameReader r)
		{
		}

		// SV_ACHIEVEMENT_LIST_NOTIFY: int16 n x { int achievementId, String title, int category, String description,
		//   String hint, int16 n x { String itemName, int16 num }, int16 rewardPoint, int8 status, int16 progressMax,
		//   int16 progressNum }
		public static FrameWriter AchievementListBody(Character c)
		{
			FrameWriter w = new FrameWriter().I16(c.Achievements.Count);
			foreach (Achievement a in c.Achievements)
			{
				w.I32(a.AchievementId).Str(a.Title).I32(a.Category).Str(a.Description).Str(a.Hint);
				w.I16(a.RewardItems.Count);
				foreach (RewardItem it in a.RewardItems)
				{
					w.Str(it.Name).I16(it.Num);
				}
				w.I16(a.RewardPoint).I8(a.Status).I16(a.ProgressMax).I16(a.ProgressNum);
			}
			return w;
		}

		// CV_UPDATE_PLAYER_COMMENT_REQUEST: String comment -> SV_UPDATE_PLAYER_COMMENT_RESULT: int result (0 = FailedReason.NONE)
		private static void playerComment(Session s, FrameReader r)
		{
			string comment = r.Str();
			Character c = s.Character;
			if (c != null)
			{
				c.PlayerComment = comment;
			}
			s.Send(Protocol.SV_UPDATE_PLAYER_COMMENT_RESULT, new FrameWriter().I32(c != null ? 0 : 1));
		}
	}
}

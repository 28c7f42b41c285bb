// Stands in for the game server: the job lists that the client's CJobChangeWindow reads.
using System.Collections.Generic;

namespace ServerStandIn
{
	public static class JobHandlers
	{
		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_JOB_CHANGE_LIST_REQUEST, jobChangeList);
			server.SetHandler(Protocol.CL_JOB_SKILL_LIST_REQUEST, jobSkillList);
		}

		// CL_JOB_CHANGE_LIST_REQUEST (no body) -> SV_JOB_CHANGE_LIST_RESULT: int num, num x int jobId
		//   (my character's "jobs")
		private static void jobChangeList(Session s, FrameReader r)
		{
			Character c = s.Character;
			List<int> jobs = c != null ? c.Jobs : new List<int>();
			FrameWriter w = new FrameWriter().I32(jobs.Count);
			foreach (int id in jobs)
			{
				w.I32(id);
			}
			s.Send(Protocol.SV_JOB_CHANGE_LIST_RESULT, w);
		}

		// CL_JOB_SKILL_LIST_REQUEST: int classId -> SV_JOB_SKILL_LIST_RESULT: int classId, int num,
		//   num x { int skillId, String name, String exposition, int iconId }  (the world's jobSkills[classId])
		private static void jobSkillList(Session s, FrameReader r)
		{
			int classId = r.I32();
			List<JobSkill> skills;
			if (!s.World.JobSkills.TryGetValue(classId.ToString(), out skills))
			{
				skills = new List<JobSkill>();
			}
			FrameWriter w = new FrameWriter().I32(classId).I32(skills.Count);
			foreach (JobSkill k in skills)
			{
				w.I32(k.Id).Str(k.Name).Str(k.Exposition).I32(k.IconId);
			}
			s.Send(Protocol.SV_JOB_SKILL_LIST_RESULT, w);
		}
	}
}

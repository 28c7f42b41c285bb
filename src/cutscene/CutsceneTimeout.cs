/*
 * A wall-clock deadline built on JavaSystem.currentTimeMillisStatic: Start records now and now
 * plus the given milliseconds. Check turns true once the clock passes the end, and also when the
 * timeout was never started or was Reset, since a zero start counts as expired.
 */
using UnityEngine;
using wrap;

namespace cutscene
{
	internal class CutsceneTimeout
	{
		private long m_starttime;

		private long m_endtime;

		private long m_millisecond;

		public CutsceneTimeout()
		{
			this.m_starttime = 0L;
			this.m_endtime = 0L;
			this.m_millisecond = 0L;
		}

		public void Start(long millisecond)
		{
			this.m_starttime = JavaSystem.currentTimeMillisStatic();
			this.m_endtime = this.m_starttime + millisecond;
			this.m_millisecond = millisecond;
		}

		public bool IsActive()
		{
			return this.m_starttime > 0L;
		}

		public bool Check()
		{
			return this.m_starttime <= 0L || JavaSystem.currentTimeMillisStatic() > this.m_endtime;
		}

		public void Reset()
		{
			this.m_starttime = 0L;
			this.m_endtime = 0L;
			this.m_millisecond = 0L;
		}
	}
}

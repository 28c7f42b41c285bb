/*
 * Holds a cycle length in milliseconds, a minimum frame count and a loop flag. start records
 * Unity's Time.time, and the start time stays -1 until start is called.
 */
using UnityEngine;

namespace drawLib
{
	/// <summary>
	/// 演出用のカウンター。setParamで1周の時間(ミリ秒)と最低フレーム数を決め、startから時間で進む。
	/// </summary>
	public class animeCounter
	{
		private int		m_timeMs = 0;		// 1周の時間(ミリ秒)
		private int		m_minFrame = 1;		// 1周の最低フレーム数
		private bool	m_loop = false;
		private float	m_startTime = -1f;

		public void setParam(int timeMs, int minFrame)
		{
			m_timeMs = timeMs;
			m_minFrame = minFrame;
		}

		public void setLoopFlag(bool loop)
		{
			m_loop = loop;
		}

		/// <summary>今から数え始める</summary>
		public void start()
		{
			m_startTime = Time.time;
		}
	}
}

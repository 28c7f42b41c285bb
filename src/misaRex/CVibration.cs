/*
 * Records whether vibration is enabled and the start time and length of the latest request.
 * Disabling zeroes the length, and requests made while disabled change nothing.
 */
namespace misaRex
{
	/// <summary>
	/// 端末の振動。有効・無効と、振動を始めた時刻・長さを持つ (振動装置はないので状態だけ)。
	/// </summary>
	public class CVibration
	{
		private bool m_enable = true;
		private long m_startTime;
		private int m_length;

		public void setEnable(bool enable)
		{
			m_enable = enable;
			if (!enable)
			{
				m_length = 0;
			}
		}

		// msec ミリ秒振動させる (無効のときは何もしない)
		public void startVibration(int msec)
		{
			if (!m_enable)
			{
				return;
			}
			m_startTime = wrap.JavaSystem.currentTimeMillisStatic();
			m_length = msec;
		}
	}
}

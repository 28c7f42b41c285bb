/*
 * Tracks a loading bar whose shown progress trails the real progress. setRealProgress clamps the
 * target to 0 to 100, and each procceed call after start moves the shown value toward that target
 * by elapsed time. isComplete reads only the shown value.
 */
namespace misaRex
{
	/// <summary>
	/// 読み込みの進み具合のバー (GameDataSet.m_progBar)。描画役の代役: 位置・大きさ・色・表示の有無は持つだけで描かない。
	/// 表示の進み (0～100) は procceed ごとに、実際の進み (setRealProgress) へ setProgressRate の速さで近づく。
	/// </summary>
	public class CProgressBar
	{
		private const float PROGRESS_MAX = 100f;
		private const float PROGRESS_PER_SEC = 100f;	// 速さ 1 で 1秒に進む量

		private float	m_progress = 0f;			// 表示している進み
		private int		m_realProgress = 0;			// 実際の進み
		private float	m_progressRate = 1f;		// 進む速さの倍率
		private bool	m_started = false;
		private bool	m_show = false;
		private int		m_x, m_y, m_width, m_height;
		private int		m_labelR = 255, m_labelG = 255, m_labelB = 255;

		/// <summary>最初の状態に戻す</summary>
		public void cleanup()
		{
			m_progress = 0f;
			m_realProgress = 0;
			m_progressRate = 1f;
			m_started = false;
			m_show = false;
		}

		public void start()							{ m_started = true; }
		public void showProgressBar(bool show)		{ m_show = show; }
		public void setProgressRate(float rate)		{ m_progressRate = rate; }

		public void setRealProgress(int progress)
		{
			// Clamps to 0..100, so for example 120 is stored as 100 and -5 as 0. This cap keeps
			// the shown progress from ever passing 100.
			m_realProgress = progress < 0 ? 0 : (progress > (int)PROGRESS_MAX ? (int)PROGRESS_MAX : progress);
		}

		public void SetXY(int x, int y)				{ m_x = x; m_y = y; }
		public void setSize(int width, int height)	{ m_width = width; m_height = height; }

		public void setLabelColor(int r, int g, int b)
		{
			m_labelR = r;
			m_labelG = g;
			m_labelB = b;
		}

		/// <summary>ms ミリ秒分進める (実際の進みを越えない)</summary>
		public void procceed(int ms)
		{
			if (!m_started)
			{
				return;
			}
			// Example: at rate 1 with ms 16, this adds 100 * 1 * 16 / 1000 = 1.6. At rate 2 the
			// same frame adds 3.2.
			m_progress += PROGRESS_PER_SEC * m_progressRate * ms / 1000f;
			// The shown value is capped at the real value. isComplete therefore turns true only
			// after setRealProgress has reached 100 and enough procceed time has passed.
			if (m_progress > m_realProgress)
			{
				m_progress = m_realProgress;
			}
		}

		/// <summary>表示が最後まで進んだか</summary>
		public bool isComplete()
		{
			return m_progress >= PROGRESS_MAX;
		}
	}
}

/*
 * 横フリックの検出。押してから離すまでの横の移動量を測り、離したときに moveGet で返す。
 * 描くものは無い。
 */
namespace drawLib
{
	public class ScrollSlider
	{
		private bool	m_touching = false;
		private float	m_startX;
		private float	m_move = 0f;	// 離したときの移動量(右が正)

		/// <summary>毎フレーム呼ぶ。enableがfalseなら測らない</summary>
		public void playRL(bool enable)
		{
			float x, y;
			bool down = TouchRect.getTouch(out x, out y);
			// Disabling drops a drag in progress without recording its distance. Re-enabling while
			// still pressed starts a new measurement at the current position.
			if (!enable)
			{
				m_touching = false;
				return;
			}
			if (down && !m_touching)
			{
				m_touching = true;
				m_startX = x;
			}
			else if (!down && m_touching)
			{
				m_touching = false;
				// The distance is kept until moveReset, so a caller that never resets reads the
				// same value every frame. For example, pressing at x 300 and releasing at 180
				// gives -120.
				m_move = x - m_startX;
			}
		}

		/// <summary>離したときの横の移動量。まだなら0</summary>
		public float moveGet()
		{
			return m_move;
		}

		/// <summary>移動量を消す</summary>
		public void moveReset()
		{
			m_move = 0f;
		}

		/// <summary>後始末(Delete.delete_ScrollSliderから)</summary>
		public void delete()
		{
			m_touching = false;
			m_move = 0f;
		}
	}
}

/*
 * Animations attached to layout nodes. A node passes itself to attach, then proceed is called with
 * elapsed seconds, and the node drops the animation once proceed returns false. The alpha
 * animation swings back and forth between two values under a loop counter. The hit check never
 * finishes: it maps the pointer into virtual-screen coordinates to track a press on a rect node
 * and tints a sprite node.
 */
using UnityEngine;

namespace miveVan
{
	/// <summary>
	/// レイアウトの節に付けるアニメーション。GuiManager が毎フレーム proceed を呼ぶ。
	/// </summary>
	public abstract class LayoutAnimation
	{
		protected LayoutObject m_target;

		internal void attach(LayoutObject target) { m_target = target; }

		// dt 秒進める。終わったら false
		internal abstract bool proceed(float dt);
	}

	/// <summary>アルファを from から to へ time 秒で変える。ループは往復 (-1 で無限)。</summary>
	public class LayoutAnimation_Alpha : LayoutAnimation
	{
		private readonly float m_time, m_from, m_to;
		private float m_elapsed;
		/// <summary>
		/// Passes still to run after the current one. Each finished period uses one, 0 ends at the
		/// next period boundary, and a negative value never ends. With the default 0 the animation
		/// runs a single from→to pass.
		/// </summary>
		private int m_loop;
		private bool m_reverse;

		public LayoutAnimation_Alpha(float time, float from, float to)
		{
			m_time = time;
			m_from = from;
			m_to = to;
		}

		// 繰り返し回数。-1 なら止まらない
		public void setLoop(int loop) { m_loop = loop; }

		internal override bool proceed(float dt)
		{
			m_elapsed += dt;
			// Each pass uses up one full period and flips direction. With time 1 and loop 1, an
			// elapsed 2.5 runs one pass (loop becomes 0, elapsed 1.5, reversed). The next pass
			// then finds loop 0 and ends on m_from.
			while (m_elapsed >= m_time)
			{
				if (m_loop == 0)
				{
					// The last pass snaps to the end of the direction just played: m_from after a
					// reversed pass, m_to otherwise.
					m_target.alpha = m_reverse ? m_from : m_to;
					return false;
				}
				if (m_loop > 0) m_loop--;
				m_elapsed = m_time > 0f ? m_elapsed - m_time : 0f;
				m_reverse = !m_reverse;
			}
			// A zero time gives t = 1, the end value of the current direction.
			float t = m_time > 0f ? m_elapsed / m_time : 1f;
			m_target.alpha = m_reverse ? Mathf.Lerp(m_to, m_from, t) : Mathf.Lerp(m_from, m_to, t);
			return true;
		}
	}

	/// <summary>位置のアニメーションの種類 (ReleaseAnimation で外す種類として名前だけ使う。作られることは無い)。</summary>
	public abstract class LayoutAnimation_Position : LayoutAnimation
	{
	}

	/// <summary>
	/// 押し判定。マウスの左ボタンが節の矩形の上で押されている間は押下色、離すと選択 (selected) になる。
	/// </summary>
	public class LayoutAnimation_HitCheck : LayoutAnimation
	{
		private int m_normalColor = drawLib.Graphics.getColorOfRGB(255, 255, 255);
		private int m_pushedColor = drawLib.Graphics.getColorOfRGB(255, 255, 255);
		private int m_releasedColor = drawLib.Graphics.getColorOfRGB(255, 255, 255);
		private bool m_pushed;
		public bool selected;

		// colorNo: 色を変える色番号 (スプライトの色は1つなので0)
		public LayoutAnimation_HitCheck(int colorNo) { }

		public void setPushedColor(int normal, int pushed, int released)
		{
			m_normalColor = normal;
			m_pushedColor = pushed;
			m_releasedColor = released;
		}

		public void reset()
		{
			selected = false;
			m_pushed = false;
			setColor(m_normalColor);
		}

		private void setColor(int argb)
		{
			SpriteObject sprite = m_target as SpriteObject;
			// The packed int is read as 0xRRGGBB in its low 24 bits, and the top byte is ignored.
			if (sprite != null) sprite.setColorRGB((argb >> 16) & 0xff, (argb >> 8) & 0xff, argb & 0xff);
		}

		internal override bool proceed(float dt)
		{
			RectObject rect = m_target as RectObject;
			// Non-rect targets and hidden nodes are skipped, but the animation stays alive.
			if (rect == null || rect.hidden != 0) return true;
			Vector3 mouse = Input.mousePosition;
			// Unity reports the mouse in pixels from the bottom-left. Dividing by the scales gives
			// virtual units, and subtracting from the virtual height turns Y downward to match the
			// layout.
			Vector2 pos = new Vector2(mouse.x / LayoutObject.AdjustScaleX, LayoutObject.VirtualScrHeight - mouse.y / LayoutObject.AdjustScaleY);
			bool inside = rect.getRect().Contains(pos);
			// Holding the button inside keeps the pushed tint. The release is seen on the first
			// frame where the button is up or the pointer is outside. Dragging out while held
			// therefore cancels, because selected is set only when the pointer is still inside.
			// selected stays true until reset.
			if (Input.GetMouseButton(0) && inside)
			{
				m_pushed = true;
				setColor(m_pushedColor);
			}
			else if (m_pushed)
			{
				m_pushed = false;
				if (inside) selected = true;
				setColor(m_releasedColor);
			}
			return true;
		}
	}
}

/*
 * メニューのサブウィンドウ(380×520)の土台。画面中央に置き、開く演出・左右スライド演出の進行を持つ。
 * 演出中はisActiveがfalseになり、呼び出し側は操作を止める。
 * 描画はタイトル画像をGuiManagerへ渡すだけで、自分では何も描かない。
 */
using miveVan;

namespace drawLib
{
	public class CBaseMenuWindow
	{
		public const int WINDOW_WIDTH	= 380;
		public const int WINDOW_HEIGHT	= 520;

		private const int OPEN_FRAME	= 6;	// 開く演出のフレーム数
		private const int SLIDE_FRAME	= 5;	// スライドの片道のフレーム数

		private enum State
		{
			NONE,		// 開いていない
			OPEN,		// 開く演出中
			ACTIVE,		// 操作できる
			SLIDE_OUT,	// スライドで出ていく
			SLIDE_IN,	// スライドで入ってくる
		}

		/// <summary>
		/// Fixed at construction; when false, setOpen and setSlide jump straight to ACTIVE and
		/// proceed has nothing to animate.
		/// </summary>
		private bool			m_animation;
		private LayoutObject	m_base;
		private bool			m_hasTitle = false;
		private GuiImageIndex.IMAGE_NO m_title;
		private State			m_state = State.NONE;
		private int				m_count = 0;
		/// <summary>
		/// Only the value 2 gives slideSign +1; 1 or any other value gives -1.
		/// </summary>
		private int				m_slide = 0;		// 1:右へ送る 2:左へ送る
		/// <summary>
		/// Kept apart from m_slide so the content swap is reported once through popSlideTurn, while
		/// m_slide keeps driving the animation.
		/// </summary>
		private int				m_slideTurn = 0;	// 中身を入れ替えるスライド方向(一度だけ返す)
		private float			m_offsetX = 0f;		// スライドのずれ

		/// <summary>animationがfalseなら演出なしで即座に切り替える</summary>
		public CBaseMenuWindow(bool animation)
		{
			m_animation = animation;
		}

		/// <summary>土台を作って(作り直して)中央に置く</summary>
		public void init()
		{
			// The base is created once and reused; calling init on an existing base only resets
			// state, position, alpha and scale.
			if (m_base == null)
			{
				m_base = new LayoutObject();
				m_base.priority = 3700;
				GuiManager.instance().addObj(m_base);
			}
			m_hasTitle = false;
			m_state = State.NONE;
			m_count = 0;
			m_slide = 0;
			m_slideTurn = 0;
			m_offsetX = 0f;
			m_base.alpha = 1f;
			m_base.setScale(1f, 1f);
			// Runs after m_offsetX is cleared, so the window is centred with no slide offset.
			setWindowPosition();
		}

		public void setTitle(GuiImageIndex.IMAGE_NO title)
		{
			m_title = title;
			m_hasTitle = true;
		}

		public void setOpen()
		{
			m_count = 0;
			if (m_animation)
			{
				m_state = State.OPEN;
				// Applied at count 0, so the window starts fully transparent and flattened to zero
				// height before the first proceed.
				applyOpen();
			}
			else
			{
				m_state = State.ACTIVE;
			}
		}

		/// <summary>閉じて土台を子ごと解放する</summary>
		public void setClose()
		{
			if (m_base != null)
			{
				// With m_base null, draw and setWindowPosition return early, and a later init
				// builds a new base.
				m_base.releaseWithChild();
				m_base = null;
			}
			m_state = State.NONE;
		}

		public LayoutObject getBaseObject()
		{
			return m_base;
		}

		/// <summary>演出中でなく操作できる</summary>
		public bool isActive()
		{
			return m_state == State.ACTIVE;
		}

		/// <summary>左右へスライドする(1:右へ送る 2:左へ送る)</summary>
		public void setSlide(int slide)
		{
			m_slide = slide;
			m_slideTurn = slide;
			m_count = 0;
			// Without animation the slide is instant, but popSlideTurn still reports the
			// direction, so the content is still swapped.
			m_state = m_animation ? State.SLIDE_OUT : State.ACTIVE;
		}

		/// <summary>setSlideで頼まれたスライド方向を一度だけ返す(中身の入れ替え用)。無ければ0</summary>
		public int popSlideTurn()
		{
			int turn = m_slideTurn;
			m_slideTurn = 0;
			return turn;
		}

		/// <summary>演出を1フレーム進める</summary>
		public void proceed()
		{
			switch (m_state)
			{
			case State.OPEN:
				m_count++;
				applyOpen();
				if (m_count >= OPEN_FRAME)
				{
					m_state = State.ACTIVE;
				}
				break;
			case State.SLIDE_OUT:
				m_count++;
				// Example with m_slide 2 (sign +1): frames 1 to 4 shift the window by 76, 152, 228
				// and 304 pixels, and on frame 5 it jumps to -380 on the opposite side.
				m_offsetX = slideSign() * WINDOW_WIDTH * m_count / SLIDE_FRAME;
				if (m_count >= SLIDE_FRAME)
				{
					// 反対側から入ってくる
					m_state = State.SLIDE_IN;
					m_count = 0;
					m_offsetX = -slideSign() * WINDOW_WIDTH;
				}
				setWindowPosition();
				break;
			case State.SLIDE_IN:
				m_count++;
				// Continuing the example, frames 1 to 4 give -304, -228, -152 and -76, and frame 5
				// lands on 0 and returns to ACTIVE.
				m_offsetX = -slideSign() * WINDOW_WIDTH * (SLIDE_FRAME - m_count) / SLIDE_FRAME;
				if (m_count >= SLIDE_FRAME)
				{
					m_offsetX = 0f;
					m_state = State.ACTIVE;
				}
				setWindowPosition();
				break;
			}
		}

		/// <summary>開く演出中にタッチされたら演出を飛ばす</summary>
		public void keyEventProceed()
		{
			float x, y;
			if (m_state == State.OPEN && TouchRect.getTouch(out x, out y))
			{
				// Setting the count to OPEN_FRAME makes applyOpen give full alpha and full height
				// at once.
				m_count = OPEN_FRAME;
				applyOpen();
				m_state = State.ACTIVE;
			}
		}

		/// <summary>タイトルを上端中央に描く(GuiManagerへ渡すだけ)</summary>
		public void draw()
		{
			if (m_base == null || !m_hasTitle)
			{
				return;
			}
			// Centres the title within WINDOW_WIDTH at y 0; for example, a 200-pixel title lands
			// at x 90.
			GuiManager.drawImage(m_title, (WINDOW_WIDTH - GuiImage.getW(m_title)) / 2, 0, 0);
		}

		/// <summary>画面の中央(スライド中はずらした位置)に置く</summary>
		public void setWindowPosition()
		{
			if (m_base == null)
			{
				return;
			}
			// Centred in the virtual screen and shifted horizontally by m_offsetX only during
			// slides; the vertical position never changes.
			m_base.setPosition((LayoutObject.VirtualScrWidth - WINDOW_WIDTH) / 2 + m_offsetX,
							   (LayoutObject.VirtualScrHeight - WINDOW_HEIGHT) / 2);
		}

		private float slideSign()
		{
			return (m_slide == 2) ? 1f : -1f;
		}

		// 開く演出: 縦に伸ばしながら不透明にする
		private void applyOpen()
		{
			// Example: after 3 of 6 frames the rate is 0.5, giving half opacity and half height.
			float rate = (float)m_count / OPEN_FRAME;
			m_base.alpha = rate;
			m_base.setScale(1f, rate);
		}
	}
}

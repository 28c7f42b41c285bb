/*
 * タッチ判定つきの矩形ボタン。描画は描画系の代役(GuiManager)に画像・文字を渡すだけで、
 * 自分では何も描かない。タッチは毎フレーム Input のマウス(タッチ)を仮想画面の座標にして見る。
 */
using UnityEngine;
using miveVan;

namespace drawLib
{
	public class TouchRect
	{
		// hitCheck の結果
		public const int HIT_NONE		= 0;	// 触れていない
		public const int HIT_PUSH		= 1;	// 今押した
		public const int HIT_HOLD		= 2;	// 押し続けている(矩形内)
		public const int HIT_OUT		= 3;	// 押したまま矩形の外へ出た
		/// <summary>
		/// update computes each result once per frame, so HIT_PUSH and HIT_RELEASE are each
		/// reported for exactly one frame per press.
		/// </summary>
		public const int HIT_RELEASE	= 4;	// 矩形内で離した(決定)

		/// <summary>
		/// Position and size are relative to the parent's origin; contains adds the offsets of the
		/// whole parent chain.
		/// </summary>
		public int m_posx;
		public int m_posy;
		public int m_width;
		public int m_height;

		private LayoutObject	m_parent;
		private bool			m_enable = true;
		private bool			m_pushing = false;	// 矩形内で押し始めた
		private bool			m_ignore = false;	// hitReset後、離すまで無視
		private int				m_result = HIT_NONE;
		private int				m_frame = -1;

		/// <summary>nameは識別用の名前(判定には使わない)</summary>
		public TouchRect(string name, LayoutObject parent)
		{
			m_parent = parent;
		}

		/// <summary>親からの位置と大きさ</summary>
		public void setPos(int x, int y, int w, int h)
		{
			m_posx = x;
			m_posy = y;
			m_width = w;
			m_height = h;
		}

		/// <summary>falseの間はタッチを受け付けない</summary>
		public void setEnable(bool enable)
		{
			m_enable = enable;
			if (!enable)
			{
				m_pushing = false;
				// m_frame is left unchanged, so any query later in this same frame also returns
				// HIT_NONE.
				m_result = HIT_NONE;
			}
		}

		/// <summary>後始末(Delete.delete_TouchRectから)。以後は反応しない</summary>
		public void delete()
		{
			m_parent = null;
			setEnable(false);
		}

		/// <summary>このフレームのタッチ状態(HIT_*)</summary>
		public int hitCheck()
		{
			update();
			return m_result;
		}

		/// <summary>矩形内で押されている</summary>
		public bool isPushing()
		{
			update();
			return m_result == HIT_PUSH || m_result == HIT_HOLD;
		}

		/// <summary>今のタッチを無かったことにする(離すまで反応しない)</summary>
		public void hitReset()
		{
			m_pushing = false;
			m_result = HIT_NONE;
			// If the finger or button is still down, m_ignore suppresses everything until it is
			// released. The release frame itself reports HIT_NONE and clears the flag.
			m_ignore = getTouch(out float x, out float y);
		}

		//------------------------------------------------ 描画(GuiManagerへ渡すだけ)
		public SpriteObject imageDraw(GuiImageIndex.IMAGE_NO image, int x, int y, int pri)
		{
			return GuiManager.drawImage(image, m_posx + x, m_posy + y, pri);
		}

		/// <summary>矩形の大きさに拡大して描く</summary>
		public SpriteObject drawScaledImage(GuiImageIndex.IMAGE_NO image, int x, int y, int pri)
		{
			SpriteObject obj = imageDraw(image, x, y, pri);
			int iw = GuiImage.getW(image), ih = GuiImage.getH(image);
			// The scale maps the image onto the rect: a 50×20 image in a 100×40 rect gets 2.0 on
			// both axes. A zero image size keeps scale 1 instead of dividing by zero.
			obj.setScale((iw > 0) ? (float)m_width / iw : 1f, (ih > 0) ? (float)m_height / ih : 1f);
			return obj;
		}

		/// <summary>押している間と無効の間は暗くして描く</summary>
		public SpriteObject imageDrawButton(GuiImageIndex.IMAGE_NO image, int x, int y, int pri)
		{
			SpriteObject obj = imageDraw(image, x, y, pri);
			float c = (!m_enable || isPushing()) ? 0.5f : 1.0f;
			obj.setColor(c, c, c);
			return obj;
		}

		/// <summary>押している間はdownを、それ以外はbaseを、w×hに拡大して描く</summary>
		public SpriteObject drawScaledImageBut(GuiImageIndex.IMAGE_NO down, GuiImageIndex.IMAGE_NO baseImage, int x, int y, int w, int h, int pri)
		{
			GuiImageIndex.IMAGE_NO image = isPushing() ? down : baseImage;
			SpriteObject obj = imageDraw(image, x, y, pri);
			int iw = GuiImage.getW(image), ih = GuiImage.getH(image);
			obj.setScale((iw > 0) ? (float)w / iw : 1f, (ih > 0) ? (float)h / ih : 1f);
			return obj;
		}

		public Text msgDraw(wrap.String msg, int color, int x, int y, int pri)
		{
			GuiManager.setColor(color);
			return GuiManager.drawString(msg, m_posx + x, m_posy + y, pri);
		}

		//------------------------------------------------ 判定
		private void update()
		{
			// Without this guard, calling both hitCheck and isPushing in one frame would evaluate
			// twice. The second pass would turn PUSH into HOLD and RELEASE into NONE.
			if (m_frame == Time.frameCount)
			{
				return;
			}
			m_frame = Time.frameCount;

			float x, y;
			bool down = getTouch(out x, out y);
			if (!down)
			{
				// A release counts as a decision only when all of these hold: the press began
				// inside, it was not reset, the rect is enabled, and the final position is inside.
				// Every release clears both the tracking flag and the ignore flag.
				m_result = (m_pushing && !m_ignore && m_enable && contains(x, y)) ? HIT_RELEASE : HIT_NONE;
				m_pushing = false;
				m_ignore = false;
				return;
			}
			if (m_ignore || !m_enable)
			{
				m_result = HIT_NONE;
				return;
			}
			bool inside = contains(x, y);
			if (!m_pushing)
			{
				// 押し始めが矩形内のときだけ追いかける
				if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
				{
					m_pushing = inside;
				}
				m_result = m_pushing ? HIT_PUSH : HIT_NONE;
				return;
			}
			// Once tracking, leaving the rect gives HIT_OUT and coming back gives HIT_HOLD. The
			// press can still end in HIT_RELEASE if it is released back inside.
			m_result = inside ? HIT_HOLD : HIT_OUT;
		}

		private bool contains(float x, float y)
		{
			float ox, oy;
			worldOrigin(m_parent, out ox, out oy);
			float left = ox + m_posx, top = oy + m_posy;
			// The bounds are half-open: with left 10 and width 100, x 10 hits and x 110 does not.
			return x >= left && x < left + m_width && y >= top && y < top + m_height;
		}

		/// <summary>親をたどった画面上の原点</summary>
		internal static void worldOrigin(LayoutObject obj, out float x, out float y)
		{
			x = 0f;
			y = 0f;
			// Sums the x and y of obj and each of its ancestors; a null start gives the origin
			// (0,0).
			for (LayoutObject o = obj; o != null; o = o.parent)
			{
				x += o.x;
				y += o.y;
			}
		}

		/// <summary>タッチ(マウス)の位置を仮想画面の座標で返す。押されていればtrue</summary>
		internal static bool getTouch(out float x, out float y)
		{
			Vector2 p;
			bool down;
			// An active touch takes precedence over the mouse. Ended and Canceled touches count as
			// not pressed, so the release frame still reports where the finger lifted.
			if (Input.touchCount > 0)
			{
				Touch t = Input.GetTouch(0);
				p = t.position;
				down = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
			}
			else
			{
				p = Input.mousePosition;
				down = Input.GetMouseButton(0);
			}
			x = p.x / LayoutObject.AdjustScaleX;
			// Input's origin is at the bottom left, so y is flipped against VirtualScrHeight after
			// scaling. For example, a raw y of 0 becomes VirtualScrHeight.
			y = LayoutObject.VirtualScrHeight - p.y / LayoutObject.AdjustScaleY;
			return down;
		}
	}
}

/*
 * 縦に並んだボタンのリスト。上下ドラッグと上下矢印でスクロールし、タップしたボタンの番号を返す。
 * 左右の矢印(前後の項目へ送る)の判定も持つ。
 * 描画は項目ごとの画像・文字をGuiManagerへ渡すだけで、自分では何も描かない。
 * 座標はすべてsetupTypeで渡した土台(LayoutObject)からの相対。
 */
using miveVan;

namespace drawLib
{
	/// <summary>
	/// Call areaSet, clickSet and spaceSet before setupType, because setupType builds the arrow
	/// rectangles from them. Within a frame, playUD and touchCheck share one touch snapshot taken
	/// by track. The draw helpers place item i relative to the scroll counter.
	/// </summary>
	public class ListSlide
	{
		/// <summary>縦スクロールの状態。counterが先頭の番号、disp_endが表示の終わり(含まない)</summary>
		public class ListSliderUD
		{
			public int counter;
			public int disp_end;
		}

		public ListSliderUD m_listSliderUD = new ListSliderUD();

		/// <summary>
		/// X and Y are each compared with the press start. Past this limit the press counts as a
		/// drag until release, which gives no tap and no push image.
		/// </summary>
		private const int TAP_MOVE_LIMIT = 10;		// これ以上動いたらタップではなくドラッグ

		private LayoutObject m_base;
		private int m_areaX, m_areaY, m_areaW, m_areaH;		// リストの領域
		private int m_buttonW, m_buttonH;					// ボタンの大きさ
		private int m_clickX, m_clickY;						// 先頭ボタンの位置(領域内)
		private int m_space;								// ボタンの間隔
		private int m_num;									// 項目数
		private int m_dispNum;								// 一度に表示する数
		private int[][] m_subRect = { new int[4], new int[4] };		// ボタン内の副矩形(x,y,w,h)
		private int[][] m_posAdd = { new int[2], new int[2] };		// 上下矢印の位置補正(x,y)

		private TouchRect m_arrowUp, m_arrowDown, m_arrowL, m_arrowR;

		// タッチの追跡
		private bool	m_touching = false;
		private float	m_startX, m_startY;
		private int		m_startCounter;
		private bool	m_moved = false;
		private bool	m_pressInArea = false;	// 領域内で押し始めた
		private bool	m_released = false;		// このフレームで離した
		private float	m_endX, m_endY;			// 離した位置
		/// <summary>
		/// -1 makes the first track call always read input.
		/// </summary>
		private int		m_frame = -1;

		//------------------------------------------------ 設定
		public void areaSet(int x, int y, int w, int h, int buttonW, int buttonH)
		{
			m_areaX = x;
			m_areaY = y;
			m_areaW = w;
			m_areaH = h;
			m_buttonW = buttonW;
			m_buttonH = buttonH;
		}

		public void clickSet(int x, int y)
		{
			m_clickX = x;
			m_clickY = y;
		}

		public void spaceSet(int space)
		{
			m_space = space;
		}

		/// <summary>土台・項目数・表示数を設定し、先頭へ戻す。並びの種類typeは縦(0)だけ</summary>
		public void setupType(LayoutObject baseObj, int num, int dispNum, int type)
		{
			m_base = baseObj;
			m_num = num;
			m_dispNum = dispNum;
			// Resetting to the top and recomputing disp_end keeps the visible range inside the new
			// item count.
			m_listSliderUD.counter = 0;
			updateDispEnd();
			makeArrows();
		}

		/// <summary>ボタン内の副矩形 no の位置と大きさ</summary>
		public void subRectSet(int no, int x, int y, int w, int h)
		{
			m_subRect[no][0] = x;
			m_subRect[no][1] = y;
			m_subRect[no][2] = w;
			m_subRect[no][3] = h;
		}

		/// <summary>上(0)・下(1)矢印の位置補正</summary>
		public void buttonSetPosAdd(int no, int x, int y)
		{
			m_posAdd[no][0] = x;
			m_posAdd[no][1] = y;
			makeArrows();
		}

		/// <summary>表示数と、見せたい項目の番号</summary>
		public void dispSet(int dispNum, int index)
		{
			m_dispNum = dispNum;
			// setCounter clamps the index. With 10 items and 4 shown, index 8 gives counter 6.
			setCounter(index);
		}

		public int objectNum()
		{
			return m_num;
		}

		/// <summary>後始末(Delete.delete_ListSlideから)</summary>
		public void delete()
		{
			m_arrowUp = Delete.delete_TouchRect(m_arrowUp);
			m_arrowDown = Delete.delete_TouchRect(m_arrowDown);
			m_arrowL = Delete.delete_TouchRect(m_arrowL);
			m_arrowR = Delete.delete_TouchRect(m_arrowR);
			m_base = null;
			m_num = 0;
			// With m_num at zero, disp_end becomes 0, so indexAt finds nothing and no down arrow
			// is drawn.
			updateDispEnd();
		}

		//------------------------------------------------ 操作
		/// <summary>タップされた項目の番号。無ければ-1</summary>
		public int touchCheck()
		{
			track();
			// A tap is judged at the release position, and only if the press never passed the tap
			// limit.
			return (m_released && !m_moved) ? indexAt(m_endX, m_endY) : -1;
		}

		/// <summary>上下のドラッグと上下矢印でスクロールする</summary>
		public void playUD()
		{
			track();
			// An arrow release ends the step, so that frame applies no drag scrolling.
			if (m_arrowUp != null && m_arrowUp.hitCheck() == TouchRect.HIT_RELEASE)
			{
				setCounter(m_listSliderUD.counter - 1);
				return;
			}
			if (m_arrowDown != null && m_arrowDown.hitCheck() == TouchRect.HIT_RELEASE)
			{
				setCounter(m_listSliderUD.counter + 1);
				return;
			}
			// This is the row pitch. For example, buttonH 40 plus space 8 gives 48. A 100-unit
			// drag then moves 2 rows from the counter saved at press time, so frames of one drag
			// do not add up. A 47-unit drag moves none, because the cast truncates.
			int step = m_buttonH + m_space;
			if (m_touching && m_pressInArea && step > 0)
			{
				// 上へドラッグすると先へ進む
				setCounter(m_startCounter + (int)((m_startY - m_endY) / step));
			}
		}

		public bool touchArrowR()
		{
			return m_arrowR != null && m_arrowR.hitCheck() == TouchRect.HIT_RELEASE;
		}

		public bool touchArrowL()
		{
			return m_arrowL != null && m_arrowL.hitCheck() == TouchRect.HIT_RELEASE;
		}

		//------------------------------------------------ 描画(GuiManagerへ渡すだけ)
		/// <summary>先があるときだけ上下の矢印を出す</summary>
		public void drawArrowUD(int x, int y, int pri)
		{
			// Up shows only when rows are hidden above. Down shows only when disp_end stops short
			// of the item count.
			if (m_listSliderUD.counter > 0 && m_arrowUp != null)
			{
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.EQUIP_ARROW_UP, m_arrowUp.m_posx + x, m_arrowUp.m_posy + y, pri);
			}
			if (m_listSliderUD.disp_end < m_num && m_arrowDown != null)
			{
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.EQUIP_ARROW_DOWN, m_arrowDown.m_posx + x, m_arrowDown.m_posy + y, pri);
			}
		}

		/// <summary>ボタンの下地。押している項目はpushImage</summary>
		public SpriteObject buttonImage(int i, GuiImageIndex.IMAGE_NO image, GuiImageIndex.IMAGE_NO pushImage, int x, int y, int pri)
		{
			return imageDraw(i, isPushing(i) ? pushImage : image, x, y, pri);
		}

		/// <summary>ボタンの下地をw×hに拡大して描く</summary>
		public SpriteObject buttonImage(int i, GuiImageIndex.IMAGE_NO image, GuiImageIndex.IMAGE_NO pushImage, int x, int y, int w, int h, int pri)
		{
			GuiImageIndex.IMAGE_NO img = isPushing(i) ? pushImage : image;
			SpriteObject obj = imageDraw(i, img, x, y, pri);
			int iw = GuiImage.getW(img), ih = GuiImage.getH(img);
			// Maps the chosen image onto w×h: a 100-wide image with w 150 scales 1.5. A zero image
			// size keeps scale 1.
			obj.setScale((iw > 0) ? (float)w / iw : 1f, (ih > 0) ? (float)h / ih : 1f);
			return obj;
		}

		public SpriteObject imageDraw(int i, GuiImageIndex.IMAGE_NO image, int x, int y, int pri)
		{
			return GuiManager.drawImage(image, buttonX(i) + x, buttonY(i) + y, pri);
		}

		/// <summary>副矩形0からの位置に描く</summary>
		public SpriteObject subImageDraw(int i, GuiImageIndex.IMAGE_NO image, int x, int y, int pri)
		{
			return subImageDraw(0, i, image, x, y, pri);
		}

		/// <summary>副矩形noからの位置に描く</summary>
		public SpriteObject subImageDraw(int no, int i, GuiImageIndex.IMAGE_NO image, int x, int y, int pri)
		{
			return imageDraw(i, image, m_subRect[no][0] + x, m_subRect[no][1] + y, pri);
		}

		public Text buttonMsg(int i, wrap.String msg, int color, int x, int y, int pri)
		{
			GuiManager.setColor(color);
			return GuiManager.drawString(msg, buttonX(i) + x, buttonY(i) + y, pri);
		}

		/// <summary>anc:揃え位置 scale:文字の拡大率</summary>
		public Text buttonMsg(int i, wrap.String msg, int color, int x, int y, int anc, int pri, float scale)
		{
			GuiManager.setColor(color);
			Text text = GuiManager.drawString(msg, buttonX(i) + x, buttonY(i) + y, pri, anc);
			text.setScale(scale, scale);
			return text;
		}

		public void getButtonRect(int i, ref int x, ref int y, ref int w, ref int h)
		{
			x = buttonX(i);
			y = buttonY(i);
			w = m_buttonW;
			h = m_buttonH;
		}

		public int getButtonMsgBBoxWidth(int i, wrap.String msg)
		{
			return (msg == null) ? 0 : GuiManager.defaultFont.getBBoxWidth(msg.ToString());
		}

		//------------------------------------------------ 内部
		// このフレームのタッチを追う(1フレーム1回)
		private void track()
		{
			// touchCheck and playUD both call track. This guard gives them the same snapshot, and
			// it keeps m_released true for the whole frame in which the touch ended.
			if (m_frame == UnityEngine.Time.frameCount)
			{
				return;
			}
			m_frame = UnityEngine.Time.frameCount;
			m_released = false;
			float x, y;
			bool down = TouchRect.getTouch(out x, out y);
			m_endX = x;
			m_endY = y;
			if (down)
			{
				if (!m_touching)
				{
					m_touching = true;
					m_moved = false;
					m_startX = x;
					m_startY = y;
					m_startCounter = m_listSliderUD.counter;
					float ox, oy;
					TouchRect.worldOrigin(m_base, out ox, out oy);
					// The bounds are half-open and shifted by the base's world origin. Only
					// presses that start inside the area drive drag scrolling.
					m_pressInArea = x >= ox + m_areaX && x < ox + m_areaX + m_areaW && y >= oy + m_areaY && y < oy + m_areaY + m_areaH;
				}
				else if (System.Math.Abs(x - m_startX) > TAP_MOVE_LIMIT || System.Math.Abs(y - m_startY) > TAP_MOVE_LIMIT)
				{
					m_moved = true;
				}
			}
			else if (m_touching)
			{
				// m_moved is kept so that touchCheck can tell a tap from the end of a drag.
				m_touching = false;
				m_released = true;
			}
		}

		private int buttonX(int i)
		{
			// Every item shares one column; only Y depends on the index.
			return m_areaX + m_clickX;
		}

		private int buttonY(int i)
		{
			// Example: with areaY 20, clickY 10, pitch 48 and counter 3, item 5 sits at 30 + 2×48
			// = 126.
			return m_areaY + m_clickY + (i - m_listSliderUD.counter) * (m_buttonH + m_space);
		}

		private bool isPushing(int i)
		{
			if (!m_touching || m_moved)
			{
				return false;
			}
			// The press start decides the item, so the highlight stays on the item first touched.
			return indexAt(m_startX, m_startY) == i;
		}

		// 画面座標(x,y)にある表示中の項目
		private int indexAt(float x, float y)
		{
			float ox, oy;
			TouchRect.worldOrigin(m_base, out ox, out oy);
			// Only visible rows are tested, so items that are scrolled out never respond.
			for (int i = m_listSliderUD.counter; i < m_listSliderUD.disp_end; i++)
			{
				float bx = ox + buttonX(i), by = oy + buttonY(i);
				if (x >= bx && x < bx + m_buttonW && y >= by && y < by + m_buttonH)
				{
					return i;
				}
			}
			return -1;
		}

		private void setCounter(int counter)
		{
			// With 10 items and 4 shown, max is 6, so 8 clamps to 6 and -1 clamps to 0. When every
			// item fits, max is 0 and the list cannot scroll.
			int max = System.Math.Max(0, m_num - m_dispNum);
			m_listSliderUD.counter = System.Math.Max(0, System.Math.Min(counter, max));
			updateDispEnd();
		}

		private void updateDispEnd()
		{
			m_listSliderUD.disp_end = System.Math.Min(m_listSliderUD.counter + m_dispNum, m_num);
		}

		// 矢印の判定矩形(上下は並びの上端・下端、左右は領域の左端・右端)
		private void makeArrows()
		{
			// Before a base exists, buttonSetPosAdd only stores the offsets, and setupType builds
			// the arrows later.
			if (m_base == null)
			{
				return;
			}
			int uw = GuiImage.getW(GuiImageIndex.IMAGE_NO.EQUIP_ARROW_UP), uh = GuiImage.getH(GuiImageIndex.IMAGE_NO.EQUIP_ARROW_UP);
			int cx = m_areaX + m_clickX + m_buttonW / 2 - uw / 2;
			int listH = m_dispNum * (m_buttonH + m_space);
			m_arrowUp = new TouchRect("ListSlideUp", m_base);
			// The up arrow sits just above the first row. The down arrow sits right after dispNum
			// rows of pitch, and both are centred on the button column.
			m_arrowUp.setPos(cx + m_posAdd[0][0], m_areaY + m_clickY - uh + m_posAdd[0][1], uw, uh);
			m_arrowDown = new TouchRect("ListSlideDown", m_base);
			m_arrowDown.setPos(cx + m_posAdd[1][0], m_areaY + m_clickY + listH + m_posAdd[1][1], uw, uh);

			int lw = GuiImage.getW(GuiImageIndex.IMAGE_NO.MAIN_ARROW_LEFT), lh = GuiImage.getH(GuiImageIndex.IMAGE_NO.MAIN_ARROW_LEFT);
			// The left and right arrows are centred vertically and sit flush with the area's
			// edges.
			int cy = m_areaY + m_areaH / 2 - lh / 2;
			m_arrowL = new TouchRect("ListSlideL", m_base);
			m_arrowL.setPos(m_areaX, cy, lw, lh);
			m_arrowR = new TouchRect("ListSlideR", m_base);
			m_arrowR.setPos(m_areaX + m_areaW - lw, cy, lw, lh);
		}
	}
}

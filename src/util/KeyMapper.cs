/*
 * Tracks whether each button in a fixed set of numbered buttons is held, and turns press and
 * release events into edge, double-click, long-press and auto-repeat signals. onPress and
 * onRelease record transitions with caller-given timestamps into a per-button BtnStateData and
 * keep m_onKeyMap as the set of held buttons. proceed is meant to run once per update; it advances
 * the long-press and repeat timers of only those held buttons against
 * wrap.JavaSystem.currentTimeMillisStatic. The check methods then read the flags: checkKey and
 * checkLongPressKey leave them alone, while the one-shot checks clear the flag they return. Every
 * method returns false for an id outside the table.
 */
using System;
using System.Collections.Generic;

namespace util
{
	public class KeyMapper
	{
		private const long DBL_CLK_TIME = 500L;

		private Dictionary<int, KeyMapper.BtnStateData> m_btnStateDatas;

		/// <summary>
		/// Set of held button ids. Only the keys matter, since the value is always 1, and proceed
		/// walks this set so that timers run only for held buttons.
		/// </summary>
		private Dictionary<int, int> m_onKeyMap;

		/// <summary>
		/// Holds -1 after construction or clearState, so the next press cannot count as a double
		/// click.
		/// </summary>
		private int m_lastPushBtnId;

		private long m_lastPushTime;

		public KeyMapper()
		{
			// Every id that the other methods accept must be added here. The gaps in the numbering
			// (4–9, 23–29, 32–34 and 49) are ids that get rejected.
			Dictionary<int, KeyMapper.BtnStateData> dictionary = new Dictionary<int, KeyMapper.BtnStateData>();
			dictionary.Add(0, new KeyMapper.BtnStateData("KEY_DOWN"));
			dictionary.Add(1, new KeyMapper.BtnStateData("KEY_LEFT"));
			dictionary.Add(2, new KeyMapper.BtnStateData("KEY_RIGHT"));
			dictionary.Add(3, new KeyMapper.BtnStateData("KEY_UP"));
			dictionary.Add(10, new KeyMapper.BtnStateData("KEY_0"));
			dictionary.Add(11, new KeyMapper.BtnStateData("KEY_1"));
			dictionary.Add(12, new KeyMapper.BtnStateData("KEY_2"));
			dictionary.Add(13, new KeyMapper.BtnStateData("KEY_3"));
			dictionary.Add(14, new KeyMapper.BtnStateData("KEY_4"));
			dictionary.Add(15, new KeyMapper.BtnStateData("KEY_5"));
			dictionary.Add(16, new KeyMapper.BtnStateData("KEY_6"));
			dictionary.Add(17, new KeyMapper.BtnStateData("KEY_7"));
			dictionary.Add(18, new KeyMapper.BtnStateData("KEY_8"));
			dictionary.Add(19, new KeyMapper.BtnStateData("KEY_9"));
			dictionary.Add(20, new KeyMapper.BtnStateData("KEY_SELECT"));
			dictionary.Add(21, new KeyMapper.BtnStateData("KEY_CLEAR"));
			dictionary.Add(22, new KeyMapper.BtnStateData("KEY_POUND"));
			dictionary.Add(30, new KeyMapper.BtnStateData("KEY_TOUCH_1"));
			dictionary.Add(31, new KeyMapper.BtnStateData("KEY_TOUCH_2"));
			dictionary.Add(35, new KeyMapper.BtnStateData("KEY_MENU"));
			dictionary.Add(36, new KeyMapper.BtnStateData("KEY_HOME"));
			dictionary.Add(37, new KeyMapper.BtnStateData("KEY_ESCAPE"));
			dictionary.Add(38, new KeyMapper.BtnStateData("KEY_SOFT1"));
			dictionary.Add(39, new KeyMapper.BtnStateData("KEY_SOFT2"));
			dictionary.Add(40, new KeyMapper.BtnStateData("KEY_ASTERISK"));
			dictionary.Add(41, new KeyMapper.BtnStateData("KEY_F1"));
			dictionary.Add(42, new KeyMapper.BtnStateData("KEY_W"));
			dictionary.Add(43, new KeyMapper.BtnStateData("KEY_A"));
			dictionary.Add(44, new KeyMapper.BtnStateData("KEY_S"));
			dictionary.Add(45, new KeyMapper.BtnStateData("KEY_D"));
			dictionary.Add(46, new KeyMapper.BtnStateData("KEY_Q"));
			dictionary.Add(47, new KeyMapper.BtnStateData("KEY_E"));
			dictionary.Add(48, new KeyMapper.BtnStateData("KEY_R"));
			dictionary.Add(50, new KeyMapper.BtnStateData("KEY_A0"));
			dictionary.Add(51, new KeyMapper.BtnStateData("KEY_A1"));
			dictionary.Add(52, new KeyMapper.BtnStateData("KEY_A2"));
			dictionary.Add(53, new KeyMapper.BtnStateData("KEY_A3"));
			dictionary.Add(54, new KeyMapper.BtnStateData("KEY_A4"));
			dictionary.Add(55, new KeyMapper.BtnStateData("KEY_A5"));
			dictionary.Add(56, new KeyMapper.BtnStateData("KEY_A6"));
			dictionary.Add(57, new KeyMapper.BtnStateData("KEY_A7"));
			dictionary.Add(58, new KeyMapper.BtnStateData("KEY_A8"));
			dictionary.Add(59, new KeyMapper.BtnStateData("KEY_A9"));
			dictionary.Add(60, new KeyMapper.BtnStateData("KEY_F"));
			dictionary.Add(61, new KeyMapper.BtnStateData("KEY_G"));
			dictionary.Add(62, new KeyMapper.BtnStateData("KEY_H"));
			dictionary.Add(63, new KeyMapper.BtnStateData("KEY_I"));
			dictionary.Add(64, new KeyMapper.BtnStateData("KEY_J"));
			dictionary.Add(65, new KeyMapper.BtnStateData("KEY_K"));
			dictionary.Add(66, new KeyMapper.BtnStateData("KEY_L"));
			dictionary.Add(67, new KeyMapper.BtnStateData("KEY_M"));
			dictionary.Add(68, new KeyMapper.BtnStateData("KEY_N"));
			dictionary.Add(69, new KeyMapper.BtnStateData("KEY_O"));
			dictionary.Add(70, new KeyMapper.BtnStateData("KEY_P"));
			dictionary.Add(71, new KeyMapper.BtnStateData("KEY_T"));
			dictionary.Add(72, new KeyMapper.BtnStateData("KEY_U"));
			dictionary.Add(73, new KeyMapper.BtnStateData("KEY_V"));
			dictionary.Add(74, new KeyMapper.BtnStateData("KEY_X"));
			dictionary.Add(75, new KeyMapper.BtnStateData("KEY_Y"));
			dictionary.Add(76, new KeyMapper.BtnStateData("KEY_Z"));
			dictionary.Add(77, new KeyMapper.BtnStateData("KEY_B"));
			dictionary.Add(78, new KeyMapper.BtnStateData("KEY_C"));
			dictionary.Add(79, new KeyMapper.BtnStateData("KEY_SPACE"));
			dictionary.Add(80, new KeyMapper.BtnStateData("KEY_END"));
			dictionary.Add(81, new KeyMapper.BtnStateData("KEY_SHIFT"));
			dictionary.Add(82, new KeyMapper.BtnStateData("KEY_CONTROL"));
			this.m_btnStateDatas = dictionary;
			this.m_onKeyMap = new Dictionary<int, int>();
			this.m_lastPushBtnId = -1;
		}

		public void clearState()
		{
			foreach (KeyValuePair<int, KeyMapper.BtnStateData> current in this.m_btnStateDatas)
			{
				current.Value.clear();
			}
			this.m_lastPushBtnId = -1;
			this.m_onKeyMap.Clear();
		}

		/// <summary>
		/// time must be on the same millisecond clock as wrap.JavaSystem.currentTimeMillisStatic,
		/// because proceed and checkLongPressTime compare against that clock.
		/// </summary>
		public bool onPress(int id, long time)
		{
			if (!this.m_btnStateDatas.ContainsKey(id))
			{
				return false;
			}

			KeyMapper.BtnStateData btnStateData = this.m_btnStateDatas[id];
			btnStateData.update(true, time);
			// A double click is the same id pressed again within 500 ms of its previous press.
			// Example: press 12 at 1000, release, press 12 at 1400 gives 400 <= 500 and sets the
			// flag. A press of any other id in between replaces m_lastPushBtnId and breaks the
			// pair.
			if (this.m_lastPushBtnId != id)
			{
				this.m_lastPushBtnId = id;
			}
			else if (time - this.m_lastPushTime <= 500L)
			{
				btnStateData.m_dblClk = true;
			}
			this.m_lastPushTime = time;
			this.m_onKeyMap[id] = 1;
			return true;
		}

		public bool onRelease(int id, long time)
		{
			if (!this.m_btnStateDatas.ContainsKey(id))
			{
				return false;
			}

			KeyMapper.BtnStateData btnStateData = this.m_btnStateDatas[id];
			// A release clears m_dblClk inside update, so a double click must be read with
			// checkDubbleClick while the second press is still held.
			btnStateData.update(false, time);
			this.m_onKeyMap.Remove(id);
			return true;
		}

		public void proceed()
		{
			foreach (KeyValuePair<int, int> current in this.m_onKeyMap)
			{
				int key = current.Key;
				// An exception for one button is logged at level 4, and the loop moves on to the
				// next held button.
				try
				{
					KeyMapper.BtnStateData btnStateData = this.m_btnStateDatas[key];
					btnStateData.proceed();
				}
				catch (Exception e)
				{
					belmelin.Utilwl3d.log(4, "KeyMapper.proceed: e=" + e.ToString());
				}
			}
		}

		public bool checkKey(int id)
		{
			if (!this.m_btnStateDatas.ContainsKey(id))
			{
				return false;
			}

			KeyMapper.BtnStateData btnStateData = this.m_btnStateDatas[id];
			return btnStateData.m_nowState;
		}

		public bool oneCheckKey(int id)
		{
			if (!this.m_btnStateDatas.ContainsKey(id))
			{
				return false;
			}

			KeyMapper.BtnStateData btnStateData = this.m_btnStateDatas[id];
			// m_onEdge is set on the press transition and cleared here, so this returns true once
			// per press. A release also clears it if nobody has read it.
			if (!btnStateData.m_onEdge)
			{
				return false;
			}

			btnStateData.m_onEdge = false;
			return true;
		}

		public bool checkDubbleClick(int id)
		{
			if (!this.m_btnStateDatas.ContainsKey(id))
			{
				return false;
			}

			KeyMapper.BtnStateData btnStateData = this.m_btnStateDatas[id];
			if (!btnStateData.m_dblClk)
			{
				return false;
			}

			btnStateData.m_dblClk = false;
			return true;
		}

		public bool repeatCheckKey(int id)
		{
			if (!this.m_btnStateDatas.ContainsKey(id))
			{
				return false;
			}
			KeyMapper.BtnStateData btnStateData = this.m_btnStateDatas[id];
			// Returns true once right at the press, then again each time proceed finds a repeat
			// deadline passed. Each true is consumed here.
			if (!btnStateData.m_repeatPushed)
			{
				return false;
			}

			btnStateData.m_repeatPushed = false;
			return true;
		}

		public bool oneCheckLongPressKey(int id)
		{
			if (!this.m_btnStateDatas.ContainsKey(id))
			{
				return false;
			}
			KeyMapper.BtnStateData btnStateData = this.m_btnStateDatas[id];
			// proceed sets this flag once per hold after 500 ms, and it is consumed here, so a
			// long press is reported a single time.
			if (!btnStateData.m_longPushed)
			{
				return false;
			}
			btnStateData.m_longPushed = false;
			return true;
		}

		public bool checkLongPressKey(int id)
		{
			if (!this.m_btnStateDatas.ContainsKey(id))
			{
				return false;
			}

			KeyMapper.BtnStateData btnStateData = this.m_btnStateDatas[id];
			// Unlike oneCheckLongPressKey, this consumes nothing. It measures from m_startTime
			// against the current clock, so it stays true for as long as the button is held past
			// 500 ms.
			return btnStateData.checkLongPressTime();
		}

		private class BtnStateData
		{
			public const long LONG_PUSH_TIME = 500L;

			public const long REPEAT_PHASE1_TIME = 500L;

			public const long REPEAT_PHASE2_TIME = 125L;

			public string m_idName;

			public bool m_nowState;

			public bool m_onEdge;

			public bool m_longPushed;

			public bool m_repeatPushed;

			public bool m_dblClk;

			public long m_startTime;

			public long m_longTime;

			public long m_repeatTime;

			public BtnStateData(string idName)
			{
				this.m_idName = idName;
				this.clear();
			}

			public bool checkLongPressTime()
			{
				if (this.m_startTime == 0L)
				{
					return false;
				}
				long num = wrap.JavaSystem.currentTimeMillisStatic();
				return num - this.m_startTime >= 500L;
			}

			public void clear()
			{
				this.m_nowState = false;
				this.m_onEdge = false;
				this.m_longPushed = false;
				this.m_repeatPushed = false;
				this.m_dblClk = false;
				this.m_startTime = 0L;
				this.m_longTime = 0L;
				this.m_repeatTime = 0L;
			}

			public void update(bool state, long time)
			{
				// A repeated report of the same state is ignored, so it does not restart the
				// timers.
				if (state == this.m_nowState)
				{
					return;
				}
				this.m_nowState = state;
				if (state)
				{
					this.m_onEdge = true;
					this.m_longPushed = false;
					this.m_repeatPushed = true;
					this.m_startTime = time;
					// Both deadlines start 500 ms after the press: with time 1000, the long press
					// and the first repeat fall due at 1500.
					this.m_longTime = this.m_startTime + 500L;
					this.m_repeatTime = this.m_startTime + 500L;
				}
				else
				{
					// A release clears every derived flag and timer, including any unread edge,
					// double click, long press or repeat.
					this.m_onEdge = false;
					this.m_dblClk = false;
					this.m_longPushed = false;
					this.m_repeatPushed = false;
					this.m_startTime = 0L;
					this.m_longTime = 0L;
					this.m_repeatTime = 0L;
				}
			}

			public void proceed()
			{
				if (this.m_nowState)
				{
					long num = wrap.JavaSystem.currentTimeMillisStatic();
					// A zero deadline means the timer has already fired or the button is up.
					// Setting m_longTime to 0 below makes the long press fire only once per hold.
					if (this.m_longTime != 0L)
					{
						long num2 = num - this.m_longTime;
						if (num2 >= 0L)
						{
							this.m_longPushed = true;
							this.m_longTime = 0L;
						}
					}
					if (this.m_repeatTime != 0L)
					{
						long num3 = num - this.m_repeatTime;
						if (num3 >= 0L)
						{
							this.m_repeatPushed = true;
							// The next repeat is scheduled 125 ms from now, not from the missed
							// deadline. For example, a proceed at 1510 for a 1500 deadline sets
							// 1635, so late updates stretch the interval.
							this.m_repeatTime = num + 125L;
						}
					}
				}
			}
		}
	}
}

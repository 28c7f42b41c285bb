/*
 * Passes system messages to the GameDataSet message window, dropping a message whose text was
 * already shown less than one second earlier.
 */
using System.Collections.Generic;

namespace misaRex
{
	/// <summary>
	/// システムメッセージを1秒間覚えておき、その間に同じ文言が来ても重ねて出さない。
	/// 出すものはメッセージウィンドウ (GameDataSet.addSystemMessageToMessageWindow) に送る。
	/// </summary>
	public class OneSecMessageKeeper
	{
		private const long KEEP_TIME = 1000L;

		// 文言ごとの最後に出した時刻 (ms)
		private Dictionary<string, long> m_lastTime = new Dictionary<string, long>();

		public void add(wrap.String message, int r, int g, int b)
		{
			long now = wrap.JavaSystem.currentTimeMillisStatic();
			string key = message.ToString();
			long last;
			// Only a message that is shown updates its time, so drops do not extend the window.
			// For example, a message shown at 0 is dropped at 900 and shown again at 1000.
			if (m_lastTime.TryGetValue(key, out last) && now - last < KEEP_TIME)
			{
				return;
			}
			m_lastTime[key] = now;
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			gds.addSystemMessageToMessageWindow(message, r, g, b);
		}
	}
}

using System.Collections.Generic;

namespace drawLib
{
	/// <summary>
	/// チャットログ (GameDataSet の m_chatLog): 色付きの行を新しい順に LOG_MAX 行まで持つ。
	/// </summary>
	public class LogController
	{
		private const int LOG_MAX = 100;

		private List<KeyValuePair<wrap.String, int>> m_lines = new List<KeyValuePair<wrap.String, int>>();	// (行, 色)

		public void addLog(wrap.String line, int color)
		{
			m_lines.Insert(0, new KeyValuePair<wrap.String, int>(line, color));
			if (m_lines.Count > LOG_MAX)
			{
				m_lines.RemoveAt(LOG_MAX);
			}
		}
	}
}

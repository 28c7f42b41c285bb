namespace misaRex
{
	/// <summary>
	/// 系統 (バフライン) ごとのリキャストの状態。時間はミリ秒。
	/// </summary>
	public class SkillStatusSet
	{
		public int		m_buffLine;			// 系統
		public int		m_baseDownTime;		// リキャストの全体時間
		public int		m_downTime;			// 残りのリキャスト時間
		public int		m_updateTime;		// 最後に受け取ったときの残り時間

		public int getBaseDownTime()	{ return m_baseDownTime; }
		public int getDownTime()		{ return m_downTime; }
		public int getUpdateTime()		{ return m_updateTime; }
	}
}

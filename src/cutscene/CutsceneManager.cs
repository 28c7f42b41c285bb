using UnityEngine;

namespace cutscene
{
	/// <summary>
	/// カットシーン管理: 再生中のシーケンス(プレハブ)を持ち、指定の時間が過ぎたら終える。
	/// シーケンスの中身(イベント)は uSequencer 側が動かす。
	/// </summary>
	public class CutsceneManager
	{
		private GameObject		m_sequence = null;					// 再生中のシーケンス
		private CutsceneTimeout	m_timeout = new CutsceneTimeout();	// 再生の終了時刻

		public void Stop()
		{
			if (m_sequence != null)
			{
				Object.Destroy(m_sequence);
				m_sequence = null;
			}
			m_timeout.Reset();
		}

		public bool IsPlaying()
		{
			if (m_sequence == null)
			{
				return false;
			}
			if (m_timeout.Check())
			{
				Stop();
				return false;
			}
			return true;
		}
	}
}

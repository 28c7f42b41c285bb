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

		/// <summary>
		/// シーケンスのプレハブを読み込んで再生する (再生中のものは止める)
		/// </summary>
		public bool Play(string path, long playTimeMillis)
		{
			Stop();
			GameObject prefab = Resources.Load(path) as GameObject;
			if (prefab == null)
			{
				return false;
			}
			m_sequence = (GameObject)Object.Instantiate(prefab);
			m_timeout.Start(playTimeMillis);
			return true;
		}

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

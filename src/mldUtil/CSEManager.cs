/*
 * Tracks sound effects by channel. SetSound maps a channel to a sound id. PlaySE records that id
 * as the channel's last played sound, but only while enabled and only when the channel has a
 * sound. Volume and the flag are stored as given.
 */
using System.Collections.Generic;

namespace mldUtil
{
	/// <summary>
	/// 効果音の管理。チャンネル (優先度) ごとに鳴らす効果音を決め、鳴らした効果音と音量、有効・無効を持つ。
	/// 音は出さない (エンジンの代役には音声出力がない): 状態だけを保つ。
	/// </summary>
	public class CSEManager
	{
		// チャンネルごとの効果音番号
		private Dictionary<int, int> m_sound = new Dictionary<int, int>();
		// チャンネルごとの最後に鳴らした効果音番号
		private Dictionary<int, int> m_playing = new Dictionary<int, int>();

		private int		m_volume = 100;
		private bool	m_enable = true;

		public void SetVolume(int volume)
		{
			m_volume = volume;
		}

		public void SetFlag(bool enable)
		{
			m_enable = enable;
		}

		public bool GetFlag()
		{
			return m_enable;
		}

		// チャンネルに効果音を設定する
		public void SetSound(int channel, int soundId)
		{
			m_sound[channel] = soundId;
		}

		// チャンネルの効果音を鳴らす (無効のときは鳴らさない)
		public void PlaySE(int channel)
		{
			int soundId;
			if (!m_enable || !m_sound.TryGetValue(channel, out soundId))
			{
				return;
			}
			m_playing[channel] = soundId;
		}
	}
}

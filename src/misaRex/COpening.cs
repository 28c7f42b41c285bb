/*
 * Tracks which characters have already seen the opening and times one playback. loadCharacterIds
 * reads comma-separated IDs from PlayerPrefs, setOpeningPlayedCharacter adds an ID to the
 * in-memory list, and doEndProc writes the list back when playback ends. play starts the clock,
 * and proceed advances it by Time.deltaTime each frame, ending playback on a skip or after
 * OPENING_SEC. The remaining queries read the same flags and timer.
 */
using System.Collections.Generic;
using UnityEngine;
using drawLib;
using util;
using wrap;

namespace misaRex
{
	/// <summary>
	/// 新しいキャラクターの最初の入場で流すオープニング (IOpenning)。
	/// 流したキャラクターIDは PlayerPrefs に残し、同じキャラクターでは二度流さない。
	/// 再生は OPENING_SEC 秒で、最後の FADE_SEC 秒はフェードアウト。決定かソフトキー1で飛ばせる。
	/// 映像そのものは描画の代役 (何も描かない)。
	/// </summary>
	public class COpening : IOpenning
	{
		private const string SAVE_KEY = "opening_played_character_ids";
		private const float OPENING_SEC = 20.0f;
		private const float FADE_SEC = 1.0f;
		private const int KEY_SELECT = 20;
		private const int KEY_SOFT1 = 38;

		private List<int> m_playedCharacterIds = new List<int>();
		private String m_name = new String();
		private bool m_playing;
		private bool m_played;
		private bool m_skip;
		private bool m_resourceRequested;
		private float m_time;

		public void initialize()
		{
			// cleanup resets only the playback state. The saved IDs are then reloaded from
			// PlayerPrefs.
			cleanup();
			loadCharacterIds();
		}

		public void cleanup()
		{
			m_playing = false;
			m_played = false;
			m_skip = false;
			m_time = 0.0f;
		}

		public bool isOpeningPlayedCharacter(int characterId)
		{
			return m_playedCharacterIds.Contains(characterId);
		}

		public void setOpeningPlayedCharacter(int characterId)
		{
			if (!m_playedCharacterIds.Contains(characterId))
			{
				m_playedCharacterIds.Add(characterId);
			}
		}

		public bool isOpeningEnable(int characterId)
		{
			return !isOpeningPlayedCharacter(characterId);
		}

		public void loadCharacterIds()
		{
			m_playedCharacterIds.Clear();
			// Pieces that do not parse as an int are skipped rather than failing the load.
			foreach (string id in PlayerPrefs.GetString(SAVE_KEY, "").Split(','))
			{
				int n;
				if (int.TryParse(id, out n))
				{
					m_playedCharacterIds.Add(n);
				}
			}
		}

		public void saveCharacterIds()
		{
			// IDs 12 and 34 are saved as "12,34", the form loadCharacterIds splits back.
			PlayerPrefs.SetString(SAVE_KEY, string.Join(",", m_playedCharacterIds.ConvertAll(i => i.ToString()).ToArray()));
		}

		public void setName(String name)
		{
			m_name = name;
		}

		public void play()
		{
			m_playing = true;
			m_played = false;
			m_skip = false;
			m_time = 0.0f;
		}

		public void proceed()
		{
			if (!m_playing)
			{
				return;
			}
			m_time += Time.deltaTime;
			// A skip takes effect on the next proceed call, so playback ends one frame after
			// skipOpening.
			if (m_skip || m_time >= OPENING_SEC)
			{
				doEndProc();
			}
		}

		public void draw(Graphics g)
		{
		}

		public bool isPlaying()
		{
			return m_playing;
		}

		public bool isPlayed()
		{
			return m_played;
		}

		// オープニングの素材はアプリに入っているので、取得はすぐ終わる
		public void startResourceGet()
		{
			m_resourceRequested = true;
		}

		public bool isResourceDownloading()
		{
			return false;
		}

		public bool isDownloadFinish()
		{
			return m_resourceRequested;
		}

		public bool isSkip()
		{
			return m_skip;
		}

		public void doEndProc()
		{
			m_playing = false;
			m_played = true;
			// Saving here persists every ID marked so far. IDs marked later are written at the
			// next end.
			saveCharacterIds();
		}

		public bool isUserSkipEnable()
		{
			// Once a skip is set, further key presses are ignored.
			return m_playing && !m_skip;
		}

		public void skipOpening(bool stepSkip)
		{
			m_skip = true;
		}

		public void checkUserSkipOpening_Soft1OrSelect(MultiKeyInput key)
		{
			if (isUserSkipEnable() && (key.oneCheckKey(KEY_SELECT) || key.oneCheckKey(KEY_SOFT1)))
			{
				skipOpening(false);
			}
		}

		public bool isSkipOpening()
		{
			return m_skip;
		}

		public bool isFadeEnd()
		{
			return m_played;
		}

		public bool isFadeOuting()
		{
			// With 20 s and 1 s, this reports true from 19 s until playback stops.
			return m_playing && m_time >= OPENING_SEC - FADE_SEC;
		}

		public void rotateSetting()
		{
		}

		public float GetMovieSecLeft()
		{
			// Returns 0 once playback has stopped.
			return m_playing ? Mathf.Max(0.0f, OPENING_SEC - m_time) : 0.0f;
		}

		public bool isEnableMovie()
		{
			return true;
		}

		// オープニングはサーバの通知を受けない
		public void registerRecvMessage(RecvMessage rm)
		{
		}
	}
}

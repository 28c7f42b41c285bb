/*
 * Keeps music state only. loadResource stores data under a music id, and play accepts only ids
 * already loaded, recording the id with its parameter. Common sounds are stored by resource id.
 * Volume and the enable flag are stored as given, and play does not look at the flag.
 */
using System.Collections.Generic;
using miveVan;

namespace mldUtil
{
	/// <summary>
	/// BGM の管理。読み込んだ曲のデータ、演奏中の曲、音量、BGM の有効・無効を持つ。
	/// 音は出さない (エンジンの代役には音声出力がない): 状態だけを保つ。
	/// </summary>
	public class MusicManager
	{
		public const int NO_MUSIC = -1;

		// 曲番号ごとの読み込み済みデータ
		private Dictionary<int, IDownloadResource> m_music = new Dictionary<int, IDownloadResource>();
		// 共通サウンド (リソースID ごと)
		private Dictionary<string, IDownloadResource> m_commonSound = new Dictionary<string, IDownloadResource>();

		private int		m_volume = 100;
		private bool	m_enable = true;
		private int		m_playingId = NO_MUSIC;
		private int		m_playingParam;

		// 音量 (0-100)
		public void SetVolume(int volume)
		{
			m_volume = volume;
		}

		// BGM の有効・無効
		public void SetFlag(bool enable)
		{
			m_enable = enable;
		}

		// 共通サウンドのデータを登録する
		public void setCommonSound(string resourceId, IDownloadResource data)
		{
			m_commonSound[resourceId] = data;
		}

		// 曲番号にデータを読み込む
		public bool loadResource(int musicId, IDownloadResource data)
		{
			// A null resource is rejected and leaves any earlier data for that id in place.
			// Loading a non-null resource again replaces it.
			if (data == null)
			{
				return false;
			}
			m_music[musicId] = data;
			return true;
		}

		// 曲を演奏する (読み込み済みの曲だけ)。param は演奏の指定 (ループなど)
		public void play(int musicId, int param)
		{
			// An unknown id is logged, and the current track and parameter are left unchanged.
			if (!m_music.ContainsKey(musicId))
			{
				belmelin.Utilwl3d.log(3, "MusicManager.play: not loaded id=" + musicId);
				return;
			}
			m_playingId = musicId;
			m_playingParam = param;
		}
	}
}

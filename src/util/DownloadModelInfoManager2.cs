/*
 * Builds the lists of common and movie resources that a login announces, and keeps them on the
 * device. startLoad records the model info files to fetch and cancels any earlier load. proceed,
 * called each frame, hands them to ResourceManager under request ID 1. resourcesReady parses the
 * tab-separated lines of every file into the two lists and saves them in PlayerPrefs, together
 * with the login list itself. checkResourceList later compares a new login list with that saved
 * copy, and the load methods read the saved lists back so the getters can return them.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using miveVan;

namespace util
{
	/// <summary>
	/// ダウンロードするモデルの情報。ログインで知らされるモデル情報ファイル (m_loginResourceIdDataSet) を読み、
	/// そこに並ぶ共通リソースとムービーリソースの一覧を作って端末に残す (UnityEngine.PlayerPrefs)。
	/// モデル情報ファイルはテキストで、1行に「common か movie」「リソースID」「ハッシュ (16進)」をタブで区切る。
	/// startLoad で読み込みを受け付け、proceed (毎フレーム) が ResourceManager に要求する。
	/// </summary>
	public class DownloadModelInfoManager2 : IResourceManagerObserver
	{
		/// <summary>
		/// All three PlayerPrefs keys share this prefix; KEY_LOGIN stores the login list that the
		/// saved common and movie lists were built from.
		/// </summary>
		private const string KEY = "DownloadModelInfo.";
		private const string KEY_COMMON = KEY + "common";
		private const string KEY_MOVIE = KEY + "movie";
		private const string KEY_LOGIN = KEY + "login";
		private const int REQUEST_ID = 1;

		/// <summary>
		/// These stay null until a load method or a finished download fills them, so the getters
		/// can return null.
		/// </summary>
		private ResourceIdDataSet[] m_commonIdList;
		private ResourceIdDataSet[] m_movieIdList;

		// 読み込みを待っているモデル情報ファイル (要求前)
		private ResourceIdDataSet[] m_pendingLoginIdList;
		// 読み込み中のモデル情報ファイル
		private ResourceIdDataSet[] m_loadingLoginIdList;
		private int m_blockSize;

		public void loadStorageCommonResourceIdList()
		{
			m_commonIdList = loadList(KEY_COMMON);
		}

		public void loadStorageMovieResourceIdList()
		{
			m_movieIdList = loadList(KEY_MOVIE);
		}

		public static void deleteStorageCommonResourceIdList()
		{
			// Deleting the login key along with the common list makes checkResourceList fail for
			// any non-empty login list, which forces a rebuild.
			PlayerPrefs.DeleteKey(KEY_COMMON);
			PlayerPrefs.DeleteKey(KEY_LOGIN);
		}

		public static void deleteStorageMovieResourceIdList()
		{
			PlayerPrefs.DeleteKey(KEY_MOVIE);
		}

		public ResourceIdDataSet[] getCommonResouceIdDataSet()
		{
			return m_commonIdList;
		}

		public ResourceIdDataSet[] getMovieResouceIdDataSet()
		{
			return m_movieIdList;
		}

		// 端末に残した一覧が、このモデル情報ファイル (ID とハッシュ) から作ったものか
		public bool checkResourceList(ResourceIdDataSet[] loginIdList)
		{
			if (loginIdList == null)
			{
				return false;
			}
			// A missing key loads as an empty array, so an empty loginIdList matches when nothing
			// was saved. Only the ID and the hash text are compared, not the version or the URL
			// flag.
			ResourceIdDataSet[] saved = loadList(KEY_LOGIN);
			if (saved.Length != loginIdList.Length)
			{
				return false;
			}
			for (int i = 0; i < saved.Length; i++)
			{
				// Hashes are compared as lowercase hex, so two different arrays holding equal
				// bytes match.
				if (loginIdList[i] == null
					|| !saved[i].getId().equals(loginIdList[i].getId())
					|| Util.makeStringFromMD5(saved[i].getHash()) != Util.makeStringFromMD5(loginIdList[i].getHash()))
				{
					return false;
				}
			}
			return true;
		}

		// モデル情報ファイルの読み込みを受け付ける (blockSize は1回の要求の大きさ)
		public bool startLoad(int blockSize, ResourceIdDataSet[] loginIdList)
		{
			if (loginIdList == null || loginIdList.Length == 0)
			{
				return false;
			}
			// Clearing first means a new start replaces both a waiting load and a running one; the
			// new list then waits for the next proceed.
			cencelLoad();
			m_blockSize = blockSize;
			m_pendingLoginIdList = loginIdList;
			return true;
		}

		public void cencelLoad()
		{
			m_pendingLoginIdList = null;
			if (m_loadingLoginIdList != null)
			{
				ResourceManager rm = (ResourceManager)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.RESOURCE_MANAGER);
				// For a request that is still queued, ResourceManager reports the removal through
				// requestDeleted, which also clears m_loadingLoginIdList.
				rm.cancelDLFromObserver(this, REQUEST_ID);
				m_loadingLoginIdList = null;
			}
		}

		// 毎フレーム: 受け付けた読み込みを要求する
		public void proceed()
		{
			// Only one request runs at a time, and a pending list waits while another is loading.
			if (m_pendingLoginIdList == null || m_loadingLoginIdList != null)
			{
				return;
			}
			ResourceManager rm = (ResourceManager)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.RESOURCE_MANAGER);
			// The loading field is set before the request because resourcesReady can run inside
			// autoDLGetBytesFromResourceIds when every file comes from Resources, and it clears
			// the field itself.
			m_loadingLoginIdList = m_pendingLoginIdList;
			m_pendingLoginIdList = null;
			rm.setRequestBlockSize(m_blockSize);
			if (!rm.autoDLGetBytesFromResourceIds(m_loadingLoginIdList, REQUEST_ID, new wrap.String("DownloadModelInfoManager2"), 0, false, this))
			{
				// A refused request drops the list instead of putting it back as pending.
				m_loadingLoginIdList = null;
			}
		}

		// モデル情報ファイルが届いた: 一覧を作って残す
		public void resourcesReady(int id, ResourceIdDataSet[] idList, IDownloadResource[] datas)
		{
			// Entries from all files go into the same two lists, in file order and then line
			// order.
			List<ResourceIdDataSet> common = new List<ResourceIdDataSet>();
			List<ResourceIdDataSet> movie = new List<ResourceIdDataSet>();
			for (int i = 0; i < datas.Length; i++)
			{
				if (datas[i] == null || datas[i].getbyte == null)
				{
					// One missing file aborts the whole result: nothing is saved, the previous
					// lists stay, and the load ends.
					belmelin.Utilwl3d.log(3, "DownloadModelInfoManager2: no model info " + idList[i].getId());
					m_loadingLoginIdList = null;
					return;
				}
				parseInfo(Encoding.UTF8.GetString(datas[i].getbyte), common, movie);
			}
			m_commonIdList = common.ToArray();
			m_movieIdList = movie.ToArray();
			saveList(KEY_COMMON, m_commonIdList);
			saveList(KEY_MOVIE, m_movieIdList);
			// The login list is saved to record which files the lists came from, and
			// PlayerPrefs.Save then writes all three keys to disk.
			saveList(KEY_LOGIN, idList);
			PlayerPrefs.Save();
			m_loadingLoginIdList = null;
		}

		public void requestDeleted(int id, ResourceIdDataSet[] idList)
		{
			m_loadingLoginIdList = null;
		}

		private static void parseInfo(string text, List<ResourceIdDataSet> common, List<ResourceIdDataSet> movie)
		{
			foreach (string raw in text.Split('\n'))
			{
				// Example line "movie\tm01\t0aff" gives ID m01 with hash bytes 0x0A and 0xFF,
				// version 0 and no URL flag. Lines with fewer than three fields are skipped,
				// including the empty one after a final newline, and unknown first fields are
				// dropped.
				string[] f = raw.TrimEnd('\r').Split('\t');
				if (f.Length < 3)
				{
					continue;
				}
				ResourceIdDataSet ids = new ResourceIdDataSet(new wrap.String(f[1]), hashBytes(f[2]), 0, false);
				if (f[0] == "common")
				{
					common.Add(ids);
				}
				else if (f[0] == "movie")
				{
					movie.Add(ids);
				}
			}
		}

		// 一覧の保存形式: 1行に「リソースID<TAB>ハッシュ(16進)<TAB>版<TAB>URLなら1」
		private static ResourceIdDataSet[] loadList(string key)
		{
			List<ResourceIdDataSet> list = new List<ResourceIdDataSet>();
			foreach (string line in PlayerPrefs.GetString(key, string.Empty).Split('\n'))
			{
				string[] f = line.Split('\t');
				if (f.Length < 4)
				{
					continue;
				}
				int version;
				// A version that fails to parse becomes 0.
				int.TryParse(f[2], out version);
				list.Add(new ResourceIdDataSet(new wrap.String(f[0]), hashBytes(f[1]), version, f[3] == "1"));
			}
			return list.ToArray();
		}

		private static void saveList(string key, ResourceIdDataSet[] list)
		{
			StringBuilder sb = new StringBuilder();
			foreach (ResourceIdDataSet ids in list)
			{
				if (ids == null)
				{
					continue;
				}
				sb.Append(ids.getId()).Append('\t').Append(Util.makeStringFromMD5(ids.getHash())).Append('\t')
					.Append(ids.getVersion()).Append('\t').Append(ids.isUrl() ? "1" : "0").Append('\n');
			}
			PlayerPrefs.SetString(key, sb.ToString());
		}

		private static byte[] hashBytes(string hex)
		{
			// Each byte takes two hex digits and an odd trailing digit is dropped, so "abc" gives
			// the single byte 0xAB.
			byte[] hash = new byte[hex.Length / 2];
			Util.makeMD5FromString(hash, new wrap.String(hex));
			return hash;
		}
	}
}

/*
 * Wraps one resource's bytes, with a lazily decoded texture, a cached MD5 and per-owner reference
 * counts. When the total count drops to 0, the object adds itself to its manager's delete list,
 * and a new reference removes it again. dispose only flags the object and queues it in a shared
 * static list. staticProceed, run each frame, unloads queued objects once their count is 0 and
 * then drops them from the queue.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using wrap;

namespace miveVan
{
	/// <summary>
	/// バイト列1つ分のリソース (ダウンロードしたもの、またはキャッシュから読んだもの)。作った時点で読み込み完了。
	/// 画像ならテクスチャを初回参照時に作る。Unload で中身を手放す。所有者ごとの参照数が0になると管理側の削除待ちに入り、
	/// 参照されると外れる。dispose は参照がなくなってから staticProceed で片付ける。
	/// AssetBundle はエンジンの代役では開けないので assetBundle は常に null。
	/// </summary>
	public class DownloadResourceInfo : IDownloadResource
	{
		private static readonly List<DownloadResourceInfo> s_disposeList = new List<DownloadResourceInfo>();

		private byte[] m_data;
		private readonly String m_downloadID;
		private String m_deleteDownloadID;
		private DownloadState m_state;
		private string m_error;
		private Texture2D m_texture;
		private bool m_notImage;
		private byte[] m_hash;
		private readonly Dictionary<string, int> m_owners = new Dictionary<string, int>();
		private int m_refCounter;
		private float m_delElapsedTime;
		private bool m_unloadOnDispose;

		public DownloadResourceInfo(byte[] data, String resourceId)
		{
			m_data = data;
			m_downloadID = resourceId;
			m_deleteDownloadID = resourceId;
			if (data == null || data.Length == 0)
			{
				// Null or empty data is an Error straight away, with a message naming the ID. Any
				// other data counts as complete from construction.
				m_state = DownloadState.Error;
				m_error = "no data: " + (resourceId == null ? "" : resourceId.ToString());
			}
			else
			{
				m_state = DownloadState.Complete;
				loadCompleted = true;
			}
		}

		// 毎フレーム: dispose されたもののうち参照のなくなったものを片付ける
		public static void staticProceed()
		{
			// The loop runs backwards so RemoveAt does not skip the next entry. An object that is
			// still referenced stays queued and is checked again next frame.
			for (int i = s_disposeList.Count - 1; i >= 0; i--)
			{
				DownloadResourceInfo res = s_disposeList[i];
				res.proceed();
				if (res.m_refCounter == 0) s_disposeList.RemoveAt(i);
			}
		}

		public void proceed()
		{
			// Unload runs only when dispose has been called and no owner holds a reference, and it
			// uses the unloadAsset choice given to dispose.
			if (disposeFlag && m_refCounter == 0) Unload(m_unloadOnDispose, "DownloadResourceInfo.proceed");
		}

		public void dispose(bool unloadAsset, string from)
		{
			disposeFlag = true;
			m_unloadOnDispose = unloadAsset;
			// Repeated dispose calls queue the object only once, but the latest unloadAsset value
			// is the one used.
			if (!s_disposeList.Contains(this)) s_disposeList.Add(this);
		}

		// バイト列と作ったテクスチャへの参照を捨てる。unloadAllLoadedObjects ならテクスチャも破棄する
		// (false なら、テクスチャを受け取った側がそのまま使える)
		public void Unload(bool unloadAllLoadedObjects, string from)
		{
			if (unloadAllLoadedObjects && m_texture != null) Object.Destroy(m_texture);
			m_texture = null;
			m_data = null;
			m_state = DownloadState.None;
			// After this, texture returns null and getbytesize returns 0, since both depend on
			// m_data. bytehash keeps any hash it already computed.
			loadCompleted = false;
		}

		public AssetBundle assetBundle { get { return null; } }

		public Texture2D texture
		{
			get
			{
				if (m_texture == null && m_data != null && !m_notImage && !isAssetBundle)
				{
					Texture2D tex = new Texture2D(2, 2);
					// LoadImage resizes the 2×2 placeholder to the real image. On failure,
					// m_notImage stops further decode attempts for this object, and data detected
					// as an asset bundle is never decoded.
					if (tex.LoadImage(m_data))
					{
						tex.name = m_downloadID == null ? "" : m_downloadID.ToString();
						m_texture = tex;
					}
					else m_notImage = true;
				}
				return m_texture;
			}
		}

		public DownloadState state { get { return m_state; } }
		public float progress { get { return m_state == DownloadState.Complete ? 1f : 0f; } }
		public String errorMessage { get { return m_error == null ? null : new String(m_error); } }
		public string errorString { get { return m_error; } }
		public String downloadID { get { return m_downloadID; } }
		public byte[] getbyte { get { return m_data; } }
		public int getbytesize { get { return m_data == null ? 0 : m_data.Length; } }

		public bool isAssetBundle
		{
			get
			{
				if (m_data == null || m_data.Length < 7) return false;
				string sig = Encoding.ASCII.GetString(m_data, 0, 7);
				// Compares the first seven bytes, read as ASCII, with Unity asset bundle
				// signatures. Data shorter than seven bytes is not treated as a bundle.
				return sig == "UnityFS" || sig == "UnityWe" || sig == "UnityRa";
			}
		}

		public bool disposeFlag { get; set; }
		public bool loadCompleted { get; set; }
		public bool fastReleaseHintFlag { get; set; }

		public int refCounter { get { return m_refCounter; } }

		public void incRefCounter(string owner)
		{
			// A null owner is counted under the empty-string key.
			string key = owner ?? "";
			int n;
			m_owners.TryGetValue(key, out n);
			m_owners[key] = n + 1;
			m_refCounter++;
			// Any new reference takes the object off the manager's delete list.
			if (manager != null) manager.removeDeleteLink(this);
		}

		// 知らない所有者でも (ResPoolUnity と同じく) ログを出して1つ減らす
		public void decRefCounter(string owner)
		{
			string key = owner ?? "";
			int n;
			if (!m_owners.TryGetValue(key, out n)) belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_RES, "DownloadResourceInfo.decRefCounter: not found owner=" + key + " id=" + m_downloadID);
			else if (n <= 1) m_owners.Remove(key);
			else m_owners[key] = n - 1;
			// An unknown owner still lowers the total, but the total never goes below 0. Only the
			// step to 0 resets the elapsed delete time and queues the object with the manager.
			if (m_refCounter <= 0) return;
			m_refCounter--;
			if (m_refCounter == 0)
			{
				m_delElapsedTime = 0f;
				if (manager != null) manager.addDeleteLink(this);
			}
		}

		public float delElapsedTime { get { return m_delElapsedTime; } }
		public void addDelElapsedTime(float t) { m_delElapsedTime += t; }

		public String deleteDownloadID { get { return m_deleteDownloadID; } }
		public void setDeleteDownloadID(String id) { m_deleteDownloadID = id; }

		// データの MD5
		public byte[] bytehash
		{
			get
			{
				if (m_hash == null && m_data != null)
				{
					// The hash is computed once and kept, even after Unload clears the data.
					using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create()) m_hash = md5.ComputeHash(m_data);
				}
				return m_hash;
			}
		}

		public bool compareHash(byte[] hash)
		{
			byte[] mine = bytehash;
			// Null on either side, or a difference in length, gives false.
			if (mine == null || hash == null || mine.Length != hash.Length) return false;
			for (int i = 0; i < mine.Length; i++) if (mine[i] != hash[i]) return false;
			return true;
		}

		// MD5 の16進文字列 (小文字)
		public String getHashString()
		{
			return new String(util.Util.makeStringFromMD5(bytehash));
		}

		public DownloadResourceInfoManager manager { get; set; }
	}
}

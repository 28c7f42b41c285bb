/*
 * Loads a list of resources as one request and reports them together. Unless forced, each entry
 * first reuses a matching loaded resource from DownloadResourceInfoManager. Resources entries are
 * read at once, and each URL entry starts a WWW coroutine while the count of outstanding downloads
 * rises. With nothing outstanding, the observer is called before autoDLGetBytesFromResourceIds
 * returns. Otherwise the request is queued until the last coroutine finishes, or until
 * cancelDLFromObserver removes it and reports requestDeleted instead.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using miveVan;

namespace util
{
	/// <summary>
	/// ゲームのリソース (バイト列) の読み込み。リソースIDの一覧を受け取り、全部そろったら観察者の resourcesReady に渡す。
	/// Resources 下のリソースはその場で読む (書かれていないアセットは中身のない代わりのもの)。URL のリソースは
	/// UnityEngine.WWW で取りに行き、届くまで要求を待ち行列に置く (getServerRequestQueueNum)。
	/// 読んだものは DownloadResourceInfoManager が参照数つきで持つ。
	/// </summary>
	public class ResourceManager
	{
		// 一度に要求するブロックの既定の大きさ (バイト)
		private const int REQUEST_BLOCK_SIZE_DEFAULT = 65536;
		// 複数ファイルをまとめて要求するか (既定)
		private const bool REQUEST_SOME_FILE_MODE_DEFAULT = true;

		// 待っている要求 (URL のデータが届くのを待つ)
		private class Request
		{
			public int							m_requestId;
			public ResourceIdDataSet[]			m_idList;
			/// <summary>
			/// Same order and length as m_idList; a slot stays null for a null entry or a failed
			/// download.
			/// </summary>
			public IDownloadResource[]			m_datas;
			/// <summary>
			/// The number of URL downloads still running for this request; the last one to finish
			/// delivers the result.
			/// </summary>
			public int							m_waitCount;
			public IResourceManagerObserver		m_observer;
			public string						m_owner;
			/// <summary>
			/// Set on cancel so that running coroutines discard their data and stay silent.
			/// </summary>
			public bool							m_cancelled;
		}

		private List<Request> m_requests = new List<Request>();

		private int m_requestBlockSizeMax = REQUEST_BLOCK_SIZE_DEFAULT;
		private int m_requestBlockSize = REQUEST_BLOCK_SIZE_DEFAULT;
		private bool m_requestSomeFileMode = REQUEST_SOME_FILE_MODE_DEFAULT;

		public void setRequestBlockSizeMax(int size)	{ m_requestBlockSizeMax = size; }
		public int getRequestBlockSizeMax()				{ return m_requestBlockSizeMax; }
		public void setRequestBlockSize(int size)		{ m_requestBlockSize = size; }
		public int getRequestBlockSize()				{ return m_requestBlockSize; }
		public void setRequestSomeFileMode(bool mode)	{ m_requestSomeFileMode = mode; }
		public bool getRequestSomeFileModeDefault()		{ return REQUEST_SOME_FILE_MODE_DEFAULT; }

		// データを待っている要求の数
		public int getServerRequestQueueNum()
		{
			return m_requests.Count;
		}

		/// <summary>
		/// idList のリソースを読む。全部そろったら obs.resourcesReady(requestId, idList, datas) を呼ぶ
		/// (Resources 下のものだけならこの中で)。forceLoad なら読み込み済みのものを使わない。
		/// </summary>
		public bool autoDLGetBytesFromResourceIds(ResourceIdDataSet[] idList, int requestId, wrap.String name, int priority, bool forceLoad, IResourceManagerObserver obs)
		{
			if (idList == null || idList.Length == 0)
			{
				return false;
			}
			Request req = new Request();
			req.m_requestId = requestId;
			req.m_idList = idList;
			req.m_datas = new IDownloadResource[idList.Length];
			req.m_observer = obs;
			req.m_owner = (name == null) ? "ResourceManager" : name.ToString();

			DownloadResourceInfoManager drim = DownloadResourceInfoManager.getInstance();
			for (int i = 0; i < idList.Length; i++)
			{
				ResourceIdDataSet ids = idList[i];
				if (ids == null)
				{
					continue;
				}
				wrap.String hash = new wrap.String(Util.makeStringFromMD5(ids.getHash()));
				if (!forceLoad)
				{
					req.m_datas[i] = drim.findDownloadResourceInfo(ids.getId(), hash, req.m_owner);
					if (req.m_datas[i] != null)
					{
						continue;
					}
				}
				if (ids.isUrl())
				{
					req.m_waitCount++;
					// The index is copied because every closure would otherwise share the loop
					// variable i and see its final value.
					int index = i;
					GameLoop.startCoroutine(() => loadUrl(req, index, hash));
				}
				else
				{
					// A missing asset still gets an entry with empty bytes, so Resources entries
					// never leave a null slot.
					req.m_datas[i] = drim.createDownloadResourceInfo(ids.getId(), loadResourceBytes(ids.getId().ToString()) ?? new byte[0], hash, req.m_owner);
				}
			}

			if (req.m_waitCount == 0)
			{
				if (obs != null)
				{
					obs.resourcesReady(requestId, idList, req.m_datas);
				}
			}
			else
			{
				m_requests.Add(req);
			}
			return true;
		}

		// obs の待っている要求を取り消す (requestId が -1 なら全部)。取り消した要求は obs.requestDeleted で知らせる
		public void cancelDLFromObserver(IResourceManagerObserver obs, int requestId)
		{
			// Walking backwards keeps the indexes valid while removing; a requestId of -1 matches
			// every request of obs.
			for (int i = m_requests.Count - 1; i >= 0; i--)
			{
				Request req = m_requests[i];
				if (req.m_observer != obs || (requestId != -1 && req.m_requestId != requestId))
				{
					continue;
				}
				req.m_cancelled = true;
				m_requests.RemoveAt(i);
				if (obs != null)
				{
					obs.requestDeleted(req.m_requestId, req.m_idList);
				}
			}
		}

		// Resources 下のリソースの中身 (拡張子を除いたパスで読む。無ければ null)
		internal static byte[] loadResourceBytes(string path)
		{
			TextAsset asset = Resources.Load<TextAsset>(resourcePath(path));
			return (asset != null) ? asset.bytes : null;
		}

		// Resources.Load に渡すパス: 最後の名前に付いた拡張子を除く
		internal static string resourcePath(string path)
		{
			int slash = path.LastIndexOf('/');
			int dot = path.LastIndexOf('.');
			// Only a dot after the last slash counts: "chara/face.png" becomes "chara/face", while
			// "a.b/face" stays unchanged.
			return (dot > slash) ? path.Substring(0, dot) : path;
		}

		private IEnumerator loadUrl(Request req, int index, wrap.String hash)
		{
			ResourceIdDataSet ids = req.m_idList[index];
			WWW www = new WWW(ids.getId().ToString());
			yield return www;
			// A canceled request has already left m_requests and been reported, so the downloaded
			// data is discarded.
			if (req.m_cancelled)
			{
				yield break;
			}
			if (string.IsNullOrEmpty(www.error))
			{
				req.m_datas[index] = DownloadResourceInfoManager.getInstance().createDownloadResourceInfo(ids.getId(), www.bytes, hash, req.m_owner);
			}
			else
			{
				// A failed download still counts down, and the observer later receives null in
				// that slot.
				belmelin.Utilwl3d.log(3, "ResourceManager: download error " + ids.getId() + " " + www.error);
			}
			www.Dispose();
			req.m_waitCount--;
			if (req.m_waitCount > 0)
			{
				yield break;
			}
			m_requests.Remove(req);
			if (req.m_observer != null)
			{
				req.m_observer.resourcesReady(req.m_requestId, req.m_idList, req.m_datas);
			}
		}
	}
}

/*
 * Starts one asynchronous fetch per request and reports the result through the observer's
 * getContent one or more frames later. getContent hands out a positive key and records it as
 * active. The load coroutine reads from the web or from Resources, then reports only if it can
 * still remove its key. So cancelContent stops the callback but not a download already under way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace util
{
	/// <summary>取得の結果 (IGetContentManagerObserver.getContent の resultCode)</summary>
	public enum Error
	{
		NONE = 0,
		FAILED = 1,
	}

	/// <summary>
	/// コンテンツ (画像など) の取得。URI が http(s) なら UnityEngine.WWW で、それ以外は Resources 下から読み、
	/// 次のフレーム以降に観察者の getContent に結果を渡す。cancelContent した要求は知らせない。
	/// </summary>
	public class GetContentManager : IGetContentManager
	{
		// 取得したデータの種類
		public const int MIME_OTHER = 0;
		public const int MIME_IMAGE = 3;

		private int m_lastKey = 0;
		// 取得中の要求の管理キー
		private HashSet<int> m_requests = new HashSet<int>();

		public int getContent(wrap.String uri, int type, int id, int param, IGetContentManagerObserver obs)
		{
			if (uri == null || uri.length == 0 || obs == null)
			{
				// A return of 0 marks a refused request; valid keys start at 1.
				return 0;
			}
			m_lastKey++;
			// After int.MaxValue the increment wraps to a negative number, so the counter restarts
			// at 1.
			if (m_lastKey <= 0)
			{
				m_lastKey = 1;
			}
			int key = m_lastKey;
			m_requests.Add(key);
			GameLoop.startCoroutine(() => load(key, uri, type, id, param, obs));
			return key;
		}

		public void cancelContent(int key)
		{
			m_requests.Remove(key);
		}

		private IEnumerator load(int key, wrap.String uri, int type, int id, int param, IGetContentManagerObserver obs)
		{
			string path = uri.ToString();
			byte[] data = null;
			if (path.StartsWith("http://") || path.StartsWith("https://"))
			{
				WWW www = new WWW(path);
				yield return www;
				if (string.IsNullOrEmpty(www.error))
				{
					data = www.bytes;
				}
				else
				{
					belmelin.Utilwl3d.log(3, "GetContentManager: " + path + " " + www.error);
				}
				www.Dispose();
			}
			else
			{
				// Waiting one frame keeps the callback out of the caller's own getContent call.
				yield return null;
				data = ResourceManager.loadResourceBytes(path);
			}
			if (!m_requests.Remove(key))
			{
				yield break;	// 取り消し済み
			}
			if (data == null)
			{
				// A failed web fetch or a missing resource reaches the observer as FAILED with no
				// data.
				obs.getContent(key, (int)Error.FAILED, type, id, param, uri, MIME_OTHER, null);
			}
			else
			{
				// The type is judged from the leading signature bytes of the data, not from the
				// URI.
				obs.getContent(key, (int)Error.NONE, type, id, param, uri, isImage(data) ? MIME_IMAGE : MIME_OTHER, data);
			}
		}

		// PNG・JPEG・GIF の画像か
		private static bool isImage(byte[] d)
		{
			if (d.Length >= 4 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G') return true;
			if (d.Length >= 3 && d[0] == 0xFF && d[1] == 0xD8 && d[2] == 0xFF) return true;
			if (d.Length >= 3 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F') return true;
			return false;
		}
	}
}

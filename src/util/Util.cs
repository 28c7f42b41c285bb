/*
 * Shared helpers used across the game. They cover a message table read from a Resources text file,
 * hex conversion of hash bytes, lookups in two-level JSON, device and build checks, and quitting.
 * They also provide one shared HTTP connection that each new request replaces. The message table
 * is loaded lazily on first use and cached for the rest of the run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

namespace util
{
	/// <summary>
	/// ゲーム共通の便利関数: メッセージテーブル (Resources/GameMessage.txt) の参照、HTTP 通信、JSON、端末情報。
	/// </summary>
	public class Util
	{
		// 接続方式の強制変更を戻すまでの時間をデバッグ用に短くする
		public const bool DEBUG_HTTPCHANGE_TIME = false;

		// メッセージテーブル (Resources 下のテキスト。1行に「ID<TAB>本文」、# で始まる行は注釈)
		private const string GAME_MESSAGE_FILE = "GameMessage";

		/// <summary>
		/// Null until first use; after that it is never null, even if the file was missing.
		/// </summary>
		private static Dictionary<int, string> s_gameMessage;

		// 低メモリ端末とみなす搭載メモリ (MB)
		private const int LOW_MEMORY_SIZE_MB = 1024;
		private const int POOR_MEMORY_SIZE_MB = 512;

		// Util.httpRequest* が使う通信
		private static WWWConnect s_wwwConnect = new WWWConnect();

		//-----------------------------------
		// メッセージ
		//-----------------------------------
		private static Dictionary<int, string> loadGameMessage()
		{
			if (s_gameMessage != null)
			{
				return s_gameMessage;
			}
			// The dictionary is stored before the file is read, so a missing file is not retried
			// and the table stays empty.
			s_gameMessage = new Dictionary<int, string>();
			TextAsset asset = Resources.Load<TextAsset>(GAME_MESSAGE_FILE);
			if (asset == null)
			{
				belmelin.Utilwl3d.log(4, "Util: message table not found: Resources/" + GAME_MESSAGE_FILE);
				return s_gameMessage;
			}
			string[] lines = asset.text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].TrimEnd('\r');
				if (line.Length == 0 || line[0] == '#')
				{
					continue;
				}
				int tab = line.IndexOf('\t');
				int id;
				// tab <= 0 rejects lines with no tab or with an empty ID. The text is everything
				// after the first tab, so it may contain more tabs, and a repeated ID keeps its
				// last line.
				if (tab <= 0 || !int.TryParse(line.Substring(0, tab), out id))
				{
					// The logged line number is 1-based.
					belmelin.Utilwl3d.log(4, "Util: bad message line " + (i + 1) + ": " + line);
					continue;
				}
				s_gameMessage[id] = line.Substring(tab + 1);
			}
			return s_gameMessage;
		}

		// メッセージIDの文言 (ないIDは空文字列)
		public static wrap.String getGameMessage(int id)
		{
			string text;
			if (!loadGameMessage().TryGetValue(id, out text))
			{
				belmelin.Utilwl3d.log(4, "Util.getGameMessage: unknown id=" + id);
				// Returns an empty string object rather than null, so callers can use the result
				// directly.
				return new wrap.String(string.Empty);
			}
			return new wrap.String(text);
		}

		// メッセージテーブルが使えるか
		public static bool isEnableGameMessage()
		{
			return loadGameMessage().Count > 0;
		}

		// ラベル名 (メッセージID) の文言。テーブルにないラベルは defMessage
		public static wrap.String getGameMessageFromLabel(string labelName, string defMessage)
		{
			int id;
			string text;
			// The label must parse as an integer ID: "10300" looks up that message, while "title"
			// falls back to defMessage, and a null default becomes an empty string.
			if (labelName != null && int.TryParse(labelName, out id) && loadGameMessage().TryGetValue(id, out text))
			{
				return new wrap.String(text);
			}
			return new wrap.String(defMessage == null ? string.Empty : defMessage);
		}

		//-----------------------------------
		// 文字列
		//-----------------------------------
		// URL エンコード
		public static wrap.String urlStringEncode(wrap.String str)
		{
			if (str == null)
			{
				return new wrap.String(string.Empty);
			}
			// Percent-encodes the text with Uri.EscapeDataString; for example, "a b&c" becomes
			// "a%20b%26c".
			return new wrap.String(Uri.EscapeDataString(str.ToString()));
		}

		// ハッシュのバイト列を16進文字列 (小文字) にする (null なら空)
		public static string makeStringFromMD5(byte[] hash)
		{
			StringBuilder sb = new StringBuilder();
			if (hash != null)
			{
				foreach (byte b in hash)
				{
					// Two lowercase digits per byte; for example, {0x0A, 0xFF} gives "0aff".
					sb.Append(b.ToString("x2"));
				}
			}
			return sb.ToString();
		}

		// 16進文字列のハッシュ (MD5 なら32文字) をバイト列 dst に書き込む
		public static void makeMD5FromString(byte[] dst, wrap.String hexString)
		{
			string hex = hexString.ToString();
			// Stops when either dst or the whole hex pairs run out, and any remaining bytes of dst
			// keep their contents. A pair that is not hex makes Convert.ToByte throw a
			// FormatException.
			for (int i = 0; i < dst.Length && i * 2 + 1 < hex.Length; i++)
			{
				dst[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
			}
		}

		//-----------------------------------
		// JSON
		//-----------------------------------
		// json の bigKey オブジェクトの key の値 (ないときは null)
		public static wrap.String jsonGetValue2(wrap.String json, wrap.String bigKey, wrap.String key)
		{
			JsonData obj = jsonGetObject(json, bigKey);
			if (obj == null || !obj.ContainsKey(key.ToString()))
			{
				return null;
			}
			JsonData value = obj[key.ToString()];
			// Returns null when the object or the key is missing, but an empty string when the key
			// holds a null value.
			return new wrap.String(value == null ? string.Empty : value.ToString());
		}

		// json の bigKey オブジェクトに key があるか
		public static bool jsonFindKey(wrap.String json, wrap.String bigKey, wrap.String key)
		{
			JsonData obj = jsonGetObject(json, bigKey);
			return obj != null && obj.ContainsKey(key.ToString());
		}

		private static JsonData jsonGetObject(wrap.String json, wrap.String bigKey)
		{
			try
			{
				// The whole document is parsed on every call; a parse error is logged and reported
				// as a missing object.
				JsonData root = JsonMapper.ToObject(json.ToString());
				if (!root.IsObject || !root.ContainsKey(bigKey.ToString()))
				{
					return null;
				}
				JsonData obj = root[bigKey.ToString()];
				// bigKey must name a nested object; an array or a scalar there counts as missing.
				return (obj != null && obj.IsObject) ? obj : null;
			}
			catch (Exception e)
			{
				belmelin.Utilwl3d.log(4, "Util: json parse error: " + e.Message);
				return null;
			}
		}

		//-----------------------------------
		// 端末
		//-----------------------------------
		// 端末のネイティブプレイヤーで動いているか (スマートフォン)
		public static bool isNativeSmartPhonePlayer()
		{
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		}

		// 端末のサインインアプリと連携するビルドか
		public static bool isConnectSmartPhonePlatform()
		{
			return AppInfo.buildSetting != AppInfo.BUILD_TYPE.BUILD_UNITY_DEV;
		}

		public static bool isLowMemoryTerminal()
		{
			// systemMemorySize is in megabytes, and because 512 < 1024 every poor-memory device is
			// also a low-memory device.
			return SystemInfo.systemMemorySize < LOW_MEMORY_SIZE_MB;
		}

		public static bool isPoorMemoryTerminal()
		{
			return SystemInfo.systemMemorySize < POOR_MEMORY_SIZE_MB;
		}

		// アプリ終了。isForce でなければゲームモードを APP_EXIT にしてループの終わりで止める
		public static void ApplicationQuit(bool isForce)
		{
			belmelin.Utilwl3d.log(2, "Util.ApplicationQuit: force=" + isForce);
			// A normal quit only sets the game mode and leaves the actual exit to the game loop;
			// without a GameDataSet instance it quits at once.
			if (!isForce)
			{
				misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
				if (gds != null)
				{
					gds.setGameMode(misaRex.GameDataSet.GAMEMODE.APP_EXIT, "Util.ApplicationQuit");
					return;
				}
			}
			Application.Quit();
		}

		//-----------------------------------
		// HTTP (共用の1本)
		//-----------------------------------
		public static void httpRequestAccess(wrap.String url, WWWForm form)
		{
			// All Util HTTP calls share one connection, so a new request discards the previous one
			// and its result.
			s_wwwConnect.httpRequestAccess(url, form);
		}

		public static string httpRequestError()
		{
			return s_wwwConnect.httpRequestError();
		}

		public static bool httpRequestState()
		{
			return s_wwwConnect.httpRequestState();
		}

		public static string httpRequestByte()
		{
			return s_wwwConnect.httpRequestByte();
		}

		/// <summary>
		/// UnityEngine.WWW による HTTP 通信1本。要求を出し、完了・エラー・受信内容を問い合わせる。
		/// </summary>
		public class WWWConnect
		{
			private WWW m_www;

			// 要求 (フォームがあれば POST、なければ GET)
			public void httpRequestAccess(wrap.String url, WWWForm form)
			{
				// The previous WWW is disposed first, so only one transfer is held at a time.
				Dispose();
				belmelin.Utilwl3d.log(2, "WWWConnect: request " + url);
				m_www = (form == null) ? new WWW(url.ToString()) : new WWW(url.ToString(), form);
			}

			// フォームを POST する
			public void httpRequestPostAccess(wrap.String url, WWWForm form)
			{
				Dispose();
				belmelin.Utilwl3d.log(2, "WWWConnect: post " + url);
				m_www = new WWW(url.ToString(), form == null ? new WWWForm() : form);
			}

			// エラー内容 (完了前・成功時は null)
			public string httpRequestError()
			{
				if (m_www == null || !m_www.isDone)
				{
					return null;
				}
				// An empty error string is reported as null, so null means either still running or
				// success; httpRequestState tells the two apart.
				return string.IsNullOrEmpty(m_www.error) ? null : m_www.error;
			}

			// 正常に受信し終えたか
			public bool httpRequestState()
			{
				return m_www != null && m_www.isDone && string.IsNullOrEmpty(m_www.error);
			}

			// 受信した内容 (UTF-8 の文字列)
			public string httpRequestByte()
			{
				if (m_www == null || !m_www.isDone)
				{
					return string.Empty;
				}
				// Once the transfer is done the body is decoded as UTF-8 text; before that the
				// method returns an empty string.
				return Encoding.UTF8.GetString(m_www.bytes);
			}

			public void Dispose()
			{
				if (m_www != null)
				{
					m_www.Dispose();
					m_www = null;
				}
			}
		}
	}
}

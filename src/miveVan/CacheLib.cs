/*
 * Stores and reads resource bytes as one file per resource ID, in either a permanent folder or an
 * expiring folder. Writers store the caller's hash string, an expiry in ticks and the data.
 * Readers return the stored hash, and they delete the file first if the entry has expired. load
 * tries the permanent folder first and returns the first entry whose hash matches.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace miveVan
{
	/// <summary>
	/// ダウンロードしたリソースの端末キャッシュ。リソースIDごとに1ファイル (persistentDataPath/cache/res または
	/// cache/expire の下、名前はIDのMD5)。中身はキャッシュ名 (データのハッシュ文字列)、有効期限、データ。
	/// 期限付きキャッシュは期限を過ぎると読むときに消す。暗号化の指定は受けるが、この環境では平文で書く。
	/// </summary>
	public static class CacheLib
	{
		private const string RES = "res";
		private const string EXPIRE = "expire";

		private static string path(string kind, string resourceId)
		{
			string dir = Path.Combine(Application.persistentDataPath, "cache", kind);
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
			{
				// The file name is the MD5 of the UTF-8 resource ID, with a null ID hashed as an
				// empty string, so every ID gives a fixed-length name.
				return Path.Combine(dir, util.Util.makeStringFromMD5(md5.ComputeHash(Encoding.UTF8.GetBytes(resourceId ?? ""))));
			}
		}

		private static void write(string kind, byte[] data, string hash, string resourceId, long expireTicks)
		{
			if (data == null) return;
			string file = path(kind, resourceId);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// File.Create replaces any earlier file for the same ID. The layout is a
			// length-prefixed hash string, an Int64 expiry, an Int32 byte count and then the
			// bytes, and read must follow the same order.
			using (BinaryWriter w = new BinaryWriter(File.Create(file)))
			{
				w.Write(hash ?? "");
				w.Write(expireTicks);
				w.Write(data.Length);
				w.Write(data);
			}
		}

		// ハッシュを返す (なければ、期限切れなら null)。withData ならデータも読む
		private static string read(string kind, string resourceId, bool withData, out byte[] data)
		{
			data = null;
			string file = path(kind, resourceId);
			if (!File.Exists(file)) return null;
			string hash;
			long expire;
			using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
			{
				hash = r.ReadString();
				expire = r.ReadInt64();
				if (withData) data = r.ReadBytes(r.ReadInt32());
			}
			// An expiry of 0 means the entry never expires. Other values are compared with local
			// DateTime.Now ticks, and even the hash-only checks delete an expired file.
			if (expire != 0 && DateTime.Now.Ticks > expire)
			{
				File.Delete(file);
				data = null;
				return null;
			}
			return hash;
		}

		public static void caching(byte[] data, string hash, string resourceId, bool encrypt)
		{
			write(RES, data, hash, resourceId, 0);
		}

		public static void cachingExpireCache(byte[] data, string hash, string resourceId, DateTime expire, bool encrypt)
		{
			write(EXPIRE, data, hash, resourceId, expire.Ticks);
		}

		public static string getExistResourcesCacheHash(string resourceId)
		{
			byte[] data;
			return read(RES, resourceId, false, out data);
		}

		public static string getExistExpireCacheHash(string resourceId)
		{
			byte[] data;
			return read(EXPIRE, resourceId, false, out data);
		}

		// 空のハッシュはどの版とも合う
		private static bool match(string cached, string hash)
		{
			// A null stored hash, from a missing or expired entry, never matches.
			return cached != null && (string.IsNullOrEmpty(hash) || cached == hash);
		}

		public static bool isExist(string resourceId, string hash)
		{
			return match(getExistResourcesCacheHash(resourceId), hash) || match(getExistExpireCacheHash(resourceId), hash);
		}

		public static CacheResourceInfo load(string resourceId, string hash, string from)
		{
			foreach (string kind in new string[] { RES, EXPIRE })
			{
				byte[] data;
				if (match(read(kind, resourceId, true, out data), hash))
				{
					belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_RES, "CacheLib.load: " + resourceId + " from=" + from);
					return new CacheResourceInfo(data, new wrap.String(resourceId));
				}
			}
			return null;
		}
	}
}

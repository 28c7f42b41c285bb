/*
 * Static helpers shared across the game: leveled logging sent to Unity's Debug console, string
 * utilities over wrap.String, per-device storage of two migration IDs in PlayerPrefs, and a small
 * font. Logging uses LogError for any level at or above LOG_ERROR and plain Log otherwise. The
 * string helpers turn wrap.String into System.String, work on that, and wrap the result again.
 * Several of them return null for null input, while others treat null as empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace belmelin
{
	/// <summary>
	/// 共通ユーティリティ: ログ出力 (UnityEngine.Debug へ)、文字列処理、移行IDの保存、小さいフォント。
	/// </summary>
	public static class Utilwl3d
	{
		// ログレベル (大きいほど重要)
		public const int LOG_THROUGH = 1;
		public const int LOG_SYSTEM = 2;
		public const int LOG_RES = 3;
		public const int LOG_ERROR = 4;
		public const int ERROR = LOG_ERROR;

		public enum DEBUG_LEVEL { DL_DEBUG = LOG_THROUGH, DL_ERROR = LOG_ERROR }
		public enum LOG_LEVEL { ERROR = LOG_ERROR }
		public enum LOGTYPE { error = LOG_ERROR }

		// 描画座標のオフセット (全画面描画なので0)
		public const int DISPLAY_COFS_X = 0;
		public const int DISPLAY_COFS_Y = 0;

		public const int FONT_TINY_HEIGHT = 20;
		public static readonly drawLib.Font FONT_TINY = new drawLib.Font(FONT_TINY_HEIGHT);

		private const string KEY_MIGRATION_ID = "MigrationId";
		private const string KEY_SMARTPHONE_MIGRATION_ID = "SmartphoneMigrationId";

		/// <summary>スクロール表示するテキストの描画クラス。呼び出し元はインスタンスを持つだけ。</summary>
		public class DrawScrollText
		{
		}

		public static DrawScrollText createDrawScrollText() { return new DrawScrollText(); }

		//---------------------------------------------------------------- log
		public static void log(int level, object msg)
		{
			string s = "[" + level + "] " + msg;
			// The numeric level becomes the prefix, so level 2 prints "[2] msg". LOG_ERROR and
			// anything higher go to LogError.
			if (level >= LOG_ERROR) Debug.LogError(s);
			else Debug.Log(s);
		}

		// 各モジュールのログ種別 (enum) も受ける。数値をレベルとして扱う (エラーの種別はどれも LOG_ERROR)
		public static void log(Enum level, object msg)
		{
			// The enum's numeric value picks the Unity log method, but the prefix shows the member
			// name. For example, LOG_LEVEL.ERROR prints "[ERROR] ..." through LogError.
			int lv = Convert.ToInt32(level);
			string s = "[" + level + "] " + msg;
			if (lv >= LOG_ERROR) Debug.LogError(s);
			else Debug.Log(s);
		}

		public static void systemGC(string from)
		{
			// Forces a full collection, then logs the caller's tag at LOG_SYSTEM.
			GC.Collect();
			log(LOG_SYSTEM, "systemGC: " + from);
		}

		//---------------------------------------------------------------- string
		// src 中の from をすべて to に置き換えた新しい文字列
		public static wrap.String replaceString(wrap.String src, wrap.String from, wrap.String to)
		{
			if (src == null) return null;
			// string.Replace throws on an empty search string, so a copy of src is returned
			// instead.
			if (from == null || from.length == 0) return new wrap.String(src);
			// A null replacement is treated as empty, which deletes every match.
			return new wrap.String(src.ToString().Replace(from.ToString(), to == null ? "" : to.ToString()));
		}

		// 区切り文字で分割する。ignoreEmpty なら空の要素を除く
		public static wrap.String[] splitString(wrap.String src, char[] delimiters, bool ignoreEmpty)
		{
			if (src == null) return null;
			// With ignoreEmpty false, adjacent delimiters give empty elements: "a,,b" split on ','
			// gives three parts.
			string[] parts = src.ToString().Split(delimiters, ignoreEmpty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
			wrap.String[] ret = new wrap.String[parts.Length];
			for (int i = 0; i < parts.Length; i++) ret[i] = new wrap.String(parts[i]);
			return ret;
		}

		// Java の URLEncoder と同じ (UTF-8、空白は '+')
		public static wrap.String urlEncode(wrap.String s)
		{
			return new wrap.String(System.Net.WebUtility.UrlEncode(s == null ? "" : s.ToString()));
		}

		// パターン中の %d (%03d のような0埋め・桁数付きも) を index で置き換える
		public static string expandEnvString(wrap.String pattern, int index)
		{
			string p = pattern == null ? "" : pattern.ToString();
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < p.Length; i++)
			{
				// j starts just after the current char. After a '%', it skips digits to see
				// whether a 'd' closes the spec.
				int j = i + 1;
				if (p[i] == '%')
				{
					while (j < p.Length && char.IsDigit(p[j])) j++;
					if (j < p.Length && p[j] == 'd')
					{
						// width is the digits between '%' and 'd'. A leading 0 pads with zeros,
						// otherwise with spaces: "f%03d" with 7 gives "f007", and "%3d" gives "
						// 7".
						string width = p.Substring(i + 1, j - i - 1);
						string num = index.ToString();
						int w = width.Length > 0 ? int.Parse(width) : 0;
						sb.Append(num.PadLeft(w, width.StartsWith("0") ? '0' : ' '));
						// Jump to the 'd'; the loop's i++ then moves past it.
						i = j;
						continue;
					}
				}
				// A '%' not followed by optional digits and a 'd' is copied literally, like every
				// other char.
				sb.Append(p[i]);
			}
			return sb.ToString();
		}

		// 半角文字 (ASCII と半角カナ) は0.5文字、それ以外は1文字
		internal static bool isHankaku(char c) { return c < 0x80 || (c >= 0xFF61 && c <= 0xFF9F); }

		// 全角換算の文字数 (端数は切り上げ)
		public static int countZenkaku(string s)
		{
			int half = 0;
			if (s != null) foreach (char c in s) half += isHankaku(c) ? 1 : 2;
			// Counts half-width units and rounds up. For example, "ab" plus one kanji is 1+1+2 = 4
			// halves, giving 2, and "abc" is 3 halves, also giving 2.
			return (half + 1) / 2;
		}

		// 全角換算で len 文字に収まる先頭部分
		public static string cutStringZenkakuLength(string s, int len)
		{
			if (s == null) return null;
			int half = 0;
			for (int i = 0; i < s.Length; i++)
			{
				half += isHankaku(s[i]) ? 1 : 2;
				// Cuts before the char that pushes the total past len*2 halves, so a full-width
				// char that would straddle the limit is dropped. len 1 on "aあ" reaches 3 halves at
				// 'あ' and keeps "a".
				if (half > len * 2) return s.Substring(0, i);
			}
			return s;
		}

		// 入力文字数 (サロゲートペアは1文字)
		public static int countTextLengthForInputText(wrap.String text)
		{
			if (text == null) return 0;
			string s = text.ToString();
			int n = 0;
			for (int i = 0; i < s.Length; i++, n++)
			{
				// A valid high/low surrogate pair advances i twice but counts once. A lone
				// surrogate counts as one.
				if (char.IsHighSurrogate(s[i]) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1])) i++;
			}
			return n;
		}

		// 入力文字数で len 文字までに切る (サロゲートペアは分けない)
		public static wrap.String cutTextForInputText(wrap.String text, int len)
		{
			if (text == null) return null;
			string s = text.ToString();
			int i = 0;
			for (int n = 0; n < len && i < s.Length; n++)
			{
				// i advances in code units while n counts characters, so the cut never splits a
				// pair. A len of 0 or less gives an empty string.
				i += (char.IsHighSurrogate(s[i]) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1])) ? 2 : 1;
			}
			return new wrap.String(s.Substring(0, i));
		}

		//---------------------------------------------------------------- 移行ID (端末に保存)
		public static void saveMigrationId(wrap.String id) { PlayerPrefs.SetString(KEY_MIGRATION_ID, id == null ? "" : id.ToString()); }
		/// <summary>
		/// A missing key reads back as an empty string, the same as what saving null stores.
		/// </summary>
		public static wrap.String getMigrationId() { return new wrap.String(PlayerPrefs.GetString(KEY_MIGRATION_ID, "")); }
		public static void saveSmartphoneMigrationId(wrap.String id) { PlayerPrefs.SetString(KEY_SMARTPHONE_MIGRATION_ID, id == null ? "" : id.ToString()); }
		public static wrap.String getSmartphoneMigrationId() { return new wrap.String(PlayerPrefs.GetString(KEY_SMARTPHONE_MIGRATION_ID, "")); }
	}
}

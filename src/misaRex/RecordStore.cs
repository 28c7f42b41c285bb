/*
 * Keeps small records in PlayerPrefs under keys that all begin with "RecordStore.". These are a
 * character list per save ID, three popup strings and a stamp banner time. Each save method writes
 * its values and then calls PlayerPrefs.Save. Load methods return an empty string or null when
 * nothing is stored.
 */
using UnityEngine;

namespace misaRex
{
	/// <summary>
	/// 端末に残す記録 (UnityEngine.PlayerPrefs): キャラクター一覧、WebView ポップアップの表示情報、スタンプバナーの表示日時。
	/// </summary>
	public static class RecordStore
	{
		private const string KEY = "RecordStore.";
		/// <summary>
		/// The save ID is appended after the trailing dot, so each ID gets its own key. For
		/// example, saveId "A" gives "RecordStore.characterList.A".
		/// </summary>
		private const string KEY_CHARACTER_LIST = KEY + "characterList.";
		private const string KEY_POPUP_DATE = KEY + "popupDate";
		private const string KEY_POPUP_VERSION = KEY + "popupVersion";
		private const string KEY_POPUP_UPDATE_DATE = KEY + "popupUpdateDate";
		private const string KEY_STAMP_POPUP = KEY + "stampPopup";

		// キャラクター一覧を保存する。scrambleKey はこの記録では使わない (平文のまま残す)
		public static bool saveCharacterListData(string saveId, string json, string scrambleKey)
		{
			// A null ID or null JSON returns false before anything is written, so an earlier
			// stored list stays as it was.
			if (saveId == null || json == null)
			{
				return false;
			}
			PlayerPrefs.SetString(KEY_CHARACTER_LIST + saveId, json);
			PlayerPrefs.Save();
			return true;
		}

		// 保存したキャラクター一覧 (ないときは空文字列)
		public static string loadCharacterListData(string saveId)
		{
			return PlayerPrefs.GetString(KEY_CHARACTER_LIST + saveId, string.Empty);
		}

		public static void deleteCharacterListData(string saveId)
		{
			// Removes the key but does not call PlayerPrefs.Save, unlike the save methods.
			PlayerPrefs.DeleteKey(KEY_CHARACTER_LIST + saveId);
		}

		// WebView ポップアップの表示情報 [0]:表示日時 [1]:バージョン [2]:更新日 (保存していないものは null)
		public static wrap.String[] loadPopupInfo()
		{
			// Null comes back only when none of the three keys exists. If any key exists, all
			// three slots are filled from their own keys. For example, a stored version alone
			// gives [null, version, null].
			if (!PlayerPrefs.HasKey(KEY_POPUP_DATE) && !PlayerPrefs.HasKey(KEY_POPUP_VERSION) && !PlayerPrefs.HasKey(KEY_POPUP_UPDATE_DATE))
			{
				return null;
			}
			wrap.String[] info = new wrap.String[3];
			info[0] = PlayerPrefs.HasKey(KEY_POPUP_DATE) ? new wrap.String(PlayerPrefs.GetString(KEY_POPUP_DATE)) : null;
			info[1] = PlayerPrefs.HasKey(KEY_POPUP_VERSION) ? new wrap.String(PlayerPrefs.GetString(KEY_POPUP_VERSION)) : null;
			info[2] = PlayerPrefs.HasKey(KEY_POPUP_UPDATE_DATE) ? new wrap.String(PlayerPrefs.GetString(KEY_POPUP_UPDATE_DATE)) : null;
			return info;
		}

		public static void savePopupInfo(wrap.String date, wrap.String version, wrap.String updateDate)
		{
			// A null argument skips its key, so the value stored earlier stays. These methods have
			// no way to clear a single entry.
			if (date != null) PlayerPrefs.SetString(KEY_POPUP_DATE, date.ToString());
			if (version != null) PlayerPrefs.SetString(KEY_POPUP_VERSION, version.ToString());
			if (updateDate != null) PlayerPrefs.SetString(KEY_POPUP_UPDATE_DATE, updateDate.ToString());
			PlayerPrefs.Save();
		}

		// スタンプバナーを最後に出した日時 (ないときは空文字列)
		public static string loadStampPopupInfo()
		{
			return PlayerPrefs.GetString(KEY_STAMP_POPUP, string.Empty);
		}

		public static void saveStampPopupInfo(string time)
		{
			PlayerPrefs.SetString(KEY_STAMP_POPUP, time);
			PlayerPrefs.Save();
		}
	}
}

/*
 * Reads start-up settings from the bundled settings text asset with LitJson; getHost and
 * getDefaultStartTCPPort both use getSetting and turn its null result into null and 0.
 */
using LitJson;
using UnityEngine;

namespace misaRex
{
	// 起動時の設定: ゲームサーバーのホストと TCP ポートはクライアントの設定ファイル Resources/settings.json の "host" と "port"
	public static class BootOption
	{
		private const string SETTINGS_FILE = "settings";

		public static int getDefaultStartTCPPort()
		{
			JsonData port = getSetting(SETTINGS_FILE, "port");
			return (port != null) ? (int)port : 0;
		}

		// 読めなければ null
		public static string getHost()
		{
			JsonData host = getSetting(SETTINGS_FILE, "host");
			return (host != null) ? (string)host : null;
		}

		// Resources/file.json の key の値 (読めなければ null)
		public static JsonData getSetting(string file, string key)
		{
			TextAsset settings = Resources.Load<TextAsset>(file);
			try
			{
				// Reading the text of a missing asset or parsing bad JSON throws here, so both
				// cases are logged and give null.
				return JsonMapper.ToObject(settings.text)[key];
			}
			catch (System.Exception e)
			{
				belmelin.Utilwl3d.log(4, "BootOption: cannot read " + key + " of Resources/" + file + ".json: " + e.Message);
				return null;
			}
		}
	}
}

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
			JsonData port = getSetting("port");
			return (port != null) ? (int)port : 0;
		}

		// 読めなければ null
		public static string getHost()
		{
			JsonData host = getSetting("host");
			return (host != null) ? (string)host : null;
		}

		private static JsonData getSetting(string key)
		{
			TextAsset settings = Resources.Load<TextAsset>(SETTINGS_FILE);
			try
			{
				return JsonMapper.ToObject(settings.text)[key];
			}
			catch (System.Exception e)
			{
				belmelin.Utilwl3d.log(4, "BootOption: cannot read " + key + " of Resources/" + SETTINGS_FILE + ".json: " + e.Message);
				return null;
			}
		}
	}
}

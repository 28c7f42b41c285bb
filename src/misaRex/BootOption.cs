using LitJson;
using UnityEngine;

namespace misaRex
{
	// 起動時の設定: ゲームサーバーの TCP ポートはクライアントの設定ファイル Resources/settings.json の "port"
	public static class BootOption
	{
		private const string SETTINGS_FILE = "settings";

		public static int getDefaultStartTCPPort()
		{
			TextAsset settings = Resources.Load<TextAsset>(SETTINGS_FILE);
			try
			{
				return (int)JsonMapper.ToObject(settings.text)["port"];
			}
			catch (System.Exception e)
			{
				belmelin.Utilwl3d.log(4, "BootOption: cannot read Resources/" + SETTINGS_FILE + ".json: " + e.Message);
				return 0;
			}
		}
	}
}

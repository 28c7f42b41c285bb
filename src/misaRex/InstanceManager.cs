/*
 * Keeps one process-wide table of service objects indexed by INSTANCEID. Code stores an object
 * under an id with setInstance and reads it back as object with getInstance, then casts it to the
 * type it expects.
 */
namespace misaRex
{
	/// <summary>
	/// インスタンスID (InstanceManagerに登録するサービスの識別子)
	/// </summary>
	public enum INSTANCEID
	{
		GAMEDATASET,
		GAMEOPTIONDATASET,
		GRAPHICS,
		TJL,
		SENDMESSAGE,
		RECV_MESSAGE,
		AUTO_CONNECT,
		CHARACTER_LIST_MANAGER,
		RESOURCE_MANAGER,
		UI_RESOURCEMANAGER,
		DOWNLOADMODELINFO_MANAGER,
		GETCONTENT_MANAGER,
		INPUT_TEXT_MANAGER,
		MUSIC_MANAGER,
		SE_MANAGER,
		VIBRATION_CTR,
		ONESECMESSAGEKEEPER,
		ITEMGACHA_MANAGER,
		DRAWOBJECT_MANAGER,
		NPC_MANAGER,
		CUTSCENEMANAGER,
		GAMESTART_BACKGROUND_DRAW,
		GAMEMODE_CHARASEL2,
		GAMEMODE_GAMEMAIN,
		GAMEMODE_GAMEMAIN_ATTACKKEEPANDEFFECT,
		GAMEMODE_GAMEMAIN_CAMERAMOVE,
		GAMEMODE_GAMEMAIN_CHARAPOSMANAGER,
		GAMEMODE_GAMEMAIN_DRAWPOPEMOTION,
		GAMEMODE_GAMEMAIN_INPUTCONTROLLER,
		GAMEMODE_GAMEMAIN_MYCHARACTERMOVE,
		GAMEMODE_GAMEMAIN_STAGEADAPTER,
		/// <summary>
		/// MAX is not a service: it sets the table length, so every real id must come before it.
		/// </summary>
		MAX
	}

	/// <summary>
	/// サービスのインスタンス管理クラス。GameMainが起動時に登録し、各クラスはINSTANCEIDで取り出す。
	/// </summary>
	public class InstanceManager
	{
		/// <summary>
		/// Created once when the class is first used, so every caller shares this same table.
		/// </summary>
		private static InstanceManager s_instance = new InstanceManager();

		private object[] m_instances = new object[(int)INSTANCEID.MAX];

		public static InstanceManager getInstance()
		{
			return s_instance;
		}

		public object getInstance(INSTANCEID id)
		{
			// An id that was never set reads as null, and a cast of that null to a class type is
			// still null.
			return m_instances[(int)id];
		}

		public void setInstance(INSTANCEID id, object instance)
		{
			// Storing under an id that already holds an object replaces the old one.
			m_instances[(int)id] = instance;
		}
	}
}

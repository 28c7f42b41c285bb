/*
 * Shows the transition screen in two steps. initTask marks it started, and the first proceed with
 * task 0 loads the prefab, fills in the background and tips, then moves to task 1 so later frames
 * do nothing. deleteObject destroys the screen and resets the flags, so a new initTask can build
 * it again.
 */
using UnityEngine;

namespace misaRex
{
	/// <summary>
	/// 続きから始めるときのつなぎ画面 (AutoGreetingControl のプレハブ): 今いるマップの絵、マップ名、TIPS を出す。
	/// initTask で始め、proceed で表示を用意し、deleteObject で消す。
	/// </summary>
	public class CAutoGreeting
	{
		private const string PREFAB_PATH = "prefabs/ekoNGUI/AutoGreeting/AutoGreeting";
		private const string MAP_IMAGE_PATH = "map2D/map_<MAPID>";
		private const int DEFAULT_MAP_ID = 2001;		// 絵が無いときのマップ

		private bool				m_started = false;
		private int					m_task = 0;			// 0:表示を用意する 1:表示中
		private GameObject			m_object = null;
		private AutoGreetingControl	m_control = null;

		/// <summary>マップの絵の番号: 10000 以上のゾーンは下4桁のゾーンの複製</summary>
		public static int convertZoneId(int zoneId)
		{
			// For example, 12001 gives 2001, and 2001 stays 2001.
			return zoneId >= 10000 ? zoneId % 10000 : zoneId;
		}

		/// <summary>task から始める</summary>
		public void initTask(int task)
		{
			// initTask(1) skips the setup step.
			m_task = task;
			m_started = true;
		}

		public bool isStarted()
		{
			return m_started;
		}

		/// <summary>1コマ分: 表示がまだなら用意する</summary>
		public void proceed()
		{
			if (!m_started)
			{
				return;
			}
			if (m_task == 0)
			{
				loadPrefab();
				settingBG(true);
				if (m_control != null)
				{
					m_control.setTipsMessage();
				}
				// The task advances even if the prefab failed to load, so there is no retry before
				// deleteObject.
				m_task = 1;
			}
		}

		/// <summary>プレハブを出す (出ていれば何もしない)</summary>
		public void loadPrefab()
		{
			if (m_object != null)
			{
				return;
			}
			GameObject prefab = Resources.Load(PREFAB_PATH) as GameObject;
			if (prefab == null)
			{
				return;
			}
			m_object = WLUITools.OpenPrefab(null, prefab, false, false);
			m_control = (m_object != null) ? m_object.GetComponent<AutoGreetingControl>() : null;
		}

		/// <summary>背景 (今いるマップの絵とマップ名) を出すか消すか</summary>
		public void settingBG(bool enable)
		{
			if (m_control == null)
			{
				return;
			}
			m_control.enable(enable);
			if (!enable)
			{
				return;
			}
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			int mapId = convertZoneId(gds.m_zoneId);
			// For zone 2001 the path is map2D/map_2001; if neither that nor the default map image
			// loads, the texture is left unchanged.
			Texture tex = Resources.Load(MAP_IMAGE_PATH.Replace("<MAPID>", string.Empty + mapId)) as Texture;
			if (tex == null)
			{
				tex = Resources.Load(MAP_IMAGE_PATH.Replace("<MAPID>", string.Empty + DEFAULT_MAP_ID)) as Texture;
			}
			if (tex != null)
			{
				m_control.setTexture(tex);
			}
			// A null map name is shown as empty text.
			m_control.setMapName(gds.m_mapName == null ? string.Empty : gds.m_mapName.ToString());
		}

		/// <summary>画面を消して終わる</summary>
		public void deleteObject()
		{
			if (m_object != null)
			{
				Object.Destroy(m_object);
			}
			m_object = null;
			m_control = null;
			m_started = false;
			m_task = 0;
		}
	}
}

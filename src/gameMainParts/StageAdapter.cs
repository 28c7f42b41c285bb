/*
 * 今いるステージの情報と、ミニマップ・ワールドマップの状態を持つ。
 * ワールドマップのデータ(ワープ地点の一覧、ワープ費用、今いるワールドエリア)はサーバーの
 * エリアワープメニューのデータ(SV_AREA_WARP_MENU_DATA_NOTIFY、recvAreaWarpMenuData が読む)から受け取る:
 *   int32 ワープ費用, int32 今いるワールドエリア, int16 エリア数 x { int32 エリアID, string 名前 },
 *   int16 地点数 x { int32 エリアワープID, int32 ステージテーブルのキー, int32 ワールドエリア, string 名前,
 *   int32 x, y, z, int8 フラグ(1:ワープできる 2:訪れた 4:今いる場所 8:転送石) }
 * ワールドマップ(WorldMapControl)とミニマップのワープ一覧(MiniMapWarpControl)を開き、その操作を受けて、
 * 選ばれたワープ先へのワープをサーバーに要求する(CL_AREA_WARP_WITH_ROND_REQUEST)。
 * ゾーンのエリアワープ地点(SV_AREAWARPDATA_NOTIFY、recvAreaWarpData が読む: int16 地点数 x { int32 エリアワープID,
 *   string 行き先のマップ名, int32 x, y, z })に、行き先のマップ名の看板(NextMapNameBBList)を立てる。
 */
using System.Collections.Generic;
using UnityEngine;

namespace gameMainParts
{
	/// <summary>
	/// Holds the world-map data from the warp-menu packet, the mini-map display type, and the open
	/// world map and warp list. A world map that has finished closing is destroyed only inside
	/// isWorldMapOpened, which openWorldMap, openWarpList and TapCloseButtonInWorldMap all call.
	/// </summary>
	public class StageAdapter
	{
		/// <summary>
		/// ミニマップの表示状態
		/// </summary>
		public enum MiniMapType
		{
			None,		// 出さない
			MiniMap,	// 画面隅のミニマップ
			BigMap,		// ラージマップ
		}

		/// <summary>
		/// ワープ地点1つ
		/// </summary>
		public class WorldMapAreaData
		{
			public int			m_id;				// エリアワープID
			/// <summary>
			/// Used as the key for TapPlaceItemInWorldMap and as the current-place index passed to
			/// the warp list. It is not the position in the list.
			/// </summary>
			public int			m_index;			// ステージテーブルのキー
			public int			m_worldAreaId;		// 属するワールドエリア
			/// <summary>
			/// Replaced wholesale by the string read in recvAreaWarpMenuData.
			/// </summary>
			public wrap.String	m_name = new wrap.String();
			public int			m_xpos;				// ワールドマップ上の位置
			public int			m_ypos;
			public int			m_zpos;
			public bool			m_enable;			// ワープできる (解禁済み)
			public bool			m_opened;			// 訪れたことがある (名前を出す)
			public bool			m_samePlace;		// 今いる場所
			public bool			m_hasTransStone;	// 転送石がある
		}

		/// <summary>
		/// ワールドエリア1つ (ワールドマップで切り替える地方)
		/// </summary>
		public class WorldMapArea
		{
			public int		m_areaId;
			public string	m_areaName;
		}

		/// <summary>
		/// ワールドマップ上の自キャラ
		/// </summary>
		public class WorldMapPlayerInfo
		{
			public int		m_worldAreaId;		// 今いるワールドエリア
		}

		private const string PATH_WORLDMAP		= "prefabs/ekoNGUI/WorldMap/WorldMap";
		private const string PATH_WARPLIST		= "prefabs/ekoNGUI/MiniMap/MiniMapWarp";
		private const string PATH_NEXTMAPNAME	= "prefabs/ekoNGUI/NextMapNameBB/NextMapNameBBList";

		// ワープ一覧のボタンを置く範囲 (MiniMapWarpControl の場所リスト)
		private const int WARPLIST_W		= 230;
		/// <summary>
		/// Button area of the warp list. rotateSetting keeps WARPLIST_MARGIN clear on each side,
		/// leaving 190 by 400 for button positions.
		/// </summary>
		private const int WARPLIST_H		= 440;
		private const int WARPLIST_MARGIN	= 20;

		/// <summary>
		/// Stays null until the first setWorldMapData; openWarpList does nothing while
		/// m_worldMapPlayerInfo is still null.
		/// </summary>
		private List<WorldMapArea>	m_worldMapAreaList = null;
		private WorldMapPlayerInfo	m_worldMapPlayerInfo = null;
		/// <summary>
		/// Starts empty so the loops over size() work before any data arrives.
		/// </summary>
		private wrap.Vector			m_worldMapAreaDataList = new wrap.Vector();
		private int					m_warpCost = 0;

		/// <summary>
		/// ワープ一覧の各地点のボタン位置 (MiniMapWarpControl.SetParam に渡す一覧と同じ順)
		/// </summary>
		public drawLib.TouchRect[]	m_worldMapAreaButton = new drawLib.TouchRect[0];
		/// <summary>
		/// The points of the player's current world area, in the order given to
		/// MiniMapWarpControl.SetParam. m_worldMapAreaButton is indexed in parallel with it.
		/// </summary>
		private wrap.Vector			m_warpListElements = new wrap.Vector();

		private MiniMapType				m_miniMapType = MiniMapType.MiniMap;
		private WorldMap.WorldMapControl	m_worldMap = null;
		private MiniMapWarpControl		m_warpList = null;
		/// <summary>
		/// Cleared on every open, close, frame tap and repeat tap, so a selection never outlives
		/// one warp list.
		/// </summary>
		private WorldMapAreaData		m_selectArea = null;	// ワープ一覧で選んでいる地点

		/// <summary>
		/// ワールドマップのデータを受け取る
		/// </summary>
		public void setWorldMapData(int warpCost, int worldAreaId, List<WorldMapArea> areaList, wrap.Vector areaDataList)
		{
			// Replaces all references outright with no merging; each packet fully supersedes the
			// previous data.
			m_warpCost = warpCost;
			m_worldMapPlayerInfo = new WorldMapPlayerInfo();
			m_worldMapPlayerInfo.m_worldAreaId = worldAreaId;
			m_worldMapAreaList = areaList;
			m_worldMapAreaDataList = areaDataList;
		}

		/// <summary>
		/// エリアワープメニューのデータを受け取る (形式はファイルの先頭)
		/// </summary>
		public void recvAreaWarpMenuData(util.BinaryAdapter binAdp)
		{
			int warpCost = binAdp.readInt32();
			int worldAreaId = binAdp.readInt32();
			List<WorldMapArea> areaList = new List<WorldMapArea>();
			// The 16-bit count can be 0, which yields empty lists and a warp list with no buttons.
			int num = binAdp.readInt16();
			for (int i = 0; i < num; i++)
			{
				WorldMapArea area = new WorldMapArea();
				area.m_areaId = binAdp.readInt32();
				area.m_areaName = binAdp.readString().ToString();
				areaList.Add(area);
			}
			wrap.Vector dataList = new wrap.Vector();
			num = binAdp.readInt16();
			for (int i = 0; i < num; i++)
			{
				WorldMapAreaData data = new WorldMapAreaData();
				data.m_id = binAdp.readInt32();
				data.m_index = binAdp.readInt32();
				data.m_worldAreaId = binAdp.readInt32();
				data.m_name = binAdp.readString();
				data.m_xpos = binAdp.readInt32();
				data.m_ypos = binAdp.readInt32();
				data.m_zpos = binAdp.readInt32();
				// Bit test example: flags 5 (1 + 4) marks the point as warpable and current, but
				// neither visited nor holding a transfer stone.
				int flags = binAdp.readInt8();
				data.m_enable = (flags & 1) != 0;
				data.m_opened = (flags & 2) != 0;
				data.m_samePlace = (flags & 4) != 0;
				data.m_hasTransStone = (flags & 8) != 0;
				dataList.addElement(data);
			}
			setWorldMapData(warpCost, worldAreaId, areaList, dataList);
		}

		/// <summary>
		/// ゾーンのエリアワープ地点に次のマップ名の看板を立て直す (UI Root 3D の NextMapNameBBList)
		/// </summary>
		public void recvAreaWarpData(util.BinaryAdapter binAdp)
		{
			// The list is cleared before the new points are added, so each notify replaces every
			// signboard instead of adding to them.
			NextMapNameBBList list = WLUITools.OpenPrefab(WLUITools.FindUIRoot3D(), (GameObject)Resources.Load(PATH_NEXTMAPNAME)).GetComponent<NextMapNameBBList>();
			list.ClearList();
			int num = binAdp.readInt16();
			for (int i = 0; i < num; i++)
			{
				int areaWarpId = binAdp.readInt32();
				string mapName = binAdp.readString().ToString();
				// Positions arrive as three 32-bit integers and are turned into Unity coordinates
				// through getUnity before the signboard is placed.
				belmelin.Vector3D pos = new belmelin.Vector3D(binAdp.readInt32(), binAdp.readInt32(), binAdp.readInt32());
				list.AddNextMapNameNameBB(areaWarpId, mapName, pos.getUnity());
			}
		}

		/// <summary>
		/// 次のマップ名の看板を片付ける (ゲーム画面を出るとき)
		/// </summary>
		public void clearNextMapNameBB()
		{
			// The prefab is loaded again only to find its open instance under the 3D UI root;
			// nothing is destroyed if none is open.
			GameObject list = WLUITools.GetOpenedPrefab(WLUITools.FindUIRoot3D(), (GameObject)Resources.Load(PATH_NEXTMAPNAME));
			if (list != null)
			{
				Object.Destroy(list);
			}
		}

		public List<WorldMapArea> WorldMapAreaList
		{
			get { return m_worldMapAreaList; }
		}

		public WorldMapPlayerInfo WolrdMapPlayerInfo
		{
			get { return m_worldMapPlayerInfo; }
		}

		public wrap.Vector WorldMapAreaDataList
		{
			get { return m_worldMapAreaDataList; }
		}

		/// <summary>
		/// ワープ1回の費用
		/// </summary>
		public int WarpCost
		{
			get { return m_warpCost; }
		}

		//--------------------------------------------------------------
		// ミニマップ
		//--------------------------------------------------------------

		/// <summary>
		/// ミニマップとラージマップを切り替える
		/// </summary>
		public void ChangeMiniMap()
		{
			// BigMap goes back to MiniMap; any other type, None included, goes to BigMap.
			ChangeMiniMap(m_miniMapType == MiniMapType.BigMap ? MiniMapType.MiniMap : MiniMapType.BigMap);
		}

		public void ChangeMiniMap(MiniMapType type)
		{
			// The type is stored even when no MiniMapNewControl exists, so isMinimapOpened
			// reflects it anyway.
			m_miniMapType = type;
			MiniMapNewControl miniMap = Object.FindObjectOfType<MiniMapNewControl>();
			if (miniMap != null)
			{
				miniMap.SetType(type, true);
			}
		}

		/// <summary>
		/// ラージマップかワープ一覧を開いているか (その間フィールドは操作できない)
		/// </summary>
		public bool isMinimapOpened()
		{
			// Field control is blocked by either the large map or an open warp list, even while
			// the mini map itself is small.
			return m_miniMapType == MiniMapType.BigMap || m_warpList != null;
		}

		//--------------------------------------------------------------
		// ワールドマップ
		//--------------------------------------------------------------

		/// <summary>
		/// ワールドマップを開く
		/// </summary>
		public void openWorldMap()
		{
			// Also refuses while the warp list is open, because isWorldMapOpened counts both UIs.
			if (isWorldMapOpened())
			{
				return;
			}
			GameObject obj = NGUITools.AddChild(WLUITools.FindUIRoot(), Resources.Load(PATH_WORLDMAP) as GameObject);
			m_worldMap = obj.GetComponent<WorldMap.WorldMapControl>();
		}

		/// <summary>
		/// ミニマップのワープ一覧を開く (今いるワールドエリアの地点)
		/// </summary>
		public void openWarpList()
		{
			// Needs the warp-menu data first; until a packet has arrived nothing opens.
			if (isWorldMapOpened() || m_worldMapPlayerInfo == null)
			{
				return;
			}
			misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);

			m_warpListElements = new wrap.Vector();
			// Stays -1 when no point in the area has the same-place flag. If several do, the last
			// one in list order wins.
			int currentIndex = -1;
			for (int i = 0; i < m_worldMapAreaDataList.size(); i++)
			{
				WorldMapAreaData data = (WorldMapAreaData)m_worldMapAreaDataList.elementAt(i);
				if (data.m_worldAreaId != m_worldMapPlayerInfo.m_worldAreaId)
				{
					continue;
				}
				m_warpListElements.addElement(data);
				if (data.m_samePlace)
				{
					currentIndex = data.m_index;
				}
			}
			// Button rectangles must be rebuilt for the new element list before the control is
			// created and given that list.
			rotateSetting();
			m_selectArea = null;

			GameObject obj = NGUITools.AddChild(WLUITools.FindUIRoot(), Resources.Load(PATH_WARPLIST) as GameObject);
			m_warpList = obj.GetComponent<MiniMapWarpControl>();
			// The money value is cast to int before it is passed.
			m_warpList.SetParam(m_warpCost, (int)gds.m_myStatus.GetMoney(), currentIndex,
								gds.m_myStatus.GetTrackingMenuAreaWarpId(), m_warpListElements);
		}

		/// <summary>
		/// ワールドマップかワープ一覧を開いているか (閉じ終わったワールドマップはここで片付ける)
		/// </summary>
		public bool isWorldMapOpened()
		{
			// IsClose is only checked here, so a closed world map lingers until something calls
			// this. The camera mask is restored before the object is destroyed.
			if (m_worldMap != null && m_worldMap.IsClose)
			{
				m_worldMap.RestoreCameraMask();
				Object.Destroy(m_worldMap.gameObject);
				m_worldMap = null;
			}
			return m_worldMap != null || m_warpList != null;
		}

		/// <summary>
		/// 画面の回転時: ワープ一覧の地点ボタンを、ワールドマップ上の位置に合わせて一覧の範囲に並べ直す
		/// </summary>
		public void rotateSetting()
		{
			int num = m_warpListElements.size();
			// The array is reallocated even for an empty list, so no stale buttons survive from an
			// earlier area.
			m_worldMapAreaButton = new drawLib.TouchRect[num];
			if (num == 0)
			{
				return;
			}
			// Bounding box of the points in world-map X and Z, used to spread the buttons over the
			// whole list area.
			int minX = int.MaxValue, maxX = int.MinValue, minZ = int.MaxValue, maxZ = int.MinValue;
			for (int i = 0; i < num; i++)
			{
				WorldMapAreaData data = (WorldMapAreaData)m_warpListElements.elementAt(i);
				minX = Mathf.Min(minX, data.m_xpos);
				maxX = Mathf.Max(maxX, data.m_xpos);
				minZ = Mathf.Min(minZ, data.m_zpos);
				maxZ = Mathf.Max(maxZ, data.m_zpos);
			}
			int w = WARPLIST_W - WARPLIST_MARGIN * 2;
			int h = WARPLIST_H - WARPLIST_MARGIN * 2;
			for (int i = 0; i < num; i++)
			{
				WorldMapAreaData data = (WorldMapAreaData)m_warpListElements.elementAt(i);
				// Normalizes to 0..1, and a single distinct value centres at 0.5. Example: X from
				// 100 to 300 and a point at 200 give rx 0.5, so left = 20 + 95 = 115.
				float rx = (maxX == minX) ? 0.5f : (float)(data.m_xpos - minX) / (maxX - minX);
				float rz = (maxZ == minZ) ? 0.5f : (float)(data.m_zpos - minZ) / (maxZ - minZ);
				drawLib.TouchRect r = new drawLib.TouchRect("WMAB", (miveVan.LayoutObject)null);
				// Z is flipped so the far side is at the top: rz 1 gives 20 and rz 0 gives 420.
				// The last two arguments are twice the margin, 40.
				r.setPos(WARPLIST_MARGIN + (int)(rx * w),
						 WARPLIST_MARGIN + (int)((1.0f - rz) * h),	// 奥(z+)を上に
						 WARPLIST_MARGIN * 2, WARPLIST_MARGIN * 2);
				m_worldMapAreaButton[i] = r;
			}
		}

		/// <summary>
		/// ワープ一覧で地点を押した (同じ地点をもう一度押すと選択を外す)
		/// </summary>
		public void TapPlaceItemInWorldMap(int index)
		{
			// Tapping the already selected point again deselects it instead of reselecting it.
			if (m_selectArea != null && m_selectArea.m_index == index)
			{
				m_selectArea = null;
				return;
			}
			// Cleared first, so an index that matches no listed point leaves nothing selected.
			m_selectArea = null;
			for (int i = 0; i < m_warpListElements.size(); i++)
			{
				WorldMapAreaData data = (WorldMapAreaData)m_warpListElements.elementAt(i);
				if (data.m_index == index)
				{
					m_selectArea = data;
					break;
				}
			}
		}

		/// <summary>
		/// マップの外側を押した: 選択を外す
		/// </summary>
		public void TapWindowFrameInworldMap()
		{
			m_selectArea = null;
		}

		/// <summary>
		/// 閉じるボタン: ワープ一覧とワールドマップを閉じる
		/// </summary>
		public void TapCloseButtonInWorldMap()
		{
			m_selectArea = null;
			// The warp list is destroyed at once. The world map is only asked to close, and the
			// following isWorldMapOpened destroys it only if IsClose is already true.
			if (m_warpList != null)
			{
				Object.Destroy(m_warpList.gameObject);
				m_warpList = null;
			}
			if (m_worldMap != null)
			{
				m_worldMap.TapCloseButton();
				isWorldMapOpened();
			}
		}

		/// <summary>
		/// ワープボタン: そこへのワープを要求してマップを閉じる
		/// </summary>
		public void TapWarpButtonInWorldMap(WorldMapAreaData data)
		{
			misaRex.SendMessage sendMessage = (misaRex.SendMessage)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.SENDMESSAGE);
			// Sends the area warp ID (m_id), not the stage key, then closes both UIs through the
			// same path as the close button.
			sendMessage.clientAreaWarpWithRondRequest(data.m_id);
			TapCloseButtonInWorldMap();
		}
	}
}

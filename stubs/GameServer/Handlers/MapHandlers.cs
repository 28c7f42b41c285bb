// Stands in for the game server: the adventure note (quest list and road map, warp from a quest), what the map
// shows when the client is ready on it (world map places, achievements, other characters' positions, the quest
// navigation path, the defensive war, treasure boxes, the zone's area-warp points and notices), the world-map warp, titles
// and joining the defensive war.
// A warp moves my character in the world and sends SV_ZONE_CHANGE_REQUEST, as the character select does.
using System;

namespace ServerStandIn
{
	// a zone's area-warp point: where it stands and the map it leads to
	public class AreaWarp
	{
		public int Id, ZoneId, X, Y, Z;
		public string MapName = "";
	}

	// a notice shown on entering a zone (colour 0xRRGGBB)
	public class PopInfo
	{
		public int ZoneId;
		public string Text = "";
		public int Color = 0xFFFFFF;
	}

	public static class MapHandlers
	{
		// CAdventureNoteWindow: the quest action command (param1 1: warp, param2 the quest id)
		private const int ACTION_COMMAND_QUEST = 2097152;
		private const int QUEST_COMMAND_WARP = 1;

		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_ADVENTURE_NOTE_QUEST_INFO_REQUEST, questInfo);
			server.SetHandler(Protocol.CL_OPEN_ADVENTURE_NOTE_QUEST_DETAILS_REQUEST, questDetails);
			server.SetHandler(Protocol.CL_ONMAP_READY_NOTIFY, onmapReady);
			server.SetHandler(Protocol.CL_AREA_WARP_WITH_ROND_REQUEST, areaWarp);
			server.SetHandler(Protocol.CL_MY_DESIGNATION_LIST_REQUEST, titleList);
			server.SetHandler(Protocol.CL_DESIGNATION_CHANGE_REQUEST, titleChange);
			server.SetHandler(Protocol.CL_WORLD_EVENT_PARTICIPATION_NOTIFY, worldEventJoin);
		}

		// CL_ADVENTURE_NOTE_QUEST_INFO_REQUEST (no body)
		// -> SV_ADVENTURE_NOTE_QUEST_INFO_RESULT: int16 n x { int questId, int8 listType, String title,
		//    String conditionTitle, int stateFlags, int8 progress, int8 accepted, int16 recommendLevelMin, int8 flags }
		// -> SV_QUEST_ROADMAP_NOTIFY: int dataVersion, int nextQuestId, int16 n x { int chapterId, String preName,
		//    String name, int backgroundId, int8 rewardAccept, int16 n x { int questId, int parentQuestId, String name,
		//    int16 x, int16 y, int bossId, int8 status, int8 n x int8 prize } }
		private static void questInfo(Session s, FrameReader r)
		{
			FrameWriter w = new FrameWriter().I16(s.World.Quests.Count);
			foreach (Quest q in s.World.Quests)
			{
				w.I32(q.QuestId).I8(q.ListType).Str(q.Title).Str(q.ConditionTitle).I32(q.StateFlags).I8(q.Progress)
					.Bool(q.Accepted).I16(q.RecommendLevelMin).I8(q.Flags);
			}
			s.Send(Protocol.SV_ADVENTURE_NOTE_QUEST_INFO_RESULT, w);

			RoadMap map = s.World.RoadMap;
			w = new FrameWriter().I32(map.DataVersion).I32(map.NextQuestId).I16(map.Chapters.Count);
			foreach (RoadMapChapter ch in map.Chapters)
			{
				w.I32(ch.ChapterId).Str(ch.PreName).Str(ch.Name).I32(ch.BackgroundId).I8(ch.RewardAccept).I16(ch.Quests.Count);
				foreach (RoadMapQuest q in ch.Quests)
				{
					w.I32(q.QuestId).I32(q.ParentQuestId).Str(q.Name).I16(q.X).I16(q.Y).I32(q.BossId).I8(q.Status).I8(q.Prizes.Count);
					foreach (int p in q.Prizes)
					{
						w.I8(p);
					}
				}
			}
			s.Send(Protocol.SV_QUEST_ROADMAP_NOTIFY, w);
		}

		// CL_OPEN_ADVENTURE_NOTE_QUEST_DETAILS_REQUEST: int questId
		// -> SV_OPEN_ADVENTURE_NOTE_QUEST_DETAILS: int questId, String title, String detail (no such quest: nothing)
		private static void questDetails(Session s, FrameReader r)
		{
			int id = r.I32();
			Quest q = s.World.Quests.Find(x => x.QuestId == id);
			if (q != null)
			{
				s.Send(Protocol.SV_OPEN_ADVENTURE_NOTE_QUEST_DETAILS, new FrameWriter().I32(id).Str(q.Title).Str(q.Detail));
			}
		}

		// an action command (CL_ACTION_COMMAND_NOTIFY, PlayerHandlers): the quest warp (commandId 2097152, param1 1,
		//   param2 quest id) moves my character to the quest's warp place
		public static void QuestCommand(Session s, int command, int param1, int param2)
		{
			if (command != ACTION_COMMAND_QUEST || param1 != QUEST_COMMAND_WARP)
			{
				return;
			}
			Quest q = s.World.Quests.Find(x => x.QuestId == param2);
			if (q != null && q.Warp != null)
			{
				warp(s, q.Warp);
			}
		}

		// CL_ONMAP_READY_NOTIFY (no body): my character stands on the map; what it shows follows:
		//   SV_AREA_WARP_MENU_DATA_NOTIFY: int warpCost, int my worldAreaId, int16 n x { int areaId, String name },
		//     int16 n x { int id, int index, int worldAreaId, String name, int x, int y, int z,
		//     int8 flags (1 enable, 2 opened, 4 where I am, 8 transfer stone) }
		//   SV_ACHIEVEMENT_LIST_NOTIFY (StatusHandlers.AchievementListBody)
		//   CLIENT_POSITION_NOTIFY, one a group: int genType (3 players, 1 monsters, 2 NPCs: the list the client renews),
		//     int diffTime (ms), int n x { int8 group, int characterId, int16 x, int16 z, int flags }
		//   SV_TRACKING_QUEST_NAVI_PATH_NOTIFY: int questId, int state, int n x { int x, int z }
		//   SV_WORLD_EVENT_INFORMATION_NOTIFY: int timeLeft01, int timeLeft02 (seconds), String message,
		//     String dialogMessage, int16 n x { int id, String name }
		//   SV_TREASURE_BOX_INFO_NOTIFY (one a box): int characterId, int8 groupId, int x, int y, int z,
		//     int8 questItem, int equip (-1: none), int equipRank, int8 money, int8 useItem
		//   SV_AREAWARPDATA_NOTIFY: int16 n x { int areaWarpId, String mapName, int x, int y, int z } (the zone's points)
		//   SV_ADVENTURE_NOTE_POPUP_NOTIFY (one a notice of the zone): String text, int color
		private static void onmapReady(Session s, FrameReader r)
		{
			World world = s.World;
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			WarpPlace here = world.WarpPlaces.Find(p => p.ZoneId == c.ZoneId);
			FrameWriter w = new FrameWriter().I32(world.WarpCost).I32(here != null ? here.WorldAreaId : world.WorldAreas.Count > 0 ? world.WorldAreas[0].AreaId : 0);
			w.I16(world.WorldAreas.Count);
			foreach (WorldArea a in world.WorldAreas)
			{
				w.I32(a.AreaId).Str(a.Name);
			}
			w.I16(world.WarpPlaces.Count);
			foreach (WarpPlace p in world.WarpPlaces)
			{
				int flags = (p.Enable ? 1 : 0) | (p.Opened ? 2 : 0) | (p == here ? 4 : 0) | (p.TransStone ? 8 : 0);
				w.I32(p.Id).I32(p.Index).I32(p.WorldAreaId).Str(p.Name).I32(p.X).I32(p.Y).I32(p.Z).I8(flags);
			}
			s.Send(Protocol.SV_AREA_WARP_MENU_DATA_NOTIFY, w);

			s.Send(Protocol.SV_ACHIEVEMENT_LIST_NOTIFY, StatusHandlers.AchievementListBody(c));

			foreach (int[] gen in new[] { new[] { 3, 1 }, new[] { 1, 16 }, new[] { 2, 64 } })	// genType, group
			{
				System.Collections.Generic.List<CharaPos> list = world.CharaPositions.FindAll(p => p.Group == gen[1]);
				w = new FrameWriter().I32(gen[0]).I32(1000).I32(list.Count);
				foreach (CharaPos p in list)
				{
					w.I8(p.Group).I32(p.CharacterId).I16(p.X).I16(p.Z).I32(p.Flags);
				}
				s.Send(Protocol.CLIENT_POSITION_NOTIFY, w);
			}

			if (world.NaviPath != null)
			{
				w = new FrameWriter().I32(world.NaviPath.QuestId).I32(world.NaviPath.State).I32(world.NaviPath.Points.Count);
				foreach (int[] p in world.NaviPath.Points)
				{
					w.I32(p[0]).I32(p[1]);
				}
				s.Send(Protocol.SV_TRACKING_QUEST_NAVI_PATH_NOTIFY, w);
			}

			DefensiveWar war = world.DefensiveWar;
			w = new FrameWriter().I32(war.TimeLeft01).I32(war.TimeLeft02).Str(war.Message).Str(war.DialogMessage).I16(war.Colonies.Count);
			foreach (WarpPlace p in war.Colonies)
			{
				w.I32(p.Id).Str(p.Name);
			}
			s.Send(Protocol.SV_WORLD_EVENT_INFORMATION_NOTIFY, w);

			foreach (TreasureBox b in world.TreasureBoxes)
			{
				s.Send(Protocol.SV_TREASURE_BOX_INFO_NOTIFY, new FrameWriter().I32(b.CharacterId).I8(b.GroupId).I32(b.X).I32(b.Y).I32(b.Z)
					.Bool(b.QuestItem).I32(b.Equip).I32(b.EquipRank).Bool(b.Money).Bool(b.UseItem));
			}

			System.Collections.Generic.List<AreaWarp> warps = world.AreaWarps.FindAll(a => a.ZoneId == c.ZoneId);
			w = new FrameWriter().I16(warps.Count);
			foreach (AreaWarp a in warps)
			{
				w.I32(a.Id).Str(a.MapName).I32(a.X).I32(a.Y).I32(a.Z);
			}
			s.Send(Protocol.SV_AREAWARPDATA_NOTIFY, w);
			foreach (PopInfo p in world.PopInfos.FindAll(x => x.ZoneId == c.ZoneId))
			{
				s.Send(Protocol.SV_ADVENTURE_NOTE_POPUP_NOTIFY, new FrameWriter().Str(p.Text).I32(p.Color));
			}
		}

		// CL_AREA_WARP_WITH_ROND_REQUEST: int area warp id -> my character pays the world's warpCost and moves there:
		//   SV_MY_PLSTATUS_NOTIFY5 with the money (as ItemHandlers), then the warp; money short of the cost: refused (logged)
		private static void areaWarp(Session s, FrameReader r)
		{
			int id = r.I32();
			WarpPlace p = s.World.WarpPlaces.Find(x => x.Id == id);
			Character c = s.Character;
			if (p == null || c == null)
			{
				return;
			}
			if (c.Money < s.World.WarpCost)
			{
				s.Server.Trace("#" + s.No + " warp to " + p.ZoneId + " refused: " + c.Money + " of " + s.World.WarpCost);
				return;
			}
			c.Money -= s.World.WarpCost;
			PlayerHandlers.SendMoney(s, c);
			warp(s, p);
		}

		// CL_MY_DESIGNATION_LIST_REQUEST (no body) -> SV_YOUR_DESIGNATION_LIST_NOTIFY: for each tag 0..2
		//   { int chosen id (0: none), int16 n x { int id, String name, int8 new } }
		private static void titleList(Session s, FrameReader r)
		{
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			FrameWriter w = new FrameWriter();
			for (int tag = 0; tag < 3; tag++)
			{
				System.Collections.Generic.List<TitlePart> parts = s.World.Titles.FindAll(t => t.Tag == tag);
				w.I32(c.TitleIds[tag]).I16(parts.Count);
				foreach (TitlePart t in parts)
				{
					w.I32(t.Id).Str(t.Name).Bool(t.New);
				}
			}
			s.Send(Protocol.SV_YOUR_DESIGNATION_LIST_NOTIFY, w);
		}

		// CL_DESIGNATION_CHANGE_REQUEST: int id x 3 (front, middle, back; 0: none)
		// -> SV_DESIGNATION_CHANGE_RESULT_NOTIFY: int result (0 done, 1 a part my character doesn't have), String title
		private static void titleChange(Session s, FrameReader r)
		{
			Character c = s.Character;
			int[] ids = { r.I32(), r.I32(), r.I32() };
			bool ok = c != null;
			string name = "";
			for (int tag = 0; ok && tag < 3; tag++)
			{
				TitlePart t = s.World.Titles.Find(x => x.Id == ids[tag] && x.Tag == tag);
				ok = ids[tag] == 0 || t != null;
				name += t != null ? t.Name : "";
			}
			if (ok)
			{
				c.TitleIds = new System.Collections.Generic.List<int>(ids);
			}
			s.Send(Protocol.SV_DESIGNATION_CHANGE_RESULT_NOTIFY, new FrameWriter().I32(ok ? 0 : 1).Str(ok ? name : ""));
		}

		// CL_WORLD_EVENT_PARTICIPATION_NOTIFY: (no body: any place) or int colony id -> my character joins; with a
		// colony it moves to the colony's map
		private static void worldEventJoin(Session s, FrameReader r)
		{
			Character c = s.Character;
			if (c == null)
			{
				return;
			}
			int id = r.Left >= 4 ? r.I32() : 0;
			WarpPlace p = s.World.DefensiveWar.Colonies.Find(x => x.Id == id);
			if (id != 0 && p == null)
			{
				return;
			}
			c.WorldEventId = id;
			s.Server.Trace("#" + s.No + " joined the defensive war " + id);
			if (p != null)
			{
				warp(s, p);
			}
		}

		// my character moves to the place: SV_ZONE_CHANGE_REQUEST: int zoneId, String mapName, int gsId,
		//   float x, y, z, rotate (IEEE754 bits)
		private static void warp(Session s, WarpPlace p)
		{
			Character c = s.Character;
			c.ZoneId = p.ZoneId;
			c.ZoneName = p.ZoneName;
			c.PosX = p.PosX;
			c.PosZ = p.PosZ;
			s.Server.Trace("#" + s.No + " warp to " + p.ZoneId + " " + p.ZoneName);
			s.Send(Protocol.SV_ZONE_CHANGE_REQUEST, new FrameWriter().I32(c.ZoneId).Str(c.ZoneName).I32(c.GsId)
				.I32(BitConverter.SingleToInt32Bits(c.PosX)).I32(0).I32(BitConverter.SingleToInt32Bits(c.PosZ)).I32(0));
		}
	}
}

using Xunit;

namespace Game.Tests
{
	/// <summary>The world map, the warp list, the mini map and the big map, other characters' positions.</summary>
	public class MapTests
	{
		const string MiniMap = "UI Root/MainUI(Clone)/MiniMap";
		/// <summary>
		/// The script opens the big map from the mini map and the world map from there, picks place
		/// item [1], dumps the screen as screens[1] and taps warp. The final 40 frames give the
		/// zone change time to finish.
		/// </summary>
		const string WorldMapWarp = InGame.Start
			+ "tap " + MiniMap + "/TapMiniMapFrame\nframes 3\ntap " + MiniMap + "/TapWorldMapButton\nframes 20\n"
			+ "tap UI Root/WorldMap/m_placeRoot/Transform/m_placeItemPrefab[1]/TapPlaceItem\nframes 5\nscreen\n"
			+ "tap UI Root/WorldMap/TapWarpButton\nframes 40";

		[Fact]
		public void AWorldMapPlaceIsPickedAndWarpedTo()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string[] screens = InGame.Screens(run.Run(WorldMapWarp));
				Assert.Contains("UILabel \"Harbor Town\"", screens[1]);
				Assert.Contains("UILabel \"Meadow\"", screens[1]);
				Assert.DoesNotContain("Old Lighthouse", screens[1]);
				Assert.Contains("m_warpButton \"ワープ (100ロンド)\"", screens[1]);
				// A successful warp moves the character from zone 101 to 100, leaving 1100 after
				// paying the 100 shown on the button.
				Assert.Equal(100, run.Server.World.FindCharacter(1001).ZoneId);
				Assert.Equal(1100, run.Server.World.FindCharacter(1001).Money);
				Assert.Contains("MAIN -> ZONEINITIALIZE", run.Log);
			}
		}

		[Fact]
		public void AWarpTheMoneyDoesNotCoverIsRefused()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// 99 is one short of the 100 the warp costs, so the zone, the money and the
				// zone-initialize transition must all stay unchanged.
				run.Server.World.FindCharacter(1001).Money = 99;
				run.Run(WorldMapWarp);
				Assert.Equal(101, run.Server.World.FindCharacter(1001).ZoneId);
				Assert.Equal(99, run.Server.World.FindCharacter(1001).Money);
				Assert.DoesNotContain("MAIN -> ZONEINITIALIZE", run.Log);
			}
		}

		[Fact]
		public void TheWarpListOffersTheAreasPlacesAndWarps()
		{
			const string Warp = "UI Root/MiniMapWarp";
			using (PlayerRun run = new PlayerRun(true))
			{
				// InGame.Menu(18) opens the warp list, whose first dump shows the places offered;
				// warping from the list also lands in zone 100.
				string[] screens = InGame.Screens(run.Run(InGame.Start + InGame.Menu(18) + "screen\n"
					+ "tap " + Warp + "/m_placeListRoot/Transform/PlaceItem[1]/TapItem\nframes 5\n"
					+ "tap " + Warp + "/TapWarpButton\nframes 40"));
				Assert.Contains("UILabel \"Old Lighthouse\"", screens[1]);
				Assert.DoesNotContain("Quiet Cave", screens[1]);
				Assert.Equal(100, run.Server.World.FindCharacter(1001).ZoneId);
			}
		}

		[Fact]
		public void TheMiniMapSwitchesToTheBigMapAndBack()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// There are three dumps: the mini map alone, the big map with its world map button
				// and map info, and the mini map again after TapCloseBigMap, showing its location
				// label.
				string[] screens = InGame.Screens(run.Run(InGame.Start + "screen\n"
					+ "tap " + MiniMap + "/TapMiniMapFrame\nframes 3\nscreen\ntap " + MiniMap + "/TapCloseBigMap\nframes 3\nscreen"));
				Assert.Contains("m_miniMapFrame", screens[1]);
				Assert.DoesNotContain("m_worldMapButton", screens[1]);
				Assert.Contains("m_worldMapButton", screens[2]);
				Assert.Contains("UILabel \"(マップのメッセージ: SetInfoParam) Harbor Town\"", screens[2]);
				Assert.DoesNotContain("m_worldMapButton", screens[3]);
				Assert.Contains("m_frameLocation\n        UILabel \"X:1 Y:1\"", screens[3]);
			}
		}

		[Fact]
		public void AnotherCharactersPositionIsMarkedOnTheMiniMap()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string screen = run.Run(InGame.Start + "screen");
				Assert.Contains("m_markListRoot\n        Transform\n          MiniMapMark [marknpc]", screen);
				// the drawn monster's and the far monster's of the positions (each group in a list of its own)
				Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(screen, "MiniMapMark \\[marksquare\\]").Count);
				Assert.DoesNotContain("CharaPosManager", run.Log);
			}
		}
	}
}

namespace Game.Tests
{
	/// <summary>The rules under other characters' positions: they move toward their reported positions; the tracked quest's path is followed.</summary>
	[Collection("engine")]
	public class PositionRuleTests
	{
		// big-endian fields: (value, bytes) pairs
		static byte[] Body(params int[] fields)
		{
			// Each (value, bytes) pair writes the value's low bytes, most significant first. For
			// example, (1000, 4) gives 00 00 03 E8, and (-20, 2) gives FF EC because the shift
			// keeps the sign.
			System.Collections.Generic.List<byte> b = new System.Collections.Generic.List<byte>();
			for (int i = 0; i < fields.Length; i += 2)
				for (int n = fields[i + 1] - 1; n >= 0; n--) b.Add((byte)(fields[i] >> (8 * n)));
			return b.ToArray();
		}

		static byte[] Positions(int genType, int group, int id, int x, int z)
		{
			// Lays out one position frame's fields in order and width: genType, two 4-byte fields,
			// a 1-byte group, the 4-byte id, 2-byte x and z, and a trailing 4-byte zero.
			return Body(genType, 4, 1000, 4, 1, 4, group, 1, id, 4, x, 2, z, 2, 0, 4);
		}

		[Fact]
		public void ACharacterMovesTowardItsNewPositionAndAMonsterListLeavesThePlayersAlone()
		{
			misaRex.CharaPosManager cpm = new misaRex.CharaPosManager();
			// genType 3 with group 1 fills the player list, while genType 1 with group 16 fills
			// the monster list.
			byte[] first = Positions(3, 1, 2001, 100, -20), second = Positions(3, 1, 2001, 300, -20), monsters = Positions(1, 16, 3001, 5, 5);
			cpm.renewCharaPosList(first, first.Length);
			cpm.renewCharaPosList(second, second.Length);
			// After the second report the mark heads from 100 toward 300. Half a second puts it at
			// 200, and a further second brings it to 300.
			cpm.proceed(0.5f);
			misaRex.CharaPosManager.CharaPosData p = cpm.getCharaPosList(misaRex.CharaPosManager.CHARAPOS_LIST_IDX_PC)[0];
			Assert.Equal(200f, p.m_nowPos.getX(), 3);
			Assert.Equal(-20f, p.m_nowPos.getZ(), 3);
			cpm.proceed(1.0f);
			Assert.Equal(300f, p.m_nowPos.getX(), 3);
			// A monster report must not rebuild the player list, so the same CharaPosData object
			// is still first there.
			cpm.renewCharaPosList(monsters, monsters.Length);
			Assert.Same(p, cpm.getCharaPosList(misaRex.CharaPosManager.CHARAPOS_LIST_IDX_PC)[0]);
			Assert.Equal(3001, cpm.getCharaPosList(misaRex.CharaPosManager.CHARAPOS_LIST_IDX_MONSTER)[0].m_characterId);
		}

		[Fact]
		public void TheNavigationPathLeadsAlongItsPointsAroundTheCornerAndAnEmptyPathClearsIt()
		{
			misaRex.GameDataSet gds = new misaRex.GameDataSet();
			Assert.Null(gds.getTrackingPos(new belmelin.Vector3D(0, 0, 0)));
			// The fields are 502, 1 and a count of 3, then the points (120, -40), (120, 400) and
			// (600, 400) as x, z pairs.
			byte[] path = Body(502, 4, 1, 4, 3, 4, 120, 4, -40, 4, 120, 4, 400, 4, 600, 4, 400, 4);
			gds.recvTrackingQuestNaviPath(path, path.Length);
			// The tracking point lies 200 along the path ahead of the given position, so from
			// (120, -40) it goes straight up to z 160.
			belmelin.Vector3D next = gds.getTrackingPos(new belmelin.Vector3D(120, 0, -40));
			Assert.Equal(120f, next.getX(), 3);
			Assert.Equal(160f, next.getZ(), 3);
			// From z 350 it is 50 to the corner at (120, 400), which leaves 150 along x and gives
			// (270, 400).
			next = gds.getTrackingPos(new belmelin.Vector3D(120, 0, 350));
			Assert.Equal(270f, next.getX(), 3);
			Assert.Equal(400f, next.getZ(), 3);
			// A count of 0 clears the path, so tracking returns null, as it did before any path
			// arrived.
			byte[] none = Body(502, 4, 0, 4, 0, 4);
			gds.recvTrackingQuestNaviPath(none, none.Length);
			Assert.Null(gds.getTrackingPos(new belmelin.Vector3D(120, 0, 350)));
		}
	}
}

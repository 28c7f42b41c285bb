using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>The game screen's HUD, the menu, the footer, the shortcut bar and skill window, auto-run and the camera.</summary>
	public class InGameTests
	{
		/// <summary>
		/// Path of the main HUD; taps are built by adding a control name and a handler name to it.
		/// </summary>
		const string Hud = "UI Root/MainUI(Clone)";

		/// <summary>From the player's start into the game with the first character.</summary>
		public const string ToMain = "frames 60\n"
			+ "tap UI Root/CharaSelect(Clone)/m_charaSlotBarsL/m_charaSlotBarsL0/CharaSlotBar/TapButton\nframes 5\n"
			+ "tap UI Root/CharaSelect(Clone)/TapStartButton\nframes 90\n";

		/// <summary>
		/// Repeats one key press, with two frames after each press; for example, Keys("DownArrow",
		/// 3) gives three "key DownArrow" lines, each followed by "frames 2".
		/// </summary>
		static string Keys(string key, int times)
		{
			string s = "";
			for (int i = 0; i < times; i++) s += "key " + key + "\nframes 2\n";
			return s;
		}

		[Fact]
		public void TheMenuOpensAScreenThatReturnsToItAndTheShortcutMenuOpensTheirs()
		{
			// Twelve DownArrow presses from the first entry land on entry 13, the entry the log
			// names "menu 13". Escape then closes the menu before the shortcut menu's switch and
			// its icon 25 are tapped.
			using (PlayerRun run = new PlayerRun(true))
			{
				string screen = run.Run(ToMain + "key Menu\nframes 2\n" + Keys("DownArrow", 12) + "key Return\nframes 20\nscreen\n"
					+ "tap UI Root/QuestWindow(Clone)/OnClickBack\nframes 10\nkey Escape\nframes 5\n"
					+ "tap " + Hud + "/ShortcutMenu/OnClickSwitch\nframes 5\n"
					+ "tap " + Hud + "/ShortcutMenu/m_grid/UIGrid/25/OnClickIcon\nframes 20\nscreen");
				// The log names MAIN once the run has reached the game screen.
				Assert.Contains("MAIN", run.Log);
				Assert.Contains("QuestWindow(Clone)", screen);
				// the closed quest window brings the menu back at its entry
				Assert.Equal(2, Regex.Matches(run.Log, "GameMenu: menu 13/[0-9]+ 冒険の書").Count);
				// Searching only from the last "UI Root" line limits the check to the print taken
				// after the shortcut menu's icon, so an earlier print can't satisfy it.
				Assert.Contains("AchievementWindow(Clone)", screen.Substring(screen.LastIndexOf("UI Root\n")));
			}
		}

		[Fact]
		public void AFooterIconOpensItsScreenAtCharacterSelect()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The run never leaves character select: it waits 60 frames and then taps the
				// footer's fifth icon.
				string screen = run.Run("frames 60\ntap UI Root/AppFooter(Clone)/m_grid/m_grid0/UIGrid/FooterIcon5/OnClick\nframes 20\nscreen");
				Assert.Contains("UISprite [APPFOOTER_ETC]", screen);
				Assert.Contains("AchievementWindow(Clone)", screen);
			}
		}

		[Fact]
		public void ASkillOfTheJobIsRegisteredToTheBarAndUsedByATapThenThePalletSwitches()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The server log is caught in a StringWriter, and the Synchronized wrapper makes
				// its writes thread-safe, so the test can read it once the run ends.
				System.IO.StringWriter serverLog = new System.IO.StringWriter();
				run.Server.Log = System.IO.TextWriter.Synchronized(serverLog);
				// Four DownArrow presses open menu entry 5, the skill window. The script registers
				// its first row into shortcut slot 2, closes the window, taps slot 2 on the HUD,
				// and then switches the pallet.
				string screen = run.Run(ToMain + "key Menu\nframes 2\n" + Keys("DownArrow", 4) + "key Return\nframes 20\nscreen\n"
					+ "tap UI Root/SkillWindow(Clone)/m_grid/item 0/OnClickRegist\nframes 5\n"
					+ "tap UI Root/SkillWindow(Clone)/m_shortcutPrefab(Clone)/m_grid/UIGrid/ShortcutRegistIcon2/OnClickIcon\nframes 5\n"
					+ "tap UI Root/SkillWindow(Clone)/OnClickClose\nframes 10\nscreen\n"
					+ "tap " + Hud + "/Shortcut/ShortcutItem2/OnClickItem\nframes 10\n"
					+ "tap " + Hud + "/Shortcut/OnClickSwitch\nframes 5\nscreen");
				// Index 1 is the skill window, index 2 is the HUD after the window closes, and
				// index 3 is the HUD after the pallet switch.
				string[] screens = screen.Split("UI Root\n");
				Assert.Contains("UILabel \"Slash\"", screens[1]);
				Assert.Contains("UILabel \"Guard Up\"", screens[1]);
				Assert.Contains("ShortcutItem2 <OnClickItem>\n        m_numberSprite\n        m_iconSprite\n          UISprite [SKILL_ICON_GUARD1]", screens[2]);
				// The tap on the HUD slot must reach the server and show there as this exact
				// action command line.
				Assert.Contains("action command 65542 (100, 3) Slash", serverLog.ToString());
				Assert.Contains("UISprite [SHORTCUT_CH_REGISTER_NUM_2]", screens[3]);
				// Searching only from MainUI(Clone) leaves out the part of the print before the
				// HUD. The guard icon is then absent from the bar once the other pallet shows.
				Assert.DoesNotContain("SKILL_ICON_GUARD1", screens[3].Substring(screens[3].IndexOf("MainUI(Clone)")));
			}
		}

		[Fact]
		public void AutoRunTogglesAndTheCameraZoomStepsAndResets()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The first print is taken on arrival. The second comes after one auto-run tap and
				// one camera switch tap, and the third after a second auto-run tap, another switch
				// and a reset.
				string screen = run.Run(ToMain + "screen\n"
					+ "tap " + Hud + "/AutoRun/m_iconObj/OnClickIcon\nframes 3\n"
					+ "tap " + Hud + "/CameraSwitch/TapSwitch\nframes 3\nscreen\n"
					+ "tap " + Hud + "/AutoRun/m_iconObj/OnClickIcon\nframes 3\n"
					+ "tap " + Hud + "/CameraSwitch/TapSwitch\nframes 3\ntap " + Hud + "/CameraSwitch/TapResetCamera\nframes 3\nscreen");
				string[] screens = screen.Split("UI Root\n");
				Assert.Contains("UIButton [BUTTON_AUTORUN_ON]", screens[1]);
				// The zoom rate is read from the bracketed index of the m_transZoomRate transform:
				// 5 on arrival, 1 after one switch, then 2 after another switch and a reset.
				Assert.Contains("m_transZoomRate\n        Transform [5]", screens[1]);
				Assert.Contains("UIButton [BUTTON_AUTORUN_OFF]", screens[2]);
				Assert.Contains("m_transZoomRate\n        Transform [1]", screens[2]);
				Assert.Contains("UIButton [BUTTON_AUTORUN_ON]", screens[3]);
				Assert.Contains("m_transZoomRate\n        Transform [2]", screens[3]);
				Assert.Contains("UserActionLog: EASY_CAMERA_BTN 0 0 0 reset", run.Log);
			}
		}
	
		[Fact]
		public void ADragOfTheCameraAreaTurnsTheWayAutoRunGoes()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The drag moves 1200 to the left on the camera area before auto-run starts, and
				// the 100 frames give the run time to move the frame location.
				string screen = run.Run(ToMain + "drag " + Hud + "/CameraDrag/Drag -1200 0\n"
					+ "tap " + Hud + "/AutoRun/m_iconObj/OnClickIcon\nframes 100\nscreen");
				// unturned, the run goes straight up the map (X:1 Y:3); turned, it leans aside
				Assert.Contains("m_frameLocation\n        UILabel \"X:3 Y:2\"", screen);
				// The end of the drag is logged as an easy-camera user action.
				Assert.Contains("UserActionLog: EASY_CAMERA_BTN 2 0 0 drag end", run.Log);
			}
		}

		[Fact]
		public void TheStatusTakesNamesJobLevelsAndNumbersAndSkipsWhatItDoesNotKnow()
		{
			// The body opens with an entry count of 5, and each entry is an I16 id and its value;
			// the job-level entry holds a job byte (4) and then a level (17). The comment and
			// gacha entries come before the money entry, so money reads as 1200 only if the parser
			// steps over them by their correct sizes.
			byte[] body = new ServerStandIn.FrameWriter().I16(5)
				.I16(misaRex.GameDataSet.SV_PLSTATUS_NAME).Str("Aster")
				.I16(misaRex.GameDataSet.SV_PLSTATUS_JOB_LEVEL).I8(4).I32(17)
				.I16(misaRex.GameDataSet.SV_PLSTATUS_MYPAGE_COMMENT).Str("hello")
				.I16(misaRex.GameDataSet.SV_PLSTATUS_GACHA_LEVEL).I32(9)
				.I16(misaRex.GameDataSet.SV_PLSTATUS_MONEY).I32(1200).ToArray();
			misaRex.PlayerDataSet status = new misaRex.PlayerDataSet();
			status.setStatus(new util.BinaryAdapter(body, 0, body.Length));
			Assert.Equal("Aster", status.GetName().ToString());
			Assert.Equal(17, status.GetJobLevel(4));
			Assert.Equal(1200, status.GetMoney());
		}
	}

	/// <summary>The attack range follows the weapon in the right hand: a wand reaches far, none or a sword does not.</summary>
	public class WeaponRangeTests
	{
		/// <summary>
		/// Builds an item-box list that holds one synced item, sync id 101, with the given equip
		/// point and weapon type.
		/// </summary>
		static misaRex.SyncItemDataList Box(int equipPoint, int weaponType)
		{
			misaRex.SyncItemDataList box = new misaRex.SyncItemDataList(misaRex.SyncItemManager.ItemListType.ITEM_LIST_ITEMBOX);
			misaRex.SyncItemDataSet set = new misaRex.SyncItemDataSet();
			set.setSyncDataId(101);
			set.setItemDataSet(new misaRex.ItemDataSet { nEquipPoint = equipPoint, nWeaponType = weaponType });
			box.addItem(set);
			return box;
		}

		[Fact]
		public void TheRightHandsWeaponDecidesTheAttackRange()
		{
			misaRex.GameDataSet gds = new misaRex.GameDataSet();
			// A wand held in the head slot doesn't count: the range stays short and the last
			// weapon type reads as none.
			gds.setItemList(Box(misaRex.GameDataSet.ITEM_EQUIP_SLOT_HEAD, misaRex.GameDataSet.WEAPON_TYPE_WAND));
			Assert.False(gds.isLongRangeAttack());
			Assert.Equal(misaRex.GameDataSet.WEAPON_TYPE_NONE, gds.m_lastEquipWeaponType);
			// The same wand in the right hand makes the attack long-range.
			gds.setItemList(Box(misaRex.GameDataSet.ITEM_EQUIP_SLOT_RIGHTHAND, misaRex.GameDataSet.WEAPON_TYPE_WAND));
			Assert.True(gds.isLongRangeAttack());
			// With no equip point at all, the range is short again, and the last weapon type is
			// marked as not a weapon rather than none.
			gds.setItemList(Box(misaRex.GameDataSet.ITEM_EQUIP_SLOT_NONE, misaRex.GameDataSet.WEAPON_TYPE_WAND));
			Assert.False(gds.isLongRangeAttack());
			Assert.Equal(misaRex.GameDataSet.WEAPON_TYPE_NOT_WEAPON, gds.m_lastEquipWeaponType);
		}
	}

	/// <summary>The HUD's camera drags turn and zoom the camera (the engine stand-in runs the drag areas).</summary>
	[Collection("engine")]
	public class CameraDragTests
	{
		[Fact]
		public void ARotateDragTurnsTheCameraAndAZoomDragBringsItCloserWhileTheyLast()
		{
			// The test installs its own GameDataSet, with a user action log, as the GAMEDATASET
			// instance, and the drags and the HUD fields set below are reached through it.
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			misaRex.GameDataSet gds = new misaRex.GameDataSet();
			gds.m_userActionLog = new misaRex.UserActionLog();
			im.setInstance(misaRex.INSTANCEID.GAMEDATASET, gds);
			UnityEngine.GameObject hud = new UnityEngine.GameObject("hud");
			hud.transform.SetParent(EngineScene.UiRoot().transform, false);
			// Builds two areas under a HUD object in the UI root, each with a "Drag" child that
			// carries a sprite and a CameraDrag; the first is used to rotate and the second to
			// zoom.
			CameraDrag[] drags = new CameraDrag[2];
			for (int i = 0; i < 2; i++)
			{
				UnityEngine.GameObject area = new UnityEngine.GameObject("area" + i);
				area.transform.SetParent(hud.transform, false);
				UnityEngine.GameObject knob = new UnityEngine.GameObject("Drag");
				knob.transform.SetParent(area.transform, false);
				knob.AddComponent<UISprite>();
				drags[i] = knob.AddComponent<CameraDrag>();
			}
			// One engine frame passes after the objects are built and before they are set on the
			// HUD's camera and zoom fields.
			EngineScene.Frames(1);
			gds.m_MainUI.m_cameraDrag = drags[0];
			gds.m_MainUI.m_zoomDrag = drags[1];
			gameMainParts.CameraController camera = new gameMainParts.CameraController();
			camera.SetDistance(400f);
			gameMainParts.MyCharacterController mcc = new gameMainParts.MyCharacterController(camera);

			// Both drags are enabled, the rotate drag starts and moves 90 in x, the zoom drag
			// moves 100 in y, and one proceed step of 1 applies both.
			foreach (CameraDrag d in drags) d.Enable(true);
			drags[0].SendMessage("OnDragStart");
			drags[0].SendMessage("OnDrag", new UnityEngine.Vector2(90f, 0f));
			drags[1].SendMessage("OnDrag", new UnityEngine.Vector2(0f, 100f));
			mcc.proceed(1f);
			// a quarter turn: the camera, looking down 30 degrees, looks along x
			Assert.Equal(0.866f, camera.getFront().x, 3);
			Assert.Equal(0f, camera.getFront().z, 3);
			// The zoom drag's 100 brings the camera from the distance of 400 set above to 300.
			Assert.Equal(300f, camera.GetDistance(), 3);

			// After Reset and a further step, the angle and the distance hold their values: ending
			// the drags stops them without undoing what they did.
			drags[0].Reset();
			drags[1].Reset();
			mcc.proceed(1f);
			Assert.Equal(0.866f, camera.getFront().x, 3);
			Assert.Equal(300f, camera.GetDistance(), 3);
			// Destroy takes effect at the end of a frame, so one more frame lets the HUD go before
			// another test in the "engine" collection runs.
			UnityEngine.Object.Destroy(hud);
			EngineScene.Frames(1);
		}
	}
}

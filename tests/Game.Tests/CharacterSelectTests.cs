using Xunit;

namespace Game.Tests
{
	/// <summary>Character select against the server stand-in, run from the player's start.</summary>
	public class CharacterSelectTests
	{
		const string Select = "UI Root/CharaSelect(Clone)";
		const string Make = "UI Root/CharaMake(Clone)";

		// From the list: the third (empty) slot, then each screen of character make up to the name.
		static string MakeUpToName(string name)
		{
			return "frames 60\n"
				+ "tap " + Select + "/m_charaSlotBarsL/m_charaSlotBarsL2/CharaSlotBar/TapButton\nframes 5\n"
				+ "tap " + Select + "/TapStartButton\nframes 30\n"
				+ "tap " + Make + "/m_charaMakeTop/m_charaMakeTop0/CharaMakeTop/OnClickMake\nframes 30\n"
				+ "tap " + Make + "/m_charaMakeSexSelect/m_charaMakeSexSelect0/CharaMakeSexSelect/OnClickWoman\nframes 5\n"
				+ "tap " + Make + "/OnClickNext\nframes 30\n"
				+ "tap " + Make + "/OnClickButtonRight\nframes 5\ntap " + Make + "/OnClickNext\nframes 30\n"
				+ "tap " + Make + "/OnClickHairTypeButtonRight\ntap " + Make + "/OnClickHairColorButtonRight\nframes 5\n"
				+ "tap " + Make + "/OnClickNext\nframes 30\n"
				+ "tap " + Make + "/m_charaMakeClassSelect/m_charaMakeClassSelect0/CharaMakeClassSelect/OnClickWizard\nframes 5\n"
				+ "tap " + Make + "/OnClickNext\nframes 30\n"
				+ "tap " + Make + "/OnClickInputName\nframes 2\ntext GUI " + name + "\nframes 5\n"
				+ "tap " + Make + "/OnClickNext\nframes 60\n";
		}

		[Fact]
		public void TheAccountsCharactersStandInTheList()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// 60 frames let the list arrive from the server before the UI is dumped.
				string screen = run.Run("frames 60\nscreen");
				Assert.Contains("UILabel \"Aster\"", screen);
				Assert.Contains("UISprite [JOB_ICON_FIGHTER]", screen);
				Assert.Contains("UILabel \"12\"", screen);
				Assert.Contains("UILabel \"Brill\"", screen);
				Assert.Contains("UILabel \"空き\"", screen);
			}
		}

		[Fact]
		public void AMadeCharacterJoinsTheListAndTheServer()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// After the dialog's Yes, 90 frames cover the server's answer before Return goes
				// back to the list.
				string screen = run.Run(MakeUpToName("Celia")
					+ "tap " + Make + "/m_dialogYesNoPrefab(Clone)/OnClickYes\nframes 90\n"
					+ "tap " + Make + "/OnClickReturn\nframes 90\nscreen");
				ServerStandIn.Character made = run.Server.World.Characters.Find(c => c.Name == "Celia");
				Assert.NotNull(made);
				// Choosing woman and wizard in MakeUpToName is expected to reach the server as
				// class 1 and sex 1.
				Assert.Equal(1, made.ClassId);
				Assert.Equal(1, made.Sex);
				Assert.Contains("UILabel \"Celia\"", screen);
				// The dump no longer holding the make screen shows Return closed it.
				Assert.DoesNotContain("CharaMake(Clone)", screen);
			}
		}

		[Fact]
		public void ANameWithAControlCharacterIsRefused()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The tab in the name must bring up the refusal message instead of the
				// confirmation, and the server keeps its two characters.
				string screen = run.Run(MakeUpToName("Ce\tlia") + "screen");
				Assert.Contains("UILabel \"名前に使えな", screen);
				Assert.DoesNotContain("を作成します", screen);
				Assert.Equal(2, run.Server.World.Characters.Count);
			}
		}

		[Fact]
		public void ACharacterIsDeletedThroughFourWindows()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The second slot is picked and the delete windows are passed in order; the screen
				// is dumped before the last TapDelWinButton3, so the label check sees the list
				// before that last tap.
				string screen = run.Run("frames 60\n"
					+ "tap " + Select + "/m_charaSlotBarsL/m_charaSlotBarsL1/CharaSlotBar/TapButton\nframes 5\n"
					+ "tap " + Select + "/TapDelete\nframes 5\n"
					+ "tap " + Select + "/TapDelWinToggle\ntap " + Select + "/TapDelWinSelectButton1\nframes 5\n"
					+ "tap " + Select + "/TapDelWinSelectButton2\nframes 5\n"
					+ "tap " + Select + "/TapDelWinButton3\nframes 5\n"
					+ "screen\n"
					+ "tap " + Select + "/TapDelWinButton3\nframes 90");
				Assert.Contains("UILabel \"Brill", screen);
				// Only character 1002 is removed; 1001 stays on the server.
				Assert.Null(run.Server.World.FindCharacter(1002));
				Assert.NotNull(run.Server.World.FindCharacter(1001));
			}
		}

		[Fact]
		public void PickingAServerOfAnotherWorldLogsInThere()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string screen = run.Run("frames 60\ntap " + Select + "/TapChangeServer\nframes 20\n"
					+ "tap UI Root/ServerList(Clone)/m_grid/UIGrid/ServerListItem(Clone)[1]/OnClickItem\nframes 60\nscreen");
				// The log line shows that picking an entry from the server list moves the game
				// from select to a relogin connection.
				Assert.Contains("SELECT -> CONNECT_RELOGIN", run.Log);
				Assert.Contains("m_serverName0\n        UILabel \"Borealis\"", screen);
				Assert.DoesNotContain("ServerList(Clone)", screen);
			}
		}

		[Fact]
		public void TheModeSwitchTellsTheServerAndRelistsThenExitEndsTheGame()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				System.IO.StringWriter serverLog = new System.IO.StringWriter();
				// TextWriter.Synchronized serialises writes to the log, whichever thread makes
				// them.
				run.Server.Log = System.IO.TextWriter.Synchronized(serverLog);
				string output = run.Run("frames 60\ntap " + Select + "/ChangeGameMode\nframes 60\nscreen\n"
					+ "tap " + Select + "/TapExit\nframes 10\ntap " + Select + "/TapExitYes\nframes 30");
				Assert.Contains("account action 23", serverLog.ToString());
				Assert.Contains("SELECT -> LOAD", run.Log);
				Assert.Contains("m_modeSwitchLabel0\n        UILabel \"チャレンジマップモード\"", output);
				Assert.Contains("CHARASEL2 -> APP_EXIT", run.Log);
				// The output ends with the quit line, so nothing runs after the exit is confirmed.
				Assert.EndsWith("the game quit\n", output);
			}
		}

		[Fact]
		public void StartingWithACharacterEntersTheGame()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				run.Run("frames 60\ntap " + Select + "/TapStartButton\nframes 90");
				Assert.Contains("CHARASEL2 -> ZONEINITIALIZE", run.Log);
				Assert.Contains("ZONEINITIALIZE -> ZONELOGIN", run.Log);
				Assert.Contains("ZONELOGIN -> MAIN", run.Log);
				// The server records the started character as the account's last one.
				Assert.Equal(1001, run.Server.World.Account.LastCharacterId);
			}
		}
	}
}

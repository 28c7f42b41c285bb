/*
 * Drives the game with scripted player commands (keys, frame waits, taps on UI paths, screen
 * prints) and checks the quest window against the printed screens and the server's world. InGame
 * builds the shared script pieces: Start reaches the game, Menu(entry) opens the in-game menu on
 * one entry, and Screens cuts the output at each print. Every test opens a PlayerRun, runs one
 * script and then asserts. Screens' element 0 is whatever comes before the first print, so the
 * first printed screen is element 1.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>Reaching the game from the player: the character select's start, the in-game menu, the screen prints.</summary>
	static class InGame
	{
		/// <summary>
		/// The same command text as InGameTests.ToMain; every script that needs the game running
		/// puts it first.
		/// </summary>
		public const string Start = InGameTests.ToMain;

		/// <summary>Opens the in-game menu and runs its entry (1 the first).</summary>
		public static string Menu(int entry)
		{
			string keys = "key Menu\nframes 2\n";
			// Presses DownArrow entry − 1 times. Menu(13) presses it 12 times, and an entry of 1
			// or less presses it not at all.
			for (int i = 1; i < entry; i++) keys += "key DownArrow\nframes 1\n";
			// The 10 frames give the chosen window time to open before the script's next command.
			return keys + "key Return\nframes 10\n";
		}

		/// <summary>Each screen print of the output.</summary>
		public static string[] Screens(string output)
		{
			// With Multiline, ^ matches at each line start, and the lookahead keeps the "UI Root"
			// line at the head of the piece that follows it.
			return Regex.Split(output, "^(?=UI Root\n)", RegexOptions.Multiline);
		}
	}

	/// <summary>The adventure note's quest list, its footer filter, a warp from a quest and the road map.</summary>
	public class QuestTests
	{
		const string Window = "UI Root/QuestWindow(Clone)";
		/// <summary>
		/// The icon's number is appended to this path, so Footer + "2" names m_footerIconList2.
		/// </summary>
		const string Footer = Window + "/window/Footer/m_footerPrefab(Clone)/m_footerIconList/m_footerIconList";

		[Fact]
		public void TheQuestListFollowsTheFooterAndAWarpMovesTheCharacter()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Prints the list, picks footer icon 2 and prints again, then warps from the first
				// item and waits 60 frames for the zone change.
				string[] screens = InGame.Screens(run.Run(InGame.Start + InGame.Menu(13) + "frames 5\nscreen\n"
					+ "tap " + Footer + "2/QuestFooterIcon/OnClickIcon\nframes 5\nscreen\n"
					+ "tap " + Window + "/m_vrQuestItemControl/VrQuestItemControl/m_grid/item 0/OnClickWarp\nframes 60"));
				Assert.Contains("UILabel \"The Harbor Letter\"", screens[1]);
				Assert.Contains("UILabel \"Daily Herbs\"", screens[1]);
				Assert.DoesNotContain("Tales of the Coast", screens[1]);
				Assert.Contains("UILabel \"Bats in the Cave\"", screens[2]);
				Assert.Contains("UILabel \"Daily Herbs\"", screens[2]);
				Assert.DoesNotContain("The Harbor Letter", screens[2]);
				// Character 1001 must be in zone 102 once the warp is done.
				Assert.Equal(102, run.Server.World.FindCharacter(1001).ZoneId);
				Assert.Contains("MAIN -> ZONEINITIALIZE", run.Log);
				// Asserting exactly two ZONELOGIN -> MAIN transitions means the warp had to make a
				// second full zone login.
				Assert.Equal(2, Regex.Matches(run.Log, "ZONELOGIN -> MAIN").Count);
			}
		}

		[Fact]
		public void ADragScrollsTheListToItsSixthQuest()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The "0 -600" after the item's path is the drag's offset, which moves the list
				// far enough to reach a later quest.
				string[] screens = InGame.Screens(run.Run(InGame.Start + InGame.Menu(13) + "frames 5\nscreen\n"
					+ "drag " + Window + "/m_vrQuestItemControl/VrQuestItemControl/m_grid/item 1 0 -600\nframes 10\nscreen"));
				Assert.Contains("UILabel \"Lost Lantern\"", screens[1]);
				Assert.DoesNotContain("Night Watch", screens[1]);
				Assert.Contains("UILabel \"Night Watch\"", screens[2]);
			}
		}

		[Fact]
		public void TheRoadMapShowsTheChaptersAndAPickedChapterIsMapped()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string[] screens = InGame.Screens(run.Run(InGame.Start + InGame.Menu(13) + "frames 5\n"
					+ "tap " + Footer + "1/QuestFooterIcon/OnClickIcon\nframes 5\nscreen\n"
					+ "tap " + Window + "/QuestRoadMap(Clone)/m_chapterGrid/UIGrid/chapter 2/TapChapterItem\nframes 5\nscreen"));
				// The expected text includes the newline and the child's indentation, which pins
				// the label directly under m_chapterNameLabel.
				Assert.Contains("m_chapterNameLabel\n              UILabel \"Departure\"", screens[1]);
				Assert.Contains("UILabel \"1/2\"", screens[1]);
				Assert.Contains("UILabel \"0/1\"", screens[1]);
				// A name in angle brackets in the print marks the handler the node answers a tap
				// with.
				Assert.Contains("quest 500 <TapRoadMapItem>", screens[1]);
				Assert.Contains("UISprite [QTM_BTN_boss]", screens[1]);
				Assert.Contains("quest 501 <TapRoadMapItem>", screens[2]);
				Assert.DoesNotContain("quest 502", screens[2]);
			}
		}

		[Fact]
		public void TheCollectionIconListsTheBooksAndABooksDetailsOpen()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// the footer's collection icon at character select, then the first book
				string[] screens = InGame.Screens(run.Run("frames 60\ntap UI Root/AppFooter(Clone)/m_grid/m_grid0/UIGrid/FooterIcon4/OnClick\n"
					+ "frames 20\nscreen\ntap " + Window + "/m_vrQuestItemControl/VrQuestItemControl/m_grid/item 0/OnClickItem\nframes 20\nscreen"));
				Assert.Contains("UILabel \"Tales of the Coast\"", screens[1]);
				Assert.DoesNotContain("Bats in the Cave", screens[1]);
				// The C# "\\n" is a literal backslash and n, the way the print writes the label's
				// line break between title and text.
				Assert.Contains("UILabel \"Tales of the Coast\\nStories the sailors tell.\"", screens[2]);
			}
		}

		[Fact]
		public void AQuestThatCannotBeWarpedToSaysSoAndStays()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string screen = run.Run(InGame.Start + InGame.Menu(13) + "frames 5\n"
					+ "tap " + Window + "/m_vrQuestItemControl/VrQuestItemControl/m_grid/item 3/OnClickWarp\nframes 10\nscreen");
				Assert.Contains("UILabel \"Sealed Ruins\"", screen);
				Assert.Contains("UILabel \"このクエストへはワープできない\"", screen);
				// The zone is still 101, so the refused warp never moved the character.
				Assert.Equal(101, run.Server.World.FindCharacter(1001).ZoneId);
				Assert.DoesNotContain("MAIN -> ZONEINITIALIZE", run.Log);
			}
		}
	}
}

/*
 * Tests the skill tree, the skill list, and the passive and succession skills through scripted UI.
 * Each check reads the fighter's tree (class 0) of character 1001 from the server's world.
 * SkillConditionTests instead calls SkillSphereController.CheckCondition directly. It first
 * encodes a small tree with the server's own message builders and decodes it with the client's
 * receivers into a GameDataSet that it swaps in for the test's duration. Menu here is the slower
 * route that StatusTests reuses too: 2 frames per step and 40 after Return, compared with
 * InGame.Menu's 1 and 10.
 */
using Xunit;

namespace Game.Tests
{
	/// <summary>The skill tree and its tutorial, the skill list, the passive and succession skills, in game.</summary>
	public class SkillTests
	{
		const string Tree = "UI Root/SkillSphereWindow";
		/// <summary>
		/// The confirm button of the tree's yes/no dialog; each learn or level-up is tapped through
		/// it.
		/// </summary>
		const string YesNo = Tree + "/m_yesnoDialog/SkillYesNoDialog/TapSelectButton";

		/// <summary>From the player's start into the game, then the menu's entry n.</summary>
		public static string Menu(int n)
		{
			string s = InGameTests.ToMain + "key Menu\nframes 2\n";
			// n − 1 DownArrow presses, so Menu(6) presses five times.
			for (int i = 1; i < n; i++) s += "key DownArrow\nframes 2\n";
			// 40 frames let the opened window and its data settle before the next tap.
			return s + "key Return\nframes 40\n";
		}

		/// <summary>
		/// Selects the tree node at a grid position such as "2-0" and waits 5 frames for its detail
		/// to show.
		/// </summary>
		static string Icon(string pos) { return "tap " + Tree + "/m_transPosRoot/Transform/" + pos + "/SkillItem\nframes 5\n"; }

		static ServerStandIn.ClassSkillTree FighterTree(PlayerRun run)
		{
			// Returns null when the character has no class-0 tree; LevelOf then throws on
			// tree.Skills.
			return run.Server.World.FindCharacter(1001).SkillTree.Find(t => t.ClassId == 0);
		}

		static int LevelOf(ServerStandIn.ClassSkillTree tree, int baseSkillId)
		{
			ServerStandIn.SkillState s = tree.Skills.Find(k => k.BaseSkillId == baseSkillId);
			// A skill the tree lacks counts as level 0, so an assert of 0 means "not learned".
			return s == null ? 0 : s.Level;
		}

		[Fact]
		public void ASkillIsLearnedAndLevelledUpAndOneThatCostsTooMuchIsRefused()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Learns node 2-0, levels up 1-0, selects 2-1 and prints its dialog, then sends
				// the learn anyway. That gives three prints after the opening one.
				string output = run.Run(Menu(6) + "frames 20\nscreen\n"
					+ Icon("2-0") + "tap " + Tree + "/TapGetSkillButton\nframes 5\ntap " + YesNo + "\nframes 30\n"
					+ Icon("1-0") + "tap " + Tree + "/TapLevelupButton\nframes 5\ntap " + YesNo + "\nframes 30\n"
					+ Icon("2-1") + "screen\n"
					+ "tap " + Tree + "/TapGetSkillButton\nframes 5\ntap " + YesNo + "\nframes 20\nscreen");
				// string.Split cuts at every "UI Root\n", not only at line starts as
				// InGame.Screens does, so screens[1] is again the first print.
				string[] screens = output.Split("UI Root\n");
				Assert.Contains("UILabel \"Slash II\"", screens[1]);
				Assert.Contains("UILabel \"Guard Up\"", screens[1]);
				Assert.Contains("UILabel \"Iron Body\"", screens[1]);
				// Three points before anything is spent; learning and levelling take one each,
				// which leaves the 1 checked below.
				Assert.Contains("m_infoSkillPoint\n      UILabel \"3\"", screens[1]);
				// learned Guard Up (1 point), Slash up to its third level (1 point)
				ServerStandIn.ClassSkillTree tree = FighterTree(run);
				Assert.Equal(1, LevelOf(tree, 101));
				Assert.Equal(3, LevelOf(tree, 100));
				Assert.Equal(1, tree.LeftPoint);
				Assert.Equal(1, run.Server.World.FindCharacter(1001).SkillPointLeft);
				// Power Strike costs 5: the dialog says so and its button is off; sent anyway, the server refuses it
				Assert.Contains("m_infoSkillPoint\n      UILabel \"1\"", screens[2]);
				// Cost over points left, with the left value after an NGUI colour tag.
				Assert.Contains("UILabel \"5 / [ff7d18]1\"", screens[2]);
				Assert.Contains("m_selectButton\n        UIButton (disabled)", screens[2]);
				// The refusal text comes back from the server with the code it sent.
				Assert.Contains("Power Strike スキルポイントが足りません(-2)", screens[3]);
				Assert.Equal(0, LevelOf(tree, 120));
				Assert.Equal(1, tree.LeftPoint);
			}
		}

		[Fact]
		public void TheRecommendedSetTakesThePriorityOrderWithinThePointsInOneRequest()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// One recommend tap and one confirmation make the whole set; 40 frames cover the
				// server's reply.
				string output = run.Run(Menu(6) + "frames 20\ntap " + Tree + "/TapRecommendButton\nframes 5\ntap " + YesNo + "\nframes 40\nscreen");
				ServerStandIn.ClassSkillTree tree = FighterTree(run);
				// priority 101, 130, 103 (1 point each), 120 (5): the three fit the 3 points
				Assert.Equal(1, LevelOf(tree, 101));
				Assert.Equal(1, LevelOf(tree, 130));
				Assert.Equal(3, LevelOf(tree, 100));
				Assert.Equal(0, LevelOf(tree, 120));
				// All 3 points are spent by the three 1-point entries, so 120, at 5, stays
				// unlearned at 0.
				Assert.Equal(0, tree.LeftPoint);
				Assert.Contains("m_infoSkillPoint\n      UILabel \"0\"", output);
			}
		}

		[Fact]
		public void TheTutorialRunsWhileUnfinishedLearnsTheFirstRecommendedSkillAndCloses()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				ServerStandIn.Character aster = run.Server.World.FindCharacter(1001);
				// Setting tutorial "1" to 0 marks it unfinished before the run, which makes
				// opening the tree start the tutorial.
				aster.Tutorials["1"] = 0;
				string close = "tap UI Root/TutorialSkillTree/TapCloseChapter\n";
				string commands = Menu(6) + "frames 20\nscreen\n";
				// Seven chapter closes 15 frames apart; the 80-frame wait that follows comes
				// before the last two closes.
				for (int i = 0; i < 7; i++) commands += close + "frames 15\n";
				string output = run.Run(commands + "frames 80\n" + close + "frames 10\n" + close + "frames 30\nscreen");
				string[] screens = output.Split("UI Root\n");
				Assert.Contains("TutorialSkillTree <TapCloseChapter>", screens[1]);
				Assert.DoesNotContain("SkillSphereWindow", screens[2]);
				Assert.DoesNotContain("TutorialSkillTree", screens[2]);
				Assert.Equal(1, LevelOf(FighterTree(run), 101));
				// After the tutorial the server holds 2 for it.
				Assert.Equal(2, aster.Tutorials["1"]);
			}
		}

		[Fact]
		public void TheSkillListAsksForTheJobsListsAndInTreeModeSaysSoThenCloses()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				System.IO.StringWriter serverLog = new System.IO.StringWriter();
				// TextWriter.Synchronized serialises writes to the shared StringWriter.
				run.Server.Log = System.IO.TextWriter.Synchronized(serverLog);
				string output = run.Run(Menu(7) + "screen\ntap UI Root/SimpleModalDialog/TapButton\nframes 10\nscreen");
				string[] screens = output.Split("UI Root\n");
				// Both request ids must reach the server's log when the list opens.
				Assert.Contains("got 172037", serverLog.ToString());
				Assert.Contains("got 172033", serverLog.ToString());
				Assert.Contains("ここに表示されているスキルは従来スタイル時に修得するスキル", screens[1]);
				// The dialog's button has closed it.
				Assert.DoesNotContain("SimpleModalDialog", screens[2]);
			}
		}

		[Fact]
		public void ThePassiveListAndTheSuccessionSkillsShowWhatTheOtherJobTaughtAndOneIsPutOn()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string passive = "UI Root/PassiveWindow(Clone)";
				string commands = Menu(8) + "tap " + passive + "/m_listGrid/UIGrid/PassiveListItem/TapItem\nframes 2\nscreen\n"
					+ "tap " + passive + "/OnClickBack\nframes 10\n";
				// Nine presses, i running 8 through 16, so counting on from entry 8 the target is
				// entry 17.
				for (int i = 8; i < 17; i++) commands += "key DownArrow\nframes 2\n";
				string output = run.Run(commands + "key Return\nframes 30\nscreen\n"
					+ "tap UI Root/SkillSuccessionWindow(Clone)/m_grid/item 0/OnClickItem\nframes 10\nscreen");
				string[] screens = output.Split("UI Root\n");
				Assert.Contains("m_name\n            UILabel \"Keen Eye\"", screens[1]);
				Assert.Contains("m_className\n            UILabel \"シーフ\"", screens[1]);
				Assert.Contains("m_inheritIcon\n            UISprite [small_icon_02]", screens[1]);
				Assert.Contains("m_footerMessage\n      UILabel \"Hit rate up.\"", screens[1]);
				Assert.Contains("m_nameLabel\n          UILabel \"Keen Eye\"", screens[2]);
				Assert.DoesNotContain("m_equipObj", screens[2]);
				Assert.Contains("m_equipObj", screens[3]);
				// The server's fighter tree now holds succession skill 400.
				Assert.Contains(400, FighterTree(run).SuccessionSkills);
			}
		}
	}
}

namespace Game.Tests
{
	/// <summary>The skill tree's condition for learning a skill (SkillSphereController.CheckCondition), on trees as the server sends them.</summary>
	[Collection("engine")]
	public class SkillConditionTests
	{
		[Fact]
		public void ASkillNeedsItsRequiredSkillsLearnedAndTheSkillRank()
		{
			// A world with one tree: A (base 10) with no needs, and B (base 20), which needs A
			// learned and skill rank 2.
			ServerStandIn.World world = new ServerStandIn.World();
			ServerStandIn.SkillTreeClass tree = new ServerStandIn.SkillTreeClass();
			ServerStandIn.SkillTreeGroup a = new ServerStandIn.SkillTreeGroup { BaseSkillId = 10 };
			a.Skills.Add(new ServerStandIn.TreeSkill { SkillId = 10, Name = "A" });
			ServerStandIn.SkillTreeGroup b = new ServerStandIn.SkillTreeGroup { BaseSkillId = 20, Index = 1 };
			b.Skills.Add(new ServerStandIn.TreeSkill { SkillId = 20, Name = "B", NeedSkillRank = 2, NeedSkills = { 10 } });
			tree.Groups.Add(a);
			tree.Groups.Add(b);
			world.SkillTrees.Add(tree);
			ServerStandIn.Character c = new ServerStandIn.Character();
			ServerStandIn.ClassSkillTree state = new ServerStandIn.ClassSkillTree();
			c.SkillTree.Add(state);

			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			// The GameDataSet is a shared singleton, so the current one is saved and put back in
			// finally. The "engine" collection keeps these tests from running in parallel with the
			// others that touch it.
			object saved = im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
			misaRex.GameDataSet gds = new misaRex.GameDataSet();
			im.setInstance(misaRex.INSTANCEID.GAMEDATASET, gds);
			try
			{
				byte[] data = ServerStandIn.SkillHandlers.SkillTreeDataBody(world).ToArray();
				// Building the bytes with the server's handler and reading them with the client's
				// receiver makes the condition work on the data as it crosses the wire.
				gds.m_skillTreeData = SkillTreeDataSet.recvSkillTreeDataNotify(new util.BinaryAdapter(data, 0, data.Length));
				bool[] results = new bool[3];
				for (int i = 0; i < 3; i++)
				{
					// 0: A not learned, rank 2; 1: A learned, rank 1; 2: A learned, rank 2
					state.Skills.Clear();
					if (i > 0) state.Skills.Add(new ServerStandIn.SkillState { BaseSkillId = 10, Level = 1, SkillId = 10 });
					// Skill rank 1 for case 1 only; cases 0 and 2 have rank 2.
					gds.m_myStatus.m_skillLevel = i == 1 ? 1 : 2;
					byte[] info = ServerStandIn.StatusHandlers.SkillTreeInfoBody(c).ToArray();
					// The status is encoded and decoded again on each pass, so every case sees its
					// own learned skills.
					gds.m_skillTreeStatus = SkillTreeStatus.recvSkillTreeInfoNotify(new util.BinaryAdapter(info, 0, info.Length));
					results[i] = SkillSphereController.CheckCondition(20);
				}
				// Only case 2 meets both the learned A and the rank.
				Assert.Equal(new[] { false, false, true }, results);
				// A has no requirements, so it passes with any state left from the loop.
				Assert.True(SkillSphereController.CheckCondition(10));
			}
			finally
			{
				im.setInstance(misaRex.INSTANCEID.GAMEDATASET, saved);
			}
		}
	}
}

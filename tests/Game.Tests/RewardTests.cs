/*
 * Claims an achievement, puts a title together and joins the defensive war through the game's UI,
 * then checks both the printed screens and what the server's world recorded for character 1001. A
 * last test checks that the treasure box effect appears and then goes away. Each script starts
 * from InGame.Start and reaches its window by the in-game menu, the shortcut menu or keys alone.
 */
using Xunit;

namespace Game.Tests
{
	/// <summary>Achievements, titles, the defensive war and treasure boxes, in game against the server.</summary>
	public class RewardTests
	{
		[Fact]
		public void AnAchievementsRewardIsClaimedAndTheServerRecordsIt()
		{
			const string Window = "UI Root/AchievementWindow(Clone)";
			using (PlayerRun run = new PlayerRun(true))
			{
				// Menu entry 14 opens the achievements: tab 1, the first achievement, then its
				// reward button.
				string[] screens = InGame.Screens(run.Run(InGame.Start + InGame.Menu(14)
					+ "tap " + Window + "/m_windowObj/m_achievementHeaderPrefab(Clone)/OnClickTab1\nframes 5\nscreen\n"
					+ "tap " + Window + "/m_grid/item 0/OnClickAchieve\nframes 5\n"
					+ "tap " + Window + "/m_windowObj/m_achievementInfoPrefab(Clone)/OnClickReward\nframes 10\nscreen"));
				Assert.Contains("UILabel \"First steps\"", screens[1]);
				Assert.DoesNotContain("Collector", screens[1]);
				Assert.Contains("m_achievementRewardPrefab(Clone)", screens[2]);
				Assert.Contains("UILabel \"Healing Herb x3\"", screens[2]);
				Assert.Contains("Label \"Healing Herb x3 を手に入れました\"", screens[2]);	// the item box's change reached the game
				ServerStandIn.Character aster = run.Server.World.FindCharacter(1001);
				// Status 3 is what the server stores for the claimed achievement.
				Assert.Equal(3, aster.Achievements.Find(a => a.AchievementId == 1).Status);
				Assert.Equal(8, aster.Items.Find(x => x.Name == "Healing Herb").Count);
				// The account's point total the world holds after the claim.
				Assert.Equal(3005, run.Server.World.Account.Point);
			}
		}

		[Fact]
		public void ATitleIsChosenFromItsPartsAndTheServerRecordsIt()
		{
			const string Window = "UI Root/DegreeWindow(Clone)";
			const string Grid = Window + "/m_listGrid/m_listGrid";
			const string Menu = "UI Root/MainUI(Clone)/ShortcutMenu";
			using (PlayerRun run = new PlayerRun(true))
			{
				// Opens the shortcut menu, then its icon 14. It picks the second addItem of grid 0
				// ([1] counts from zero) and the only addItem of grids 1 and 2, then decides and
				// confirms.
				string screen = run.Run(InGame.Start + "tap " + Menu + "/OnClickSwitch\nframes 3\n"
					+ "tap " + Menu + "/m_grid/UIGrid/14/OnClickIcon\nframes 10\n"
					+ "tap " + Grid + "0/UIGrid/addItem[1]/OnClickButton\ntap " + Grid + "1/UIGrid/addItem/OnClickButton\n"
					+ "tap " + Grid + "2/UIGrid/addItem/OnClickButton\nframes 2\ntap " + Window + "/OnClickDecide\nframes 3\n"
					+ "tap " + Window + "/m_dialogPrefab(Clone)/OnClickOk\nframes 10\nscreen");
				Assert.Contains("m_nameObject0 \"Quiet \"", screen);
				Assert.Contains("UILabel \"称号を変えました\"", screen);
				// One title id for each of the three part grids, in grid order.
				Assert.Equal(new[] { 2, 3, 4 }, run.Server.World.FindCharacter(1001).TitleIds);
			}
		}

		[Fact]
		public void JoiningTheDefensiveWarAtAColonyReachesTheServer()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Keys only: entry 15, Return, one step down, Return, then 40 frames for the move
				// to the colony.
				run.Run(InGame.Start + InGame.Menu(15) + "key Return\nframes 5\nkey DownArrow\nframes 2\nkey Return\nframes 40");
				ServerStandIn.Character aster = run.Server.World.FindCharacter(1001);
				Assert.Equal(32, aster.WorldEventId);
				Assert.Equal(202, aster.ZoneId);
			}
		}

		[Fact]
		public void ATreasureBoxFromTheServerShowsItsItemsThenIsCollected()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Prints once after 10 frames and again after 120 more, so the second print shows
				// the box after collection.
				string[] screens = InGame.Screens(run.Run(InGame.Start + "frames 10\nscreen\nframes 120\nscreen"));
				// The exact indentation makes the three item objects direct children of
				// m_itemObjects, and no m_itemObjects3 may sit among them.
				Assert.Contains("TreasureItemEffect(Clone)\n      m_itemObjects\n        m_itemObjects1\n        m_itemObjects2\n        m_itemObjects4", screens[1]);
				Assert.DoesNotContain("TreasureItemEffect", screens[2]);
			}
		}
	}
}

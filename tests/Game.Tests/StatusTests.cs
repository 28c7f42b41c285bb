/*
 * Checks stat allocation, the status window's pages, the profile comment, and another player's
 * status, all scripted through SkillTests.Menu. Results are read both from the printed screens and
 * from the server's character records. Page(n) taps footer icon n of the status window. Its taps
 * on the allocation control use a path that begins at the control itself.
 */
using Xunit;

namespace Game.Tests
{
	/// <summary>Stat points, the status pages and the profile comment, another player's status, in game.</summary>
	public class StatusTests
	{
		const string Window = "UI Root/PlayerStatusWindow(Clone)";
		const string Footer = Window + "/m_playerStatusFooter/PlayerStatusFooter/m_list/m_list";

		/// <summary>
		/// Footer ends in m_list, so Page(4) taps m_list4.
		/// </summary>
		static string Page(int index) { return "tap " + Footer + index + "/PlayerStatusFooterIcon/OnClickIcon\n"; }

		[Fact]
		public void PointsAddedToThreeStatsAreSubmittedAndTheServerAndTheScreenTakeThem()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string c = "tap m_prefabStatAllocateControl(Clone)/";
				// Each stat is selected and given one point with its plus button, INT, MND and AGI
				// in that order. Submit and the dialog's right button then send it, and 120 frames
				// let the power-up effect finish.
				string output = run.Run(SkillTests.Menu(9) + c + "OnClickINT\n" + c + "OnClickINT_Plus\n" + c + "OnClickMND\n" + c + "OnClickMND_Plus\n"
					+ c + "OnClickAGI\n" + c + "OnClickAGI_Plus\nframes 2\nscreen\n"
					+ c + "OnClickSubmit\nframes 5\n" + c + "m_dialog/DialogWindow/OnClickRight\nframes 120\nscreen");
				string[] screens = output.Split("UI Root\n");
				// Two points remain after the three taps, so five were left before.
				Assert.Contains("m_labelLeftPoint\n        UILabel \"2\"", screens[1]);
				Assert.Contains("m_value1\n        UILabel \"+10\"", screens[1]);
				ServerStandIn.Character aster = run.Server.World.FindCharacter(1001);
				// the world's order: STR, VIT, AGI, INT, MND, DEX
				Assert.Equal(new[] { 10, 6, 3, 3, 5, 4 }, aster.StatAllocated);
				// The server's points left agree with the screen.
				Assert.Equal(2, aster.StPointLeft);
				// the new status: MND 12 (x10) with 5 allocated, INT 8 with 3, AGI 9 with 3; the power-up effect plays through
				Assert.Contains("m_value00\n        UILabel \"120\"\n      m_value1\n        UILabel\n      m_value2\n        UILabel \"(5)\"\n  m_btnINT", screens[2]);
				Assert.Contains("m_value00\n        UILabel \"80\"\n      m_value1\n        UILabel\n      m_value2\n        UILabel \"(3)\"\n  m_btnAGI", screens[2]);
				Assert.Contains("m_value00\n        UILabel \"90\"\n      m_value1\n        UILabel\n      m_value2\n        UILabel \"(3)\"\n  m_btnDEX", screens[2]);
				// With nothing pending, submit is disabled.
				Assert.Contains("m_btnSubmit\n        UIButton \"決定\" (disabled)", screens[2]);
				Assert.DoesNotContain("exception", run.Log);
			}
		}

		[Fact]
		public void TheRecommendedPointsGoFirstToTheStatsFurthestBehind()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				ServerStandIn.Character aster = run.Server.World.FindCharacter(1001);
				// at level 12 these are 1 to 6 points behind (STR 1, VIT 2, INT 3, MND 4, AGI 5, DEX 6), with 5 points left
				aster.StatAllocated = new int[6];
				// StatBetter holds the targets that the allocation is measured against, in the
				// world's order.
				aster.StatBetter = new[] { 2, 5, 12, 7, 10, 14 };
				string c = "tap m_prefabStatAllocateControl(Clone)/";
				// The first right-button tap accepts the recommendation, and the second confirms
				// the submit.
				run.Run(SkillTests.Menu(9) + c + "OnClickOsusume\nframes 2\n" + c + "m_dialog/DialogWindow/OnClickRight\nframes 2\n"
					+ c + "OnClickSubmit\nframes 5\n" + c + "m_dialog/DialogWindow/OnClickRight\nframes 120");
				// the world's order: STR, VIT, AGI, INT, MND, DEX; STR, the nearest, goes without
				Assert.Equal(new[] { 0, 1, 1, 1, 1, 1 }, aster.StatAllocated);
				// All five points are placed.
				Assert.Equal(0, aster.StPointLeft);
			}
		}

		[Fact]
		public void TheStatusPagesShowTheCharacterAndANewCommentIsSaved()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string profile = Window + "/m_windowObj/m_statusProfilePrefab(Clone)/m_playerStatusProfile/m_playerStatusProfile0/PlayerStatusProfile";
				// Prints in order: the first page, page 2, page 4 at once and again 30 frames
				// later, the close dialog, and the screen after confirming.
				string output = run.Run(SkillTests.Menu(4) + "screen\n" + Page(2) + "frames 2\nscreen\n"
					+ Page(4) + "frames 5\nscreen\nframes 30\nscreen\n"
					+ "text " + profile + "/m_input Good day!\ntap " + profile + "/OnInputComment\n"
					+ "tap " + Window + "/OnClickClose\nframes 5\nscreen\ntap " + Window + "/m_dialogPrefab(Clone)/OnClickRight\nframes 20\nscreen");
				string[] screens = output.Split("UI Root\n");
				Assert.Contains("m_nameLabel\n          UILabel \"Aster\"", screens[1]);
				Assert.Contains("m_hpMaxLabel\n          UILabel \"420\"", screens[1]);
				// A 300-character window after m_strNum. It throws if the label is missing
				// (IndexOf gives −1) or if fewer than 300 characters follow.
				string str = screens[1].Substring(screens[1].IndexOf("m_strNum"), 300);
				Assert.Contains("num0 [STATUS_2]", str);
				Assert.Contains("num1 [STATUS_0]", str);
				Assert.Contains("m_titleLabel\n      UILabel \"装備\"", screens[2]);
				Assert.Contains("UISprite [BODY_ICON_RING]", screens[2]);
				// the profile waits for its animation, then shows the comment
				Assert.DoesNotContain("m_statusProfilePrefab(Clone)", screens[3]);
				// The fourth print still shows the stored comment; the new one reaches the server
				// only after the dialog.
				Assert.Contains("UIInput \"Hello.\"", screens[4]);
				Assert.Contains("UILabel \"一言を更新しますか？\"", screens[5]);
				Assert.Equal("Good day!", run.Server.World.FindCharacter(1001).PlayerComment);
				// Confirming closes the window.
				Assert.DoesNotContain("PlayerStatusWindow(Clone)", screens[6]);
			}
		}

		[Fact]
		public void AnotherPlayersStatusOpensFromARecruitsMemberWithoutApproachOutOfView()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Moves character 2001 to zone 100 so it is out of view.
				run.Server.World.Players.Find(c => c.CharacterId == 2001).ZoneId = 100;	// Corin out of my zone
				// Menu entry 11 lists party recruits; the first recruit's details open, then the
				// first member's element is tapped for its status.
				string output = run.Run(SkillTests.Menu(11) + "frames 20\n"
					+ "tap UI Root/PartyRecruitListWindow(Clone)/m_wrapContent/WLUIVrWrapContent/item 0/OnClickItem\nframes 40\n"
					+ "tap UI Root/m_prefabDetail(Clone)/m_memberAnchores/m_memberAnchores0/m_prefabMemberElement(Clone)\nframes 20\n"
					+ "screen\n" + Page(4) + "frames 40\nscreen");
				string[] screens = output.Split("UI Root\n");
				Assert.Contains("m_nameLabel\n          UILabel \"Corin\"", screens[1]);
				Assert.Contains("m_classLabel\n          UILabel \"クレリック\"", screens[1]);
				Assert.Contains("m_hpMaxLabel\n          UILabel \"380\"", screens[1]);
				// the profile of another: no comment editing; no approach buttons, as Corin is not in view
				Assert.Contains("m_chNameLabel\n                UILabel \"Corin\"", screens[2]);
				Assert.DoesNotContain("m_editObj", screens[2]);
				// The approach node must be absent altogether.
				Assert.DoesNotContain("m_playerStatusApproach\n                PlayerStatusApproach", screens[2]);
			}
		}
	}
}

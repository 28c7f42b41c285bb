/*
 * Runs the player process through text command scripts against ServerStandIn's example world, then
 * checks both the printed UI dumps and the server's world state. Scripts are built from string
 * helpers: Menu walks the main menu to an entry, and Item, Join, Drag, RegisterRecruit and
 * StartMatching add taps, typed text and frame waits addressed by UI object paths. Each "screen"
 * command prints a dump, and the tests split the output on "UI Root\n". Names pulls recruit names
 * out of the last list window in a dump, so list order compares as one comma-joined string. Every
 * test makes its own PlayerRun, which starts a new server from the world file, so no test sees
 * another's changes.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>Party recruits, the party and the finder, in game against the server stand-in.</summary>
	public class PartyTests
	{
		/// <summary>
		/// These object paths start at the scene root. The search and register dialogs sit under
		/// the list window, while the detail and the finder are direct children of UI Root.
		/// </summary>
		const string List = "UI Root/PartyRecruitListWindow(Clone)";
		const string Search = List + "/m_prefabSearch(Clone)";
		const string Register = List + "/m_prefabRegister(Clone)";
		/// <summary>
		/// Tests use Detail.Substring(8) to drop the eight characters of "UI Root/", leaving the
		/// name as it appears in a dump.
		/// </summary>
		const string Detail = "UI Root/m_prefabDetail(Clone)";
		const string Finder = "UI Root/FinderWindow(Clone)";
		const string ShortcutMenu = "UI Root/MainUI(Clone)/ShortcutMenu";

		/// <summary>Into the game, then the menu's entry n.</summary>
		static string Menu(int n)
		{
			// The menu keys run only after the script has reached the main game.
			return InGameTests.ToMain + MenuKeys(n);
		}

		/// <summary>
		/// The menu opens on entry 1, so entry n needs n - 1 DownArrow presses. For n = 11 that is
		/// ten presses, each with two frames, then Return and twenty frames for the window to open.
		/// </summary>
		static string MenuKeys(int n)
		{
			string s = "key Menu\nframes 2\n";
			for (int i = 1; i < n; i++) s += "key DownArrow\nframes 2\n";
			return s + "key Return\nframes 20\n";
		}

		// a drag up the list: it scrolls to its last row
		const string Drag = "drag " + List + "/m_wrapContent/WLUIVrWrapContent/item 1 0 -600\nframes 10\n";

		/// <summary>
		/// Taps row i's click handler and waits ten frames for the detail to open.
		/// </summary>
		static string Item(int i) { return "tap " + List + "/m_wrapContent/WLUIVrWrapContent/item " + i + "/OnClickItem\nframes 10\n"; }

		/// <summary>The recruit names in the list as it shows them.</summary>
		static string Names(string screen)
		{
			// The search starts at the last list window in the dump, so the latest copy is read.
			// It keeps the header line plus each following line indented by four or more spaces,
			// which is that window's subtree; rows elsewhere aren't counted.
			string list = Regex.Match(screen.Substring(screen.LastIndexOf("PartyRecruitListWindow(Clone)")), "^.*\n(    .*\n)*").Value;
			// Captures the text of each row's name label in dump order.
			return string.Join(",", Regex.Matches(list, "m_labelName\n +UILabel \"([^\"]*)\"").Select(m => m.Groups[1].Value));
		}

		/// <summary>Registers a recruit (zone, anyone OK) from the list.</summary>
		const string RegisterRecruit = "tap " + List + "/OnOpenRegister\nframes 2\n"
			+ "tap " + Register + "/PartyRecruitRegisterControl/OnCancelName\nframes 3\n"
			+ "tap " + Register + "/m_chkboxAlwaysOK/UIToggle\ntap " + Register + "/OnChangeCheckAlwaysOK\n"
			+ "tap " + Register + "/OnRegister\nframes 2\ntap " + Register + "/m_prefabMsgBoxTwo(Clone)/OnClickYes\nframes 30\n";

		/// <summary>
		/// Opens the row's detail, asks to join, confirms, then types the password into the input
		/// dialog and submits it.
		/// </summary>
		static string Join(int item, string password)
		{
			return Item(item) + "tap " + Detail + "/OnClickInvite\nframes 2\ntap " + Detail + "/m_prefabMsxBoxTwo(Clone)/OnClickYes\nframes 2\n"
				+ "text " + Detail + "/m_prefabInputDlg(Clone) " + password + "\ntap " + Detail + "/m_prefabInputDlg(Clone)/OnClickYes\nframes 10\n";
		}

		[Fact]
		public void TheShortcutOpensTheListOfTheWorldsRecruitsWhichSorts()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The shortcut bar is switched, then its icon 20 opens the list. The three dumps
				// are: unsorted, after the level sort, and after the member sort.
				string[] screens = run.Run(InGameTests.ToMain + "tap " + ShortcutMenu + "/OnClickSwitch\nframes 2\n"
					+ "tap " + ShortcutMenu + "/m_grid/UIGrid/20/OnClickIcon\nframes 20\nscreen\n"
					+ "tap " + List + "/SortDataByLevel\nframes 2\nscreen\ntap " + List + "/SortDataByMember\nframes 2\nscreen").Split("UI Root\n");
				// Unsorted, the rows come in the order the server sends them.
				Assert.Equal("Cave hunt,Meadow stroll,Tower climb,Harbor walk", Names(screens[1]));
				Assert.Contains("UILabel \"Lv5～20\"", screens[1]);
				Assert.Contains("UILabel \"初見歓迎\"", screens[1]);
				Assert.Equal("Tower climb,Cave hunt,Meadow stroll,Harbor walk", Names(screens[2]));
				Assert.Equal("Meadow stroll,Cave hunt,Tower climb,Harbor walk", Names(screens[3]));
			}
		}

		[Fact]
		public void ASearchByZoneNarrowsTheList()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Picking "Item 2" in the type popup sets a zone search, and its result leaves
				// only the one recruit of that zone.
				string screen = run.Run(Menu(11) + "tap " + List + "/OnOpenSearch\nframes 2\n"
					+ "tap " + Search + "/PartyRecruitSearchControl/OnChangeType\nframes 3\n"
					+ "tap " + Search + "/m_pplistType/WLUIPopupList\ntap " + Search + "/m_pplistType/WLUIPopupList/List/Item 2\n"
					+ "tap " + Search + "/OnChangeType\nframes 2\ntap " + Search + "/OnClickYes\nframes 15\nscreen");
				Assert.Equal("Meadow stroll", Names(screen));
			}
		}

		[Fact]
		public void ASearchByNameNarrowsTheList()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Closing the type picker with No goes to the name box instead. Typing "CAVE"
				// still finds "Cave hunt", so the name match ignores case.
				string screen = run.Run(Menu(11) + "tap " + List + "/OnOpenSearch\nframes 2\n"
					+ "tap " + Search + "/PartyRecruitSearchControl/OnChangeType\nframes 3\ntap " + Search + "/OnClickNo\nframes 5\n"
					+ "text " + List + "/m_prefabInputBox(Clone) CAVE\ntap " + List + "/m_prefabInputBox(Clone)/OnClickYes\nframes 15\nscreen");
				Assert.Equal("Cave hunt", Names(screen));
			}
		}

		[Fact]
		public void ARegisteredRecruitIsListedByTheServerAndItsDetailOpens()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// the own recruit's detail opens over the list (hidden), and its return button brings the list back, the recruit last
				string[] screens = run.Run(Menu(11) + RegisterRecruit + "screen\n"
					+ "tap " + Detail + "/WLSimpleDestroy/OnSimpleDestroyReturn\nframes 5\n" + Drag + "screen").Split("UI Root\n");
				// 1001 is the player's own character; the recruit found for it must be owned by
				// it.
				ServerStandIn.Recruit mine = run.Server.World.FindRecruitOf(1001);
				Assert.Equal(1001, mine.OwnerId);
				// Only the always-OK box was ticked, giving flags 1. The edit test below adds
				// first-look and gets 3, that is 1 | 2.
				Assert.Equal(1, mine.ConditionFlags);
				Assert.Equal(100, mine.ZoneId);
				Assert.Contains("UILabel \"Asterの募集（募集主: Aster）\"", screens[1]);
				// After registering, the own detail is shown and the list window is absent from
				// the dump.
				Assert.DoesNotContain("PartyRecruitListWindow(Clone)", screens[1]);
				Assert.Contains("Asterの募集", Names(screens[2]));
				// After returning, the detail is gone from the dump, and the drag to the last row
				// reaches the new recruit.
				Assert.DoesNotContain(Detail.Substring(8), screens[2]);
			}
		}

		[Fact]
		public void ATypedNameAndCommentGoWithTheRegisteredRecruit()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				run.Run(Menu(11) + "tap " + List + "/OnOpenRegister\nframes 2\n"
					+ "tap " + Register + "/PartyRecruitRegisterControl/OnCancelName\nframes 2\n"
					+ "text " + Register + "/m_inputName Sunset\ntap " + Register + "/OnSubmitName\n"
					+ "text " + Register + "/m_inputComment Welcome\ntap " + Register + "/OnSubmitComment\nframes 3\n"
					+ "tap " + Register + "/OnRegister\nframes 2\ntap " + Register + "/m_prefabMsgBoxTwo(Clone)/OnClickYes\nframes 30");
				ServerStandIn.Recruit mine = run.Server.World.FindRecruitOf(1001);
				// The typed name and comment replace the defaults in the recruit the server
				// stores.
				Assert.Equal("Sunset", mine.RecruitName);
				Assert.Equal("Welcome", mine.Comment);
			}
		}

		[Fact]
		public void EditingTheRecruitChangesItOnTheServer()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// the own detail's edit button opens the edit over the list; the edited recruit's detail then shows its conditions
				string screen = run.Run(Menu(11) + RegisterRecruit + "tap " + Detail + "/OnClickOpenEdit\nframes 3\n"
					+ "tap " + Register + "/m_chkboxFirstLook/UIToggle\ntap " + Register + "/OnChangeCheckFirstLook\n"
					+ "tap " + Register + "/OnRegister\nframes 2\ntap " + Register + "/m_prefabMsgBoxTwo(Clone)/OnClickYes\nframes 20\n" + Drag + Item(1) + "screen");
				// The first-look box adds 2 to the always-OK flag 1 set by RegisterRecruit.
				Assert.Equal(3, run.Server.World.FindRecruitOf(1001).ConditionFlags);
				// Searching only from the detail's position keeps the list's own condition labels
				// from satisfying the check.
				Assert.Contains("UILabel \"誰でもOK\"", screen.Substring(screen.IndexOf(Detail.Substring(8))));
				Assert.Contains("UILabel \"初見歓迎\"", screen.Substring(screen.IndexOf(Detail.Substring(8))));
			}
		}

		[Fact]
		public void TheDetailsShowTheMembersConditionsAndPasswordMark()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string screen = run.Run(Menu(11) + Item(1) + "screen");
				string detail = screen.Substring(screen.IndexOf(Detail.Substring(8)));
				Assert.Contains("UILabel \"Meadow stroll（募集主: Dara）\"", detail);
				Assert.Contains("m_labelName\n            UILabel \"Dara\"", detail);
				Assert.Contains("m_labelName\n            UILabel \"Evan\"", detail);
				Assert.Contains("UILabel \"まったり\"", detail);
				// The key sprite marks a password-protected recruit, and the invite button shows
				// for a non-member.
				Assert.Contains("m_sprKey\n      UISprite", detail);
				Assert.Contains("m_btnInvite\n      UIButton\n", detail);
			}
		}

		[Fact]
		public void AWrongPasswordIsRefusedTheRightOneJoinsThenReadyAndLeaveReachTheServer()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Only server traffic from here on is captured.
				System.IO.StringWriter log = ServerLog(run);
				// The wrong password yields a message box (dump 1), and its OK dismisses it. The
				// right one joins, showing the own name among the members (dump 2). Ready and
				// leave follow, each confirmed (dump 3).
				string[] screens = run.Run(Menu(11) + Join(1, "sun") + "screen\ntap " + Detail + "/m_prefabMsgBox(Clone)/OnClickOk\nframes 5\n"
					+ Join(1, "moon") + "tap " + Detail + "/OnClickMemberReady\nframes 10\nscreen\n"
					+ "tap " + Detail + "/OnClickLeave\nframes 2\ntap " + Detail + "/m_prefabMsxBoxTwo(Clone)/OnClickYes\nframes 10\nscreen").Split("UI Root\n");
				Assert.Contains("m_prefabMsgBox(Clone)", screens[1]);
				Assert.Contains("m_labelName\n            UILabel \"Aster\"", screens[2]);
				Assert.Contains("m_btnLeave\n      UIButton\n", screens[2]);
				Assert.Null(run.Server.World.FindRecruitOf(1001));
				// the detail closes on leaving and the list is back
				Assert.DoesNotContain(Detail.Substring(8), screens[3]);
				// Leaving closes the detail and brings the list back into the dump.
				Assert.Contains("PartyRecruitListWindow(Clone)", screens[3]);
				Assert.Equal(2, run.Server.World.FindRecruit(2).Members.Count);
				// The ready tap must reach the server as its request, logged when received.
				Assert.Contains("got " + ServerStandIn.Protocol.CL_PARTY_RECRUIT_MEMBER_READY_REQUEST, log.ToString());
			}
		}

		[Fact]
		public void TheOwnerDepartsOnceReadyAndTurnsRecruitingOffAndOn()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				System.IO.StringWriter log = ServerLog(run);
				// Tapping the switch and then its change handler flips recruiting once; the script
				// runs it twice, off and then on.
				string recruiting = "tap " + Detail + "/m_swcRecruitRequest/WLUISwicthControl\ntap " + Detail + "/OnValueChange_RecruitRequest\nframes 10\n";
				// Member ready, then owner ready with its confirmation, lets the server send the
				// warp start for the own recruit.
				run.Run(Menu(11) + RegisterRecruit + "tap " + Detail + "/OnClickMemberReady\nframes 10\n"
					+ "tap " + Detail + "/OnClickOwnerReady\nframes 5\ntap " + Detail + "/m_prefabMsxBoxTwo(Clone)/OnClickYes\nframes 10\n"
					+ recruiting + recruiting);
				ServerStandIn.Recruit mine = run.Server.World.FindRecruitOf(1001);
				Assert.True(mine.Members[0].Ready);
				Assert.True(mine.OwnerReady);
				// The server logs notifies it sends with "sent" and requests it receives with
				// "got".
				Assert.Contains("sent " + ServerStandIn.Protocol.SV_PARTY_RECRUIT_WARP_START_NOTIFY, log.ToString());
				// off (stopped), then on again (recruiting)
				Assert.Contains("got " + ServerStandIn.Protocol.CL_PARTY_RECRUIT_STOP_REQUEST, log.ToString());
				// Turning recruiting back on goes to the server as an edit request.
				Assert.Contains("got " + ServerStandIn.Protocol.CL_PARTY_RECRUIT_EDIT_REQUEST, log.ToString());
				Assert.Equal(1, mine.State);
			}
		}

		[Fact]
		public void ATowerRecruitsDetailOpensTheTowersInfo()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Row 2's detail is the tower recruit's, whose tower info button opens the floor's
				// info dialog.
				string screen = run.Run(Menu(11) + Item(2) + "tap " + Detail + "/OpenTowerInfo\nframes 5\nscreen");
				string info = screen.Substring(screen.IndexOf("m_prefabTowerInfoDlg(Clone)"));
				Assert.Contains("m_labelName\n        UILabel \"Tower, floor 1\"", info);
				// Dumps print line breaks inside label text as a backslash and n, which the
				// doubled backslash matches.
				Assert.Contains("UILabel \"The gate\\nkeeper waits\\non floor 1.\"", info);
				Assert.Contains("UILabel \"Tower climb（募集主: Fenn）\"", screen);
			}
		}

		[Fact]
		public void ThePartyWindowShowsTheMembersTheServerSendsAndTheFriendListArrives()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Before the run, the server's party drops its invites and adds the player, so the
				// party window opens directly with no invite dialog.
				run.Server.World.Party.Invited.Clear();
				run.Server.World.Party.Members.Add(1001);
				// The tap on the first member slot opens that member's status, the dump checked
				// last.
				string screen = run.Run(Menu(10) + "screen\ntap UI Root/PartyWindow(Clone)/m_memberAnchores/m_memberAnchores1/m_prefabMemberElement(Clone)\nframes 30\nscreen");
				Assert.Contains("m_labelName\n            UILabel \"Aster\"", screen);
				Assert.Contains("m_labelName\n            UILabel \"Corin\"", screen);
				Assert.Contains("UILabel \"Harbor Town (100,-20)\"", screen);
				Assert.Contains("UILabel \"ウィザード\"", screen);
				// Corin's name is followed by a leader mark before the second slot begins, so the
				// leader sits in the first slot.
				Assert.Matches("UILabel \"Corin\"(\n .*)*m_leaderMark\n +m_memberAnchores2", screen);
				// With no "no receiver" line for the friend list notify in the log, the client
				// handled it.
				Assert.DoesNotContain("no receiver protocolId=" + ServerStandIn.Protocol.SV_FRIENDLIST2_NOTIFY, run.Log);
				// a tapped member's status: Corin is hurt
				Assert.Contains("m_hpLabel\n          UILabel \"190\"\n        m_hpMaxLabel\n          UILabel \"380\"\n        m_hpProgressBar\n          UIProgressBar value=0.5", screen);
			}
		}

		[Fact]
		public void AnAcceptedInviteJoinsThePartyOnTheServer()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The world's party holds an invite, so opening the party menu shows its dialog
				// (dump 1). After accepting, the menu is opened again (dump 2).
				string[] screens = run.Run(Menu(10) + "screen\ntap UI Root/PartyInviteConfirmDialog(Clone)/OnClickYes\nframes 20\n"
					+ MenuKeys(10) + "screen").Split("UI Root\n");
				Assert.Contains("UILabel \"Corin\\ninvites you\\nto a party.\"", screens[1]);
				// The accepted player is appended after the existing two members, and the invite
				// list empties.
				Assert.Equal(new[] { 2001, 2002, 1001 }, run.Server.World.Party.Members);
				Assert.Empty(run.Server.World.Party.Invited);
				Assert.Contains("m_labelName\n            UILabel \"Dara\"", screens[2]);
			}
		}

		[Fact]
		public void ARefusedInviteLeavesThePartyAsItWas()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				run.Run(Menu(10) + "tap UI Root/PartyInviteConfirmDialog(Clone)/OnClickNo\nframes 20");
				// Refusing leaves the server's party as the world file had it, without the invite.
				Assert.Equal(new[] { 2001, 2002 }, run.Server.World.Party.Members);
				Assert.Empty(run.Server.World.Party.Invited);
			}
		}

		/// <summary>
		/// The first panel, 001, of the finder's portrait list; other tests get the second by
		/// replacing "001" with "002".
		/// </summary>
		const string FloorOne = Finder + "/ObjLandScapePortrait/ObjLandScapePortrait0/List/Scroll View/Grid/FinderPanel(Clone)001";

		/// <summary>Picks a content of the finder's list and starts its matching.</summary>
		static string StartMatching(string panel)
		{
			// Taps the panel's change handler, the panel and the handler again, then the start
			// button. It then confirms with the message box's first button.
			return "tap " + panel + "/onChangeValue\ntap " + panel + "\ntap " + panel + "/onChangeValue\nframes 5\n"
				+ "tap " + Finder + "/tapStartButton\nframes 5\ntap UI Root/MessageBox2(Clone)/Button0\nframes 20\n";
		}

		/// <summary>
		/// Badge "1" must appear after The Harbor Letter's title and before the next quest, Daily
		/// Herbs, which places it in that row.
		/// </summary>
		const string HarborLetterBadgeOne = "UILabel \"The Harbor Letter\"(\n .*)*m_badgeNumber1Label\n +UILabel \"1\"(\n .*)*UILabel \"Daily Herbs\"";

		[Fact]
		public void TheQuestListsMatchingBadgeCountsTheWorldsRecruitsForTheQuest()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// the adventure note: the world's one quest recruit ("Cave hunt") is for The Harbor Letter; with a seventh quest, a
				// drag to the last rows gives its row to a quest without matching, which shows no badge
				run.Server.World.Quests.Insert(6, new ServerStandIn.Quest { QuestId = 507, Title = "Salt Road", StateFlags = 4, Flags = 2 });
				// Menu entry 13 opens the quest window, and the drag of -900 scrolls it to its
				// last rows.
				string[] screens = run.Run(Menu(13) + "screen\ndrag UI Root/QuestWindow(Clone)/m_vrQuestItemControl/VrQuestItemControl/m_grid/item 1 0 -900\n"
					+ "frames 10\nscreen").Split("UI Root\n");
				Assert.Matches(HarborLetterBadgeOne, screens[1]);
				Assert.Contains("UILabel \"Salt Road\"", screens[2]);
				// No badge label with text appears anywhere in the scrolled dump.
				Assert.DoesNotMatch("m_badgeNumber1Label\n +UILabel \"", screens[2]);
			}
			// and opened from character select's footer
			using (PlayerRun run = new PlayerRun(true))
			{
				// Sixty frames reach character select, where footer icon 0 opens the same quest
				// list with the same badge.
				Assert.Matches(HarborLetterBadgeOne, run.Run("frames 60\ntap UI Root/AppFooter(Clone)/m_grid/m_grid0/UIGrid/FooterIcon0/OnClick\nframes 30\nscreen"));
			}
		}

		[Fact]
		public void TheFinderListsItsContentWithTheTowersRecruitCountAndStartsMatching()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Shortcut icon 17 opens the finder directly from the main game.
				string[] screens = run.Run(InGameTests.ToMain + "tap " + ShortcutMenu + "/OnClickSwitch\nframes 2\ntap " + ShortcutMenu + "/m_grid/UIGrid/17/OnClickIcon\nframes 20\nscreen\n"
					+ StartMatching(FloorOne) + "screen").Split("UI Root\n");
				Assert.Contains("UILabel \"Tower, floor 2\"", screens[1]);
				// floor 1 has the one tower recruit, floor 2 none
				Assert.Matches("UILabel \"Tower, floor 1\"(\n .*)*m_badgeNumber1Label\n +UILabel \"1\"(\n .*)*UILabel \"Tower, floor 2\"", screens[1]);
				// No badge follows the floor 2 title, since no tower recruit is for that floor.
				Assert.DoesNotMatch("UILabel \"Tower, floor 2\"(\n .*)*m_badgeNumber1Label\n +UILabel \"", screens[1]);
				Assert.Contains("FinderResultWindow(Clone)", screens[2]);
				Assert.Contains("NameLabel \"Tower, floor 1\"", screens[2]);
				// Matching on panel 001 puts the player alone in the server's first finder
				// content.
				Assert.Equal(new[] { 1001 }, run.Server.World.FinderContents[0].Matching);
			}
		}

		[Fact]
		public void MatchingIsCancelledWhileWaiting()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Menu entry 12 opens the finder, then matching is cancelled from the wait window
				// and confirmed.
				string screen = run.Run(Menu(12) + StartMatching(FloorOne) + "tap UI Root/FinderResultWindow(Clone)/tapCancelButton\nframes 5\n"
					+ "tap UI Root/MessageBox2(Clone)/Button0\nframes 20\nscreen");
				Assert.Empty(run.Server.World.FinderContents[0].Matching);
				// After cancelling, no finder window of any kind is left in the dump.
				Assert.DoesNotContain("Finder", screen);
			}
		}

		[Fact]
		public void MatchingThatMakesAPartyEndsTheWait()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Panel 002's content forms a party on the server. Forty frames later the wait
				// window is replaced by the finder's message box and the waiting list is empty.
				string screen = run.Run(Menu(12) + StartMatching(FloorOne.Replace("001", "002")) + "frames 40\nscreen");
				Assert.Contains("FinderMessageBox(Clone)", screen);
				Assert.DoesNotContain("FinderResultWindow", screen);
				Assert.Empty(run.Server.World.FinderContents[1].Matching);
			}
		}

		/// <summary>What the server stand-in receives and sends from now on.</summary>
		static System.IO.StringWriter ServerLog(PlayerRun run)
		{
			// Replaces the server's writer, so only what happens after this call is captured; the
			// synchronized wrapper takes writes from any thread.
			System.IO.StringWriter log = new System.IO.StringWriter();
			run.Server.Log = System.IO.TextWriter.Synchronized(log);
			return log;
		}
	}
}

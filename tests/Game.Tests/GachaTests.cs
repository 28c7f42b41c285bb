/*
 * Drives a full client run against a local server's gacha data with scripts of text commands. Each
 * command taps an object's method by its path under UI Root, presses a key, steps frames or dumps
 * the screen as an indented text tree. Each test first sets up the server's world, then runs a
 * script built from the constants and helpers below. Afterwards it checks the returned dumps, the
 * client log and the state of the server world's account. Dumps are cut apart at their "UI Root"
 * lines to look at one moment, and the last dump is the state when the script ends.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>The gacha in game (and from character select) against the server stand-in's gachas.</summary>
	public class GachaTests
	{
		/// <summary>
		/// The path prefix of the gacha window that every command below taps into.
		/// </summary>
		const string G = "UI Root/DressUpGacha(Clone)";
		/// <summary>
		/// Opens the gacha from the first shortcut icon of the main UI and gives it 20 frames to
		/// load.
		/// </summary>
		const string Open = "tap UI Root/MainUI(Clone)/ShortcutMenu/m_grid/UIGrid/0/OnClickIcon\nframes 20\n";
		// a play's silver star: tapped, it lets the result show and moves away
		const string Star = "tap UI Root/m_prefabGetStar(Clone)\nframes 30\n";
		// and the result's notice after a star
		const string StarOk = Star + "tap " + G + "/m_playResultView/m_prefabMsgBox(Clone)/OnClickOk\nframes 3\n";

		// presses a play button of a view and says yes to its confirmation
		static string Play(string button)
		{
			// Three frames let the confirmation box appear before its Yes is tapped, and the 20
			// frames after it cover the server's draw.
			return "tap " + G + "/" + button + "/OnPlayButton\nframes 3\ntap " + G + "/m_prefabMsgBox(Clone)/OnClickYes\nframes 20\n";
		}

		static string Last(string screen)
		{
			// Keeps the text from the last "UI Root" line on, which is the final dump of a script.
			// A screen with no dump makes LastIndexOf return -1, and Substring then throws.
			return screen.Substring(screen.LastIndexOf("UI Root\n"));
		}

		// a dialog's message as it reads, without the lines its label wraps it into
		static string Flat(string screen)
		{
			// Removes the two-character sequence of a backslash and n, not real line breaks, so a
			// wrapped message can be matched whole.
			return screen.Replace("\\n", "");
		}

		static ServerStandIn.Character Aster(PlayerRun run)
		{
			// The world's character with id 1001, whose item list shows what the draws gave.
			return run.Server.World.FindCharacter(1001);
		}

		[Fact]
		public void TheMenuOpensTheTopWithPointsAndExpiryAndAMissingGachaTypeIsRefused()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string keys = "key Menu\nframes 2\n";
				// Eighteen down arrows from the first entry select the nineteenth, which the log
				// names as "menu 19". Two matches mean the menu opened the gacha twice.
				for (int i = 0; i < 18; i++) keys += "key DownArrow\nframes 1\n";
				// its return goes back to the menu, which opens it again
				string screen = run.Run(InGameTests.ToMain + keys + "key Return\nframes 20\nscreen\n"
					+ "tap " + G + "/m_simpleDestroy/WLSimpleDestroy/OnSimpleDestroyReturn\nframes 10\nkey Return\nframes 20\n"
					+ "tap " + G + "/OnClick_SpecialGacha\nframes 15\nscreen");
				Assert.Equal(2, Regex.Matches(run.Log, "GameMenu: menu 19/").Count);
				// Cuts the dump at the window so that the labels checked belong to its top view.
				string top = screen.Substring(screen.IndexOf("DressUpGacha(Clone)"));
				Assert.Contains("UILabel \"Spring Outfits\"", top);
				Assert.Contains("UILabel \"3000 pt\"", top);
				Assert.Contains("UILabel \"(有効期限) 3/31 23:59まで\"", top);
				Assert.Contains("UILabel \"(プレイボタン: 初回無料)\"", top);
				// the world has no special gacha: its load fails and the window says so
				Assert.Contains("情報の取得に失敗したので閉じます。", Flat(Last(screen)));
			}
		}

		[Fact]
		public void TheFooterOpensTheGachaAtCharacterSelect()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string screen = run.Run("frames 60\ntap UI Root/AppFooter(Clone)/m_grid/m_grid0/UIGrid/FooterIcon3/OnClick\nframes 30\nscreen");
				Assert.Contains("CharaSelect(Clone)", screen);
				Assert.Contains("UILabel \"Spring Outfits\"", screen);
			}
		}

		[Fact]
		public void PlaysCostFirstNothingThenHalfThenThePriceAndTheBulkPriceAndTooFewPointsAreRefused()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Removing the prizes that have no item makes every draw add an item to the
				// character.
				run.Server.World.Gachas[0].Prizes.RemoveAll(p => p.Item == null);
				// 3150 points pay for the paid plays after the free one and leave 0, which is too
				// few for the last play.
				run.Server.World.Account.Point = 3150;
				int items = Aster(run).Items.Count;
				// each play shows its silver star
				string screen = run.Run(InGameTests.ToMain + Open + Play("m_topView/m_playButton") + StarOk + "screen\n"
					+ Play("m_playResultView/m_playButton") + StarOk + Play("m_playResultView/m_playOneButton") + StarOk
					+ "tap " + G + "/m_playResultView/m_playOneButton/m_switchButton/OnTogglePlayMode\nframes 2\n"
					+ Play("m_playResultView/m_playOneButton") + StarOk + "screen\n"
					+ "tap " + G + "/m_playResultView/m_playOneButton/OnPlayButton\nframes 3\nscreen");
				Assert.DoesNotContain("exception", run.Log);
				Assert.Equal(0, run.Server.World.Account.Point);
				// 13 items: three single draws (free, half price and full price) and one bulk draw
				// of ten after the mode toggle.
				Assert.Equal(items + 13, Aster(run).Items.Count);
				// The lookahead splits before each line that is exactly "UI Root", so element 0
				// holds what comes before the first dump and the dumps start at 1.
				string[] shots = Regex.Split(screen, "(?=^UI Root$)", RegexOptions.Multiline);
				// the first draw and its points, then the bulk's ten and what is left
				ServerStandIn.Item first = Aster(run).Items[items];
				Assert.Contains("Item 001 \"" + run.Server.World.Gachas[0].Prizes.Find(p => p.Item.ItemSrcId == first.ItemSrcId).Description + "\"", shots[1]);
				// The points are unchanged after the free first play.
				Assert.Contains("UILabel \"3150 pt\"", shots[1]);
				Assert.Contains("Item 010", shots[2]);
				Assert.Contains("UILabel \"0 pt\"", shots[2]);
				Assert.Contains("アカウントポイントが足りません。", Flat(shots[3]));
			}
		}

		[Fact]
		public void AGachaPointPlayCostsTheAccountsGachaPointsAndTooFewAreRefused()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// the world's 100 gacha points pay for one play of 60
				string screen = run.Run(InGameTests.ToMain + Open + "screen\n" + Play("m_topView/m_playGachaPointButton") + Star
					+ "tap " + G + "/m_playResultView/m_playGachaPointButton/OnPlayButton\nframes 3\nscreen");
				Assert.Contains("m_gachaPointLabel\n        UILabel \"100\"", screen);
				// The second play is refused with 40 left, so the gacha points stay at 40 and the
				// 3000 account points are never touched.
				Assert.Equal(40, run.Server.World.Account.GachaPoint);
				Assert.Equal(3000, run.Server.World.Account.Point);
				Assert.Contains("m_gachaPointLabel\n        UILabel \"40\"", Last(screen));
				Assert.Contains("秘石が足りません。(20秘石不足しています)", Flat(Last(screen)));
			}
		}

		[Fact]
		public void ALotteryPlaySpendsATicket()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				StringWriter serverLog = new StringWriter();
				// The server's log goes to a synchronized writer so the test can read afterwards
				// what the server wrote while it handled the play.
				run.Server.Log = TextWriter.Synchronized(serverLog);
				run.Run(InGameTests.ToMain + Open + "tap " + G + "/OnClick_LotteryGacha\nframes 20\n" + Play("m_topView/m_playLotteryButton"));
				Assert.Contains("gacha free_ticket_0 mode 11: 1 draw(s), 0 points", serverLog.ToString());
				// The ticket count drops to 0 and the account points stay at 3000, so the play is
				// paid with the ticket alone.
				Assert.Equal(0, run.Server.World.Account.GachaUsers["free_ticket_0"].Tickets[0].Num);
				Assert.Equal(3000, run.Server.World.Account.Point);
			}
		}

		[Fact]
		public void ThePrizeLineupListsThePrizesAndOneIsTriedOnTheOwnModel()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string list = G + "/m_topView/m_lineupView/GachaPrizeListViewControl/m_prizeList/GachaPopupPrizeList/item 1";
				string screen = run.Run(InGameTests.ToMain + Open + "screen\n"
					+ "tap " + list + "/m_toggle/UIToggle\ntap " + list + "/OnValueChanged\nframes 2");
				Assert.Contains("UILabel \"Blossom Hat\"", screen);
				Assert.Contains("UILabel \"Breeze Coat\"", screen);
				Assert.Contains("UILabel \"Petal Wings\"", screen);
				// Both lines are checked: the own model first tries on one item, then a set of
				// two.
				Assert.Contains("the own model tries on [9001]", run.Log);
				Assert.Contains("the own model tries on [9001,9002]", run.Log);
			}
		}

		[Fact]
		public void ADrawnPrizeShowsItsDetailsAndOffersTheDeliveryBox()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string screen = run.Run(InGameTests.ToMain + Open + Play("m_topView/m_playButton") + StarOk
					+ "tap " + G + "/m_playResultView/m_getItemList/GachaGetItemList/Item 001/OnClick_GetItem\nframes 5\nscreen\n"
					+ "tap " + G + "/m_prefabItemInfoWindow(Clone)/OnClickYes\nframes 5\nscreen");
				string details = screen.Substring(screen.IndexOf("m_prefabItemInfoWindow(Clone)"));
				Assert.Contains("UILabel \"Blossom Hat\"", details);
				Assert.Contains("UILabel \"A hat with petals.\"", details);
				// After Yes in the info window, the last dump shows the confirmation for opening
				// the delivery box.
				Assert.Contains("(受取ボックスを開くかの確認)", Flat(Last(screen)));
			}
		}

		[Fact]
		public void TenSilverStarsBuyTheBonusItem()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Ten silver stars are exactly what the bonus costs, so they go to 0 after the
				// exchange.
				run.Server.World.Account.GachaUsers["101"].SilverStarNum = 10;
				string prize = G + "/BonusSelectWindow/m_popupPrizeList/GachaPopupPrizeList/Prize 001";
				// Picking the prize takes the toggle and its change handler, then the info
				// window's Yes, then the confirmation's Yes.
				string screen = run.Run(InGameTests.ToMain + Open
					+ "tap " + G + "/m_topView/m_silverStarControl/GachaSilverStarControl/m_getBonusButton/OnBonusSelectButton\nframes 3\n"
					+ "tap " + prize + "/m_toggle/UIToggle\ntap " + prize + "/OnValueChanged\nframes 3\n"
					+ "tap " + G + "/m_prefabItemInfoWindow(Clone)/OnClickYes\nframes 3\n"
					+ "tap " + G + "/m_prefabMsgBox(Clone)/OnClickYes\nframes 20\nscreen");
				Assert.Equal(0, run.Server.World.Account.GachaUsers["101"].SilverStarNum);
				Assert.Contains(Aster(run).Items, it => it.Name == "Petal Wings");
				string result = screen.Substring(screen.IndexOf("m_bonusResultView"));
				Assert.Contains("Item 001 \"For ten silver stars.\"", result);
				Assert.Contains("UILabel \"(シルバースターの数) 0\"", result);
			}
		}

		[Fact]
		public void AnotherGachaIsPickedFromTheList()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The first dump shows the list, and the last one shows the top view after picking
				// the second banner.
				string screen = run.Run(InGameTests.ToMain + Open + "tap " + G + "/OnClick_GachaList\nframes 10\nscreen\n"
					+ "tap " + G + "/m_otherGachaListView/m_infoBannerList/GachaInfoBannerList/Item 002/OnBannerClick\nframes 15\nscreen");
				string list = screen.Substring(screen.IndexOf("m_otherGachaListView"));
				Assert.Contains("UILabel \"Night Parade\"", list);
				Assert.Contains("UILabel \"1/31 23:59まで!\"", list);
				string top = Last(screen).Substring(Last(screen).IndexOf("m_topView"));
				Assert.Contains("UILabel \"Night Parade\"", top);
				Assert.Contains("UILabel \"(有効期限) 1/31 23:59まで\"", top);
			}
		}

		[Fact]
		public void TheBannerComesFromTheWebOnceAndIsKeptForTheNextStartAMissingOneShowsNone()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				StringWriter serverLog = new StringWriter();
				run.Server.Log = TextWriter.Synchronized(serverLog);
				run.Run(InGameTests.ToMain + Open + "tap " + G + "/OnClick_GachaList\nframes 10");
				// The log of the first start, kept before the second run adds to it.
				string first = run.Log;
				// A second start on the same run, with the banner already kept.
				run.Run(InGameTests.ToMain + Open);
				Assert.Contains("GachaImageCache.resourceReady(): http://127.0.0.1:" + run.Server.Web.Port + "/gacha/101_l.png", first);
				// A banner the server lacks is logged as a download error, and no exception
				// follows.
				Assert.Contains("ResourceManager: download error http://127.0.0.1:" + run.Server.Web.Port + "/gacha/102_s.png", first);
				Assert.DoesNotContain("exception", first);
				// the second start shows the kept copy: no second download, and the server hears of the copy
				Assert.Single(Regex.Matches(serverLog.ToString(), "web /gacha/101_l.png -> 200"));
				// The kept copy is reported to the server, which keys its hashes by the image's
				// address.
				Assert.Contains("http://127.0.0.1:" + run.Server.Web.Port + "/gacha/101_l.png", run.Server.World.Account.GachaImageHashes.Keys);
				Assert.Contains("GachaImageCache.resourceReady()", run.Log);
			}
		}

		[Fact]
		public void TheMenuIconShowsTheFreePlayBadgeUntilItIsUsed()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string screen = run.Run(InGameTests.ToMain + "screen\n" + Open + Play("m_topView/m_playButton") + Star
					+ "tap " + G + "/m_simpleDestroy/WLSimpleDestroy/OnSimpleDestroy\nframes 10\nscreen");
				// The icon's line in the dump, with its indentation, marks where the menu icon's
				// subtree begins.
				string icon = "          0 <OnClickIcon>";
				// Takes 900 characters from there, enough to reach its badge sprite; Substring
				// throws if the dump ends sooner.
				string before = screen.Substring(screen.IndexOf(icon), 900);
				Assert.Contains("UISprite [FooterBadgeFree]", before.Substring(before.IndexOf("m_gachBadgeSprite")));
				string after = Last(screen);
				// Once the free play is used and the window closed, neither the window nor the
				// badge remains.
				Assert.DoesNotContain("DressUpGacha(Clone)", after);
				Assert.DoesNotContain("FooterBadgeFree", after);
			}
		}

		[Fact]
		public void TheTutorialRunsWhileItWaitsAndReportsEachStepItsPlaySpendsATicket()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The tutorial starts at state 1 and, after the two explanation boxes and the
				// play, the server holds 5.
				run.Server.World.Account.GachaTutorialState = 1;
				// its play here is a free ticket's
				ServerStandIn.GachaUser user = run.Server.World.Account.GachaUsers["101"];
				user.FreePlayStatus = 2;
				user.Tickets.Add(new ServerStandIn.GachaTicket { Num = 1, ExpireDate = "2027/03/31 23:59:59" });
				string screen = run.Run(InGameTests.ToMain + "screen\n" + Open + "screen\n"
					+ "tap " + G + "/m_topView/m_prefabInfoMsgBox(Clone)/OnClickOk\nframes 3\n"
					+ Play("m_topView/m_playButton") + Star + "screen\n"
					+ "tap " + G + "/m_playResultView/m_prefabInfoMsgBox(Clone)/OnClickOk\nframes 5");
				string[] shots = Regex.Split(screen, "(?=^UI Root$)", RegexOptions.Multiline);
				Assert.Contains("m_naviCursorObj", shots[1]);
				Assert.Contains("(ガチャチュートリアル: はじめの説明)", Flat(shots[2]));
				Assert.Contains("(ガチャチュートリアル: 結果の説明)", Flat(shots[3]));
				Assert.Equal(5, run.Server.World.Account.GachaTutorialState);
				// The ticket is spent while the account points stay at 3000.
				Assert.Equal(0, user.Tickets[0].Num);
				Assert.Equal(3000, run.Server.World.Account.Point);
			}
		}

		[Fact]
		public void LinksOutGoToTheBrowserWithTheirAddresses()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Two taps go in one script with two frames after them. The log shows each opening
				// the browser with its own address, and the first with its jump id.
				run.Run(InGameTests.ToMain + Open + "tap " + G + "/OnSiteDetail\ntap " + G + "/OnPointGet\nframes 2");
				string web = "http://127.0.0.1:" + run.Server.Web.Port;
				Assert.Contains("startBrowserURL: " + web + "/gacha/101.html jumpId=1000020", run.Log);
				Assert.Contains("startBrowserURL: " + web + "/open_web?type=0&url_index=23", run.Log);
			}
		}
	}
}

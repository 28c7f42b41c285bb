using System.Collections.Generic;
using ServerStandIn;
using Xunit;

namespace Game.Tests
{
	/// <summary>Items and equipment in game, from the player's start against the server stand-in.</summary>
	public class ItemTests
	{
		const string Item = "UI Root/ItemWindow";
		/// <summary>
		/// The list grid's rows are tapped as "item N", counted from 0 in the order shown.
		/// </summary>
		const string List = Item + "/m_vrItemListControl/VrItemListControl/m_grid";
		/// <summary>
		/// The footer icons are tapped as ItemN: Item3 shows equipment, Item4 the dress-up items
		/// and Item5 the sale mode with its checkboxes.
		/// </summary>
		const string Footer = Item + "/m_itemFooterControl/ItemFooterControl/m_grid/UIGrid";
		const string Info = Item + "/m_itemInfoControl/ItemInfoControl";
		const string Equip = "UI Root/EquipWindow";

		// To MAIN with the first character, then the HUD's item button (the item window, ItemWindowControl)
		static string ItemWindow(string then)
		{
			// Waits 60 frames at character select, taps start, waits 90 frames for the game, then
			// taps the HUD's item button and waits 10 frames before the commands passed in.
			return "frames 60\ntap UI Root/CharaSelect(Clone)/TapStartButton\nframes 90\n"
				+ "tap UI Root/MainUI(Clone)/ItemButton/OnClickButton\nframes 10\n" + then;
		}

		// To MAIN, then the in-game menu's entry n (1 item, 2 equip, 3 dress-up)
		static string Menu(int n, string then)
		{
			string keys = "frames 60\ntap UI Root/CharaSelect(Clone)/TapStartButton\nframes 90\nkey Menu\nframes 3\n";
			// Presses DownArrow n - 1 times, so n = 1 takes the first entry as it is; for example,
			// Menu(3, ...) presses DownArrow twice and then Return.
			for (int i = 1; i < n; i++) keys += "key DownArrow\nframes 2\n";
			return keys + "key Return\nframes 10\n" + then;
		}

		// The text between two names of the last screen print
		static string Part(string output, string from, string to)
		{
			// LastIndexOf finds the name in the last print, and the end is searched from there
			// onward. The result includes the first name and stops before the second. If the first
			// name is absent, start is -1 and IndexOf throws, which fails the test.
			int start = output.LastIndexOf(from);
			int end = output.IndexOf(to, start);
			return output.Substring(start, end - start);
		}

		static Item Find(PlayerRun run, string name)
		{
			// List.Find returns null when no item has the name, which is what Assert.Null checks
			// for items sold, dropped or used up.
			return run.Server.World.FindCharacter(1001).Items.Find(x => x.Name == name);
		}

		[Fact]
		public void TheItemBoxIsListedInGameAndAGapInItsOperationsReloadsIt()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// a use whose operation notify is sent one count too far on (as if one were lost)
				System.IO.StringWriter serverLog = new System.IO.StringWriter();
				run.Server.Log = System.IO.TextWriter.Synchronized(serverLog);
				run.Server.SetHandler(134704, (s, r) =>
				{
					// The request's first int is read and dropped so the reader reaches the item
					// id.
					r.I32();
					Item herb = s.Character.Items.Find(x => x.Id == r.Long());
					herb.Count--;
					s.ItemSync[1].SendCount++;
					ItemHandlers.SendChanges(s, 1, 0, new List<Item> { herb }, new List<long>());
				});
				// Prints once before the use, then selects row 0, uses it, answers the dialog's
				// right button, waits 15 frames, goes back, and prints again.
				string output = run.Run(ItemWindow("screen\n"
					+ "tap " + List + "/item 0/OnClickItem\nframes 3\ntap " + Info + "/OnClickItemUse\nframes 3\n"
					+ "tap " + Item + "/m_dialogPrefab(Clone)/OnClickRight\nframes 15\ntap " + Item + "/OnClickBack\nframes 3\nscreen"));
				// Splitting on a "UI Root" line that follows a newline leaves the first print at
				// index 0, taken before the use.
				string first = Part(output.Split("\nUI Root\n")[0], "m_vrItemListControl", "m_itemFooterControl");
				Assert.Contains("\"Healing Herb\"", first);
				Assert.Contains("\"5個\"", first);
				Assert.Contains("\"[FF8000]所持数[-] 11 / 100\"", output);
				// the item box and the dress-up box when the game began, then the item box again after the gap
				Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(serverLog.ToString(), "got 134689 ").Count);
				// The last print shows 4 herbs: the list reloaded after the gap shows the server's
				// count.
				Assert.Contains("\"4個\"", Part(output, "m_vrItemListControl", "m_itemFooterControl"));
			}
		}


		[Fact]
		public void TheInventoryListsACategoryAndTheFilterNarrowsIt()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// The three prints are on arrival, after footer Item3, and after footer Item7 with
				// filter Item3. They are counted from the end of the split, so output before the
				// first print can't shift them.
				string output = run.Run(ItemWindow("screen\ntap " + Footer + "/Item3/OnClickIcon\nframes 3\nscreen\n"
					+ "tap " + Footer + "/Item7/OnClickIcon\nframes 2\n"
					+ "tap " + Item + "/m_itemFilterControl/ItemFilterControl/m_grid/UIGrid/Item3/OnClickIcon\nframes 3\nscreen"));
				string[] prints = output.Split("\nUI Root\n");
				string heal = Part(prints[prints.Length - 3], "m_vrItemListControl", "m_itemFooterControl");
				string equip = Part(prints[prints.Length - 2], "m_vrItemListControl", "m_itemFooterControl");
				string body = Part(prints[prints.Length - 1], "m_vrItemListControl", "m_itemFooterControl");
				Assert.Contains("\"Healing Herb\"", heal);
				Assert.Contains("\"Mana Drop\"", heal);
				Assert.DoesNotContain("Sword", heal);
				Assert.Contains("\"Bronze Sword\"", equip);
				Assert.Contains("\"Iron Sword\"", equip);
				Assert.Contains("\"Leather Vest\"", equip);
				Assert.Contains("\"Leather Vest\"", body);
				Assert.DoesNotContain("Sword", body);
				// The filter title between the footer and the title label must show the filter
				// that was chosen.
				Assert.Contains("UILabel \"胴\"", Part(prints[prints.Length - 1], "m_itemFooterControl", "m_filterTitleLabel"));
			}
		}

		[Fact]
		public void AnItemsDetailsShowAndFlickToTheNext()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Prints the details of row 0, then flicks right once and prints again.
				string output = run.Run(ItemWindow("tap " + List + "/item 0/OnClickItem\nframes 3\nscreen\n"
					+ "tap " + Info + "/OnCursorRight\nframes 3\nscreen"));
				string[] prints = output.Split("\nUI Root\n");
				string first = Part(prints[prints.Length - 2], "m_itemInfoControl", "m_itemFilterControl");
				string next = Part(prints[prints.Length - 1], "m_itemInfoControl", "m_itemFilterControl");
				Assert.Contains("m_itemName\n          UILabel \"Healing Herb\"", first);
				Assert.Contains("UILabel \"x5 HP+30\"", first);
				Assert.Contains("UILabel \"Restores a little HP.\"", first);
				Assert.Contains("m_itemName\n          UILabel \"Mana Drop\"", next);
				Assert.Contains("UILabel \"Restores a little MP.\"", next);
			}
		}

		[Fact]
		public void UsingAnItemChangesTheServersWorldAndTheListFollows()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Mana Drop is held twice (the shortcut test shows "x2"), so one use of row 1
				// leaves 1 on the server, in the details and in the list.
				string output = run.Run(ItemWindow("tap " + List + "/item 1/OnClickItem\nframes 3\ntap " + Info + "/OnClickItemUse\nframes 3\n"
					+ "tap " + Item + "/m_dialogPrefab(Clone)/OnClickRight\nframes 15\nscreen"));
				Assert.Equal(1, Find(run, "Mana Drop").Count);
				Assert.Contains("UILabel \"x1 MP+20\"", Part(output, "m_itemInfoControl", "m_itemFilterControl"));
				Assert.Contains("\"1個\"", Part(output, "m_vrItemListControl", "m_itemFooterControl"));
			}
		}

		[Fact]
		public void BulkSellingTheCheckedItemsChangesTheServersWorld()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Sale mode: checking row 2 opens a count picker, plus once and button 1 set the
				// count, row 4 is checked, and Sell shows the confirm dialog. The dialog's left
				// button then confirms, 15 frames pass, and the script prints again.
				string output = run.Run(ItemWindow("tap " + Footer + "/Item5/OnClickIcon\nframes 3\n"
					+ "tap " + List + "/item 2/OnClickCheckBox\nframes 2\n"
					+ "tap " + Item + "/m_numSelectPrefab(Clone)/OnClickPlus\ntap " + Item + "/m_numSelectPrefab(Clone)/OnClickButton1\nframes 2\n"
					+ "tap " + List + "/item 4/OnClickCheckBox\nframes 2\ntap " + Item + "/OnClickSell\nframes 2\nscreen\n"
					+ "tap " + Item + "/m_dialogScrollPrefab(Clone)/OnClickLeft\nframes 15\nscreen"));
				string[] prints = output.Split("\nUI Root\n");
				// The confirm dialog lists 2 Old Coins for 2 and 1 Iron Sword for 80, so the sale
				// brings in 82.
				Assert.Contains("UILabel \"Old Coin  x2 (2ロンド)\\nIron Sword  x1 (80ロンド)\"", prints[prints.Length - 2]);
				Assert.Null(Find(run, "Iron Sword"));
				// One Old Coin remains, so only the two picked were sold.
				Assert.Equal(1, Find(run, "Old Coin").Count);
				string list = Part(prints[prints.Length - 1], "m_vrItemListControl", "m_itemFooterControl");
				Assert.DoesNotContain("Iron Sword", list);
				Assert.Contains("\"Old Coin\"", list);
				// After the sale the checked total drops back to 0, and the server's money is the
				// amount before the sale plus the 82.
				Assert.Contains("m_sellRondLabel\n          UILabel \"0\"", prints[prints.Length - 1]);
				Assert.Equal(1282, run.Server.World.FindCharacter(1001).Money);
				Assert.Contains("UILabel \"[FF8000]ロンド[-] 1282\"", prints[prints.Length - 1]);
			}
		}

		[Fact]
		public void LockingAnItemLocksItOnTheServerAndTakesItOutOfTheSale()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// In the equipment list, row 2 (Iron Sword) is locked once and row 1 (Leather
				// Vest) is locked and then unlocked. After that, footer Item5 shows the sale list.
				string output = run.Run(ItemWindow("tap " + Footer + "/Item3/OnClickIcon\nframes 3\n"
					+ "tap " + List + "/item 2/OnClickLock\nframes 10\ntap " + List + "/item 1/OnClickLock\nframes 10\n"
					+ "tap " + List + "/item 1/OnClickLock\nframes 10\ntap " + Footer + "/Item5/OnClickIcon\nframes 3\nscreen"));
				Assert.Equal(1, Find(run, "Iron Sword").LockState);
				Assert.Equal(0, Find(run, "Leather Vest").LockState);
				string sale = Part(output, "m_vrItemListControl", "m_itemFooterControl");
				// The locked Iron Sword is left out of the sale list, the Bronze Sword is left out
				// as well, and the Leather Vest, unlocked again, stays in.
				Assert.DoesNotContain("Iron Sword", sale);
				Assert.DoesNotContain("Bronze Sword", sale);
				Assert.Contains("\"Leather Vest\"", sale);
			}
		}

		[Fact]
		public void AnItemRegisteredToTheShortcutBarStandsThere()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Registers row 1 (Mana Drop) into shortcut slot 2 through the item window's
				// shortcut picker.
				string output = run.Run(ItemWindow("tap " + List + "/item 1/OnClickRegist\nframes 2\n"
					+ "tap " + Item + "/m_shortcutPrefab(Clone)/m_grid/UIGrid/ShortcutRegistIcon2/OnClickIcon\nframes 3\nscreen"));
				// The trailing space matches the print's form of a name followed by its handlers,
				// so the cut runs from slot 2 up to slot 3.
				string slot = Part(output, "ShortcutItem2 ", "ShortcutItem3 ");
				Assert.Contains("m_nameLabel\n          UILabel \"Mana Drop\"", slot);
				Assert.Contains("UILabel \"x2\"", slot);
			}
		}

		[Fact]
		public void EquippingFromTheEquipScreenChangesTheSlotOnTheServerAndInTheScreen()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Menu entry 2 opens the equip window. The script taps the top grid's slot 3,
				// picks the first row of the choices and decides, prints with the notice dialog
				// open, closes the dialog with its center button, and prints again.
				string output = run.Run(Menu(2, "tap " + Equip + "/m_equipTopControl/EquipTopControl/m_grid/UIGrid/EquipItem(Clone)[3]/OnClickItem\nframes 5\n"
					+ "tap " + Equip + "/m_equipSelectControl/EquipSelectControl/m_grid/item 0/OnClickItem\nframes 5\n"
					+ "tap " + Equip + "/m_equipInfoControl/EquipInfoControl/OnClickDecide\nframes 15\nscreen\n"
					+ "tap " + Equip + "/m_dialogPrefab(Clone)/OnClickCenter\nframes 5\nscreen"));
				string[] prints = output.Split("\nUI Root\n");
				// On the server the vest now has equip point 4 and class bit 1, and the top list
				// shows it next to the Bronze Sword.
				Assert.Equal(4, Find(run, "Leather Vest").EquipPoint);
				Assert.Equal(1, Find(run, "Leather Vest").EquipedClassBit);
				Assert.Contains("UILabel \"[ff8040]Leather Vest[-]を装備しました\"", prints[prints.Length - 2]);
				string top = Part(prints[prints.Length - 1], "m_equipTopControl", "m_equipSelectControl");
				Assert.Contains("UILabel \"Bronze Sword\"", top);
				Assert.Contains("UILabel \"Leather Vest\"", top);
			}
		}

		[Fact]
		public void ChoosingAnotherJobShowsItsEquipment()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string jobs = Equip + "/m_equipTopControl/EquipTopControl/m_equipJobListControl/EquipJobListControl";
				// Prints the first job's equipment, then moves the job list right once and prints
				// again.
				string output = run.Run(Menu(2, "frames 20\nscreen\ntap " + jobs + "/OnCursorRight\nframes 20\nscreen"));
				string[] prints = output.Split("\nUI Root\n");
				string fighter = prints[prints.Length - 2], thief = prints[prints.Length - 1];
				Assert.Contains("m_nameLabel\n              UILabel \"ファイター\"", fighter);
				// The indented "m_grid" and "m_itemMaster" pick the equipment grid at that depth
				// of the print and skip other grids with the same name.
				Assert.Contains("UILabel \"Bronze Sword\"", Part(fighter, "        m_grid", "        m_itemMaster"));
				Assert.Contains("m_nameLabel\n              UILabel \"シーフ\"", thief);
				Assert.DoesNotContain("Bronze Sword", Part(thief, "        m_grid", "        m_itemMaster"));
			}
		}

		[Fact]
		public void EquipmentWithinTheJobsLevelIsNotMarkedLacking()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// the weapon slot's choices: the Iron Sword asks for level 5, the fighter's job level is 12
				string output = run.Run(Menu(2, "tap " + Equip + "/m_equipTopControl/EquipTopControl/m_grid/UIGrid/EquipItem(Clone)[0]/OnClickItem\nframes 5\nscreen"));
				string list = Part(output, "m_equipSelectControl", "m_equipInfoControl");
				Assert.Contains("UILabel \"Iron Sword\"", list);
				Assert.DoesNotContain("レベル不足", list);
			}
		}

		// keys, each with a few frames for the drawn window's key wait
		static string Keys(params string[] keys)
		{
			string s = "";
			// For example, Keys("Return", "LeftArrow") gives two key lines, each followed by
			// "frames 5".
			foreach (string k in keys) s += "key " + k + "\nframes 5\n";
			return s;
		}

		[Fact]
		public void TheDrawnItemWindowsMenuUsesDropsExchangesAndComposesAgainstTheServer()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// each command closes the window and the menu comes back (Return reopens the item window)
				string reopen = "frames 10\n" + Keys("Return") + "frames 5\n";
				// Menu entry 1 opens the drawn item window, and each group of keys between the
				// reopens runs one command against the server.
				run.Run(Menu(1, Keys("Return", "Return", "Return", "Return") + reopen
					+ Keys("DownArrow", "DownArrow", "DownArrow", "Return", "DownArrow", "Return", "DownArrow", "Return", "LeftArrow", "Return") + reopen
					+ Keys("DownArrow", "DownArrow", "DownArrow", "Return", "DownArrow", "Return", "DownArrow", "DownArrow", "DownArrow", "Return", "LeftArrow", "Return")
					+ "frames 15\n" + Keys("Tab", "Menu", "Return") + "frames 5\n"
					+ Keys("DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return", "Return", "Return", "Return", "Return", "LeftArrow", "Return") + "frames 15"));
				// Afterwards one herb has been used (from 5), the Leather Vest and the Iron Sword
				// are gone, the Blossom Hat is gone as an item and stands as the Iron Helm's look,
				// and one Dress Kit is held.
				Assert.Equal(4, Find(run, "Healing Herb").Count);
				Assert.Null(Find(run, "Leather Vest"));
				Assert.Null(Find(run, "Iron Sword"));
				Assert.Null(Find(run, "Blossom Hat"));
				Assert.Equal("Blossom Hat", Find(run, "Iron Helm").DuName);
				Assert.Equal(1, Find(run, "Dress Kit").Count);
			}
		}

		[Fact]
		public void AShopListOpensAndABuyConfirmedReachesTheServer()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// the shortcut menu's shop: the right arrow flicks to its second item, then the decide button, the count's +1
				// and OK, and yes
				run.Run(InGameTests.ToMain + "tap UI Root/MainUI(Clone)/ShortcutMenu/m_grid/UIGrid/1/OnClickIcon\nframes 20\ntouch 836 360\nframes 15\n"
					+ "touch 640 324\nframes 3\ntouch 684 360\ntouch 544 472\nframes 3\n" + Keys("Return") + "frames 20");
				// FindAll counts separate Oak Shield records, so two records must exist, and the
				// money must have dropped to 900.
				Assert.Equal(2, run.Server.World.FindCharacter(1001).Items.FindAll(x => x.Name == "Oak Shield").Count);
				Assert.Equal(900, run.Server.World.FindCharacter(1001).Money);
			}
		}

		[Fact]
		public void TheFootersShopSellsPayItemsForPointsAndSaysWhenTheyAreTooFew()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// at character select, the footer's shop: the first item (sets of five herbs, 100 points) with one set more and
				// OK; then the next one (5000 points, more than the account's 3000) and OK
				run.Run("frames 60\ntap UI Root/AppFooter(Clone)/m_grid/m_grid0/UIGrid/FooterIcon2/OnClick\nframes 20\n"
					+ "touch 640 324\nframes 3\ntouch 684 360\ntouch 544 472\nframes 20\ntouch 836 360\nframes 15\n"
					+ "touch 640 324\nframes 3\ntouch 544 472\nframes 20\nkey Escape\nframes 5");
				// Two sets at 100 points take the account from 3000 to 2800, and two sets of five
				// herbs take the herbs from 5 to 15; the second item's 5000 against the 2800 left
				// gives the logged shortfall of 2200.
				Assert.Equal(2800, run.Server.World.Account.Point);
				Assert.DoesNotContain("APP_EXIT_CONFIRM", run.Log);	// the escape closes the shop, not character select
				Assert.Equal(15, Find(run, "Healing Herb").Count);
				Assert.Null(Find(run, "Golden Elixir"));
				Assert.Contains("CItemListWindow: ptが足りません。(2200pt不足しています)", run.Log);
			}
		}

		[Fact]
		public void TheDeliveryBoxsItemIsReceivedIntoTheItemBox()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// the wide shortcut menu's delivery box: the decide button, the count's +1 and OK, then yes
				run.Run(InGameTests.ToMain + "tap UI Root/MainUI(Clone)/ShortcutMenu/OnClickSwitch\n"
					+ "frames 5\ntap UI Root/MainUI(Clone)/ShortcutMenu/m_grid/UIGrid/11/OnClickIcon\nframes 20\n"
					+ "touch 640 324\nframes 3\ntouch 684 360\ntouch 544 472\nframes 3\n" + Keys("Return") + "frames 20");
				List<Item> items = run.Server.World.FindCharacter(1001).Items;
				// Item 114 must be in the character's items with a count of 1.
				Assert.Equal(1, items.Find(x => x.Id == 114).Count);
				// Leaving out id 105 picks the Mana Drop record received from the delivery box,
				// not the one already held in list type 1.
				Assert.Equal(2, items.Find(x => x.Name == "Mana Drop" && x.ListType == 1 && x.Id != 105).Count);
			}
		}

		[Fact]
		public void APresentGoesToTheOtherPlayersDeliveryBox()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Ember's status (her name board, the action button), its profile's present approach, the decide button, yes
				run.Run(InGameTests.ToMain + "tap UI Root 3D/CharacterNameBB(Clone)[2]\nframes 2\n"
					+ "tap UI Root/MainUI(Clone)/ActionButton/m_mainButtonObj/ActionButtonType/OnClickButton\n" + ZoneObjectTests.Profile
					+ "tap " + ZoneObjectTests.Approach + "Present/PlayerStatusApproachItem/OnClickItem\nframes 10\n"
					+ "touch 640 324\nframes 3\n" + Keys("Return") + "frames 20");
				// The herb given leaves 4 of the 5 held, and the one on Ember's side sits in list
				// type 3.
				Assert.Equal(4, Find(run, "Healing Herb").Count);
				Item given = run.Server.World.Players.Find(x => x.Name == "Ember").Items.Find(x => x.Name == "Healing Herb");
				Assert.Equal(3, given.ListType);
			}
		}

		[Fact]
		public void TheDressUpSeparationsConfirmIsAnsweredByTheDecideKeyAndTheLookGotShowsItsNotice()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// the separated look comes back as an item of its own
				string output = run.Run(ItemWindow("screen\ntap " + Footer + "/Item4/OnClickIcon\nframes 3\ntap " + List + "/item 1/OnClickItem\nframes 3\n"
					+ "tap " + Info + "/OnClickCompRelease\nframes 10\n" + Keys("Return") + "frames 15\nscreen"));
				Item cloak = Find(run, "Traveler Cloak");
				// The cloak has no look flags left, the Petal Cape exists as an item of its own,
				// and the Undress Kit is used up.
				Assert.Null(cloak.DuFlags);
				Assert.NotNull(Find(run, "Petal Cape"));
				Assert.Null(Find(run, "Undress Kit"));
				string[] prints = output.Split("\nUI Root\n");
				// The print taken before the separation has no notice, and the print after it
				// shows the got notice for the Petal Cape.
				Assert.DoesNotContain("を手に入れました", prints[prints.Length - 2]);
				Assert.Contains("ItemDropGet(Clone)\n  Label \"Petal Cape x1 を手に入れました\"", prints[prints.Length - 1]);
			}
		}

		[Fact]
		public void WithoutAKitTheComposesAndTheSeparationsShopsListTheirMaterials()
		{
			// the compose of Blossom Hat first lists the helms (Iron Helm, touched); the separation of Traveler Cloak asks at once.
			// Without a kit, OK asks to buy one (yes); the shop shows that kit first, bought with the count's OK
			BuysTheKit("item 0/OnClickItem\nframes 3\ntap " + Info + "/OnClickComp\nframes 10\ntouch 640 260\nframes 5\n", "Dress Kit");
			// The separation asks for the kit at once, so no helm is touched here.
			BuysTheKit("item 1/OnClickItem\nframes 3\ntap " + Info + "/OnClickCompRelease\nframes 10\n", "Undress Kit");
		}

		static void BuysTheKit(string row, string kit)
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Removing every item whose name ends in "Kit" from the server's character before
				// the run makes the client find no kit and offer to buy one.
				run.Server.World.FindCharacter(1001).Items.RemoveAll(x => x.Name.EndsWith("Kit"));
				// Return answers the confirm. LeftArrow and Return say yes to buying, and the
				// touches then confirm the count in the shop.
				run.Run(ItemWindow("tap " + Footer + "/Item4/OnClickIcon\nframes 3\ntap " + List + "/" + row + Keys("Return", "LeftArrow", "Return")
					+ "frames 15\ntouch 640 324\nframes 3\ntouch 544 472\nframes 20"));
				Assert.Equal(1, Find(run, kit).Count);
				// The kit costs the account 200 of its 3000 points.
				Assert.Equal(2800, run.Server.World.Account.Point);
			}
		}

		const string Dressup = "UI Root/EquipDressupWindow";
		const string DressupTop = Dressup + "/m_equipTopControl/EquipTopControl";

		[Fact]
		public void ADressUpLinkSetIsEditedOnTheServer()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Menu entry 3 opens the dress-up window. The script taps the top grid's slot 2,
				// opens the main link-set change, picks the first row and decides.
				string output = run.Run(Menu(3, "tap " + DressupTop + "/m_grid/UIGrid/EquipItem(Clone)[2]/OnClickItem\nframes 5\n"
					+ "tap " + Dressup + "/m_equipLinkSetEditControl/EquipLinkSetEditControl/TapChangeButtonMain\nframes 5\n"
					+ "tap " + Dressup + "/m_equipSelectControl/EquipSelectControl/m_grid/item 0/OnClickItem\nframes 5\n"
					+ "tap " + Dressup + "/m_equipInfoControl/EquipInfoControl/OnClickDecide\nframes 15\nscreen"));
				// The server records the ribbon's main link set as the single value 1, with class
				// bit 1.
				Assert.Equal(new[] { 1 }, Find(run, "Star Ribbon").LinkMain.ToArray());
				Assert.Equal(1, Find(run, "Star Ribbon").EquipedClassBit);
				Assert.Contains("UILabel \"[ff8040]Star Ribbon[-]を装備しました\"", output);
			}
		}

		[Fact]
		public void TheDressUpSlotIsSwitchedAndRenamed()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string slots = DressupTop + "/m_rootDressupSlotItem/Transform";
				// Opens the slot list and prints, picks slot 02 and prints, then opens the list
				// again and renames slot 01 to "Weekend" through its input field and OnSumbitName.
				string output = run.Run(Menu(3, "tap " + DressupTop + "/TapDressupSlotButton\nframes 5\nscreen\n"
					+ "tap " + slots + "/DressupSlotItem02/TapButton\nframes 15\nscreen\n"
					+ "tap " + DressupTop + "/TapDressupSlotButton\nframes 5\ntap " + slots + "/DressupSlotItem01/TapChangeNameButton\nframes 2\n"
					+ "text " + slots + "/DressupSlotItem01/m_inputfield Weekend\ntap " + slots + "/DressupSlotItem01/OnSumbitName\nframes 15"));
				string[] prints = output.Split("\nUI Root\n");
				// The print before the switch shows slot 01 under its old name, and the print
				// after it shows the current slot's name.
				Assert.Contains("DressupSlotItem01 <TapButton> <TapChangeNameButton>\n              m_nameLabel\n                UILabel \"Daily\"", prints[prints.Length - 2]);
				Assert.Contains("m_currentSlotName\n          UILabel \"Battle\"", prints[prints.Length - 1]);
				World world = run.Server.World;
				// The server maps job key "0" to link set 2 and stores the new name under key "1".
				Assert.Equal(2, world.FindCharacter(1001).JobLinkSets["0"]);
				Assert.Equal("Weekend", world.FindCharacter(1001).LinkSetNames["1"]);
			}
		}

		[Fact]
		public void TheDressUpWindowTotalsTheLooksEffectsAndListsTheDressUpBox()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// Prints the dress-up window, then opens the dress-up box and prints again.
				string output = run.Run(Menu(3, "screen\ntap " + DressupTop + "/OnClickDBox\nframes 5\nscreen"));
				string[] prints = output.Split("\nUI Root\n");
				// The look effects are totaled as one flat bonus (+2) and one percentage (+10%).
				string effects = Part(prints[prints.Length - 2], "m_rootEquipParamList", "m_equipSelectControl");
				Assert.Contains("EffectName \"Charm[44ccff]+2\"", effects);
				Assert.Contains("EffectName \"Luck[44ccff]+10%\"", effects);
				// The box lists each item together with the name of the slot it is set in.
				string box = Part(prints[prints.Length - 1], "m_equipDBoxListControl", "m_helpWindowControl");
				Assert.Contains("UILabel \"Star Ribbon\"", box);
				Assert.Contains("UILabel \"Sun Robe\"", box);
				Assert.Contains("m_slotName\n              UILabel \"Daily\"", box);
			}
		}

		[Fact]
		public void AnOperationWhoseChecksumFailsIsDroppedAndTheListIsAskedForAgain()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				System.IO.StringWriter serverLog = new System.IO.StringWriter();
				run.Server.Log = System.IO.TextWriter.Synchronized(serverLog);
				// a use answered by an operation that claims 99 herbs and a list checksum that does not match
				run.Server.SetHandler(134704, (s, r) =>
				{
					r.I32();
					Item herb = s.Character.Items.Find(x => x.Id == r.Long());
					herb.Count--;
					Item claimed = herb.Copy();
					claimed.Count = 99;
					int crc;
					ItemSyncState st = s.ItemSync[1];
					// The pre-increment gives the notify the next count in order, so the only
					// fault is in the contents.
					FrameWriter w = new FrameWriter().I32(17).I8(1).I32(0).I32(st.SyncSessionId).I32(++st.SendCount).I32(100);
					// The record sent for the herb carries a copy with a count of 99, while the
					// server's own herb has lost one.
					w.I8(1).Long(herb.Id).Bytes(ItemHandlers.Record(claimed, out crc));
					// The list entry carries the true number of list-type-1 items but 12345 in
					// place of the checksum.
					w.I8(11).I32(8).I32(s.Character.Items.FindAll(x => x.ListType == 1).Count).I32(12345).I8(0);
					s.Send(851970, w);
				});
				string output = run.Run(ItemWindow("tap " + List + "/item 0/OnClickItem\nframes 3\ntap " + Info + "/OnClickItemUse\nframes 3\n"
					+ "tap " + Item + "/m_dialogPrefab(Clone)/OnClickRight\nframes 15\nscreen"));
				// Three list requests: the two made as the game began, then one after the notify
				// is dropped.
				Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(serverLog.ToString(), "got 134689 ").Count);
				// The details and the list show the reloaded count of 4 (5 less the one used), and
				// 99 appears nowhere in the list.
				Assert.Contains("UILabel \"x4 HP+30\"", Part(output, "m_itemInfoControl", "m_itemFilterControl"));
				Assert.DoesNotContain("99", Part(output, "m_vrItemListControl", "m_itemFooterControl"));
			}
		}
	}
}

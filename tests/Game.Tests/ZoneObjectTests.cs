/*
 * Two classes check the zone's other characters. ZoneObjectTests runs the game and reads the name
 * boards (CharacterNameBB) from the "UI Root 3D" part of the printed screen, and it checks the
 * status window reached from a board. DrawObjectRuleTests builds DOR5 renew results and delete
 * notices by hand, feeds them to a DrawObjectManager, and checks the parsed objects, the boards
 * made by proceed, and the selection held in GameDataSet. The rule tests work on InstanceManager
 * singletons, so they sit in the "engine" collection. The second one puts back the draw object
 * manager it registers.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using dradeVik;
using misaRex;

namespace Game.Tests
{
	/// <summary>The name boards, another player's status and the party marks over the zone's other characters (the draw objects the server sends), in game.</summary>
	public class ZoneObjectTests
	{
		internal const string Status = "UI Root/PlayerStatusWindow(Clone)";
		/// <summary>
		/// The base path of the approach buttons on the profile page. The test appends Party, Trade
		/// or Friend to it.
		/// </summary>
		internal const string Approach = Status + "/m_windowObj/m_statusProfilePrefab(Clone)/m_playerStatusProfile/m_playerStatusProfile0"
			+ "/PlayerStatusProfile/m_playerStatusApproach/PlayerStatusApproach/";
		/// <summary>
		/// Command text that opens the status window's profile page (footer icon 4) and waits 35
		/// frames for the page to come in.
		/// </summary>
		internal const string Profile = "frames 5\ntap " + Status + "/m_playerStatusFooter/PlayerStatusFooter/m_list/m_list4/PlayerStatusFooterIcon/OnClickIcon\nframes 35\n";

		// the name board of the character that has the name, up to the next board
		static string Board(string screen, string name)
		{
			// Finds the name's label, then the nearest board header before it. If the name is
			// missing, IndexOf's −1 makes LastIndexOf throw, so the test fails with an exception.
			string b = screen.Substring(screen.LastIndexOf("\n  CharacterNameBB(Clone)\n", screen.IndexOf("m_labelName\n      UILabel \"" + name + "\"")));
			// Searching from 1 skips the board's own header at position 0.
			int next = b.IndexOf("\n  CharacterNameBB(Clone)\n", 1);
			// The last board runs to the end of the screen.
			return next < 0 ? b : b.Substring(0, next);
		}

		[Fact]
		public void TheZonesOtherCharactersStandUnderNameBoardsWithWhatTheyDoAndTheMonsterShowsItsHp()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string screen = run.Run(InGameTests.ToMain + "screen");
				// Keeps only the 3D root's part, so labels in the 2D UI cannot satisfy the name
				// checks.
				screen = screen.Substring(screen.IndexOf("UI Root 3D"));
				foreach (string name in new[] { "Aster", "Corin", "Ember", "Harbor Master", "Sea Slime" })
					Assert.Contains("m_labelName\n      UILabel \"" + name + "\"", screen);
				Assert.DoesNotContain("Dara", screen);	// in another zone
				// the slime's bar shows its HP (30 of 60): half of the bar filled
				Assert.Contains("m_left\n          UISprite w=49", Board(screen, "Sea Slime"));
				Assert.Contains("m_right\n          UISprite w=49", Board(screen, "Sea Slime"));
				// Only the monster's board has an HP bar.
				Assert.DoesNotContain("SimpleHpBar", Board(screen, "Corin"));
				Assert.DoesNotContain("SimpleHpBar", Board(screen, "Harbor Master"));
				// the slime casts, Ember has two buffs and shows a heart, Corin's skill on the slime shows over both
				Assert.Contains("m_labelSkillName\n          UILabel \"Bubble Burst\"", Board(screen, "Sea Slime"));
				Assert.Contains("buff 0 [BUFF_ICON_STR]", Board(screen, "Ember"));
				Assert.Contains("buff 1 [BUFF_ICON_HP_REGENE]", Board(screen, "Ember"));
				Assert.Contains("m_emotionBalloon\n      UISprite [EMOTION_ICON_HEART]", Board(screen, "Ember"));
				foreach (string name in new[] { "Corin", "Sea Slime" })
					Assert.Contains("m_actionBalloonList\n      m_prefabActionBalloon(Clone)", Board(screen, name));
				// The caster's name and the skill name sit in the balloon on the target's board.
				Assert.Contains("m_labelCharaName\n          UILabel \"Corin\"\n        m_labelActionText\n          UILabel \"Water Shot\"", Board(screen, "Sea Slime"));
				// The caster's own board gets no cast bar for that skill.
				Assert.DoesNotContain("m_skillCastBar\n      SkillCastBar", Board(screen, "Corin"));
			}
		}

		[Fact]
		public void TheZoneShowsAtMostTheOptionsNumberOfOtherPlayers()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// the example world's zone holds seven other players; the in-game options' number of characters shown set to 6
				string screen = run.Run(InGameTests.ToMain + "screen\nkey Menu\nframes 2\n" + string.Concat(Enumerable.Repeat("key DownArrow\nframes 2\n", 15))
					+ "key Return\nframes 20\ntap UI Root/OptionWindow2(Clone)/OnClickCategoryGraphics\nframes 3\n"
					+ "tap UI Root/OptionWindow2(Clone)/m_vrWrapContent/WLUIVrWrapContent/item 0/m_strnum/OptionRadioType/m_buttonList/m_buttonList0/m_button/OnClick\n"
					+ "frames 40\nscreen");
				// Cut at each 3D root: screens[1] is before the option change and screens[2] after
				// it.
				string[] screens = screen.Split("UI Root 3D\n");
				Assert.Contains("m_labelName\n      UILabel \"Kai\"", screens[1]);
				// the first six players in the server's order stay, with the NPC and the monster
				Assert.Contains("m_labelName\n      UILabel \"Corin\"", screens[2]);
				Assert.Contains("m_labelName\n      UILabel \"Juno\"", screens[2]);
				// The seventh player in the server's order drops out once the limit is 6.
				Assert.DoesNotContain("m_labelName\n      UILabel \"Kai\"", screens[2]);
				Assert.Contains("UILabel \"Sea Slime\"", screens[2]);
			}
		}

		[Fact]
		public void ATappedPlayersStatusOpensByTheActionButtonAndItsApproachesReachTheServer()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				StringWriter serverLog = new StringWriter();
				run.Server.Log = TextWriter.Synchronized(serverLog);
				// the boards: mine, then the players' (Corin, Ember) and the others', in the server's order
				string screen = run.Run(InGameTests.ToMain + "tap UI Root 3D/CharacterNameBB(Clone)[2]\nframes 2\n"
					+ "tap UI Root/MainUI(Clone)/ActionButton/m_mainButtonObj/ActionButtonType/OnClickButton\n" + Profile + "screen\n"
					+ "tap " + Approach + "Party/PlayerStatusApproachItem/OnClickItem\nframes 5\n"
					+ "key Return\n" + Profile + "tap " + Approach + "Trade/PlayerStatusApproachItem/OnClickItem\nframes 5\n"
					+ "key Return\n" + Profile + "tap " + Approach + "Friend/PlayerStatusApproachItem/OnClickItem\nframes 5\nscreen");
				string[] screens = screen.Split("UI Root\n");
				Assert.Contains("m_chNameLabel\n                UILabel \"Ember\"", screens[1]);
				// A regex, so any indentation between the nodes matches.
				Assert.Matches("AvatarControl\n +m_texture\n +UITexture texture 128x128", screens[1]);	// the picture from the web part
				Assert.Contains("Party\n                    PlayerStatusApproachItem <OnClickItem>", screens[1]);
				Assert.Contains("Trade\n                    PlayerStatusApproachItem <OnClickItem>", screens[1]);
				string log = serverLog.ToString();
				Assert.Contains("action command 1048576 (1, 2005)", log);	// the party invite
				Assert.Contains("requested by Aster to 2005", log);
				Assert.Contains("friend command 1 to 2005", log);
				Assert.Contains("web /avatar/2005.png -> 200", log);	// the profile's avatar, at the address of the status
				Assert.DoesNotContain("PlayerStatusWindow(Clone)", screens[2]);	// each request closes the window
			}
		}

		[Fact]
		public void APartyMembersTargetShowsItsMark()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				run.Server.World.Party.Invited.Clear();
				run.Server.World.Party.Members.Add(1001);
				string screen = run.Run(InGameTests.ToMain + "screen");
				// Corin, the first member, targets the monster
				Assert.Contains("m_partyTargetMarkList\n      m_prefabPartyTargetMark(Clone)\n        m_label\n          UILabel \"[P1]\"",
					Board(screen, "Sea Slime"));
				Assert.DoesNotContain("PartyTargetMark", Board(screen, "Ember"));
			}
		}
	}

	/// <summary>The draw objects' result (DOR5 layout) and delete notice, read by DrawObjectManager.</summary>
	[Collection("engine")]
	public class DrawObjectRuleTests
	{
		/// <summary>
		/// Writes value big-endian into size bytes. 2005 with size 4 gives 00 00 07 D5; −45 gives
		/// FF FF FF D3 through the arithmetic shift. Bits above size bytes are dropped.
		/// </summary>
		static void Put(byte[] b, int ofs, int value, int size)
		{
			for (int i = 0; i < size; i++) b[ofs + i] = (byte)(value >> (8 * (size - 1 - i)));
		}

		// one character's block, each field at DOR5Index's place
		static byte[] Block(int group, int id, string name, int x, int z, int hp, int hpMax, int partyState, int flags, int targetGroup, int targetId)
		{
			// A new array is zero-filled, so every field not written here reads as 0.
			byte[] b = new byte[DOR5Index.DORC_ONE_SIZE];
			Put(b, DOR5Index.DORC_OFS_GROUP_ID, group, 1);
			Put(b, DOR5Index.DORC_OFS_CHARACTER_ID, id, 4);
			// The name bytes go in without a terminator; the rest of the slot stays zero from the
			// new array.
			Encoding.UTF8.GetBytes(name).CopyTo(b, DOR5Index.DORC_OFS_NAME);
			Put(b, DOR5Index.DORC_OFS_POS_X, x, 4);
			Put(b, DOR5Index.DORC_OFS_POS_Z, z, 4);
			Put(b, DOR5Index.DORC_OFS_EXTDATA_HP, hp, 4);
			Put(b, DOR5Index.DORC_OFS_EXTDATA_HPMAX, hpMax, 4);
			Put(b, DOR5Index.DORC_OFS_EXTDATA_PARTYSTATE, partyState, 1);
			// Only NPCs get a quest icon of 1.
			Put(b, DOR5Index.DORC_OFS_EXTDATA_QUEST_ICON, group == SORT_GROUP.NPC ? 1 : 0, 1);
			Put(b, DOR5Index.DORC_OFS_EXTDATA_STATE_FLAGS, flags, 4);
			Put(b, DOR5Index.DORC_OFS_EXTDATA_TARGET_GROUP_ID, targetGroup, 4);
			Put(b, DOR5Index.DORC_OFS_EXTDATA_TARGET_CHARACTER_ID, targetId, 4);
			// Any nonzero flags also set the friend state, which is why the trade-flagged
			// character reports friend invite permission as well.
			Put(b, DOR5Index.DORC_OFS_EXTDATA_FRIEND_STATE, flags == 0 ? 0 : 1, 1);
			return b;
		}

		static void Renew(DrawObjectManager dom, params byte[][] blocks)
		{
			// Header up to DOR_OFS_CHARA_BLOCK_TOP, then the blocks back to back at DORC_ONE_SIZE
			// each.
			byte[] data = new byte[DOR5Index.DOR_OFS_CHARA_BLOCK_TOP + DOR5Index.DORC_ONE_SIZE * blocks.Length];
			Put(data, DOR5Index.DOR_OFS_CHARA_DATA_ONE_SIZE, DOR5Index.DORC_ONE_SIZE, 4);
			Put(data, DOR5Index.DOR_OFS_CHARA_NUM, blocks.Length, 4);
			for (int i = 0; i < blocks.Length; i++) blocks[i].CopyTo(data, DOR5Index.DOR_OFS_CHARA_BLOCK_TOP + DOR5Index.DORC_ONE_SIZE * i);
			// Handed over as the renew result that the manager reads.
			dom.recvMessage(PROTOCOL_ID.SV_DRAWOBJECTMANAGER_RENEWRESULT5, data, data.Length);
		}

		static GameDataSet Gds()
		{
			InstanceManager im = InstanceManager.getInstance();
			// The datasets are created only when missing, so state from earlier tests stays; the
			// pop emotion part is replaced each time.
			if (im.getInstance(INSTANCEID.GAMEDATASET) == null) im.setInstance(INSTANCEID.GAMEDATASET, new GameDataSet());
			if (im.getInstance(INSTANCEID.GAMEOPTIONDATASET) == null) im.setInstance(INSTANCEID.GAMEOPTIONDATASET, new GameOptionDataSet());
			im.setInstance(INSTANCEID.GAMEMODE_GAMEMAIN_DRAWPOPEMOTION, new gameMainParts.CDrawPopEmotion());
			return (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
		}

		[Fact]
		public void TheResultsFieldsAreReadAtTheirPlacesAndARenewReplacesTheList()
		{
			// The name boards need a UI root to be made under.
			EngineScene.UiRoot();
			Gds();
			DrawObjectManager dom = new DrawObjectManager();
			Renew(dom, Block(SORT_GROUP.MONSTER, 3002, "Sea Slime", 140, -45, 30, 60, 0, 0, 0, 0),
				Block(SORT_GROUP.FRONTCHARACTER, 2005, "Ember", 130, -30, 300, 300, 1, DrawObjectManagerObject.STATE_FLAG_ENABLE_TRADE_UI, 16, 3002),
				Block(SORT_GROUP.NPC, 4001, "Harbor Master", 110, -60, 0, 0, 0, 0, 0, 0));
			Assert.Equal(3, dom.getCharaListNum());
			DrawObjectManagerObject slime = dom.getObject(SORT_GROUP.MONSTER, 3002), ember = dom.getObject(SORT_GROUP.FRONTCHARACTER, 2005);
			Assert.Equal("Sea Slime", slime.m_name.ToString());
			// 30 of 60 is 50 in 1% units.
			Assert.Equal(50, slime.getNowHP());	// 1% units
			Assert.Equal(140f, slime.m_nowPos.getX());
			Assert.Equal(-45f, slime.m_nowPos.getZ());
			// 300 of 300 gives 100.
			Assert.Equal(100, ember.getNowHP());
			Assert.Equal(1, ember.getPartyState());
			Assert.True(ember.isStateFlag_EnableTradeUI());
			Assert.True(ember.isFriendInvitePermission());
			Assert.Equal(16, ember.m_targetGroupId);
			Assert.Equal(3002, ember.m_targetCharacterId);
			Assert.Equal(1, dom.getObject(SORT_GROUP.NPC, 4001).getQuestIcon());
			Assert.Equal(0, dom.getObject(SORT_GROUP.NPC, 4001).getNowHP());	// no HP: none, not a division by 0
			// the monster's board shows its HP: half of the bar
			dom.proceed();
			Transform bar = dom.getNameBB(SORT_GROUP.MONSTER, 3002).transform.Find("m_hpBar/SimpleHpBar");
			Assert.True(bar.gameObject.activeInHierarchy);
			// At 50% the left half is (base − 2) / 2 wide.
			Assert.Equal((bar.Find("m_base/UISprite").GetComponent<UISprite>().width - 2) / 2, bar.Find("m_left/UISprite").GetComponent<UISprite>().width);
			// The player's board keeps its HP bar inactive.
			Assert.False(dom.getNameBB(SORT_GROUP.FRONTCHARACTER, 2005).transform.Find("m_hpBar/SimpleHpBar").gameObject.activeInHierarchy);
			// the next result holds Ember alone: the others go, Ember is the same object
			Renew(dom, Block(SORT_GROUP.FRONTCHARACTER, 2005, "Ember", 131, -30, 150, 300, 0, 0, 0, 0));
			Assert.Equal(1, dom.getCharaListNum());
			Assert.Same(ember, dom.getObject(SORT_GROUP.FRONTCHARACTER, 2005));
			// 150 of 300 gives 50; the zero flags clear the trade flag.
			Assert.Equal(50, ember.getNowHP());
			Assert.False(ember.isStateFlag_EnableTradeUI());
			dom.destroyNameBB();
			// One frame lets the engine carry out the pending destroys.
			EngineScene.Frames(1);
		}

		[Fact]
		public void ATappedBoardSelectsItsCharacterAndADeleteNoticeRemovesItAndTheSelection()
		{
			EngineScene.UiRoot();
			GameDataSet gds = Gds();
			InstanceManager im = InstanceManager.getInstance();
			object saved = im.getInstance(INSTANCEID.DRAWOBJECT_MANAGER);
			DrawObjectManager dom = new DrawObjectManager();
			// Registered as the shared draw object manager for the tap's handling, and put back at
			// the end.
			im.setInstance(INSTANCEID.DRAWOBJECT_MANAGER, dom);
			Renew(dom, Block(SORT_GROUP.FRONTCHARACTER, 2005, "Ember", 130, -30, 300, 300, 0, 0, 0, 0),
				Block(SORT_GROUP.MONSTER, 3002, "Sea Slime", 140, -45, 30, 60, 0, 0, 0, 0));
			UICamera.Tap(dom.getNameBB(SORT_GROUP.FRONTCHARACTER, 2005).gameObject, Vector2.zero);
			Assert.Same(dom.getObject(SORT_GROUP.FRONTCHARACTER, 2005), dom.getSelect());
			Assert.Equal(2005, gds.m_nowTargetId);
			Assert.Equal(GameDataSet.TGTACT_MODE_TARGET_PCNPC, gds.getTargetActionMode());
			// the delete notice: int8 group, int32 id
			dom.recvMessage(PROTOCOL_ID.SV_DRAWOBJECTMANAGER_DELETE_NOTIFY, new byte[] { 1, 0, 0, 0x07, 0xD5 }, 5);
			Assert.Null(dom.getObject(SORT_GROUP.FRONTCHARACTER, 2005));
			Assert.NotNull(dom.getObject(SORT_GROUP.MONSTER, 3002));
			// Deleting the selected character also clears the selection, the target id and the
			// target action mode.
			Assert.Null(dom.getSelect());
			Assert.Equal(0, gds.m_nowTargetId);
			Assert.Equal(GameDataSet.TGTACT_MODE_NONE, gds.getTargetActionMode());
			dom.destroyNameBB();
			EngineScene.Frames(1);
			// Restores the manager that was registered before the test.
			im.setInstance(INSTANCEID.DRAWOBJECT_MANAGER, saved);
		}
	}
}

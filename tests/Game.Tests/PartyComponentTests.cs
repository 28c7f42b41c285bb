/*
 * Drives the adventure note's quest row and the party target mark in-process. The tests build the
 * GameDataSet and windows by hand, then write server answers as byte frames with
 * ServerStandIn.FrameWriter and feed them straight into the receive methods. After stepping
 * frames, they inspect the UI tree. Gds seeds the shared InstanceManager only where slots are
 * empty, so both tests share one game data set with the rest of the "engine" collection. The
 * second test swaps the draw object manager and member list, then puts them back so later tests
 * see the prior state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using misaRex;

namespace Game.Tests
{
	/// <summary>Recruiting from a quest of the adventure note, and the party marks, run by the engine stand-in.</summary>
	[Collection("engine")]
	public class PartyComponentTests
	{
		/// <summary>
		/// Returns the registry's GameDataSet and registers it on first use. The three messaging
		/// instances are registered together, and only when the receive slot is still empty.
		/// </summary>
		static GameDataSet Gds()
		{
			InstanceManager im = InstanceManager.getInstance();
			if (im.getInstance(INSTANCEID.GAMEDATASET) == null) im.setInstance(INSTANCEID.GAMEDATASET, new GameDataSet());
			// the adventure note asks the server as it opens: the messaging as GameMain registers it, not connected
			if (im.getInstance(INSTANCEID.RECV_MESSAGE) == null)
			{
				im.setInstance(INSTANCEID.TJL, new TJL.TJLTcp2());
				im.setInstance(INSTANCEID.RECV_MESSAGE, new RecvMessage());
				im.setInstance(INSTANCEID.SENDMESSAGE, new SendMessage());
			}
			return (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
		}

		/// <summary>
		/// Wraps the whole written frame in a BinaryAdapter from offset 0 to its length, the form
		/// the receive methods take.
		/// </summary>
		static util.BinaryAdapter Body(ServerStandIn.FrameWriter w)
		{
			byte[] b = w.ToArray();
			return new util.BinaryAdapter(b, 0, b.Length);
		}

		[Fact]
		public void AQuestsMatchingButtonCountsItsRecruitsAndOpensARecruitForIt()
		{
			EngineScene.UiRoot();
			GameDataSet gds = Gds();
			gds.setBootParam(8191);
			gds.m_partyRecruitManager = new ekoParty.PartyRecruitManager();
			gds.m_partyRecruitManager.cleanup();
			gds.m_adventureNoteWindow = new CAdventureNoteWindow();
			gds.m_partyWindow = new CPartyMemberWindow2();
			// The note must open before the quest and count answers are fed to it; the assertion
			// stops the test if it refuses.
			Assert.True(gds.m_adventureNoteWindow.openLayer(CAdventureNoteWindow.OPEN_PARAM_FROM_MENU));
			// the quest list as the server sends it: quest 501, taken (in progress), no flags
			gds.m_adventureNoteWindow.recvQuestInfo(Body(new ServerStandIn.FrameWriter().I16(1)
				.I32(501).I8(0).Str("Bats in the Cave").Str("").I32(0).I8(1).I8(1).I16(5).I8(0)));
			// the quest recruits' counts (PartyRecruitManager.recruitCountMapRequest's answer): two for quest 501
			gds.m_partyRecruitManager.recvMessage(PROTOCOL_ID.SV_PARTY_RECRUIT_COUNT_MAP_RESPONSE,
				Body(new ServerStandIn.FrameWriter().I8(2).I16(1).I32(501).I32(2)));
			// Three frames let the list build its row from the received quest and recruit count.
			EngineScene.Frames(3);
			// Single fails unless exactly one quest row was built from the one-quest answer.
			VrQuestItem item = EngineScene.UiRoot().GetComponentsInChildren<VrQuestItem>().Single();
			Assert.Contains(item.GetComponentsInChildren<UISprite>(), sp => sp.spriteName == "QuestMatching");
			// The badge is keyed by the quest id, 501, and shows the count of 2 taken from the
			// count map answer.
			Assert.Equal(501, item.matchingBadgeParamId);
			Assert.Equal("2", item.GetComponentsInChildren<UILabel>().Single(l => l.transform.parent.name == "m_badgeNumber1Label").text);

			// With no own recruit, the matching button asks first. Choosing No, as the checks
			// below show, leads to a fresh quest recruit being edited for 501 in the recruit
			// window.
			item.OnClickMatching();
			WLDialogResult confirm = EngineScene.UiRoot().transform.Find("m_recruitConfirmDlgPrefab(Clone)").GetComponent<WLDialogResult>();
			confirm.OnClickNo(null);
			EngineScene.Frames(2);
			ekoParty.PartyRecruitManager.RecruitDetailInfo edit = gds.m_partyRecruitManager.m_myEditRecruitInfo;
			Assert.Equal(ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST, edit.m_recruitType);
			Assert.Equal(501, edit.m_questId);
			Assert.True(gds.m_partyRecruitWindow.isOpenLayer());
			// Closed so the next click starts from the quest row alone.
			gds.m_partyRecruitWindow.closeLayer();

			// recruiting for that quest already: the button shows my recruit's information
			ekoParty.PartyRecruitManager.PartyRecruitMemberDataSet me = new ekoParty.PartyRecruitManager.PartyRecruitMemberDataSet();
			// The own character is the sole member of the recruit built below.
			me.m_characterId = gds.m_myCharacterId;
			ekoParty.PartyRecruitManager.RecruitDetailInfo mine = new ekoParty.PartyRecruitManager.RecruitDetailInfo();
			mine.m_recruitId = 7;
			mine.m_recruitType = ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST;
			mine.m_questId = 501;
			mine.m_recruitName = new wrap.String("Bats tonight");
			mine.m_members = new[] { me };
			// Setting both the id and the info marks an own recruit for quest 501, so the same
			// button now opens the recruit's info window instead.
			gds.m_partyRecruitManager.m_myRecruitId = 7;
			gds.m_partyRecruitManager.m_myRecruitInfo = mine;
			item.OnClickMatching();
			EngineScene.Frames(2);
			Assert.True(gds.m_partyRecruitInfoWindow.isOpenLayer());
			// The title label starts with the recruit's name followed by a full-width parenthesis,
			// the "name（owner）" form the recruit screens use.
			Assert.Contains(EngineScene.UiRoot().GetComponentsInChildren<UILabel>(), l => l.text.StartsWith("Bats tonight（"));
			gds.m_partyRecruitInfoWindow.closeLayer();
			// The windows hang off the shared data set, so they are closed before the next test.
			gds.m_adventureNoteWindow.closeLayer();
		}
		[Fact]
		public void APartyMarkNumbersTheMemberAndGoesWithoutItsTarget()
		{
			EngineScene.UiRoot();
			GameDataSet gds = Gds();
			InstanceManager im = InstanceManager.getInstance();
			// The registered draw object manager is kept here so it can be put back at the end.
			object dom = im.getInstance(INSTANCEID.DRAWOBJECT_MANAGER);
			// A fresh manager draws no characters, which is what later makes the mark find no
			// target.
			im.setInstance(INSTANCEID.DRAWOBJECT_MANAGER, new dradeVik.DrawObjectManager());
			// the party (SV_PARTY_STATUS_NOTIFY6): Corin leads, with Dara
			ServerStandIn.FrameWriter w = new ServerStandIn.FrameWriter().I32(2001).I8(2);
			foreach (int id in new[] { 2001, 2002 })
				w.I32(id).Str("m" + id).Str("").I8(0).I16(1).I32(1).I32(1).I32(1).I32(1).I32(0).I32(0).I32(0).I32(0)
					.I8(1).I8(0).I32(100).Str("").I32(0).I32(0).I32(0).I32(100).I8(0).I8(0).I8(0).I8(0).I8(0);
			byte[] status = w.ToArray();
			// The list takes the raw bytes and their length, and becomes the source of the party
			// numbers checked below.
			gds.setMemberList(status, status.Length);
			GameObject bb = (GameObject)Object.Instantiate(Resources.Load("prefabs/ekoNGUI/CharacterNameBB"), EngineScene.UiRoot().transform);
			CharacterNameBB names = bb.GetComponent<CharacterNameBB>();
			// The board belongs to character 3001, the one the mark's member would have to target.
			names.setCharacterId(1, 3001);
			// Two calls for member 2002 leave a single mark, as Single below requires.
			names.AddPartyTargetMark(1, 2002);
			names.AddPartyTargetMark(2, 2002);
			PartyTargetMark mark = bb.GetComponentsInChildren<PartyTargetMark>().Single();
			// Member 2002 is second in the received list, so its mark reads "[P2]".
			Assert.Equal(2, gds.getPartyMemberNo(2002));
			Assert.Equal("[P2]", mark.GetComponentInChildren<UILabel>().text);
			Assert.Equal(2002, mark.PartyCharacterId);
			// no drawn Dara targets this character: the mark goes
			EngineScene.Frames(2);
			// Two frames are enough for the mark to look for a drawn 2002 in the empty manager and
			// remove itself.
			Assert.Empty(bb.GetComponentsInChildren<PartyTargetMark>());
			im.setInstance(INSTANCEID.DRAWOBJECT_MANAGER, dom);
			// In the layout of the frame above, these bytes give a zero leader id and a zero
			// member count, emptying the party for later tests.
			gds.setMemberList(new byte[] { 0, 0, 0, 0, 0 }, 5);
			Object.Destroy(bb);
		}
	}
}

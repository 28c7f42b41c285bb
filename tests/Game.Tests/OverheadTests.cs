/*
 * Checks the overhead name board and chat balloon in two ways. The first test drives the whole
 * player process through a command script against ServerStandIn and splits its printed scene dumps
 * on each "UI Root" header. It then checks, in order, the board, the typing balloon and the sent
 * chat. The second test builds a DrawObjectManager in-process on the shared InstanceManager
 * registry and steps frames by hand to time the balloon, so it sits in the "engine" collection,
 * which xUnit does not run in parallel with other collections.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Over the characters in game, the name board and the chat typed and sent back.</summary>
	public class OverheadTests
	{
		[Fact]
		public void TheOwnNameBoardStandsAndATypedLineReachesTheServerAndShowsOverTheSpeaker()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				StringWriter serverLog = new StringWriter();
				// The server gets a synchronized writer, so lines it logs from any of its threads
				// land in the one buffer read at the end.
				run.Server.Log = TextWriter.Synchronized(serverLog);
				// The three screen commands print three dumps: before Tab, after Tab opens chat
				// typing, and fifteen frames after the text is sent. Splitting on the header
				// leaves whatever came before the first dump at index 0 and the dumps at 1, 2 and
				// 3.
				string screen = run.Run(InGameTests.ToMain + "screen\nkey Tab\nframes 3\nscreen\ntext GUI hello there\nframes 15\nscreen");
				// Leaving off the first letter catches both "Exception" and "exception" anywhere
				// in the player's log.
				Assert.DoesNotContain("xception", run.Log);
				string[] screens = screen.Split("UI Root\n");
				// Indentation in a dump marks depth: two spaces is a direct child of UI Root, and
				// each deeper level adds two more.
				Assert.Contains("  CharacterNameBB(Clone)\n", screens[1]);
				Assert.Contains("    m_labelName\n      UILabel \"Aster\"", screens[1]);
				// Before any typing, the board carries no balloon object.
				Assert.DoesNotContain("m_balloonObj", screens[1]);
				// typing: the balloon of the chat being typed shows
				Assert.Contains("    ChatMenuBalloon\n      m_widget\n        UIWidget\n      m_balloonObj\n", screens[2]);
				// The server's log line proves the typed text went up as chat under the own
				// character's name.
				Assert.Contains("chat from Aster: hello there", serverLog.ToString());
				// Once the text is sent, the typing balloon is gone and the board's chat balloon
				// holds the text and the speaker instead.
				Assert.DoesNotContain("m_balloonObj", screens[3]);
				Assert.Contains("    m_chatBalloonBase\n", screens[3]);
				Assert.Contains("    m_chatBalloonText\n      UILabel \"hello there\"\n    m_chatBalloonCharaName\n      UILabel \"Aster\"", screens[3]);
			}
		}
	}

	/// <summary>The chat balloon over a name board, by the options.</summary>
	[Collection("engine")]
	public class ChatBalloonTests
	{
		[Fact]
		public void ABalloonShowsOverAKnownSpeakerForTheOptionsSecondsAndNotWhenTheOptionIsOff()
		{
			// Makes sure a UI root exists for the board prefab to be placed under.
			EngineScene.UiRoot();
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			// The datasets are registered only when their slot is empty, so an instance left by an
			// earlier test in the shared registry is reused; the pop emotion instance is always
			// replaced.
			if (im.getInstance(misaRex.INSTANCEID.GAMEDATASET) == null) im.setInstance(misaRex.INSTANCEID.GAMEDATASET, new misaRex.GameDataSet());
			if (im.getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET) == null) im.setInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET, new misaRex.GameOptionDataSet());
			im.setInstance(misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_DRAWPOPEMOTION, new gameMainParts.CDrawPopEmotion());
			misaRex.GameOptionDataSet opt = (misaRex.GameOptionDataSet)im.getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);
			((misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET)).m_myCharacterId = 7;
			opt.setShowChatBalloon(true);
			// A one-second show time; the checks after 25 and then 35 frames fall on either side
			// of that limit.
			opt.setSendBalloonShowSec(1);
			dradeVik.DrawObjectManager dom = new dradeVik.DrawObjectManager();
			// a speaker that is neither the own character nor one shown gets no board
			dom.startChatBalloon(dradeVik.SORT_GROUP.FRONTCHARACTER, 8, new wrap.String("Dana"), new wrap.String("hi"));
			Assert.Null(GameObject.Find("CharacterNameBB(Clone)"));
			dom.startChatBalloon(dradeVik.SORT_GROUP.FRONTCHARACTER, 7, new wrap.String("Celia"), new wrap.String("hi"));
			GameObject balloon = dom.getNameBB(dradeVik.SORT_GROUP.FRONTCHARACTER, 7).transform.Find("m_chatBalloonBase").gameObject;
			EngineScene.Frames(25);
			// Each activity check follows a proceed call, so the balloon's state reflects the
			// frames just run.
			dom.proceed();
			Assert.True(balloon.activeSelf);
			EngineScene.Frames(10);
			dom.proceed();
			Assert.False(balloon.activeSelf);
			opt.setShowChatBalloon(false);
			// With the option off, a new chat for the same speaker leaves the existing balloon
			// inactive.
			dom.startChatBalloon(dradeVik.SORT_GROUP.FRONTCHARACTER, 7, new wrap.String("Celia"), new wrap.String("again"));
			Assert.False(balloon.activeSelf);
			// The option dataset is shared, so it is switched back on for later tests.
			opt.setShowChatBalloon(true);
			dom.destroyNameBB();
			// Unity destroys objects at the end of a frame; only after one frame does the
			// overloaded == report the destroyed balloon as null.
			EngineScene.Frames(1);
			Assert.True(balloon == null);
		}
	}
}

/*
 * Builds a cutscene sequence in code and plays it through CutsceneManager, stepping the engine
 * frame by frame and checking the UI Root's fade, letterbox and dialog objects and the PC's motion
 * at each point of the timeline. The frame counts assume 30 frames per second, so 15 frames are
 * half a second of timeline. Play takes the sequence object and a second number that bounds the
 * run: in the second test a value of 500 ends a blank sequence after about 15 frames, and a null
 * sequence is refused.
 */
using UnityEngine;
using WellFired;
using Xunit;
using cutscene;

namespace Game.Tests
{
	/// <summary>A sequence of cutscene events played through the cutscene manager.</summary>
	[Collection("engine")]
	public class CutsceneTests
	{
		/// <summary>
		/// Makes one timeline event as a child of the sequence and sets when it fires, how long it
		/// lasts and which object it acts on. The child is named after its type and fire time, so
		/// two events of one type get different names. The instant events below are all given a
		/// duration of -1.
		/// </summary>
		static T Event<T>(GameObject seq, float time, float duration, GameObject affected) where T : USEventBase
		{
			GameObject go = new GameObject(typeof(T).Name + time);
			go.transform.SetParent(seq.transform, false);
			T e = go.AddComponent<T>();
			e.FireTime = time;
			e.Duration = duration;
			e.AffectedObject = affected;
			return e;
		}

		/// <summary>The example sequence as a scene holds it: a camera, the PC with its look, and the timeline's events.</summary>
		static GameObject ExampleSequence()
		{
			GameObject seq = new GameObject("ExampleSequence");
			seq.AddComponent<USSequencer>().Duration = 3f;
			GameObject camera = new GameObject("CutsceneCamera");
			camera.transform.SetParent(seq.transform, false);
			camera.AddComponent<Camera>();
			camera.AddComponent<CSCameraAssistant>();
			GameObject pc = new GameObject("PC");
			pc.transform.SetParent(seq.transform, false);
			CSModelInfo.addComponent(pc);
			CSModelInfo.setModel(pc, 50001);
			CSModelInfo.setHair(pc, 2, 3);
			// The first fade turns on at once in white. The fade at 0.6 s turns it off, and the
			// end mask at 2.8 s brings it back in black.
			Event<CSEventFade>(seq, 0f, -1f, camera).m_color = Color.white;
			Event<CSEventLetterBox>(seq, 0.3f, -1f, camera);
			Event<CSEventFade>(seq, 0.6f, -1f, camera).m_mode = CSEventFade.Mode.OFF;
			// The message and its wait share messageEventId 1, which pairs the wait at 1.5 s with
			// this message, so the timeline holds there until the dialog is tapped.
			CSEventMessage message = Event<CSEventMessage>(seq, 1f, 5f, pc);
			message.messageId = 227;
			message.messageEventId = 1;
			Event<CSEventWaitMessage>(seq, 1.5f, -1f, pc).messageEventId = 1;
			Event<CSEventPCMotion>(seq, 2f, 0.5f, pc).motionNo = 15;
			Event<CSEventLetterBox>(seq, 2.5f, -1f, camera).m_mode = CSEventLetterBox.Mode.OFF;
			Event<CSEventEndScreenMask>(seq, 2.8f, -1f, camera);
			// The template is left inactive. The manager plays a copy, found later as
			// "ExampleSequence(Clone)", which is gone once the sequence ends.
			seq.SetActive(false);
			return seq;
		}

		[Fact]
		public void ASequencePlaysItsEventsInOrderWaitsForTheMessageAndEnds()
		{
			GameObject root = EngineScene.UiRoot();
			CutsceneManager manager = new CutsceneManager();
			// 60000 is far longer than this run, so here only the sequencer's three-second
			// duration and the message wait decide when it ends.
			Assert.True(manager.Play(ExampleSequence(), 60000));
			// Three frames are 0.1 s: the fade at 0 s has fired, but the letterbox at 0.3 s has
			// not.
			EngineScene.Frames(3);
			GameObject fade = root.transform.Find("FadeScreen(Clone)").gameObject;
			Assert.True(fade.activeSelf);
			Assert.Equal(Color.white, fade.GetComponent<UISprite>().color);
			Assert.Null(root.transform.Find("LetterBox(Clone)"));
			EngineScene.Frames(12);		// 0.5 s
			Transform letterBox = root.transform.Find("LetterBox(Clone)");
			Assert.True(letterBox.gameObject.activeSelf);
			Assert.True(fade.activeSelf);
			EngineScene.Frames(30);		// 1.5 s: the message is up, the sequence waits for it
			// At 45 frames the fade has been off since 0.6 s, and the message at 1 s has opened
			// the dialog.
			Assert.False(fade.activeSelf);
			GameObject dialog = root.transform.Find("DialogWindow(Clone)").gameObject;
			Assert.True(dialog.activeSelf);
			Assert.Equal("ゲームを終了しますか？", dialog.transform.Find("m_messageLabel").GetComponentInChildren<UILabel>().text);
			// Two seconds pass while held. The motion due at 2 s must not have fired yet, which
			// shows that the timeline itself is paused and not merely that the dialog is still
			// open.
			EngineScene.Frames(60);
			Assert.True(manager.IsPlaying());
			Assert.True(dialog.activeSelf);
			Transform pc = GameObject.Find("ExampleSequence(Clone)").transform.Find("PC");
			ModelBehaviour model = pc.GetComponentInChildren<ModelBehaviour>();
			Assert.Equal(-1, model.getMotionId());
			// Tapping the dialog closes it and releases the wait, so the remaining events run from
			// there.
			UICamera.Tap(dialog, Vector2.zero);
			Assert.False(dialog.activeSelf);
			EngineScene.Frames(20);		// 2.1 s
			Assert.Equal(15, model.getMotionId());
			Assert.True(manager.IsPlaying());
			EngineScene.Frames(22);		// 2.8 s: the letterbox slides out, the end mask covers the screen
			Assert.True(fade.activeSelf);
			Assert.Equal(Color.black, fade.GetComponent<UISprite>().color);
			Assert.True(letterBox.Find("Top").localPosition.x < 0f);
			Assert.True(manager.IsPlaying());
			EngineScene.Frames(8);		// 3 s: the end
			Assert.False(manager.IsPlaying());
			Assert.False(fade.activeSelf);
			Assert.False(letterBox.gameObject.activeSelf);
			Assert.Null(GameObject.Find("ExampleSequence(Clone)"));
		}

		[Fact]
		public void ASequenceStillRunningAtItsPlayTimeIsStopped()
		{
			EngineScene.UiRoot();
			CutsceneManager manager = new CutsceneManager();
			Assert.True(manager.Play((GameObject)Resources.Load("cutscene/BlankSequence"), 500));
			// At 30 frames per second the 500 limit falls at 15 frames, so the sequence is still
			// playing after 14 and stopped after 16.
			EngineScene.Frames(14);
			Assert.True(manager.IsPlaying());
			EngineScene.Frames(2);
			Assert.False(manager.IsPlaying());
			// The copy is destroyed a frame after the stop, so one more frame passes before
			// looking it up.
			EngineScene.Frames(1);
			Assert.Null(GameObject.Find("BlankSequence(Clone)"));
			Assert.False(manager.Play(null, 500));
		}
	}
}

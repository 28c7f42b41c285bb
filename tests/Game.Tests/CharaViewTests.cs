/*
 * Checks that a character view turns its model: a slide sets the model's yaw from the finger
 * travel, a swipe adds a spin that slows and stops, and ResetPosition turns it back to face front.
 * The second test builds another player's model in a status window and hands its renderer to a
 * separately opened view. Each test registers a GameDataSet with the InstanceManager only when
 * none is registered yet, so tests in any order share one.
 */
using eko3DEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The character view turns its model as the fingers slide and swipe (the engine stand-in runs it).</summary>
	[Collection("engine")]
	public class CharaViewTests
	{
		[Fact]
		public void SlideTurnsTheModelASwipeSpinsItDownAndResetFacesItFront()
		{
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			if (im.getInstance(misaRex.INSTANCEID.GAMEDATASET) == null) im.setInstance(misaRex.INSTANCEID.GAMEDATASET, new misaRex.GameDataSet());
			GameObject view = EngineScene.Open("prefabs/ekoNGUI/CharaSel/CharaView");
			CharaViewControlBG control = view.GetComponent<CharaViewControlBG>();
			CharaViewRenderBG render = control.getCharaViewRender();
			EKOPlayerCharacter model = new EKOPlayerCharacter();
			model.create();
			model.loadModel(1, new wrap.String("Aster"), 1f, 1f);
			// The later checks of the model's transform need the model attached to the renderer.
			Assert.True(render.AttachModel(model));

			// the fingers' travel counts in units of a 235 dpi screen
			view.SendMessage("OnSlide", new Vector2(90f * miveVan.LayoutObject.ScreenDpiRate, 0f));
			// One frame applies the slide: travel of 90 times ScreenDpiRate gives exactly 90
			// degrees of yaw.
			EngineScene.Frames(1);
			Assert.Equal(90f, render.m_rotModel.y, 3);
			// turned a quarter about the up axis: x goes where z was
			Assert.Equal(0f, model.getTransform().m[0], 3);

			view.SendMessage("OnSwipe", new Vector2(200f, 0f));	// spins at most 50 a frame, slowing by 20 a second
			EngineScene.Frames(1);
			// After one frame the yaw is 90 + 50 = 140: the first frame of a 200 swipe adds only
			// the 50 cap.
			Assert.Equal(140f, render.m_rotModel.y, 3);
			// 120 frames are enough for the spin to die out; five more frames leaving the angle
			// unchanged prove it stopped rather than slowed.
			EngineScene.Frames(120);
			float stopped = render.m_rotModel.y;
			EngineScene.Frames(5);
			Assert.Equal(stopped, render.m_rotModel.y);

			control.ResetPosition();
			EngineScene.Frames(1);
			Assert.Equal(0f, render.m_rotModel.y);
			// With no yaw the transform's first element is back to 1, the value of an unturned
			// model.
			Assert.Equal(1f, model.getTransform().m[0], 3);
			// Destroying the parent removes the whole opened instance, not only the view object.
			Object.Destroy(view.transform.parent.gameObject);
		}

		[Fact]
		public void AStatusWindowShowsAnotherPlayersModelAndItsViewTurnsIt()
		{
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			if (im.getInstance(misaRex.INSTANCEID.GAMEDATASET) == null) im.setInstance(misaRex.INSTANCEID.GAMEDATASET, new misaRex.GameDataSet());
			GameObject go = EngineScene.Open("prefabs/ekoNGUI/PlayerStatus/CharaRender");
			CharaRenderWindow window = go.GetComponent<CharaRenderWindow>();
			// initialize runs before setViewModel, which then builds the model from the character
			// id and sex.
			window.initialize();
			misaRex.PlayerDataSet other = new misaRex.PlayerDataSet();
			other.m_characterId = 2002;
			other.m_sex = 1;
			window.setViewModel(other);
			CharaViewRender render = go.GetComponentInChildren<CharaViewRender>(true);
			EKOPlayerCharacter model = render.getViewModel();
			Assert.True(model.isModelCreated());
			Assert.Equal("CItemSimpleWindow", model.findLinkModel().gameObject.name);

			GameObject view = EngineScene.Open("prefabs/ekoNGUI/PlayerStatus/CharaView");
			view.GetComponent<CharaViewControl>().SetCharaViewRender(render);
			// The window is marked shown before the slide; -30 scaled units give -30 degrees, the
			// same scale as the first test in the other direction.
			window.dispEnable = true;
			view.SendMessage("OnSlide", new Vector2(-30f * miveVan.LayoutObject.ScreenDpiRate, 0f));
			EngineScene.Frames(1);
			Assert.Equal(-30f, render.m_rotModel.y, 3);
			Object.Destroy(go.transform.parent.gameObject);
			Object.Destroy(view.transform.parent.gameObject);
		}
	}
}

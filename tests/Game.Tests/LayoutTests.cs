/*
 * Checks that a size change made by the player flips WLResolutionSettings between landscape and
 * portrait and fires its orientation event once per flip. It also checks that the change switches
 * the RotateWindow prefab's two panels and rescales a WLUISetScale window. Each test restores
 * 1280x720 in finally, so tests sharing the engine collection start in landscape.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The layout helpers follow a size change made by the player.</summary>
	[Collection("engine")]
	public class LayoutTests
	{
		/// <summary>The player's `size W H`, then two frames.</summary>
		static void Size(int w, int h)
		{
			// The session's output is discarded, and the two frames give the layout components
			// time to react.
			new Player.Session(System.IO.TextWriter.Null).Run("size " + w + " " + h);
			EngineScene.Frames(2);
		}

		[Fact]
		public void TurningTheScreenSwitchesTheLayoutAndItsPanels()
		{
			EngineScene.UiRoot();
			WLResolutionSettings reso = WLUITools.FindResolutionSettings();
			GameObject go = EngineScene.Open("prefabs/ekoNGUI/RotateWindow");
			go.GetComponent<WLUISwitchRotate>();
			GameObject landscape = go.transform.Find("m_showLandscape").gameObject, portrait = go.transform.Find("m_showPortrait").gameObject;
			int changes = 0;
			WLResolutionSettings.ChangedScreenOrientation count = () => changes++;
			WLResolutionSettings.m_changedScreenOrientation += count;
			try
			{
				EngineScene.Frames(2);
				Assert.True(landscape.activeSelf && !portrait.activeSelf);
				Size(720, 1280);
				Assert.True(reso.IsPortrait);
				Assert.Equal(1, changes);
				// Portrait 720x1280 gives a 480-wide virtual screen at ResoScale 1.5 (720 / 480).
				// Landscape later returns to 800 wide with MainScale 0.85.
				Assert.Equal(480, reso.NowVirtualScreenWidth);
				Assert.Equal(1.5f, reso.ResoScale);
				Assert.Equal(1f, reso.MainScale);
				Assert.True(portrait.activeSelf && !landscape.activeSelf);
			}
			finally
			{
				// The size is restored before unsubscribing, so the flip back is counted too,
				// which is why changes reaches 2.
				Size(1280, 720);
				WLResolutionSettings.m_changedScreenOrientation -= count;
			}
			Assert.False(reso.IsPortrait);
			Assert.Equal(2, changes);
			Assert.Equal(800, reso.NowVirtualScreenWidth);
			Assert.Equal(0.85f, reso.MainScale);
			Assert.True(landscape.activeSelf && !portrait.activeSelf);
		}

		[Fact]
		public void SetScaleFollowsTheTurnedScreen()
		{
			GameObject scaled = EngineScene.Open("prefabs/ekoNGUI/ScaledWindow");
			scaled.GetComponent<WLUISetScale>();
			EngineScene.Frames(2);
			Assert.Equal(0.85f, scaled.transform.localScale.x);
			try
			{
				Size(720, 1280);
				Assert.Equal(1f, scaled.transform.localScale.x);
			}
			finally { Size(1280, 720); }
			Assert.Equal(0.85f, scaled.transform.localScale.x);
		}
	}
}

/*
 * Exercises two option windows. OptionTests drives OptionWindow2 through player scripts, from
 * character select and in game, then runs again from character select to see that the changes were
 * kept. It uses Radio to build tap paths into the window's wrapped item list.
 * OlderOptionWindowTests builds the older OptionWindowControl by hand from GameObjects, wires a
 * radio and a gauge to it, and checks that taps and value changes reach a recording listener in
 * order.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The option window from character select and in game, saved for the next start; the older option window.</summary>
	public class OptionTests
	{
		const string Window = "UI Root/OptionWindow2(Clone)";
		const string Items = Window + "/m_vrWrapContent/WLUIVrWrapContent/";

		// The option's radio button at index (the prefab wires each button to its radio's OnClick).
		static string Radio(int item, string radio, int index)
		{
			// For example, Radio(0, "m_radio2", 0) taps item
			// 0/m_radio2/OptionRadioType/m_buttonList/m_buttonList0/m_button/OnClick under the
			// wrap content.
			return "tap " + Items + "item " + item + "/" + radio + "/OptionRadioType/m_buttonList/m_buttonList" + index + "/m_button/OnClick\n";
		}

		[Fact]
		public void ChangedOptionsReachTheirPartsAndSurviveARestart()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				StringWriter serverLog = new StringWriter();
				run.Server.Log = TextWriter.Synchronized(serverLog);
				// player names off (display), BGM volume one step up (its slider tells its gauge), screen portrait
				run.Run("frames 60\ntap UI Root/CharaSelect(Clone)/TapOption\nframes 10\n"
					+ Radio(0, "m_radio2", 0)
					+ "tap " + Window + "/OnClickCategorySound\nframes 3\n"
					+ "tap " + Items + "item 1/m_gauge/OptionGaugeType/OnArrowRight\n"
					+ "tap " + Items + "item 1/m_gauge/OptionGaugeType/OnChangeValue\n"
					+ "tap " + Window + "/OnClickCategoryGraphics\nframes 3\n"
					+ Radio(2, "m_radio3", 2)
					+ "frames 2\nkey Escape\nframes 5");
				// The server log must show account action 3, and the client log must show the
				// portrait setting and the move from OPTION back to SELECT.
				Assert.Contains("account action 3", serverLog.ToString());
				Assert.Contains("rotateOption=Portrait", run.Log);
				Assert.Contains("OPTION -> SELECT", run.Log);

				// The second run opens the window again from character select. Its log must start
				// with the option data set carrying the portrait setting, and its dumps must show
				// the radio still on the changed choice and the volume at 85.
				string screen = run.Run("frames 60\ntap UI Root/CharaSelect(Clone)/TapOption\nframes 10\nscreen\n"
					+ "tap " + Window + "/OnClickCategorySound\nframes 3\nscreen");
				Assert.StartsWith("[2] GameOptionDataSet: screenSetting=2 rotateOption=Portrait", run.Log);
				Assert.Matches("m_checked\n( +(mAtlas|UIAtlas)\n)* +m_label \"表示しない\"", screen);
				Assert.Contains("UILabel \"音量 85\"", screen);
			}
		}

		[Fact]
		public void TheInGameOptionsCloseByTheirReturnButtonAndKeepAChange()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				// player names off in game, then the window's return button (WLSimpleDestroy, wired to the window as its prefab does)
				run.Run(InGame.Start + InGame.Menu(16) + "frames 5\n" + Radio(0, "m_radio2", 0)
					+ "tap " + Window + "/WLSimpleDestroy/OnSimpleDestroyReturn\nframes 10\nscreen");
				Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(run.Log, "GameMenu: menu 16/[0-9]+ ").Count);
				// Reopening the window from character select shows that the change made in game
				// was kept.
				string screen = run.Run("frames 60\ntap UI Root/CharaSelect(Clone)/TapOption\nframes 10\nscreen");
				Assert.Matches("m_checked\n( +(mAtlas|UIAtlas)\n)* +m_label \"表示しない\"", screen);
			}
		}
	}

	/// <summary>The older option window hands its items' changes and buttons to its listener.</summary>
	[Collection("engine")]
	public class OlderOptionWindowTests
	{
		/// <summary>
		/// Records each callback's name so the test can compare the exact order in which calls
		/// arrive.
		/// </summary>
		class Listener : OptionWindowListener
		{
			public List<string> Calls = new List<string>();
			public void OnClickArrowLeft() { Calls.Add("left"); }
			public void OnClickArrowRight() { Calls.Add("right"); }
			public void OnClickBack() { Calls.Add("back"); }
			public void OnClickClose() { Calls.Add("close"); }
			public void OnClickItem0() { Calls.Add("item0"); }
			public void OnClickItem1() { Calls.Add("item1"); }
			public void OnClickItem2() { Calls.Add("item2"); }
			public void OnClickItem3() { Calls.Add("item3"); }
			public void OnChangeItem0() { Calls.Add("change0"); }
			public void OnChangeItem1() { Calls.Add("change1"); }
			public void OnChangeItem2() { Calls.Add("change2"); }
			public void OnChangeItem3() { Calls.Add("change3"); }
			public void OnFlick(GameObject objFrom, int direction) { Calls.Add("flick" + direction); }
		}

		/// <summary>
		/// Walks a slash-separated path under parent, creating each missing child with its local
		/// placement kept, and returns the last one. Existing children are reused, so several calls
		/// can share a prefix.
		/// </summary>
		static GameObject Child(GameObject parent, string path)
		{
			GameObject go = parent;
			foreach (string name in path.Split('/'))
			{
				Transform t = go.transform.Find(name);
				if (t == null)
				{
					t = new GameObject(name).transform;
					t.SetParent(go.transform, false);
				}
				go = t.gameObject;
			}
			return go;
		}

		[Fact]
		public void TheOlderWindowHandsItsItemsChangesToItsListener()
		{
			// The root stays inactive while its children and components are added, so their Awake
			// runs on activation with the whole hierarchy in place.
			GameObject root = new GameObject("OptionWindow");
			root.SetActive(false);
			root.transform.SetParent(EngineScene.UiRoot().transform, false);
			Child(root, "Frame/ItemGroup/Item0/Label").AddComponent<UILabel>();
			Child(root, "Frame/ItemGroup/Item0/Attach");
			// item 0: a radio of two buttons; item 1: a gauge whose slider the prefab wires to it
			GameObject radioObj = new GameObject("Radio");
			UIButton[] buttons = new UIButton[2];
			for (int i = 0; i < 2; i++)
			{
				// Each button sits at ButtonN/ButtonN, beside a ButtonN/Checked marker that the
				// asserts expect active only for the checked button.
				buttons[i] = Child(radioObj, "Button" + i + "/Button" + i).AddComponent<UIButton>();
				Child(radioObj, "Button" + i + "/Checked");
			}
			GameObject gaugeObj = Child(root, "Frame/ItemGroup/Item1/Attach/Gauge");
			UISlider slider = Child(gaugeObj, "Guage").AddComponent<UISlider>();
			Child(gaugeObj, "LabelCenter").AddComponent<UILabel>();
			OptionWindowControl window = root.AddComponent<OptionWindowControl>();
			OptionRadioButtonControl radio = radioObj.AddComponent<OptionRadioButtonControl>();
			OptionGuageControl gauge = gaugeObj.AddComponent<OptionGuageControl>();
			// Clicks reach the radio, and slider changes reach the gauge, only through these
			// delegates.
			foreach (UIButton b in buttons) b.onClick.Add(new EventDelegate(radio.OnClick));
			slider.onChange.Add(new EventDelegate(gauge.OnValueChange));
			root.SetActive(true);
			EngineScene.Frames(2);

			Listener listener = new Listener();
			window.SetListener(listener);
			// SetItem labels item 0 and moves radioObj under its Attach, as the asserts below
			// check. The two SetOnChangeCallback calls then make the radio and the gauge report to
			// the window as items 0 and 1.
			window.SetItem(0, "BGM", radioObj);
			radio.SetOnChangeCallback(0, window);
			gauge.SetMinMax(0, 100, 10);
			gauge.SetOnChangeCallback(1, window);
			// The expected order is: the tap checks button 1 (change0), SetValue(40) changes the
			// gauge (change1), its right arrow steps 40 + 10 = 50 within 0 to 100 (change1), and
			// the window's own arrow reports right.
			UICamera.Tap(buttons[1].gameObject, Vector2.zero);
			gauge.SetValue(40);
			gauge.OnClickArrowRight();
			window.OnClickArrowRight();

			Assert.Equal(new[] { "change0", "change1", "change1", "right" }, listener.Calls);
			Assert.Equal(1, radio.GetCheck());
			Assert.True(radioObj.transform.Find("Button1/Checked").gameObject.activeSelf);
			Assert.False(radioObj.transform.Find("Button0/Checked").gameObject.activeSelf);
			Assert.Equal(50, gauge.GetValue());
			Assert.Same(root.transform.Find("Frame/ItemGroup/Item0/Attach"), radioObj.transform.parent);
			Assert.Equal("BGM", root.transform.Find("Frame/ItemGroup/Item0/Label").GetComponent<UILabel>().text);
			// The count is 1 even though the gauge also reports as item 1, because only item 0 was
			// set with SetItem.
			Assert.Equal(1, window.GetItemCount());
			// Destroying the root, which now also holds radioObj, and running a frame removes the
			// built window before later tests in the engine collection.
			Object.Destroy(root);
			EngineScene.Frames(1);
		}
	}
}

/*
 * Opens the game's dialog prefabs under the UI Root and drives them through taps, button handlers,
 * held presses, typed text and elapsed frames. What each dialog reports to its caller is recorded
 * in a list or a field. Most callbacks are plain delegates that append to a list, so the order and
 * count of answers are compared in one assertion. The OpenDialog test instead uses a component
 * whose handler is named as a string. Each dialog's hiding or destruction is checked after the
 * answer, and destruction only a frame later.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The dialogs answer their caller.</summary>
	[Collection("engine")]
	public class DialogTests
	{

		/// <summary>
		/// Finds the child by path and takes the first label beneath it, so a path can stop at a
		/// button or container rather than at the label itself.
		/// </summary>
		static UILabel Label(GameObject go, string path) { return go.transform.Find(path).GetComponentInChildren<UILabel>(); }

		/// <summary>The newest object of that name under UI Root (the game may have its own).</summary>
		static GameObject Last(string name)
		{
			Transform root = EngineScene.UiRoot().transform;
			// Walks the children from last to first so the newest sibling of that name wins; the
			// result is null when none matches.
			for (int i = root.childCount - 1; i >= 0; i--)
				if (root.GetChild(i).name == name) return root.GetChild(i).gameObject;
			return null;
		}

		[Fact]
		public void DialogWindowShowsItsButtonsAndAnswersTheOneTapped()
		{
			GameObject go = EngineScene.Open("prefabs/ekoNGUI/DialogWindow");
			DialogWindow dlg = go.GetComponent<DialogWindow>();
			Assert.False(go.activeSelf);
			List<DialogWindow.Status> got = new List<DialogWindow.Status>();
			// With both side labels given, slots 0 and 2 show while the center slot 1 stays
			// hidden, and "Yes" ends up in slot 2.
			dlg.open(got.Add, "Sell it?", "No", "Yes", false);
			Assert.True(go.activeSelf);
			Assert.Equal("Sell it?", Label(go, "m_messageLabel").text);
			Assert.True(go.transform.Find("m_buttonLabel/m_buttonLabel0").gameObject.activeSelf);
			Assert.False(go.transform.Find("m_buttonLabel/m_buttonLabel1").gameObject.activeSelf);
			Assert.Equal("Yes", Label(go, "m_buttonLabel/m_buttonLabel2/UILabel").text);
			// While buttons show, a tap on the dialog body gives no answer; only the button
			// handler does.
			UICamera.Tap(go, Vector2.zero);
			Assert.Empty(got);
			dlg.OnClickRight();
			Assert.Equal(new[] { DialogWindow.Status.ClickButtonRight }, got);
			Assert.False(go.activeSelf);
		}

		[Fact]
		public void DialogWindowSpinnerIgnoresTapsAndTimesOutAfter30Seconds()
		{
			GameObject go = EngineScene.Open("prefabs/ekoNGUI/DialogWindow");
			DialogWindow dlg = go.GetComponent<DialogWindow>();
			List<DialogWindow.Status> got = new List<DialogWindow.Status>();
			dlg.open(got.Add, "Connecting", true);
			Assert.True(go.transform.Find("m_loadingObj").gameObject.activeSelf);
			UICamera.Tap(go, Vector2.zero);
			// At 30 frames per second the 30 s timeout is 900 frames. Nothing has arrived after
			// 880 frames, and by 910 exactly one Timeout has arrived and the window is hidden. The
			// tap before it is ignored while the spinner shows.
			EngineScene.Frames(880);
			Assert.Empty(got);
			EngineScene.Frames(30);
			Assert.Equal(new[] { DialogWindow.Status.Timeout }, got);
			Assert.False(go.activeSelf);
			// without buttons or spinner, a tap on the dialog closes it
			dlg.open(got.Add, "Done", false);
			UICamera.Tap(go, Vector2.zero);
			// The Close answer lands at index 1, behind the earlier Timeout, because the same list
			// is reused.
			Assert.Equal(DialogWindow.Status.Close, got[1]);
		}

		[Fact]
		public void DialogScrollWindowShowsItsTextAndAnswersItsButton()
		{
			GameObject go = EngineScene.Open("prefabs/ekoNGUI/DialogScrollWindow");
			DialogScrollWindow dlg = go.GetComponent<DialogScrollWindow>();
			List<DialogScrollWindow.Status> got = new List<DialogScrollWindow.Status>();
			dlg.open(got.Add, "Terms", "1. Be nice.", "Agree");
			Assert.True(go.activeSelf);
			Assert.Equal("1. Be nice.", Label(go, "m_scrollTextLabel").text);
			// With a single button label only the center slot shows, and its handler answers
			// ClickButtonCenter.
			Assert.True(go.transform.Find("m_buttonLabel/m_buttonLabel1").gameObject.activeSelf);
			dlg.OnClickCenter();
			Assert.Equal(new[] { DialogScrollWindow.Status.ClickButtonCenter }, got);
			Assert.False(go.activeSelf);
		}

		/// <summary>A caller as the game's windows are: OpenDialog binds the dialog to its handler's argument.</summary>
		public class DialogCaller : MonoBehaviour
		{
			public GameObject dialog;
			public WLDialogResult.ResultCode result;
			public int index;
			/// <summary>
			/// Reads the code and the pressed button's index from the dialog passed in; the dialog
			/// object itself is kept for the identity check.
			/// </summary>
			public void OnResult(GameObject dlg)
			{
				dialog = dlg;
				result = dlg.GetComponent<WLDialogResult>().Result;
				index = dlg.GetComponent<WLDialogResult>().SelectedIndex;
			}
		}

		[Fact]
		public void OpenDialogStacksTheDialogAndReturnsItsResultToTheCaller()
		{
			GameObject owner = new GameObject("caller");
			owner.transform.SetParent(EngineScene.UiRoot().transform, false);
			// The owner panel's depth of 10 is the base the dialog's depth is added to: 10 + 100
			// gives the 110 checked below.
			owner.AddComponent<UIPanel>().depth = 10;
			DialogCaller caller = owner.AddComponent<DialogCaller>();
			GameObject prefab = (GameObject)Resources.Load("prefabs/ekoNGUI/MsgBoxTwo");
			GameObject dlg = WLUITools.OpenDialog(owner, prefab, 100, caller, "OnResult");
			Assert.Same(owner.transform, dlg.transform.parent);
			Assert.Equal(110, WLUITools.GetDepth(dlg));
			// Opening the same prefab again on the same owner returns the existing dialog rather
			// than a second one, even with no handler.
			Assert.Same(dlg, WLUITools.OpenDialog(owner, prefab, 100, null, null));
			WLDialogResult result = dlg.GetComponent<WLDialogResult>();
			result.SetMessage("Leave the party?");
			result.SetButtonLabel(1, "No");
			Assert.Equal("Leave the party?", Label(dlg, "m_messageLabel").text);
			GameObject no = dlg.transform.Find("m_buttons/m_buttons1").gameObject;
			// Clicking No through the button object m_buttons1 calls the caller's OnResult at once
			// with code No and index 1. The dialog is destroyed afterwards and compares equal to
			// null only after a frame.
			result.OnClickNo(no);
			Assert.Same(dlg, caller.dialog);
			Assert.Equal(WLDialogResult.ResultCode.No, caller.result);
			Assert.Equal(1, caller.index);
			EngineScene.Frames(1);
			Assert.True(dlg == null);
		}

		[Fact]
		public void MessageBoxesAnswerTheirTappedButtons()
		{
			EngineScene.UiRoot();
			List<string> got = new List<string>();
			// Each box's callback tags its answer with the box's number, so the order of the four
			// taps is checked in one list.
			MessageBox mb = new MessageBox { callback = r => got.Add("1:" + r) };
			mb.Show("Yes", "No", "Sure?");
			MessageBox2 mb2 = new MessageBox2 { callback = r => got.Add("2:" + r) };
			mb2.Show("OK", "Cancel", "Delete?");
			MessageBox4 mb4 = new MessageBox4 { callback = () => got.Add("4") };
			mb4.Show("Close", "Searching");
			// MessageBox3 comes with its prefab rather than being made with new, so it is opened
			// under its own parent and is not released below.
			GameObject box3 = EngineScene.Open("prefabs/ekoNGUI/FinderMessageBox");
			MessageBox3 mb3 = box3.GetComponent<MessageBox3>();
			mb3.callback = () => got.Add("3");
			mb3.Show("Not found");
			// The first box is found by name. The other two use Last because the game may already
			// hold objects of those names.
			GameObject[] boxes = { GameObject.Find("MessageBox(Clone)"), Last("MessageBox2(Clone)"), Last("MessageBox4(Clone)") };
			Assert.Equal("Delete?", Label(boxes[1], "Message").text);
			Assert.Equal("Cancel", Label(boxes[1], "Button1/Label").text);
			UICamera.Tap(boxes[0].transform.Find("Button0").gameObject, Vector2.zero);
			UICamera.Tap(boxes[1].transform.Find("Button1").gameObject, Vector2.zero);
			UICamera.Tap(boxes[2].transform.Find("Button0").gameObject, Vector2.zero);
			UICamera.Tap(box3.transform.Find("Button0").gameObject, Vector2.zero);
			// The first two boxes pass the tapped button to their callbacks as "YES" or "NO"
			// (Button0 and Button1 here); the other two call theirs with no argument.
			Assert.Equal(new[] { "1:YES", "2:NO", "4", "3" }, got);
			Assert.True(mb.isDone() && mb2.isDone() && mb3.isDone() && mb4.isDone());
			// Release destroys the boxes made with new, and they compare equal to null a frame
			// later.
			mb.Release(); mb2.Release(); mb4.Release();
			EngineScene.Frames(1);
			Assert.True(boxes[0] == null && boxes[1] == null && boxes[2] == null);
		}

		[Fact]
		public void SimpleModalDialogOpensWithItsTweenAndCloses()
		{
			GameObject go = NGUITools.AddChild(EngineScene.UiRoot(), (GameObject)Resources.Load("prefabs/ekoNGUI/SimpleModalDialog"));
			SimpleModalDialog dlg = go.GetComponent<SimpleModalDialog>();
			dlg.OpenDialog("Skills of the classic style", true);
			Transform window = go.transform.Find("m_window");
			// The window opens from a tenth of its size and reaches full size within 10 frames.
			Assert.Equal(Vector3.one * 0.1f, window.localScale);
			EngineScene.Frames(10);
			Assert.Equal(Vector3.one, window.localScale);
			Assert.Equal("Skills of the classic style", Label(go, "m_message").text);
			dlg.TapButton();
			Assert.True(dlg.IsClose);
			Assert.False(go.transform.Find("m_mask").gameObject.activeSelf);
			EngineScene.Frames(10);
			Assert.Equal(Vector3.zero, window.localScale);
			// With false as the second argument, the tap hides the whole object instead of
			// tweening the window down to zero.
			dlg.OpenDialog("again", false);
			Assert.False(dlg.IsClose);
			dlg.TapButton();
			Assert.False(go.activeSelf);
		}

		[Fact]
		public void NumSelectWindowStepsWhileHeldUpToTheMaxAndAnswersTheCount()
		{
			GameObject go = EngineScene.Open("prefabs/ekoNGUI/NumSelectWindow");
			NumSelectWindow win = go.GetComponent<NumSelectWindow>();
			int answer = 0;
			// The window gets a max of 5 and a value of 1, and it passes the final count to the
			// delegate.
			win.init(5, 1, n => answer = n);
			Assert.True(go.activeSelf);
			// One frame lets the window finish its own setup before the press.
			EngineScene.Frames(1);
			GameObject plus = go.transform.Find("m_pressButton/m_pressButton0/PressButton").gameObject;
			// Holding plus for 60 frames (2 s) steps the count on its own and stops at the max of
			// 5.
			UICamera.Notify(plus, "OnPress", true);
			EngineScene.Frames(60);
			UICamera.Notify(plus, "OnPress", false);
			EngineScene.Frames(2);
			Assert.Equal("5", Label(go, "m_viewLabel").text);
			// One step down gives 4. Button 1 answers that count and hides the window.
			win.OnClickMinus();
			win.OnClickButton1();
			Assert.Equal(4, answer);
			Assert.False(go.activeSelf);
		}

		[Fact]
		public void NumSelectWindowTakesATypedCountWithinOneAndTheMax()
		{
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			// The typed-text checks need an InputTextManager; one is registered only if no earlier
			// test has registered one.
			if (im.getInstance(misaRex.INSTANCEID.INPUT_TEXT_MANAGER) == null)
				im.setInstance(misaRex.INSTANCEID.INPUT_TEXT_MANAGER, new util.InputTextManager());
			GameObject go = EngineScene.Open("prefabs/ekoNGUI/NumSelectWindow");
			NumSelectWindow win = go.GetComponent<NumSelectWindow>();
			int answer = 0;
			win.init(20, 1, n => answer = n);
			win.OnClickInputName();
			Assert.True(win.checkInputText(new util.ImeParam()));
			// Typed text is taken only with 8193 as the second argument. "99" is clamped to the
			// max of 20, while "abc" and the call with 1 leave 20 showing.
			win.resultInputText(true, 8193, 0, new wrap.String("99"));
			Assert.Equal("20", Label(go, "m_viewLabel").text);
			win.resultInputText(true, 8193, 0, new wrap.String("abc"));
			win.resultInputText(true, 1, 0, new wrap.String("3"));
			Assert.Equal("20", Label(go, "m_viewLabel").text);
			win.resultInputText(true, 8193, 0, new wrap.String("7"));
			EngineScene.Frames(2);
			win.OnClickButton1();
			Assert.Equal(7, answer);
			win.init(20, 1, n => answer = n);
			// Button 2 answers -1 rather than a count.
			win.OnClickButton2();
			Assert.Equal(-1, answer);
		}
	}
}

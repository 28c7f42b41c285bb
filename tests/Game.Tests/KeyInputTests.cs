/*
 * Drives MultiKeyInput the way a game loop would: each test clears it with cleanup, feeds press
 * (0) and release (1) events stamped with the engine clock, and then advances it with Frames.
 * Frames steps the engine before each proceed, so time-based checks see each new frame. Together
 * the tests pin down held keys, once-only edges, long presses, repeats and double clicks.
 */
using Xunit;
using util;

namespace Game.Tests
{
	/// <summary>util.MultiKeyInput over KeyMapper, fed and driven once a frame as GameMain does.</summary>
	[Collection("engine")]
	public class KeyInputTests
	{
		const int KEY_SELECT = 20, KEY_DOWN = 0;
		static long Now { get { return wrap.JavaSystem.currentTimeMillisStatic(); } }

		/// <summary>
		/// The engine frame runs first, so the clock read by Now moves before proceed ages the key
		/// state.
		/// </summary>
		static void Frames(MultiKeyInput keys, int n)
		{
			for (int i = 0; i < n; i++) { UnityEngine.Engine.RunFrame(); keys.proceed(); }
		}

		[Fact]
		public void APressIsHeldSeenOnceAtItsEdgeAndLongAfterHalfASecond()
		{
			MultiKeyInput keys = new MultiKeyInput();
			keys.cleanup();
			keys.keyEvent(0, KEY_SELECT, Now);
			Assert.True(keys.checkKey(KEY_SELECT));
			Assert.True(keys.oneCheckKey(KEY_SELECT));
			Assert.False(keys.oneCheckKey(KEY_SELECT));
			Assert.False(keys.checkKey(KEY_DOWN));
			// Thirteen frames fall short of the half second and sixteen pass it, so the long press
			// appears only after the second batch, and oneCheckLongPressKey then reports it once.
			Frames(keys, 13);
			Assert.False(keys.checkLongPressKey(KEY_SELECT));
			Assert.False(keys.oneCheckLongPressKey(KEY_SELECT));
			Frames(keys, 3);
			Assert.True(keys.checkLongPressKey(KEY_SELECT));
			Assert.True(keys.oneCheckLongPressKey(KEY_SELECT));
			Assert.False(keys.oneCheckLongPressKey(KEY_SELECT));
			keys.keyEvent(1, KEY_SELECT, Now);
			Assert.False(keys.checkKey(KEY_SELECT));
			Assert.False(keys.checkLongPressKey(KEY_SELECT));
		}

		[Fact]
		public void AHeldKeyRepeatsAfterHalfASecondThenEveryEighthOfASecond()
		{
			MultiKeyInput keys = new MultiKeyInput();
			keys.cleanup();
			keys.keyEvent(0, KEY_DOWN, Now);
			int repeats = 0;
			// Thirty single-frame steps span about a second. The range allows 5 or 6 because the
			// tick at 1 s may land just inside or just outside the loop.
			for (int i = 0; i < 30; i++)
			{
				if (keys.repeatCheckKey(KEY_DOWN)) repeats++;
				Frames(keys, 1);
			}
			// at 0 s, 0.5 s, then every 0.125 s up to 1 s
			Assert.InRange(repeats, 5, 6);
			keys.keyEvent(1, KEY_DOWN, Now);
			Frames(keys, 30);
			Assert.False(keys.repeatCheckKey(KEY_DOWN));
		}

		/// <summary>
		/// With 10 frames, the second press comes 10 frames after the first (2 before the release,
		/// 8 after it) and counts. At 20 frames it comes too late, and a different key never
		/// counts.
		/// </summary>
		[Theory]
		[InlineData(KEY_SELECT, 10, true)]
		[InlineData(KEY_SELECT, 20, false)]
		[InlineData(KEY_DOWN, 10, false)]
		public void ASecondPressOfTheSameKeyWithinHalfASecondIsADoubleClick(int secondKey, int frames, bool doubled)
		{
			MultiKeyInput keys = new MultiKeyInput();
			keys.cleanup();
			keys.keyEvent(0, KEY_SELECT, Now);
			Frames(keys, 2);
			keys.keyEvent(1, KEY_SELECT, Now);
			Assert.False(keys.checkDubbleClick(KEY_SELECT));
			Frames(keys, frames - 2);
			keys.keyEvent(0, secondKey, Now);
			Assert.Equal(doubled, keys.checkDubbleClick(secondKey));
			// A double click is reported once, and asking again returns false.
			Assert.False(keys.checkDubbleClick(secondKey));
		}
	}
}

using UnityEngine;

/// <summary>
/// Calls OnRepeatCallback once on press and then repeatedly while held, timed in real time so game
/// time scale has no effect. With delay 0.8 and interval 0.1, a press at 0 s fires at 0, 0.8, 0.9,
/// 1.0 s and so on until release.
/// </summary>
public class RepeatButton : MonoBehaviour
{
	public delegate void OnRepeatDelegate(int buttonid);

	public int buttonid;
	private bool mIsPressed;
	private float mNextClick;
	public OnRepeatDelegate OnRepeatCallback;
	public float delay = 0.8f;
	public float interval = 0.1f;

	public void OnPress(bool pressed)
	{
		mIsPressed = pressed;
		if (mIsPressed)
		{
			mNextClick = Time.realtimeSinceStartup + delay;
			if (OnRepeatCallback != null)
			{
				OnRepeatCallback(buttonid);
			}
		}
	}

	private void Update()
	{
		if (mIsPressed && Time.realtimeSinceStartup >= mNextClick)
		{
			mNextClick = Time.realtimeSinceStartup + interval;
			if (OnRepeatCallback != null)
			{
				OnRepeatCallback(buttonid);
			}
		}
	}
}

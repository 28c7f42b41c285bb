/*
 * Detects a quick horizontal flick on this object and reports its direction to onFlick. OnPress
 * records where and when the touch starts, and Update polls the latest pointer position each frame
 * while the press lasts. Release runs the same check once more. When the movement is long and fast
 * enough, Update calls onFlick on the following frame, with +1 for rightward and −1 for leftward
 * movement.
 */
using UnityEngine;
using wrap;

public class OptionHorizontalFlick : MonoBehaviour
{
	public delegate void OnFlickDelegate(GameObject objFrom, int direction);

	private Vector2 startPosition = default(Vector2);

	private Vector2 updatePosition = default(Vector2);

	private Vector2 endPosition = default(Vector2);

	private const float thresholdDegree = 0.6981317f;

	private const float thresholdSpeed = 3f;

	private const float thresholdDistance = 60f;

	private const float thresholdSwipeSec = 0.3f;

	private bool moving;

	private int count;

	private bool resultFlick;

	private int directionFlick;

	private long startTime;

	public OnFlickDelegate onFlick;

	private void Start()
	{
		moving = false;
	}

	private void Update()
	{
		updatePosition = UICamera.lastEventPosition;
		// The check stops once a flick is found, so a press reports at most one flick.
		if (moving && CheckFlickOrSwipe(false))
		{
			moving = false;
		}

		if (onFlick != null && resultFlick)
		{
			onFlick(base.gameObject, directionFlick);
		}

		// Cleared every frame so that a flick is delivered only once.
		resultFlick = false;
		count++;
	}

	private bool CheckFlickOrSwipe(bool onRelease)
	{
		float num = 1f;
		num = UIRoot.GetPixelSizeAdjustment(base.gameObject);
		Vector2 vector = (endPosition - updatePosition) * num;
		// Horizontal travel since the press is scaled by UIRoot's pixel adjustment so the 60
		// threshold stays consistent across screen resolutions.
		Vector2 vector2 = (updatePosition - startPosition) * num;
		float value = Mathf.Abs(vector.x);
		float value2 = Mathf.Abs(vector.y);
		float value3 = Mathf.Abs(vector2.x);
		if (value3 <= thresholdDistance)
		{
			return false;
		}

		long num2 = JavaSystem.currentTimeMillisStatic();
		// Movement more than 300 clock units after the press is not a flick. For example, a press
		// at x=100 that reaches x=170 within 200 units passes both tests, with direction +1.
		if ((double)(num2 - startTime) > 300.0)
		{
			return false;
		}

		resultFlick = true;
		directionFlick = ((vector2.x >= 0f) ? 1 : (-1));
		return true;
	}

	private void OnPress(bool pressed)
	{
		// Presses are ignored until a handler is assigned.
		if (onFlick != null)
		{
			if (pressed)
			{
				moving = true;
				startPosition = UICamera.lastEventPosition;
				updatePosition = startPosition;
				startTime = JavaSystem.currentTimeMillisStatic();
			}
			else
			{
				endPosition = UICamera.lastEventPosition;
				if (moving)
				{
					CheckFlickOrSwipe(true);
				}

				moving = false;
			}
		}
	}

	private void OnClick()
	{
		if (moving)
		{
			moving = false;
		}

		// A click discards any flick that has not yet been delivered.
		resultFlick = false;
	}

	/// <summary>
	/// Assigns one handler to every OptionHorizontalFlick under top, including those on inactive
	/// objects.
	/// </summary>
	public static void SetOnFlickInChildren(GameObject top, OnFlickDelegate _onFlick)
	{
		OptionHorizontalFlick[] componentsInChildren = top.GetComponentsInChildren<OptionHorizontalFlick>(true);
		if (componentsInChildren != null)
		{
			OptionHorizontalFlick[] array = componentsInChildren;
			foreach (OptionHorizontalFlick obj in array)
			{
				obj.onFlick = _onFlick;
			}
		}
	}
}

/*
 * Slides NGUI letterbox bars in from the right and out to the left, each slide taking 0.7 seconds
 * of RealTime. Awake parents the object under UIRoot, anchors AnchorScreen and hides it. Open
 * shows it and starts the slide-in, Close starts the slide-out, and Reset hides it. Update lays
 * the bars out again when the screen size or resolution scale changes, then moves them according
 * to m_mode.
 */
using cutscene;
using UnityEngine;

public class CutsceneLetterBoxControl : UnityEngine.MonoBehaviour
{
	public const string preafab = "prefabs/ekoNGUI/Cutscene/LetterBox";

	public GameObject Top;

	public GameObject Bottom;

	public GameObject AnchorCenter;

	public GameObject AnchorScreen;

	private float m_duration = 0.7f;

	/// <summary>
	/// 0 is idle, 1 slides out, 2 and 4 are pauses, and 3 slides in. Leaving 1 or 3 happens only
	/// when m_debugloop is set; otherwise the mode stays put with progress held at 1.
	/// </summary>
	private int m_mode;

	private float m_runningtime;

	private float m_width;

	private float m_height;

	private float m_drawscale = 1f;

	private bool m_debugloop;

	private UIWidget m_screen;

	private WLResolutionSettings m_rs;

	private void Awake()
	{
		this.m_rs = WLUITools.FindResolutionSettings();
		UIRoot uIRoot = UnityEngine.Object.FindObjectOfType(typeof(UIRoot)) as UIRoot;
		this.gameObject.transform.parent = uIRoot.transform;
		this.gameObject.transform.localPosition = UnityEngine.Vector3.zero;
		this.gameObject.transform.localRotation = UnityEngine.Quaternion.identity;
		this.gameObject.transform.localScale = UnityEngine.Vector3.one;
		this.m_screen = this.AnchorScreen.gameObject.GetComponent<UIWidget>();
		if (this.m_screen != null)
		{
			// Anchoring all four sides to the root makes the widget's size follow the screen,
			// which Update watches.
			this.m_screen.topAnchor.target = uIRoot.transform;
			this.m_screen.bottomAnchor.target = uIRoot.transform;
			this.m_screen.leftAnchor.target = uIRoot.transform;
			this.m_screen.rightAnchor.target = uIRoot.transform;
			this.m_screen.ResetAnchors();
		}
		this.gameObject.SetActive(false);
	}

	private void Update()
	{
		if (this.Top == null || this.Bottom == null || this.AnchorScreen == null || this.m_screen == null || this.AnchorCenter == null)
		{
			return;
		}
		if (this.m_rs == null)
		{
			return;
		}
		// m_width and m_height start at 0, so the first Update always runs LayoutUpate.
		if (this.m_drawscale != this.m_rs.ResoScale || this.m_width != this.m_screen.width || this.m_height != this.m_screen.height)
		{
			this.LayoutUpate();
			this.m_width = (float)this.m_screen.width;
			this.m_height = (float)this.m_screen.height;
			this.m_drawscale = this.m_rs.ResoScale;
		}
		float num = (float)this.m_screen.width;
		// For a width of 1000, the slide distance is 2500, enough to carry the whole bar strip on
		// or off screen.
		float num2 = num * 2.5f;
		this.m_width = num;
		switch (this.m_mode)
		{
		case 0:
			if (this.m_debugloop)
			{
				this.m_runningtime = RealTime.time;
				this.m_mode = 3;
				this.SetPositionX(num * 10f);
			}
			break;
		case 1:
		{
			// 0.35 s after Close, progress is 0.5, so for a width of 1000 the bars sit 1250 left
			// of AnchorCenter.
			float num3 = (RealTime.time - this.m_runningtime) / this.m_duration;
			if (num3 < 0f)
			{
				num3 = 0f;
			}
			if (num3 > 1f)
			{
				num3 = 1f;
				if (this.m_debugloop)
				{
					this.m_mode = 2;
					this.m_runningtime = RealTime.time;
				}
			}
			float x = Mathf.Lerp(this.AnchorCenter.transform.localPosition.x, this.AnchorCenter.transform.localPosition.x - num2, num3);
			this.SetPositionX(x);
			break;
		}
		case 2:
		{
			float num4 = (RealTime.time - this.m_runningtime) / this.m_duration;
			if (num4 < 0f)
			{
				num4 = 0f;
			}
			if (num4 > 1f)
			{
				num4 = 1f;
				this.m_mode = 3;
				this.m_runningtime = RealTime.time;
			}
			break;
		}
		case 3:
		{
			float num5 = (RealTime.time - this.m_runningtime) / this.m_duration;
			if (num5 < 0f)
			{
				num5 = 0f;
			}
			if (num5 > 1f)
			{
				num5 = 1f;
				if (this.m_debugloop)
				{
					this.m_mode = 4;
					this.m_runningtime = RealTime.time;
				}
			}
			// The slide-in starts 2.5 widths right of AnchorCenter and ends on it, so the bars
			// then stay centred while the mode remains 3.
			float x2 = Mathf.Lerp(this.AnchorCenter.transform.localPosition.x + num2, this.AnchorCenter.transform.localPosition.x, num5);
			this.SetPositionX(x2);
			break;
		}
		case 4:
		{
			float num6 = (RealTime.time - this.m_runningtime) / this.m_duration;
			if (num6 < 0f)
			{
				num6 = 0f;
			}
			if (num6 > 1f)
			{
				num6 = 1f;
				this.m_mode = 1;
				this.m_runningtime = RealTime.time;
			}
			break;
		}
		}
	}

	private void SetPositionX(float x)
	{
		Vector3 localPosition = this.Top.transform.localPosition;
		localPosition.x = x;
		this.Top.transform.localPosition = localPosition;
		localPosition = this.Bottom.transform.localPosition;
		localPosition.x = x;
		this.Bottom.transform.localPosition = localPosition;
	}

	private void LayoutUpate()
	{
		float num = (float)this.m_screen.width;
		float num2 = 1.5f * num;
		// In landscape, each bar is pinned to the top or bottom edge with a 1 or 0.5 unit overlap.
		// In portrait, the pair bounds a band half the screen high, centred 0.05 heights above the
		// middle, which spans 0.3 to 0.8 of the height like CSCameraAssistant's portrait view.
		// Example: height 1920 and bar height 200 give a top bar y of 477.
		bool flag = this.m_screen.height > this.m_screen.width;
		UISprite component = this.Top.GetComponent<UISprite>();
		component.SetDimensions((int)(num + 2f), component.height);
		Vector3 localPosition = component.transform.localPosition;
		if (flag)
		{
			localPosition.y = (float)this.m_screen.height * 0.5f * 0.5f - (float)component.height * 0.5f + 1f + (float)this.m_screen.height * 0.05f;
		}
		else
		{
			localPosition.y = (float)this.m_screen.height * 0.5f - (float)component.height * 0.5f + 1f;
		}
		component.transform.localPosition = localPosition;
		component = this.Bottom.GetComponent<UISprite>();
		component.SetDimensions((int)(num + 2f), component.height);
		localPosition = component.transform.localPosition;
		if (flag)
		{
			localPosition.y = -(float)this.m_screen.height * 0.5f * 0.5f + (float)component.height * 0.5f - 0.5f + (float)this.m_screen.height * 0.05f;
		}
		else
		{
			localPosition.y = -(float)this.m_screen.height * 0.5f + (float)component.height * 0.5f - 0.5f;
		}
		component.transform.localPosition = localPosition;
		// Needs children named TopLeft, TopRight, BottomLeft and BottomRight, or GetComponent
		// below fails. Side pieces 1.5 widths wide are centred at ±1.25 widths, so the strip spans
		// 4 widths. With a width of 1000 at slide-in start (x = center+2500), its left end sits at
		// +500, just past the screen edge.
		Transform transform = this.Top.transform.FindChild("TopLeft");
		Transform transform2 = this.Bottom.transform.FindChild("BottomLeft");
		Transform transform3 = this.Top.transform.FindChild("TopRight");
		Transform transform4 = this.Bottom.transform.FindChild("BottomRight");
		component = transform.GetComponent<UISprite>();
		component.SetDimensions((int)num2, component.height);
		component = transform2.GetComponent<UISprite>();
		component.SetDimensions((int)num2, component.height);
		component = transform3.GetComponent<UISprite>();
		component.SetDimensions((int)num2, component.height);
		component = transform4.GetComponent<UISprite>();
		component.SetDimensions((int)num2, component.height);
		localPosition = transform.localPosition;
		localPosition.x = -(0.5f * num + 0.5f * num2);
		transform.localPosition = localPosition;
		localPosition = transform2.localPosition;
		localPosition.x = -(0.5f * num + 0.5f * num2);
		transform2.localPosition = localPosition;
		localPosition = transform3.localPosition;
		localPosition.x = 0.5f * num + 0.5f * num2;
		transform3.localPosition = localPosition;
		localPosition = transform4.localPosition;
		localPosition.x = 0.5f * num + 0.5f * num2;
		transform4.localPosition = localPosition;
	}

	/// <summary>
	/// Calling Update directly places the bars off-screen right in the same frame the object
	/// becomes active.
	/// </summary>
	public void Open()
	{
		this.m_runningtime = RealTime.time;
		this.m_mode = 3;
		this.gameObject.SetActive(true);
		this.Update();
	}

	/// <summary>
	/// Does not hide the object; the bars stay parked off-screen left until Reset.
	/// </summary>
	public void Close()
	{
		this.m_runningtime = RealTime.time;
		this.m_mode = 1;
		this.Update();
	}

	public void Reset()
	{
		this.m_mode = 0;
		this.gameObject.SetActive(false);
	}
}

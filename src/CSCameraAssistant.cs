/// <summary>
/// Every frame, fits this object's camera, and a child SkyCamera if one was found, to the screen
/// shape. When the screen is taller than wide, the view is a full-width band from 0.3 to 0.8 of the
/// height. Otherwise the view uses the full height, and screens wider than 1.7791667:1 get a
/// centred narrower view. The field of view switches between fovLandscape and fovPortrait unless
/// dontOverrideFov is set.
/// </summary>
public class CSCameraAssistant : UnityEngine.MonoBehaviour
{
	public const float portraitViewY = 0.3f;

	public const float portraitViewH = 0.5f;

	public bool dontOverrideFov;

	public static System.Action<UnityEngine.GameObject> OnStartDelegate = null;

	private UnityEngine.Camera m_camera;

	private UnityEngine.Camera m_skycamera;

	private int m_currnetWidth;

	private int m_currnetHeight;

	public float fovLandscape = 60f;

	public float fovPortrait = 60f;

	private void Awake()
	{
	}

	private void Start()
	{
		if ((System.Object)CSCameraAssistant.OnStartDelegate != null)
		{
			CSCameraAssistant.OnStartDelegate(this.gameObject);
			// The sky camera is looked up only when OnStartDelegate is set, and only after that
			// delegate has run on this object; otherwise only the main camera is adjusted.
			UnityEngine.Transform val = this.transform.FindChild("SkyCamera");
			if (val != null)
			{
				this.m_skycamera = val.GetComponent<UnityEngine.Camera>();
			}
		}
		this.m_camera = this.GetComponent<UnityEngine.Camera>();
		this.UpdateFov();
	}

	private void Update()
	{
		this.UpdateFov();
	}

	private void UpdateFov()
	{
		if (this.m_camera == null)
		{
			return;
		}
		if (UnityEngine.Screen.height > UnityEngine.Screen.width)
		{
			UnityEngine.Rect rect = this.m_camera.rect;
			rect.x = 0f;
			rect.width = 1f;
			rect.y = 0.3f;
			rect.height = 0.5f;
			this.m_camera.rect = rect;
			if (!this.dontOverrideFov)
			{
				this.m_camera.fieldOfView = this.fovPortrait;
			}
			if (this.m_skycamera != null)
			{
				this.m_skycamera.rect = rect;
			}
		}
		else
		{
			UnityEngine.Rect rect2 = this.m_camera.rect;
			rect2.y = 0f;
			rect2.height = 1f;
			// Example: 2400x1080 has a ratio of 2.222, so num ≈ 0.80 and x ≈ 0.10, centring the
			// view. 1920x1080 (1.7778) is below the threshold and keeps the full width.
			if ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height > 1.77916670f)
			{
				float num = 1.77916670f / ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height);
				float num2 = (1f - num) * 0.5f;
				if (num < 1f)
				{
					rect2.x = num2;
					rect2.width = 1f - num2 * 2f;
				}
			}
			else
			{
				rect2.x = 0f;
				rect2.width = 1f;
			}
			this.m_camera.rect = rect2;
			if (!this.dontOverrideFov)
			{
				this.m_camera.fieldOfView = this.fovLandscape;
			}
			if (this.m_skycamera != null)
			{
				this.m_skycamera.rect = rect2;
			}
		}
		this.m_currnetWidth = UnityEngine.Screen.width;
		this.m_currnetHeight = UnityEngine.Screen.height;
	}
}

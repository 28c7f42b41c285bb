/*
 * Places this object at a side, corner or center of a reference rectangle, plus a pixel offset,
 * with separate settings for portrait and landscape. The rectangle comes from m_containor's widget
 * bounds, its panel's screen or clip area, or its child widget bounds. With no container, it comes
 * from the UI camera's pixel rect. Start runs the layout once and marks the component started,
 * after which OnEnable and screen-resize events run it again. In play mode each Update ends by
 * disabling the component, so the layout runs once per enable rather than every frame.
 */
using UnityEngine;

// レイアウト位置調整
[AddComponentMenu("WLUI/Interaction/UI Layout Position")]
[ExecuteInEditMode]
public class WLUILayoutPosition : MonoBehaviour
{
	public Camera m_uiCamera = null;
	public GameObject m_containor = null;

	private UIRoot m_uiRoot = null;
	private bool m_started = false;
	private Transform	m_trans = null;
	private WLResolutionSettings m_wlResoSettings = null;

	public enum Side : int {
		BottomLeft,	//左下
		Left,		//左
		TopLeft,	//左上
		Top,		//上
		TopRight,	//右上
		Right,		//右
		BottomRight,//右下
		Bottom,		//下
		Center,		//センター
	}

	[System.Serializable]
	public class LayoutPoint
	{
		public Side m_side = Side.Center;
		public Vector2 m_pixelOffset = Vector2.zero;
	}

	[SerializeField] private LayoutPoint m_portrait = new LayoutPoint();
	[SerializeField] private LayoutPoint m_landscape = new LayoutPoint();

	Rect m_rect = new Rect();

	void Awake()
	{
		m_trans = transform;
		// The subscription is removed in OnDestroy, so resize events stop reaching a destroyed
		// component.
		UICamera.onScreenResize += ScreenSizeChanged;
	}

	void OnDestroy()
	{
		UICamera.onScreenResize -= ScreenSizeChanged;
	}

	void OnEnable() 
	{ 
		// Skipped before Start has looked up the root, settings and camera.
		if (m_started) Update(); 
	}

	void ScreenSizeChanged() 
	{
		if (m_started) Update(); 
	}

	void Start()
	{
		m_uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
		m_wlResoSettings = WLUITools.FindResolutionSettings();
		
		if (m_uiCamera == null) {
			m_uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		
		Update();
		m_started = true;
	}

	void Update()
	{
		if (!m_uiRoot) m_uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
		if (!m_wlResoSettings) m_wlResoSettings = WLUITools.FindResolutionSettings();
		if (!m_uiCamera) m_uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

		bool isScreen = false;
		UIWidget w = (m_containor == null) ? null : m_containor.GetComponent<UIWidget>();
		// The panel is looked up only when the container has no widget, so a widget takes
		// priority.
		UIPanel p = (m_containor == null || w != null) ? null : m_containor.GetComponent<UIPanel>();

		LayoutPoint lp;
		// The orientation reported by the resolution settings picks which LayoutPoint applies.
		if (m_wlResoSettings.IsPortrait) { 
			lp = m_portrait;
		}
		else {
			lp = m_landscape;
		}

		if (w) {
			// UIWidgetを持っているなら
			Bounds b = w.CalculateBounds(m_containor.transform.parent);
			m_rect.x = b.min.x;
			m_rect.y = b.min.y;
			m_rect.width = b.size.x;
			m_rect.height = b.size.y;
		}
		else if (p) {
			// UIPanelを持っているなら
			if (p.clipping == UIDrawCall.Clipping.None) {
				// クリッピングされていない場合、
				float pixelSize = (m_uiRoot != null) ? m_uiRoot.activeHeight / (float)Screen.height * 0.5f : 0.5f;
				// pixelSize is half the root height per screen pixel: activeHeight 720 on a screen
				// 1440 high gives 0.25, so a screen 2560 wide spans -640 to 640.
				m_rect.xMin = -Screen.width * pixelSize;
				m_rect.yMin = -Screen.height * pixelSize;
				m_rect.xMax = -m_rect.xMin;
				m_rect.yMax = -m_rect.yMin;
			}
			else {
				// クリッピングされている場合、
				Vector4 range = p.finalClipRegion;
				// finalClipRegion holds the center in x,y and the size in z,w, so the rect starts
				// at the center minus half the size.
				m_rect.x = range.x - (range.z * 0.5f);
				m_rect.y = range.y - (range.w * 0.5f);
				m_rect.width = range.z;
				m_rect.height = range.w;
			}
		}
		else if (m_containor != null) {
			Transform t = m_containor.transform.parent;
			Bounds b = (t != null) ?
				NGUIMath.CalculateRelativeWidgetBounds(t, m_containor.transform) :
				NGUIMath.CalculateRelativeWidgetBounds(m_containor.transform);
			m_rect.x = b.min.x;
			m_rect.y = b.min.y;
			m_rect.width = b.size.x;
			m_rect.height = b.size.y;
		}
		else if (m_uiCamera != null) {
			isScreen = true;
			m_rect = m_uiCamera.pixelRect;
		}
		else return;

		float cx = (m_rect.xMin + m_rect.xMax) * 0.5f;
		float cy = (m_rect.yMin + m_rect.yMax) * 0.5f;
		Vector3 v = new Vector3(cx, cy, 0f);

		Side mySide = lp.m_side;
		// Center keeps (cx, cy); every other side picks xMin, cx or xMax and yMin, cy or yMax, so
		// TopRight gives (xMax, yMax).
		if (mySide != Side.Center) {
			if (mySide == Side.Right ||
				mySide == Side.TopRight || 
				mySide == Side.BottomRight) {
				v.x = m_rect.xMax;
			}
			else if (mySide == Side.Top || 
					mySide == Side.Center || 
					mySide == Side.Bottom) {
				v.x = cx;
			}
			else {
				v.x = m_rect.xMin;
			}
			
			if (mySide == Side.Top ||
				mySide == Side.TopRight || 
				mySide == Side.TopLeft) {
				v.y = m_rect.yMax;
			}
			else if (mySide == Side.Left || 
					mySide == Side.Center || 
					mySide == Side.Right) {
				v.y = cy;
			}
			else {
				v.y = m_rect.yMin;
			}
		}
		v.x += lp.m_pixelOffset.x;
		v.y += lp.m_pixelOffset.y;
		// Screen rects are in pixels, so the point goes through the camera at this object's
		// current screen depth. Other rects are rounded and moved from panel or parent space into
		// world space, keeping the current z.
		if (isScreen) {
			// 現在のUIカメラを使用している場合、
			if (m_uiCamera.orthographic) {
				// 直行する線状に丸める
				v.x = Mathf.Round(v.x);
				v.y = Mathf.Round(v.y);
			}
			// UIカメラのUnityスクリーンにおけるＺ座標に代入
			v.z = m_uiCamera.WorldToScreenPoint(m_trans.position).z;
			// 世界座標に変換
			v = m_uiCamera.ScreenToWorldPoint(v);
		}
		else {
			v.x = Mathf.Round(v.x);
			v.y = Mathf.Round(v.y);
			if (p != null) {
				// パネルを持っている場合、
				v = p.cachedTransform.TransformPoint(v);
			}
			else if (m_containor != null) {
				// コンテナを持っている場合、
				Transform t = m_containor.transform.parent;
				if (t != null) {
					v = t.TransformPoint(v);
				}
			}
			v.z = m_trans.position.z;
		}

		// The position is written only when it has changed.
		if (m_trans.position != v) {
			m_trans.position = v;
		}

		// In edit mode the component stays enabled, so each Update there applies the layout again.
		if (Application.isPlaying && enabled) {
			enabled = false;
		}
	}
}

// Stand-in for NGUI (a small working replacement, called members only): rectangles, anchors, widgets, sprites,
// textures, labels, panels and the root. Widgets keep their state; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;
		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
		public void Set(float rel, float abs) { relative = rel; absolute = Mathf.FloorToInt(abs + 0.5f); }
		public void Set(Transform t, float rel, float abs) { target = t; Set(rel, abs); }
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public GameObject cachedGameObject { get { return gameObject; } }
	public UIRect parent { get { return transform.parent == null ? null : NGUITools.FindInParents<UIRect>(transform.parent); } }
	public Transform cachedTransform { get { return transform; } }
	public abstract float alpha { get; set; }
	public abstract Vector3[] worldCorners { get; }
	public bool isAnchored { get { return leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target; } }

	public void SetAnchor(Transform t) { SetAnchor(t == null ? null : t.gameObject); }
	public void SetAnchor(GameObject go)
	{
		Transform t = go == null ? null : go.transform;
		leftAnchor.Set(t, 0f, 0f); rightAnchor.Set(t, 1f, 0f); bottomAnchor.Set(t, 0f, 0f); topAnchor.Set(t, 1f, 0f);
		UpdateAnchors();
	}
	public void SetAnchor(GameObject go, float left, float bottom, float right, float top)
	{
		Transform t = go == null ? null : go.transform;
		leftAnchor.Set(t, left, 0f); rightAnchor.Set(t, right, 0f); bottomAnchor.Set(t, bottom, 0f); topAnchor.Set(t, top, 0f);
		UpdateAnchors();
	}
	public void SetAnchor(GameObject go, float left, int leftOffset, float bottom, int bottomOffset, float right, int rightOffset, float top, int topOffset)
	{
		Transform t = go == null ? null : go.transform;
		leftAnchor.Set(t, left, leftOffset); rightAnchor.Set(t, right, rightOffset); bottomAnchor.Set(t, bottom, bottomOffset); topAnchor.Set(t, top, topOffset);
		UpdateAnchors();
	}
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go == null ? null : go.transform;
		leftAnchor.Set(t, 0f, left); rightAnchor.Set(t, 1f, right); bottomAnchor.Set(t, 0f, bottom); topAnchor.Set(t, 1f, top);
		UpdateAnchors();
	}
	/// <summary>
	/// Does nothing in this stub, whereas NGUI's ResetAnchors looks up and caches the anchor
	/// targets' rectangles and cameras again.
	/// </summary>
	public void ResetAnchors() { }
	/// <summary>Places the rectangle's anchored sides relative to their targets' corners.</summary>
	public void UpdateAnchors() { if (isAnchored) OnAnchor(); }
	protected virtual void OnAnchor() { }

	/// <summary>The world position of a side of the target: relative 0..1 between its min and max.</summary>
	protected static Vector3 AnchorPosition(AnchorPoint a, bool horizontal)
	{
		Vector3[] c = CornersOf(a.target);
		Vector3 lo = c[0], hi = c[2];
		return horizontal ? new Vector3(Mathf.Lerp(lo.x, hi.x, a.relative), 0f, 0f) : new Vector3(0f, Mathf.Lerp(lo.y, hi.y, a.relative), 0f);
	}
	internal static Vector3[] CornersOf(Transform t)
	{
		UIRect r = t.Existing<UIRect>();
		if (r != null) return r.worldCorners;
		Camera cam = t.Existing<Camera>();
		if (cam != null)
		{
			Vector3 lo = cam.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)), hi = cam.ViewportToWorldPoint(new Vector3(1f, 1f, 0f));
			return new Vector3[] { lo, new Vector3(lo.x, hi.y), hi, new Vector3(hi.x, lo.y) };
		}
		Vector3 p = t.position;
		return new Vector3[] { p, p, p, p };
	}
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public virtual int width { get { return mWidth; } set { mWidth = Math.Max(value, 2); } }
	public virtual int height { get { return mHeight; } set { mHeight = Math.Max(value, 2); } }
	/// <summary>Where the pivot lies in the rectangle: 0..1 from the left, 0..1 from the bottom.</summary>
	internal static Vector2 PivotOffset(Pivot pivot)
	{
		int p = (int)pivot;
		return new Vector2(p % 3 * 0.5f, 1f - p / 3 * 0.5f);
	}
	public Vector4 drawingDimensions
	{
		get
		{
			Vector2 o = PivotOffset(mPivot);
			float x0 = -o.x * mWidth, y0 = -o.y * mHeight;
			return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
		}
	}
	/// <summary>Bottom-left, top-left, top-right, bottom-right in world space.</summary>
	public override Vector3[] worldCorners
	{
		get
		{
			Vector4 d = drawingDimensions;
			Transform t = transform;
			return new Vector3[] {
				t.TransformPoint(new Vector3(d.x, d.y, 0f)), t.TransformPoint(new Vector3(d.x, d.w, 0f)),
				t.TransformPoint(new Vector3(d.z, d.w, 0f)), t.TransformPoint(new Vector3(d.z, d.y, 0f)) };
		}
	}
	public void SetDimensions(int w, int h) { width = w; height = h; }
	public void SetRect(float x, float y, float w, float h)
	{
		Vector2 o = PivotOffset(mPivot);
		width = Mathf.RoundToInt(w); height = Mathf.RoundToInt(h);
		transform.localPosition = new Vector3(x + o.x * w, y + o.y * h, transform.localPosition.z);
	}
	public virtual void MakePixelPerfect() { Vector3 p = transform.localPosition; transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z); }
	public void ResizeCollider()
	{
		BoxCollider box = Existing<BoxCollider>();
		if (box == null) return;
		Vector4 d = drawingDimensions;
		box.center = new Vector3((d.x + d.z) * 0.5f, (d.y + d.w) * 0.5f, 0f);
		box.size = new Vector3(d.z - d.x, d.w - d.y, 0f);
	}
	/// <summary>
	/// Empty in this stub, whereas NGUI marks the widget, and its children when asked, as changed
	/// so that it is redrawn.
	/// </summary>
	public void Invalidate(bool includeChildren) { }
	/// <summary>The widget's rectangle in the space of relativeParent (its own space when null).</summary>
	public Bounds CalculateBounds(Transform relativeParent = null)
	{
		Vector3[] c = worldCorners;
		Vector3 lo = relativeParent != null ? relativeParent.InverseTransformPoint(c[0]) : transform.InverseTransformPoint(c[0]);
		Vector3 hi = relativeParent != null ? relativeParent.InverseTransformPoint(c[2]) : transform.InverseTransformPoint(c[2]);
		return new Bounds((lo + hi) * 0.5f, new Vector3(Mathf.Abs(hi.x - lo.x), Mathf.Abs(hi.y - lo.y), 0f));
	}

	protected override void OnAnchor()
	{
		Transform parent = transform.parent;
		Vector4 d = drawingDimensions;
		Vector3 p = transform.localPosition;
		float left = p.x + d.x, right = p.x + d.z, bottom = p.y + d.y, top = p.y + d.w;
		if (leftAnchor.target) left = Local(parent, AnchorPosition(leftAnchor, true)).x + leftAnchor.absolute;
		if (rightAnchor.target) right = Local(parent, AnchorPosition(rightAnchor, true)).x + rightAnchor.absolute;
		if (bottomAnchor.target) bottom = Local(parent, AnchorPosition(bottomAnchor, false)).y + bottomAnchor.absolute;
		if (topAnchor.target) top = Local(parent, AnchorPosition(topAnchor, false)).y + topAnchor.absolute;
		SetRect(left, bottom, right - left, top - bottom);
	}
	static Vector3 Local(Transform parent, Vector3 world) { return parent == null ? world : parent.InverseTransformPoint(world); }
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	[SerializeField] protected Flip mFlip = Flip.Nothing;
	[SerializeField] protected float mFillAmount = 1f;
	public Flip flip { get { return mFlip; } set { mFlip = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	public Texture texture { get; set; }
	public List<UISpriteData> spriteList { get { return mSprites; } }
	public UISpriteData GetSprite(string name) { return mSprites.Find(s => s.name == name); }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName = "";
	[SerializeField] UIAtlas mAtlas;
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public UISpriteData GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sd = GetAtlasSprite();
		if (sd != null) SetDimensions(sd.width, sd.height);
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
	public Rect uvRect { get { return mRect; } set { mRect = value; } }
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

/// <summary>A label; text is measured as if each character were half the font size wide (a full-width one, the font size).</summary>
public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField] bool mApplyGradient;
	[SerializeField] int mSpacingX;
	[SerializeField] int mSpacingY;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
	public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; } }
	public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; } }
	public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; } }
	public int spacingX { get { return mSpacingX; } set { mSpacingX = value; } }
	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }

	float CharWidth(char c) { return (c > 0xFF ? mFontSize : mFontSize * 0.5f) + mSpacingX; }
	float LineWidth(string line) { float w = 0f; foreach (char c in line) w += CharWidth(c); return w; }
	int LineHeight { get { return mFontSize + mSpacingY; } }

	public Vector2 printedSize
	{
		get
		{
			string wrapped;
			Wrap(mText, out wrapped);
			float w = 0f;
			string[] lines = wrapped.Split('\n');
			foreach (string l in lines) w = Math.Max(w, LineWidth(l));
			return new Vector2(w, lines.Length * LineHeight);
		}
	}

	/// <summary>Breaks the text into lines that fit the width; false when the lines overflow the height.</summary>
	public bool Wrap(string text, out string final)
	{
		List<string> lines = new List<string>();
		foreach (string line in (text ?? "").Replace("\r\n", "\n").Split('\n'))
		{
			string cur = "";
			foreach (char c in line)
			{
				if (cur.Length > 0 && LineWidth(cur) + CharWidth(c) > width)
				{
					int space = c == ' ' ? cur.Length : cur.LastIndexOf(' ');
					if (space > 0 && c <= 0xFF && cur[cur.Length - 1] <= 0xFF)
					{
						lines.Add(cur.Substring(0, space));
						cur = space + 1 < cur.Length ? cur.Substring(space + 1) : "";
						if (c == ' ') continue;
					}
					else { lines.Add(cur); cur = ""; }
				}
				cur += c;
			}
			lines.Add(cur);
		}
		final = string.Join("\n", lines.ToArray());
		return mOverflow == Overflow.ResizeHeight || mOverflow == Overflow.ResizeFreely || lines.Count * LineHeight <= height;
	}
}

public static class UIDrawCall
{
	public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }
}

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public OnClippingMoved onClipMove;
	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
	public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { if (mClipOffset == value) return; mClipOffset = value; if (onClipMove != null) onClipMove(this); }
	}
	/// <summary>The visible region in the panel's space: x, y of its centre, then width and height.</summary>
	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = GetViewSize();
			if (mClipping == UIDrawCall.Clipping.None) return new Vector4(0f, 0f, size.x, size.y);
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
		}
	}
	public Vector2 GetViewSize()
	{
		if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		float adjust = root != null ? root.pixelSizeAdjustment : 1f;
		return new Vector2(Screen.width * adjust, Screen.height * adjust);
	}
	public override Vector3[] worldCorners
	{
		get
		{
			Vector4 r = finalClipRegion;
			float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = x0 + r.z, y1 = y0 + r.w;
			Transform t = transform;
			return new Vector3[] { t.TransformPoint(new Vector3(x0, y0)), t.TransformPoint(new Vector3(x0, y1)), t.TransformPoint(new Vector3(x1, y1)), t.TransformPoint(new Vector3(x1, y0)) };
		}
	}
}

/// <summary>The root of the UI: scales its children so that the screen is activeHeight units high.</summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	/// <summary>
	/// Always manualHeight in this stub, whereas NGUI's UIRoot takes the active height from its
	/// scaling style, and its flexible style follows the screen height within minimum and maximum
	/// bounds.
	/// </summary>
	public int activeHeight { get { return manualHeight; } }
	public float pixelSizeAdjustment { get { return Screen.height <= 0 ? 1f : (float)activeHeight / Screen.height; } }
	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return root != null ? root.pixelSizeAdjustment : 1f;
	}
	void Start() { UpdateScale(); }
	void Update() { UpdateScale(); }
	public void UpdateScale()
	{
		float s = 2f / activeHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}

/// <summary>
/// Only holds a camera in this stub, whereas NGUI's UIAnchor keeps its object on a side or corner
/// of the camera's view or of a container widget.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

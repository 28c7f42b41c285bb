using System.Collections.Generic;
using UnityEngine;
using miveVan;

/// <summary>
/// 描画の代役: 2DのGUI管理 (即時描画)。何も描かず、置かれたものを状態として持つ。
/// - addObj で登録した節は removeObj まで残る。
/// - drawImage / drawString / fillRect などで置いた節はそのフレームの分として持ち、次のフレームの最初の呼び出しで
///   片付ける (pushSetting の親から外し、スプライトはプールに戻す)。呼び出し元が addObj したり親を付け替えたものは残す。
/// - 同じ時にアニメーションを1フレーム進め、画面の向きが変わっていれば addRotateInfoObj の相手に知らせる。
/// 位置は仮想画面の単位。スプライトの位置は中心、文字列は左上。
/// </summary>
public class GuiManager
{
	public enum AtlasIndex { UI01Atlas }
	// 設定ごとの基準優先度
	public enum PUSH_SETTING_ID { DISP_BATTLE_STATUS = 3000 }

	// アンカー: 横 (左0 中1 右2) + 縦 (上0 中4 下8)
	public const int ANC_RT = 2;
	public const int ANC_LC = 4;
	/// <summary>
	/// Center horizontally (1) plus center vertically (4).
	/// </summary>
	public const int ANC_CC = 5;
	/// <summary>
	/// Right (2) plus vertical center (4).
	/// </summary>
	public const int ANC_RC = 6;
	private const int ANC_LT = 0;

	// GuiImage.getImageFileNo の番号のシート
	private static readonly string[] UI_IMAGE_FILES = { "bg", null, "icons", "text_icon", "text1", "window", "emotion" };

	private static readonly GuiManager s_instance = new GuiManager();
	public static GuiManager instance() { return s_instance; }
	public static GuiManager guiManagerInstance() { return s_instance; }

	public static FontObject defaultFont { get { return belmelin.Utilwl3d.FONT_TINY; } }

	public bool m_showPartyRewordRange;
	public float m_partyRewardDistance;

	// 今の設定 (pushSetting / popSetting)
	private string m_name = "";
	private int m_basePriority;
	private LayoutObject m_parent;
	private int m_color = drawLib.Graphics.getColorOfRGB(255, 255, 255);

	/// <summary>
	/// Nodes kept across frames. At cleanup, these are never freed even if they were also drawn
	/// this frame.
	/// </summary>
	private readonly List<LayoutObject> m_objects = new List<LayoutObject>();
	private readonly List<LayoutObject> m_drawn = new List<LayoutObject>();
	/// <summary>
	/// Runs parallel to m_drawn: the same index holds the parent given at placement time, which
	/// cleanup compares to find nodes a caller has moved.
	/// </summary>
	private readonly List<LayoutObject> m_drawnParent = new List<LayoutObject>();
	/// <summary>
	/// Nodes whose animation moves forward once per frame until proceedAnimation returns false.
	/// </summary>
	private readonly List<LayoutObject> m_animated = new List<LayoutObject>();
	private readonly List<IRotatedScreen> m_rotateObjs = new List<IRotatedScreen>();
	private readonly PoolSprite m_spritePool = new PoolSprite();
	private readonly Dictionary<int, wrap.Image> m_uiImages = new Dictionary<int, wrap.Image>();
	private readonly LayoutRenderer_Sprite m_fillRenderer = new LayoutRenderer_Sprite(null);
	/// <summary>
	/// Starts at -1 so the very first call still runs the per-frame pass.
	/// </summary>
	private int m_frame = -1;
	/// <summary>
	/// Starts at the current orientation, so listeners are told only about a later change.
	/// </summary>
	private ScreenOrientation m_orientation = ResolutionSetting.sNowOrientation;

	//------------------------------------------------ 登録
	public void addObj(LayoutObject obj) { if (!m_objects.Contains(obj)) m_objects.Add(obj); }
	public void removeObj(LayoutObject obj) { m_objects.Remove(obj); }
	public void addRotateInfoObj(IRotatedScreen obj) { if (!m_rotateObjs.Contains(obj)) m_rotateObjs.Add(obj); }
	internal void addAnimated(LayoutObject obj) { if (!m_animated.Contains(obj)) m_animated.Add(obj); }

	public static void releaseArray(SpriteObject[] objs, bool withChild)
	{
		// Null slots are skipped and every slot is set to null, which empties the array in place.
		for (int i = 0; i < objs.Length; i++)
		{
			if (objs[i] == null) continue;
			if (withChild) objs[i].releaseWithChild();
			else
			{
				// Without withChild the node is only detached and unregistered; its children are
				// left alone.
				objs[i].parent = null;
				s_instance.removeObj(objs[i]);
			}
			objs[i] = null;
		}
	}

	// フレームが変わって最初の呼び出しで前のフレームの分を片付ける
	private static GuiManager current()
	{
		GuiManager g = s_instance;
		// The cleanup below runs only once per frame, on the first call.
		if (g.m_frame == Time.frameCount) return g;
		g.m_frame = Time.frameCount;
		for (int i = 0; i < g.m_drawn.Count; i++)
		{
			LayoutObject obj = g.m_drawn[i];
			// Nodes that the caller registered or moved to a different parent are left alone.
			if (g.m_objects.Contains(obj) || obj.parent != g.m_drawnParent[i]) continue;
			obj.parent = null;
			SpriteObject sprite = obj as SpriteObject;
			// Text nodes are only detached, not pooled.
			if (sprite == null) continue;
			// Children are detached before the sprite goes back to the pool, so the next user of
			// that sprite does not inherit them.
			sprite.detachChildren();
			g.m_spritePool.free(sprite);
		}
		g.m_drawn.Clear();
		g.m_drawnParent.Clear();
		foreach (LayoutObject obj in g.m_animated.ToArray())
		{
			if (!obj.proceedAnimation(Time.deltaTime)) g.m_animated.Remove(obj);
		}
		ScreenOrientation o = ResolutionSetting.sNowOrientation;
		if (o != g.m_orientation)
		{
			g.m_orientation = o;
			foreach (IRotatedScreen r in g.m_rotateObjs.ToArray()) r.Rotated(o);
		}
		return g;
	}

	//------------------------------------------------ 設定
	public static GuiManPushData pushSetting(string name, int priority, LayoutObject parent)
	{
		// Returns the previous settings; passing them to popSetting restores them, so nested
		// pushes behave like a stack.
		GuiManager g = current();
		GuiManPushData old = new GuiManPushData();
		old.name = g.m_name;
		old.priority = g.m_basePriority;
		old.parent = g.m_parent;
		g.m_name = name;
		g.m_basePriority = priority;
		g.m_parent = parent;
		return old;
	}

	public static GuiManPushData pushSetting(string name, PUSH_SETTING_ID id, LayoutObject parent)
	{
		return pushSetting(name, (int)id, parent);
	}

	public static void popSetting(GuiManPushData data)
	{
		GuiManager g = current();
		g.m_name = data.name;
		g.m_basePriority = data.priority;
		g.m_parent = data.parent;
	}

	/// <summary>
	/// Only the current base priority changes; popSetting later restores the saved value.
	/// </summary>
	public static void addBasePriority(int add) { current().m_basePriority += add; }

	// 文字と塗りつぶしの色 (0xAARRGGBB)
	public static void setColor(int color) { current().m_color = color; }

	//------------------------------------------------ 置く
	// anc に合わせて置き、このフレームの分として持つ。center ならスプライト (位置は中心)、でなければ左上
	private T place<T>(T obj, float x, float y, float w, float h, int pri, int anc, bool center, LayoutObject parent) where T : LayoutObject
	{
		// The low two bits of anc give the horizontal anchor and bits 2–3 the vertical one.
		// Example: ANC_RC with x 100 and w 40 gives left 60, and top y − h/2.
		float left = x - w * (anc & 3) / 2f, top = y - h * ((anc >> 2) & 3) / 2f;
		// Sprites are positioned at their center, so half the size is added back; text stays at
		// its top-left corner.
		obj.setPosition(center ? left + w / 2f : left, center ? top + h / 2f : top);
		obj.priority = m_basePriority + pri;
		obj.parent = parent;
		// Recorded together with its parent so the next frame can clear it.
		m_drawn.Add(obj);
		m_drawnParent.Add(parent);
		return obj;
	}

	private SpriteObject sprite(GuiImageIndex.IMAGE_NO no, int x, int y, int pri, int anc, float scale)
	{
		SpriteObject s = m_spritePool.alloc(no.ToString());
		setImage(s, no);
		s.setScale(scale, scale);
		// The anchor is worked out from the scaled size, which matches what is shown on screen.
		return place(s, x, y, s.w * scale, s.h * scale, pri, anc, true, m_parent);
	}

	// スプライトに画像 (シートの中の位置と大きさ) を付ける
	public static void setImage(SpriteObject s, GuiImageIndex.IMAGE_NO no)
	{
		s.setWH(GuiImage.getW(no), GuiImage.getH(no));
		wrap.Image sheet = GetUiImage(GuiImage.getImageFileNo(no));
		// If the sheet is missing, the renderer is null, but size and UV are still set.
		s.renderer = sheet == null ? null : sheet.renderer;
		s.setUV(GuiImage.getX(no), GuiImage.getY(no));
	}

	public static SpriteObject drawImage(GuiImageIndex.IMAGE_NO no, int x, int y, int pri)
	{
		// ANC_LT makes (x, y) the top-left corner.
		return current().sprite(no, x, y, pri, ANC_LT, 1f);
	}

	public static SpriteObject drawImage(GuiImageIndex.IMAGE_NO no, int x, int y, int pri, int anc)
	{
		return current().sprite(no, x, y, pri, anc, 1f);
	}

	public static SpriteObject drawImageCenter(GuiImageIndex.IMAGE_NO no, int x, int y, int pri)
	{
		return current().sprite(no, x, y, pri, ANC_CC, 1f);
	}

	// scale は百分率
	public static SpriteObject drawScaledNumImage(GuiImageIndex.IMAGE_NO no, int x, int y, int scale, int pri)
	{
		// Example: 50 becomes a scale of 0.5.
		return current().sprite(no, x, y, pri, ANC_LT, scale / 100f);
	}

	public static SpriteObject drawImage(wrap.Image image, int x, int y, int pri)
	{
		GuiManager g = current();
		SpriteObject s = g.m_spritePool.alloc("Image");
		// The height comes from the native texture, or 0 if there is none.
		s.setWH(image.getWidth(), image.native == null ? 0 : image.native.height);
		s.renderer = image.renderer;
		s.setUV(0, 0);
		return g.place(s, x, y, s.w, s.h, pri, ANC_LT, true, g.m_parent);
	}

	// 数字画像 (zero から 0〜9 が並ぶ) で num を描く
	public static void drawNum(int num, GuiImageIndex.IMAGE_NO zero, int x, int y, int pri, int anc)
	{
		GuiManager g = current();
		// Abs drops the sign: −12 is drawn as "12".
		string digits = System.Math.Abs(num).ToString();
		int total = 0;
		// The digit images follow each other from zero; their total width is used for the
		// horizontal anchor.
		foreach (char c in digits) total += GuiImage.getW(zero + (c - '0'));
		// The horizontal anchor is applied to the whole number once. Example: total width 30 with
		// a right anchor gives left = x − 30.
		int left = x - total * (anc & 3) / 2;
		foreach (char c in digits)
		{
			GuiImageIndex.IMAGE_NO no = zero + (c - '0');
			// anc & 12 keeps only the vertical anchor, so each digit is left-aligned at the
			// running x.
			g.sprite(no, left, y, pri, anc & 12, 1f);
			left += GuiImage.getW(no);
		}
	}

	public static Text drawString(wrap.String str, int x, int y, int pri)
	{
		return drawString(str, x, y, pri, ANC_LT);
	}

	public static Text drawString(wrap.String str, int x, int y, int pri, int anc)
	{
		FontObject f = defaultFont;
		return current().text(f, f.getHeight(), drawLib.FontStyle.Normal, FontEffect.Outline, 1f, str, x, y, pri, anc);
	}

	public static Text drawString(FontObject f, int size, drawLib.FontStyle style, FontEffect effect, float scale, wrap.String str, int x, int y, int pri)
	{
		return current().text(f, size, style, effect, scale, str, x, y, pri, ANC_LT);
	}

	private Text text(FontObject f, int size, drawLib.FontStyle style, FontEffect effect, float scale, wrap.String str, int x, int y, int pri, int anc)
	{
		Text t = new Text();
		t.font = f;
		t.fontSize = size;
		t.fontStyle = style;
		t.fontEffect = effect;
		// A null string gives an empty text.
		t.text = str == null ? "" : str.ToString();
		t.setScale(scale, scale);
		t.setColorRGB((m_color >> 16) & 0xff, (m_color >> 8) & 0xff, m_color & 0xff);
		// The color is 0xAARRGGBB; masking keeps the alpha right even when the int is negative,
		// for example 0x80FFFFFF gives about 0.5.
		t.alpha = ((m_color >> 24) & 0xff) / 255f;
		return place(t, x, y, t.stringWidth(), size * scale, pri, anc, false, m_parent);
	}

	private SpriteObject fill(float x, float y, float w, float h, int pri, LayoutObject parent)
	{
		SpriteObject s = m_spritePool.alloc("fillRect");
		// The size is cut down to whole units.
		s.setWH((int)w, (int)h);
		s.renderer = m_fillRenderer;
		s.setColorRGB((m_color >> 16) & 0xff, (m_color >> 8) & 0xff, m_color & 0xff);
		s.alpha = ((m_color >> 24) & 0xff) / 255f;
		return place(s, x, y, w, h, pri, ANC_LT, true, parent);
	}

	public static SpriteObject fillRect(int x, int y, int w, int h, int pri)
	{
		GuiManager g = current();
		return g.fill(x, y, w, h, pri, g.m_parent);
	}

	// 実画面のピクセルで指定する塗りつぶし (親なし)
	public static SpriteObject fillRectDirect(int x, int y, int w, int h, int pri)
	{
		// Converts real pixels to virtual units. Example: with AdjustScaleX 2, x 200 becomes 100.
		float sx = LayoutObject.AdjustScaleX, sy = LayoutObject.AdjustScaleY;
		// A null parent keeps this fill off the pushed parent.
		return current().fill(x / sx, y / sy, w / sx, h / sy, pri, null);
	}

	//------------------------------------------------ 画像
	// UI画像のシート (GuiImage.getImageFileNo の番号)。ないシートは null
	public static wrap.Image GetUiImage(int fileNo)
	{
		GuiManager g = s_instance;
		wrap.Image image;
		// A cached null also counts as a hit, so a missing sheet is not looked up again.
		if (g.m_uiImages.TryGetValue(fileNo, out image)) return image;
		if (fileNo >= 0 && fileNo < UI_IMAGE_FILES.Length && UI_IMAGE_FILES[fileNo] != null)
		{
			Texture2D tex = Resources.Load<Texture2D>("ui/" + UI_IMAGE_FILES[fileNo]);
			if (tex != null) image = new wrap.Image(tex);
		}
		// Missing sheets are cached as null too; entry 1 in UI_IMAGE_FILES is null, so sheet 1 is
		// always null.
		g.m_uiImages[fileNo] = image;
		return image;
	}

	// 画像のシート内のずれ。シートはそれぞれ別のテクスチャなので、どの画像もずれない
	public static Vector2 getImageUVOffset(GuiImageIndex.IMAGE_NO num)
	{
		return Vector2.zero;
	}

	private UIAtlas getAtlas(AtlasIndex index)
	{
		// The atlas is loaded from Resources on every call and is not cached here.
		return Resources.Load<UIAtlas>("Atlas/" + index);
	}

	public wrap.Image GetUIAtlasImage(AtlasIndex index)
	{
		UIAtlas atlas = getAtlas(index);
		Texture2D tex = atlas == null ? null : atlas.texture as Texture2D;
		// Null when the atlas or its texture is missing, or when the texture is not a Texture2D.
		return tex == null ? null : new wrap.Image(tex);
	}

	public UISpriteData GetUISpriteData(AtlasIndex index, string spriteName)
	{
		UIAtlas atlas = getAtlas(index);
		return atlas == null ? null : atlas.GetSprite(spriteName);
	}

	public static void SetSpriteObjFromUISpriteData(SpriteObject sprite, UISpriteData data, wrap.Image atlas)
	{
		// Nothing here checks for null, so data and atlas must both be set.
		sprite.setWH(data.width, data.height);
		sprite.renderer = atlas.renderer;
		sprite.setUV(data.x, data.y);
	}
}

/*
 * 画面に置きっぱなしにするスプライト1枚(GuiManagerに登録する)。タップ判定のアニメーションを付けられる。
 * 描画は描画系の代役が受け持ち、ここでは何も描かない。
 */
using drawLib;
using miveVan;

/// <summary>
/// Holds one sprite registered through GuiManager.addObj, so the sprite stays across frames instead
/// of being cleared like the per-frame draws.
/// </summary>
public class GuiElement
{
	public SpriteObject sprite;

	private LayoutAnimation_HitCheck m_hitAnimation;

	/// <summary>imageのスプライトを(x,y)に置き、parentの子にする</summary>
	public GuiElement(GuiImageIndex.IMAGE_NO image, int x, int y, LayoutObject parent)
	{
		sprite = createSprite(image, "GuiElement");
		sprite.setPosition(x, y);
		sprite.parent = parent;
		GuiManager.instance().addObj(sprite);
	}

	/// <summary>ショートカットアイコン(GameMenu.SHORTCUT_MENU_ICON_TBL[id])。名前の画像はアイコンの下に子として付ける</summary>
	public static SpriteObject CreateShortcutIcon(int id, int x, int y)
	{
		// Element 0 is the icon image; each later entry is a name image attached under the icon.
		GuiImageIndex.IMAGE_NO[] images = GameMenu.SHORTCUT_MENU_ICON_TBL[id];
		SpriteObject icon = createSprite(images[0], "ShortcutIcon" + id);
		icon.setPosition(x, y);
		GuiManager.instance().addObj(icon);
		for (int i = 1; i < images.Length; i++)
		{
			SpriteObject name = createSprite(images[i], "ShortcutName" + i);
			// Positions are centers, so moving down by half the icon height plus half the name
			// height puts the name's top at the icon's bottom. Example: heights 64 and 20 give 42.
			name.setPosition(0, (GuiImage.getH(images[0]) + GuiImage.getH(images[i])) / 2);
			name.parent = icon;
			name.priority = 1;
			GuiManager.instance().addObj(name);
		}
		return icon;
	}

	/// <summary>タップ判定のアニメーションを付ける</summary>
	public void AddHitAnimation()
	{
		m_hitAnimation = new LayoutAnimation_HitCheck(0);
		sprite.AddAnimation(m_hitAnimation);
	}

	public LayoutAnimation_HitCheck GetHitAnimation()
	{
		return m_hitAnimation;
	}

	/// <summary>スプライトを子ごと外す</summary>
	public void destory()
	{
		if (sprite != null)
		{
			// releaseWithChild also takes the attached name images; clearing sprite makes a second
			// call do nothing.
			sprite.releaseWithChild();
			sprite = null;
		}
		m_hitAnimation = null;
	}

	private static SpriteObject createSprite(GuiImageIndex.IMAGE_NO image, string name)
	{
		SpriteObject obj = new SpriteObject(name);
		obj.name = name;
		GuiManager.setImage(obj, image);
		return obj;
	}
}

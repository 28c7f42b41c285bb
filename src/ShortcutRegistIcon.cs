/*
 * One slot in the shortcut registration window: it shows either its slot number or an item icon,
 * and reports clicks to the window by its index.
 */
using UnityEngine;

public class ShortcutRegistIcon : MonoBehaviour {
	[SerializeField]
	private ShortcutRegistWindow m_shortcutRegistWindow = null;
	/// <summary>
	/// -1 marks an unused slot, for which every method here does nothing.
	/// </summary>
	[SerializeField]
	private int m_index = -1;
	[SerializeField]
	private UISprite m_numSprite = null;
	[SerializeField]
	private UISprite m_paletteNumSprite = null;
	[SerializeField]
	private UISprite m_iconSprite = null;



	void Awake()
	{
		if(m_index != -1) {
			m_numSprite.gameObject.transform.parent.gameObject.SetActive(true);
			m_iconSprite.gameObject.SetActive(false);
			
			// Slot index 0 shows sprite SHORTCUT_REGISTER_NUM_1.
			m_numSprite.spriteName = "SHORTCUT_REGISTER_NUM_" + (m_index + 1);
		}
	}

	// ウインドウ番号
	public int index {
		get {
			return m_index;
		}
	}

	public void setIcon(string iconSpriteName, string paletteSpriteName)
	{
		if(m_index == -1) {
			return;
		}
		// The palette sprite is updated even when the icon name is empty.
		m_paletteNumSprite.spriteName = paletteSpriteName;
		// アイコン名が無い場合は番号を表示
		if(iconSpriteName == null || iconSpriteName.Length == 0) {
			m_numSprite.gameObject.transform.parent.gameObject.SetActive(true);
			m_iconSprite.gameObject.SetActive(false);
		}
		else {
			m_numSprite.gameObject.transform.parent.gameObject.SetActive(false);
			m_iconSprite.gameObject.SetActive(true);
			
			m_iconSprite.spriteName = iconSpriteName;
		}
	}

	//---------

	// アイコンボタン押下
	public void OnClickIcon() 
    {
        if (m_index == -1)
        {
            return;
        }

		//ウインドウに終了を報告
		m_shortcutRegistWindow.OnClickIcon(m_index);
	}
}

/*
 * One selectable icon in a character creation grid. addItem stores its mode and index and fills
 * the label and sprite, and setCursor toggles its highlight. Clicks are passed on with the mode
 * and index to a listener assigned from outside.
 */
using UnityEngine;

public interface CharaMakeItemClickListener {
	void OnClickItem(int mode, int index);
}

public class CharaMakeItemControl : MonoBehaviour, CharaMakeItemClickListener {
	
	[SerializeField]
	UILabel m_label;
	[SerializeField]
	UISprite m_sprite;
	[SerializeField]
	UISprite m_base;
	[SerializeField]
	GameObject m_cursor;
	
	private CharaMakeItemClickListener m_listener;
	private int m_mode = -1;
	private int m_index = -1;
	
	public void addItem(int mode, int index, string text, string spriteName) {
		m_mode = mode;
		m_index = index;
		
		m_label.text = text;
		m_sprite.spriteName = spriteName;
	}
	
	public void addItem(int mode, int index, string text, string spriteName, int rgb) {
		// Unpacks 0xRRGGBB; for 0x80FF00 this gives R 128 (about 0.502), G 1.0 and B 0.
		int rgbR = (rgb >> 16) & 0xff;
		int rgbG = (rgb >> 8) & 0xff;
		int rgbB = rgb & 0xff;
		
		addItem(mode, index, text, spriteName);
		
		m_sprite.color = new Color((rgbR == 0) ? 0 : (rgbR/255.0f), (rgbG == 0) ? 0 : (rgbG/255.0f), (rgbB == 0) ? 0 : (rgbB/255.0f), 1.0f);
	}
	
	public void setCursor(bool activeFlag) {
		if(m_base == null)
		{
			return;
		}
		
		if(activeFlag) {
			m_base.spriteName = "CharaMakeIconSelect";
			// The scale tween restarts only when the cursor was hidden, so selecting the same item
			// again does not replay it.
			if(!m_cursor.activeSelf) {
				m_cursor.SetActive( true );
				TweenScale anime = m_cursor.GetComponent<TweenScale>();
				anime.ResetToBeginning();
				anime.PlayForward();
			}
		} else {
			m_base.spriteName = "CharaMakeIconBase";
			m_cursor.SetActive( false );
		}
	}
	
	public void OnClickIcon() {
		// The index stays -1 until addItem is called, so clicks on an unset icon are ignored.
		if(m_index == -1) {
			return;
		}
		
		OnClickItem(m_mode, m_index);
	}

    public CharaMakeItemClickListener listener
    {
		get
		{
			return m_listener;
		}
	    set
		{
			m_listener = value;
		}
	}

    public void OnClickItem( int mode, int index )
	{
        if (m_listener != null)
        {
        	m_listener.OnClickItem(mode, index);
		}
	}
}

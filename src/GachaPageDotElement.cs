/*
 * Colors one page dot sprite with m_onColor when lit or m_offColor when not, and does nothing
 * without a sprite.
 */
using UnityEngine;

public class GachaPageDotElement : MonoBehaviour
{
	[SerializeField]
	private UISprite m_sprite;

	[SerializeField]
	private Color m_onColor = new Color(1.0f, 1.0f, 1.0f);
	[SerializeField]
	private Color m_offColor = new Color(0.5f, 0.5f, 0.5f);

	public void SetLighting(bool on)
	{
		if(m_sprite != null)
		{
			if(on)
			{
				m_sprite.color = m_onColor;
			}
			else
			{
				m_sprite.color = m_offColor;
			}
		}
	}
}

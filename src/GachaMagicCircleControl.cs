/*
 * Tints the magic circle sprite with one of five inspector colors chosen by the type passed to
 * Init.
 */
using UnityEngine;

public class GachaMagicCircleControl : MonoBehaviour
{
	public enum MagicCircleType
	{
		DRESSUP,
		BONUS,
		SPECIAL,
		LOTTERY,
		RARE_LOTTERY,
	}

	[SerializeField]
	private UISprite m_spriteMagicCircle;
	private MagicCircleType m_magicCircleType;
	[SerializeField]
	private Color m_colorDressUpMagicCircle;
	[SerializeField]
	private Color m_colorBonusMagicCircle;
	[SerializeField]
	private Color m_colorSpecialMagicCircle;
	[SerializeField]
	private Color m_colorLotteryMagicCircle;
	[SerializeField]
	private Color m_colorRareLotteryMagicCircle;

	public void Init(MagicCircleType magicCircleType)
	{
		m_magicCircleType = magicCircleType;

		Color color = new Color();
		switch(m_magicCircleType)
		{
		case MagicCircleType.DRESSUP:
		// Any value outside the listed types falls through to the DRESSUP color through default.
		default:
			color = m_colorDressUpMagicCircle;
			break;
		case MagicCircleType.BONUS:
			color = m_colorBonusMagicCircle;
			break;
		case MagicCircleType.SPECIAL:
			color = m_colorSpecialMagicCircle;
			break;
		case MagicCircleType.LOTTERY:
			color = m_colorLotteryMagicCircle;
			break;
		case MagicCircleType.RARE_LOTTERY:
			color = m_colorRareLotteryMagicCircle;
			break;
		}

		// Without a sprite the type is still stored but nothing is tinted.
		if(m_spriteMagicCircle != null)
		{
			m_spriteMagicCircle.color = color;
		}
	}
}

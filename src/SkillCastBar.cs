/*
 * Paints a cast bar for the skill being cast. The left bar takes a color chosen by effect type,
 * the percent is passed straight to the bar, and in the last 1000 of remaining time the background
 * and both bar parts fade out together. The bar also shows the next queued skill's name and icon,
 * looked up through the GameDataSet instance, and hides that pair whenever they cannot be filled.
 * Awake hides the pair until the first call.
 */
using UnityEngine;

public class SkillCastBar : MonoBehaviour
{
	[SerializeField]
	private SimpleHpBar	m_hpBar;
	[SerializeField]
	private UILabel		m_labelSkillName;
	[SerializeField]
	private UISprite	m_nextSkillIcon;
	[SerializeField]
	private UILabel		m_labelNextSkillName;

	public SkillCastBar() {}

	/// <summary>
	/// Forwards the skill's name and effect type to the string overload, which does all the
	/// drawing.
	/// </summary>
	public void		SetSkillCast(misaRex.SkillDataSet skillDataSet, int nextSkillId, float percent, int remainingTime)
	{
		if (m_hpBar == null || m_labelSkillName == null) {
			return;
		}
		SetSkillCast(skillDataSet.getName().ToString(), skillDataSet.m_skillEffectType, nextSkillId, percent, remainingTime);
	}

	public void		SetSkillCast(string skillName, int skillEffectType, int nextSkillId, float percent, int remainingTime)
	{
		if (m_hpBar == null || m_labelSkillName == null) {
			return;
		}

		Color	colorSkillLeftBar;
		// Effect types 1 to 4 each pick a left bar color; any other value gives white.
		switch (skillEffectType) {
		default:
			colorSkillLeftBar = new Color(1.0f, 1.0f, 1.0f);
			break;
		case 1:
			colorSkillLeftBar = new Color(0.5f, 1.0f, 0.0f);
			break;
		case 2:
			colorSkillLeftBar = new Color(1.0f, 0.5f, 0.0f);
			break;
		case 3:
			colorSkillLeftBar = new Color(1.0f, 0.5f, 0.75f);
			break;
		case 4:
			colorSkillLeftBar = new Color(0.5f, 1.0f, 1.0f);
			break;
		}

		m_labelSkillName.text = skillName;
		
		Color	colorSkillBack;
		bool	b_CanselCount = false;
		int		canselCountAlpha = 255;
		if (remainingTime <= 1000) {
			b_CanselCount = true;
			// Linear fade with integer division. remainingTime 400 gives 255 - 600 * 255 / 1000 =
			// 102, and 1000 gives 255. Anything at or below 0 clamps to 0.
			canselCountAlpha = 255 - ((1000 - remainingTime) * 255 / 1000);
			if (canselCountAlpha < 0) {
				canselCountAlpha = 0;
			}
		}
		if (b_CanselCount) {
			colorSkillBack = new Color(0.0f, 0.0f, 0.0f, canselCountAlpha / 255.0f);
		} else {
			colorSkillBack = new Color(0.0f, 0.0f, 0.0f);
		}
		m_hpBar.SetBaseColor(colorSkillBack);
		
		Color	colorSkillLeft;
		// Alpha only leaves 255 inside the fade, so this branch is taken exactly when
		// b_CanselCount is set.
		if (canselCountAlpha != 255 || b_CanselCount) {
			colorSkillLeft = new Color(colorSkillLeftBar.r, colorSkillLeftBar.g, colorSkillLeftBar.b, canselCountAlpha / 255.0f);
		} else {
			colorSkillLeft = new Color(colorSkillLeftBar.r, colorSkillLeftBar.g, colorSkillLeftBar.b);
		}
		m_hpBar.SetLeftBarColor(colorSkillLeft);

		Color	colorSkillRight;
		if (b_CanselCount) {
			colorSkillRight = new Color(0.2509804f, 0.2509804f, 0.2509804f, canselCountAlpha / 255.0f);
		} else {
			colorSkillRight = new Color(0.2509804f, 0.2509804f, 0.2509804f);
		}
		m_hpBar.SetRightBarColor(colorSkillRight);

		m_hpBar.SetBarPercent(percent);

		bool		b_SetedNextSkill = false;
		// -1 means there is no next skill. Any other id is looked up by skill id in the shortcut
		// window data.
		if (nextSkillId != -1) {
			if (m_nextSkillIcon == null || m_labelNextSkillName == null) {
				return;
			}

			misaRex.GameDataSet	gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager
				.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
			misaRex.SkillDataSet nextSkillDataSet = gameDataSet.m_skillShortCutWindow.getSkillDataSetFromSkillId(nextSkillId);
			if (nextSkillDataSet != null) {
				int	iconId = nextSkillDataSet.m_iconId - 1;
				if (iconId < 0) {
					iconId = 0;
				}
				// Icon numbers are kept in 210000 to 210372. For example, m_iconId 5 gives 210004,
				// while 0 or a value past the range falls back to 210000.
				int	iconNum = 210000 + iconId;
				if (iconNum < 210000 || iconNum >= 210373) {
					iconNum = 210000;
				}

				string	spriteName = GuiImage.getItemIconSpriteName(iconNum);
				if (spriteName.Length > 0) {
					WLUITools.SetObjActive(m_labelNextSkillName, true);
					WLUITools.SetObjActive(m_nextSkillIcon, true);
					m_labelNextSkillName.text = nextSkillDataSet.getName().ToString();
					m_nextSkillIcon.spriteName = spriteName;

					b_SetedNextSkill = true;
				}
			}
		}
		// Any path reaching here without filling the pair hides it, including an unknown id or an
		// empty sprite name.
		if (!b_SetedNextSkill) {
			WLUITools.SetObjActive(m_labelNextSkillName, false);
			WLUITools.SetObjActive(m_nextSkillIcon, false);
		}
	}

	// Use this for initialization
	void Awake ()
	{
		// Keeps the next-skill pair hidden until SetSkillCast fills it.
		WLUITools.SetObjActive(m_labelNextSkillName, false);
		WLUITools.SetObjActive(m_nextSkillIcon, false);
	}

	void Start ()
	{
	}

	void Update ()
	{
	}
}

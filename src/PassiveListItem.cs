/*
 * Fills one row of the passive skill list and forwards taps to the owning window. SetParam stores
 * the window and the skill, sets the skill name, a skill tree status text and the class name,
 * colouring both green when the skill tree is enabled for the class and orange otherwise, then
 * sets the inherit label and icon by inherit type. TapItem hands the stored skill back to the
 * window, so SetParam must run first.
 */
using UnityEngine;

public class PassiveListItem : MonoBehaviour 
{
	[SerializeField] private UILabel m_name;
	[SerializeField] private UILabel m_skillTreeLabel;
	[SerializeField] private UILabel m_className;

	[SerializeField] private UILabel m_inheritLabel;
	[SerializeField] private UISprite m_inheritIcon;

	[SerializeField] private PassiveWindowControl m_passiveWindowControl;
	[SerializeField] private misaRex.SkillDataSet m_skillDataSet;

	[SerializeField] private UIToggle m_toggle;

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
	}

	// param set
	public void SetParam(PassiveWindowControl pwc, misaRex.SkillDataSet sds, int classId)
	{
		m_passiveWindowControl = pwc;
		m_skillDataSet = sds;
		m_name.text = sds.m_name.ToString();

		misaRex.GameDataSet gameDataSet = misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET) as misaRex.GameDataSet;
		// The skill tree counts as enabled only when it is enabled globally and the status check
		// for this class also passes.
		bool isEnableSkillTree = gameDataSet.isEnableSkillTree() && gameDataSet.m_myStatus.isSaModeSkillTree(classId);
		m_skillTreeLabel.text = util.Util.getGameMessage(984).ToString() + " " + 
			( (isEnableSkillTree) ? util.Util.getGameMessage(1086) : util.Util.getGameMessage(1085) ).ToString();
		m_skillTreeLabel.color = (isEnableSkillTree) ? new Color(0.0f, 1.0f, 0.0f) : new Color(1.0f, 0.6f, 0.23f);

		m_className.text = util.KanaConv.ConvertToZenkaku(misaRex.GameDataSet.getClassName(classId, true)).ToString();
		m_className.color = (isEnableSkillTree) ? new Color(0.0f, 1.0f, 0.0f) : new Color(1.0f, 0.6f, 0.23f);

		// None hides the inherit label and icon; the other two types set text, outline colour and
		// sprite without changing whether they are active.
		switch(sds.m_inheritType){
		case misaRex.SkillDataSet.InheritType.None:
			m_inheritLabel.gameObject.SetActive(false);
			m_inheritIcon.gameObject.SetActive(false);

			break;
		case misaRex.SkillDataSet.InheritType.Automatic:
			m_inheritLabel.text = util.Util.getGameMessage(2717).ToString();
			m_inheritLabel.effectColor = new Color(0.8f, 0.0f, 0.67f);
			m_inheritIcon.spriteName = "small_icon_01";

			break;
		case misaRex.SkillDataSet.InheritType.Selectable:
			m_inheritLabel.text = util.Util.getGameMessage(2718).ToString();
			m_inheritLabel.effectColor = new Color(0.75f, 0.50f, 0.0f);
			m_inheritIcon.spriteName = "small_icon_02";

			break;
		}
	}

	public void TapItem()
	{
		m_passiveWindowControl.OnClickItem(m_skillDataSet);
	}
}

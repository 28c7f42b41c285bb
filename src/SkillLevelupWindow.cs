/*
 * Previews raising an already-learned skill. The top half shows the current grade from a
 * SkillItem, and the bottom half shows a target entry from the same group, with the points needed
 * to climb from one to the other. SetParam takes the target as an index into the group's skill
 * list and records it in m_si2. TapGradeUp and TapGradeDown move m_si2 one grade and call SetParam
 * again with the matching index. When the skill is already at its group's top grade, the target
 * half is hidden and a warning replaces it.
 */
using UnityEngine;
using misaRex;
using util;

public class SkillLevelupWindow : MonoBehaviour 
{
private const string NUMBER_SPRITE_NAME = "STATUS_";
private const string ICONBASE_COMMAND = "active_normal";
private const string ICONBASE_PASSIVE = "passive_normal";
private const string SUBICON_SELECT = "small_icon_02";
private const string SUBICON_AUTO = "small_icon_01";

[SerializeField] private UISprite m_skillIcon;
[SerializeField] private UILabel m_skillName;
[SerializeField] private UISprite m_inheritIcon;
[SerializeField] private UILabel m_inheritText;
[SerializeField] private UILabel m_description;
[SerializeField] private GameObject m_skillLevel;
[SerializeField] private Skill4Stars m_stars;
[SerializeField] private UILabel m_needPoint;

[SerializeField] private GameObject m_levelupInfo;
[SerializeField] private UILabel m_skillName2;
[SerializeField] private UILabel m_description2;
[SerializeField] private GameObject m_skillLevel2;
[SerializeField] private Skill4Stars m_stars2;
[SerializeField] private UILabel m_warningLabel;
[SerializeField] private UIButton m_selectButton;
[SerializeField] private UIButton m_gradeUpButton;
[SerializeField] private UIButton m_gradeDownButton;
[SerializeField] private UISprite m_gradeUpButtonFlash;
[SerializeField] private UISprite m_gradeDownButtonFlash;

private SkillItem m_si;

public SkillItem SkillItem{ get{ return m_si; } }

SkillTreeDataSet.SkillInfo m_si2;
public SkillTreeDataSet.SkillInfo SkillInfo2{ get{ return m_si2; }}

private int m_totalCost;
public int TotalCost{ get{ return m_totalCost; } }

// Use this for initialization
void Start () {
}

// Update is called once per frame
void Update () {
	
}

/// <summary>
/// gradePlus is a list index, so it equals the target level minus one; the tap handlers pass
/// m_si2.m_level - 1.
/// </summary>
public void SetParam(SkillItem si, int gradePlus)
{
m_si = si;

GameDataSet gd = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

m_skillIcon.transform.parent.gameObject.GetComponent<UISprite>().spriteName = (si.GroupInfo.m_passiveType == SkillTreeDataSet.PassiveType.FALSE)?ICONBASE_COMMAND:ICONBASE_PASSIVE;
m_skillName.text = si.SkillName;
m_description.gameObject.GetComponent<WLUIWrapText>().SetMessage(si.SkillDescription);
m_skillIcon.spriteName = GuiImage.getItemIconSpriteName(si.IconNo);

m_inheritIcon.gameObject.SetActive(si.IsSucc);
m_inheritText.gameObject.SetActive(si.IsSucc);

if( si.IsSucc )
{
if( si.SkillInfo.m_passiveType == SkillTreeDataSet.PassiveType.TRUE )
{
m_inheritIcon.spriteName = SUBICON_AUTO;
m_inheritText.text = Util.getGameMessage( 2611 ).ToString();
m_inheritText.color = new Color( 1.0f, 0.5f, 1.0f );
}
else
{
m_inheritIcon.spriteName = SUBICON_SELECT;
m_inheritText.text = Util.getGameMessage( 2612 ).ToString();
m_inheritText.color = new Color( 1.0f, 0.75f, 0.0f );
}
}

if( si.SkillInfo.m_level > 0 && si.GroupInfo.m_maxLevel > 1 )
{
m_skillLevel.SetActive(true);
m_stars.SetStars(si.SkillInfo.m_level, false);
}
else
{
m_skillLevel.SetActive(false);
}

if( si.GroupInfo.m_maxLevel > si.SkillInfo.m_level )
{
m_levelupInfo.SetActive(true);

SkillTreeDataSet.SkillInfo newSkill = si.GroupInfo.m_skillList[gradePlus];
m_si2 = newSkill;

m_skillName2.text = newSkill.m_skillName.ToString();
m_description2.gameObject.GetComponent<WLUIWrapText>().SetMessage(newSkill.m_exposition.ToString());
m_skillLevel2.SetActive(true);
m_stars2.SetStars(m_si2.m_level, true);

m_totalCost = 0;
// Only grades above the current one are charged, e.g. current level 2 and target level 4 add
// entries 2 and 3, which hold levels 3 and 4.
for( int i=si.SkillInfo.m_level; i<m_si2.m_level; i++ )
{
SkillTreeDataSet.SkillInfo info = si.GroupInfo.m_skillList[i];
m_totalCost += info.m_needPoint;
}

bool availableCost = m_totalCost <= gd.m_myStatus.m_leftSkillStPoint;
// Same total / remaining layout as the learning window, with the remaining count color-tagged when
// the cost exceeds it.
m_needPoint.text = "" + m_totalCost + " / " + (availableCost?"":"[ff7d18]") + gd.m_myStatus.m_leftSkillStPoint;

m_warningLabel.gameObject.SetActive(false);
m_selectButton.isEnabled = availableCost;

m_gradeUpButton.isEnabled = ( si.GroupInfo.m_maxLevel > m_si2.m_level );
m_gradeUpButtonFlash.enabled = m_gradeUpButton.isEnabled;
// Lowering stops one grade above the current level, so the preview can never target the grade
// already held.
m_gradeDownButton.isEnabled = ( m_si2.m_level > si.SkillInfo.m_level + 1 );
m_gradeDownButtonFlash.enabled = m_gradeDownButton.isEnabled;
}
else
{
m_needPoint.text = "0";

m_warningLabel.gameObject.SetActive(true);
m_levelupInfo.SetActive(false);
// Single-level groups also hide the current stars; groups with more levels show a different
// message instead.
if( si.GroupInfo.m_maxLevel == 1 )
{
m_warningLabel.text = Util.getGameMessage( 2620 ).ToString();
m_skillLevel.SetActive(false);
}
else
{
m_warningLabel.text = Util.getGameMessage( 2621 ).ToString();
m_skillLevel2.SetActive(true);
}
m_selectButton.isEnabled = false;
}
}

public void TapGradeUp()
{
if( m_si.GroupInfo.m_maxLevel > m_si2.m_level )
{
SkillSphereController.PlaySound(0);
// Reading index m_si2.m_level gives the next grade, and passing its level minus one makes SetParam
// re-read that same entry.
m_si2 = m_si.GroupInfo.m_skillList[m_si2.m_level];
SetParam( m_si, m_si2.m_level - 1 );
}
}

public void TapGradeDown()
{
// This follows the same rule as the disabled down button: the target must be above current level
// plus one before it steps down to index level-2.
if( m_si.SkillInfo.m_level < m_si2.m_level -1 )
{
SkillSphereController.PlaySound(1);
m_si2 = m_si.GroupInfo.m_skillList[m_si2.m_level-2];
SetParam( m_si, m_si2.m_level - 1 );
}
}

}

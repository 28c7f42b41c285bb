/*
 * Fills the learn-a-skill panel from a SkillItem: name, icon, inheritance badge, stars, the summed
 * point cost against the player's remaining points, and a scrollable list of condition rows built
 * from a prefab. SetParam reads the shared game data for the current class's tree and status. It
 * enables the select button only when every condition holds and the points suffice. TapGradeUp and
 * TapGradeDown step a cloned preview through the group's entries and re-run SetParam in preview
 * mode, while the tile the panel was opened for stays in m_si.
 */
using UnityEngine;
using misaRex;
using util;

public class SkillLearningWindow : MonoBehaviour {

private const string NUMBER_SPRITE_NAME = "STATUS_";
private const string CONDITION_OK = "DEGREE_TAG_00";
private const string CONDITION_NG = "DEGREE_TAG_01";
private const string ICONBASE_COMMAND = "active_normal";
private const string ICONBASE_PASSIVE = "passive_normal";
private const string SUBICON_SELECT = "small_icon_02";
private const string SUBICON_AUTO = "small_icon_01";
private const string PREFAB_CONDITIONITEM = "prefabs/ixsavioNGUI/SkillSphere/ConditionItem";

[SerializeField] private UISprite m_skillIcon;
[SerializeField] private UILabel m_skillName;
[SerializeField] private UISprite m_inheritIcon;
[SerializeField] private UILabel m_inheritText;
[SerializeField] private UILabel m_description;
[SerializeField] private GameObject m_skillLevel;
[SerializeField] private Skill4Stars m_stars;
[SerializeField] private UILabel m_needPoint;
[SerializeField] private Transform m_conditionListRoot;
[SerializeField] private UIScrollBar m_conditionListBar;
[SerializeField] private UISprite m_conditionTitle;

[SerializeField] private UIButton m_selectButton;
[SerializeField] private UIButton m_gradeUpButton;
[SerializeField] private UIButton m_gradeDownButton;
[SerializeField] private UISprite m_gradeUpButtonFlash;
[SerializeField] private UISprite m_gradeDownButtonFlash;

/// <summary>
/// m_si is the tile the panel was opened for and is only replaced when newGrade is false;
/// m_newSkillItem is the grade currently previewed, and it is what the SkillItem property returns.
/// </summary>
private SkillItem m_si;
public SkillItem SkillItem{ get{ return m_newSkillItem; }}

private SkillItem m_newSkillItem;

private bool m_canLearn;

private int m_totalCost;
public int TotalCost{ get{ return m_totalCost;} }

private UIGrid m_conditionGrid;

// Use this for initialization
void Start () {
// The cached grid stays null until Start runs, which is why Update checks it before use.
m_conditionGrid = m_conditionListRoot.GetComponent<UIGrid>();
}

// Update is called once per frame
void Update () {

// m_conditionGrid.Reposition() が効かないのでアップデートで対応
if( m_conditionGrid != null ) m_conditionGrid.transform.localPosition = Vector3.zero;

}

public void SetParam(SkillItem si, bool canLearn, bool newGrade = false)
{
if( !newGrade )
{
m_si = si;
m_newSkillItem = si;
}
else
{
m_newSkillItem = si;
}
m_canLearn = canLearn;

GameDataSet gd = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
SkillTreeDataSet tree = gd.m_skillTreeData;
SkillTreeDataSet.ClassSkillTreeDataSet classTree = tree.getClassSkillTreeData(gd.m_myClass);
SkillTreeStatus.ClassSkillTreeStatus classStatus = gd.m_skillTreeStatus.getClassTreeStatus(gd.m_myClass);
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
m_stars.SetStars(si.SkillInfo.m_level, true);

// The grade buttons are only refreshed here; for an unlearned or single-level skill they keep
// whatever state the previous call left.
m_gradeUpButton.isEnabled = ( si.GroupInfo.m_maxLevel > si.SkillInfo.m_level );
m_gradeUpButtonFlash.enabled = m_gradeUpButton.isEnabled;
m_gradeDownButton.isEnabled = ( si.SkillInfo.m_level > 1 );
m_gradeDownButtonFlash.enabled = m_gradeDownButton.isEnabled;
}
else
{
m_skillLevel.SetActive(false);
}

m_totalCost = 0;
// The cost sums needPoint over the group's first m_level entries, e.g. level 3 adds entries 0, 1
// and 2, so it covers every grade up to the one shown.
for( int i=0; i<si.SkillInfo.m_level; i++ )
{
SkillTreeDataSet.SkillInfo info = m_newSkillItem.GroupInfo.m_skillList[i];
m_totalCost += info.m_needPoint;
}

bool availableCost = m_totalCost <= gd.m_myStatus.m_leftSkillStPoint;
// Shown as total / remaining, with an NGUI color tag before the remaining count when it is
// smaller, e.g. cost 12 with 10 left gives "12 / [ff7d18]10".
m_needPoint.text = "" + m_totalCost + " / " + (availableCost?"":"[ff7d18]") + (gd.m_myStatus.m_leftSkillStPoint);

// Old rows are destroyed and the view is reset before rebuilding, so rows from the previous skill
// or grade don't pile up.
NGUITools.DestroyChildren(m_conditionListRoot);

UIGrid grid = m_conditionListRoot.GetComponent<UIGrid>();
UIScrollView scrollView = m_conditionListRoot.transform.parent.GetComponent<UIScrollView>();

grid.Reposition();
scrollView.ResetPosition();

Object m_conditionItemPrefab = Resources.Load(PREFAB_CONDITIONITEM);

// 必要レベル
if( si.SkillInfo.m_needSkillRank > 0 )
{
GameObject newItem = NGUITools.AddChild(m_conditionListRoot.gameObject, (GameObject)m_conditionItemPrefab);
SkillConditionItem i = newItem.GetComponent<SkillConditionItem>();
i.SetParam( (gd.m_myStatus.GetSkillLevel() >= si.SkillInfo.m_needSkillRank), Util.getGameMessage(2613).ToString().Replace("<SKILLRANK>", "" + si.SkillInfo.m_needSkillRank) );

}

// 習得済みスキルが必要
foreach( int needId in si.SkillInfo.m_needSkillIdList )
{
// A required id missing from this class's tree adds no row at all; one that exists counts as met
// only when its status exists with a level above zero.
if( classTree.getSkillInfo(needId) != null )
{
GameObject newItem = NGUITools.AddChild(m_conditionListRoot.gameObject, (GameObject)m_conditionItemPrefab);
SkillConditionItem i = newItem.GetComponent<SkillConditionItem>();
SkillTreeStatus.SkillStatus ss = classStatus.getSkillStatus(needId);
i.SetParam( (ss != null && ss.m_level > 0), Util.getGameMessage(2614).ToString().Replace("<SKILLNAME>", classTree.getSkillInfo(needId).m_skillName.ToString()) );
}
}

// 必要クエスト
foreach( SkillTreeDataSet.QuestInfo quest in si.SkillInfo.m_needQuestIdList )
{
GameObject newItem = NGUITools.AddChild(m_conditionListRoot.gameObject, (GameObject)m_conditionItemPrefab);
SkillConditionItem i = newItem.GetComponent<SkillConditionItem>();
// A quest counts as cleared only when the map holds its id with a value above zero; the negated
// flag goes in as the row's third argument.
bool cleared = (classStatus.m_questIdMap.ContainsKey(quest.m_questId) && classStatus.m_questIdMap[quest.m_questId] > 0);
i.SetParam( cleared, Util.getGameMessage(2615).ToString().Replace("<QUEST>", quest.m_questTitle.ToString()), !cleared );
}

// ツリーが繋がっているか
// 既に習得済み
if( !canLearn )
{
// When canLearn is false, one unmet row with a fixed message is always added, so the list is never
// empty for such a skill.
GameObject newItem = NGUITools.AddChild(m_conditionListRoot.gameObject, (GameObject)m_conditionItemPrefab);
SkillConditionItem i = newItem.GetComponent<SkillConditionItem>();
i.SetParam( false, Util.getGameMessage(2616).ToString() );
}

// Repositioning after all rows are added, then zeroing the bar, puts the scroll back at its start
// for the new list.
grid.Reposition();
scrollView.UpdateScrollbars();
m_conditionListBar.value = 0.0f;

// 習得条件OK/NGの判定
UILabel title = m_conditionTitle.gameObject.GetComponentInChildren<UILabel>();

// The controller's condition check and canLearn must both pass; even then the select button also
// needs enough points, and the NG branch always disables it.
if( SkillSphereController.CheckCondition( si.SkillInfo.m_skillId ) && canLearn )
{
m_conditionTitle.spriteName = CONDITION_OK;
title.text = Util.getGameMessage(2618).ToString();
title.color = new Color(0.0f, 1.0f, 0.0f);
title.effectColor = new Color(0.0f, 0.5f, 0.0f);
title.gameObject.GetComponent<TweenColor>().enabled = true;
m_selectButton.isEnabled = availableCost;
}
else
{
m_conditionTitle.spriteName = CONDITION_NG;
title.text = Util.getGameMessage(2619).ToString();
title.color = new Color(1.0f, 0.7f, 0.0f);
title.effectColor = new Color(0.69f, 0.34f, 0.0f);
title.gameObject.GetComponent<TweenColor>().enabled = false;
m_selectButton.isEnabled = false;
}
}

public void TapGradeUp()
{
if( m_si.GroupInfo.m_maxLevel > m_newSkillItem.SkillInfo.m_level )
{
SkillSphereController.PlaySound(0);
// Entries are indexed by level minus one, so m_skillList[level] is the next grade, e.g. level 2
// reads index 2, which holds level 3.
SkillTreeDataSet.SkillInfo newSkill = m_newSkillItem.GroupInfo.m_skillList[m_newSkillItem.SkillInfo.m_level];
// The preview is a clone updated with weak=true and then shown through SetParam with
// newGrade=true, so m_si is left untouched.
SkillItem newItem = m_newSkillItem.Clone();

newItem.SetParam( newSkill, m_newSkillItem.GroupInfo, m_newSkillItem.m_enable, m_newSkillItem.m_ils, true );

SetParam( newItem, m_canLearn, true );
}
}

public void TapGradeDown()
{
if( 1 < m_newSkillItem.SkillInfo.m_level )
{
SkillSphereController.PlaySound(1);
// Index level-2 is the grade below, e.g. level 3 reads index 1, which holds level 2; the guard
// keeps level at 2 or more, so the index is never negative.
SkillTreeDataSet.SkillInfo newSkill = m_newSkillItem.GroupInfo.m_skillList[m_newSkillItem.SkillInfo.m_level-2];
SkillItem newItem = m_newSkillItem.Clone();

newItem.SetParam( newSkill, m_newSkillItem.GroupInfo, m_newSkillItem.m_enable, m_newSkillItem.m_ils, true );

SetParam( newItem, m_canLearn, true );
}
}

}

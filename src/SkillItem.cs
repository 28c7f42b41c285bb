/*
 * Drives one skill tile. SetParam copies a skill entry and its group into cached fields that the
 * learning and level-up windows read back. It then lays out the tile's widgets from the group's
 * passive type and hands coloring to SetEnable. SetFlash and SetEnableFrame only rescale optional
 * highlight objects. Clone plus a weak SetParam let a caller derive a preview for another grade
 * without rebuilding the tile's layout.
 */
using UnityEngine;

public class SkillItem : MonoBehaviour {

private const string ICONBASE_COMMAND = "active_normal";
private const string ICONBASE_PASSIVE = "passive_normal";
private const string SUBICON_SELECT = "small_icon_02";
private const string SUBICON_AUTO = "small_icon_01";

private string m_skillNameString;
public string SkillName{ get{ return m_skillNameString; } }

[SerializeField] private UISprite m_skillNameBG;
[SerializeField] private UILabel m_skillName;

[SerializeField] private UISprite m_skillSprite;

[SerializeField] private GameObject m_flash;
[SerializeField] private UISprite m_subIcon;
[SerializeField] private UITexture m_frameEnableLearn;

private string m_description;
public string SkillDescription{ get{ return m_description; }}

private bool m_isSucc;
public bool IsSucc{ get{ return m_isSucc; }}

private int m_iconNo;
public int IconNo{ get{ return m_iconNo; }}

public SkillTreeDataSet.SkillInfo m_info;
public SkillTreeDataSet.SkillInfo SkillInfo{ get{ return m_info; }}

private SkillTreeDataSet.GroupInfo m_grpInfo;
public SkillTreeDataSet.GroupInfo GroupInfo{ get{ return m_grpInfo; }}

[SerializeField] private Skill4Stars m_stars;

[SerializeField] private UISprite m_shadow;

public bool m_enable = false;
public SkillSphereController.IconLearnStatus m_ils = SkillSphereController.IconLearnStatus.Disable;

/// <summary>
/// MemberwiseClone makes a shallow copy: the copy points at the same serialized widgets as this
/// tile, so anything later written through them also shows on this tile.
/// </summary>
public SkillItem Clone()
{
SkillItem ret = (SkillItem)(this.MemberwiseClone());
return ret;
}

// Use this for initialization
void Start () {
	
}

// Update is called once per frame
void Update () {
	
}

/// <summary>
/// With weak=true only the cached data is updated; the icon sprite, sub-icon, name label, stars,
/// base sprite, layout and SetEnable are skipped.
/// </summary>
public void SetParam(SkillTreeDataSet.SkillInfo info,
                     SkillTreeDataSet.GroupInfo grpInfo,
                     bool enable,
                     SkillSphereController.IconLearnStatus ils,
                     bool weak = false)
{
m_skillNameString = info.m_skillName.ToString();
m_enable = enable;
m_info = info;
m_grpInfo = grpInfo;
if( !weak )
m_skillName.text = m_skillNameString;

// The icon number is shifted down by one and clamped at zero before the fixed base is added, e.g.
// m_iconNo 5 gives 210004, while 0 and 1 both give 210000.
int iconNo = info.m_iconNo - 1;
if( iconNo < 0 ) iconNo = 0;
m_iconNo = 210000 + iconNo;
if( !weak )
m_skillSprite.spriteName = GuiImage.getItemIconSpriteName(m_iconNo);
m_isSucc = info.m_isSuccession;
if( !weak )
m_subIcon.enabled = m_isSucc;

if( m_isSucc && !weak )
{
// A passive type other than the three tested here leaves the sub-icon with whatever sprite name it
// had before.
if( grpInfo.m_passiveType == SkillTreeDataSet.PassiveType.TRUE )
m_subIcon.spriteName = SUBICON_AUTO;
else if( grpInfo.m_passiveType == SkillTreeDataSet.PassiveType.TRUE_SUCCESSION ||
         grpInfo.m_passiveType == SkillTreeDataSet.PassiveType.FALSE )
m_subIcon.spriteName = SUBICON_SELECT;
}

m_description = info.m_exposition.ToString();

if( !weak )
{
if( grpInfo.m_maxLevel > 1 )
{
m_stars.gameObject.SetActive(true);
m_stars.SetStars(info.m_level, false);
}
else
{
m_stars.gameObject.SetActive(false);
}

UISprite r = gameObject.GetComponent<UISprite>();
// Command skills (passive type FALSE) get the 78-unit base and lower offsets for the name plate
// and stars; every other type gets the 58-unit base and higher offsets.
m_shadow.spriteName = r.spriteName = (grpInfo.m_passiveType == SkillTreeDataSet.PassiveType.FALSE)?ICONBASE_COMMAND:ICONBASE_PASSIVE;
m_shadow.height = r.height = m_shadow.width = r.width = (grpInfo.m_passiveType == SkillTreeDataSet.PassiveType.FALSE)?78:58;
m_skillNameBG.transform.localPosition = new Vector3(0,(grpInfo.m_passiveType == SkillTreeDataSet.PassiveType.FALSE)?-55:-47,0);
m_stars.transform.localPosition = new Vector3(-8.0f,(grpInfo.m_passiveType == SkillTreeDataSet.PassiveType.FALSE)?-35:-27,0);

SetEnable(enable, ils);
}
}

public void SetFlash(bool f, float scale)
{
if( m_flash == null ) return;
m_flash.SetActive(f);
m_flash.transform.localScale = Vector3.one * scale;
}

public void SetEnableFrame(float scale)
{
if( m_frameEnableLearn != null ) m_frameEnableLearn.transform.localScale = Vector3.one * scale;
}

public void SetEnable(bool f, SkillSphereController.IconLearnStatus ils)
{
GetComponent<UISprite>().color = f?Color.white:Color.gray;
m_skillNameBG.color = f?Color.white:Color.gray;

// Three looks result: an enabled tile or status Disable shows no frame; DisableButConnected shows
// an orange frame with gray text; any other status shows a green frame with a light-green name.
if( ils == SkillSphereController.IconLearnStatus.Disable || f == true )
{
m_frameEnableLearn.gameObject.SetActive(false);
m_skillSprite.color = f?Color.white:Color.gray;
m_skillName.color = f?Color.white:Color.gray;
}
else
{
m_frameEnableLearn.gameObject.SetActive(true);
if( ils == SkillSphereController.IconLearnStatus.DisableButConnected )
{
m_frameEnableLearn.color = new Color(1.0f, 0.5f, 0.0f);
m_skillSprite.color = Color.gray;
m_skillName.color = Color.gray;
}
else
{
m_frameEnableLearn.color = new Color(0.0f, 1.0f, 0.0f);
m_skillSprite.color = Color.gray;
m_skillName.color = new Color(0.5f, 1.0f, 0.5f);
}
}
}

}

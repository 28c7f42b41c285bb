/*
 * Fills the second ability page of the player status screen. setStatus copies each stat of a
 * PlayerDataSet into its number sprite. For three min–max pairs it first shifts the max sprite's
 * left anchor by the max value's digit width, then writes both values. initialize shows or hides
 * the help buttons. The three help handlers lazily open one shared help window from a prefab and
 * differ only in the description message they pass, while release destroys that window so the next
 * help click builds a new one.
 */
using misaRex;
using eqUI;
using UnityEngine;
using util;

/// <summary>
/// プレイヤーステータス 特殊能力2画面
/// </summary>
public class PlayerStatusCapability2 : MonoBehaviour
{
	/// <summary>
	/// Width in pixels allowed per digit when shifting a range's max number; the anchor offset is
	/// the digit count times this value.
	/// </summary>
	private const int NUM_SIZE = 16;
	[SerializeField]
	private WLUINumberSprite m_guardNum;
	[SerializeField]
	private WLUINumberSprite m_hitNum;
	[SerializeField]
	private WLUINumberSprite m_healNum;
	[SerializeField]
	private WLUINumberSprite m_pcritNum;
	[SerializeField]
	private WLUINumberSprite m_mcritNum;
	[SerializeField]
	private WLUINumberSprite m_castNum;
	[SerializeField]
	private WLUINumberSprite m_critNum;
	[SerializeField]
	private WLUINumberSprite m_sleepNum;
	[SerializeField]
	private WLUINumberSprite m_stunNum;
	[SerializeField]
	private WLUINumberSprite m_poisonNum;
	[SerializeField]
	private WLUINumberSprite m_silenceNum;
	[SerializeField]
	private WLUINumberSprite m_rootNum;
	[SerializeField]
	private WLUINumberSprite m_snareNum;
	[SerializeField]
	private WLUINumberSprite m_physNum;
	[SerializeField]
	private WLUINumberSprite m_magNum;
	[SerializeField]
	private WLUINumberSprite m_fireNum;
	[SerializeField]
	private WLUINumberSprite m_windNum;
	[SerializeField]
	private WLUINumberSprite m_waterNum;
	[SerializeField]
	private WLUINumberSprite m_earthNum;
	[SerializeField]
	private WLUINumberSprite m_holyNum;
	[SerializeField]
	private WLUINumberSprite m_darkNum;
	[SerializeField]
	private WLUINumberSprite m_defMuitNum;
	/// <summary>
	/// Element 0 shows the minimum and element 1 the maximum of each pair; setStatus re-anchors
	/// only element 1.
	/// </summary>
	[SerializeField]
	private WLUINumberSprite[] m_dcritLeftNums = new WLUINumberSprite[2];
	[SerializeField]
	private WLUINumberSprite[] m_mcritMultNums = new WLUINumberSprite[2];
	[SerializeField]
	private WLUINumberSprite[] m_guardMultNums = new WLUINumberSprite[2];
	[SerializeField]
	private GameObject[] m_helpButtonObj = new GameObject[3];
	[SerializeField]
	private GameObject m_commonHelpWindowPrefab;
	/// <summary>
	/// Help window instance shared by all three help handlers; it is null until the first
	/// successful open and again after release.
	/// </summary>
	private GameObject m_commonHelpObj;
	private CommonHelpWindowControl m_commonHelpWindow;

	/// <summary>
	/// Shows or hides every help button in m_helpButtonObj together.
	/// </summary>
	public void initialize(bool enableHelp)
	{
		foreach (GameObject helpButton in m_helpButtonObj)
		{
			helpButton.SetActive(enableHelp);
		}
	}

	public bool disp { set { this.gameObject.SetActive(value); } }

	/// <summary>
	/// Every single value is passed with passive 0, so none of them gets the MAX style from
	/// setPoint.
	/// </summary>
	public void setStatus(PlayerDataSet dataSet)
	{
		// 右側
		setPoint(m_guardNum, dataSet.m_guard, 0);
		setPoint(m_hitNum, dataSet.m_hit, 0);
		setPoint(m_healNum, dataSet.m_heal, 0);
		setPoint(m_pcritNum, dataSet.m_pcrit, 0);
		setPoint(m_mcritNum, dataSet.m_mcrit, 0);
		setPoint(m_castNum, dataSet.GetCastingSpeed(), 0);
		setPoint(m_critNum, dataSet.m_rstCritical, 0);
		setPoint(m_sleepNum, dataSet.m_rstSleep, 0);
		setPoint(m_stunNum, dataSet.m_rstStun, 0);
		setPoint(m_poisonNum, dataSet.m_rstPoison, 0);
		setPoint(m_silenceNum, dataSet.m_rstSilence, 0);
		setPoint(m_rootNum, dataSet.m_rstRoot, 0);
		setPoint(m_snareNum, dataSet.m_rstSnare, 0);
		setPoint(m_physNum, dataSet.m_rstPhysical, 0);
		setPoint(m_magNum, dataSet.m_rstMagic, 0);
		setPoint(m_fireNum, dataSet.m_rstFire, 0);
		setPoint(m_windNum, dataSet.m_rstWind, 0);
		setPoint(m_waterNum, dataSet.m_rstWater, 0);
		setPoint(m_earthNum, dataSet.m_rstEarth, 0);
		setPoint(m_holyNum, dataSet.m_rstHoly, 0);
		setPoint(m_darkNum, dataSet.m_rstDark, 0);
		setPoint(m_defMuitNum, dataSet.m_defEffect, 0);
		// 範囲数値
		int left = dataSet.m_pcritDmgRateMax.ToString().Length * NUM_SIZE;
		// The max number is moved left by its digit width before it is written. For example, a max
		// of 150 gives 3 digits, left 48 and an absolute left anchor of -48; the % postfix is not
		// counted. ResetAnchors and UpdateAnchors apply the new offset right away.
		UIWidget widget = m_dcritLeftNums[1].gameObject.GetComponent<UIWidget>();
		widget.leftAnchor.absolute = -left;
		widget.ResetAnchors();
		widget.UpdateAnchors();
		setPoint(m_dcritLeftNums[0], dataSet.m_pcritDmgRateMin, 0, "%");
		setPoint(m_dcritLeftNums[1], dataSet.m_pcritDmgRateMax, 0, "%");
		left = dataSet.m_mcritDmgRateMax.ToString().Length * NUM_SIZE;
		widget = m_mcritMultNums[1].gameObject.GetComponent<UIWidget>();
		widget.leftAnchor.absolute = -left;
		widget.ResetAnchors();
		widget.UpdateAnchors();
		setPoint(m_mcritMultNums[0], dataSet.m_mcritDmgRateMin, 0, "%");
		setPoint(m_mcritMultNums[1], dataSet.m_mcritDmgRateMax, 0, "%");
		left = dataSet.m_guardEffectMax.ToString().Length * NUM_SIZE;
		widget = m_guardMultNums[1].gameObject.GetComponent<UIWidget>();
		// The guard effect pair subtracts an extra 10 pixels, so a max of 25 gives -10 - 32 = -42.
		// Its values are written without a % postfix.
		widget.leftAnchor.absolute = -10 - left;
		widget.ResetAnchors();
		widget.UpdateAnchors();
		setPoint(m_guardMultNums[0], dataSet.m_guardEffectMin, 0);
		setPoint(m_guardMultNums[1], dataSet.m_guardEffectMax, 0);
	}

	/// <summary>
	/// Writes the value with no postfix.
	/// </summary>
	public void setPoint(WLUINumberSprite numberSprite, int point, int passive)
	{
		setPoint(numberSprite, point, passive, string.Empty);
	}

	public void setPoint(WLUINumberSprite numberSprite, int point, int passive, string postfix)
	{
		string number = $"{point}{postfix}";
		// The sprite text is the integer followed by the postfix, so 35 and % give "35%". A
		// positive passive selects the MAX style, while zero or less passes an empty style.
		numberSprite.SetNumber(number, "STATUS", (passive > 0) ? "MAX" : string.Empty);
	}

	/// <summary>
	/// Destroys the help window if one exists and clears the reference, so the next help click
	/// builds a new one; m_commonHelpWindow is reassigned on that rebuild.
	/// </summary>
	public void release()
	{
		// ヘルプウィンドウ破棄
		if (m_commonHelpObj != null)
		{
			GameObject.Destroy(m_commonHelpObj);
			m_commonHelpObj = null;
		}
	}

	/// <summary>
	/// 命中 回避 行動速度ヘルプを開く
	/// </summary>
	public void OnClickHelp()
	{
		// The key text is message 2380 in all three handlers; this one pairs it with description
		// 2383.
		string contentKey = util.Util.getGameMessage(2380).ToString();
		string contentDesc = util.Util.getGameMessage(2383).ToString();
		// The window is created only once and then reused; later clicks from any of the three
		// handlers only call Open with new text.
		if (m_commonHelpObj == null)
		{
			// プレハブ生成
			m_commonHelpObj = WLUITools.OpenPrefab(this.gameObject, m_commonHelpWindowPrefab, true, true, 100);
			if (m_commonHelpObj != null)
			{
				m_commonHelpWindow = m_commonHelpObj.GetComponent<CommonHelpWindowControl>();
			}
			else
			{
				// If the prefab could not be opened, the error is logged and nothing is shown. The
				// reference stays null, so the next click tries again.
				belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOGTYPE.error, m_commonHelpWindowPrefab.name + " load error!");
				return;
			}
		}
		// Opens with title message 2667 and a scale transition.
		m_commonHelpWindow.Open(util.Util.getGameMessage(2667).ToString(), contentKey, contentDesc, CommonHelpWindowControl.Transition.Scale, true);
	}

	/// <summary>
	/// 耐性・異常耐性ヘルプを開く
	/// </summary>
	public void OnClickHelpRegist()
	{
		string contentKey = util.Util.getGameMessage(2380).ToString();
		// Same flow as OnClickHelp, with description message 2384.
		string contentDesc = util.Util.getGameMessage(2384).ToString();
		if (m_commonHelpObj == null)
		{
			// プレハブ生成
			m_commonHelpObj = WLUITools.OpenPrefab(this.gameObject, m_commonHelpWindowPrefab, true, true, 100);
			if (m_commonHelpObj != null)
			{
				m_commonHelpWindow = m_commonHelpObj.GetComponent<CommonHelpWindowControl>();
			}
			else
			{
				belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOGTYPE.error, m_commonHelpWindowPrefab.name + " load error!");
				return;
			}
		}
		m_commonHelpWindow.Open(util.Util.getGameMessage(2667).ToString(), contentKey, contentDesc, CommonHelpWindowControl.Transition.Scale, true);
	}

	/// <summary>
	/// 属性値 成長タイプ ヘルプを開く
	/// </summary>
	public void OnClickHelpAttribute()
	{
		string contentKey = util.Util.getGameMessage(2380).ToString();
		// Same flow as OnClickHelp, with description message 2385.
		string contentDesc = util.Util.getGameMessage(2385).ToString();
		if (m_commonHelpObj == null)
		{
			// プレハブ生成
			m_commonHelpObj = WLUITools.OpenPrefab(this.gameObject, m_commonHelpWindowPrefab, true, true, 100);
			if (m_commonHelpObj != null)
			{
				m_commonHelpWindow = m_commonHelpObj.GetComponent<CommonHelpWindowControl>();
			}
			else
			{
				belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOGTYPE.error, m_commonHelpWindowPrefab.name + " load error!");
				return;
			}
		}
		m_commonHelpWindow.Open(util.Util.getGameMessage(2667).ToString(), contentKey, contentDesc, CommonHelpWindowControl.Transition.Scale, true);
	}
}

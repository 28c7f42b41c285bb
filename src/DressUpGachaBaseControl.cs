/*
 * Shared base for dress-up gacha pages. It holds serialized NGUI labels, buttons and a scroll
 * widget, and its setters each show or hide one piece and fill its text, skipping any reference
 * left unassigned. Tutorial mode is read from and written to the DressUpGachaControl in m_duCtrl.
 * Several setters disable buttons or drag-scrolling while that mode is anything but NONE.
 * ResizeScrollWidget fits the scroll widget's height to its active children after content changes,
 * and FinishedGachaTutorial turns back on everything the tutorial gate switched off.
 */
using UnityEngine;

public class DressUpGachaBaseControl : MonoBehaviour {

	[SerializeField]
	protected DressUpGachaControl m_duCtrl = null;

	/// <summary>
	/// Derived pages notify this object by SendMessage when they are enabled.
	/// </summary>
	[SerializeField]
	protected GameObject m_owner = null;
	/// <summary>
	/// Its active children define the scrollable content; ResizeScrollWidget sets its height, and
	/// FinishedGachaTutorial re-enables drag on it and on its children.
	/// </summary>
	[SerializeField]
	protected UIWidget m_scrollWidget = null;

	[SerializeField]
	protected UILabel m_gachaTitleLabel = null;
	[SerializeField]
	protected UILabel m_expireLabel = null;
	[SerializeField]
	protected UILabel m_giftTextLabel = null;

	[SerializeField]
	protected GachaSilverStarControl m_silverStarControl = null;
	/// <summary>
	/// Hidden both when silver stars are disabled and when the full star control is shown; nothing
	/// in this class turns it on.
	/// </summary>
	[SerializeField]
	protected GameObject m_sliverStarCompact = null;

	[SerializeField]
	protected UILabel m_pointLabel = null;
	[SerializeField]
	protected UISprite m_pointGetButton = null;
	/// <summary>
	/// Container for m_gachaPointLabel; UpdateGachaPoint writes text only while both are active
	/// themselves.
	/// </summary>
	[SerializeField]
	protected GameObject m_gachaPoint = null;
	[SerializeField]
	protected UILabel m_gachaPointLabel = null;

	[SerializeField]
	protected UILabel m_collectionLabel = null;
	[SerializeField]
	protected GachaCollectionControl m_collectionControl = null;

	/// <summary>
	/// SetupPlayButton decides which of these five play buttons are visible.
	/// </summary>
	[SerializeField]
	protected GameObject m_playButton = null;
	[SerializeField]
	protected GameObject m_playOneButton = null;
	[SerializeField]
	protected GameObject m_playBulkButton = null;
	[SerializeField]
	protected GameObject m_playGachaPointButton = null;
	[SerializeField]
	protected GameObject m_playLotteryButton = null;

	[SerializeField]
	protected GameObject m_pageDownArrow = null;
	/// <summary>
	/// Receives the viewport and content heights after each resize.
	/// </summary>
	[SerializeField]
	protected GachaPageScrollTweenControl m_pageScrollTweenControl = null;

	/// <summary>
	/// チュートリアルモードを取得
	/// </summary>
	protected DressUpGachaControl.TutorialMode tutorialMode
	{
		// With no DressUpGachaControl assigned, reads report NONE, so every tutorial gate in this
		// class stays open.
		get
		{
			if(null != m_duCtrl){
				return m_duCtrl.GetTutorialMode();
			}
			return DressUpGachaControl.TutorialMode.NONE;
		}
		// Writes are dropped when m_duCtrl is unassigned.
		set
		{
			if(null != m_duCtrl){
				m_duCtrl.SetTutorialMode(value);
			}
		}
	}
	

	public void SetGachaTitle(string text)
	{
		if(null != m_gachaTitleLabel){
			m_gachaTitleLabel.text = text;
		}
	}
	public void SetDisableExpire()
	{
		if(null != m_expireLabel){
			WLUITools.SetObjActive(m_expireLabel, false);
		}
	}
	public void SetExpireText(string expireText)
	{
		if(null != m_expireLabel){
			WLUITools.SetObjActive(m_expireLabel, true);
			m_expireLabel.text = expireText;
		}
	}
	public void SetDisableGift()
	{
		if(null != m_giftTextLabel){
			WLUITools.SetObjActive(m_giftTextLabel, false);
		}
	}
	public void SetGiftText(string text)
	{
		if(null != m_giftTextLabel){
			WLUITools.SetObjActive(m_giftTextLabel, true);
			m_giftTextLabel.text = text;
		}
	}
	public void SetDisableSliverStar()
	{
		if(null != m_silverStarControl){
			WLUITools.SetObjActive(m_silverStarControl, false);
		}
		if(null != m_sliverStarCompact){
			WLUITools.SetObjActive(m_sliverStarCompact, false);
		}
	}
	/// <summary>
	/// Shows the full silver star control and hides the compact one; canBonusExchange is passed
	/// through unchanged.
	/// </summary>
	public void SetSilverStarNum(int num, int canBonusExchange)
	{
		if(null != m_silverStarControl){
			WLUITools.SetObjActive(m_silverStarControl, true);
			m_silverStarControl.SetStarNum(num, canBonusExchange);
		}
		if(null != m_sliverStarCompact){
			WLUITools.SetObjActive(m_sliverStarCompact, false);
		}
	}
	public void SetDisablePoint()
	{
		if(null != m_pointLabel){
			WLUITools.SetObjActive(m_pointLabel, false);
		}
		if(null != m_pointGetButton){
			WLUITools.SetObjActive(m_pointGetButton, false);
		}
	}
	public void SetPoint(string pointText)
	{
		if(null != m_pointLabel){
			WLUITools.SetObjActive(m_pointLabel, true);
			m_pointLabel.text = pointText;
		}
		if(null != m_pointGetButton){
			WLUITools.SetObjActive(m_pointGetButton, true);

			UIButton button = m_pointGetButton.GetComponent<UIButton>();
			if(null != button){
				// In tutorial mode the get button stays visible but cannot be pressed until
				// FinishedGachaTutorial re-enables it.
				button.isEnabled = (tutorialMode == DressUpGachaControl.TutorialMode.NONE);
			}
		}
	}

	public void SetDisableGachaPoint()
	{
		if(null != m_gachaPoint){
			WLUITools.SetObjActive(m_gachaPoint, false);
		}
	}
	public void SetGachaPoint(string pointText)
	{
		if(null != m_gachaPoint){
			WLUITools.SetObjActive(m_gachaPoint, true);
		}
		if(null != m_gachaPointLabel){
			WLUITools.SetObjActive(m_gachaPointLabel, true);
			m_gachaPointLabel.text = pointText;
		}
	}
	/// <summary>
	/// Refreshes text only, unlike SetGachaPoint: if either object is inactive the call changes
	/// nothing, so it never reveals a section hidden by SetDisableGachaPoint.
	/// </summary>
	public void UpdateGachaPoint(string pointText)
	{
		if(null != m_gachaPoint
		&& m_gachaPoint.activeSelf
		&& null != m_gachaPointLabel
		&& m_gachaPointLabel.gameObject.activeSelf){
			m_gachaPointLabel.text = pointText;
		}
	}

	public void SetDisableCollection()
	{
		if(null != m_collectionLabel){
			WLUITools.SetObjActive(m_collectionLabel, false);
		}
		if(null != m_collectionControl){
			WLUITools.SetObjActive(m_collectionControl, false);
		}
	}
	/// <summary>
	/// Only activates the control; the label is shown separately by SetCollectionText.
	/// </summary>
	public void SetEnableCollection()
	{
		if(null != m_collectionControl){
			WLUITools.SetObjActive(m_collectionControl, true);
		}
	}
	public void SetCollectionText(string text)
	{
		if(null != m_collectionLabel){
			WLUITools.SetObjActive(m_collectionLabel, true);
			m_collectionLabel.text = text;
		}
	}
	public GachaCollectionControl CollectionControl
	{
		get{ return m_collectionControl; }
	}

	public void SetEnableDownArrow()
	{
		WLUITools.SetObjActive(m_pageDownArrow, true);

		if(null != m_pageDownArrow){
			UIButton button = m_pageDownArrow.GetComponent<UIButton>();
			if(null != button){
				// The arrow is clickable only outside tutorial mode.
				button.isEnabled = (tutorialMode == DressUpGachaControl.TutorialMode.NONE);
			}
		}
	}
	public void SetDisableDownArrow()
	{
		WLUITools.SetObjActive(m_pageDownArrow, false);
	}

	/// <summary>
	/// Recomputes the content height from the bounds of active children, then resets the scroll
	/// view and passes the new sizes to the page tween control. Call it after children are shown,
	/// hidden or resized.
	/// </summary>
	public void ResizeScrollWidget()
	{
		if(null == m_scrollWidget){ return; }
		
		UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(m_scrollWidget.gameObject);

		// Stays 0 if no UIScrollView parent or no UIPanel on it is found, which turns off the
		// minimum-height clamp below.
		int scrollViewHeight = 0;
		if(null != scrollView){
			UIPanel scrollViewPanel = scrollView.gameObject.GetComponent<UIPanel>();
			if(null != scrollViewPanel){
				// baseClipRegion.w is the clip height of the scroll view's panel.
				scrollViewHeight = (int)scrollViewPanel.baseClipRegion.w;
			}
		}
		
		Transform scrollWidgetTrans = m_scrollWidget.gameObject.transform;
		
		// Seeded with opposite extremes so the first corner replaces both bounds.
		Vector3 worldMin = new Vector3(float.MaxValue, float.MaxValue, 0.0f);
		Vector3 worldMax = new Vector3(float.MinValue, float.MinValue, 0.0f);
		for(int i=0; i<scrollWidgetTrans.childCount; ++i){
			Transform childTrans = scrollWidgetTrans.GetChild(i);

			// 非表示物は除外
			if(!childTrans.gameObject.activeSelf){
				continue;
			}

			// Children whose name contains _ignore_bounds count neither toward the height nor
			// toward the drag toggling below.
			if(childTrans.gameObject.name.Contains("_ignore_bounds")){
				continue;
			}

			Vector3[] worldCorners = null;

			// A UIPanel's corners win over a UIWidget's on the same object; children with neither
			// are skipped.
			UIPanel panel = childTrans.gameObject.GetComponent<UIPanel>();
			if(null != panel){
				worldCorners = panel.worldCorners;
			}else{
				UIWidget widget = childTrans.gameObject.GetComponent<UIWidget>();
				if(null != widget){
					worldCorners = widget.worldCorners;
				}else{
					continue;
				}
			}
			
			for(int j=0; j<4; ++j){
				Vector3 wc = worldCorners[j];
				// Corners are moved into the scroll widget's local space, so the height comes out
				// in its units, not world units.
				wc = scrollWidgetTrans.InverseTransformPoint(wc);
				worldCorners[j] = wc;

				if(worldMin.x > wc.x){ worldMin.x = wc.x; }
				if(worldMax.x < wc.x){ worldMax.x = wc.x; }
				if(worldMin.y > wc.y){ worldMin.y = wc.y; }
				if(worldMax.y < wc.y){ worldMax.y = wc.y; }
			}

			// Drag-scrolling on each measured child follows the tutorial state.
			UIDragScrollView dsv = childTrans.gameObject.GetComponent<UIDragScrollView>();
			if(null != dsv){
				bool dsvEnable = tutorialMode == DressUpGachaControl.TutorialMode.NONE;
				dsv.enabled = dsvEnable;
			}
		}

		Vector3 abc = worldMax - worldMin;
		// Example: corners spanning local y from -420.3 to 180 give a difference of 600.3, which
		// rounds up to 601.
		int heightInPixel = (int)Mathf.Ceil(abc.y);

		// Content shorter than the viewport is stretched to fill it, e.g. 601 against a 960 clip
		// becomes 960.
		if(scrollViewHeight > 0 && heightInPixel < scrollViewHeight){
			heightInPixel = scrollViewHeight;
		}

		m_scrollWidget.height = heightInPixel;

		if(null != scrollView){
			// Reset after the height change so the view settles against the new bounds.
			scrollView.ResetPosition();
		}
		
		if(null != m_pageScrollTweenControl){
			m_pageScrollTweenControl.SetPageSize(scrollViewHeight, heightInPixel);
		}
		
		// The scroll widget itself follows the same tutorial gate as its children.
		UIDragScrollView dsv2 = m_scrollWidget.GetComponent<UIDragScrollView>();
		if(null != dsv2){
			bool dsvEnable = tutorialMode == DressUpGachaControl.TutorialMode.NONE;
			dsv2.enabled = dsvEnable;
		}
	}
	
	/// <summary>
	/// Accepts a GameObject or any component and toggles the UIDragScrollView on that object; other
	/// types, and objects without one, are ignored.
	/// </summary>
	private void SetDragScrollViewEnabled(object o, bool enable)
	{
		if(null == o){ return; }
		if(o is GameObject){
			GameObject go = o as GameObject;
			UIDragScrollView dsv = go.GetComponent<UIDragScrollView>();
			if(null != dsv){
				dsv.enabled = enable;
			}
		}else if(o is MonoBehaviour){
			MonoBehaviour mb = o as MonoBehaviour;
			UIDragScrollView dsv = mb.gameObject.GetComponent<UIDragScrollView>();
			if(null != dsv){
				dsv.enabled = enable;
			}
		}
	}
	
	/// <summary>
	/// Lottery mode shows only the lottery button. Otherwise free play, second-half play, or an
	/// unavailable bulk option gives the single combined play button. Separate one and bulk buttons
	/// appear only when none of these holds. In both non-lottery cases the gacha point button
	/// follows enableGachaPoint.
	/// </summary>
	public void SetupPlayButton(bool enableFree, bool enableSecondHalf, bool enableBulk, bool enableGachaPoint, bool useLottery)
	{
		if(useLottery){
			WLUITools.SetObjActive(m_playButton, false);
			WLUITools.SetObjActive(m_playOneButton, false);
			WLUITools.SetObjActive(m_playBulkButton, false);
			WLUITools.SetObjActive(m_playGachaPointButton, false);
			WLUITools.SetObjActive(m_playLotteryButton, true);
		}else if(enableFree || enableSecondHalf || !enableBulk){
			WLUITools.SetObjActive(m_playButton, true);
			WLUITools.SetObjActive(m_playOneButton, false);
			WLUITools.SetObjActive(m_playBulkButton, false);
			WLUITools.SetObjActive(m_playGachaPointButton, enableGachaPoint);
			WLUITools.SetObjActive(m_playLotteryButton, false);
		}else{
			WLUITools.SetObjActive(m_playButton, false);
			WLUITools.SetObjActive(m_playOneButton, true);
			WLUITools.SetObjActive(m_playBulkButton, true);
			WLUITools.SetObjActive(m_playGachaPointButton, enableGachaPoint);
			WLUITools.SetObjActive(m_playLotteryButton, false);
		}
		
		// Drag-scroll on every play button, shown or hidden, follows the tutorial gate.
		bool tutorial = (tutorialMode != DressUpGachaControl.TutorialMode.NONE);
		
		SetDragScrollViewEnabled(m_playButton, !tutorial);
		SetDragScrollViewEnabled(m_playOneButton, !tutorial);
		SetDragScrollViewEnabled(m_playBulkButton, !tutorial);
		SetDragScrollViewEnabled(m_playGachaPointButton, !tutorial);
		SetDragScrollViewEnabled(m_playLotteryButton, !tutorial);
	}

	/// <summary>
	/// Lifts the gates set by ResizeScrollWidget, SetPoint, SetEnableDownArrow and SetupPlayButton
	/// without reading the tutorial mode, and leaves the mode itself unchanged.
	/// </summary>
	public void FinishedGachaTutorial()
	{
		if(null != m_scrollWidget){
			UIDragScrollView dsv = m_scrollWidget.GetComponent<UIDragScrollView>();
			if(null != dsv){
				dsv.enabled = true;
			}
			
			Transform scrollWidgetTrans = m_scrollWidget.gameObject.transform;
			// Uses the same child filter as ResizeScrollWidget, so children that are hidden now
			// keep whatever drag state they had.
			for(int i=0; i<scrollWidgetTrans.childCount; ++i){
				Transform childTrans = scrollWidgetTrans.GetChild(i);
				
				if(!childTrans.gameObject.activeSelf){
					continue;
				}

				if(childTrans.gameObject.name.Contains("_ignore_bounds")){
					continue;
				}

				UIDragScrollView childDsv = childTrans.gameObject.GetComponent<UIDragScrollView>();
				if(null != childDsv){
					childDsv.enabled = true;
				}
			}
		}

		if(null != m_pointGetButton){
			UIButton button = m_pointGetButton.GetComponent<UIButton>();
			if(null != button){
				button.isEnabled = true;
			}
		}

		if(null != m_pageDownArrow){
			UIButton button = m_pageDownArrow.GetComponent<UIButton>();
			if(null != button){
				button.isEnabled = true;
			}
		}
		
		SetDragScrollViewEnabled(m_playButton, true);
		SetDragScrollViewEnabled(m_playOneButton, true);
		SetDragScrollViewEnabled(m_playBulkButton, true);
		SetDragScrollViewEnabled(m_playGachaPointButton, true);
		SetDragScrollViewEnabled(m_playLotteryButton, true);
		
		
		// Reports an event through the GameDataSet instance fetched from InstanceManager.
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		gameDataSet.sendAdjustEvent("YOUR_ADJUST_EVENT_TOKEN");
	}
}

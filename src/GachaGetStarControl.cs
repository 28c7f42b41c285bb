/*
 * Shows one star graphic for a gacha result and, when clicked, hides the backing, enables the
 * panel position tween and runs every delegate in onFinished. Init must run first: it records the
 * star type, appends a delegate built from the given script and method name, and picks which star
 * object to show. OnPanelMoveEnd destroys m_target.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaGetStarControl : MonoBehaviour
{
	public enum StarType
	{
		NONE,
		SILVER_STAR1,
		SILVER_STAR2,
		SILVER_STAR3,
		GOLDEN_STAR,
	};
	[SerializeField]
	private GameObject m_target;
	[SerializeField]
	private UITweener m_panelPositionTween;
	[SerializeField]
	private UISprite m_back;
	[SerializeField]
	private GameObject m_silverStar1;
	[SerializeField]
	private GameObject m_silverStar2;
	[SerializeField]
	private GameObject m_silverStar3;
	[SerializeField]
	private GameObject m_goldenStar;
	[SerializeField]
	private StarType m_starType;

	// Use this for initialization
	void Start ()
    {
    }

	// Update is called once per frame
	void Update ()
    {
	}

	void ShowStar(StarType starType)
	{
		// The backing gets true for every star type except NONE, so NONE leaves the backing and
		// all stars off.
		WLUITools.SetObjActive(m_back, (starType != StarType.NONE));
		WLUITools.SetObjActive(m_silverStar1, (starType == StarType.SILVER_STAR1));
		WLUITools.SetObjActive(m_silverStar2, (starType == StarType.SILVER_STAR2));
		WLUITools.SetObjActive(m_silverStar3, (starType == StarType.SILVER_STAR3));
		WLUITools.SetObjActive(m_goldenStar, (starType == StarType.GOLDEN_STAR));
	}

	public void Init(StarType starType, MonoBehaviour script, string methodName)
	{
		m_starType = starType;
		EventDelegate onClickEnd = new EventDelegate(script, methodName);
		// Add appends, so calling Init twice keeps both delegates in the list and OnClick runs
		// each of them.
		onFinished.Add(onClickEnd);
		ShowStar(m_starType);
	}

	public void OnMoveEnd()
	{
	}

	public void OnPanelMoveEnd()
	{
		GameObject.Destroy(m_target);
	}

	public void OnClick()
	{
		WLUITools.SetObjActive(m_back, false);
		m_panelPositionTween.enabled = true;
		EventDelegate.Execute(this.onFinished);
	}

	public List<EventDelegate> onFinished = new List<EventDelegate>();
}

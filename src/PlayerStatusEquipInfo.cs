/*
 * Drives the detail panel of one equipped item. The setters write the name, icon, two progress
 * bars and text labels; an empty dress name or a negative bar value hides the matching row.
 * setFlick shows left and right cursor arrows for the callbacks supplied and routes horizontal
 * flicks to them through OnFlick, which fires only a side whose arrow is visible.
 */
using System;
using UnityEngine;

/// <summary>
/// プレイヤーステータス 装備情報
/// </summary>
public class PlayerStatusEquipInfo : MonoBehaviour
{
	[SerializeField]
	private UILabel m_name;
	[SerializeField]
	private UILabel m_dressName;
	[SerializeField]
	private UISprite m_equipIconSprite;
	[SerializeField]
	private UISlider m_expSlider;
	[SerializeField]
	private UISlider m_elementalSlider;
	[SerializeField]
	private UILabel m_infoLabel;
	[SerializeField]
	private UILabel m_commentLabel;
	[SerializeField]
	private GameObject m_flickObj;
	[SerializeField]
	private TweenPosition[] m_cursorAnim = new TweenPosition[2];

	public Action ClickCallbackLeft { get; set; }
	public Action ClickCallbackRight { get; set; }

	public bool disp
	{
		get { return this.gameObject.activeSelf; }
		set { this.gameObject.SetActive(value); }
	}

	public void setName(string name, string dressName)
	{
		m_name.text = name;
		// A null or empty dress name hides its parent row; otherwise the row is shown again and
		// filled.
		if (dressName == null || dressName.Length == 0)
		{
			m_dressName.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			m_dressName.gameObject.transform.parent.gameObject.SetActive(true);
			m_dressName.text = dressName;
		}
	}

	public string equipIconSprite { set { m_equipIconSprite.spriteName = value; } }

	public float expSliderBar
	{
		set
		{
			// A value such as 0.75 sets the bar and shows its row. Any negative value, such as -1,
			// hides the row without touching the bar.
			if (value >= 0.0f) // -1は無効の意味
			{
				m_expSlider.value = value;
				dispExpSliderBar = true;
			}
			else
			{
				dispExpSliderBar = false;
			}
		}
	}

	public bool dispExpSliderBar { set { m_expSlider.gameObject.transform.parent.gameObject.SetActive(value); } }

	public float elementalSliderBar
	{
		set
		{
			if (value >= 0.0f) // -1は無効の意味
			{
				m_elementalSlider.value = value;
				dispElementalSliderBar = true;
			}
			else
			{
				dispElementalSliderBar = false;
			}
		}
	}

	public bool dispElementalSliderBar { set { m_elementalSlider.gameObject.transform.parent.gameObject.SetActive(value); } }

	public string info { set { m_infoLabel.text = value; } }

	public string comment { set { m_commentLabel.text = value; } }

	/// <summary>
	/// Each arrow is shown only when its callback is non-null, and its tween restarts from the
	/// beginning. If both callbacks are null, the flick area is hidden and the stored callbacks are
	/// left unchanged.
	/// </summary>
	public void setFlick(Action callbackLeft, Action callbackRight)
	{
		m_cursorAnim[0].gameObject.SetActive(callbackLeft == null ? false : true);
		m_cursorAnim[1].gameObject.SetActive(callbackRight == null ? false : true);
		m_cursorAnim[0].ResetToBeginning();
		m_cursorAnim[1].ResetToBeginning();
		if (callbackLeft == null && callbackRight == null)
		{
			m_flickObj.SetActive(false);
		}
		else
		{
			m_flickObj.SetActive(true);
			OptionHorizontalFlick.SetOnFlickInChildren(m_flickObj, OnFlick);
			ClickCallbackLeft = callbackLeft;
			ClickCallbackRight = callbackRight;
		}
	}

	public void OnFlick(GameObject from, int direction)
	{
		// A positive direction goes to the left callback and a negative one to the right, each
		// only while that arrow is active; zero does nothing.
		if (direction > 0 && m_cursorAnim[0].gameObject.activeSelf)
		{
			OnCursorLeft();
		}
		else if (direction < 0 && m_cursorAnim[1].gameObject.activeSelf)
		{
			OnCursorRight();
		}
	}

	public void OnCursorLeft()
	{
		if (ClickCallbackLeft != null)
		{
			ClickCallbackLeft();
		}
	}

	public void OnCursorRight()
	{
		if (ClickCallbackRight != null)
		{
			ClickCallbackRight();
		}
	}
}

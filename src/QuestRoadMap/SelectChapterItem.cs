/*
 * Fills one row of a chapter list with background, names, progress text, reward chest state and
 * selection highlight, and sends taps back to the QuestRoadMapControl with the row's act id.
 * SetParam must run before TapChapterItem, since it stores the control and the act id.
 */
using UnityEngine;

namespace QuestRoadMap
{
	public class SelectChapterItem : MonoBehaviour
	{
		private const string SPR_OPENED_CHEST = "QTM_reward_chest_open_s";
		private const string SPR_BG_ELROND = "questlist_elrond";
		private const string SPR_BG_AKITSU = "questlist_akitu";

		[SerializeField]
		private UISprite m_sprPrize;
		[SerializeField]
		private UISprite m_sprBadge;
		[SerializeField]
		private UILabel m_chapterPreNameLabel;
		[SerializeField]
		private UILabel m_chapterNameLabel;
		[SerializeField]
		private UILabel m_progressLabel;
		[SerializeField]
		private UIDragScrollView m_dsView;

		private QuestRoadMapControl m_qCon;
		private int m_actId;
		private int m_rewardAccept;
		private UISprite m_sprite;
		/// <summary>
		/// Indexed by bgid; ids 0 and 1 share the same background.
		/// </summary>
		private string[] m_sprBGArray = new string[] { SPR_BG_ELROND, SPR_BG_ELROND, SPR_BG_AKITSU };

		public void SetParam(QuestRoadMapControl qcon, UIScrollView scv, int act, int bgid, int reward, string pre, string name, int chapterPointMax, int chapterPointTotal, bool selected)
		{
			m_sprite = GetComponent<UISprite>();
			m_qCon = qcon;
			m_actId = act;
			m_rewardAccept = reward;
			m_chapterPreNameLabel.text = pre;
			m_chapterNameLabel.text = name;
			SetLabelSelectedColor(selected);

			// Any bgid outside 0 to 2 falls back to the first background instead of throwing.
			if (bgid < 0 || bgid >= m_sprBGArray.Length)
			{
				m_sprite.spriteName = SPR_BG_ELROND;
			}
			else
			{
				m_sprite.spriteName = m_sprBGArray[bgid];
			}

			// Shows "Clear!" only when the two totals are equal; otherwise 7 of 10 reads "7/10"
			// with wider letter spacing.
			if (chapterPointMax == chapterPointTotal)
			{
				m_progressLabel.text = "Clear!";
				m_progressLabel.spacingX = 0;
			}
			else
			{
				m_progressLabel.text = chapterPointTotal + "/" + chapterPointMax;
				m_progressLabel.spacingX = 3;
			}

			// reward 0 hides the chest; 2 and 3 draw it at full color and any other nonzero value
			// greys it. Only 2 adds the badge, and 3 swaps in the opened chest at 34x26.
			m_sprPrize.gameObject.SetActive(reward != 0);
			m_sprPrize.color = reward == 2 || reward == 3 ? Color.white : Color.grey;
			m_sprBadge.gameObject.SetActive(reward == 2);
			if (reward == 3)
			{
				m_sprPrize.spriteName = SPR_OPENED_CHEST;
				m_sprPrize.width = 34;
				m_sprPrize.height = 26;
			}

			m_dsView.scrollView = scv;
		}

		/// <summary>
		/// A selected name turns yellow with a 2x2 outline offset, an unselected one is white with
		/// 1x1; the outline color is the same either way.
		/// </summary>
		public void SetLabelSelectedColor(bool selected)
		{
			m_chapterNameLabel.color = selected ? new Color(1f, 1f, 0f) : new Color(1f, 1f, 1f);
			m_chapterNameLabel.effectColor = new Color(0.35f, 0.2f, 0f);
			m_chapterNameLabel.effectDistance = selected ? new Vector2(2f, 2f) : Vector2.one;
		}

		private void Start()
		{
		}

		private void Update()
		{
		}

		public void TapChapterItem()
		{
			m_qCon.TapChapterItem(m_actId);
		}
	}
}

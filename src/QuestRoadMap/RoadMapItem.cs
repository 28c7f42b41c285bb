/*
 * Configures one node of a quest road map from the values handed to SetParam, then draws its
 * connector once SetParent supplies the node it links back to. The status integer drives what is
 * shown: it picks the base sprite, toggles the lock and clear flag, decides whether the boss icon
 * is greyed or pulsing, and marks the node as the current target, whose position is reported to
 * the QuestRoadMapControl. Taps are forwarded to that control by quest id, so SetParam must run
 * before TapRoadMapItem.
 */
using UnityEngine;

namespace QuestRoadMap
{
	public class RoadMapItem : MonoBehaviour
	{
		/// <summary>
		/// Base sprite used instead of the status-indexed one when a boss node is the current
		/// target.
		/// </summary>
		private const string SPRNAME_ZABUTON_BOSS = "QTM_BTN_boss";

		[SerializeField]
		private UITexture m_texFlash;
		[SerializeField]
		private UISprite m_sprZabuton;
		[SerializeField]
		private UISprite m_sprBoss;
		[SerializeField]
		private UILabel m_roundLabel;
		[SerializeField]
		private RoadMapLine m_line;
		[SerializeField]
		private UISprite m_sprLock;
		[SerializeField]
		private UISprite m_sprClearFlag;
		[SerializeField]
		private Transform[] m_transPrizeArray;
		[SerializeField]
		private UISprite[] m_sprPrizeArray;
		/// <summary>
		/// Indexed by each value in m_prizeArray, so it needs an entry for every prize type passed
		/// in.
		/// </summary>
		[SerializeField]
		private string[] m_prizeSpriteNameArray;
		/// <summary>
		/// Indexed directly by m_status, so its length must exceed the largest status passed to
		/// SetParam.
		/// </summary>
		[SerializeField]
		private string[] m_zabutonSpriteNameArray;
		[SerializeField]
		private UILabel m_posLabel;
		[SerializeField]
		private UIDragScrollView m_dragScrollView;

		private QuestRoadMapControl m_qCon;

		public int m_actId;
		public int m_questId;
		public int m_parentQuestId;
		public int m_status;
		public int[] m_prizeArray;
		public int m_bossId;
		public RoadMapItem m_parentRoadMapItem;

		/// <summary>
		/// Number of dots the connector is split into, passed on to RoadMapLine.SetParam.
		/// </summary>
		[SerializeField]
		private int LINE_DIVIDE = 6;

		public void SetParam(QuestRoadMapControl qcon, int act, int quest, int parentQuest, int status, int[] prizeArray, int boss, Vector2 pos, string label, bool tutorialFlag)
		{
			m_qCon = qcon;
			m_actId = act;
			m_questId = quest;
			m_parentQuestId = parentQuest;
			m_status = status;
			m_prizeArray = prizeArray;
			transform.localPosition = pos;
			m_bossId = boss;
			m_roundLabel.text = label;
			m_dragScrollView.scrollView = qcon.ScrollView;

			// The boss icon shows for every status except 3, the one that shows the clear flag;
			// status 0 greys it out and any other status enables its scale tween.
			if (m_bossId != 0 && m_status != 3)
			{
				m_sprBoss.gameObject.SetActive(true);
				if (m_status == 0)
				{
					m_sprBoss.color = new Color(0.5f, 0.5f, 0.5f);
				}
				else
				{
					m_sprBoss.gameObject.GetComponent<TweenScale>().enabled = true;
				}
			}

			m_sprLock.gameObject.SetActive(m_status == 0);
			m_sprClearFlag.gameObject.SetActive(m_status == 3);

			// Statuses 1 and 2 both count as the current target: they flash, record TargetItemPos
			// on the control and may show the tutorial finger.
			bool isTarget = m_status == 1 || m_status == 2;
			if (m_bossId != 0 && isTarget)
			{
				m_sprZabuton.spriteName = SPRNAME_ZABUTON_BOSS;
			}
			else
			{
				m_sprZabuton.spriteName = m_zabutonSpriteNameArray[m_status];
			}

			if (isTarget)
			{
				m_texFlash.gameObject.SetActive(true);
				qcon.TargetItemPos = transform.localPosition;
				if (tutorialFlag)
				{
					qcon.SetTutorialFinger(true, transform.localPosition);
				}
			}

			// Prize icons are laid out only for nodes not at status 3. posOffset picks which
			// anchor slots in m_transPrizeArray are used: one prize sits in slot 1, two prizes in
			// slots 3 and 4, three or more start at slot 0, so the anchor array must cover i +
			// posOffset.
			if (m_prizeArray.Length > 0 && status != 3)
			{
				int posOffset = 0;
				if (m_prizeArray.Length == 1)
				{
					posOffset = 1;
				}
				else if (m_prizeArray.Length == 2)
				{
					posOffset = 3;
				}

				for (int i = 0; i < m_prizeArray.Length; i++)
				{
					UISprite prizeSprite = m_sprPrizeArray[i];
					prizeSprite.gameObject.SetActive(true);
					prizeSprite.spriteName = m_prizeSpriteNameArray[m_prizeArray[i]];
					prizeSprite.width = 34;
					// Prize type 4 gets a shorter 34x27 icon; every other type is square 34x34.
					if (m_prizeArray[i] == 4)
					{
						prizeSprite.height = 27;
					}
					else
					{
						prizeSprite.height = 34;
					}
					prizeSprite.transform.localPosition = m_transPrizeArray[i + posOffset].localPosition;
				}
			}
		}

		public void SetParent(RoadMapItem parent)
		{
			// Line style follows status: 1 for the target statuses 1 and 2, 2 for status 3, and 0
			// for status 0 or any other value.
			int lineType = 0;
			if (m_status == 1 || m_status == 2)
			{
				lineType = 1;
			}
			else if (m_status == 3)
			{
				lineType = 2;
			}
			m_parentRoadMapItem = parent;
			m_line.SetParam(LINE_DIVIDE, m_parentRoadMapItem, lineType);
		}

		public void TapRoadMapItem()
		{
			m_qCon.TapRoadMapItem(m_questId);
		}

		/// <summary>
		/// Writes the node's local position into the optional label every frame; with no label
		/// assigned nothing happens.
		/// </summary>
		private void Update()
		{
			if (m_posLabel != null)
			{
				m_posLabel.text = "(" + transform.localPosition.x + ", " + transform.localPosition.y + ")";
			}
		}
	}
}

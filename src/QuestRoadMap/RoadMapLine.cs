/*
 * Draws a dotted curve between the road map item that owns this object and a parent item, as a row
 * of sprite copies made from a hidden template. SetParam creates the dots once, and Update then
 * recomputes their positions every frame from both items' current local positions, so the curve
 * follows the items when they move. Until SetParam succeeds the goal is unset and Update does
 * nothing.
 */
using UnityEngine;

namespace QuestRoadMap
{
	public class RoadMapLine : MonoBehaviour
	{
		[SerializeField]
		private UISprite m_originalSprite;
		[SerializeField]
		private string[] m_lineSpriteNameArray;

		private Vector2 m_startPos;
		private Vector2 m_goalPos;
		private Transform m_startObj;
		private Transform m_goalObj;
		private UISprite[] m_array;
		private int m_divide = 4;

		private void Start()
		{
			m_startObj = transform.parent;
			m_originalSprite.gameObject.SetActive(false);
		}

		/// <summary>
		/// Returns without creating dots when divide is not positive or parent is null, keeping the
		/// old divide and goal. type indexes m_lineSpriteNameArray.
		/// </summary>
		public void SetParam(int divide, RoadMapItem parent, int type)
		{
			if (divide <= 0 || parent == null)
			{
				return;
			}

			m_divide = divide;
			m_startObj = transform.parent;
			m_goalObj = parent.transform;

			if (m_startObj != null && m_goalObj != null)
			{
				m_startPos = m_startObj.localPosition;
				m_goalPos = m_goalObj.localPosition;
				m_array = new UISprite[m_divide];
				for (int i = 0; i < m_divide; i++)
				{
					GameObject point = Instantiate<GameObject>(m_originalSprite.gameObject);
					point.SetActive(true);
					point.name = "point [" + i + "]";
					m_array[i] = point.GetComponent<UISprite>();
					// Dots are parented to the owning item's parent, the space the start item's
					// localPosition is expressed in, so the positions written in UpdateBezier line
					// up with it.
					m_array[i].transform.SetParent(transform.parent.parent);
					m_array[i].transform.localScale = Vector3.one;
					m_array[i].transform.localPosition = Vector3.zero;
					m_array[i].spriteName = m_lineSpriteNameArray[type];
				}
			}

			UpdateBezier();
			m_originalSprite.gameObject.SetActive(false);
		}

		private void Update()
		{
			UpdateBezier();
		}

		private void UpdateBezier()
		{
			if (m_startObj == null || m_goalObj == null)
			{
				return;
			}

			m_startPos = m_startObj.localPosition;
			m_goalPos = m_goalObj.localPosition;

			// Each end's tangent is snapped to one axis, biased towards horizontal: it becomes
			// horizontal when |x| + 0.2 > |y|. For (0.6, 0.7), 0.8 > 0.7 gives (1, 0); for (0.5,
			// 0.87), 0.7 < 0.87 gives (0, 1).
			Vector2 startDir = (m_goalPos - m_startPos).normalized;
			if (Mathf.Abs(startDir.x) + 0.2f > Mathf.Abs(startDir.y))
			{
				startDir = new Vector2(startDir.x < 0f ? -1f : 1f, 0f);
			}
			else
			{
				startDir = new Vector2(0f, startDir.y < 0f ? -1f : 1f);
			}

			Vector2 goalDir = (m_startPos - m_goalPos).normalized;
			if (Mathf.Abs(goalDir.x) + 0.2f > Mathf.Abs(goalDir.y))
			{
				goalDir = new Vector2(goalDir.x < 0f ? -1f : 1f, 0f);
			}
			else
			{
				goalDir = new Vector2(0f, goalDir.y < 0f ? -1f : 1f);
			}

			// Inner control points sit half the straight-line distance out along each snapped
			// tangent. The parameter (i + 1) / (m_divide + 1) skips both ends: with 6 dots t runs
			// from 1/7 to 6/7, so no dot lands on either item.
			float halfDistance = Vector2.Distance(m_goalPos, m_startPos) / 2f;
			for (int i = 0; i < m_divide; i++)
			{
				Vector2 point = MathfUtils.BezierCurve(m_startPos, m_startPos + startDir * halfDistance, m_goalPos + goalDir * halfDistance, m_goalPos, (float)(i + 1) / (m_divide + 1));
				m_array[i].transform.localPosition = point;
			}
		}
	}
}

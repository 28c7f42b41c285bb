/*
 * Keeps a badge on a quest or tower button that shows how many party recruits target m_paramId.
 * Start creates the badge from the prefab when none is assigned and applies the enabled state.
 * Update then polls the recruit manager every frame and writes the sum of the tower and quest
 * counts to the badge.
 */
using UnityEngine;
using ekoParty;

/// <summary>
/// クエストやタワー(paramId)に出ているパーティ募集の数をバッジで出す。
/// 数はパーティ募集管理が受け取った種類ごとの募集数から読む。
/// </summary>
public class PartyRecruitBadgeContorl : MonoBehaviour
{
	[SerializeField] private GameObject			m_prefabBadge;		// バッジのプレハブ
	[SerializeField] private Vector2			m_offsetBadge;		// バッジの位置
	[SerializeField] private GachaMenuIconBadge	m_badge;

	/// <summary>
	/// A value of 0 means no target, and countRecruit then reports 0.
	/// </summary>
	private int		m_paramId = 0;
	private bool	m_isEnabled = true;

	/// <summary>対象のクエストIDまたはタワーID</summary>
	public int paramId
	{
		get { return m_paramId; }
		set { m_paramId = value; }
	}

	/// <summary>falseならバッジを暗く表示する</summary>
	public bool isEnabled
	{
		get { return m_isEnabled; }
		set
		{
			m_isEnabled = value;
			if (m_badge != null)
			{
				m_badge.isEnabled = value;
			}
		}
	}

	private void Start()
	{
		if (m_badge == null)
		{
			// The new badge is placed at m_offsetBadge in this object's local space, with z set to
			// 0.
			GameObject obj = WLUITools.OpenPrefab(gameObject, m_prefabBadge);
			obj.transform.localPosition = new Vector3(m_offsetBadge.x, m_offsetBadge.y, 0.0f);
			m_badge = obj.GetComponent<GachaMenuIconBadge>();
		}
		// Applies a value set before Start, because the setter only reaches the badge once the
		// badge exists.
		m_badge.isEnabled = m_isEnabled;
	}

	private void Update()
	{
		// The count is recomputed every frame, so the badge follows changes in the manager without
		// any notification.
		if (m_badge != null)
		{
			m_badge.SetBadge(countRecruit());
		}
	}

	// paramIdに出ている募集の数: 種類ごとの募集数 (PartyRecruitManager.getRecruitCount) の塔とクエストの数。
	// 数は要求された種類だけ届く (ファインダーは塔の数を要求する)
	private int countRecruit()
	{
		misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		if (gds == null || gds.m_partyRecruitManager == null || m_paramId == 0)
		{
			return 0;
		}
		return gds.m_partyRecruitManager.getRecruitCount(PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER, m_paramId)
			+ gds.m_partyRecruitManager.getRecruitCount(PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST, m_paramId);
	}
}

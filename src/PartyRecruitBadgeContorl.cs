using UnityEngine;
using ekoParty;

/// <summary>
/// クエストやタワー(paramId)に出ているパーティ募集の数をバッジで出す。
/// 数はパーティ募集管理が持つ募集一覧から数える。
/// </summary>
public class PartyRecruitBadgeContorl : MonoBehaviour
{
	[SerializeField] private GameObject			m_prefabBadge;		// バッジのプレハブ
	[SerializeField] private Vector2			m_offsetBadge;		// バッジの位置
	[SerializeField] private GachaMenuIconBadge	m_badge;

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
			GameObject obj = WLUITools.OpenPrefab(gameObject, m_prefabBadge);
			obj.transform.localPosition = new Vector3(m_offsetBadge.x, m_offsetBadge.y, 0.0f);
			m_badge = obj.GetComponent<GachaMenuIconBadge>();
		}
		m_badge.isEnabled = m_isEnabled;
	}

	private void Update()
	{
		if (m_badge != null)
		{
			m_badge.SetBadge(countRecruit());
		}
	}

	// paramIdに一致する募集の数
	private int countRecruit()
	{
		misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		if (gds == null || gds.m_partyRecruitManager == null || gds.m_partyRecruitManager.m_recruitList == null || m_paramId == 0)
		{
			return 0;
		}
		int num = 0;
		foreach (PartyRecruitManager.RecruitListInfo info in gds.m_partyRecruitManager.m_recruitList)
		{
			if (info == null)
			{
				continue;
			}
			if ((info.m_recruitType == PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST && info.m_questId == m_paramId) ||
				(info.m_recruitType == PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER && info.m_towerId == m_paramId))
			{
				num++;
			}
		}
		return num;
	}
}

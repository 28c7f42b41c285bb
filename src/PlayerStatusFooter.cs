/*
 * Holds the five tab icons of the status window footer and sets their states, either all at once
 * or one at a time.
 */
using UnityEngine;

/// <summary>
/// プレイヤーステータス 共通ウィンドウ タブ選択フッター
/// </summary>
public class PlayerStatusFooter : MonoBehaviour
{
	[SerializeField]
	private PlayerStatusFooterIcon[] m_list = new PlayerStatusFooterIcon[5];

	public bool disp { set { this.gameObject.SetActive(value); } }

	public void setFooter(PlayerStatusFooterIcon.Status status1, PlayerStatusFooterIcon.Status status2, PlayerStatusFooterIcon.Status equip
		, PlayerStatusFooterIcon.Status potential, PlayerStatusFooterIcon.Status profile)
	{
		// Array order matches FooterIndex: the two status pages, equip, potential, then profile.
		m_list[0].status = status1;
		m_list[1].status = status2;
		m_list[2].status = equip;
		m_list[3].status = potential;
		m_list[4].status = profile;
	}

	public void updateStatus(int index, PlayerStatusFooterIcon.Status status)
	{
		// Setting one icon to Select turns any other selected icon back to Enable. For example,
		// selecting index 2 while 0 is selected leaves 0 at Enable and 2 at Select. Other states
		// change only the given index, and null slots are skipped.
		for (int i = 0; i < m_list.Length; ++i)
		{
			if (m_list[i] == null) { continue; }
			if (i == index)
			{
				m_list[i].status = status;
			}
			else if (m_list[i].status == PlayerStatusFooterIcon.Status.Select
				&& status == PlayerStatusFooterIcon.Status.Select)
			{
				m_list[i].status = PlayerStatusFooterIcon.Status.Enable;
			}
		}
	}
}

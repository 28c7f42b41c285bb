/*
 * Shows the title, items and points of a reward that was just claimed. initialize blanks the
 * screen and setRewardInfo fills it. Its two static helpers are also used by AchievementInfo, so
 * both screens format rewards the same way.
 */
using UnityEngine;
using misaRex;

/// <summary>
/// 実績の報酬を受け取った後に、受け取った報酬を見せる画面。
/// </summary>
public class AchievementReward : MonoBehaviour
{
	[SerializeField] private UILabel	m_titleLabel;		// 実績名
	[SerializeField] private UILabel	m_rewardLabel;		// 受け取ったアイテム
	[SerializeField] private GameObject	m_rewardPointObj;	// ポイントの表示(絵と数)
	[SerializeField] private UILabel	m_rewardPointLabel;	// 受け取ったポイント数

	/// <summary>表示を空にする</summary>
	public void initialize()
	{
		m_titleLabel.text = string.Empty;
		m_rewardLabel.text = string.Empty;
		// Passing 0 hides the point icon together with its number.
		setPointLabel(m_rewardPointObj, m_rewardPointLabel, 0);
	}

	/// <summary>受け取った実績の報酬を表示</summary>
	public void setRewardInfo(CAchievementWindow.AchievementData data)
	{
		m_titleLabel.text = data.m_title;
		m_rewardLabel.text = makeRewardText(data);
		setPointLabel(m_rewardPointObj, m_rewardPointLabel, data.m_rewardPoint);
	}

	/// <summary>報酬アイテムを1行ずつの文字列にする</summary>
	public static string makeRewardText(CAchievementWindow.AchievementData data)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (CAchievementWindow.RewardItemData item in data.m_rewardItemList)
		{
			// Each item becomes one line, for example "Potion x3".
			sb.Append(item.m_itemName).Append(" x").Append(item.m_num).Append('\n');
		}
		// Removes the last newline; an empty item list gives an empty string.
		return sb.ToString().TrimEnd('\n');
	}

	/// <summary>ポイント数を「x数」で出す。0以下なら絵ごと隠す</summary>
	public static void setPointLabel(GameObject obj, UILabel label, int point)
	{
		// The icon shows only for a positive point count, but the label text is set in every case.
		obj.SetActive(point > 0);
		label.text = "x" + point;
	}
}

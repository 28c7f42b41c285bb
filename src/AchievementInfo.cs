/*
 * Fills one achievement's detail panel from CAchievementWindow.AchievementData and passes the
 * claim-button tap to the AchievementWindowControl above it. The reward text and the point display
 * come from AchievementReward's static helpers, so this panel and the after-claim screen format
 * rewards the same way. Progress appears only for an ACTIVE achievement with a positive maximum,
 * and the claim button appears only for ACHIEVE.
 */
using UnityEngine;
using misaRex;

/// <summary>
/// 実績1件の詳細(説明・ヒント・報酬・進捗)。報酬受け取り待ちなら受け取りボタンを出す。
/// </summary>
public class AchievementInfo : MonoBehaviour
{
	[SerializeField] private UILabel	m_titleLabel;			// 実績名
	[SerializeField] private UILabel	m_descriptionLabel;		// 説明
	[SerializeField] private UILabel	m_hintLabel;			// ヒント
	[SerializeField] private UILabel	m_rewardLabel;			// 報酬アイテムの一覧
	[SerializeField] private GameObject	m_rewardPointObj;		// 報酬ポイントの表示(絵と数)
	[SerializeField] private UILabel	m_rewardPointLabel;		// 報酬ポイント数
	[SerializeField] private UILabel	m_progressLabel;		// 進捗
	[SerializeField] private UISlider	m_progressBar;			// 進捗バー
	[SerializeField] private GameObject	m_rewardButtonObj;		// 受け取りボタン

	/// <summary>表示する実績を設定</summary>
	public void initialize(CAchievementWindow.AchievementData data)
	{
		m_titleLabel.text = data.m_title;
		m_descriptionLabel.text = data.m_description;
		m_hintLabel.text = data.m_hint;
		m_rewardLabel.text = AchievementReward.makeRewardText(data);
		AchievementReward.setPointLabel(m_rewardPointObj, m_rewardPointLabel, data.m_rewardPoint);

		// The m_progressMax > 0 check also keeps the division below from ever dividing by zero.
		bool showProgress = (data.m_status == CAchievementWindow.AchievementStatus.ACTIVE) && (data.m_progressMax > 0);
		m_progressBar.gameObject.SetActive(showProgress);
		m_progressLabel.gameObject.SetActive(showProgress);
		if (showProgress)
		{
			// Example: 3 of 10 done shows "3/10".
			m_progressLabel.text = data.m_progressNum + "/" + data.m_progressMax;
			// The float cast prevents integer division: 3/10 becomes 0.3 instead of 0.
			m_progressBar.value = data.m_progressNum / (float)data.m_progressMax;
		}

		// The button is shown only while the status is ACHIEVE, meaning the reward is waiting to
		// be claimed.
		m_rewardButtonObj.SetActive(data.m_status == CAchievementWindow.AchievementStatus.ACHIEVE);
	}

	/// <summary>受け取りボタン</summary>
	public void OnClickReward()
	{
		// If no window control is found above this object, the tap does nothing.
		AchievementWindowControl control = NGUITools.FindInParents<AchievementWindowControl>(gameObject);
		if (control != null)
		{
			control.sendAchievementRewardRequest();
		}
	}
}

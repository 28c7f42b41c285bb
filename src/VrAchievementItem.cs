/*
 * Fills one achievement row from a CAchievementWindow.AchievementData and opens the reward dialog
 * for it on request. setItem stores the achievement id, sets title and description, and totals the
 * reward items. It then uses the status to choose which of the reward counts, progress bar and
 * reward button are visible. OnClickAchieve uses the stored id, so it does nothing until setItem
 * has set one other than -1.
 */
using UnityEngine;
using misaRex;

public class VrAchievementItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_achieveNameLabel;

    [SerializeField]
    private UILabel m_messageLabel;

    [SerializeField]
    private GameObject m_rewardButtonObj;

    [SerializeField]
    private UILabel m_rewardItemNum;

    [SerializeField]
    private UILabel m_rewardPointNum;

    [SerializeField]
    private UISlider m_progressBar;

    [SerializeField]
    private UILabel m_progressNum;

    /// <summary>
    /// -1 marks a row that setItem has not filled, and OnClickAchieve ignores clicks then.
    /// </summary>
    private int m_achievementId = -1;


    // Use this for initialization
    void Awake()
    {
        m_achievementId = -1;
    }

    public void setItem(CAchievementWindow.AchievementData dataSet)
    {
        m_achievementId = dataSet.m_achievementId;

        m_achieveNameLabel.text = dataSet.m_title;
        m_messageLabel.text = dataSet.m_description;

        // Rewards.
        int rewardNum = 0;
        // Sums m_num across all reward entries. Entries of 1, 2 and 5 show x8, and an empty list
        // hides the item count.
        foreach (var data in dataSet.m_rewardItemList)
        {
            rewardNum += data.m_num;
        }
        // To hide reward información, if rewardNum equals zero.
        if (rewardNum == 0) {
            m_rewardItemNum.transform.parent.gameObject.SetActive(false);
        } else {
            m_rewardItemNum.transform.parent.gameObject.SetActive(true);
            m_rewardItemNum.text = "x" + rewardNum.ToString();
        }

        // A point reward of zero or less hides the point count.
        if (dataSet.m_rewardPoint <= 0) {
            m_rewardPointNum.transform.parent.gameObject.SetActive(false);
        } else {
            m_rewardPointNum.transform.parent.gameObject.SetActive(true);
            m_rewardPointNum.text = "x" + dataSet.m_rewardPoint.ToString();
        }

        if (dataSet.m_status == CAchievementWindow.AchievementStatus.ACTIVE) {
            // Case Status : Not achieved.
            m_rewardButtonObj.SetActive(false);
            if (dataSet.m_progressMax == 0) {
                // Progress bar not displayed.
                m_progressBar.gameObject.transform.parent.gameObject.SetActive(false);
            } else {
                // Progress bar displayed.
                m_progressBar.gameObject.transform.parent.gameObject.SetActive(true);
                m_progressNum.text = dataSet.m_progressNum + "/" + dataSet.m_progressMax;
                // Progress is a fraction from 0 to 1, so 3 of 10 gives 0.3. A progressMax of 0
                // never reaches this line, because that case hides the bar.
                m_progressBar.value = (dataSet.m_progressNum == 0) ? 0 : dataSet.m_progressNum / (float)dataSet.m_progressMax;
            }
        } else if (dataSet.m_status == CAchievementWindow.AchievementStatus.ACHIEVE) {
            // Case Status : Achieved and Not recieved reward.
            m_rewardButtonObj.SetActive(true);
            m_progressBar.gameObject.transform.parent.gameObject.SetActive(false);

            // Recieved reward button tap.
            // Control on inspector.
        } else {
            // Case Status : Achieved and Recieved reward.
            m_rewardButtonObj.SetActive(false);
            m_progressBar.gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    public void OnClickAchieve() {
        GameDataSet gameData = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
        // The confirm dialog opens only when the id is set and the window control exists.
        if (m_achievementId != -1 && gameData.m_achievementWindow.m_achievementWindowControl != null) {
            gameData.m_achievementWindow.m_achievementWindowControl.openRewardConfirmDialog(m_achievementId);
        }

    }
}

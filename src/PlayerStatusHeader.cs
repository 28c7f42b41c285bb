/*
 * Writes the player's name, optional name id, designation, class and sex mark from a PlayerDataSet
 * into the status window header.
 */
using misaRex;
using UnityEngine;
using wrap;

/// <summary>
/// プレイヤーステータス共通ウィンドウ ヘッダー
/// </summary>
public class PlayerStatusHeader : MonoBehaviour
{
	[SerializeField]
	private UILabel m_nameLabel;
	[SerializeField]
	private UILabel m_nameCodeLabel;
	[SerializeField]
	private UILabel m_degreeLabel;
	[SerializeField]
	private UILabel m_classLabel;
	[SerializeField]
	private UISprite m_sexSprite;

	public bool disp { set { this.gameObject.SetActive(value); } }

	public void setHeader(PlayerDataSet dataSet)
	{
		GameOptionDataSet gameOption = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);
		m_nameLabel.text = dataSet.GetName().ToString();
		// The id is shown as "(id)" only when the game option for name ids is on; otherwise the
		// label is cleared.
		m_nameCodeLabel.text = gameOption.isDispNameId() ? $"({dataSet.GetNameId().ToString()})" : string.Empty;
		String name = dataSet.GetDesignationName();
		// A missing or empty designation hides the degree label's parent row.
		if (name == null || name.length == 0)
		{
			m_degreeLabel.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			m_degreeLabel.text = name.ToString();
		}
		m_classLabel.text = dataSet.GetClassName(true).ToString();
		// Sex index 0 selects "STATUS1_mmark", and any other value selects "STATUS1_fmark".
		m_sexSprite.spriteName = dataSet.GetSexIndex() == 0 ? "STATUS1_mmark" : "STATUS1_fmark";
	}
}

/*
 * One action button on a player profile. Its serialized approachId picks the action, and its
 * setters drive the UIButton and the lock overlay. A click forwards the id to the shared player
 * status window unless the id is None.
 */
using UnityEngine;
using dradeVik;
using misaRex;

public class PlayerStatusApproachItem : MonoBehaviour
{
	public enum ApproachId{
		None = 0,
		Party = 1,
		Present,
		Trade,
		Friend,
	};

	// アプローチメニューID
	[SerializeField]
	private ApproachId m_approachId;

	[SerializeField]
	private GameObject m_lockObj = null;

	public ApproachId approachId
	{
		get {
			return m_approachId;
		}
	}

	public bool enable
	{
		set {
			UIButton btn = this.gameObject.GetComponent<UIButton>();
			btn.isEnabled = value;
		}
	}

	public bool isLock
	{
		set {
			m_lockObj.SetActive(value);
		}
	}

	public void OnClickItem()
	{
		if(m_approachId == ApproachId.None) {
			return;
		}
		
		GameDataSet  iGDS = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET);
		
		iGDS.m_PlayerStatusWindow.OnClickApproach(approachId);
	}
}

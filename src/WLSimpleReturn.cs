/*
 * Hides one object and shows another, after sending "OnEventSimpleReturn" to an optional owner.
 * Unlike the destroy variant, the hidden object is only deactivated, so it can be shown again
 * later.
 */
using UnityEngine;

// シンプル戻るコンポーネント
[AddComponentMenu("WLUI/Interaction/Simple Return")]
public class WLSimpleReturn : MonoBehaviour
{
	[SerializeField] private GameObject m_disableObj = null;
	public GameObject m_returnEnableObj = null;
	public GameObject m_owner = null;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	// 戻る
	public void OnSimpleReturn()
	{
		if (m_owner != null) {
			m_owner.SendMessage("OnEventSimpleReturn", null, SendMessageOptions.DontRequireReceiver);
		}
		if (m_disableObj != null) {
			m_disableObj.SetActive(false);
		}
		if (m_returnEnableObj != null) {
			m_returnEnableObj.SetActive(true);
		}
	}
}

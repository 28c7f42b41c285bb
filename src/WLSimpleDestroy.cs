/*
 * Closes a piece of UI in three steps: it notifies an optional owner, destroys the configured
 * object and reactivates another one. Both public handlers run the same steps and differ only in
 * the message name sent to the owner, so the owner can tell which one fired.
 */
using UnityEngine;

// シンプル破棄コンポーネント
[AddComponentMenu("WLUI/Interaction/Simple Destroy")]
public class WLSimpleDestroy : MonoBehaviour
{
	[SerializeField] private GameObject m_destroyObj = null;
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

	// 破棄
	public void OnSimpleDestroy()
	{
		if (m_owner != null) {
			m_owner.SendMessage("OnEventSimpleDestroy", null, SendMessageOptions.DontRequireReceiver);
		}
		if (m_destroyObj != null) {
			Destroy(m_destroyObj);
			// Clearing the reference makes a second call skip Destroy on an object that is already
			// queued for destruction.
			m_destroyObj = null;
		}
		if (m_returnEnableObj != null) {
			m_returnEnableObj.SetActive(true);
		}
	}

	// 破棄（戻す）
	public void OnSimpleDestroyReturn()
	{
		if (m_owner != null) {
			m_owner.SendMessage("OnEventSimpleDestroyReturn", null, SendMessageOptions.DontRequireReceiver);
		}
		if (m_destroyObj != null) {
			Destroy(m_destroyObj);
			m_destroyObj = null;
		}
		if (m_returnEnableObj != null) {
			m_returnEnableObj.SetActive(true);
		}
	}
}

using UnityEngine;

// トゥイーン終了破棄
[AddComponentMenu("WLUI/Interaction/Tween Potison Finished Destroy")]
public class WLTweenPotisionFinishedDestroy : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	// トゥイーン終了後破棄
	public void OnFinishedDestroy(GameObject tmp)
	{
		Debug.Log("OnFinishedDestroy Name:" + tmp.name);
		TweenPosition tp = tmp.GetComponent<TweenPosition>();
		if (tp != null && tmp.transform.localPosition == tp.from) {
			Debug.Log("OnFinishedDestroy from Name:" + tmp.name);
			Object.Destroy(tmp);
		}
	}
}

using UnityEngine;

[AddComponentMenu("WLUI/Interaction/UI Depth")]
// 深さを調整する
public class WLUIDepth : MonoBehaviour
{
	public int depth = 0; 

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}

using UnityEngine;

// トグル型が閉じた時の処理
[AddComponentMenu("WLUI/Interaction/Toggle Close")]
public class WLToggleClose : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	// 「閉じる」が押された
	public void OnCloseButton()
	{
		GameObject obj = WLUITools.FindChild(gameObject, "CloseButton");
		if (obj != null) {
			UIButton btn = obj.GetComponent<UIButton>();
			if (btn != null) {
				EventDelegate.Execute(btn.onClick);
			}
			UIPlayTween PT = obj.GetComponent<UIPlayTween>();
			if (PT != null) {
				PT.Play(true);
			}
		}
	}
}

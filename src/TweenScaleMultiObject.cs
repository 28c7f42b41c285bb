//========================================================================
/// <summary>
/// サイズ変更のアニメーション用
/// </summary>
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies this object's local scale onto every listed object each frame, so the TweenScale started
/// here in Start scales them all together.
/// </summary>
public class TweenScaleMultiObject : MonoBehaviour {
	//****************************************************************
	// フィールド
	public List<GameObject> m_targetObjectList = new List<GameObject>();

	//****************************************************************
	// [MonoBehaviour]
	void Start() {
		TweenScale tween = GetComponent<TweenScale>();
		if (tween) {
			tween.PlayForward();
		}
	}
	
	void Update() {
		foreach (GameObject target in m_targetObjectList) {
			// Null or destroyed entries are skipped.
			if (target) {
				target.transform.localScale = transform.localScale;
			}
		}
	}
}

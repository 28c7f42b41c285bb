//==========================================================================
/// <summary>
/// プレイヤーのステータス画面制御クラス
/// </summary>
using System;
using UnityEngine;

/// <summary>
/// Drives an Animator by playing one of five inspector-assigned clips chosen by AnimId, and
/// remembers the last id it played so that repeated requests for the same id are ignored.
/// </summary>
public class PlayerStatusAnimControl : MonoBehaviour {
	//================================================================
	/// <summary>
	/// アニメーション種類
	/// </summary>
	public enum AnimId {
		None = 0,
		Default,
		ProfileVirt,
		ProfileHori,
		ProfileHoriToDef,
		ProfileVirtToDef,
	}

	//****************************************************************
	// [Inspector].
	[SerializeField]
	Animator      m_animator;		///< 再生対象のAnimator

	[SerializeField]
	AnimationClip m_animDefault;	///< デフォルトのアニメーション

	[SerializeField]
	AnimationClip m_animProfileHori;	///< プロフィール横

	[SerializeField]
	AnimationClip m_animProfileVirt;	///< プロフィール縦

	[SerializeField]
	AnimationClip m_animProfileHoriToDef;	///< プロフィール横->デフォルト

	[SerializeField]
	AnimationClip m_animProfileVirtToDef;	///< プロフィール縦->デフォルト

	//****************************************************************
	// メンバ変数
	AnimId m_animId;	///< 現在のアニメーション種類

	//****************************************************************
	// プロパティ.

	/// <summary>
	/// 現在のアニメーション種類
	/// </summary>
	public AnimId animId {
		get { return m_animId; }
	}

	//****************************************************************
	// メソッド.

	// [MonoBehaviour] Awake
	void Awake() {
		// Starting at None means the first startAnim call with any real id gets past the same-id
		// check below.
		m_animId = AnimId.None;
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	/// <param name="id">アニメーション種類</param>
	public void startAnim(AnimId id) {
		// Asking again for the current id returns without calling Play, so calling this every
		// frame does not restart the clip.
		if (id == animId) {
			return;
		}
		// アニメーション名取得.
		String n = String.Empty;
		// The Animator state is looked up by the clip's name, so each state must be named exactly
		// like its clip; None or any other value returns early and leaves m_animId unchanged.
		switch (id) {
		case AnimId.Default:       n = m_animDefault.name;       break;
		case AnimId.ProfileHori:   n = m_animProfileHori.name;   break;
		case AnimId.ProfileVirt:   n = m_animProfileVirt.name;   break;
		case AnimId.ProfileHoriToDef: n = m_animProfileHoriToDef.name; break;
		case AnimId.ProfileVirtToDef: n = m_animProfileVirtToDef.name; break;
		case AnimId.None:
		default:
			return;
		}
		// ベースレイヤーで再生開始.
		m_animator.Play(n);
		// IDを更新.
		m_animId = id;
	}

	/// <summary>
	/// アニメーションの再生中か判定する
	/// </summary>
	/// <returns>再生中ならtrue</returns>
	public bool isAnimation() {
		// アニメーターなし.
		if (m_animator == null) {
			return false;
		}

		// 現在のアニメーション進捗を判定.
		float normalizedTime = m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
		// normalizedTime on layer 0 counts finished loops plus the current fraction: 0.4 means 40%
		// through the first pass and returns true, while 1.0 or more (the end, or any later loop
		// of a looping state) returns false.
		if (normalizedTime < 1.0f) {
			return true;
		}

		return false;
	}
}

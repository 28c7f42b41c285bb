/*
 * Sets a sprite's name from a table indexed by state, using the assigned sprite or else one on
 * this object. With no sprite, or a state out of range, nothing changes.
 */
using UnityEngine;

/// <summary>
/// 状態番号に対応するスプライト名へ、UISpriteの絵を切り替える。WLSwitchObjectsから呼ばれる。
/// </summary>
[AddComponentMenu("WLUI/Widget/Switch Sprite Name")]
public class WLUISwitchSpriteName : MonoBehaviour
{
	[SerializeField] private UISprite	m_sprite;						// 対象のスプライト
	[SerializeField] private string[]	m_spriteNames = new string[0];	// 状態ごとのスプライト名

	/// <summary>状態を切り替える。範囲外の状態は無視する</summary>
	public void ChangeState(int state)
	{
		UISprite sprite = (m_sprite != null) ? m_sprite : GetComponent<UISprite>();
		if (sprite == null || state < 0 || state >= m_spriteNames.Length)
		{
			return;
		}
		sprite.spriteName = m_spriteNames[state];
	}
}

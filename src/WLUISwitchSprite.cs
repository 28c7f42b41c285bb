/*
 * Activates only the sprite whose index equals value and deactivates the rest; a value outside the
 * array hides every sprite. Awake applies the serialized value.
 */
using UnityEngine;

/// <summary>
/// 番号(value)に対応する子スプライトだけを表示する切り替えスプライト。
/// </summary>
[AddComponentMenu("WLUI/Widget/Switch Sprite")]
public class WLUISwitchSprite : MonoBehaviour
{
	[SerializeField] private UISprite[]	m_sprites;	// 番号ごとのスプライト
	[SerializeField] private int		m_value = 0;

	/// <summary>表示する番号</summary>
	public int value
	{
		get { return m_value; }
		set
		{
			m_value = value;
			apply();
		}
	}

	private void Awake()
	{
		apply();
	}

	private void apply()
	{
		for (int i = 0; i < m_sprites.Length; i++)
		{
			WLUITools.SetObjActive(m_sprites[i], i == m_value);
		}
	}
}

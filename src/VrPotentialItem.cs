/*
 * Fills one list row from the given values; setItem overwrites all four widgets on each call and
 * writes the line number as decimal text.
 */
using UnityEngine;

/// <summary>
/// ポテンシャルリストの1項目(PlayerStatusPotentialControlが並べる)。
/// </summary>
public class VrPotentialItem : MonoBehaviour
{
	[SerializeField] private UILabel	m_nameLabel;		// スキル名
	[SerializeField] private UILabel	m_commentLabel;		// 説明
	[SerializeField] private UISprite	m_iconSprite;		// アイコン
	[SerializeField] private UILabel	m_lineLabel;		// ライン番号

	/// <summary>表示を設定</summary>
	public void setItem(string name, string comment, string iconName, int lineId)
	{
		m_nameLabel.text = name;
		m_commentLabel.text = comment;
		m_iconSprite.spriteName = iconName;
		m_lineLabel.text = lineId.ToString();
	}
}

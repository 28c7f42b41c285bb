/*
 * Shows the text of one recruit condition by writing it to its label through WLUITools.
 */
using UnityEngine;

// パーティ募集の条件(「誰でもOK」など)を1つ表示する要素.
public class PartyConditionElement : MonoBehaviour {
	[SerializeField] private UILabel	m_label = null;

	public void SetLabel( string text )
	{
		WLUITools.SetLabel( m_label, text );
	}
}

/*
 * A chapter row in the quest list that exposes its label texts, status color and reward button
 * through setters. An empty or null status hides the status label instead of showing blank text.
 */
using UnityEngine;

public class VrQuestChapterItem : MonoBehaviour
{
	[SerializeField]
	private UILabel		m_nameLabel;

	[SerializeField]
	private UILabel		m_statusLabel;

	[SerializeField]
	private GameObject	m_rewardObj;

	public string nameLabel
	{
		set { m_nameLabel.text = value; }
	}

	public string statusLabel
	{
		set {
			if( value == null || value.Length == 0 ){
				m_statusLabel.gameObject.SetActive(false);
			}else{
				m_statusLabel.gameObject.SetActive(true);
				m_statusLabel.text = value;
			}
		}
	}
	
	public void setStatusLabelColor( float r, float g, float b )
	{
		// The three-argument Color constructor makes the label fully opaque.
		m_statusLabel.color = new Color( r, g, b );
	}

	public bool isRewardButton{
		set { m_rewardObj.SetActive(value); }
	}
}

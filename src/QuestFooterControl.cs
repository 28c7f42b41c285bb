/*
 * Keeps the quest footer icons' states in step. dispCursor marks the icon matching an index as
 * Select and every other non-disabled icon as Enable, and it records the index only when that icon
 * is not disabled. The recorded index starts as All. setStatus changes just the first icon with a
 * matching index.
 */
using misaRex;
using UnityEngine;

public class QuestFooterControl : MonoBehaviour
{
	[SerializeField]
	private QuestFooterIcon[] m_footerIconList;

	public QuestFooterIcon.FooterIndex selectFooterId
	{
		get; private set;
	}

	void Awake()
	{
		selectFooterId = QuestFooterIcon.FooterIndex.All;
	}

	public void dispCursor( QuestFooterIcon.FooterIndex id )
	{
		if( m_footerIconList == null ){
			return;
		}
		
		foreach( var w in m_footerIconList )
		{
			if( w == null ){
				continue;
			}
			
			// Disabled icons are skipped, so selecting a disabled index leaves selectFooterId
			// unchanged.
			if( w.status != QuestFooterIcon.Status.Disable )
			{
				if( w.footerId == id ){
					w.status = QuestFooterIcon.Status.Select;
					selectFooterId = id;
				}
				else{
					w.status = QuestFooterIcon.Status.Enable;
				}
			}
		}
	}
	
	public void setStatus( QuestFooterIcon.FooterIndex id, QuestFooterIcon.Status status )
	{
		if( m_footerIconList == null ){
			return;
		}
		
		foreach( var w in m_footerIconList )
		{
			if( w == null ){
				continue;
			}
			
			if( w.footerId == id ){
				w.status = status;
				break;
			}
		}
	}
}

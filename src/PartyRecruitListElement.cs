/*
 * Fills one row of a party recruitment list. Init writes the row's text labels, shows the key
 * sprite for password parties, and picks one of two visual states by whether the row index is even
 * or odd. Condition tags are rebuilt as prefab instances under a table only when the set of
 * condition strings differs from the cached set, and the same parity picks blue or green tag
 * prefabs. Init stores m_lineIdx before calling SetConditionTable, which reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyRecruitListElement : MonoBehaviour {
	[SerializeField] private UILabel	m_labelNo		= null;
	[SerializeField] private UILabel	m_labelName		= null;
	[SerializeField] private UILabel	m_labelMemberNum= null;
	[SerializeField] private UILabel	m_labelMemberMax= null;
	[SerializeField] private UILabel	m_labelLevel	= null;
	[SerializeField] private UILabel	m_labelMap		= null;
	[SerializeField] private UILabel	m_labelType		= null;
	[SerializeField] private UILabel	m_labelComment	= null;
	[SerializeField] private UISprite	m_sprKey		= null;
	[SerializeField] private UITable	m_tblCondition	= null;

	/// <summary>
	/// Keys are the condition strings last built into the table; the values only mark presence.
	/// </summary>
	private	Dictionary<string, int>	m_cacheConditionList = new Dictionary<string, int>();

	[SerializeField] private WLSwitchObjects	m_switchObjects = null;
	// 行番号（順序）
	[SerializeField] private int				m_lineIdx		= 0;

	public void Init(int idx, string no, string name, string memberNum, string level, string map, string type, List<string> conditionList, string comment, bool isPassword )
	{
		m_lineIdx = idx;
		// idx & 1 is 0 for even rows and 1 for odd rows, so idx 5 gives state 1.
		SetColorType((idx & 1));
		WLUITools.SetLabel( m_labelNo, no );
		WLUITools.SetLabel( m_labelName,  name);
		WLUITools.SetLabel( m_labelMemberNum, memberNum );
		WLUITools.SetLabel( m_labelLevel, level );
		WLUITools.SetLabel( m_labelMap, map );
		WLUITools.SetLabel( m_labelType, type );
		SetConditionTable( conditionList );
		WLUITools.SetLabel( m_labelComment, comment );
		WLUITools.SetObjActive( m_sprKey, isPassword );
	}

	// 条件表示のセット
	private void SetConditionTable( List<string> conditionList )
	{
		if( m_tblCondition == null ){
			return;
		}

		// キャッシュと値が同じなら更新しない
		bool	isSameValue = true;
		// The check ignores order, so ["A","B"] after ["B","A"] counts as the same and the tags
		// keep their earlier order.
		if( m_cacheConditionList.Count == conditionList.Count ){
			foreach( string cl in conditionList ){
				if( !m_cacheConditionList.ContainsKey( cl ) ){
					isSameValue = false;
					break;
				}
			}
		}
		else{
			isSameValue = false;
		}

		if( isSameValue ){
			return;
		}

		// Old tags and the cache are cleared before the prefab check, so a missing prefab leaves
		// an empty table and the next call rebuilds.
		WLUITools.DestroyAllChild( m_tblCondition.gameObject, false );
		m_cacheConditionList.Clear();

		GameObject	prefab		= null;
		if( (m_lineIdx & 1) == 0 ){
			prefab			= m_prefabElementBlue;
		}
		else{
			prefab			= m_prefabElementGreen;
		}

		if( prefab == null ){
			return;
		}

		foreach( string cl in conditionList ){
			GameObject	go			= WLUITools.OpenPrefab( m_tblCondition.gameObject, prefab, false, true, 10 );
			PartyConditionElement	pce	= go.GetComponent<PartyConditionElement>();

			pce.SetLabel( cl );

			m_cacheConditionList[cl] = 1;
		}

		// Asks the table to lay out the newly added children.
		m_tblCondition.repositionNow = true;
	}

	#pragma warning disable 0649
	[SerializeField ] private GameObject		m_prefabElementBlue;	// 条件青表示用プレハブ
	[SerializeField ] private GameObject		m_prefabElementGreen;	// 条件緑表示用プレハブ
	#pragma warning restore 0649

	private void SetColorType( int idx )
	{
		if( m_switchObjects != null ){
			// Masking again keeps the state at 0 or 1 for any caller.
			m_switchObjects.ChangeState( idx & 1 );
		}
	}
}

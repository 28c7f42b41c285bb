/*
 * Shows a "[Pn]" mark for a party member's chosen target and destroys itself once that choice no
 * longer holds. Init stores the member and its target, and setPartyMemberNo writes the label and
 * shifts it by slot. Each Update asks the game data set and the draw object manager whether the
 * member is still in the party and still targets the same group and id. While it is valid, the
 * label takes its colour from the active table for the current target, or otherwise from the
 * inactive table.
 */
using UnityEngine;

public class PartyTargetMark : MonoBehaviour {

	[SerializeField]
	UILabel m_label = null;
	private int m_partyMemberNo;
	private int m_partyCharacterId = -1;
	private int m_targetCharacterGroupId;
	private int m_targetCharacterId = -1;

	private misaRex.GameDataSet m_iGDS = null;
	private dradeVik.DrawObjectManager m_dom = null;

	public Color[] m_activeColorTbl = null;
	public Color[] m_deactiveColorTbl = null;


	// Use this for initialization
	void Start () {

		misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
		m_iGDS = (misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
		m_dom = (dradeVik.DrawObjectManager)im.getInstance(misaRex.INSTANCEID.DRAWOBJECT_MANAGER);
	}
	
	// Update is called once per frame
	void Update () {

		if (null != m_iGDS)
		{
			bool invalid = false;

			int partyMemberNo = m_iGDS.getPartyMemberNo(m_partyCharacterId);
			// A member number of zero or less means the character is no longer in the party.
			if (partyMemberNo <= 0) {
				
				invalid = true;
			
			} else {
				
				dradeVik.DrawObjectManagerObject objData = m_dom.getObject(dradeVik.SORT_GROUP.FRONTCHARACTER, m_partyCharacterId);
				if( (null == objData) ||
					(objData.m_targetGroupId != m_targetCharacterGroupId) ||
				    (objData.m_targetCharacterId != m_targetCharacterId) ) {
					
					invalid = true;
					
				} else {
				
					if (partyMemberNo != m_partyMemberNo) {
						//m_LeaderPaletteではないので、キャラクターの順番が変わると色を変えられるように対応しておきます
						setPartyMemberNo(partyMemberNo);
					}
				}
			}
			if (invalid) {
				Destroy(gameObject);

			} else {
				Color[] colorTbl = null;
				if( (m_iGDS.m_nowTargetGroup == m_targetCharacterGroupId) &&
					(m_iGDS.m_nowTargetId == m_targetCharacterId) ) {
					colorTbl = m_activeColorTbl;
				} else {
					colorTbl = m_deactiveColorTbl;
				}
				if (null != colorTbl) {
					// Member numbers are 1-based, so member 3 reads index 2.
					if (m_partyMemberNo <= colorTbl.Length
						&& null != m_label) {
						m_label.color = colorTbl[m_partyMemberNo - 1];
					}
				}

			}
		}
	}

	public void Init(int partyMemberNo, int partyCharacterId, 
		int targetCharacterGroupId,
		int targetCharacterId) {
		m_partyCharacterId = partyCharacterId;
		m_targetCharacterGroupId = targetCharacterGroupId;
		m_targetCharacterId = targetCharacterId;
		setPartyMemberNo(partyMemberNo);
	}

	void setPartyMemberNo(int partyMemberNo) {
		m_partyMemberNo = partyMemberNo;

		if (null != m_label) {
			// Besides setting the text, this shifts the mark sideways by slot.
			m_label.text = "[P" + m_partyMemberNo + "]";

			//m_LeaderPaletteではないので、文字数に合わせて1文字当たりの横幅を変更はしない
			float charWidth = m_label.printedSize.x;
			Vector3 pos = transform.localPosition;
			// For example, with charWidth 10 the base is -15, so slot 1 sits at -15, slot 2 at -5
			// and slot 3 at 5.
			pos.x = -(charWidth*3f)*0.5f + charWidth*(m_partyMemberNo-1);
			transform.localPosition = pos;
		}
	}

	public int PartyMemberNo {
		get {
			return m_partyMemberNo;
		}
	}
	public int PartyCharacterId {
		get {
			return m_partyCharacterId;
		}
	}
}

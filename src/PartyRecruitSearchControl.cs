/*
 * Edits a party-recruit search filter through popups, level inputs and condition checkboxes. Start
 * resolves the game data set and its recruit manager, creates m_searchInfo and seeds it from the
 * manager's current list filter, or builds a local default when no manager exists. ChangeStatus
 * redraws the whole panel from m_searchInfo: it rebuilds the type popup, then shows the zone,
 * quest or tower choices and level fields for the current type, and finally mirrors the condition
 * flags. The popup handlers write the user's choice into m_searchInfo and call ChangeStatus again.
 * The level handlers clamp the entry between m_lvLimitMin and 30 and keep min no greater than max,
 * and the value property hands the live filter to callers.
 */
using UnityEngine;

public class PartyRecruitSearchControl : MonoBehaviour {

	[SerializeField] private WLDialogResult m_wlDlgResult;

	[SerializeField] private UILabel	m_labelType;
	[SerializeField] private UILabel	m_labelPurpose;
	[SerializeField] private UILabel	m_labelMap;
	[SerializeField] private UILabel	m_labelLvMin;
	[SerializeField] private UILabel	m_labelLvMax;

	[SerializeField] private UIToggle	m_chkboxAlwaysOK;
	[SerializeField] private UIToggle	m_chkboxFirstLook;
	[SerializeField] private UIToggle	m_chkboxMattari;
	[SerializeField] private UIToggle	m_chkboxEarnest;

	[SerializeField] private WLUIPopupList	m_pplistType;
	[SerializeField] private WLUIPopupList	m_pplistPurpose;
	[SerializeField] private WLUIPopupList	m_pplistMap;

	[SerializeField] private UISprite 		m_ddaType;
	[SerializeField] private UISprite 		m_ddaPurpose;
	[SerializeField] private UISprite 		m_ddaMap;

	[SerializeField] private UIInput 		m_inputLvMin;
	[SerializeField] private UIInput 		m_inputLvMax;

	/// <summary>
	/// Resolved lazily by SetupEko and cached; null until a lookup succeeds.
	/// </summary>
	private misaRex.GameDataSet 				m_iGDS = null;
	private ekoParty.PartyRecruitManager 		m_partyRecruitMan = null;
	/// <summary>
	/// The filter under edit, shared by every handler and by ChangeStatus; null until Start runs.
	/// </summary>
	private ekoParty.PartyRecruitManager.PartyRecruitFilterInfo 	m_searchInfo = null;

	/// <summary>
	/// Looks up the recruit manager only while m_iGDS is still null, so once the game data set is
	/// found later calls do nothing; if the lookup fails both fields stay null and the next call
	/// tries again.
	/// </summary>
	private void SetupEko(){
		if(m_iGDS == null) {
			m_iGDS = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
			if(m_iGDS != null) {
				m_partyRecruitMan = m_iGDS.m_partyRecruitManager;
			}
		}
	}

	//-------------------------------------------------------------------------
	// WLDialogResult
	//-------------------------------------------------------------------------
	private void OnDialogResult(WLDialogResult.ResultCode result)
	{
		if((m_partyRecruitMan != null)&&(m_searchInfo != null)){
		}
	}

	// Use this for initialization
	void Start () {
		SetupEko();

		if(m_wlDlgResult != null) {
			m_wlDlgResult.onFinishedCallback += OnDialogResult;
		}

		if(m_partyRecruitMan != null) {
			// The fresh filter takes the manager's m_listFilter when there is one; otherwise
			// whatever createSearchRecruitInfo set up stands.
			m_searchInfo = m_partyRecruitMan.createSearchRecruitInfo();
			if(m_partyRecruitMan.m_listFilter != null) {
				m_searchInfo.copySearchFrom(m_partyRecruitMan.m_listFilter);
			}
		}else{
			// Without a manager the filter is built locally, and ChangeStatus then returns at its
			// manager check, so the widgets keep their scene state while the handlers still edit
			// this filter.
			InitDummy();
		}

		// Must come after m_searchInfo is assigned, because ChangeStatus reads it without a null
		// check.
		ChangeStatus();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Default filter for the no-manager path: type none and levels 1 to 30, the same upper bound
	/// the level submit handlers clamp to; other fields keep their constructor values.
	/// </summary>
	private void InitDummy()
	{
		m_searchInfo = new ekoParty.PartyRecruitManager.PartyRecruitFilterInfo();
		m_searchInfo.m_recruitType = ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_NONE;

		m_searchInfo.m_lvFilterMin = 1;
		m_searchInfo.m_lvFilterMax = 30;
	}

	/// <summary>
	/// Returns the same object the handlers edit, so callers see every later change; null before
	/// Start.
	/// </summary>
	public ekoParty.PartyRecruitManager.PartyRecruitFilterInfo value
	{
		get{
			return m_searchInfo;
		}
	}

	/// <summary>
	/// Skips unassigned toggles so an optional checkbox can be left empty in the scene.
	/// </summary>
	private void SetCheck(UIToggle toggle, bool check){
		if(toggle == null) return;
		toggle.value = check;
	}

	/// <summary>
	/// Needs all three popups, the manager and its condition data, and returns with the widgets
	/// untouched if any is missing; m_searchInfo must already be set.
	/// </summary>
	private void ChangeStatus()
	{
		if((m_pplistType == null)||(m_pplistPurpose == null)||(m_pplistMap == null)){
			return;
		}

		if(m_partyRecruitMan == null){
			return;
		}
		if(m_partyRecruitMan.m_conditionData == null){
			return;
		}

		ekoParty.PartyRecruitManager.ConditionData conditionData = m_partyRecruitMan.m_conditionData;

		WLUITools.SetLabel(m_labelType, ekoParty.PartyRecruitManager.getTypeLabel(m_searchInfo.m_recruitType).ToString());

		// Each type except the RECRUIT_TYPE_MAX sentinel is added with the enum value as item
		// data, which OnChangeType casts back; typeStr stays empty only if the current type
		// matches no added entry.
		m_pplistType.Clear();
		string typeStr = string.Empty;
		foreach(ekoParty.PartyRecruitManager.RecruitType recruitType in System.Enum.GetValues(typeof(ekoParty.PartyRecruitManager.RecruitType))){
			if(recruitType == ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_MAX){
				continue;
			}
			string typeName = ekoParty.PartyRecruitManager.getTypeLabel(recruitType).ToString();
			m_pplistType.AddItem(typeName, recruitType);
			if(recruitType == m_searchInfo.m_recruitType){
				typeStr = typeName;
			}
		}
		m_pplistType.Set(typeStr, false);

		// A type with no case here leaves the purpose, map and level widgets as they were.
		switch(m_searchInfo.m_recruitType){
		case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_NONE:
			WLUITools.SetLabel(m_labelPurpose, string.Empty);
			WLUITools.SetLabel(m_labelMap, string.Empty);

			WLUITools.SetLabel(m_labelLvMin, "--");
			WLUITools.SetLabel(m_labelLvMax, "--");
			WLUITools.SetObjActive(m_pplistPurpose, false);
			WLUITools.SetObjActive(m_ddaPurpose, false);
			WLUITools.SetObjActive(m_pplistMap, false);
			WLUITools.SetObjActive(m_ddaMap, false);
			WLUITools.SetObjActive(m_inputLvMin, false);
			WLUITools.SetObjActive(m_inputLvMax, false);

			break;
		// Zone search uses only the map picker, shown only when the condition data has zones;
		// level inputs are always shown.
		case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_ZONE:
			WLUITools.SetLabel(m_labelPurpose, string.Empty);
			WLUITools.SetObjActive(m_pplistPurpose, false);
			WLUITools.SetObjActive(m_ddaPurpose, false);

			{
				bool active = (conditionData.m_conditionZoneInfoList.Length > 0);
				WLUITools.SetObjActive(m_pplistMap, active);
				WLUITools.SetObjActive(m_ddaMap, active);
			}
			WLUITools.SetObjActive(m_inputLvMin, true);
			WLUITools.SetObjActive(m_inputLvMax, true);

			// The returned id replaces m_zoneId before the loop below matches it; an id of 0 makes
			// the loop take the first zone.
			m_searchInfo.m_zoneId = conditionData.findZoneId(m_searchInfo.m_zoneId);
			// Zone searches have no per-entry level floor, so the floor used by the submit
			// handlers resets to 1.
			m_searchInfo.m_lvLimitMin = 1;
			if(m_inputLvMin != null) {
				m_inputLvMin.Set(m_searchInfo.m_lvFilterMin.ToString(), false);
			}
			if(m_inputLvMax != null) {
				m_inputLvMax.Set(m_searchInfo.m_lvFilterMax.ToString(), false);
			}

			m_pplistMap.Clear();
			bool change = false;
			// Example: with m_zoneId 0 and zones A(5), B(7), A is selected and m_zoneId becomes 5,
			// so B no longer matches; with m_zoneId 7, A is skipped and B is selected.
			bool setFirst = true;
			foreach(ekoParty.PartyRecruitManager.ConditionZoneInfo zoneInfo in conditionData.m_conditionZoneInfoList){
				string zoneName = zoneInfo.m_zoneName.ToString();
				m_pplistMap.AddItem(zoneName, zoneInfo.m_zoneId);
				if((setFirst && m_searchInfo.m_zoneId == 0) || zoneInfo.m_zoneId == m_searchInfo.m_zoneId){
					m_pplistMap.Set(zoneName, false);
					WLUITools.SetLabel(m_labelMap, zoneName);
					WLUITools.SetLabel(m_labelLvMin, m_searchInfo.m_lvFilterMin.ToString());
					WLUITools.SetLabel(m_labelLvMax, m_searchInfo.m_lvFilterMax.ToString());
					if(m_searchInfo.m_zoneId == 0){
						m_searchInfo.m_zoneId = zoneInfo.m_zoneId;
						m_searchInfo.m_zoneName = zoneInfo.m_zoneName;
					}
					change = true;
					setFirst = false;
				}
			}
			// No zone matched, either because the list is empty or the id is absent, so the map
			// label is cleared while the level labels keep their earlier text.
			if(change == false){
				WLUITools.SetLabel(m_labelMap, string.Empty);
			}
			break;
		// Level inputs start hidden and are shown again only when a quest is selected below.
		case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST:
			WLUITools.SetObjActive(m_pplistPurpose, (conditionData.m_conditionQuestInfoList.Length > 0));
			WLUITools.SetObjActive(m_ddaPurpose, (conditionData.m_conditionQuestInfoList.Length > 0));
			WLUITools.SetObjActive(m_pplistMap, false);
			WLUITools.SetObjActive(m_ddaMap, false);
			WLUITools.SetObjActive(m_inputLvMin, false);
			WLUITools.SetObjActive(m_inputLvMax, false);

			m_pplistPurpose.Clear();
			m_searchInfo.m_questId = conditionData.findQuestId(m_searchInfo.m_questId);
			if(conditionData.m_conditionQuestInfoList.Length > 0)
			{
				// setFirst was declared in the zone case; C# switch sections share one scope, so
				// it is reassigned here before use.
				setFirst = true;
				foreach(ekoParty.PartyRecruitManager.ConditionQuestInfo quest in conditionData.m_conditionQuestInfoList){
					string questName = quest.m_questName.ToString();
					m_pplistPurpose.AddItem(questName, quest.m_questId);
					if((setFirst && m_searchInfo.m_questId == 0) || quest.m_questId == m_searchInfo.m_questId){
						m_pplistPurpose.Set(questName, false);
						WLUITools.SetLabel(m_labelPurpose, questName);
						WLUITools.SetLabel(m_labelMap, quest.m_zoneName.ToString());

						// The quest's minimum level becomes the floor and pulls both filter bounds
						// up to it; example: quest minimum 10 with filter 1 to 5 gives 10 to 10,
						// while filter 12 to 20 is left alone.
						m_searchInfo.m_lvLimitMin = quest.m_lvMin;
						if(m_searchInfo.m_lvFilterMin < m_searchInfo.m_lvLimitMin) {
							m_searchInfo.m_lvFilterMin = m_searchInfo.m_lvLimitMin;
						}
						if(m_searchInfo.m_lvFilterMax < m_searchInfo.m_lvLimitMin){
							m_searchInfo.m_lvFilterMax = m_searchInfo.m_lvLimitMin;
						}
						if(m_searchInfo.m_questId == 0){
							m_searchInfo.m_questId = quest.m_questId;
							m_searchInfo.m_questName = quest.m_questName;
						}

						WLUITools.SetObjActive(m_inputLvMin, true);
						WLUITools.SetObjActive(m_inputLvMax, true);
						if(m_inputLvMin != null) {
							m_inputLvMin.Set(m_searchInfo.m_lvFilterMin.ToString(), false);
						}
						if(m_inputLvMax != null) {
							m_inputLvMax.Set(m_searchInfo.m_lvFilterMax.ToString(), false);
						}

						WLUITools.SetLabel(m_labelLvMin, m_searchInfo.m_lvFilterMin.ToString());
						WLUITools.SetLabel(m_labelLvMax, m_searchInfo.m_lvFilterMax.ToString());

						setFirst = false;
					}
				}
			}else{
				// With no quests the purpose label shows a game message instead and the map label
				// is cleared.
				string messageStr = util.Util.getGameMessage(2452).ToString();
				WLUITools.SetLabel(m_labelPurpose, messageStr);
				WLUITools.SetLabel(m_labelMap, string.Empty);
			}
			break;
		// Works like the quest case, taking its entries from the tower list and showing the tower
		// name in both the purpose and map labels.
		case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER:
			WLUITools.SetObjActive(m_pplistPurpose, (conditionData.m_conditionTowerInfoList.Length > 0));
			WLUITools.SetObjActive(m_ddaPurpose, (conditionData.m_conditionTowerInfoList.Length > 0));
			WLUITools.SetObjActive(m_pplistMap, false);
			WLUITools.SetObjActive(m_ddaMap, false);
			WLUITools.SetObjActive(m_inputLvMin, false);
			WLUITools.SetObjActive(m_inputLvMax, false);

			m_pplistPurpose.Clear();
			m_searchInfo.m_towerId = conditionData.findTowerId(m_searchInfo.m_towerId);
			if(conditionData.m_conditionTowerInfoList.Length > 0)
			{
				setFirst = true;
				foreach(ekoParty.PartyRecruitManager.ConditionTowerInfo tower in conditionData.m_conditionTowerInfoList){
					string towerName = tower.m_name.ToString();
					m_pplistPurpose.AddItem(towerName, tower.m_towerId);
					if((setFirst && m_searchInfo.m_towerId == 0) || tower.m_towerId == m_searchInfo.m_towerId){
						m_pplistPurpose.Set(towerName, false);
						WLUITools.SetLabel(m_labelPurpose, tower.m_name.ToString());
						WLUITools.SetLabel(m_labelMap, tower.m_name.ToString());

						// The tower's minimum level is raised to at least 1 before it becomes the
						// floor, so a tower minimum of 0 gives a floor of 1.
						int minLv = tower.m_minLevel;
						if(minLv < 1){
							minLv = 1;
						}
						int recommLv = tower.m_recommendLevel;
						if(recommLv > 30){
							recommLv = 30;
						}

						// Example: floor 12 with filter 1 to 8 gives 12 to 12; filter 15 to 20 is
						// unchanged.
						m_searchInfo.m_lvLimitMin = minLv;
						if(m_searchInfo.m_lvFilterMin < m_searchInfo.m_lvLimitMin) {
							m_searchInfo.m_lvFilterMin = m_searchInfo.m_lvLimitMin;
						}
						if(m_searchInfo.m_lvFilterMax < m_searchInfo.m_lvLimitMin){
							m_searchInfo.m_lvFilterMax = m_searchInfo.m_lvLimitMin;
						}
						if(m_searchInfo.m_towerId == 0){
							m_searchInfo.m_towerId = tower.m_towerId;
							m_searchInfo.m_towerName = tower.m_name;
						}

						WLUITools.SetObjActive(m_inputLvMin, true);
						WLUITools.SetObjActive(m_inputLvMax, true);
						if(m_inputLvMin != null) {
							m_inputLvMin.Set(m_searchInfo.m_lvFilterMin.ToString(), false);
						}
						if(m_inputLvMax != null) {
							m_inputLvMax.Set(m_searchInfo.m_lvFilterMax.ToString(), false);
						}

						WLUITools.SetLabel(m_labelLvMin, m_searchInfo.m_lvFilterMin.ToString());
						WLUITools.SetLabel(m_labelLvMax, m_searchInfo.m_lvFilterMax.ToString());

						setFirst = false;
					}
				}
			}else{
				string messageStr = util.Util.getGameMessage(2453).ToString();
				WLUITools.SetLabel(m_labelPurpose, messageStr);
				WLUITools.SetLabel(m_labelMap, string.Empty);
			}
			break;
		}

		// Checkboxes are refreshed from the flags on every redraw, whatever the type.
		SetCheck(m_chkboxAlwaysOK, m_searchInfo.IsConditionFlag(ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_ANYONE_OK));
		SetCheck(m_chkboxFirstLook, m_searchInfo.IsConditionFlag(ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_FIRST_LOOK));
		SetCheck(m_chkboxMattari, m_searchInfo.IsConditionFlag(ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_MATTARI));
		SetCheck(m_chkboxEarnest, m_searchInfo.IsConditionFlag(ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_EARNEST));
	}

	/// <summary>
	/// Stores the selected type from the popup's item data; the redraw that follows rebuilds every
	/// popup, this one included, for the new type.
	/// </summary>
	public void OnChangeType()
	{
		belmelin.Utilwl3d.log(2, "OnChangeType");

		if((m_pplistType != null)&&(m_searchInfo != null)){
			m_searchInfo.m_recruitType = (ekoParty.PartyRecruitManager.RecruitType)((int)m_pplistType.data);
		}

		ChangeStatus();
	}

	/// <summary>
	/// Stores the selected quest or tower id and its shown name; the redraw then applies that
	/// entry's level floor. For any other type only the redraw happens.
	/// </summary>
	public void OnChangePurpose()
	{
		belmelin.Utilwl3d.log(2, "OnChangePurpose");

		if((m_pplistPurpose != null)&&(m_searchInfo != null)){
			switch(m_searchInfo.m_recruitType){
			case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST:
				m_searchInfo.m_questId = (int)m_pplistPurpose.data;
				m_searchInfo.m_questName = new wrap.String(m_pplistPurpose.value);
				break;
			case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER:
				m_searchInfo.m_towerId = (int)m_pplistPurpose.data;
				m_searchInfo.m_towerName = new wrap.String(m_pplistPurpose.value);
				break;
			}
		}

		ChangeStatus();
	}

	/// <summary>
	/// Only zone searches take the map choice; the redraw re-matches the new zone id against the
	/// list.
	/// </summary>
	public void OnChangeMap()
	{
		belmelin.Utilwl3d.log(2, "OnChangeMap");

		if((m_pplistMap != null)&&(m_searchInfo != null)){
			switch(m_searchInfo.m_recruitType){
			case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_ZONE:
				m_searchInfo.m_zoneId = (int)m_pplistMap.data;
				m_searchInfo.m_zoneName = new wrap.String(m_pplistMap.value);
				break;
			}
		}

		ChangeStatus();
	}

	/// <summary>
	/// Parses m_labelLvMin.text and clamps it: below m_lvLimitMin it rises to the floor, above 30
	/// it falls to 30 (floor 10: 5 gives 10, 45 gives 30). If max is now below min, max is raised
	/// to match. A parse failure is caught and logged and leaves the filter unchanged.
	/// </summary>
	public void OnSubmitLvMin()
	{
		belmelin.Utilwl3d.log(2, "OnSubmitLvMin");

		if(m_labelLvMin != null && m_searchInfo != null){
			if(!string.IsNullOrEmpty(m_labelLvMin.text)){
				try{
					int lv = int.Parse(m_labelLvMin.text);
					if(lv < m_searchInfo.m_lvLimitMin){
						lv = m_searchInfo.m_lvLimitMin;
					}else if(lv > 30){
						lv = 30;
					}
					m_searchInfo.m_lvFilterMin = lv;
					WLUITools.SetLabel(m_labelLvMin, m_searchInfo.m_lvFilterMin.ToString());
					if(m_inputLvMin != null){
						// defaultText is also set so the input falls back to the stored value
						// rather than older text.
						m_inputLvMin.defaultText = m_searchInfo.m_lvFilterMin.ToString();
						m_inputLvMin.Set(m_searchInfo.m_lvFilterMin.ToString(), false);
					}

					if(m_searchInfo.m_lvFilterMax < lv){
						m_searchInfo.m_lvFilterMax = lv;
						WLUITools.SetLabel(m_labelLvMax, m_searchInfo.m_lvFilterMax.ToString());
						if(m_inputLvMax != null){
							m_inputLvMax.defaultText = m_searchInfo.m_lvFilterMax.ToString();
							m_inputLvMax.Set(m_searchInfo.m_lvFilterMax.ToString(), false);
						}
					}
				}catch(System.Exception e){
					belmelin.Utilwl3d.log(4, "OnSubmitLvMin: value='" + m_inputLvMin.value + "' e=" + e.ToString());
				}
			}
		}

		// Focus is dropped whether or not the entry was accepted.
		if(m_inputLvMin != null){
			m_inputLvMin.RemoveFocus();
		}
	}

	/// <summary>
	/// Discards typed text by rewriting the label and input from the stored minimum.
	/// </summary>
	public void OnCancelLvMin()
	{
		belmelin.Utilwl3d.log(2, "OnCancelLvMin");

		if(m_searchInfo != null){
			WLUITools.SetLabel(m_labelLvMin, m_searchInfo.m_lvFilterMin.ToString());
			if(m_inputLvMin != null){
				m_inputLvMin.Set(m_searchInfo.m_lvFilterMin.ToString(), false);
			}
		}
	}

	/// <summary>
	/// Same clamp as the minimum handler; if min is now above the new max, min is lowered to it.
	/// Example: filter 20 to 25 and entry 15 gives 15 to 15.
	/// </summary>
	public void OnSubmitLvMax()
	{
		belmelin.Utilwl3d.log(2, "OnSubmitLvMax");

		if(m_labelLvMax != null && m_searchInfo != null){
			if(!string.IsNullOrEmpty(m_labelLvMax.text)){
				try{
					int lv = int.Parse(m_labelLvMax.text);
					if(lv < m_searchInfo.m_lvLimitMin){
						lv = m_searchInfo.m_lvLimitMin;
					}else if(lv > 30){
						lv = 30;
					}
					m_searchInfo.m_lvFilterMax = lv;
					if(m_inputLvMax != null){
						m_inputLvMax.defaultText = m_searchInfo.m_lvFilterMax.ToString();
						m_inputLvMax.Set(m_searchInfo.m_lvFilterMax.ToString(), false);
					}
					WLUITools.SetLabel(m_labelLvMax, m_searchInfo.m_lvFilterMax.ToString());

					if(m_searchInfo.m_lvFilterMin > lv){
						m_searchInfo.m_lvFilterMin = lv;
						WLUITools.SetLabel(m_labelLvMin, m_searchInfo.m_lvFilterMin.ToString());
						if(m_inputLvMin != null){
							m_inputLvMin.defaultText = m_searchInfo.m_lvFilterMin.ToString();
							m_inputLvMin.Set(m_searchInfo.m_lvFilterMin.ToString(), false);
						}
					}
				}catch(System.Exception e){
					belmelin.Utilwl3d.log(4, "OnSubmitLvMax: value='" + m_inputLvMax.value + "' e=" + e.ToString());
				}
			}
		}

		if(m_inputLvMax != null){
			m_inputLvMax.RemoveFocus();
		}
	}

	/// <summary>
	/// Discards typed text by rewriting the label and input from the stored maximum.
	/// </summary>
	public void OnCancelLvMax()
	{
		belmelin.Utilwl3d.log(2, "OnCancelLvMax");

		if(m_searchInfo != null){
			WLUITools.SetLabel(m_labelLvMax, m_searchInfo.m_lvFilterMax.ToString());
			if(m_inputLvMax != null){
				m_inputLvMax.Set(m_searchInfo.m_lvFilterMax.ToString(), false);
			}
		}
	}

	/// <summary>
	/// Each checkbox handler writes its toggle state into one condition flag; no redraw follows.
	/// </summary>
	public void OnChangeCheckAlwaysOK()
	{
		if((m_chkboxAlwaysOK != null)&&(m_searchInfo != null)){
			m_searchInfo.SetConditionFlag(ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_ANYONE_OK, m_chkboxAlwaysOK.value);
		}
	}

	public void OnChangeCheckFirstLook()
	{
		if((m_chkboxFirstLook != null)&&(m_searchInfo != null)){
			m_searchInfo.SetConditionFlag(ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_FIRST_LOOK, m_chkboxFirstLook.value);
		}
	}

	public void OnChangeCheckMattri()
	{
		if((m_chkboxMattari != null)&&(m_searchInfo != null)){
			m_searchInfo.SetConditionFlag(ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_MATTARI, m_chkboxMattari.value);
		}
	}

	public void OnChangeCheckEarnest()
	{
		if((m_chkboxEarnest != null)&&(m_searchInfo != null)){
			m_searchInfo.SetConditionFlag(ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_EARNEST, m_chkboxEarnest.value);
		}
	}
}

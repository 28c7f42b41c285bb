/*
 * Lets the player enter or edit the conditions of a party recruitment. Start looks up the global
 * data set, copies the manager's saved edit record into the private working copy m_editInfo, and
 * draws the screen through ChangeStatus. Each UI handler writes into the working copy and either
 * redraws everything through ChangeStatus or updates its own label and input. Update enables the
 * register button every frame from CheckData. OnRegister asks for confirmation; the working copy
 * is copied back into the manager only when OnDialogResult, hooked to m_wlDlgResult in Start, sees
 * Yes or Ok.
 */
using UnityEngine;
using wrap;
using util;
using ekoParty;
using misaRex;

/// <summary>
/// パーティ募集条件入力
/// </summary>
public class PartyRecruitRegisterControl : MonoBehaviour
{
	//--------------------------------------------
	// インスペクター
	//--------------------------------------------
	[SerializeField]
	WLDialogResult m_wlDlgResult = null;

	/// <summary>
	/// Two-button confirmation dialog opened by OnRegister; its Yes result is routed by method name
	/// to OnConfirmResult_Register.
	/// </summary>
	[SerializeField]
	GameObject m_prefabMsgBoxTwo = null;

	/// <summary>
	/// One-button notice dialog opened by OnTouchEventChangingType. If it is null, that handler
	/// only hides the touch blocker.
	/// </summary>
	[SerializeField]
	GameObject m_prefabMsgBoxOne = null;

	/// <summary>
	/// Upper bound on the comment, counted with Utilwl3d.countZenkaku in OnSubmitComment and cut
	/// with cutStringZenkakuLength when exceeded.
	/// </summary>
	[SerializeField]
	int m_commentCharLimit = 16;

	/// <summary>
	/// Same kind of limit, applied to the recruit name in OnSubmitName.
	/// </summary>
	[SerializeField]
	int m_nameCharLimit = 10;

	/// <summary>
	/// Same kind of limit, applied to the password in OnSubmitPassword.
	/// </summary>
	[SerializeField]
	int m_passwordCharLimit = 10;

	[SerializeField]
	UILabel m_labelTitle = null;

	[SerializeField]
	UILabel m_labelBtnRegister = null;

	[SerializeField]
	UIButton m_btnRegister = null;

	[SerializeField]
	UILabel m_labelType = null;

	[SerializeField]
	UILabel m_labelPurpose = null;

	[SerializeField]
	UILabel m_labelMap = null;

	[SerializeField]
	UILabel m_labelLvMin = null;

	[SerializeField]
	UILabel m_labelLvMax = null;

	[SerializeField]
	UILabel m_labelComment = null;

	[SerializeField]
	UILabel m_labelPassword = null;

	[SerializeField]
	UILabel m_labelName = null;

	[SerializeField]
	UIToggle m_chkboxAlwaysOK = null;

	[SerializeField]
	UIToggle m_chkboxFirstLook = null;

	[SerializeField]
	UIToggle m_chkboxMattari = null;

	[SerializeField]
	UIToggle m_chkboxEarnest = null;

	[SerializeField]
	WLUIPopupList m_pplistType = null;

	[SerializeField]
	WLUIPopupList m_pplistPurpose = null;

	[SerializeField]
	WLUIPopupList m_pplistMap = null;

	[SerializeField]
	UISprite m_ddaType = null;

	[SerializeField]
	UISprite m_ddaPurpose = null;

	[SerializeField]
	UISprite m_ddaMap = null;

	[SerializeField]
	UIInput m_inputLvMin = null;

	[SerializeField]
	UIInput m_inputLvMax = null;

	[SerializeField]
	UIInput m_inputComment = null;

	[SerializeField]
	UIInput m_inputPassword = null;

	[SerializeField]
	UIInput m_inputName = null;

	/// <summary>
	/// Toggle that mirrors whether a password is set; ChangeStatus and OnSubmitPassword keep it
	/// checked exactly when m_editInfo.m_password is non-empty.
	/// </summary>
	[SerializeField]
	UIToggle m_keyMark = null;

	/// <summary>
	/// Touch catcher that is active only in EDIT mode (set in Start) and is hidden the first time
	/// it is tapped.
	/// </summary>
	[SerializeField]
	GameObject m_touchEventChangingType = null;

	//--------------------------------------------
	// 変数(private)
	//--------------------------------------------
	private misaRex.GameDataSet m_iGDS = null;
	/// <summary>
	/// Taken from the global data set in SetupEko; when it stays null, ChangeStatus and
	/// UpdateButtons do nothing and Start falls back to InitDummy.
	/// </summary>
	private ekoParty.PartyRecruitManager m_partyRecruitMan = null;
	/// <summary>
	/// Working copy that every handler edits. It is a separate object from the manager's
	/// m_myEditRecruitInfo, so edits reach the manager only through OnDialogResult.
	/// </summary>
	private ekoParty.PartyRecruitManager.RecruitDetailInfo m_editInfo = null;

	//--------------------------------------------
	// 変数(public)
	//--------------------------------------------
	public PartyRecruitRegisterControl.Mode m_mode = PartyRecruitRegisterControl.Mode.REGISTER;

	// modeをセットアップ
	void SetupEko()
	{
		// The lookup runs once. A null data set leaves m_partyRecruitMan null, and every later
		// method treats that as the no-manager case.
		if( m_iGDS == null ) {
			// グローバルデータ作成
			m_iGDS = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );

			if( m_iGDS != null ) {
				m_partyRecruitMan = m_iGDS.m_partyRecruitManager;
			}
		}
	}

	// 処理終了時コールバック
	private void OnDialogResult(WLDialogResult.ResultCode result)
	{
		// Only Yes and Ok commit the edits. Any other result leaves the manager's saved record
		// untouched, so the working copy is discarded.
		switch( result )
		{
			case WLDialogResult.ResultCode.Yes:
			case WLDialogResult.ResultCode.Ok:
				if( m_partyRecruitMan != null && m_editInfo != null ) {
					// The saved record is created on first commit so that copyEditFrom has a
					// target.
					if( m_partyRecruitMan.m_myEditRecruitInfo == null ) {
						m_partyRecruitMan.m_myEditRecruitInfo = m_partyRecruitMan.createEditRecruitInfo();
					}
					m_partyRecruitMan.m_myEditRecruitInfo.copyEditFrom( m_editInfo );
				}
				break;
		}
	}

	// Use this for initialization
	void Start()
	{
		// Must run first because the manager and data set used below are fetched here.
		SetupEko();

		if( m_wlDlgResult != null )
		{
			// Subscribing here is what makes a confirmed dialog commit the working copy in
			// OnDialogResult.
			m_wlDlgResult.onFinishedCallback += OnDialogResult;
		}

		if( m_partyRecruitMan != null ) {
			// A fresh record is created and then filled from the saved one, so editing never
			// touches the saved record until it is committed.
			m_editInfo = m_partyRecruitMan.createEditRecruitInfo();
			if( m_partyRecruitMan.m_myEditRecruitInfo != null ) {
				m_editInfo.copyEditFrom( m_partyRecruitMan.m_myEditRecruitInfo );
			}
		} else {
			// Without a manager, a zone-type placeholder keeps m_editInfo non-null. ChangeStatus
			// returns early in this case, so only the title and button label get drawn.
			InitDummy();
		}


		// m_mode is read here, so it has to be set before Start runs. ChangeStatus comes last
		// because it needs m_editInfo in place.
		SetTitle();
		SetRegisterButton();
		ChangeStatus();

		WLUITools.SetObjActive( m_touchEventChangingType, m_mode == Mode.EDIT );
	}

    // Update is called once per frame
    void Update()
	{
		// The register button's enabled state is recomputed every frame, so it follows type and
		// list changes without explicit calls.
		UpdateButtons();
	}



	void InitDummy()
	{
		m_editInfo = new ekoParty.PartyRecruitManager.RecruitDetailInfo();
		m_editInfo.m_recruitType = ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_ZONE;
	}

	void UpdateButtons()
	{
		// With no manager the button keeps whatever state it already had.
		if( m_partyRecruitMan == null ) {
			return;
		}

		if( m_btnRegister != null ) {
			m_btnRegister.isEnabled = CheckData();
		}
	}

	bool CheckData()
	{
		if( m_editInfo == null ) {
			return false;
		}
		if( m_partyRecruitMan == null ) {
			return false;
		}
		if( m_partyRecruitMan.m_conditionData == null ) {
			return false;
		}

		ekoParty.PartyRecruitManager.ConditionData cd = m_partyRecruitMan.m_conditionData;

		// A zone recruit is always accepted. Quest and tower recruits need a non-empty candidate
		// list. Any other type value falls through and passes.
		switch( m_editInfo.m_recruitType ) {
		case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_ZONE:
			break;
		case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST:
			if( cd.m_conditionQuestInfoList.Length == 0 ) {
				return false;
			}
			break;
		case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER:
			if( cd.m_conditionTowerInfoList.Length == 0 ) {
				return false;
			}
			break;
		}

		return true;
	}

	void SetTitle()
	{
		string s = string.Empty;
		// A mode outside the two cases leaves s empty, which clears the title label.
		switch( m_mode ) {
		case Mode.REGISTER:
			s = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_CONDITION_TITLE_INPUT ).ToString();
			break;
		case Mode.EDIT:
			s = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_CONDITION_TITLE_EDIT ).ToString();
			break;
		}

		WLUITools.SetLabel( m_labelTitle, s );
	}

	void SetRegisterButton()
	{
		string s = string.Empty;
		switch( m_mode ) {
		case Mode.REGISTER:
			s = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_CONDITION_BTN_REGISTER ).ToString();
			break;
		case Mode.EDIT:
			s = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_CONDITION_BTN_UPDATE ).ToString();
			break;
		}

		WLUITools.SetLabel( m_labelBtnRegister, s );
	}

	/// <summary>
	/// Returns the live working copy rather than a copy, so callers see and can change pending
	/// edits.
	/// </summary>
	public ekoParty.PartyRecruitManager.RecruitDetailInfo value
	{
		get{
			return m_editInfo;
		}
	}

	string GetCommentLabelText( string comment )
	{
		// An empty or null value shows a placeholder message instead of a blank label. The same
		// pattern is used for the password and name below.
		if( string.IsNullOrEmpty( comment ) ) {
			return Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_CONDITION_NO_COMMENT_LABEL ).ToString();
		}
		return comment;
	}

	string GetPasswordLabelText( string password )
	{
		if( string.IsNullOrEmpty( password ) ) {
			return Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_CONDITION_NO_PASSWORD_LABEL ).ToString();
		}
		return password;
	}

	string GetNameLabelText( string name )
	{
		if( string.IsNullOrEmpty( name ) ) {
			return Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_CONDITION_NO_NAME_LABEL ).ToString();
		}
		return name;
	}

	void SetCheck( UIToggle toggle, bool check )
	{
		// A toggle not assigned in the inspector is simply skipped.
		if( toggle == null ) {
			return;
		}
		toggle.value = check;
	}
	/// <summary>
	/// Redraws the whole form from m_editInfo and normalizes it on the way. The type list is
	/// rebuilt, then the branch for the current type fills the purpose and map lists, clamps the
	/// level filter and selects an entry, and finally the text fields and flags are copied to the
	/// UI.
	/// </summary>
	void ChangeStatus()
	{
		// All three popup lists, the manager and its condition data are required; otherwise
		// nothing is drawn or normalized.
		if( m_pplistType == null || m_pplistPurpose == null || m_pplistMap == null ) {
			return;
		}
		if( m_partyRecruitMan == null )
		{
			return;
		}
		if( m_partyRecruitMan.m_conditionData == null ) {
			return;
		}

		//	プレイヤー情報
		int baseLv = 30;
		// baseLv falls back to 30 when no player status is available.
		if( m_iGDS != null && m_iGDS.m_myStatus != null ) {
			baseLv = m_iGDS.m_myStatus.GetLevel();
		}

		ekoParty.PartyRecruitManager.ConditionData cd = m_partyRecruitMan.m_conditionData;

		WLUITools.SetLabel( m_labelType, ekoParty.PartyRecruitManager.getTypeLabel( m_editInfo.m_recruitType ).ToString() );

		// The list is cleared and refilled on every call, so repeated calls do not duplicate
		// entries.
		m_pplistType.Clear();
		string _value0 = string.Empty;
		// Enum.GetValues lists every RecruitType value. NONE and MAX are skipped, and the item
		// stored with each entry is the enum value that OnChangeType casts back.
		foreach( ekoParty.PartyRecruitManager.RecruitType item in System.Enum.GetValues( typeof( ekoParty.PartyRecruitManager.RecruitType ) ) ) {
			if( item == ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_NONE ||
			   item == ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_MAX ) {
			} else {
				string _text = ekoParty.PartyRecruitManager.getTypeLabel( item ).ToString();

				m_pplistType.AddItem( _text, item );
				if( item == m_editInfo.m_recruitType ) {
					_value0 = _text;
				}
			}
		}
		// _value0 stays empty when the current type was not among the listed values.
		m_pplistType.Set( _value0, false );

		switch( m_editInfo.m_recruitType ) {
		case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_ZONE:
			WLUITools.SetLabel( m_labelPurpose, string.Empty );
			WLUITools.SetObjActive( m_pplistPurpose, false );
			WLUITools.SetObjActive( m_ddaPurpose, false );

			{
				// The map list and its arrow are shown only when at least one zone exists.
				bool enableZone = ( 1 <= cd.m_conditionZoneInfoList.Length );

				WLUITools.SetObjActive( m_pplistMap, enableZone );
				WLUITools.SetObjActive( m_ddaMap, enableZone );
			}

			{
				// The stored zone id is passed through cd.findZoneId before it is matched against
				// the list below.
				m_editInfo.m_zoneId = cd.findZoneId( m_editInfo.m_zoneId );

				// The filter is widened so it contains the player's level. With baseLv 25, a
				// filter of 28–30 becomes 25–30 and a filter of 10–20 becomes 10–25.
				if( baseLv < m_editInfo.m_lvFilterMin ) {
					m_editInfo.m_lvFilterMin = baseLv;
				}
				if( m_editInfo.m_lvFilterMax < baseLv ) {
					m_editInfo.m_lvFilterMax = baseLv;
				}

				WLUITools.SetObjActive( m_inputLvMin, true );
				WLUITools.SetObjActive( m_inputLvMax, true );
				// Passing false to UIInput.Set updates the field text without firing its change
				// notification.
				if( m_inputLvMin != null ) {
					m_inputLvMin.Set( m_editInfo.m_lvFilterMin.ToString(), false );
				}
				if( m_inputLvMax != null ) {
					m_inputLvMax.Set( m_editInfo.m_lvFilterMax.ToString(), false );
				}
			}

			m_pplistMap.Clear();

			{
				// Zone recruits have no minimum level beyond 1.
				m_editInfo.m_lvLimitMin = 1;

				bool _flag = false;
				bool _check = true;
				foreach( ekoParty.PartyRecruitManager.ConditionZoneInfo item in cd.m_conditionZoneInfoList ) {
					string _text = item.m_zoneName.ToString();

					m_pplistMap.AddItem( _text, item.m_zoneId );

					// _check lets a zero (unset) zone id select the first list entry. After a
					// match, _check is false, so later entries are selected only by an exact id
					// match.
					if( ( _check && m_editInfo.m_zoneId == 0 )
						|| item.m_zoneId == m_editInfo.m_zoneId )
					{
						m_pplistMap.Set( _text, false );
						WLUITools.SetLabel( m_labelMap, _text );

						WLUITools.SetLabel( m_labelLvMin, m_editInfo.m_lvFilterMin.ToString() );
						WLUITools.SetLabel( m_labelLvMax, m_editInfo.m_lvFilterMax.ToString() );

						// An unset zone id adopts the first entry's id, so the recruit always
						// names a zone when the list is non-empty.
						if( m_editInfo.m_zoneId == 0 ) {
							m_editInfo.m_zoneId = item.m_zoneId;
						}

						_flag = true;
						_check = false;
					}
				}
				// When no entry matched, the map label is cleared rather than showing a stale
				// name.
				if( !_flag ) {
					WLUITools.SetLabel( m_labelMap, string.Empty );
				}
			}
			break;
		case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST:
			{
				// The purpose list is shown only when quests exist. The map list and level inputs
				// are hidden here; the level inputs come back only if a quest is selected in the
				// loop below.
				bool flag = 0 < cd.m_conditionQuestInfoList.Length;

				WLUITools.SetObjActive( m_pplistPurpose, flag );
				WLUITools.SetObjActive( m_ddaPurpose, flag );
				WLUITools.SetObjActive( m_pplistMap, false );
				WLUITools.SetObjActive( m_ddaMap, false );

				WLUITools.SetObjActive( m_inputLvMin, false );
				WLUITools.SetObjActive( m_inputLvMax, false );
			}

			m_pplistPurpose.Clear();

			// The stored quest id is passed through cd.findQuestId before it is matched.
			m_editInfo.m_questId = cd.findQuestId( m_editInfo.m_questId );

			if( 0 < cd.m_conditionQuestInfoList.Length ) {
				bool _check = true;
				foreach( ekoParty.PartyRecruitManager.ConditionQuestInfo item in cd.m_conditionQuestInfoList ) {
					string _text = item.m_questName.ToString();

					m_pplistPurpose.AddItem( _text, item.m_questId );

					// Selection works like the zone list: a zero id takes the first quest,
					// otherwise the quest whose id matches.
					if( ( _check && m_editInfo.m_questId == 0 )
						|| item.m_questId == m_editInfo.m_questId )
					{
						m_editInfo.m_questId = item.m_questId;
						m_pplistPurpose.Set( _text, false );
						WLUITools.SetLabel( m_labelPurpose, _text );
						WLUITools.SetLabel( m_labelMap, item.m_zoneName.ToString() );

						// The quest's minimum level first raises the filter, then the baseLv step
						// widens it. Because the baseLv step runs last, limit 20 with baseLv 15
						// and filter 10–25 gives 20–25 and then 15–25.
						m_editInfo.m_lvLimitMin = item.m_lvMin;
						if( m_editInfo.m_lvFilterMin < m_editInfo.m_lvLimitMin ) {
							m_editInfo.m_lvFilterMin = m_editInfo.m_lvLimitMin;
						}
						if( m_editInfo.m_lvFilterMax < m_editInfo.m_lvLimitMin ) {
							m_editInfo.m_lvFilterMax = m_editInfo.m_lvLimitMin;
						}

						if( baseLv < m_editInfo.m_lvFilterMin ) {
							m_editInfo.m_lvFilterMin = baseLv;
						}
						if( m_editInfo.m_lvFilterMax < baseLv ) {
							m_editInfo.m_lvFilterMax = baseLv;
						}

						if( m_editInfo.m_questId == 0 ) {
							m_editInfo.m_questId = item.m_questId;
						}

						WLUITools.SetObjActive( m_inputLvMin, true );
						WLUITools.SetObjActive( m_inputLvMax, true );
						if( m_inputLvMin != null ) {
							m_inputLvMin.Set( m_editInfo.m_lvFilterMin.ToString(), false );
						}
						if( m_inputLvMax != null ) {
							m_inputLvMax.Set( m_editInfo.m_lvFilterMax.ToString(), false );
						}

						WLUITools.SetLabel( m_labelLvMin, m_editInfo.m_lvFilterMin.ToString() );
						WLUITools.SetLabel( m_labelLvMax, m_editInfo.m_lvFilterMax.ToString() );

						_check = false;
					}
				}
			} else {
				// With no quests, the purpose label shows a no-event message and the map label is
				// blanked.
				string _text = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_NO_EVENT ).ToString();

				WLUITools.SetLabel( m_labelPurpose, _text );
				WLUITools.SetLabel( m_labelMap, string.Empty );
			}
			break;
		case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER:
			{
				// Same layout rules as the quest branch, using the tower list.
				bool flag = 0 < cd.m_conditionTowerInfoList.Length;

				WLUITools.SetObjActive( m_pplistPurpose, flag );
				WLUITools.SetObjActive( m_ddaPurpose, flag );
				WLUITools.SetObjActive( m_pplistMap, false );
				WLUITools.SetObjActive( m_ddaMap, false );

				WLUITools.SetObjActive( m_inputLvMin, false );
				WLUITools.SetObjActive( m_inputLvMax, false );
			}

			m_pplistPurpose.Clear();

			// The stored tower id is passed through cd.findTowerId before it is matched.
			m_editInfo.m_towerId = cd.findTowerId( m_editInfo.m_towerId );

			if( 0 < cd.m_conditionTowerInfoList.Length ) {
				bool _check = true;
				foreach( ekoParty.PartyRecruitManager.ConditionTowerInfo item in cd.m_conditionTowerInfoList ) {
					string _text = item.m_name.ToString();

					m_pplistPurpose.AddItem( _text, item.m_towerId );

					// A zero tower id takes the first tower; otherwise the tower whose id matches
					// is selected.
					if( ( _check && m_editInfo.m_towerId == 0 )
						|| item.m_towerId == m_editInfo.m_towerId )
					{
						m_editInfo.m_towerId = item.m_towerId;
						m_pplistPurpose.Set( _text, false );
						WLUITools.SetLabel( m_labelPurpose, item.m_name.ToString() );
						// Towers have no separate map, so the map label repeats the tower name.
						WLUITools.SetLabel( m_labelMap, item.m_name.ToString() );

						int minLv = item.m_minLevel;
						// A tower minimum below 1 is raised to 1 before it becomes m_lvLimitMin.
						if( minLv < 1 ) {
							minLv = 1;
						}

						// Clamping order matches the quest branch: raise the filter to the limit
						// first, then widen it to include baseLv.
						m_editInfo.m_lvLimitMin = minLv;
						if( m_editInfo.m_lvFilterMin < m_editInfo.m_lvLimitMin ) {
							m_editInfo.m_lvFilterMin = m_editInfo.m_lvLimitMin;
						}
						if( m_editInfo.m_lvFilterMax < m_editInfo.m_lvLimitMin ) {
							m_editInfo.m_lvFilterMax = m_editInfo.m_lvLimitMin;
						}

						if( baseLv < m_editInfo.m_lvFilterMin ) {
							m_editInfo.m_lvFilterMin = baseLv;
						}
						if( m_editInfo.m_lvFilterMax < baseLv ) {
							m_editInfo.m_lvFilterMax = baseLv;
						}

						if( m_editInfo.m_towerId == 0 ) {
							m_editInfo.m_towerId = item.m_towerId;
						}

						WLUITools.SetObjActive( m_inputLvMin, true );
						WLUITools.SetObjActive( m_inputLvMax, true );
						if( m_inputLvMin != null ) {
							m_inputLvMin.Set( m_editInfo.m_lvFilterMin.ToString(), false );
						}
						if( m_inputLvMax != null ) {
							m_inputLvMax.Set( m_editInfo.m_lvFilterMax.ToString(), false );
						}
						WLUITools.SetLabel( m_labelLvMin, m_editInfo.m_lvFilterMin.ToString() );
						WLUITools.SetLabel( m_labelLvMax, m_editInfo.m_lvFilterMax.ToString() );
							
						_check = false;
					}
				}
			} else {
				// With no towers, the purpose label shows a no-tower message and the map label is
				// blanked.
				string _text = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_NO_BATTLE_TOWER ).ToString();

				WLUITools.SetLabel( m_labelPurpose, _text );
				WLUITools.SetLabel( m_labelMap, string.Empty );
			}
			break;
		}

		// Text fields and condition checkboxes are refreshed from the working copy for every type,
		// after the type-specific part.
		string s = m_editInfo.m_comment.ToString();
		WLUITools.SetLabel( m_labelComment, GetCommentLabelText( s ) );
		if( m_inputComment != null ) {
			m_inputComment.Set( s, false );
		}

		string p = m_editInfo.m_password.ToString();
		WLUITools.SetLabel( m_labelPassword, GetPasswordLabelText( p ) );
		if( m_inputPassword != null ) {
			m_inputPassword.Set( p, false );
		}

		string n = m_editInfo.m_recruitName.ToString();
		WLUITools.SetLabel( m_labelName, GetNameLabelText( n ) );
		if( m_inputName != null ) {
			m_inputName.Set( n, false );
		}

		SetCheck( m_chkboxAlwaysOK, m_editInfo.IsConditionFlag( ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_ANYONE_OK ) );
		SetCheck( m_chkboxFirstLook, m_editInfo.IsConditionFlag( ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_FIRST_LOOK ) );
		SetCheck( m_chkboxMattari, m_editInfo.IsConditionFlag( ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_MATTARI ) );
		SetCheck( m_chkboxEarnest, m_editInfo.IsConditionFlag( ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_EARNEST ) );

		// The key mark tracks whether a password is set.
		SetCheck( m_keyMark, !wrap.String.IsNullOrEmpty( m_editInfo.m_password ) );
	}

	public void OnChangeType()
	{
		belmelin.Utilwl3d.log( 2, "OnChangeType" );
		if( m_pplistType != null && m_editInfo != null ) {
			// The popup's data is the RecruitType value stored by AddItem in ChangeStatus.
			// ChangeStatus then rebuilds the lists and re-clamps the levels for the new type.
			m_editInfo.m_recruitType = (ekoParty.PartyRecruitManager.RecruitType)m_pplistType.data;
		}
		ChangeStatus();
	}

	public void OnChangePurpose()
	{
		belmelin.Utilwl3d.log( 2, "OnChangePurpose" );
		if( m_pplistPurpose != null && m_editInfo != null ) {
			// The selected id goes into the quest or tower field according to the current type.
			// The purpose list is not used for zone recruits.
			switch( m_editInfo.m_recruitType ) {
			case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST:
				m_editInfo.m_questId = (int)m_pplistPurpose.data;
				break;
			case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER:
				m_editInfo.m_towerId = (int)m_pplistPurpose.data;
				break;
			}
		}
		ChangeStatus();
	}

	public void OnChangeMap()
	{
		belmelin.Utilwl3d.log( 2, "OnChangeMap" );
		if( m_pplistMap != null && m_editInfo != null ) {
			switch( m_editInfo.m_recruitType ) {
			case ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_ZONE:
				// Only zone recruits take their id from the map list.
				m_editInfo.m_zoneId = (int)m_pplistMap.data;
				break;
			}
		}
		ChangeStatus();
	}

	public void OnSubmitLvMin()
	{
		belmelin.Utilwl3d.log( 2, "OnSubmitLvMin" );

		// The typed value is read from the label text, not from the input. baseLv defaults to 30
		// when the player level is unknown.
		if( m_labelLvMin != null && m_editInfo != null ) {

			//	プレイヤー情報
			int baseLv = 30;
			if( m_iGDS != null && m_iGDS.m_myStatus != null ) {
				baseLv = m_iGDS.m_myStatus.GetLevel();
			}

			if( !string.IsNullOrEmpty( m_labelLvMin.text ) ) {
				try {
					int n = int.Parse( m_labelLvMin.text );

					belmelin.Utilwl3d.log( 2, "OnSubmitLvMin: '" + m_labelLvMin.text + "' lv=" + n
					                   + " limit=" + m_editInfo.m_lvLimitMin
					                   + " baseLv=" + baseLv );

					// The value is clamped to [m_lvLimitMin, 30] and then capped at the player
					// level. With limit 1 and baseLv 25, typing 40 gives 30 and then 25; typing 0
					// gives 1.
					if( n < m_editInfo.m_lvLimitMin ) {
						n = m_editInfo.m_lvLimitMin;
					} else if( 30 < n ) {
						n = 30;
					}

					if( baseLv < n ) {
						n = baseLv;
					}

					m_editInfo.m_lvFilterMin = n;

					WLUITools.SetLabel( m_labelLvMin, m_editInfo.m_lvFilterMin.ToString() );

					if( m_inputLvMin != null ) {
						// Setting defaultText as well keeps the input showing the clamped value.
						m_inputLvMin.defaultText = m_editInfo.m_lvFilterMin.ToString();
						m_inputLvMin.Set( m_editInfo.m_lvFilterMin.ToString(), false );
					}

					// Raising the minimum above the maximum drags the maximum up, keeping min <=
					// max.
					if( m_editInfo.m_lvFilterMax < n ) {
						m_editInfo.m_lvFilterMax = n;

						WLUITools.SetLabel( m_labelLvMax, m_editInfo.m_lvFilterMax.ToString() );
						
						if( m_inputLvMax != null ) {
							m_inputLvMax.defaultText = m_editInfo.m_lvFilterMax.ToString();
							m_inputLvMax.Set( m_editInfo.m_lvFilterMax.ToString(), false );
						}
					}
				}
				catch( System.Exception e ) {
					// Unparseable text is logged and the stored level stays unchanged.
					belmelin.Utilwl3d.log( 4, "OnSubmitLvMin: value='" + m_inputLvMin.value + "' e=" + e.ToString() );
				}
			}
		}

		// Focus is released whether or not the value was accepted.
		if( m_inputLvMin != null ) {
			m_inputLvMin.RemoveFocus();
		}
	}

	public void OnCancelLvMin()
	{
		belmelin.Utilwl3d.log( 2, "OnCancelLvMin" );
		if( m_editInfo != null ) {
			// Cancelling restores the label and the input from the stored minimum, discarding the
			// typed text.
			WLUITools.SetLabel( m_labelLvMin, m_editInfo.m_lvFilterMin.ToString() );
			if( m_inputLvMin != null ) {
				m_inputLvMin.Set( m_editInfo.m_lvFilterMin.ToString(), false );
			}
		}
	}

	public void OnSubmitLvMax()
	{
		belmelin.Utilwl3d.log( 2, "OnSubmitLvMax" );

		if( m_labelLvMax != null && m_editInfo != null ) {

			// baseLv defaults to 1 here, so with an unknown player level the floor below has no
			// effect.
			int baseLv = 1;
			if( m_iGDS != null && m_iGDS.m_myStatus != null ) {
				baseLv = m_iGDS.m_myStatus.GetLevel();
			}

			if( !string.IsNullOrEmpty( m_labelLvMax.text ) ) {
				try {
					int n = int.Parse( m_labelLvMax.text );

					// The value is clamped to [m_lvLimitMin, 30] and then raised to at least the
					// player level. With baseLv 25, typing 20 gives 25.
					if( n < m_editInfo.m_lvLimitMin ) {
						n = m_editInfo.m_lvLimitMin;
					} else if( 30 < n ) {
						n = 30;
					}

					if( n < baseLv ) {
						n = baseLv;
					}

					m_editInfo.m_lvFilterMax = n;

					if( m_inputLvMax != null ) {
						m_inputLvMax.defaultText = m_editInfo.m_lvFilterMax.ToString();
						m_inputLvMax.Set( m_editInfo.m_lvFilterMax.ToString(), false );
					}

					WLUITools.SetLabel( m_labelLvMax, m_editInfo.m_lvFilterMax.ToString() );

					// Lowering the maximum below the minimum drags the minimum down, keeping min
					// <= max.
					if( m_editInfo.m_lvFilterMin > n ) {
						m_editInfo.m_lvFilterMin = n;

						WLUITools.SetLabel( m_labelLvMin, m_editInfo.m_lvFilterMin.ToString() );
						
						if( m_inputLvMin != null ) {
							m_inputLvMin.defaultText = m_editInfo.m_lvFilterMin.ToString();
							m_inputLvMin.Set( m_editInfo.m_lvFilterMin.ToString(), false );
						}
					}
				}
				catch( System.Exception e ) {
					// Unparseable text is logged and the stored level stays unchanged.
					belmelin.Utilwl3d.log( 4, "OnSubmitLvMax: value='" + m_inputLvMax.value + "' e=" + e.ToString() );
				}
			}
		}

		// Focus is released whether or not the value was accepted.
		if( m_inputLvMax != null ) {
			m_inputLvMax.RemoveFocus();
		}
	}

	public void OnCancelLvMax()
	{
		belmelin.Utilwl3d.log( 2, "OnCancelLvMax" );
		if( m_editInfo != null ) {
			// Cancelling restores the label and the input from the stored maximum.
			WLUITools.SetLabel( m_labelLvMax, m_editInfo.m_lvFilterMax.ToString() );
			if( m_inputLvMax != null ) {
				m_inputLvMax.Set( m_editInfo.m_lvFilterMax.ToString(), false );
			}
		}
	}

	public void OnChangeCheckAlwaysOK()
	{
		if( m_chkboxAlwaysOK != null && m_editInfo != null ) {
			// Each checkbox handler writes its toggle's current value into the matching condition
			// flag. Nothing is redrawn.
			m_editInfo.SetConditionFlag( ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_ANYONE_OK, m_chkboxAlwaysOK.value );
		}
	}

	public void OnChangeCheckFirstLook()
	{
		if( m_chkboxFirstLook != null && m_editInfo != null ) {
			m_editInfo.SetConditionFlag( ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_FIRST_LOOK, m_chkboxFirstLook.value );
		}
	}

	public void OnChangeCheckMattri()
	{
		if( m_chkboxMattari != null && m_editInfo != null ) {
			m_editInfo.SetConditionFlag( ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_MATTARI, m_chkboxMattari.value );
		}
	}

	public void OnChangeCheckEarnest()
	{
		if( m_chkboxEarnest != null && m_editInfo != null ) {
			m_editInfo.SetConditionFlag( ekoParty.PartyRecruitManager.RecruitConditionFlag.RECRUIT_CONDITION_FLAG_EARNEST, m_chkboxEarnest.value );
		}
	}

	public void OnSubmitComment()
	{
		belmelin.Utilwl3d.log( 2, "OnSubmitComment" );
		if( m_labelComment != null && m_editInfo != null ) {
			string s = m_labelComment.text;

			int n = belmelin.Utilwl3d.countZenkaku( s );
			// The length is counted with countZenkaku, and text over the limit is cut to it. With
			// the default limit of 16, a longer comment is shortened before it is stored.
			if( m_commentCharLimit < n ) {
				s = belmelin.Utilwl3d.cutStringZenkakuLength( s, m_commentCharLimit );
			}

			m_labelComment.text = s;

			if( m_inputComment != null ) {
				if( string.IsNullOrEmpty( s ) ) {
					// An empty comment makes the input show the no-comment placeholder as its
					// default text.
					m_inputComment.defaultText = GetCommentLabelText( string.Empty );
				}

				m_inputComment.Set( s, false );
			}

			// A new wrap.String replaces the stored comment rather than changing the old one.
			m_editInfo.m_comment = new wrap.String( s );
		}

		if( m_inputComment != null ) {
			m_inputComment.RemoveFocus();
		}
	}

	public void OnCancelComment()
	{
		belmelin.Utilwl3d.log( 2, "OnCancelComment" );
		if( m_editInfo != null ) {
			// Cancelling restores the label (or its placeholder) and the input from the stored
			// comment.
			WLUITools.SetLabel( m_labelComment, GetCommentLabelText( m_editInfo.m_comment.ToString() ) );
			if( m_inputComment != null ) {
				m_inputComment.Set( m_editInfo.m_comment.ToString(), false );
			}
		}
	}

	public void OnSubmitPassword()
	{
		belmelin.Utilwl3d.log( 2, "OnSubmitPassword" );
		if( m_labelPassword != null && m_editInfo != null ) {
			string s = m_labelPassword.text;

			int n = belmelin.Utilwl3d.countZenkaku( s );
			// Trimmed the same way as the comment, using the password limit.
			if( m_passwordCharLimit < n ) {
				s = belmelin.Utilwl3d.cutStringZenkakuLength( s, m_passwordCharLimit );
			}

			m_labelPassword.text = s;

			if( m_inputPassword != null ) {
				if( string.IsNullOrEmpty( s ) ) {
					m_inputPassword.defaultText = GetPasswordLabelText( string.Empty );
				}

				m_inputPassword.Set( s, false );
			}

			m_editInfo.m_password = new wrap.String( s );

			// The key mark is refreshed right away, since this handler does not call ChangeStatus.
			SetCheck( m_keyMark, !wrap.String.IsNullOrEmpty( m_editInfo.m_password ) );
		}

		if( m_inputPassword != null ) {
			m_inputPassword.RemoveFocus();
		}
	}

	public void OnCancelPassword()
	{
		belmelin.Utilwl3d.log( 2, "OnCancelPassword" );
		if( m_editInfo != null ) {
			// Cancelling restores the label and the input from the stored password.
			WLUITools.SetLabel( m_labelPassword, GetPasswordLabelText( m_editInfo.m_password.ToString() ) );
			if( m_inputPassword != null ) {
				m_inputPassword.Set( m_editInfo.m_password.ToString(), false );
			}
		}
	}

	public void OnSubmitName()
	{
		belmelin.Utilwl3d.log( 2, "OnSubmitName" );
		if( m_labelName != null && m_editInfo != null ) {
			string s = m_labelName.text;

			int n = belmelin.Utilwl3d.countZenkaku( s );
			// Trimmed the same way as the comment, using the name limit.
			if( m_nameCharLimit < n ) {
				s = belmelin.Utilwl3d.cutStringZenkakuLength( s, m_nameCharLimit );
			}
			m_labelName.text = s;

			if( m_inputName != null ) {
				if( string.IsNullOrEmpty( s ) ) {
					m_inputName.defaultText = GetNameLabelText( string.Empty );
				}

				m_inputName.Set( s, false );
			}

			m_editInfo.m_recruitName = new wrap.String( s );
		}

		if( m_inputName != null ) {
			m_inputName.RemoveFocus();
		}
	}

	public void OnCancelName()
	{
		belmelin.Utilwl3d.log( 2, "OnCancelName" );
		if( m_editInfo != null ) {
			// Cancelling restores the label and the input from the stored recruit name.
			WLUITools.SetLabel( m_labelName, GetNameLabelText( m_editInfo.m_recruitName.ToString() ) );
			if( m_inputName != null ) {
				m_inputName.Set( m_editInfo.m_recruitName.ToString(), false );
			}
		}
	}

	public void OnRegister()
	{
		string message = string.Empty;
		string btnT = string.Empty, btnF = string.Empty;
		if( m_mode == Mode.REGISTER )
		{		// 新規登録．
			message = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_RECREGI_APPLY ).ToString();
			btnT = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_RECREGI_APPLY_BTN_T ).ToString();
			btnF = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_RECREGI_APPLY_BTN_F ).ToString();

		} else {		// 編集（Editモード）です。
			message = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_RECREGI_UPDATE ).ToString();
			// In edit mode, an extra line is appended when the manager reports that the recruit
			// type differs for this working copy.
			if( m_iGDS.m_partyRecruitManager.checkChangedRecruitType( m_editInfo ) ) {
				message += "\n";
				message += Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_EDIT_TO_RECIGI ).ToString();
			}

			btnT = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_RECREGI_UPDATE_BTN_T ).ToString();
			btnF = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_RECREGI_UPDATE_BTN_F ).ToString();
		}

		// The result handler is named as a string, so renaming OnConfirmResult_Register stops the
		// confirmation from doing anything.
		GameObject dlg = WLUITools.OpenDialog( gameObject, m_prefabMsgBoxTwo, 100, this, "OnConfirmResult_Register" );
		WLDialogResult dlgResult = dlg.GetComponent<WLDialogResult>();
		dlgResult.SetMessage( message );
		// Button 0 gets the confirm label and button 1 the decline label.
		dlgResult.SetButtonLabel( 0, btnT );
		dlgResult.SetButtonLabel( 1, btnF );

		WLUITools.SetDimmerColor( dlg );
		WLUITools.AddOpenDialogScaleTween( dlg );
	}

	void OnConfirmResult_Register( GameObject dlg )
	{
		WLDialogResult.ResultCode result = dlg.GetComponent<WLDialogResult>().Result;
		// Only Yes continues. It is passed on to this screen's own m_wlDlgResult, whose finish
		// callback (OnDialogResult, hooked in Start) is where the working copy is committed.
		if( result == WLDialogResult.ResultCode.Yes ) {
			belmelin.Utilwl3d.log( 2, "OnConfirmResult_Register.Yes" );
			m_wlDlgResult.OnClickYes( null );
		}
	}

	public void OnTouchEventChangingType()
	{
		// The blocker is hidden before the prefab check, so the notice can appear at most once per
		// screen.
		WLUITools.SetObjActive( m_touchEventChangingType, false );

		if( m_prefabMsgBoxOne == null ) {
			return;
		}

		// No callback is given, so closing this one-button notice triggers no further action here.
		GameObject dlgObject = WLUITools.OpenDialog( gameObject, m_prefabMsgBoxOne, 100, (MonoBehaviour)null, (string)null );
		WLDialogResult dlgResult = dlgObject.GetComponent<WLDialogResult>();

		string message = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_CHANGE_TYPE_MSGBOX ).ToString();
		string btn = Util.getGameMessage( misaRex.GAMEMESSAGEID.EKOPARTY_RECREGI_SUCCESS_BTN ).ToString();
		dlgResult.SetMessage( message );
		dlgResult.SetButtonLabel( 0, btn );

		WLUITools.SetDimmerColor( dlgObject );
		WLUITools.AddOpenDialogScaleTween( dlgObject );
	}

	/// <summary>
	/// REGISTER is 0 and is the default of m_mode. EDIT changes the title and button text, the
	/// confirmation wording and the type-change notice.
	/// </summary>
	public enum Mode : int
	{
		REGISTER = 0,
		EDIT,
	}
}

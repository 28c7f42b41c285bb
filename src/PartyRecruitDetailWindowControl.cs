/*
 * Drives a party recruitment detail window that shows one recruit's name, conditions, comment,
 * password marker and up to four member slots, and offers join, leave, ready, depart, edit and
 * open/stop actions. A caller first runs SetupFromList or SetupFromInfo, then Init with list data,
 * while Start and SetupEko fetch the GameDataSet and PartyRecruitManager and subscribe to their
 * events. Detail data from the manager arrives through OnRecruitInfoNotify into InitData, which
 * fills labels and slots, runs the join check and picks which buttons to show. Once the manager is
 * found, Update refreshes the loading state, button enable flags and the countdown line each
 * frame. Dialogs report back by method name to the OnConfirmResult handlers, which send the
 * matching manager requests, and OnDestroy unsubscribes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using ekoParty;
using eko3DEngine;
using misaRex;
using util;
using belmelin;

/// <summary>
/// Member slots follow one ordering rule in InitData and OnUpdatePartyList: slot 0 holds the local
/// player when the player is a member, and the other members follow in the order the recruit lists
/// them.
/// </summary>
public class PartyRecruitDetailWindowControl : MonoBehaviour
{
	// パーティメンバーは最大4人
	private const int MEMBER_MAX = 4; // 定数なので単行でも"m_"をつけない

	#region Define

	// 状態

	private enum State
	{
		/// <summary>
		/// NONE is the state when the loading indicator is disabled, which happens when
		/// SetupFromInfo runs before Start. Update and the callbacks only ever move LOADING to
		/// LOADED, so NONE stays NONE.
		/// </summary>
		NONE = 0,
		LOADING,
		LOADED
	};

	/// <summary>
	/// Current display mode. Unlike FromType it can change after setup: InitData switches LIST to
	/// INFO once the local player is found among the members. INFO enables the ready, leave and
	/// edit buttons and shows the members' ready flags.
	/// </summary>
	private enum Type
	{
		LIST = 0,	// 一覧から開かれた
		INFO,		// 一覧から開かれた（詳細が来た時点で自分が含まれる）
	};

	// エラーの種類

	private enum ErrorType
	{
		/// <summary>
		/// Selects the message in OpenErrorDialog. NOT_FOUND, RECRUIT_STOPPED, JOIN_NG and
		/// JOIN_ERROR share one message.
		/// </summary>
		NOT_FOUND = 0,  // 募集が見つからない
		RECRUIT_STOPPED,// 募集が停止状態(自分が入った後にパーティ長が停止としたとき等も含む)
		JOIN_NG,		// 参加できない
		JOIN_NG_PASSWORD,	// パスワード違う
		JOIN_NG_BOSS_COOP,	// ボス参加条件を満たしていない
		JOIN_ERROR,		// 参加できない(error)
	};
	
	// どこから開かれたか
	private enum FromType
	{
		/// <summary>
		/// Where the window was opened from, fixed by SetupFromList or SetupFromInfo. It decides
		/// where the status window returns to and how leave and edit navigate back.
		/// </summary>
		LIST = 0,	// 一覧から開かれた
		INFO,		// 一覧から開かれた（詳細が来た時点で自分が含まれる）
	};

	// 参加可否の判定結果

	private enum CheckInviteConditionResult
	{
		/// <summary>
		/// NONE means no check was made, which is what InitData leaves when the local player is
		/// already a member. UpdateButtons enables Invite only on OK, and UpdateInfoLabel shows a
		/// reason for most of the other values.
		/// </summary>
		NONE = 0,
		OK,					// 参加可能
		NG_PARTY_MEMBER,	// パーティ加入中
		NG_RECRUIT_MEMBER,	// 募集中
		NG_MEMBER_OVER,		// メンバー満員
		NG_CONDITION_ZONE,
		NG_CONDITION_TOWER,
		NG_CONDITION_OTHER, // その他(エラー用)
		NG_LEVEL,			// レベル不足
		NG_STOP,			// 停止中
	};

	#endregion // Define

	#region Serialize
	[SerializeField]
	private GameObject m_owner;

	// 退出確認
	[SerializeField]
	private GameObject m_prefabMsgBox;
	[SerializeField]
	private GameObject m_prefabMsxBoxTwo;

	[SerializeField]
	private GameObject m_prefabFloatingMsgPanel;

	[SerializeField]
	private GameObject m_prefabMemberElement;

	[SerializeField]
	private GameObject m_prefabConditionElement;

	[SerializeField]
	private GameObject m_prefabTowerInfoDlg;

	[SerializeField]
	private GameObject m_prefabInputDlg;

	/// <summary>
	/// Applied to x and y of each member element when AddMemberElement creates it; z stays 1.
	/// </summary>
	[SerializeField]
	private float m_memberElementScale = 0.8f;

	/// <summary>
	/// Parents for the member slots, indexed by slot number. AddMemberElement reads indexes 0 to
	/// MEMBER_MAX-1, so this array needs at least MEMBER_MAX entries.
	/// </summary>
	[SerializeField]
	private GameObject[] m_memberAnchores;

	[SerializeField]
	private TweenScale m_openTweenScale;

	/// <summary>
	/// Shown by Update while the detail request or a join request for this recruit is pending. It
	/// is hidden as soon as a matching callback arrives or the manager moves on to another recruit.
	/// </summary>
	[SerializeField]
	private GameObject m_loadingIndicator;
	// 募集詳細
	[SerializeField]
	private UIButton m_btnLeave;
	[SerializeField]
	private UIButton m_btnInvite;
	[SerializeField]
	private UIButton m_btnMemberReady;
	[SerializeField]
	private UIButton m_btnOwnerReady;
	[SerializeField]
	private UIButton m_btnEdit;
	[SerializeField]
	private UILabel m_labelEdit;
	[SerializeField]
	private UILabel m_labelType;
	[SerializeField]
	private UILabel m_labelLevel;
	[SerializeField]
	private UILabel m_labelMap;
	[SerializeField]
	private UISprite m_titleBgNormal;

	[SerializeField]
	private UILabel m_labelTypeTOWER;
	[SerializeField]
	private UILabel m_labelLevelTOWER;
	[SerializeField]
	private UIButton m_btnTowerInfo;
	[SerializeField]
	private UISprite m_titleBgTower;

	[SerializeField]
	private UITable m_tblCondition;
	[SerializeField]
	private UILabel m_labelComment;
	[SerializeField]
	private UILabel m_labelName;
	[SerializeField]
	private UILabel m_labelNumber;
	[SerializeField]
	private UISprite m_sprKey;
	[SerializeField]
	private UILabel m_labelInfo;
	/// <summary>
	/// Recruiting marker. UpdateInfoLabel sets value 1 while recruiting and 0 otherwise. InitData
	/// hides it for the owner in INFO mode, where m_swcRecruitRequest takes its place.
	/// </summary>
	[SerializeField]
	private WLUISwitchSprite m_swsRecruitState;
	[SerializeField]
	private GameObject m_goRecruitRequest;
	/// <summary>
	/// The owner's open/stop switch. Its isEnabled also serves as an in-flight guard:
	/// OnValueChange_RecruitRequest disables it after sending a request, and OnRecruitInfoNotify
	/// re-enables it.
	/// </summary>
	[SerializeField]
	private WLUISwicthControl m_swcRecruitRequest;
	#endregion // Serialize
	
	#region Field

	public delegate void OnEventDestroy();
	public delegate void OnEventReturn();
	/// <summary>
	/// Invoked by OnEventSimpleDestroyReturn and OnEventSimpleDestroy. When null, those methods do
	/// nothing.
	/// </summary>
	public OnEventReturn onEventReturn = null;
	public OnEventDestroy onEventDestroy = null;
	/// <summary>
	/// Created once by SetMemberNum with MEMBER_MAX entries and reused afterwards, with slots
	/// blanked or refilled.
	/// </summary>
	private PartyMemberElement[] m_partyMemberElements = null;
	private GameDataSet m_iGDS = null;
	private PartyRecruitManager m_partyRecruitMan = null;
	/// <summary>
	/// For tower recruits, m_towerName holds the type label text. It is passed together with
	/// m_towerInfo to the tower info dialog, and an empty m_towerInfo disables the tower info
	/// button.
	/// </summary>
	private string m_towerName = string.Empty;
	private string m_towerInfo = string.Empty;

	#region member data(member data & non serialize)

	// 詳細表示用
	private bool m_isPassword = false;		// パスワードつき

	// 詳細データ
	private bool m_foundMe = false;			// 自分が参加しているか
	private bool m_ownerMe = false;			// 自分が募集主か
	private bool m_memberReadyMe = false;	// 自分が参加確定か
	private bool m_ownerReadyMe = false;	// 自分が出発確認済みか
	/// <summary>
	/// This field and the ones up to m_warpStartTime are copied from the last detail in InitData.
	/// UpdateInfoLabel and UpdateButtons read them each frame.
	/// </summary>
	private PartyRecruitManager.RecruitState m_recruitState = PartyRecruitManager.RecruitState.RECRUIT_STATE_NONE;
	private PartyRecruitManager.RecruitType m_recruiteType = PartyRecruitManager.RecruitType.RECRUIT_TYPE_NONE;
	private PartyRecruitManager.QuestState m_questState = PartyRecruitManager.QuestState.QUEST_STATE_NONE;
	private int m_towerId = 0;
	private int m_memberNum = 0;			// 参加者数
	private DateTime m_recruitStartTime = DateTime.MinValue;	// 募集開始日時
	/// <summary>
	/// 0 means no time limit, so UpdateInfoLabel shows no countdown.
	/// </summary>
	private int m_recruitTimeoutSec = 0;	// 募集タイムアウト秒数
	private bool m_enableWarp = false;		// ワープ可能
	private DateTime m_warpStartTime = DateTime.MinValue;		// ワープ可能になる日時

	// その他
	private int m_partyRecruitId = 0;		// 内部で使う募集ID(通信で指定するidとは異なる)
	/// <summary>
	/// Loading state that Update drives. It only reaches LOADING if Start ran with
	/// m_enableLoadingIndicator still set.
	/// </summary>
	private State m_state = State.NONE;
	private Type m_type = Type.LIST;
	private FromType m_fromType = FromType.LIST;
	/// <summary>
	/// Cleared by SetupFromInfo, and by InitData when the player turns out to be a member. Only
	/// Start reads it, so clearing it after Start does not stop a LOADING state that has already
	/// begun.
	/// </summary>
	private bool m_enableLoadingIndicator = true;	// ローディング更新するか
	
	/// <summary>
	/// Used as a set of the condition strings currently shown in m_tblCondition. The stored value
	/// is never read.
	/// </summary>
	private Dictionary<string, int> m_cacheConditionList = new Dictionary<string, int>();
	/// <summary>
	/// Prevents subscribing the same handlers twice, and lets ReleaseCallback skip unsubscribing
	/// when nothing was subscribed.
	/// </summary>
	private bool m_callbackSetup = false;
	/// <summary>
	/// Result of the last join check run by InitData. UpdateButtons and UpdateInfoLabel read it
	/// each frame.
	/// </summary>
	private CheckInviteConditionResult m_checkInviteResult = CheckInviteConditionResult.NONE;

	#endregion

	#endregion // Field

	#region Property

	/// <summary>
	/// ID of the recruit this window shows. Init sets it from list data, and InitData overwrites it
	/// with the detail's ID.
	/// </summary>
	public int partyRecruitId
	{
		get
		{
			return this.m_partyRecruitId;
		}
	}

	#endregion // Property

	#region Setup

	#region Eko

	/// <summary>
	/// Looks up GameDataSet and caches it along with its recruit manager, and subscribes the
	/// callbacks once the manager exists. If GameDataSet is not available yet, the fields stay null
	/// and the next call retries, which is why Start, InitData and ReleaseCallback each call this.
	/// </summary>
	private void SetupEko()
	{
		if (this.m_iGDS == null)
		{
			this.m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			if (this.m_iGDS != null)
			{
				this.m_partyRecruitMan = this.m_iGDS.m_partyRecruitManager;
				if (this.m_partyRecruitMan != null)
				{
					this.SetupCallback();
				}
			}
		}
	}

	// コールバック設定
	private void SetupCallback()
	{
		if (this.m_callbackSetup) return;
		
		this.m_partyRecruitMan.onRecruitInfoNotify += this.OnRecruitInfoNotify;
		this.m_partyRecruitMan.onRecruitJoinResponsed += this.OnRecruitJoinResponsed;
		// Also listens to the party window, so live party data can refresh the member slots when
		// this recruit is the player's own.
		this.m_iGDS.m_partyWindow.onUpdatePartyList += this.OnUpdatePartyList;
		
		this.m_callbackSetup = true;
	}
	
	private void ReleaseCallback()
	{
		if (!this.m_callbackSetup) return;

		// Makes sure the cached references are filled before they are used to unsubscribe.
		this.SetupEko();

		this.m_iGDS.m_partyWindow.onUpdatePartyList -= this.OnUpdatePartyList;
		this.m_partyRecruitMan.onRecruitInfoNotify -= this.OnRecruitInfoNotify;
		this.m_partyRecruitMan.onRecruitJoinResponsed -= this.OnRecruitJoinResponsed;
		
		this.m_callbackSetup = false;
	}

	#endregion // Eko


	#region Release

	/// <summary>
	/// Asks each member element to release its view model. The gameObject test skips elements whose
	/// objects Unity reports as destroyed.
	/// </summary>
	public void ReleaseViewModel()
	{
		if (this.m_partyMemberElements != null)
		{
			foreach (PartyMemberElement elem in this.m_partyMemberElements)
			{
				if (elem != null && elem.gameObject)
				{
					elem.ReleaseViewModel();
				}
			}
		}
	}

	/// <summary>
	/// Releases the view models first, then detaches from the manager and party window events so
	/// they stop calling into this component.
	/// </summary>
	private void OnDestroy()
	{
		this.ReleaseViewModel();
		this.ReleaseCallback();
	}

	#endregion // Release

	#endregion // Setup
	
	#region Utility
	
	/// <summary>
	/// Reports whether party operations are allowed. Without a GameDataSet it returns true.
	/// </summary>
	private bool isPartyOperation()
	{
		if (this.m_iGDS != null)
		{
			return this.m_iGDS.isPartyOperation();
		}
		return true;
	}

	#endregion // Utility
	
	#region Loop

	/// <summary>
	/// If SetupFromInfo ran before Start, m_enableLoadingIndicator is already false and the state
	/// stays NONE, so Update never shows the indicator. In both cases the indicator starts hidden.
	/// </summary>
	void Start()
	{
		this.SetupEko();

		if (this.m_enableLoadingIndicator)
		{
			this.m_state = State.LOADING;
		}
		WLUITools.SetObjActive(this.m_loadingIndicator, false);
	}

	/// <summary>
	/// Advances the loading state, then refreshes the button enable flags and the info line, which
	/// carries the live countdown.
	/// </summary>
	void Update()
	{
		if (this.m_partyRecruitMan == null)
			return;

		// The manager tracks one detail load at a time. If its current detail ID belongs to
		// another recruit, this window's load is treated as abandoned and marked done.
		if (this.m_partyRecruitId != this.m_partyRecruitMan.getDetailLoadingRecruitId())
		{
			// ローディング中断
			WLUITools.SetObjActive(this.m_loadingIndicator, false);
			if (this.m_state == State.LOADING)
			{
				this.m_state = State.LOADED;
			}
		}
		// ローディング中
		else if (this.m_state == State.LOADING)
		{
			// Stays in LOADING while either the detail request or a join request is pending. Once
			// both finish, the state becomes LOADED, and an error or timeout is only logged.
			if (this.m_partyRecruitMan.isDetailLoading() || this.m_partyRecruitMan.isJoinRequesting())
			{
				WLUITools.SetObjActive(this.m_loadingIndicator, true);
			}
			else
			{
				WLUITools.SetObjActive(this.m_loadingIndicator, false);
				// ロード完了
				this.m_state = State.LOADED;

				if (this.m_partyRecruitMan.isDetailError())
				{
					Utilwl3d.log(4, "パーティ募集詳細ロードエラー:" + this.m_partyRecruitMan.getListErrorNo());
				}
				else if (this.m_partyRecruitMan.isDetailTimeout())
				{
					Utilwl3d.log(4, "パーティ募集詳細ロードタイムアウト");
				}
			}
		}

		this.UpdateButtons();
		this.UpdateInfoLabel();
	}

	/// <summary>
	/// Enable flags are recomputed each frame because they depend on the manager's
	/// request-in-progress flags. Hidden buttons are left alone.
	/// </summary>
	private void UpdateButtons()
	{
		if (this.m_partyRecruitMan == null)
			return;

		if (this.m_btnInvite != null && this.m_btnInvite.gameObject.activeSelf)
		{
			// Invite needs three things: no join request in progress, a recruit still in the
			// REQUESTED state, and a passing join check from InitData.
			this.m_btnInvite.isEnabled = 
				!this.m_partyRecruitMan.isJoinRequesting() && 
				this.m_recruitState == PartyRecruitManager.RecruitState.RECRUIT_STATE_REQUESTED &&
				this.m_checkInviteResult == CheckInviteConditionResult.OK;
		}

		if (this.m_btnMemberReady != null && this.m_btnMemberReady.gameObject.activeSelf)
		{
			this.m_btnMemberReady.isEnabled = this.isEnabledMemberReady();
		}
		if (this.m_btnOwnerReady != null && this.m_btnOwnerReady.gameObject.activeSelf)
		{
			this.m_btnOwnerReady.isEnabled = this.isEnabledOwnerReady();
		}

		if (this.m_btnTowerInfo != null && this.m_btnTowerInfo.gameObject.activeSelf)
		{
			this.m_btnTowerInfo.isEnabled = !string.IsNullOrEmpty(this.m_towerInfo);
		}
	}

	/// <summary>
	/// Disabled while the request is in flight and after the manager records the player as ready,
	/// so the request cannot be sent twice from this button.
	/// </summary>
	private bool isEnabledMemberReady()
	{
		return !this.m_partyRecruitMan.isMemberReadyRequesting() && !this.m_partyRecruitMan.m_isMemberReady;
	}

	/// <summary>
	/// Same rule as isEnabledMemberReady, using the manager's owner-ready flags.
	/// </summary>
	private bool isEnabledOwnerReady()
	{
		return !this.m_partyRecruitMan.isOwnerReadyRequesting() && !this.m_partyRecruitMan.m_isOwnerReady;
	}

	



	/// <summary>
	/// Builds the status line and the recruiting flag from the fields InitData set. It runs from
	/// Update and once at the end of InitData. Precedence: a failed join check wins first, then the
	/// countdown for a REQUESTED recruit, then the warp countdown or the stopped message. The label
	/// and both switches are written only when their value changes.
	/// </summary>
	private void UpdateInfoLabel()
	{
		if (this.m_labelInfo == null)
			return;

		wrap.String info = new wrap.String();
		bool recruitState = false;

		// 参加不可の理由
		if (this.m_checkInviteResult != CheckInviteConditionResult.NONE && this.m_checkInviteResult != CheckInviteConditionResult.OK)
		{
			// Even when joining is refused, a REQUESTED recruit still counts as recruiting for the
			// marker.
			if (this.m_recruitState == PartyRecruitManager.RecruitState.RECRUIT_STATE_REQUESTED)
			{
				recruitState = true;	// 募集中
			}

			// NG_MEMBER_OVER has no case here, so a full recruit yields an empty line while Invite
			// stays disabled.
			switch (this.m_checkInviteResult)
			{
			case CheckInviteConditionResult.NG_RECRUIT_MEMBER:
				info = Util.getGameMessage(2515);
				break;
			case CheckInviteConditionResult.NG_STOP:
				info = Util.getGameMessage(2516);
				break;
			case CheckInviteConditionResult.NG_PARTY_MEMBER:
				info = Util.getGameMessage(2517);
				break;
			case CheckInviteConditionResult.NG_CONDITION_ZONE:
				info = Util.getGameMessage(2518);
				break;
			case CheckInviteConditionResult.NG_CONDITION_TOWER:
				info = Util.getGameMessage(2519);
				break;
			case CheckInviteConditionResult.NG_CONDITION_OTHER:
				info = Util.getGameMessage(2520);
				break;
			case CheckInviteConditionResult.NG_LEVEL:
				info = Util.getGameMessage(2521);
				break;
			}

			// The color markup is added only around non-empty text, so a result without a case
			// leaves the label empty.
			if (!wrap.String.IsNullOrEmpty(info))
			{
				// [ffff00] [-]で囲む
				info = new wrap.String("[ffff00]") + info + "[-]";
			}
		}
		// 参加可能
		else if (this.m_recruitState == PartyRecruitManager.RecruitState.RECRUIT_STATE_REQUESTED)
		{
			// MinValue marks a missing start time: the recruit counts as recruiting, but no
			// countdown can be computed.
			if (this.m_recruitStartTime == DateTime.MinValue)
			{
				recruitState = true;	// 募集中
			}
			else if (this.m_recruitTimeoutSec == 0)
			{
				// A zero timeout means no limit. The message appears only when warping is not
				// available.
				recruitState = true;	// 募集中
				if (!this.m_enableWarp)
				{
					info = Util.getGameMessage(2522);
				}
			}
			else
			{
				// 経過秒数
				double elapsedSecD = (DateTime.Now - this.m_recruitStartTime).TotalSeconds;
				// The cast truncates toward zero, so 125.9 elapsed seconds count as 125.
				int elapsedSec = (int)elapsedSecD;

				// 残り時間
				int remainTime = this.m_recruitTimeoutSec - elapsedSec;
				// Example: a timeout of 300 with 125 seconds elapsed gives 175, so min is 2 and
				// the seconds become 55, shown as 2分55秒. With 45 left, only the seconds are shown.
				// Once the remainder is negative, the recruit no longer counts as recruiting and
				// the label is empty.
				if (remainTime >= 0)
				{
					recruitState = true;	// 募集中
					
					// ラベルは分、秒、ただし、0の場合は出さない。

					// 分
					int min = remainTime / 60;

					// 秒
					remainTime -= min * 60;
					
					String timeStr;
					if (min > 0)
					{
						// {1,2} right-aligns the value in a width of 2 padded with a space, not a
						// zero, so 5 seconds show as " 5".
						timeStr = String.Format("[ffff00]{0}[-]分[ffff00]{1,2}[-]秒", min, remainTime);
					}
					else
					{
						timeStr = String.Format("[ffff00]{0,2}[-]秒", remainTime);
					}

					info = Util.getGameMessage(2525);
					// The message text carries a <TIME> token, which is replaced with the
					// formatted time.
					info = Utilwl3d.replaceString(info, "<TIME>", timeStr);
				}
			}
		}
		else
		{
			// ワープ可能な場合の残りインタベル
			if (this.m_enableWarp && this.m_warpStartTime != DateTime.MinValue)
			{
				// 残り時間

				// 経過秒数（マイナスも出る）
				int elapsedSec = (int)(this.m_warpStartTime - DateTime.Now).TotalSeconds;
				// Despite its name, elapsedSec holds the seconds remaining until m_warpStartTime.
				// A start time that has already passed is clamped to 0.
				if (elapsedSec < 0)
				{
					elapsedSec = 0;
				}

				String timeStr = String.Format("[ffff00]{0,2}[-]", elapsedSec);

				info = Util.getGameMessage(2526);
				info = Utilwl3d.replaceString(info, "<TIME>", timeStr);
			}
			else if (this.m_recruitState == PartyRecruitManager.RecruitState.RECRUIT_STATE_STOPPED && !this.m_enableWarp)
			{
				// A stopped recruit without warp gets the same message as the untimed case without
				// warp.
				info = Util.getGameMessage(2522);
			}
		}

		String infoStr = info.ToString();
		// Assigning only on change avoids rewriting the label each frame when the text is the
		// same.
		if (this.m_labelInfo.text != infoStr)
		{
			this.m_labelInfo.text = infoStr;
		}

		// 募集中マーク
		if (this.m_swsRecruitState != null && this.m_swsRecruitState.gameObject.activeSelf)
		{
			if (this.m_swsRecruitState.value != (recruitState ? 1 : 0))
			{
				this.m_swsRecruitState.value = recruitState ? 1 : 0;
			}
		}
		if (this.m_swcRecruitRequest != null && this.m_swcRecruitRequest.gameObject.activeSelf)
		{
			// 呼出し元で切り替えられるので
			if (this.m_swcRecruitRequest.value != recruitState)
			{
				this.m_swcRecruitRequest.value = recruitState;
			}
		}
	}

	/// <summary>
	/// The checks run in a fixed order and the first failure wins: the player's own recruit is
	/// open, the recruit is not accepting, the filter rejects, the level is out of range, the
	/// recruit is full, the player is already in a party. For example, a player outside the level
	/// range of a full recruit gets NG_LEVEL, not NG_MEMBER_OVER.
	/// </summary>
	private CheckInviteConditionResult CheckInviteCondition(PartyRecruitManager.RecruitDetailInfo data, int myLv)
	{
		// 募集中は不可
		if (this.m_iGDS.m_partyRecruitManager.m_myRecruitId != 0)
		{
			// A non-zero m_myRecruitId means the player already has a recruit of their own.
			return CheckInviteConditionResult.NG_RECRUIT_MEMBER;
		}

		if (data.m_recruitState != PartyRecruitManager.RecruitState.RECRUIT_STATE_REQUESTED)
		{
			return CheckInviteConditionResult.NG_STOP;
		}

		// 条件フィルタ制御あり
		// クエスト募集の場合は、enableInvite が無い
		if (!data.m_enableInvite && data.m_recruitType != PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST)
		{
			// m_enableInvite is ignored for quest recruits. For the other types, a false value
			// maps to a reason specific to the type.
			switch (data.m_recruitType)
			{
			case PartyRecruitManager.RecruitType.RECRUIT_TYPE_ZONE:
				return CheckInviteConditionResult.NG_CONDITION_ZONE;

			case PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER:
				return CheckInviteConditionResult.NG_CONDITION_TOWER;

			default:
				return CheckInviteConditionResult.NG_CONDITION_OTHER;
			}
		}

		// レベルマッチ
		if (myLv < data.m_lvFilterMin || data.m_lvFilterMax < myLv)
		{
			// Both bounds are inclusive: with a 10-20 filter, levels 10 and 20 pass and 21 fails.
			return CheckInviteConditionResult.NG_LEVEL;
		}

		// 募集が満員
		if (data.m_members.Length >= MEMBER_MAX)
		{
			// The recruit counts as full at MEMBER_MAX (4) listed members.
			return CheckInviteConditionResult.NG_MEMBER_OVER;
		}

		// パーティー加入中
		if (this.m_iGDS.isPartyMember(this.m_iGDS.m_myCharacterId))
		{
			return CheckInviteConditionResult.NG_PARTY_MEMBER;
		}

		return CheckInviteConditionResult.OK;
	}

	#endregion // Loop

	#region Callback

	/// <summary>
	/// Ignores notifications for other recruits. InitData must run before the stopped check because
	/// it sets m_foundMe: a member still sees a stopped recruit, while an outsider gets the error
	/// dialog.
	/// </summary>
	void OnRecruitInfoNotify(PartyRecruitManager.RecruitInfoResult result, PartyRecruitManager.RecruitDetailInfo info, bool myInfo1st)
	{
		if (this.m_partyRecruitId != info.m_recruitId)
			return;

		WLUITools.SetObjActive(this.m_loadingIndicator, false);
		if (this.m_state == State.LOADING)
		{
			this.m_state = State.LOADED;
		}

		// エラー通知
		if (result == PartyRecruitManager.RecruitInfoResult.RIR_NG_NOT_FOUND)
		{
			// A missing recruit shows the error without touching the displayed data.
			this.OpenErrorDialog(ErrorType.NOT_FOUND);
			
			return;
		}
		
		// データセット
		this.InitData(info);
		
		// 自分が入っていない場合で、募集停止の場合は、エラー表示する
		if (!this.m_foundMe && info.m_recruitState == PartyRecruitManager.RecruitState.RECRUIT_STATE_STOPPED)
		{
			this.OpenErrorDialog(ErrorType.RECRUIT_STOPPED);
			
			return;
		}
		
		// 開始可能
		if (this.m_swcRecruitRequest != null && this.m_swcRecruitRequest.gameObject.activeSelf)
		{
			// Re-enables the owner's switch, which OnValueChange_RecruitRequest disabled while its
			// request was in flight, as long as party operations are allowed.
			if (!this.m_swcRecruitRequest.isEnabled)
			{
				this.m_swcRecruitRequest.isEnabled = this.isPartyOperation();
			}
		}
	}

	/// <summary>
	/// Filters by recruit ID and ends the loading state. Only failures produce UI here, each mapped
	/// to an error dialog; JRR_OK and results without a case show nothing.
	/// </summary>
	void OnRecruitJoinResponsed(int partyRecruitId, PartyRecruitManager.JoinRecruitResult result)
	{
		if (this.m_partyRecruitId != partyRecruitId)
			return;

		WLUITools.SetObjActive(this.m_loadingIndicator, false);
		if (this.m_state == State.LOADING)
		{
			this.m_state = State.LOADED;
		}

		// エラー通知
		if (result != PartyRecruitManager.JoinRecruitResult.JRR_OK)
		{
			switch (result)
			{
			case PartyRecruitManager.JoinRecruitResult.JRR_NG:		// 参加拒否
				this.OpenErrorDialog(ErrorType.JOIN_NG);
				break;
			case PartyRecruitManager.JoinRecruitResult.JRR_NG_NO_RECRUIT:	// 停止
				this.OpenErrorDialog(ErrorType.RECRUIT_STOPPED);
				break;
			case PartyRecruitManager.JoinRecruitResult.JRR_NG_PASSWORD:		// パスワード違い
				this.OpenErrorDialog(ErrorType.JOIN_NG_PASSWORD);
				break;
			case PartyRecruitManager.JoinRecruitResult.JRR_ERROR:	// サーバエラー
				this.OpenErrorDialog(ErrorType.JOIN_ERROR);
				break;
			case PartyRecruitManager.JoinRecruitResult.JRR_NG_BOSS_COOP:	// ボス協力条件
				this.OpenErrorDialog(ErrorType.JOIN_NG_BOSS_COOP);
				break;
			}
		}
	}

	// パーティ内容
	void OnUpdatePartyList(CPartyMemberWindow2.PartyMemberData[] memberList)
	{
		// Applies live party data to the member slots, but only when this window shows the
		// player's own recruit and the manager has that recruit's info. An empty party list is
		// ignored.
		if (this.m_partyRecruitMan == null)
			return;

		if (this.m_partyRecruitId != this.m_partyRecruitMan.m_myRecruitId)
			return;

		if (this.m_partyRecruitMan.m_myRecruitInfo == null)
			return;

		if (memberList == null || memberList.Length == 0)
		{
			return;
		}

		// Slot indexes match InitData's ordering: the player in slot 0, and the others numbered
		// from 1 in the order they appear in m_myRecruitInfo.m_members, with the player skipped.
		foreach (CPartyMemberWindow2.PartyMemberData member in memberList)
		{
			int index;
			PartyRecruitManager.PartyRecruitMemberDataSet targetOne = null;
			
			// 自分
			if (member.m_characterId == this.m_iGDS.m_myCharacterId)
			{
				index = 0;
				for (int i = 0; i < this.m_partyRecruitMan.m_myRecruitInfo.m_members.Length; ++i)
				{
					if (this.m_partyRecruitMan.m_myRecruitInfo.m_members[i].m_characterId == member.m_characterId)
					{
						targetOne = this.m_partyRecruitMan.m_myRecruitInfo.m_members[i];
						break;
					}
				}
			}
			// 自分以外
			else
			{
				// Example: with recruit members [A, me, B] and party entry B, A raises the index
				// to 2, the player is skipped, and B matches at 2, the same slot InitData gave it.
				// Entries not found in the recruit, or whose slot would reach MEMBER_MAX, are
				// skipped.
				index = 1;
				
				// IDからデータを見つけ出す
				for (int i = 0; i < this.m_partyRecruitMan.m_myRecruitInfo.m_members.Length; ++i)
				{
					// 自分
					if (this.m_partyRecruitMan.m_myRecruitInfo.m_members[i].m_characterId == this.m_iGDS.m_myCharacterId)
						continue;
					
					if (this.m_partyRecruitMan.m_myRecruitInfo.m_members[i].m_characterId == member.m_characterId)
					{
						targetOne = this.m_partyRecruitMan.m_myRecruitInfo.m_members[i];
						break;
					}
					
					index += 1;
				}
				
				if (index >= MEMBER_MAX || targetOne == null)
					continue;
			}
			
			// Covers the case where the player is not listed in the recruit's members.
			if (targetOne == null)
				continue;
			
			// Party data supplies the stats, the leader flag and the location, while the ready and
			// warp flags come from the recruit member entry.
			this.SetMemberStatus(index, member.m_leader, targetOne.m_ready, targetOne.m_enableWarp, targetOne.m_warped,
								 member.m_characterId, member.m_name.ToString(), member.m_nameId.ToString(), member.m_className.ToString(),
								 PartyRecruitManager.LabelHelper.labelZoneInfo(this.m_iGDS.m_zoneId, member.m_zoneId, member.m_zoneName, member.m_posX, member.m_posZ, member.m_onmap, member.m_hidePos),
								 member.m_level,  member.m_hp[1], member.m_mp[1],  member.m_atk,
								 member.m_def, member.m_magicAtk,
								 member.m_modelId, member.m_modelScale,
								 member.m_faceNo, member.m_hairType, member.m_hairColor, member.m_equipItems
								 );
		}
	}

	#endregion // Callback

	#region Input

	//////////////
	// 画面内

	// メンバーの要素を生成
	private PartyMemberElement AddMemberElement(int i, bool enable)
	{
		// Creates the slot under its anchor. The caller passes an index below MEMBER_MAX.
		GameObject elem = WLUITools.OpenPrefab(this.m_memberAnchores[i], this.m_prefabMemberElement, false, true, 10);

		elem.transform.localScale = new Vector3(this.m_memberElementScale, this.m_memberElementScale, 1.0f);

		PartyMemberElement memberElem = elem.GetComponent<PartyMemberElement>();
		if (memberElem != null)
		{
			memberElem.m_owner = this.gameObject;

			if (memberElem.charaViewRender != null)
			{
				// Each slot's character render gets its own offset, stepping y by 1000 per slot:
				// slot 0 at (-10000, -10000), slot 3 at (-10000, -13000), so the four renders
				// never share a position.
				memberElem.charaViewRender.ChangeOffset(new Vector3(-10000, -10000 - 1000 * i, 0));
			}

			// Clicks on the element come back to OnClickMember with that member's character ID.
			memberElem.onClickMemberCallback = this.OnClickMember;

			if (!enable)
			{
				memberElem.SetEmptyInfo();
			}
		}

		return memberElem;
	}

	/// <summary>
	/// The first call creates all MEMBER_MAX slots at once and blanks those at or beyond memberNum.
	/// Later calls only blank the slots past memberNum and leave the lower slots for
	/// SetMemberStatus to fill. Example: memberNum 2 keeps slots 0 and 1 and blanks slots 2 and 3.
	/// </summary>
	public void SetMemberNum(int memberNum)
	{
		if (this.m_partyMemberElements == null)
		{
			//  メンバー毎に用意
			PartyMemberElement[] elems = new PartyMemberElement[MEMBER_MAX];
			
			for (int i = 0; i < elems.Length; ++i)
			{
				elems[i] = this.AddMemberElement(i, i < memberNum);
			}
			
			this.m_partyMemberElements = elems;
		}
		else
		{
			for (int i = 0; i < this.m_partyMemberElements.Length; ++i)
			{
				if (this.m_partyMemberElements[i] == null)
					continue;

				if (i >= memberNum)
				{
					this.m_partyMemberElements[i].SetEmptyInfo();
				}
			}
		}
	}

	// メンバーを設定
	public void SetMemberStatus(int index, bool isLeader, bool isMemberReady, bool isEnableWarp, bool isWarped, int characterId, String charaName, String charaNameId, String className, String zoneInfo, int lv, int hp, int mp, int atk, int def, int magicAtk, int modelId, int modelScale, int faceNo, int hairType, int hairColor, EKOPlayerCharacter.EquipItemInfo[] equipItems)
	{
		// Missing slots and out-of-range indexes are ignored, so OnUpdatePartyList and InitData
		// can call this without checking.
		if (this.m_partyMemberElements == null)
			return;

		if (index < 0 || index >= this.m_partyMemberElements.Length)
			return;

		if (this.m_partyMemberElements[index] == null)
			return;

		PartyMemberElement elem = this.m_partyMemberElements[index];

		// データを設定
		elem.SetPlayerData(characterId, charaName, charaNameId, className, zoneInfo, lv, hp, mp, atk, def, magicAtk, isLeader, isMemberReady, isEnableWarp, isWarped);

		// 外見
		elem.SetCharaView(modelId, modelScale, faceNo, hairType, hairColor, equipItems);
	}

	// 初期化

	public void SetupFromList()
	{
		// Action buttons start hidden; InitData decides which ones to show once detail data
		// arrives.
		this.m_fromType = FromType.LIST;
		this.m_type = Type.LIST;
		
		WLUITools.SetObjActive(this.m_btnLeave, false);
		WLUITools.SetObjActive(this.m_btnMemberReady, false);
		WLUITools.SetObjActive(this.m_btnOwnerReady, false);
		WLUITools.SetObjActive(this.m_btnInvite, false);
		WLUITools.SetObjActive(this.m_btnEdit, false);
		WLUITools.SetObjActive(this.m_goRecruitRequest, false);
	}

	public void SetupFromInfo()
	{
		// The mode starts as INFO and the loading indicator is turned off. This call must come
		// before Start to keep the state at NONE.
		this.m_fromType = FromType.INFO;
		this.m_type = Type.INFO;
		
		WLUITools.SetObjActive(this.m_btnLeave, false);
		WLUITools.SetObjActive(this.m_btnMemberReady, false);	// データ来るまで隠しておく
		WLUITools.SetObjActive(this.m_btnOwnerReady, false);
		WLUITools.SetObjActive(this.m_btnInvite, false);
		WLUITools.SetObjActive(this.m_btnEdit, false);
		WLUITools.SetObjActive(this.m_goRecruitRequest, false);
		
		this.m_enableLoadingIndicator = false;
	}

	// 作成された中から初期化する場合はこちら

	public void Init(int partyRecruitId, PartyRecruitManager.RecruitType recruitType, string name, string number, string level, string map, string type, List<string> conditionList, string comment, bool isPassword)
	{
		// Fills the window from list data before the detail arrives. Quest state and tower fields
		// are reset until InitData supplies them, and SetMemberNum(0) blanks every slot.
		this.m_recruiteType = recruitType;
		
		this.m_partyRecruitId = partyRecruitId;
		this.m_questState = PartyRecruitManager.QuestState.QUEST_STATE_NONE;
		this.m_towerId = 0;
		this.m_towerName = string.Empty;
		this.m_towerInfo = string.Empty;
		
		this.SetLabel(recruitType, name, number, level, map, type, conditionList, comment, isPassword);
		
		// この時点では一人も設定しない(参加確定時にリフレッシュ)
		this.SetMemberNum(0);
		
		this.m_foundMe = false;
	}

	// ラベル系

	private void SetLabel(PartyRecruitManager.RecruitType recruitType, string name, string number, string level, string map, string type, List<string> conditionList, string comment, bool isPassword)
	{
		// Switches between the tower and normal title layouts before the labels are written.
		this.SetActiveForRecruitType(recruitType, type, level, map);
		
		WLUITools.SetLabel(this.m_labelName, name);
		WLUITools.SetLabel(this.m_labelNumber, number);
		
		// 獲得条件
		this.SetConditionTable(conditionList);

		WLUITools.SetLabel(this.m_labelComment, comment);

		// パスワード
		this.m_isPassword = isPassword;
		// The key sprite is shown only for recruits with a password.
		WLUITools.SetObjActive(this.m_sprKey, this.m_isPassword);
	}

	/// <summary>
	/// Tower recruits swap in their own title labels, background and info button, while other types
	/// use the normal level, map and type labels. The map text is not shown for towers.
	/// </summary>
	private void SetActiveForRecruitType(PartyRecruitManager.RecruitType recruitType, string type, string level, string map)
	{
		// 表示物切り替え

		WLUITools.SetObjActive(this.m_labelType, (recruitType != PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER));
		WLUITools.SetObjActive(this.m_labelLevel, (recruitType != PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER));
		WLUITools.SetObjActive(this.m_labelMap, (recruitType != PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER));
		WLUITools.SetObjActive(this.m_titleBgNormal, (recruitType != PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER));

		WLUITools.SetObjActive(this.m_labelTypeTOWER, (recruitType == PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER));
		WLUITools.SetObjActive(this.m_labelLevelTOWER, (recruitType == PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER));
		WLUITools.SetObjActive(this.m_btnTowerInfo, (recruitType == PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER));
		WLUITools.SetObjActive(this.m_titleBgTower, (recruitType == PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER));

		switch (recruitType)
		{
		case PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER:
			{
				// 一行目
				WLUITools.SetLabel(this.m_labelLevelTOWER, level);
				WLUITools.SetLabel(this.m_labelTypeTOWER, type);
				
				// From Init, m_towerInfo has just been cleared, so the button starts disabled.
				// InitData sets m_towerInfo before calling SetLabel, so there the check sees the
				// current text.
				if (this.m_btnTowerInfo != null && this.m_btnTowerInfo.gameObject.activeSelf)
				{
					this.m_btnTowerInfo.isEnabled = !string.IsNullOrEmpty(this.m_towerInfo);
				}
			}
			break;
		default:
			{
				WLUITools.SetLabel(this.m_labelLevel, level);
				WLUITools.SetLabel(this.m_labelMap, map);
				WLUITools.SetLabel(this.m_labelType, type);
			}
			break;
		}
	}

	/// <summary>
	/// Rebuilds the condition rows only when the set of strings differs from the cached set. Order
	/// is not compared, so the same strings in a new order keep the old rows. A list with
	/// duplicates never matches the cache, which holds each string once, so it is rebuilt on every
	/// call.
	/// </summary>
	private void SetConditionTable(List<string> conditionList)
	{
		if (this.m_tblCondition == null)
			return;

		bool isCheck = true;
		if (this.m_cacheConditionList.Count == conditionList.Count)
		{
			foreach (String condition in conditionList)
			{
				if (!this.m_cacheConditionList.ContainsKey(condition))
				{
					isCheck = false;
					break;
				}
			}
		}
		else
		{
			isCheck = false;
		}
		
		// 合っている場合は更新しない
		if (isCheck)
			return;

		// The existing rows and the cache are cleared together so they stay in step. If the prefab
		// is missing, both are left empty.
		WLUITools.DestroyAllChild(this.m_tblCondition.gameObject, false);
		this.m_cacheConditionList.Clear();

		if (this.m_prefabConditionElement == null)
			return;

		foreach (string cond in conditionList)
		{
			GameObject elem = WLUITools.OpenPrefab(this.m_tblCondition.gameObject, this.m_prefabConditionElement, false, true, 10);
			PartyConditionElement label = elem.GetComponent<PartyConditionElement>();

			label.SetLabel(cond);
			this.m_cacheConditionList[cond] = 1;
		}

		// WLRepositionContainerを使っていればtrueにする
		WLRepositionContainer wrc = this.m_tblCondition.GetComponent<WLRepositionContainer>();
		if (wrc != null)
		{
			wrc.enabled = true;
		}
	}

	// 通信で貰った詳細データを設定する

	public void InitData(PartyRecruitManager.RecruitDetailInfo data)
	{
		// Applies one detail response. It works out the player's role, fills the labels and slots,
		// runs the join check, shows the matching buttons, refreshes the info line and may float a
		// reminder. A null detail is ignored after the references are ensured.
		this.SetupEko();

		if (data == null)
			return;

		// Role flags are reset first, so a response without the player clears the roles left from
		// the previous one.
		this.m_foundMe = false;
		this.m_ownerMe = false;
		this.m_memberReadyMe = false;
		this.m_ownerReadyMe = false;

		// 自分が参加しているかチェック
		for (int i = 0; i < data.m_members.Length; ++i)
		{
			if (data.m_members[i].m_characterId == this.m_iGDS.m_myCharacterId)
			{
				this.m_foundMe = true;
				this.m_memberReadyMe = data.m_members[i].m_ready;
				// m_ownerReadyMe is taken from the recruit only when the player is its owner.
				this.m_ownerMe = data.m_ownerId == data.m_members[i].m_characterId;
				if (this.m_ownerMe)
				{
					this.m_ownerReadyMe = data.m_ownerReady;
				}
				break;
			}
		}
		// Once the player is found, a window opened from the list switches to INFO and InitData
		// does not switch it back. The ready flags and the member buttons depend on this.
		if (this.m_foundMe && this.m_type == Type.LIST)
		{
			this.m_type = Type.INFO;
			this.m_enableLoadingIndicator = false;
		}

		// 標準
		String number = PartyRecruitManager.LabelHelper.labelNumber(data.m_recruitNumber);

		String name = PartyRecruitManager.LabelHelper.labelDetailName(data.m_recruitName, data.m_recruitNumber, data.m_ownerName);
		String memberNum = PartyRecruitManager.LabelHelper.labelMemberNum(data.m_members.Length);

		// 以下はタワー用が異なる
		String level = PartyRecruitManager.LabelHelper.labelLevelDetail(data.m_lvFilterMin, data.m_lvFilterMax);
		
		String map = PartyRecruitManager.LabelHelper.labelMapDetail(data.m_recruitType, data.m_zoneName, data.m_towerName);
		
		String type = PartyRecruitManager.LabelHelper.labelType(data.m_recruitType, data.m_questName, data.m_zoneName, data.m_towerName);


		// 条件
		List<string> conditionList = PartyRecruitManager.LabelHelper.makeConditionList(data.m_recruitConditionFlags);

		// コメント
		String comment = PartyRecruitManager.LabelHelper.labelComment(data.m_comment);

		// パスワード
		this.m_isPassword = PartyRecruitManager.LabelHelper.isPassword(data.m_password);

		// 数値

		this.m_partyRecruitId = data.m_recruitId;
		this.m_recruiteType = data.m_recruitType;
		this.m_questState = data.m_questState;
		this.m_towerId = data.m_towerId;

		// For towers, the type label text also serves as the tower name passed to the info dialog.
		if (this.m_recruiteType == PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER)
		{
			// タワー説明表示用
			this.m_towerName = type;
		}
		else
		{
			this.m_towerName = string.Empty;
		}
		// Set before SetLabel so the tower info button's enable check sees the current text.
		this.m_towerInfo = data.m_towerInfo.ToString();


		// 設定
		this.SetLabel(data.m_recruitType, name, number, level, map, type, conditionList, comment, this.m_isPassword);
		this.m_recruitState = data.m_recruitState;
		this.m_recruitStartTime = data.m_startTime;
		this.m_recruitTimeoutSec = data.m_timeoutSec;
		this.m_enableWarp = data.m_enableWarp;
		this.m_warpStartTime = data.m_warpStartTime;

		// テーブル
		this.m_memberNum = data.m_members.Length;
		// Blanks slots beyond the new count; the loop below fills the rest.
		this.SetMemberNum(data.m_members.Length);

		// 自分を一番上にする為のカウンタ
		int myCounter = (this.m_foundMe) ? 1 : 0;
		// Example: with members [A, me, B] and the player present, myCounter starts at 1, so A
		// gets slot 1, the player slot 0 and B slot 2. Without the player, A gets slot 0 and B
		// slot 1.
		for (int i = 0; i < data.m_members.Length; ++i)
		{
			PartyRecruitManager.PartyRecruitMemberDataSet member = data.m_members[i];
			
			int index;
			
			// 自分
			if (member.m_characterId == this.m_iGDS.m_myCharacterId)
			{
				index = 0;
			}
			// 自分以外
			else
			{
				index = myCounter++;
			}
			
			// 詳細パーティロケーション文字列に変更
			String zoneInfo;
			// LIST mode uses the view variant, which takes no hidePos; INFO mode passes hidePos.
			if (this.m_type == Type.LIST)
			{
				zoneInfo = PartyRecruitManager.LabelHelper.labelZoneInfoForView(this.m_iGDS.m_zoneId, member.m_zoneId, member.m_zoneName, member.m_posX, member.m_posZ, member.m_onmap);
			}
			else
			{
				zoneInfo = PartyRecruitManager.LabelHelper.labelZoneInfo(this.m_iGDS.m_zoneId, member.m_zoneId, member.m_zoneName, member.m_posX, member.m_posZ, member.m_onmap, member.m_hidePos);
			}
					
			// The leader flag comes from m_leaderId, not m_ownerId, and the ready flag is shown
			// only in INFO mode.
			this.SetMemberStatus(index, member.m_characterId == data.m_leaderId, this.m_type == Type.INFO && member.m_ready, member.m_enableWarp, member.m_warped,
								 member.m_characterId, member.m_name.ToString(), member.m_nameId.ToString(), (misaRex.GameDataSet.getClassName(member.m_classId, true)).ToString(), zoneInfo, member.m_level,
								 member.m_maxHP, member.m_maxMP, member.m_paramATK, member.m_paramDEF, member.m_paramMATK,
								 member.m_modelId, member.m_modelScale,
								 member.m_faceNo, member.m_hairType, member.m_hairColor, member.m_equipParams
								 );
		}

		// 自分のレベル
		int myLv = this.m_iGDS.m_myStatus.GetLevel();


		// 参加ボタン
		var isInvite = false;
		// Stays NONE for a member, which keeps Invite hidden and keeps a refusal reason out of the
		// info line. Only outsiders are checked.
		this.m_checkInviteResult = CheckInviteConditionResult.NONE;
		
		if (!this.m_foundMe)
		{
			// 参加可能判定
			this.m_checkInviteResult = this.CheckInviteCondition(data, myLv);
			
			isInvite = true;
		}
		WLUITools.SetObjActive(this.m_btnInvite, isInvite);


		// 脱退
		var isLeave = false;
		// Leave is offered to members in INFO mode when party operations are allowed.
		if (this.m_foundMe && this.m_type == Type.INFO && this.isPartyOperation())
		{
			isLeave = true;
		}

		WLUITools.SetObjActive(this.m_btnLeave, isLeave);


		// 参加準備OKボタン
		var isMemberReady = false;
		// Member ready is offered to any member in INFO mode who has not readied yet.
		if (this.m_foundMe && this.m_type == Type.INFO && !this.m_memberReadyMe)
		{
			isMemberReady = true;
		}
		WLUITools.SetObjActive(this.m_btnMemberReady, isMemberReady);


		// 出発準備OKボタン
		var isOwnerReady = false;
		// The owner's depart button needs all of the following: the owner's own member ready is
		// already done (isMemberReady is false), the owner is not yet ready, party operations are
		// allowed, and the detail's m_warpReady is set.
		if (this.m_ownerMe && this.m_type == Type.INFO && this.isPartyOperation() && !isMemberReady && !this.m_ownerReadyMe && data.m_warpReady)
		{
			isOwnerReady = true;
		}
		WLUITools.SetObjActive(this.m_btnOwnerReady, isOwnerReady);

		
		// リーダー編集
		var isEdit = false;
		if (this.m_ownerMe && this.m_type == Type.INFO && this.isPartyOperation())
		{
			isEdit = true;
		}
		
		WLUITools.SetObjActive(this.m_btnEdit, isEdit);
		
		
		// タワー状態
		if (this.m_btnTowerInfo != null && this.m_btnTowerInfo.gameObject.activeSelf)
		{
			this.m_btnTowerInfo.isEnabled = !string.IsNullOrEmpty(this.m_towerInfo);
		}


		// 募集開始中ボタン
		if (this.m_type == Type.INFO && this.m_ownerMe)
		{
			// The owner in INFO mode gets the open/stop switch in place of the read-only marker.
			WLUITools.SetObjActive(this.m_swsRecruitState, false);
			WLUITools.SetObjActive(this.m_goRecruitRequest, true);
			if (this.m_swcRecruitRequest != null)
			{
				this.m_swcRecruitRequest.isEnabled = this.isPartyOperation();
			}
		}
		
		// 情報文言
		this.UpdateInfoLabel();

		
		// 自分、募集主、出発
		if (isOwnerReady)
		{
			// The floating reminder is shown only while the action can still be sent. Depart takes
			// precedence over member ready, and OpenFloatingMsgPanel skips it if the same text is
			// already showing.
			if (this.isEnabledOwnerReady())
			{
				String msg = Util.getGameMessage(2528).ToString();
				this.OpenFloatingMsgPanel(msg, 0.3f, 3.0f);
			}
		}
		// 自分、出発準備
		else if (isMemberReady)
		{
			if (this.isEnabledMemberReady())
			{
				String msg = Util.getGameMessage(2527).ToString();
				this.OpenFloatingMsgPanel(msg, 0.3f, 3.0f);
			}
		}
	}
	#endregion // Input


	#region UI

	public void OnEventSimpleDestroy()
	{
		// Forwards to the subscriber; nothing happens when none is set.
		if (this.onEventDestroy != null)
		{
			this.onEventDestroy.Invoke();
		}
	}

	//一覧の開閉：インスペクタから登録する。
	public void OnEventSimpleDestroyReturn()
	{
		if (this.onEventReturn != null)
		{
			this.onEventReturn.Invoke();
		}
		
	}

	#endregion // UI

	#region Tween

	/// <summary>
	/// Passing false stops the open tween and snaps its object to full scale. Passing true changes
	/// nothing.
	/// </summary>
	public void SetEnableOpenTweenScale(bool enable)
	{
		if (this.m_openTweenScale != null)
		{
			if (!enable)
			{
				this.m_openTweenScale.enabled = enable;

				this.m_openTweenScale.gameObject.transform.localScale = Vector3.one;
			}
		}
	}

	#endregion // Tween
	
	#region Handler

	// メンバー選択
	private void OnClickMember(int characterId)
	{
		// A characterId of -1 does nothing.
		if (characterId == -1)
			return;

		// ステータスを表示する
		GameDataSet iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		// The player's own status is requested with 0 instead of their ID.
		iGDS.openPlayerStatusWindow(characterId == iGDS.m_myCharacterId ? 0 : characterId);

		// 戻りを設定
		if (this.m_fromType == FromType.LIST)
		{
			// The ID is copied into a local, so the closure reopens this recruit even if the field
			// changes later.
			int prId = this.m_partyRecruitId;
			iGDS.m_PlayerStatusWindow.onReturnDelegate = delegate() {

				// Reopens the recruit list with its return-button state folded into the flag, then
				// asks the list to open this recruit's detail.
				int flag = (iGDS.m_partyRecruitWindow.isEnableReturnBtn ? 1 : 0);

				// 戻りを募集一覧にする
				iGDS.changeExclusiveLayer(iGDS.m_partyRecruitWindow,
					iGDS.m_partyRecruitWindow.getType(), true, flag | 64);
				iGDS.m_partyRecruitWindow.SetOpenDetail(prId);
			};
		}
		else
		{
			// 戻りを詳細にする
			iGDS.m_PlayerStatusWindow.onReturnDelegate = delegate() {
				// Opened from the info screen, the status window returns to the recruit info
				// window.
				iGDS.changeExclusiveLayer(iGDS.m_partyRecruitInfoWindow, iGDS.m_partyRecruitInfoWindow.getType(), true, 0);
			};
		}


	}

	// 脱退
	public void OnClickLeave()
	{
		// Asks for confirmation before leaving. The message depends on whether the player is
		// already a party member or only in the recruit.
		if (this.m_iGDS == null)
			return;

		// 通知類は閉じておく処理
		this.CloseFloatingMsgPanel();

		string message = string.Empty;

		String okBtnLabel;
		String cancelBtnLabel;

		// 募集一覧から選択して参加した場合（パーティに加入している）
		if (this.m_iGDS.isPartyMember(this.m_iGDS.m_myCharacterId))
		{
			message = Util.getGameMessage(2529).ToString();
		}
		// パーティ募集からの場合（パーティに加入していない）
		else
		{
			message = Util.getGameMessage(2530).ToString();
		}

		// 脱退する
		okBtnLabel = Util.getGameMessage(2531).ToString();

		// 脱退しない
		cancelBtnLabel = Util.getGameMessage(2532).ToString();

		// The result arrives in OnConfirmResult_Leave, which is found by name, so renaming that
		// method breaks the callback.
		GameObject dlg = WLUITools.OpenDialog(this.gameObject, this.m_prefabMsxBoxTwo, 100, this, "OnConfirmResult_Leave");

		WLDialogResult res = dlg.GetComponent<WLDialogResult>();
		res.SetMessage(message);
		res.SetButtonLabel(0, okBtnLabel);
		res.SetButtonLabel(1, cancelBtnLabel);

		WLUITools.SetDimmerColor(dlg);

		// アニメを追加
		WLUITools.AddOpenDialogScaleTween(dlg);
	}

	private void OnConfirmResult_Leave(GameObject dlg)
	{
		// Acts only on Yes. A party member leaves through a SendMessage client action command;
		// anyone else sends the recruit leave request. Either way the menu navigation entry is
		// removed and the owner window is closed.
		WLDialogResult.ResultCode code = dlg.GetComponent<WLDialogResult>().Result;
	
		if (code == WLDialogResult.ResultCode.Yes)
		{	
			Utilwl3d.log(2,"OnConfirmResult_Leave.Yes");

			// パーティ脱退
			if (this.m_iGDS.isPartyMember(this.m_iGDS.m_myCharacterId))
			{
				misaRex.SendMessage msg = (misaRex.SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);

				msg.clientActionCommandNotify(this.m_iGDS.m_myPos, this.m_iGDS.getJumpCounter(),
											  	  1048576,
												  3,
												  0, new wrap.String(string.Empty), 1, this.m_iGDS.m_myCharacterId);
			}
			// 募集脱退
			else
			{
				this.m_partyRecruitMan.recruitLeaveRequest();
			}
		
			this.m_iGDS.m_gameMenu.m_menuNavi.delAction(drawLib.MenuNavi.Mode.PartyRecruit);

			// 詳細画面から一覧を表示していた場合には、
			// 更新
			if (this.m_fromType == FromType.LIST)
			{
				// リフレッシュ
				this.m_partyRecruitMan.recruitListRequest(this.m_partyRecruitMan.m_listFilter, false);
				// ロードに
				this.m_iGDS.m_partyRecruitWindow.SetLoading();
			}

			// 呼出し元を削除
			if (this.m_owner != null)
			{
				WLSimpleDestroy dest = m_owner.GetComponent<WLSimpleDestroy>();
				if (dest != null)
				{
					dest.OnSimpleDestroyReturn();
				}
			}
		}
	}

	// 募集者が参加確認する
	public void OnClickInvite()
	{
		if (this.m_iGDS == null)
			return;
		
		// Only opens the confirm dialog; the join request is sent from that dialog's handlers.
		this.OpenInviteConfirmDialog();
	}

	public void OnClickMemberReady()
	{
		if (this.m_iGDS == null)
			return;

		// Repeat sends are blocked by the button's enable state from isEnabledMemberReady, not by
		// this method.
		this.m_partyRecruitMan.recruitMemberReadyRequest();
	}

	public void OnClickOwnerReady()
	{
		if (this.m_iGDS == null)
			return;

		// With fewer than MEMBER_MAX members the owner is asked to confirm first: with 3 members a
		// dialog opens, while with 4 the request is sent directly.
		if (this.m_memberNum < MEMBER_MAX)
		{
			this.OpenDepartureConfirm();
		}
		else
		{
			this.m_partyRecruitMan.recruitOwnerReadyRequest();
		}
	}

	// エラー画面を開く
	private void OpenErrorDialog(ErrorType type)
	{
		// Dismissing the dialog runs OpenErrorConfrim_Result, which closes the owner window when
		// one is set.
		GameObject dlg = WLUITools.OpenDialog(this.gameObject, this.m_prefabMsgBox, 100, this, "OpenErrorConfrim_Result");

		WLDialogResult error = dlg.GetComponent<WLDialogResult>();

		string message = string.Empty;

		switch (type)
		{
		case ErrorType.NOT_FOUND:
		case ErrorType.RECRUIT_STOPPED:
		case ErrorType.JOIN_NG:	// 参加拒否
		case ErrorType.JOIN_ERROR:	// サーバエラー
			message = Util.getGameMessage(2533).ToString();
			break;
		case ErrorType.JOIN_NG_PASSWORD:	// パスワード違い
			message = Util.getGameMessage(2534).ToString();
			break;
		case ErrorType.JOIN_NG_BOSS_COOP:
			message = Util.getGameMessage(2535).ToString();
			break;
		}

		error.SetMessage(message);

		WLUITools.SetDimmerColor(dlg);

		// アニメを追加
		WLUITools.AddOpenDialogScaleTween(dlg);
	}

	// エラーを閉じた後に、一覧に戻す
	private void OpenErrorConfrim_Result(GameObject dlg)
	{
		// 呼出し元を削除
		if (this.m_owner != null)
		{
			// Closing the owner also ends this view.
			WLSimpleDestroy dest = m_owner.GetComponent<WLSimpleDestroy>();
			if (dest != null)
			{
				dest.OnSimpleDestroyReturn();
			}
		}
	}

	// タワー情報
	public void OpenTowerInfo()
	{
		// Needs the dialog prefab, a tower recruit and a non-zero tower ID; otherwise nothing
		// opens.
		if (this.m_prefabTowerInfoDlg == null)
			return;
		
		if (this.m_recruiteType != PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER)
			return;
		
		if (this.m_towerId == 0)
			return;

		// No result handler is registered, so closing this dialog triggers nothing here.
		GameObject dlg = WLUITools.OpenDialog(this.gameObject, this.m_prefabTowerInfoDlg, 100, null, null);
		
		WLDialogResult res = dlg.GetComponent<WLDialogResult>();
		
		String okBtnLabel = Util.getGameMessage(2536).ToString();
		res.SetButtonLabel(0, okBtnLabel);
		
		PartyRecruitTowerInfoControl towerInfo = dlg.GetComponent<PartyRecruitTowerInfoControl>();
		towerInfo.InitData(this.m_towerName, this.m_towerInfo, this.m_towerId);
		
		// アニメを追加
		WLUITools.AddOpenDialogScaleTween(dlg);
	}

	// 参加確認
	
	public void OpenInviteConfirmDialog()
	{
		// For quest recruits the message follows the quest state. Other types, or a quest state
		// without a case, fall back to the general message. When warping is not available, a
		// second line is appended.
		if (this.m_prefabMsxBoxTwo == null)
			return;
		
		GameObject dlg = WLUITools.OpenDialog(this.gameObject, this.m_prefabMsxBoxTwo, 100, this, "OnConfirmResult_Invite");
		
		WLDialogResult res = dlg.GetComponent<WLDialogResult>();
		
		String message = null;
		if (this.m_recruiteType == PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST)
		{
			switch (this.m_questState)
			{
			case PartyRecruitManager.QuestState.QUEST_STATE_NONE:
				message = Util.getGameMessage(2537).ToString();
				break;
			case PartyRecruitManager.QuestState.QUEST_STATE_SATISFY:
				message = Util.getGameMessage(2538).ToString();
				break;
			case PartyRecruitManager.QuestState.QUEST_STATE_COMPLETE:
				message = Util.getGameMessage(2539).ToString();
				break;
			}
		}

		if (message == null)
		{
			message = Util.getGameMessage(2540).ToString();
		}

		// ワープ可能情報
		if (!this.m_enableWarp)
		{
			// 改行を入れる
			message += "\n";

			message += Util.getGameMessage(2541).ToString();
		}

		res.SetMessage(message);
		
		string okBtnLabel = Util.getGameMessage(2542).ToString();
		string cancelBtnLabel = Util.getGameMessage(2543).ToString();
		
		res.SetButtonLabel(0, okBtnLabel);
		res.SetButtonLabel(1, cancelBtnLabel);
		
		WLUITools.SetDimmerColor(dlg);
		
		// アニメを追加
		WLUITools.AddOpenDialogScaleTween(dlg);
	}
	
	private void OnConfirmResult_Invite(GameObject dlg)
	{
		WLDialogResult.ResultCode code = dlg.GetComponent<WLDialogResult>().Result;
		
		if (code == WLDialogResult.ResultCode.Yes)
		{	
			Utilwl3d.log(2,"OnConfirmResult_Invite.Yes");
			
			// A recruit with a password asks for the password first; otherwise the join request
			// goes out with an empty password.
			if (!this.m_isPassword)
			{
				this.m_partyRecruitMan.recruitJoinRequest(this.m_partyRecruitId, new wrap.String());
			}
			else
			{
				this.OpenPasswordDialog();
			}
		}
	}
	
	// パスワード入力
	
	public void OpenPasswordDialog()
	{
		if (this.m_prefabInputDlg == null)
			return;
		
		GameObject dlg = WLUITools.OpenDialog(this.gameObject, this.m_prefabInputDlg, 100, this, "OnConfirmResult_Password");
		
		WLDialogResult res = dlg.GetComponent<WLDialogResult>();
		
		String message = Util.getGameMessage(2544).ToString();
		
		res.SetMessage(message);
		
		string okBtnLabel = Util.getGameMessage(2542).ToString();
		
		res.SetButtonLabel(0, okBtnLabel);

		WLInputContainer input = dlg.GetComponent<WLInputContainer>();
		// The input starts empty each time the dialog opens.
		input.values[0].defaultText = string.Empty;
		input.values[0].Set(string.Empty, false);
		
		// アニメを追加
		WLUITools.AddOpenDialogScaleTween(dlg);
	}
	
	public void OnConfirmResult_Password(GameObject dlg)
	{
		WLDialogResult.ResultCode code = dlg.GetComponent<WLDialogResult>().Result;
		
		if (code == WLDialogResult.ResultCode.Yes)
		{	
			Utilwl3d.log(2,"OnConfirmResult_Password.Yes");

			WLInputContainer input = dlg.GetComponent<WLInputContainer>();

			// The typed text is read from the input's label and sent as the join password.
			wrap.String password = new wrap.String(input.values[0].label.text);
			this.m_partyRecruitMan.recruitJoinRequest(this.m_partyRecruitId, password);
		}
	}

	public void OnClickOpenEdit()
	{
		// From the info screen, the creation window is opened as the exclusive layer. From the
		// list, the recruit window switches to edit and this detail's owner is closed.
		if (this.m_fromType == FromType.INFO)
		{
			// 作成へ

			this.m_iGDS.changeExclusiveLayer(this.m_iGDS.m_partyRecruitWindow,
				this.m_iGDS.m_partyRecruitWindow.getType(), true, 32);
		}
		else
		{
			// 一覧での編集は、作成を開いて、詳細を閉じる
			this.m_iGDS.m_partyRecruitWindow.SetOpenEdit();

			if (this.m_owner != null)
			{
				WLSimpleDestroy dest = m_owner.GetComponent<WLSimpleDestroy>();
				if (dest != null)
				{
					dest.OnSimpleDestroyReturn();
				}
			}
		}
	}


	// 出発確認
	
	private void OpenDepartureConfirm()
	{
		// Confirmation for departing with fewer than MEMBER_MAX members; Yes sends the owner ready
		// request.
		GameObject dlg = WLUITools.OpenDialog(this.gameObject, this.m_prefabMsxBoxTwo, 100, this, "OnConfirmResult_Departure");
		
		WLDialogResult res = dlg.GetComponent<WLDialogResult>();
		
		string okBtnLabel = Util.getGameMessage(2546).ToString();
		string cancelBtnLabel = Util.getGameMessage(2547).ToString();
		
		String message = Util.getGameMessage(2545).ToString();
		
		res.SetButtonLabel(0, okBtnLabel);
		res.SetButtonLabel(1, cancelBtnLabel);
		res.SetMessage(message);

		WLUITools.SetDimmerColor(dlg);
		
		// アニメを追加
		WLUITools.AddOpenDialogScaleTween(dlg);
	}
	
	private void OnConfirmResult_Departure(GameObject dlg)
	{
		WLDialogResult.ResultCode code = dlg.GetComponent<WLDialogResult>().Result;
		
		if (code == WLDialogResult.ResultCode.Yes)
		{	
			Utilwl3d.log(2,"OnConfirmResult_Departure.Yes");
			if (this.m_iGDS == null)
				return;

			this.m_partyRecruitMan.recruitOwnerReadyRequest();
		}
	}

	// オープン
	public void OnValueChange_RecruitRequest()
	{
		// Value changes are ignored while the switch is disabled, which covers the time between
		// sending a request and OnRecruitInfoNotify re-enabling it.
		if (!this.m_swcRecruitRequest.isEnabled)
			return;

		bool isRequest = this.m_swcRecruitRequest.value;

		if (isRequest)
		{
			if (this.m_recruitState != PartyRecruitManager.RecruitState.RECRUIT_STATE_REQUESTED)
			{
				// The local state changes before the request. If recruitEditRequest returns false,
				// the switch stays enabled and the local state keeps the new value.
				this.m_recruitState = PartyRecruitManager.RecruitState.RECRUIT_STATE_REQUESTED;

				if (this.m_partyRecruitMan.recruitEditRequest(this.m_partyRecruitMan.m_myEditRecruitInfo))
				{
					// 通信しますのでFALSEにしておく
					this.m_swcRecruitRequest.isEnabled = false;
				}
			}
		}
		else
		{
			if (this.m_recruitState == PartyRecruitManager.RecruitState.RECRUIT_STATE_REQUESTED)
			{
				// Same pattern for stopping: the local state goes to STOPPED first, and the switch
				// is disabled only if the stop request was sent.
				this.m_recruitState = PartyRecruitManager.RecruitState.RECRUIT_STATE_STOPPED;
				
				if (this.m_partyRecruitMan.recruitStopRequest())
				{
					// 通信しますのでFALSEにしておく
					this.m_swcRecruitRequest.isEnabled = false;
				}
			}
		}
	}

	// 通知

	private void OpenFloatingMsgPanel(string message, float delay, float showSec)
	{
		// Shows a temporary message panel under this window, delayed by delay seconds and faded
		// over showSec.
		if (this.m_prefabFloatingMsgPanel == null)
			return;

		// メッセージが一致していれば通知しない、通知中の場合は解除して作り直す
		GameObject elem = WLUITools.GetOpenedPrefab(this.gameObject, this.m_prefabFloatingMsgPanel);

		// The same message already showing is left alone; a different one is destroyed and
		// replaced.
		if (elem != null)
		{
			WLDialogResult res = elem.GetComponent<WLDialogResult>();
			if (res.GetMessage() == message)
			{
				return;
			}
			else
			{
				Destroy(elem);
			}
		}

		GameObject panel = WLUITools.OpenDialog(this.gameObject, this.m_prefabFloatingMsgPanel, false, 80, null, null);
		panel.transform.localPosition = new Vector3(0, -100, 0); // ダイアログ移動

		WLDialogResult panelResult = panel.GetComponent<WLDialogResult>();

		// メッセージ
		panelResult.SetMessage(message);

		// ここで消す指定がある場合（念のため+0.5秒後に消去）
		if (showSec > 0)
		{
			// With showSec 3.0 the panel is destroyed after 3.5 seconds. A showSec of 0 or less
			// leaves it until CloseFloatingMsgPanel or a different message removes it.
			Destroy(panel, showSec + 0.5f);
		}

		WLUITools.AddOpenDialogFadeInOutAlphaTween(panel, delay, showSec);
	}

	private void CloseFloatingMsgPanel()
	{
		// Removes any open floating panel; OnClickLeave calls this before its dialog opens.
		if (this.m_prefabFloatingMsgPanel == null)
			return;
			
		GameObject elem = WLUITools.GetOpenedPrefab(this.gameObject, this.m_prefabFloatingMsgPanel);
		
		if (elem != null)
		{
			Destroy(elem);
		}
	}

	#endregion // Handler
}

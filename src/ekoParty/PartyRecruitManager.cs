/*
 * Keeps the client-side state of party recruiting. It sends list, count, detail, start, edit,
 * stop, leave, join, auto-join and ready requests through SendMessage, and recvMessage parses the
 * matching server answers and notices from a BinaryAdapter. cleanup must run first, because it
 * fetches the GameDataSet and SendMessage instances, and each request method returns false while
 * SendMessage is null. Requests set a pending flag or a loading time that the matching answer
 * clears; list and detail loading also time out after 30 seconds when polled. A detail counts as
 * the player's own recruit when the player's character id appears among its members, and results
 * reach callers through the public delegate fields.
 */
namespace ekoParty {
using System;
using System.Collections.Generic;
using misaRex;
using observer;
using util;
using eko3DEngine;

//==============================================================================
/**
 * パーティ募集の管理.
 * 募集一覧(検索条件つき)、募集の詳細、自分の募集(立ち上げ・編集・停止・参加・準備OK・出発・脱退)、
 * 募集条件の選択肢、ワープOKの残り時間、種類ごとの募集数を持ち、結果を登録されたコールバックに知らせる.
 *
 * 受信メッセージ (ビッグエンディアン. str = readString, 真偽と種類は i8)
 *  SV_PARTY_RECRUIT_LIST_REQUEST_ANSWER : i32 result, 0なら i16 n {一覧情報}
 *      一覧情報 = i32 recruitId, i8 RecruitType, str recruitName, i32 recruitNumber, str ownerName, i32 memberNum,
 *        i32 lvFilterMin, i32 lvFilterMax, i32 zoneId, str zoneName, i32 questId, str questName, i32 towerId,
 *        str towerName, i32 conditionFlags(RecruitConditionFlag), str comment, str password
 *  SV_PARTY_RECRUIT_INFO_REQUEST_ANSWER : i32 recruitId, i32 RecruitInfoResult, 0なら {詳細情報}
 *  SV_PARTY_RECRUIT_INFO_NOTIFY : {詳細情報} (自分の募集が変わった時)
 *      詳細情報 = 一覧情報(memberNumは無視), i32 ownerId, i32 leaderId, i8 RecruitState, i8 QuestState, i8 ownerReady,
 *        i8 enableInvite, i8 enableWarp, i8 warpReady, i32 募集開始からの経過秒(負=未開始), i32 timeoutSec,
 *        i32 ワープ可能までの秒(負=なし), str towerInfo, i16 n {メンバー}
 *      メンバー = i32 characterId, str name, str nameId, i32 classId, i32 level, i32 maxHP, i32 maxMP, i32 atk, i32 def,
 *        i32 matk, i32 zoneId, str zoneName, i32 posX, i32 posZ, i8 onmap, i8 hidePos, i8 ready, i8 enableWarp, i8 warped,
 *        i32 modelId, i32 modelScale, i32 faceNo, i32 hairType, i32 hairColor,
 *        i16 n {i32 attachId, i32 modelId, i32 texId, i32 weaponType, i32 equipType}
 *  SV_PARTY_RECRUIT_JOIN_REQUEST_ANSWER : i32 recruitId, i32 JoinRecruitResult
 *  SV_PARTY_RECRUIT_AUTO_JOIN_REQUEST_ANSWER : i32 result(JoinRecruitResult), i32 recruitId
 *  SV_PARTY_RECRUIT_START_REQUEST_ANSWER : i32 StartRecruitResult, i32 recruitId
 *  SV_PARTY_RECRUIT_EDIT_REQUEST_ANSWER : i32 StartRecruitResult
 *  SV_PARTY_RECRUIT_STOP_REQUEST_ANSWER / LEAVE_REQUEST_ANSWER / MEMBER_READY_REQUEST_ANSWER / OWNER_READY_REQUEST_ANSWER : i32 result(0=OK)
 *  SV_PARTY_RECRUIT_LEAVE_NOTIFY : i32 recruitId (自分が募集から外れた)
 *  SV_PARTY_RECRUIT_WARP_START_NOTIFY : i32 ワープOKの残り秒
 *  SV_PARTY_RECRUIT_CONDITION_DATA_NOTIFY : i16 n {i32 zoneId, str zoneName}, i16 n {i32 questId, str questName,
 *        str zoneName, i32 lvMin}, i16 n {i32 towerId, str name, i32 minLevel, i32 recommendLevel}
 *  SV_PARTY_RECRUIT_COUNT_MAP_RESPONSE : i8 RecruitType, i16 n {i32 paramId, i32 count}
 */
public class PartyRecruitManager : PROTOCOL_ID, IRecvMessageObserver {
	//==========================================================================
	// 定義

	public enum RecruitType {
		RECRUIT_TYPE_ALL	= 0,	// すべて(検索用)
		/// <summary>
		/// NONE shares the value 0 with ALL, so an unset type and the search-all choice cannot be
		/// told apart. getTypeLabel names both as ALL.
		/// </summary>
		RECRUIT_TYPE_NONE	= RECRUIT_TYPE_ALL,
		RECRUIT_TYPE_ZONE	= 1,	// ゾーン
		RECRUIT_TYPE_QUEST	= 2,	// クエスト
		RECRUIT_TYPE_TOWER	= 3,	// 神の塔
		/// <summary>
		/// MAX sizes m_recruitCountMaps, so only type values 0 to 3 can index it.
		/// </summary>
		RECRUIT_TYPE_MAX	= 4,
	}

	public enum RecruitState {
		RECRUIT_STATE_NONE		= 0,
		RECRUIT_STATE_REQUESTED	= 1,	// 募集中
		RECRUIT_STATE_STOPPED	= 2,	// 停止
	}

	public enum QuestState {
		QUEST_STATE_NONE		= 0,	// 未受注
		QUEST_STATE_SATISFY		= 1,	// 達成条件を満たしている
		QUEST_STATE_COMPLETE	= 2,	// 完了済み
	}

	public enum RecruitConditionFlag {
		/// <summary>
		/// Each flag is one bit, and flags are combined with OR: ANYONE_OK with EARNEST is 1 | 8 =
		/// 9.
		/// </summary>
		RECRUIT_CONDITION_FLAG_ANYONE_OK	= 1,	// 誰でもOK
		RECRUIT_CONDITION_FLAG_FIRST_LOOK	= 2,	// 初見歓迎
		RECRUIT_CONDITION_FLAG_MATTARI		= 4,	// まったり
		RECRUIT_CONDITION_FLAG_EARNEST		= 8,	// 真剣
	}

	public enum RecruitInfoResult {
		RIR_OK				= 0,
		RIR_NG_NOT_FOUND	= 1,	// 募集が見つからない
	}

	public enum JoinRecruitResult {
		JRR_OK				= 0,
		JRR_NG				= 1,	// 参加拒否
		JRR_NG_NO_RECRUIT	= 2,	// 募集停止
		JRR_NG_PASSWORD		= 3,	// パスワード違い
		JRR_ERROR			= 4,	// サーバエラー
		JRR_NG_BOSS_COOP	= 5,	// ボス協力条件
	}

	public enum StartRecruitResult {
		SRR_OK						= 0,
		SRR_ERROR					= 1,
		SRR_NG_BADMOJI_NAME			= 2,	// NG文字あり(名称)
		SRR_NG_BADMOJI_COMMENT		= 3,	// NG文字あり(コメント)
		SRR_NG_BADMOJI_PASSWORD		= 4,	// NG文字あり(パスワード)
		SRR_NG_BADWORD_NAME			= 5,	// NGワードあり(名称)
		SRR_NG_BADWORD_COMMENT		= 6,	// NGワードあり(コメント)
		SRR_NG_BADWORD_PASSWORD		= 7,	// NGワードあり(パスワード)
		SRR_NG_MIN_LENGTH_NAME		= 8,	// 文字数不足(名前)
		SRR_NG_MAX_LENGTH_NAME		= 9,	// 文字数オーバ(名前)
		SRR_NG_MAX_LENGTH_COMMENT	= 10,	// 文字数オーバ(コメント)
		SRR_NG_MIN_LENGTH_PASSWORD	= 11,	// 文字数不足(パスワード)
		SRR_NG_MAX_LENGTH_PASSWORD	= 12,	// 文字数オーバ(パスワード)
		SRR_NG_BOSS_COOP			= 13,	// 神の塔・ボス撃破後の周回不可
	}

	public delegate void RecruitStartResultCallback( StartRecruitResult result );
	/// <summary>
	/// myInfo1st is true when the player's own recruit info arrives for the first time, or for a
	/// different recruit id than before.
	/// </summary>
	public delegate void RecruitInfoNotifyCallback( RecruitInfoResult result, RecruitDetailInfo info, bool myInfo1st );
	public delegate void RecruitJoinResponsedCallback( int partyRecruitId, JoinRecruitResult result );

	//==========================================================================
	// データ

	/** 一覧の募集1件. */
	public class RecruitListInfo {
		public int			m_recruitId				= 0;
		public RecruitType	m_recruitType			= RecruitType.RECRUIT_TYPE_NONE;
		public wrap.String	m_recruitName			= new wrap.String();
		public int			m_recruitNumber			= 0;	// 掲示番号
		public wrap.String	m_ownerName				= new wrap.String();
		public int			m_memberNum				= 0;
		public int			m_lvFilterMin			= 1;
		public int			m_lvFilterMax			= 30;
		public int			m_zoneId				= 0;
		public wrap.String	m_zoneName				= new wrap.String();
		public int			m_questId				= 0;
		public wrap.String	m_questName				= new wrap.String();
		public int			m_towerId				= 0;
		public wrap.String	m_towerName				= new wrap.String();
		public int			m_recruitConditionFlags	= 0;	// RecruitConditionFlag の和
		public wrap.String	m_comment				= new wrap.String();
		public wrap.String	m_password				= new wrap.String();

		public bool IsConditionFlag( RecruitConditionFlag flag ) {
			// Bit test: with flags 9, MATTARI (4) gives 9 & 4 = 0, so the result is false.
			return ( m_recruitConditionFlags & (int)flag ) != 0;
		}

		public void SetConditionFlag( RecruitConditionFlag flag, bool on ) {
			if ( on ) {
				m_recruitConditionFlags |= (int)flag;
			} else {
				// Clears only this bit: flags 9 with EARNEST turned off becomes 9 & ~8 = 1.
				m_recruitConditionFlags &= ~(int)flag;
			}
		}
	}

	/** 募集の詳細(自分の募集の編集内容にも使う). */
	public class RecruitDetailInfo : RecruitListInfo {
		public int			m_lvLimitMin		= 1;	// 選べる下限レベル
		public int			m_ownerId			= 0;
		public int			m_leaderId			= 0;
		public RecruitState	m_recruitState		= RecruitState.RECRUIT_STATE_NONE;
		public QuestState	m_questState		= QuestState.QUEST_STATE_NONE;
		public bool			m_ownerReady		= false;	// 募集主が出発確認済み
		public bool			m_enableInvite		= false;	// 自分が条件を満たしている
		public bool			m_enableWarp		= false;
		public bool			m_warpReady			= false;	// 出発できる
		/// <summary>
		/// Stays MinValue when the server sends a negative elapsed time, which means not started.
		/// </summary>
		public DateTime		m_startTime			= DateTime.MinValue;
		public int			m_timeoutSec		= 0;
		/// <summary>
		/// Stays MinValue when the server sends no warp time.
		/// </summary>
		public DateTime		m_warpStartTime		= DateTime.MinValue;
		public wrap.String	m_towerInfo			= new wrap.String();
		/// <summary>
		/// recvDetail sets m_memberNum to this array's length.
		/// </summary>
		public PartyRecruitMemberDataSet[]	m_members = new PartyRecruitMemberDataSet[0];

		//! 編集できる項目を写す.
		public void copyEditFrom( RecruitDetailInfo src ) {
			// Copies only the editable fields, giving each String a new wrap.String. Ids, state,
			// owner, members and times keep their values in the target.
			m_recruitType			= src.m_recruitType;
			m_recruitName			= new wrap.String( src.m_recruitName );
			m_zoneId				= src.m_zoneId;
			m_zoneName				= new wrap.String( src.m_zoneName );
			m_questId				= src.m_questId;
			m_questName				= new wrap.String( src.m_questName );
			m_towerId				= src.m_towerId;
			m_towerName				= new wrap.String( src.m_towerName );
			m_lvFilterMin			= src.m_lvFilterMin;
			m_lvFilterMax			= src.m_lvFilterMax;
			m_lvLimitMin			= src.m_lvLimitMin;
			m_recruitConditionFlags	= src.m_recruitConditionFlags;
			m_comment				= new wrap.String( src.m_comment );
			m_password				= new wrap.String( src.m_password );
		}
	}

	/** 一覧の検索条件. */
	public class PartyRecruitFilterInfo {
		public RecruitType	m_recruitType			= RecruitType.RECRUIT_TYPE_NONE;
		public wrap.String	m_recruitName			= new wrap.String();	// 空でなければ名称検索
		public int			m_zoneId				= 0;
		public wrap.String	m_zoneName				= new wrap.String();
		public int			m_questId				= 0;
		public wrap.String	m_questName				= new wrap.String();
		public int			m_towerId				= 0;
		public wrap.String	m_towerName				= new wrap.String();
		public int			m_lvFilterMin			= 1;
		public int			m_lvFilterMax			= 30;
		public int			m_lvLimitMin			= 1;
		public int			m_recruitConditionFlags	= 0;

		public bool IsConditionFlag( RecruitConditionFlag flag ) {
			return ( m_recruitConditionFlags & (int)flag ) != 0;
		}

		public void SetConditionFlag( RecruitConditionFlag flag, bool on ) {
			if ( on ) {
				m_recruitConditionFlags |= (int)flag;
			} else {
				m_recruitConditionFlags &= ~(int)flag;
			}
		}

		public void copySearchFrom( PartyRecruitFilterInfo src ) {
			// Copies the search fields, giving each name a new wrap.String. The flag helpers above
			// follow the same bit rules as in RecruitListInfo.
			m_recruitType			= src.m_recruitType;
			m_recruitName			= new wrap.String( src.m_recruitName );
			m_zoneId				= src.m_zoneId;
			m_zoneName				= new wrap.String( src.m_zoneName );
			m_questId				= src.m_questId;
			m_questName				= new wrap.String( src.m_questName );
			m_towerId				= src.m_towerId;
			m_towerName				= new wrap.String( src.m_towerName );
			m_lvFilterMin			= src.m_lvFilterMin;
			m_lvFilterMax			= src.m_lvFilterMax;
			m_lvLimitMin			= src.m_lvLimitMin;
			m_recruitConditionFlags	= src.m_recruitConditionFlags;
		}
	}

	/** 募集の参加者1人. */
	public class PartyRecruitMemberDataSet {
		public int			m_characterId;
		public wrap.String	m_name		= new wrap.String();
		public wrap.String	m_nameId	= new wrap.String();
		public int			m_classId;
		public int			m_level;
		public int			m_maxHP;
		public int			m_maxMP;
		public int			m_paramATK;
		public int			m_paramDEF;
		public int			m_paramMATK;
		public int			m_zoneId;
		public wrap.String	m_zoneName	= new wrap.String();
		public int			m_posX;
		public int			m_posZ;
		public bool			m_onmap;		// 現在地公開
		public bool			m_hidePos;		// 現在地を隠す
		public bool			m_ready;		// 参加確定
		public bool			m_enableWarp;
		public bool			m_warped;
		public int			m_modelId;
		public int			m_modelScale;
		public int			m_faceNo;
		public int			m_hairType;
		public int			m_hairColor;
		/// <summary>
		/// Filled from the member's equipment list in recvDetail; m_label stays null there.
		/// </summary>
		public EKOPlayerCharacter.EquipItemInfo[]	m_equipParams = new EKOPlayerCharacter.EquipItemInfo[0];
	}

	public class ConditionZoneInfo {
		public int			m_zoneId;
		public wrap.String	m_zoneName = new wrap.String();
	}

	public class ConditionQuestInfo {
		public int			m_questId;
		public wrap.String	m_questName = new wrap.String();
		public wrap.String	m_zoneName = new wrap.String();
		public int			m_lvMin;
	}

	public class ConditionTowerInfo {
		public int			m_towerId;
		public wrap.String	m_name = new wrap.String();
		public int			m_minLevel;
		public int			m_recommendLevel;
	}

	/** 募集条件で選べるゾーン・クエスト・塔. */
	public class ConditionData {
		public ConditionZoneInfo[]	m_conditionZoneInfoList		= new ConditionZoneInfo[0];
		public ConditionQuestInfo[]	m_conditionQuestInfoList	= new ConditionQuestInfo[0];
		public ConditionTowerInfo[]	m_conditionTowerInfoList	= new ConditionTowerInfo[0];

		//! 選べるIDならそのまま、選べなければ0を返す.
		public int findZoneId( int zoneId ) {
			foreach ( ConditionZoneInfo info in m_conditionZoneInfoList ) {
				if ( info.m_zoneId == zoneId ) {
					return zoneId;
				}
			}
			return 0;
		}

		/// <summary>
		/// Same rule as findZoneId: an id that is not offered becomes 0, so 0 serves as none.
		/// </summary>
		public int findQuestId( int questId ) {
			foreach ( ConditionQuestInfo info in m_conditionQuestInfoList ) {
				if ( info.m_questId == questId ) {
					return questId;
				}
			}
			return 0;
		}

		public int findTowerId( int towerId ) {
			foreach ( ConditionTowerInfo info in m_conditionTowerInfoList ) {
				if ( info.m_towerId == towerId ) {
					return towerId;
				}
			}
			return 0;
		}
	}

	//==========================================================================
	// 表示文字列

	//! 種類の名前.
	public static wrap.String getTypeLabel( RecruitType type ) {
		switch ( type ) {
		case RecruitType.RECRUIT_TYPE_ALL:		return new wrap.String( "すべて" );
		case RecruitType.RECRUIT_TYPE_ZONE:		return new wrap.String( "ゾーン" );
		case RecruitType.RECRUIT_TYPE_QUEST:	return new wrap.String( "クエスト" );
		case RecruitType.RECRUIT_TYPE_TOWER:	return new wrap.String( "神の塔" );
		}
		// Any other value, such as MAX, yields an empty String.
		return new wrap.String();
	}

	/** 一覧・詳細の表示文字列を作る. */
	public static class LabelHelper {
		public static string labelNumber( int recruitNumber ) {
			return "No." + recruitNumber;
		}

		//! 募集名. 無ければ募集主の名前から.
		public static string labelName( wrap.String recruitName, int recruitNumber, wrap.String ownerName ) {
			// A null or empty name falls back to the owner's name plus a fixed suffix, so
			// ownerName must not be null in that case.
			if ( wrap.String.IsNullOrEmpty( recruitName ) ) {
				return ownerName.ToString() + "の募集";
			}
			return recruitName.ToString();
		}

		public static string labelDetailName( wrap.String recruitName, int recruitNumber, wrap.String ownerName ) {
			// Appends the owner's name in brackets after the name that labelName gives.
			return labelName( recruitName, recruitNumber, ownerName ) + "（募集主: " + ownerName.ToString() + "）";
		}

		public static string labelMemberNumOnly( int memberNum ) {
			return memberNum.ToString();
		}

		public static string labelMemberNum( int memberNum ) {
			// The maximum shown is fixed at 4.
			return memberNum + "/4人";
		}

		public static string labelLevel( int lvMin, int lvMax ) {
			return "Lv" + lvMin + "～" + lvMax;
		}

		public static string labelLevelDetail( int lvMin, int lvMax ) {
			// The detail form repeats Lv before the maximum: 1 and 30 give Lv1～Lv30, where
			// labelLevel gives Lv1～30.
			return "Lv" + lvMin + "～Lv" + lvMax;
		}

		//! 場所. 塔は塔の名前、それ以外はゾーン名.
		public static string labelMap( RecruitType type, wrap.String zoneName, wrap.String towerName ) {
			switch ( type ) {
			case RecruitType.RECRUIT_TYPE_TOWER:
				return towerName.ToString();
			case RecruitType.RECRUIT_TYPE_ZONE:
			case RecruitType.RECRUIT_TYPE_QUEST:
				return zoneName.ToString();
			}
			// ALL, NONE and any unknown type show no place.
			return string.Empty;
		}

		public static string labelMapDetail( RecruitType type, wrap.String zoneName, wrap.String towerName ) {
			return labelMap( type, zoneName, towerName );
		}

		//! 目的. クエストはクエスト名、塔は塔の名前、ゾーンは種類名.
		public static string labelType( RecruitType type, wrap.String questName, wrap.String zoneName, wrap.String towerName ) {
			switch ( type ) {
			case RecruitType.RECRUIT_TYPE_QUEST:
				return questName.ToString();
			case RecruitType.RECRUIT_TYPE_TOWER:
				return towerName.ToString();
			}
			// ZONE, and every type other than quest or tower, falls back to the type name.
			return getTypeLabel( type ).ToString();
		}

		public static List<string> makeConditionList( int conditionFlags ) {
			// Entries follow a fixed bit order: flags 9 give the anyone-OK text first, then the
			// earnest text.
			List<string> list = new List<string>();
			if ( ( conditionFlags & (int)RecruitConditionFlag.RECRUIT_CONDITION_FLAG_ANYONE_OK ) != 0 ) {
				list.Add( "誰でもOK" );
			}
			if ( ( conditionFlags & (int)RecruitConditionFlag.RECRUIT_CONDITION_FLAG_FIRST_LOOK ) != 0 ) {
				list.Add( "初見歓迎" );
			}
			if ( ( conditionFlags & (int)RecruitConditionFlag.RECRUIT_CONDITION_FLAG_MATTARI ) != 0 ) {
				list.Add( "まったり" );
			}
			if ( ( conditionFlags & (int)RecruitConditionFlag.RECRUIT_CONDITION_FLAG_EARNEST ) != 0 ) {
				list.Add( "真剣" );
			}
			return list;
		}

		public static string labelComment( wrap.String comment ) {
			// Null gives an empty string.
			return ( comment != null ) ? comment.ToString() : string.Empty;
		}

		public static bool isPassword( wrap.String password ) {
			return !wrap.String.IsNullOrEmpty( password );
		}

		//! メンバーの現在地. 公開していなければ伏せ、同じゾーンなら座標も出す.
		public static string labelZoneInfo( int myZoneId, int zoneId, wrap.String zoneName, int posX, int posZ, bool onmap, bool hidePos ) {
			// The location is hidden when the member is off the map or hides position. Coordinates
			// are added only when the member is in the player's zone: zone 5 against 5 at (10,20)
			// gives the name followed by (10,20).
			if ( !onmap || hidePos ) {
				return "非公開";
			}
			if ( zoneId == myZoneId ) {
				return zoneName.ToString() + " (" + posX + "," + posZ + ")";
			}
			return zoneName.ToString();
		}

		//! 参加していない募集のメンバーの現在地. ゾーン名まで.
		public static string labelZoneInfoForView( int myZoneId, int zoneId, wrap.String zoneName, int posX, int posZ, bool onmap ) {
			// For other players' recruits only onmap matters: hidePos is not a parameter, and
			// coordinates are never shown.
			if ( !onmap ) {
				return "非公開";
			}
			return zoneName.ToString();
		}
	}

	//==========================================================================
	// 状態

	private const long TIMEOUT_MSEC = 30000;

	public int							m_myRecruitId			= 0;	// 自分の募集(参加中)のID. 0=なし
	public RecruitDetailInfo			m_myRecruitInfo			= null;
	public RecruitDetailInfo			m_myEditRecruitInfo		= null;	// 次に立ち上げ/編集する内容
	public RecruitListInfo[]			m_recruitList			= null;
	public PartyRecruitFilterInfo		m_listFilter			= null;	// 一覧の検索条件. null=すべて
	public ConditionData				m_conditionData			= null;
	/// <summary>
	/// Set from detail messages and the ready answers; cleared by clearMyRecruit.
	/// </summary>
	public bool							m_isMemberReady			= false;
	public bool							m_isOwnerReady			= false;

	public RecruitStartResultCallback	onRecruitStartResponsed	= null;
	/// <summary>
	/// The start answer calls onRecruitStartResponsed only for SRR_OK, and this callback for every
	/// other result.
	/// </summary>
	public RecruitStartResultCallback	onRecruitStartError		= null;
	public RecruitStartResultCallback	onRecruitEditError		= null;
	public RecruitInfoNotifyCallback	onRecruitInfoNotify		= null;
	public RecruitJoinResponsedCallback	onRecruitJoinResponsed	= null;

	/// <summary>
	/// Both fields are filled by cleanup. Until then every request returns false and myCharacterId
	/// gives 0.
	/// </summary>
	private GameDataSet		m_iGDS;
	private SendMessage		m_sm;

	/// <summary>
	/// Whether the stored filter searches by name; kept for requests that pass a null filter.
	/// </summary>
	private bool	m_listByName			= false;
	private bool	m_listLoading			= false;
	private bool	m_listTimeout			= false;
	private int		m_listErrorNo			= 0;
	/// <summary>
	/// Request time in milliseconds from now(), compared against the 30-second timeout when loading
	/// is polled.
	/// </summary>
	private long	m_listRequestTime		= 0;

	/// <summary>
	/// Answers for other recruit ids do not clear the detail loading state.
	/// </summary>
	private int		m_detailLoadingRecruitId = 0;
	private bool	m_detailLoading			= false;
	private bool	m_detailTimeout			= false;
	private bool	m_detailError			= false;
	private long	m_detailRequestTime		= 0;

	private bool	m_startRequesting		= false;
	private bool	m_editRequesting		= false;
	private bool	m_joinRequesting		= false;
	private bool	m_autoJoinRequesting	= false;
	private bool	m_memberReadyRequesting	= false;
	private bool	m_ownerReadyRequesting	= false;

	/// <summary>
	/// MinValue means no warp window is running.
	/// </summary>
	private DateTime	m_warpOKEndTime		= DateTime.MinValue;
	private Dictionary<int, int>[]	m_recruitCountMaps = new Dictionary<int, int>[(int)RecruitType.RECRUIT_TYPE_MAX];

	public PartyRecruitManager() {
		// Each type slot gets its own dictionary here, and cleanup only empties them, so slots 0
		// to 3 are never null.
		for ( int i = 0; i < m_recruitCountMaps.Length; i++ ) {
			m_recruitCountMaps[i] = new Dictionary<int, int>();
		}
	}

	//! 状態をすべて初期化する.
	public void cleanup() {
		InstanceManager im = InstanceManager.getInstance();
		// The instances are looked up on each cleanup, so cleanup must run before any request.
		m_iGDS	= (GameDataSet)im.getInstance( INSTANCEID.GAMEDATASET );
		m_sm	= (SendMessage)im.getInstance( INSTANCEID.SENDMESSAGE );

		// The callback fields are not reset, so handlers registered earlier stay attached.
		clearMyRecruit();
		m_myEditRecruitInfo		= null;
		m_recruitList			= null;
		m_listFilter			= null;
		m_conditionData			= null;
		m_listByName			= false;
		m_listLoading			= false;
		m_listTimeout			= false;
		m_listErrorNo			= 0;
		m_detailLoadingRecruitId = 0;
		m_detailLoading			= false;
		m_detailTimeout			= false;
		m_detailError			= false;
		m_startRequesting		= false;
		m_editRequesting		= false;
		m_joinRequesting		= false;
		m_autoJoinRequesting	= false;
		m_memberReadyRequesting	= false;
		m_ownerReadyRequesting	= false;
		foreach ( Dictionary<int, int> map in m_recruitCountMaps ) {
			map.Clear();
		}
	}

	public void registerRecvMessage( RecvMessage rm ) {
		// All answers are registered for GAMEMODE.MAIN only.
		GameDataSet.GAMEMODE gm = GameDataSet.GAMEMODE.MAIN;
		int[] ids = {
			SV_PARTY_RECRUIT_LIST_REQUEST_ANSWER,
			SV_PARTY_RECRUIT_INFO_REQUEST_ANSWER,
			SV_PARTY_RECRUIT_INFO_NOTIFY,
			SV_PARTY_RECRUIT_JOIN_REQUEST_ANSWER,
			SV_PARTY_RECRUIT_AUTO_JOIN_REQUEST_ANSWER,
			SV_PARTY_RECRUIT_START_REQUEST_ANSWER,
			SV_PARTY_RECRUIT_STOP_REQUEST_ANSWER,
			SV_PARTY_RECRUIT_EDIT_REQUEST_ANSWER,
			SV_PARTY_RECRUIT_MEMBER_READY_REQUEST_ANSWER,
			SV_PARTY_RECRUIT_WARP_START_NOTIFY,
			SV_PARTY_RECRUIT_CONDITION_DATA_NOTIFY,
			SV_PARTY_RECRUIT_LEAVE_NOTIFY,
			SV_PARTY_RECRUIT_LEAVE_REQUEST_ANSWER,
			SV_PARTY_RECRUIT_OWNER_READY_REQUEST_ANSWER,
			SV_PARTY_RECRUIT_COUNT_MAP_RESPONSE,
		};
		foreach ( int id in ids ) {
			rm.addRecvProcMap( id, this, gm, "PartyRecruitManager" );
		}
	}

	private static long now() {
		return wrap.JavaSystem.currentTimeMillisStatic();
	}

	private int myCharacterId() {
		// Returns 0 when no GameDataSet is set.
		return ( m_iGDS != null ) ? m_iGDS.m_myCharacterId : 0;
	}

	//==========================================================================
	// 一覧

	//! 一覧を要求する. filter=nullなら前回の条件. byNameなら名称で検索する.
	//! 募集条件の選択肢も取り直す.
	public bool recruitListRequest( PartyRecruitFilterInfo filter, bool byName ) {
		if ( m_sm == null ) {
			return false;
		}
		if ( filter != null ) {
			if ( !byName ) {
				// A non-name search blanks the name on the caller's own filter object, and that
				// object is then stored.
				filter.m_recruitName = new wrap.String();
			}
			m_listFilter	= filter;
			m_listByName	= byName;
		}
		// If no filter was ever given, a fresh default is used: type ALL, levels 1 to 30, no
		// flags.
		PartyRecruitFilterInfo f = ( m_listFilter != null ) ? m_listFilter : new PartyRecruitFilterInfo();
		bool sent;
		if ( m_listByName ) {
			// A name search sends only the name; type, ids, levels and flags are sent as zeros.
			sent = m_sm.clientPartyRecruitListRequest( true, f.m_recruitName, 0, 0, 0, 0, 0, 0, 0 );
		} else {
			sent = m_sm.clientPartyRecruitListRequest( false, new wrap.String(), (int)f.m_recruitType, f.m_zoneId, f.m_questId, f.m_towerId,
														f.m_lvFilterMin, f.m_lvFilterMax, f.m_recruitConditionFlags );
		}
		// If the send fails, the filter stays stored, but the loading state is not touched and no
		// condition data is requested.
		if ( !sent ) {
			return false;
		}
		// Condition data is requested with every successful list request, and its answer replaces
		// m_conditionData as a whole.
		m_sm.clientPartyRecruitConditionDataRequest();
		m_listLoading		= true;
		m_listTimeout		= false;
		m_listErrorNo		= 0;
		m_listRequestTime	= now();
		return true;
	}

	public bool isListLoading() {
		// Polling drives the timeout: more than 30000 ms after the request, loading ends and the
		// timeout flag is set. A late answer is still parsed, but the timeout flag stays set until
		// the next request.
		if ( m_listLoading && now() - m_listRequestTime > TIMEOUT_MSEC ) {
			m_listLoading = false;
			m_listTimeout = true;
		}
		return m_listLoading;
	}

	public bool isListError() {
		// Any nonzero result code in the list answer counts as an error.
		return m_listErrorNo != 0;
	}

	public bool isListTimeout() {
		return m_listTimeout;
	}

	public int getListErrorNo() {
		return m_listErrorNo;
	}

	public RecruitListInfo findRecruitListInfo( int recruitId ) {
		if ( m_recruitList == null ) {
			return null;
		}
		// Linear search. Returns null when no list has arrived or the id is absent.
		foreach ( RecruitListInfo info in m_recruitList ) {
			if ( info.m_recruitId == recruitId ) {
				return info;
			}
		}
		return null;
	}

	public PartyRecruitFilterInfo createSearchRecruitInfo() {
		return new PartyRecruitFilterInfo();
	}

	//! 種類ごとの募集数を要求する.
	public bool recruitCountMapRequest( RecruitType type ) {
		// Returns false without sending when SendMessage is missing.
		return m_sm != null && m_sm.clientPartyRecruitCountMapRequest( (int)type );
	}

	//! 最後に受け取った募集数. paramId はゾーン/クエスト/塔のID.
	public int getRecruitCount( RecruitType type, int paramId ) {
		int count;
		// An id missing from the last answer gives 0. type must be 0 to 3, or the array index
		// throws.
		if ( m_recruitCountMaps[(int)type].TryGetValue( paramId, out count ) ) {
			return count;
		}
		return 0;
	}

	//==========================================================================
	// 詳細

	public bool recruitDetailRequest( int recruitId ) {
		if ( m_sm == null || !m_sm.clientPartyRecruitInfoRequest( recruitId ) ) {
			return false;
		}
		// Stored so the answer handler can tell whether an answer belongs to this request.
		m_detailLoadingRecruitId	= recruitId;
		m_detailLoading				= true;
		m_detailTimeout				= false;
		m_detailError				= false;
		m_detailRequestTime			= now();
		return true;
	}

	//! 最後に詳細を要求した募集のID.
	public int getDetailLoadingRecruitId() {
		return m_detailLoadingRecruitId;
	}

	public bool isDetailLoading() {
		// Uses the same 30-second polled timeout as the list.
		if ( m_detailLoading && now() - m_detailRequestTime > TIMEOUT_MSEC ) {
			m_detailLoading = false;
			m_detailTimeout = true;
		}
		return m_detailLoading;
	}

	public bool isDetailError() {
		return m_detailError;
	}

	public bool isDetailTimeout() {
		return m_detailTimeout;
	}

	//==========================================================================
	// 自分の募集

	public RecruitDetailInfo createEditRecruitInfo() {
		RecruitDetailInfo info = new RecruitDetailInfo();
		// New edit info defaults to a zone recruit in the player's current zone, or zone 0 when
		// there is no GameDataSet.
		info.m_recruitType = RecruitType.RECRUIT_TYPE_ZONE;
		if ( m_iGDS != null ) {
			info.m_zoneId = m_iGDS.m_zoneId;
		}
		return info;
	}

	//! クエストの募集を編集内容にする.
	public void setEditQuestRecruitInfo( int questId, wrap.String questName ) {
		RecruitDetailInfo info = createEditRecruitInfo();
		info.m_recruitType	= RecruitType.RECRUIT_TYPE_QUEST;
		info.m_questId		= questId;
		// The quest name is copied into a new String, and the result replaces any pending edit
		// info.
		info.m_questName	= new wrap.String( questName );
		m_myEditRecruitInfo = info;
	}

	//! 立ち上げ中の募集と種類が変わるか.
	public bool checkChangedRecruitType( RecruitDetailInfo info ) {
		// Returns false when either side is null, so a first start never counts as a type change.
		return m_myRecruitInfo != null && info != null && m_myRecruitInfo.m_recruitType != info.m_recruitType;
	}

	public bool recruitStartRequest( RecruitDetailInfo info ) {
		// Refused while a start answer is pending or while the player already has a recruit. The
		// start answer clears m_startRequesting.
		if ( info == null || m_sm == null || m_startRequesting || m_myRecruitId != 0 ) {
			return false;
		}
		if ( !m_sm.clientPartyRecruitStartRequest( (int)info.m_recruitType, info.m_zoneId, info.m_questId, info.m_towerId,
				info.m_lvFilterMin, info.m_lvFilterMax, info.m_recruitConditionFlags, info.m_recruitName, info.m_comment, info.m_password ) ) {
			return false;
		}
		m_startRequesting = true;
		return true;
	}

	//! 自分の募集の内容を変えて募集中にする.
	public bool recruitEditRequest( RecruitDetailInfo info ) {
		// Unlike start, edit needs an existing recruit.
		if ( info == null || m_sm == null || m_editRequesting || m_myRecruitId == 0 ) {
			return false;
		}
		if ( !m_sm.clientPartyRecruitEditRequest( (int)info.m_recruitType, info.m_zoneId, info.m_questId, info.m_towerId,
				info.m_lvFilterMin, info.m_lvFilterMax, info.m_recruitConditionFlags, info.m_recruitName, info.m_comment, info.m_password ) ) {
			return false;
		}
		m_editRequesting = true;
		return true;
	}

	//! 自分の募集を停止する.
	public bool recruitStopRequest() {
		// There is no pending flag, so repeated calls each send a request. A result of 0 marks the
		// stored info as stopped.
		if ( m_sm == null || m_myRecruitId == 0 ) {
			return false;
		}
		return m_sm.clientPartyRecruitStopRequest();
	}

	public bool recruitLeaveRequest() {
		if ( m_sm == null || m_myRecruitId == 0 ) {
			return false;
		}
		// A result of 0 in the answer clears the player's recruit state.
		return m_sm.clientPartyRecruitLeaveRequest();
	}

	public bool recruitJoinRequest( int recruitId, wrap.String password ) {
		// Only one join may be pending; whether the player is already in a recruit is not checked
		// here.
		if ( m_sm == null || m_joinRequesting ) {
			return false;
		}
		if ( !m_sm.clientPartyRecruitJoinRequest( recruitId, password ) ) {
			return false;
		}
		m_joinRequesting = true;
		return true;
	}

	//! クエストの募集に自動で参加する(無ければ立ち上げるのはサーバ).
	public bool recruitAutoJoinRequestForAutoQuest( int questId ) {
		// Refused while a request is pending or the player is already in a recruit. The recruit
		// type is always quest.
		if ( m_sm == null || m_autoJoinRequesting || m_myRecruitId != 0 ) {
			return false;
		}
		if ( !m_sm.clientPartyRecruitAutoJoinRequest( (int)RecruitType.RECRUIT_TYPE_QUEST, questId ) ) {
			return false;
		}
		m_autoJoinRequesting = true;
		return true;
	}

	public bool recruitMemberReadyRequest() {
		// Needs a recruit and no pending ready request. A result of 0 in the answer sets
		// m_isMemberReady.
		if ( m_sm == null || m_memberReadyRequesting || m_myRecruitId == 0 ) {
			return false;
		}
		if ( !m_sm.clientPartyRecruitMemberReadyRequest() ) {
			return false;
		}
		m_memberReadyRequesting = true;
		return true;
	}

	public bool recruitOwnerReadyRequest() {
		if ( m_sm == null || m_ownerReadyRequesting || m_myRecruitId == 0 ) {
			return false;
		}
		if ( !m_sm.clientPartyRecruitOwnerReadyRequest() ) {
			return false;
		}
		m_ownerReadyRequesting = true;
		return true;
	}

	public bool isStartRequesting()			{ return m_startRequesting; }
	public bool isEditRequesting()			{ return m_editRequesting; }
	public bool isJoinRequesting()			{ return m_joinRequesting; }
	public bool isMemberReadyRequesting()	{ return m_memberReadyRequesting; }
	public bool isOwnerReadyRequesting()	{ return m_ownerReadyRequesting; }

	//! 募集に参加中か、立ち上げ/自動参加の応答待ち.
	public bool isRecruitProcessing() {
		// A pending ordinary join does not count; only pending start and auto-join requests do.
		return m_myRecruitId != 0 || m_startRequesting || m_autoJoinRequesting;
	}

	//! 自分が募集主か.
	public bool isRecruitLeader() {
		// Compares the recruit's owner id with the player's id.
		return m_myRecruitInfo != null && m_myRecruitInfo.m_ownerId == myCharacterId();
	}

	//! 自分の募集がこのクエストの募集か.
	public bool isRecruitingQuest( int questId ) {
		return m_myRecruitInfo != null && m_myRecruitInfo.m_recruitType == RecruitType.RECRUIT_TYPE_QUEST
			&& m_myRecruitInfo.m_questId == questId;
	}

	//! ワープOKの残り秒. 無ければ0.
	public int getWarpOKLeftTime() {
		if ( m_warpOKEndTime == DateTime.MinValue ) {
			return 0;
		}
		// Measured against the local clock. With 2.1 seconds left the ceiling reports 3. At or
		// past the end it resets to MinValue and reports 0.
		double sec = ( m_warpOKEndTime - DateTime.Now ).TotalSeconds;
		if ( sec <= 0 ) {
			m_warpOKEndTime = DateTime.MinValue;
			return 0;
		}
		return (int)Math.Ceiling( sec );
	}

	private void clearMyRecruit() {
		// m_myEditRecruitInfo is not cleared here.
		m_myRecruitId		= 0;
		m_myRecruitInfo		= null;
		m_isMemberReady		= false;
		m_isOwnerReady		= false;
		m_warpOKEndTime		= DateTime.MinValue;
	}

	//==========================================================================
	// 受信

	public void recvMessage( int protocolType, BinaryAdapter binAdp ) {
		// Any exception while reading aborts only the current message and is logged. Fields
		// assigned before the throw keep their new values.
		try {
			switch ( protocolType ) {
			case SV_PARTY_RECRUIT_LIST_REQUEST_ANSWER:
				recvList( binAdp );
				break;
			case SV_PARTY_RECRUIT_INFO_REQUEST_ANSWER: {
					// The answer layout is the id, then the result.
					int recruitId	= binAdp.readInt32();
					int result		= binAdp.readInt32();
					// Only an answer for the id last requested ends loading; the callback below
					// runs for every answer.
					if ( recruitId == m_detailLoadingRecruitId ) {
						m_detailLoading = false;
						m_detailError	= ( result != (int)RecruitInfoResult.RIR_OK );
					}
					if ( result != (int)RecruitInfoResult.RIR_OK ) {
						// On failure the callback gets a blank detail holding only the id, with
						// myInfo1st false.
						RecruitDetailInfo info = new RecruitDetailInfo();
						info.m_recruitId = recruitId;
						if ( onRecruitInfoNotify != null ) {
							onRecruitInfoNotify( (RecruitInfoResult)result, info, false );
						}
					} else {
						recvDetail( binAdp );
					}
				}
				break;
			case SV_PARTY_RECRUIT_INFO_NOTIFY:
				recvDetail( binAdp );
				break;
			case SV_PARTY_RECRUIT_JOIN_REQUEST_ANSWER: {
					int recruitId	= binAdp.readInt32();
					int result		= binAdp.readInt32();
					// The pending flag clears for every result; the recruit id is stored only on
					// OK.
					m_joinRequesting = false;
					if ( result == (int)JoinRecruitResult.JRR_OK ) {
						m_myRecruitId = recruitId;
					}
					if ( onRecruitJoinResponsed != null ) {
						onRecruitJoinResponsed( recruitId, (JoinRecruitResult)result );
					}
				}
				break;
			case SV_PARTY_RECRUIT_AUTO_JOIN_REQUEST_ANSWER: {
					// Here the result comes before the id, the reverse of the join answer.
					int result		= binAdp.readInt32();
					int recruitId	= binAdp.readInt32();
					m_autoJoinRequesting = false;
					if ( result == (int)JoinRecruitResult.JRR_OK ) {
						m_myRecruitId = recruitId;
					}
				}
				break;
			case SV_PARTY_RECRUIT_START_REQUEST_ANSWER: {
					int result		= binAdp.readInt32();
					int recruitId	= binAdp.readInt32();
					m_startRequesting = false;
					// Only SRR_OK stores the new recruit id.
					if ( result == (int)StartRecruitResult.SRR_OK ) {
						m_myRecruitId = recruitId;
						if ( onRecruitStartResponsed != null ) {
							onRecruitStartResponsed( StartRecruitResult.SRR_OK );
						}
					} else if ( onRecruitStartError != null ) {
						onRecruitStartError( (StartRecruitResult)result );
					}
				}
				break;
			case SV_PARTY_RECRUIT_EDIT_REQUEST_ANSWER: {
					int result = binAdp.readInt32();
					m_editRequesting = false;
					// Success raises no callback here; only errors reach onRecruitEditError.
					if ( result != (int)StartRecruitResult.SRR_OK && onRecruitEditError != null ) {
						onRecruitEditError( (StartRecruitResult)result );
					}
				}
				break;
			case SV_PARTY_RECRUIT_STOP_REQUEST_ANSWER:
				// The result is read first, so the stream advances even when no info is stored.
				if ( binAdp.readInt32() == 0 && m_myRecruitInfo != null ) {
					m_myRecruitInfo.m_recruitState = RecruitState.RECRUIT_STATE_STOPPED;
				}
				break;
			case SV_PARTY_RECRUIT_MEMBER_READY_REQUEST_ANSWER:
				// Cleared before the result is read, so the flag resets even if the read throws.
				m_memberReadyRequesting = false;
				if ( binAdp.readInt32() == 0 ) {
					m_isMemberReady = true;
				}
				break;
			case SV_PARTY_RECRUIT_OWNER_READY_REQUEST_ANSWER:
				m_ownerReadyRequesting = false;
				if ( binAdp.readInt32() == 0 ) {
					m_isOwnerReady = true;
				}
				break;
			case SV_PARTY_RECRUIT_LEAVE_REQUEST_ANSWER:
				// Only result 0 clears the recruit; other results keep it.
				if ( binAdp.readInt32() == 0 ) {
					clearMyRecruit();
				}
				break;
			case SV_PARTY_RECRUIT_LEAVE_NOTIFY:
				// Ignored unless it names the player's current recruit.
				if ( binAdp.readInt32() == m_myRecruitId ) {
					clearMyRecruit();
				}
				break;
			case SV_PARTY_RECRUIT_WARP_START_NOTIFY:
				// The end time is the receipt time plus the seconds, so 60 gives one minute from
				// now. getWarpOKLeftTime reads it.
				m_warpOKEndTime = DateTime.Now.AddSeconds( binAdp.readInt32() );
				break;
			case SV_PARTY_RECRUIT_CONDITION_DATA_NOTIFY:
				recvConditionData( binAdp );
				break;
			case SV_PARTY_RECRUIT_COUNT_MAP_RESPONSE: {
					// The type byte picks the map, which is emptied before refilling, so counts
					// from earlier answers do not linger.
					Dictionary<int, int> map = m_recruitCountMaps[binAdp.readInt8()];
					map.Clear();
					int num = binAdp.readInt16();
					for ( int i = 0; i < num; i++ ) {
						int paramId = binAdp.readInt32();
						// If a paramId repeats, the last count is kept.
						map[paramId] = binAdp.readInt32();
					}
				}
				break;
			}
		} catch ( Exception e ) {
			belmelin.Utilwl3d.log( 4, "PartyRecruitManager.recvMessage: protocol=" + protocolType + " e=" + e );
		}
	}

	/// <summary>
	/// The raw-byte, error and download overloads of the observer interface do nothing here; the
	/// download overload returns false.
	/// </summary>
	public void recvMessage( int protocolType, byte[] data, int dataLength ) {
	}

	public void recvError( int protocolType, long requestId ) {
	}

	public bool recvMessage( wrap.String resourceId, miveVan.IDownloadResource dlRes ) {
		return false;
	}

	private void recvList( BinaryAdapter binAdp ) {
		// Loading ends before the result is read, for errors as well.
		m_listLoading = false;
		m_listErrorNo = binAdp.readInt32();
		if ( m_listErrorNo != 0 ) {
			// On error, the previous list stays in m_recruitList.
			return;
		}
		int num = binAdp.readInt16();
		RecruitListInfo[] list = new RecruitListInfo[num];
		for ( int i = 0; i < num; i++ ) {
			list[i] = new RecruitListInfo();
			readListInfo( binAdp, list[i] );
		}
		// Assigned only after every entry is read, so a read failure leaves the old list in place.
		m_recruitList = list;
	}

	private static void readListInfo( BinaryAdapter binAdp, RecruitListInfo info ) {
		// Fields are read in stream order, so this order must match the server layout. recvDetail
		// reuses it for the head of a detail.
		info.m_recruitId				= binAdp.readInt32();
		info.m_recruitType				= (RecruitType)binAdp.readInt8();
		info.m_recruitName				= binAdp.readString();
		info.m_recruitNumber			= binAdp.readInt32();
		info.m_ownerName				= binAdp.readString();
		info.m_memberNum				= binAdp.readInt32();
		info.m_lvFilterMin				= binAdp.readInt32();
		info.m_lvFilterMax				= binAdp.readInt32();
		info.m_zoneId					= binAdp.readInt32();
		info.m_zoneName					= binAdp.readString();
		info.m_questId					= binAdp.readInt32();
		info.m_questName				= binAdp.readString();
		info.m_towerId					= binAdp.readInt32();
		info.m_towerName				= binAdp.readString();
		info.m_recruitConditionFlags	= binAdp.readInt32();
		info.m_comment					= binAdp.readString();
		info.m_password					= binAdp.readString();
	}

	private void recvDetail( BinaryAdapter binAdp ) {
		RecruitDetailInfo info = new RecruitDetailInfo();
		// A detail starts with the list layout; the member count read there is replaced below.
		readListInfo( binAdp, info );
		info.m_ownerId		= binAdp.readInt32();
		info.m_leaderId		= binAdp.readInt32();
		info.m_recruitState	= (RecruitState)binAdp.readInt8();
		info.m_questState	= (QuestState)binAdp.readInt8();
		info.m_ownerReady	= binAdp.readInt8() != 0;
		info.m_enableInvite	= binAdp.readInt8() != 0;
		info.m_enableWarp	= binAdp.readInt8() != 0;
		info.m_warpReady	= binAdp.readInt8() != 0;
		int elapsedSec = binAdp.readInt32();
		// Elapsed seconds become a local start time: 90 gives now minus 90 seconds. A negative
		// value leaves MinValue.
		if ( elapsedSec >= 0 ) {
			info.m_startTime = DateTime.Now.AddSeconds( -elapsedSec );
		}
		info.m_timeoutSec	= binAdp.readInt32();
		int warpSec = binAdp.readInt32();
		// Seconds until warp become a local time; a negative value leaves MinValue.
		if ( warpSec >= 0 ) {
			info.m_warpStartTime = DateTime.Now.AddSeconds( warpSec );
		}
		info.m_towerInfo	= binAdp.readString();

		int memberNum = binAdp.readInt16();
		info.m_members = new PartyRecruitMemberDataSet[memberNum];
		for ( int i = 0; i < memberNum; i++ ) {
			PartyRecruitMemberDataSet m = new PartyRecruitMemberDataSet();
			m.m_characterId	= binAdp.readInt32();
			m.m_name		= binAdp.readString();
			m.m_nameId		= binAdp.readString();
			m.m_classId		= binAdp.readInt32();
			m.m_level		= binAdp.readInt32();
			m.m_maxHP		= binAdp.readInt32();
			m.m_maxMP		= binAdp.readInt32();
			m.m_paramATK	= binAdp.readInt32();
			m.m_paramDEF	= binAdp.readInt32();
			m.m_paramMATK	= binAdp.readInt32();
			m.m_zoneId		= binAdp.readInt32();
			m.m_zoneName	= binAdp.readString();
			m.m_posX		= binAdp.readInt32();
			m.m_posZ		= binAdp.readInt32();
			m.m_onmap		= binAdp.readInt8() != 0;
			m.m_hidePos		= binAdp.readInt8() != 0;
			m.m_ready		= binAdp.readInt8() != 0;
			m.m_enableWarp	= binAdp.readInt8() != 0;
			m.m_warped		= binAdp.readInt8() != 0;
			m.m_modelId		= binAdp.readInt32();
			m.m_modelScale	= binAdp.readInt32();
			m.m_faceNo		= binAdp.readInt32();
			m.m_hairType	= binAdp.readInt32();
			m.m_hairColor	= binAdp.readInt32();
			// Equipment count for each member. Labels are not sent and stay null.
			int equipNum = binAdp.readInt16();
			m.m_equipParams = new EKOPlayerCharacter.EquipItemInfo[equipNum];
			for ( int j = 0; j < equipNum; j++ ) {
				EKOPlayerCharacter.EquipItemInfo e = new EKOPlayerCharacter.EquipItemInfo();
				e.m_attachId	= binAdp.readInt32();
				e.m_modelId		= binAdp.readInt32();
				e.m_texId		= binAdp.readInt32();
				e.m_weaponType	= binAdp.readInt32();
				e.m_equipType	= binAdp.readInt32();
				m.m_equipParams[j] = e;
			}
			info.m_members[i] = m;
		}
		info.m_memberNum = memberNum;

		// 自分が入っていれば自分の募集
		PartyRecruitMemberDataSet me = null;
		// The loop has no break, so if the player's id occurs twice the last entry is used.
		foreach ( PartyRecruitMemberDataSet m in info.m_members ) {
			if ( m.m_characterId == myCharacterId() ) {
				me = m;
			}
		}
		bool myInfo1st = false;
		if ( me != null ) {
			// True when no own info was held, or when the held info belonged to another recruit.
			myInfo1st		= ( m_myRecruitInfo == null || m_myRecruitInfo.m_recruitId != info.m_recruitId );
			m_myRecruitId	= info.m_recruitId;
			m_myRecruitInfo	= info;
			m_isMemberReady	= me.m_ready;
			// Owner ready counts only when the player is the owner.
			m_isOwnerReady	= ( info.m_ownerId == me.m_characterId ) && info.m_ownerReady;
			// The edit info is seeded from the recruit once, when the player owns it and no edit
			// info exists yet.
			if ( m_myEditRecruitInfo == null && info.m_ownerId == me.m_characterId ) {
				m_myEditRecruitInfo = new RecruitDetailInfo();
				m_myEditRecruitInfo.copyEditFrom( info );
			}
		} else if ( info.m_recruitId == m_myRecruitId ) {
			clearMyRecruit();
		}

		// Called for every parsed detail, whether or not it is the player's own.
		if ( onRecruitInfoNotify != null ) {
			onRecruitInfoNotify( RecruitInfoResult.RIR_OK, info, myInfo1st );
		}
	}

	private void recvConditionData( BinaryAdapter binAdp ) {
		// All three lists are built into a new object that is assigned at the end, so a failed
		// read keeps the previous data.
		ConditionData cd = new ConditionData();
		int zoneNum = binAdp.readInt16();
		cd.m_conditionZoneInfoList = new ConditionZoneInfo[zoneNum];
		for ( int i = 0; i < zoneNum; i++ ) {
			ConditionZoneInfo z = new ConditionZoneInfo();
			z.m_zoneId		= binAdp.readInt32();
			z.m_zoneName	= binAdp.readString();
			cd.m_conditionZoneInfoList[i] = z;
		}
		int questNum = binAdp.readInt16();
		cd.m_conditionQuestInfoList = new ConditionQuestInfo[questNum];
		for ( int i = 0; i < questNum; i++ ) {
			ConditionQuestInfo q = new ConditionQuestInfo();
			q.m_questId		= binAdp.readInt32();
			q.m_questName	= binAdp.readString();
			q.m_zoneName	= binAdp.readString();
			q.m_lvMin		= binAdp.readInt32();
			cd.m_conditionQuestInfoList[i] = q;
		}
		int towerNum = binAdp.readInt16();
		cd.m_conditionTowerInfoList = new ConditionTowerInfo[towerNum];
		for ( int i = 0; i < towerNum; i++ ) {
			ConditionTowerInfo t = new ConditionTowerInfo();
			t.m_towerId			= binAdp.readInt32();
			t.m_name			= binAdp.readString();
			t.m_minLevel		= binAdp.readInt32();
			t.m_recommendLevel	= binAdp.readInt32();
			cd.m_conditionTowerInfoList[i] = t;
		}
		m_conditionData = cd;
	}
}
} // namespace

/*
 * Holds one player character's data as public fields, filled from a server status stream or set
 * directly by callers. setStatus reads a counted list of id-tagged entries from a BinaryAdapter:
 * it handles strings and job-level pairs itself and passes every other id to setStatusValue as an
 * int32. The getters read fields or derive values from them: they build masks from the class, sex
 * and job fields, divide the tenfold stat points for display, and bound-check the per-class arrays
 * and the index lookups, giving 0 or null when out of range.
 */
using System.Collections.Generic;
using wrap;

namespace misaRex
{
	/// <summary>
	/// プレイヤーキャラクター1人分の情報 (自キャラ、パーティメンバー、見たキャラ)。
	/// 値はサーバーのステータス通知 (GameDataSet.SV_PLSTATUS_*) や呼び出し側が入れる。
	/// ステータスポイント (nStrPoint など) は 10 倍の値 (小数1桁) で持つ。
	/// </summary>
	public class PlayerDataSet
	{
		/// <summary>振り分けるステータスの種類 (送信するID)</summary>
		public enum StatusId
		{
			/// <summary>
			/// In this numbering INT and MND come before AGI, which differs from the order of the
			/// point fields below.
			/// </summary>
			STR = 0,
			VIT = 1,
			INT = 2,
			MND = 3,
			AGI = 4,
			DEX = 5,
		}

		/// <summary>ステータス振り分け要求の結果</summary>
		public enum StatAllocationResult
		{
			/// <summary>
			/// Both OK values mean the points were allocated; only ERROR means they were not.
			/// </summary>
			OK			= 0,	// 振り分けた
			OK_ADDED	= 1,	// 振り分けた (ポイントが増えた)
			ERROR		= 2,	// 振り分けられなかった
		}

		/// <summary>ポテンシャル効果のスキル</summary>
		public class PotentialSkillData
		{
			public int		m_lineId;			// 系統ID
			public int		m_iconId;			// アイコン番号 (1から)
			public String	m_skillName;
			public String	m_skillExposition;	// 説明 (無ければ null)
		}

		// ------------------------------------------------
		// 基本情報

		public int		m_characterId = GameDataSet.INVALID_CHARACTER_ID;
		public String	m_name = new String();
		public String	m_nameId = new String();			// ユーザー名 (ローマ字)
		public String	m_designationName = new String();	// 称号名
		public String	m_playerComment = new String();		// キャラクターコメント
		public int		m_classId;							// GameDataSet.CLASS_*
		public int		m_sex;								// GameDataSet.SEX_TYPE_*
		public int		m_face;
		public int		m_hairType;
		public int		m_hairColor;
		public int		m_modelId;
		public int		m_modelScale;
		public int		m_level;
		public int		m_skillLevel;						// スキルランク
		public int		m_condition;						// GameDataSet.CHARA_COND_*
		public int		m_money;
		public int		m_accountPoint;						// アカウントポイント
		public int		m_gachaPoint;						// ガチャポイント
		public int		m_bossChallengeStatus;				// GameDataSet.BossChallengeStatus
		public int		m_hasJobBit;						// 就いたことのある職業のビット
		/// <summary>
		/// Both arrays have one slot per class id below CLASS_MAX. setStatus and the getters check
		/// the index against the array length before using it.
		/// </summary>
		public int[]	m_jobLevel = new int[GameDataSet.CLASS_MAX];		// 職業ごとのレベル
		public int[]	m_jobLinkSetId = new int[GameDataSet.CLASS_MAX];	// 職業ごとのドレスアップリンクセット
		/// <summary>
		/// Class id c is bit 1&lt;&lt;c in both masks, and isSaModeStatus and isSaModeSkillTree
		/// test them that way.
		/// </summary>
		public int		m_saModeStatusBit;					// ステータス配分が使える職業のビット
		public int		m_saModeSkillTreeBit;				// スキルツリーが使える職業のビット
		public int		nMenuLevel;							// メニュー解放レベル
		public int		nMenuSubLevel;						// メニュー解放サブレベル

		// 位置
		public int		m_zoneId;
		public String	m_zoneName = new String();
		public int		m_posX;
		public int		m_posZ;
		public bool		m_onmap;							// 現在地公開
		public bool		m_hidePos;							// 現在地を隠す

		// HP・MP・経験値
		public int		m_hp;
		public int		m_maxHp;
		public int		m_mp;
		public int		m_maxMp;
		/// <summary>
		/// setStatusValue writes the same value here and into m_maxHp or m_maxMp, so each pair
		/// stays equal when it is set from the stream.
		/// </summary>
		public int		nMaxHP;								// 最大HP (配分計算用)
		public int		nMaxMana;							// 最大MP (配分計算用)
		public int		nNowExp;							// 今のレベルで得た経験値
		public int		nNextLevel;							// 次のレベルまでの経験値
		public int		nNowSkillExp;
		public int		nNextSkillLevel;

		// 能力値
		public int		m_atk;
		public int		m_atkPs;							// ATK のパッシブ分
		public int		m_def;
		public int		m_defPs;
		public int		m_matk;
		public int		m_guard;
		public int		m_hit;
		public int		m_avoid;
		public int		m_heal;
		public int		m_pcrit;
		public int		m_mcrit;
		public int		m_castingSpeed;
		public int		m_defEffect;
		public int		m_guardEffectMin;
		public int		m_guardEffectMax;
		public int		m_pcritDmgRateMin;
		public int		m_pcritDmgRateMax;
		public int		m_mcritDmgRateMin;
		public int		m_mcritDmgRateMax;
		public int		m_rstPhysical;
		public int		m_rstMagic;
		public int		m_rstFire;
		public int		m_rstWind;
		public int		m_rstWater;
		public int		m_rstEarth;
		public int		m_rstHoly;
		public int		m_rstDark;
		public int		m_rstCritical;
		public int		m_rstSleep;
		public int		m_rstStun;
		public int		m_rstPoison;
		public int		m_rstSilence;
		public int		m_rstRoot;
		public int		m_rstSnare;
		public int		m_elementalPower;
		public int		m_elementalChargeMax;				// 属性チャージ量の上限

		// ステータスポイント (10倍値) とそのパッシブ分
		public int		nStrPoint, nVitPoint, nAgiPoint, nIntPoint, nMndPoint, nDexPoint;
		/// <summary>
		/// The passive parts are returned as they are by the GetXxxPointPs getters; they are not
		/// divided by ten.
		/// </summary>
		public int		m_strPs, m_vitPs, m_agiPs, m_intPs, m_mndPs, m_dexPs;
		// 振り分け: 基礎値、振り分けた値、推奨値
		public int		m_ptBaseSTR, m_ptBaseVIT, m_ptBaseAGI, m_ptBaseINT, m_ptBaseMND, m_ptBaseDEX;
		public int		m_ptSTR, m_ptVIT, m_ptAGI, m_ptINT, m_ptMND, m_ptDEX;
		public int		m_ptBetterSTR, m_ptBetterVIT, m_ptBetterAGI, m_ptBetterINT, m_ptBetterMND, m_ptBetterDEX;
		public int		m_totalStPoint;						// 振り分けられるポイントの総数
		public int		m_leftStPoint;						// 振り分けていないポイント
		public int		m_totalSkillStPoint;				// スキルポイントの総数
		public int		m_leftSkillStPoint;					// 使っていないスキルポイント

		// ステータス計算用 (SV_PLSTATUS_CAL_*)
		public int		m_calLevelHp;
		public int		m_calJobHpRate;						// %
		public int		m_calLevelMp;
		public int		m_calJobMpRate;						// %
		public int		m_calLevelAtk;
		public int		m_calAdjustStrRate;					// %
		public int		m_calEquipWeaponAtk;
		public int		m_calLevelDefence;
		public int		m_calJobDefenceRate;				// %
		public int		m_calRstCritical;
		public int		m_calAvoidRate;
		public int		m_calCriticalHitRate;
		public int		m_calCriticalMagicRate;

		// 追跡
		public int		m_trackingQuestId;
		public int		m_trackingTargetGroupId;
		public int		m_trackingTargetCharacterId;
		public int		m_trackingTargetPosX;
		public int		m_trackingTargetPosZ;
		public int		m_trackingMenuAreaWarpId;

		// 状態異常
		public bool		m_actable = true;					// 行動できる
		public bool		m_silence;							// 沈黙中

		// 装備・その他
		public ItemDataSet[]	itemEquip;					// 装備品 (他のキャラ)
		public int[]	m_accountBuffLineList;				// かかっているアカウントバフの系統
		public int		m_numDeliDrCompKit;					// 預かり所のコンプレックスキット数
		public int		m_numDeliDrSepKit;					// 預かり所のセパレートキット数
		/// <summary>
		/// Both lists start empty, so their getters can use Count without a null check.
		/// </summary>
		public List<AdditionalDressUpInfo.Data> m_additionalDressUpInfoList = new List<AdditionalDressUpInfo.Data>();
		public List<ElementalPowerEffect.Data> m_elementalPowerEffectList = new List<ElementalPowerEffect.Data>();

		// ------------------------------------------------

		/// <summary>
		/// ステータス通知 (SV_MY_PLSTATUS_NOTIFY5) の値を入れる: int16 個数、個数分 {int16 ステータスID (GameDataSet.SV_PLSTATUS_*),
		/// 値}。値は名前・コメントの類が string、職業レベルが int8 職業 + int32 レベル、ほかは int32。知らないIDの値は読み飛ばす。
		/// </summary>
		public void setStatus(util.BinaryAdapter ba)
		{
			// The count is read first as an int16. Each entry then has an int16 id and a value
			// whose width depends on that id, so every value must be consumed at its exact width
			// to keep the next id aligned.
			int num = ba.readInt16();
			for (int i = 0; i < num; i++)
			{
				int id = ba.readInt16();
				switch (id)
				{
				case GameDataSet.SV_PLSTATUS_NAME:				m_name = ba.readString(); break;
				case GameDataSet.SV_PLSTATUS_NAME_ID:			m_nameId = ba.readString(); break;
				case GameDataSet.SV_PLSTATUS_PLAYER_COMMENT:	m_playerComment = ba.readString(); break;
				// These four string values are read and thrown away, only to move the stream past
				// them.
				case GameDataSet.SV_PLSTATUS_MYPAGE_NICKNAME:
				case GameDataSet.SV_PLSTATUS_MYPAGE_COMMENT:
				case GameDataSet.SV_PLSTATUS_MYPAGE_AVATAR_IMG_URL:
				case GameDataSet.SV_PLSTATUS_MYPAGE_MYPAGE_URL:	ba.readString(); break;
				case GameDataSet.SV_PLSTATUS_JOB_LEVEL:
					{
						// A job-level entry has a class id byte before its int32 level. A class id
						// past the end of the array is still read but not stored, so the stream
						// stays aligned.
						int classId = ba.readInt8();
						int level = ba.readInt32();
						if (classId < m_jobLevel.Length)
						{
							m_jobLevel[classId] = level;
						}
					}
					break;
				default:
					// Every other id, known or not, consumes an int32; setStatusValue ignores ids
					// it does not list.
					setStatusValue(id, ba.readInt32());
					break;
				}
			}
		}

		// 数値のステータスを入れる
		private void setStatusValue(int id, int value)
		{
			// An id that is not listed leaves every field unchanged.
			switch (id)
			{
			case GameDataSet.SV_PLSTATUS_HP:					m_hp = value; break;
			case GameDataSet.SV_PLSTATUS_MANA:					m_mp = value; break;
			case GameDataSet.SV_PLSTATUS_LEVEL:					m_level = value; break;
			case GameDataSet.SV_PLSTATUS_CONDITION:				m_condition = value; break;
			case GameDataSet.SV_PLSTATUS_MONEY:					m_money = value; break;
			case GameDataSet.SV_PLSTATUS_MAXHP:					m_maxHp = value; nMaxHP = value; break;
			case GameDataSet.SV_PLSTATUS_MAXMANA:				m_maxMp = value; nMaxMana = value; break;
			case GameDataSet.SV_PLSTATUS_NEXTEXP:				nNextLevel = value; break;
			case GameDataSet.SV_PLSTATUS_NOWEXP:				nNowExp = value; break;
			case GameDataSet.SV_PLSTATUS_CLASS:					m_classId = value; break;
			case GameDataSet.SV_PLSTATUS_ATTACK:				m_atk = value; break;
			case GameDataSet.SV_PLSTATUS_DEFENSE:				m_def = value; break;
			case GameDataSet.SV_PLSTATUS_MATK:					m_matk = value; break;
			case GameDataSet.SV_PLSTATUS_SEX:					m_sex = value; break;
			case GameDataSet.SV_PLSTATUS_FACE:					m_face = value; break;
			case GameDataSet.SV_PLSTATUS_HAIRTYPE:				m_hairType = value; break;
			case GameDataSet.SV_PLSTATUS_HAIRCOLOR:				m_hairColor = value; break;
			// Stat points are stored as received, at ten times their value; the GetXxxPoint
			// getters divide for display.
			case GameDataSet.SV_PLSTATUS_STR:					nStrPoint = value; break;
			case GameDataSet.SV_PLSTATUS_VIT:					nVitPoint = value; break;
			case GameDataSet.SV_PLSTATUS_AGI:					nAgiPoint = value; break;
			case GameDataSet.SV_PLSTATUS_INT:					nIntPoint = value; break;
			case GameDataSet.SV_PLSTATUS_MND:					nMndPoint = value; break;
			case GameDataSet.SV_PLSTATUS_DEX:					nDexPoint = value; break;
			case GameDataSet.SV_PLSTATUS_SKILLLEVEL:			m_skillLevel = value; break;
			case GameDataSet.SV_PLSTATUS_NOWSKILLEXP:			nNowSkillExp = value; break;
			case GameDataSet.SV_PLSTATUS_NEXTSKILLEXP:			nNextSkillLevel = value; break;
			case GameDataSet.SV_PLSTATUS_MENU_LEVEL:			nMenuLevel = value; break;
			case GameDataSet.SV_PLSTATUS_MENU_SUB_LEVEL:		nMenuSubLevel = value; break;
			case GameDataSet.SV_PLSTATUS_TOTAL_ST_POINT:		m_totalStPoint = value; break;
			case GameDataSet.SV_PLSTATUS_LEFT_ST_POINT:			m_leftStPoint = value; break;
			case GameDataSet.SV_PLSTATUS_TOTAL_SKILL_ST_POINT:	m_totalSkillStPoint = value; break;
			case GameDataSet.SV_PLSTATUS_LEFT_SKILL_ST_POINT:	m_leftSkillStPoint = value; break;
			case GameDataSet.SV_PLSTATUS_HAS_JOB_BIT:			m_hasJobBit = value; break;
			case GameDataSet.SV_PLSTATUS_CLASS_SAMODE_STATUS:	m_saModeStatusBit = value; break;
			case GameDataSet.SV_PLSTATUS_CLASS_SAMODE_SKILL_TREE:	m_saModeSkillTreeBit = value; break;
			case GameDataSet.SV_PLSTATUS_ELEMENTAL_CHARGE_MAX:	m_elementalChargeMax = value; break;
			case GameDataSet.SV_PLSTATUS_STR_STPT_BASE:			m_ptBaseSTR = value; break;
			case GameDataSet.SV_PLSTATUS_VIT_STPT_BASE:			m_ptBaseVIT = value; break;
			case GameDataSet.SV_PLSTATUS_AGI_STPT_BASE:			m_ptBaseAGI = value; break;
			case GameDataSet.SV_PLSTATUS_INT_STPT_BASE:			m_ptBaseINT = value; break;
			case GameDataSet.SV_PLSTATUS_MND_STPT_BASE:			m_ptBaseMND = value; break;
			case GameDataSet.SV_PLSTATUS_DEX_STPT_BASE:			m_ptBaseDEX = value; break;
			case GameDataSet.SV_PLSTATUS_STR_ST_POINT:			m_ptSTR = value; break;
			case GameDataSet.SV_PLSTATUS_VIT_ST_POINT:			m_ptVIT = value; break;
			case GameDataSet.SV_PLSTATUS_AGI_ST_POINT:			m_ptAGI = value; break;
			case GameDataSet.SV_PLSTATUS_INT_ST_POINT:			m_ptINT = value; break;
			case GameDataSet.SV_PLSTATUS_MND_ST_POINT:			m_ptMND = value; break;
			case GameDataSet.SV_PLSTATUS_DEX_ST_POINT:			m_ptDEX = value; break;
			case GameDataSet.SV_PLSTATUS_STR_ST_BETTER_POINT:	m_ptBetterSTR = value; break;
			case GameDataSet.SV_PLSTATUS_VIT_ST_BETTER_POINT:	m_ptBetterVIT = value; break;
			case GameDataSet.SV_PLSTATUS_AGI_ST_BETTER_POINT:	m_ptBetterAGI = value; break;
			case GameDataSet.SV_PLSTATUS_INT_ST_BETTER_POINT:	m_ptBetterINT = value; break;
			case GameDataSet.SV_PLSTATUS_MND_ST_BETTER_POINT:	m_ptBetterMND = value; break;
			case GameDataSet.SV_PLSTATUS_DEX_ST_BETTER_POINT:	m_ptBetterDEX = value; break;
			}
		}

		public int GetCharacterID()		{ return m_characterId; }
		public String GetName()			{ return m_name; }
		public String GetNameId()		{ return m_nameId; }
		public String GetDesignationName()	{ return m_designationName; }
		public String GetPlayerComment()	{ return m_playerComment; }
		public int GetClassID()			{ return m_classId; }
		public String GetClassName(bool full)	{ return GameDataSet.getClassName(m_classId, full); }
		/// <summary>
		/// Class id c gives bit 1&lt;&lt;c; for example, class 2 gives 4. An id outside
		/// 0..CLASS_MAX-1 gives 0, which matches no mask.
		/// </summary>
		public int GetClassBit()		{ return (m_classId >= 0 && m_classId < GameDataSet.CLASS_MAX) ? (1 << m_classId) : 0; }
		public int GetSexIndex()		{ return m_sex; }
		/// <summary>
		/// Any value other than SEX_TYPE_FEMALE, including an unset 0, gives the male bit.
		/// </summary>
		public int GetSexBit()			{ return m_sex == GameDataSet.SEX_TYPE_FEMALE ? GameDataSet.SEX_BIT_FEMALE : GameDataSet.SEX_BIT_MALE; }
		public int GetFace()			{ return m_face; }
		public int GetHairType()		{ return m_hairType; }
		public int GetHairColor()		{ return m_hairColor; }
		public int GetLevel()			{ return m_level; }
		public int GetSkillLevel()		{ return m_skillLevel; }
		public int GetCondition()		{ return m_condition; }
		public int GetMoney()			{ return m_money; }
		public int GetAccountPoint()	{ return m_accountPoint; }
		public int GetGachaPoint()		{ return m_gachaPoint; }
		public int GetBossChallengeStatus()	{ return m_bossChallengeStatus; }
		public int GetPosX()			{ return m_posX; }
		public int GetPosZ()			{ return m_posZ; }
		public int GetAttackPoint()		{ return m_atk; }
		public int GetAttackPointPs()	{ return m_atkPs; }
		public int GetDefensePoint()	{ return m_def; }
		public int GetDefensePointPs()	{ return m_defPs; }
		public int GetMATK()			{ return m_matk; }
		public int GetCastingSpeed()	{ return m_castingSpeed; }
		public int GetElementalPower()	{ return m_elementalPower; }

		// 表示するステータス値 (10倍値の整数部)
		public int GetStrPoint()		{ return nStrPoint / 10; }
		public int GetVitPoint()		{ return nVitPoint / 10; }
		public int GetAgiPoint()		{ return nAgiPoint / 10; }
		public int GetIntPoint()		{ return nIntPoint / 10; }
		public int GetMndPoint()		{ return nMndPoint / 10; }
		public int GetDexPoint()		{ return nDexPoint / 10; }
		public int GetStrPointPs()		{ return m_strPs; }
		public int GetVitPointPs()		{ return m_vitPs; }
		public int GetAgiPointPs()		{ return m_agiPs; }
		public int GetIntPointPs()		{ return m_intPs; }
		public int GetMndPointPs()		{ return m_mndPs; }
		public int GetDexPointPs()		{ return m_dexPs; }

		/// <summary>[0]:今のHP [1]:最大HP</summary>
		public void GetHP(int[] hp)
		{
			// The caller passes an array with at least two elements and the results are written
			// into it; GetMana and GetExp work the same way.
			hp[0] = m_hp;
			hp[1] = m_maxHp;
		}

		/// <summary>[0]:今のMP [1]:最大MP</summary>
		public void GetMana(int[] mp)
		{
			mp[0] = m_mp;
			mp[1] = m_maxMp;
		}

		/// <summary>[0]:今のレベルで得た経験値 [1]:次のレベルまで</summary>
		public void GetExp(int[] exp)
		{
			exp[0] = nNowExp;
			exp[1] = nNextLevel;
		}

		/// <summary>
		/// Needs both the m_actable flag and no CHARA_COND_DEAD bit, so a dead character reads as
		/// not actable even when m_actable is true.
		/// </summary>
		public bool isActable()			{ return m_actable && (m_condition & GameDataSet.CHARA_COND_DEAD) == 0; }
		public bool isSilence()			{ return m_silence; }

		// 職業
		public bool hasJobBit(int classId)
		{
			// The range is checked before the shift, so ids outside 0..CLASS_MAX-1 give false
			// instead of testing a wrapped bit.
			return classId >= 0 && classId < GameDataSet.CLASS_MAX && (m_hasJobBit & (1 << classId)) != 0;
		}

		/// <summary>その職業に転職できる (就いたことがある)</summary>
		public bool isJobChange(int classId)
		{
			// Gives exactly the hasJobBit result: having held the job is the only condition.
			return hasJobBit(classId);
		}

		public int GetJobLevel(int classId)
		{
			// An id outside the array gives level 0.
			if (classId < 0 || classId >= m_jobLevel.Length)
			{
				return 0;
			}
			return m_jobLevel[classId];
		}

		/// <summary>
		/// These two tests reject only negative ids; neither checks against CLASS_MAX.
		/// </summary>
		public bool isSaModeStatus(int classId)		{ return classId >= 0 && (m_saModeStatusBit & (1 << classId)) != 0; }
		public bool isSaModeSkillTree(int classId)	{ return classId >= 0 && (m_saModeSkillTreeBit & (1 << classId)) != 0; }

		/// <summary>今の職業のリンクセットID</summary>
		public int GetLinkSetId()
		{
			// Looks up the link set of the current class, so changing m_classId changes the
			// result.
			return GetLinkSetId(m_classId);
		}

		public int GetLinkSetId(int classId)
		{
			// An id outside the array gives 0.
			if (classId < 0 || classId >= m_jobLinkSetId.Length)
			{
				return 0;
			}
			return m_jobLinkSetId[classId];
		}

		// 追跡
		public int GetTrackingQuestId()				{ return m_trackingQuestId; }
		public int GetTrackingTargetGroupId()		{ return m_trackingTargetGroupId; }
		public int GetTrackingTargetCharacterId()	{ return m_trackingTargetCharacterId; }
		public int GetTrackingTargetPosX()			{ return m_trackingTargetPosX; }
		public int GetTrackingTargetPosZ()			{ return m_trackingTargetPosZ; }
		public int GetTrackingMenuAreaWarpId()		{ return m_trackingMenuAreaWarpId; }
		/// <summary>
		/// A quest id of 0 means no quest is being tracked.
		/// </summary>
		public bool IsTrackingQuest()				{ return m_trackingQuestId != 0; }
		/// <summary>追跡先が位置 (キャラクターか座標) で指定されている</summary>
		public bool IsTrackingPos()
		{
			// Any nonzero value among the three counts, so a target at coordinates (0, 0) with no
			// character id reads as no position target.
			return m_trackingTargetCharacterId != 0 || m_trackingTargetPosX != 0 || m_trackingTargetPosZ != 0;
		}

		// 追加ドレスアップ、属性力反映
		public int GetAdditionalDressUpInfoListSize()	{ return m_additionalDressUpInfoList.Count; }

		public AdditionalDressUpInfo.Data GetAdditionalDressUpInfoDataFromIndex(int index)
		{
			// An index outside the list gives null, not an exception.
			return (index >= 0 && index < m_additionalDressUpInfoList.Count) ? m_additionalDressUpInfoList[index] : null;
		}

		public ElementalPowerEffect.Data GetElementalPowerEffectDataFromIndex(int index)
		{
			// Same bounds rule as the dress-up lookup: out of range gives null.
			return (index >= 0 && index < m_elementalPowerEffectList.Count) ? m_elementalPowerEffectList[index] : null;
		}
	}
}

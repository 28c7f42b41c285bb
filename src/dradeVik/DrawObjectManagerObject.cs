/*
 * Holds one drawn object's server-supplied values (group, ID, name, position, HP, radii, flags,
 * buffs and cast state) as public fields and answers questions about them. Flag checks each test
 * one bit of m_stateFlags or m_friendState, and group checks compare m_characterGroupId with
 * SORT_GROUP values. okTargetType reads the GameDataSet instance to tell whether this object is
 * the player's own character. calcAttackDist turns the XZ gap to a point into a gap between hit
 * circles that never goes below zero.
 */
namespace dradeVik
{
	using Vector3D = belmelin.Vector3D;

	/// <summary>
	/// 描画オブジェクト1つ (PC・モンスター・NPC): サーバーの描画オブジェクト情報(DORC)の値を持つ
	/// </summary>
	public class DrawObjectManagerObject
	{
		// 状態フラグ (DORC_OFS_EXTDATA_STATE_FLAGS)
		public const int STATE_FLAG_NO_TARGET			= 0x00000001;	// ターゲットにできない
		public const int STATE_FLAG_ENABLE_TRADE_UI		= 0x00000002;	// トレードを受けられる

		// フレンド情報ビット (DORC_OFS_EXTDATA_FRIEND_STATE)
		public const int FRIEND_STATE_INVITE_PERMISSION	= 0x01;			// フレンド申請を受ける

		public int			m_characterGroupId;		// グループ (1:PC 16:モンスター 64:NPC)
		public int			m_characterId;
		public wrap.String	m_name = new wrap.String();
		public Vector3D		m_nowPos = new Vector3D();
		public int			m_minimapIconId;		// ミニマップのアイコン種類
		public int			m_questIcon;			// クエストアイコン (FieldMenuNPC.questIcon)
		public int			m_targetGroupId;		// 追尾対象のグループID
		public int			m_targetCharacterId;	// 追尾対象のキャラクターID

		public int			m_hp;
		public int			m_modelRadiusXZ;		// 当たり半径 (XZ)
		public int			m_modelAddBattleRadiusXZ;	// 追加戦闘半径 (XZ)
		public int			m_clientGMStatusFlags;
		public int			m_lockMode;				// モンスターのロック状態 (GameDataSet.MONSTER_LOCK_STATE_*)
		public int			m_partyState;
		public int			m_stateFlags;			// STATE_FLAG_*
		public int			m_friendState;			// FRIEND_STATE_*
		/// <summary>
		/// Starts as an empty array rather than null, so a loop over it works before any buff data
		/// is set.
		/// </summary>
		public DrawObjBuffData[]	m_buffList = new DrawObjBuffData[0];	// かかっているバフ (頭上のアイコン)

		// 詠唱中のスキル (SV_SKILLRANGE_EFFECT_NOTIFY)
		public string		m_castSkillName = string.Empty;
		public int			m_castEffectType;		// SkillCastBar のバーの色
		public int			m_castTime;				// 詠唱時間 (ms)
		public float		m_castEndTime;			// 詠唱が終わる Time.time (過ぎていれば詠唱していない)

		public int getNowHP()
		{
			return m_hp;
		}

		public int getGMStatusFlags()
		{
			return m_clientGMStatusFlags;
		}

		public int getPartyState()
		{
			return m_partyState;
		}

		public int getQuestIcon()
		{
			return m_questIcon;
		}

		public bool isNPC()
		{
			return m_characterGroupId == SORT_GROUP.NPC;
		}

		public bool isStateFlag_NoTarget()
		{
			return (m_stateFlags & STATE_FLAG_NO_TARGET) != 0;
		}

		public bool isStateFlag_EnableTradeUI()
		{
			return (m_stateFlags & STATE_FLAG_ENABLE_TRADE_UI) != 0;
		}

		public bool isFriendInvitePermission()
		{
			return (m_friendState & FRIEND_STATE_INVITE_PERMISSION) != 0;
		}

		/// <summary>
		/// 他人にロックされているモンスターか
		/// </summary>
		public bool isMonsterLockedState()
		{
			// True only for monsters, so a PC or NPC with the same lock value returns false.
			return m_characterGroupId == SORT_GROUP.MONSTER
				&& (m_lockMode == misaRex.GameDataSet.MONSTER_LOCK_STATE_OTHER_LOCKED
					|| m_lockMode == misaRex.GameDataSet.MONSTER_LOCK_STATE_OTHER_LOCKED_FOR_RAID);
		}

		/// <summary>
		/// スキルのターゲットタイプ (SkillTreeDataSet の TargetType) にこのオブジェクトが合うか
		/// </summary>
		public bool okTargetType(int targetType)
		{
			// The instance may be null; isMe then stays false, so SELF never matches and OTHER_PC
			// accepts any living PC.
			misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
			bool isMe = m_characterGroupId == SORT_GROUP.FRONTCHARACTER && gds != null && m_characterId == gds.m_myCharacterId;
			switch (targetType)
			{
			case 0:		// FREE
				return true;
			case 1:		// PC
				// HP of exactly 0 counts as dead: cases 1, 2 and 5 need m_hp > 0, and case 4 needs
				// m_hp <= 0.
				return m_characterGroupId == SORT_GROUP.FRONTCHARACTER && m_hp > 0;
			case 2:		// MONSTER
				return m_characterGroupId == SORT_GROUP.MONSTER && m_hp > 0;
			case 3:		// SELF
				return isMe;
			case 4:		// DEAD_PC
				return m_characterGroupId == SORT_GROUP.FRONTCHARACTER && m_hp <= 0;
			case 5:		// OTHER_PC
				return m_characterGroupId == SORT_GROUP.FRONTCHARACTER && m_hp > 0 && !isMe;
			}
			// Any target type outside 0 to 5 matches nothing.
			return false;
		}

		/// <summary>
		/// 攻撃の間合い: XZ平面の距離から双方の当たり半径を引いたもの
		/// </summary>
		public float calcAttackDist(Vector3D pos, int addRadiusXZ)
		{
			float dx = m_nowPos.getX() - pos.getX();
			float dz = m_nowPos.getZ() - pos.getZ();
			// Y is ignored. Example: this object at X 3, Z 4 and pos at the origin give dist 5;
			// with radii totalling 3 the result is 2, and with radii totalling 6 it clamps to 0.
			float dist = (float)System.Math.Sqrt(dx * dx + dz * dz);
			// The caller's addRadiusXZ is subtracted together with this object's own two radii.
			dist -= (m_modelRadiusXZ + m_modelAddBattleRadiusXZ + addRadiusXZ);
			if (dist < 0.0f)
			{
				dist = 0.0f;
			}
			return dist;
		}
	}
}

/*
 * Holds the data for one item, mostly as public fields, with getters and bit tests that read them.
 * The setters for name, comment and equip-effect text replace null with an empty wrap.String, so
 * those three never hold null. Equip slots appear both as slot numbers and as masks, where slot n
 * is bit 1<<n. The slot conversions, the slot-bit list, the slot name lookup and the dress-up link
 * slot all build on that mapping. Flag tests mask nFlag, nDressUpFlag or nUseFlagBit with
 * GameDataSet constants.
 */
using System.Collections.Generic;

namespace misaRex
{
	using String = wrap.String;
	using Vector = wrap.Vector;

	/// <summary>
	/// アイテム1個分の情報。SyncItemManager が同期ストリームから各フィールドを設定し、
	/// 画面側は getter と判定メソッドで読む。
	/// </summary>
	public class ItemDataSet
	{
		/// <summary>
		/// 装備効果の表示用パラメータ (種別, 効果名, 固定値, 割合)
		/// </summary>
		public class DispEquipEffectParam
		{
			public int		m_type;
			public String	m_effName;
			public int		m_value;
			public int		m_rate;

			public DispEquipEffectParam(int type, String effName, int value, int rate)
			{
				m_type		= type;
				m_effName	= effName;
				m_value		= value;
				m_rate		= rate;
			}
		}

		// 識別
		public long		lItemId;					// アイテムID (= 同期データID)
		public int		nItemSrcId;					// アイテム元ID
		public int		nCategory;					// カテゴリ (GameDataSet.ITEM_CATEGORY_*)
		public int		nSlotType;
		public int		nSyncFlags;
		public int		nCrc;
		public int		nTimestamp;
		public int		nSortIdx;
		public int		nPayItemId;
		public int		nPayIndex;					// 預かり所の支払い番号
		public bool		bDeliveryBoxFlag;			// 預かり所のアイテム
		public bool		bDetailInfo;				// 詳細情報取得済み
		/// <summary>
		/// These start empty and their setters keep them non-null, so getNameWithDU and getComment
		/// can use them without a null check.
		/// </summary>
		private String	m_name = new String();
		private String	m_comment = new String();

		// 個数
		public int		nItemNum;
		public int		nStackCnt;
		public int		nMaxStackCnt;

		// 装備
		public int		nEquipPoint;				// 装備中の部位 (0:未装備)
		public int		nSrcEquipPointBit;			// 装備可能部位のビット
		public int		nAttachId;
		public int		nEquipType;
		public int		nEquipDispModelId;
		public int		nEquipDispModelIdMale;
		public int		nEquipDispModelIdFemale;
		public int		nEquipDispTextureId;
		public int		nEquipLimitClassBit;
		public int		nEquipLimitLevel;
		public int		nEquipLimitLevel2;
		public int		nEquipLimitSexBit;
		public int		nEquipWeaponDmg;
		public int		nEquipArmorDef;
		public int		nEquipWeaponDelay;
		public int		nEquipGuard;
		public int		nEquipedClassBit;			// 一度装備されたクラスのビット
		public int		nWeaponType;
		public int		nBaseWeaponType;
		public int		nRank;
		public int		nRank2;
		public int		nRareId;
		public int		nElementalPower;
		public int		nBrokenRate;
		public int		nLockState;
		public int		nFlag;						// GameDataSet.ITEM_FLAG_*
		public bool		bOtherClassEquiped;
		public bool		bUniqueChanged;
		public bool		bDispBrandNew;
		public bool		bDispUniqueChanged;
		public bool		bNewBadgeFlag;
		private String	m_equipEffectStr = new String();

		// 耐久
		public int		nDurability;
		public int		nDurability2;
		public int		nDurabilityMax;
		public int		nDurabilityMax2;
		public String	stRepairBonus = new String();
		/// <summary>
		/// Starts at the GameDataSet invalid marker rather than the default zero.
		/// </summary>
		public int		nForgeExpProgress = GameDataSet.FORGE_EXP_PROGRESS_INVALID;

		// 強化・限界突破
		public int		nReinforceLv;
		public int		nReinforceExp;
		public int		nReinforceExpDisp;
		public int		nReinforceExpNext;
		public int		nReinforceExpMax;
		public int		nLimitBreakLv;
		public int		nLimitBreakSuccessRate;
		public String	stPotentialInfo = new String();
		public String	stReinforceBonus = new String();
		public String	stPotentialExposition = new String();
		public int		nSpecialSkillId;
		public String	stSpecialSkillName = new String();

		// 使用
		public int		nUseTargetType;
		public int		nUseSubTargetType;
		public int		nUseTargetRange;
		public int		nUseFlagBit;				// GameDataSet.ITEM_USE_FLAG_BIT_*
		public int		nUseBuffLine;
		public int		nUseBuffIcon;
		public int		nUseCoverSkillGroupId;
		public int		nUseHealHp;
		public int		nUseHealMp;
		public int		nUseLimitClassBit;
		public int		nUseLimitLevel;
		public int		nUseLimitSexBit;

		// 価格
		public int		nSellPrice;
		public int		nBuyPrice;

		// ドレスアップ
		public int		nDressUpFlag;				// GameDataSet.ITEM_DRESS_UP_FLAG_BIT_*
		public int		nDressUpItemSrcId;
		public String	stDressUpItemName = new String();
		public int		nDressUpReinforceLv;
		public int		nDressUpReinforceExp;
		public int		nDressUpReinforceExpDisp;
		public int		nDressUpReinforceExpNext;
		public int		nDressUpReinforceExpMax;
		public int		nDressUpRank;
		/// <summary>
		/// Either list may stay null, and containsId treats a null list as holding no ids.
		/// </summary>
		public int[]	nDressUpLinkMainList;		// メインで紐付くリンクセットID
		public int[]	nDressUpLinkSubList;		// サブで紐付くリンクセットID
		public List<DispEquipEffectParam> m_dispEquipEffectParam = new List<DispEquipEffectParam>();

		public ItemDataSet()
		{
		}

		// ---- 名前・説明 ----
		public String getName()							{ return m_name; }
		/// <summary>
		/// A null argument is stored as a new empty string.
		/// </summary>
		public void setName(String name)				{ m_name = name ?? new String(); }
		public String getDressUpItemName()				{ return stDressUpItemName; }

		// ドレスアップ対象なら "名前xドレスアップ名"
		public String getNameWithDU()
		{
			// Both the TARGET bit and a non-empty dress-up name are needed. For example, name
			// "Sword" with dress-up name "Cape" gives "SwordxCape"; an empty dress-up name falls
			// back to the plain name.
			if (isDressUpFlagTarget() && stDressUpItemName != null && stDressUpItemName.Length() > 0)
			{
				return new String(m_name.ToString() + "x" + stDressUpItemName.ToString());
			}
			// Returns the stored instance itself, not a copy.
			return m_name;
		}

		// 説明文 (表示の種類によらず同じ文)
		public String getComment(int dispType)			{ return m_comment; }
		public void setComment(String comment)			{ m_comment = comment ?? new String(); }
		public String getEquipEffectStr()				{ return m_equipEffectStr; }
		public void setEquipEffectStr(String str)		{ m_equipEffectStr = str ?? new String(); }
		public bool isEquipEffectStr()					{ return m_equipEffectStr.Length() > 0; }
		/// <summary>
		/// stRepairBonus is public and can be set to null, so null is read as an empty string.
		/// </summary>
		public String getRepairBonus()					{ return stRepairBonus ?? new String(); }
		/// <summary>
		/// Unlike the other text getters, this returns a System.String, with an empty string for
		/// null.
		/// </summary>
		public string getPotentialInfo()				{ return stPotentialInfo == null ? string.Empty : stPotentialInfo.ToString(); }

		// ---- getter ----
		public long getItemId()							{ return lItemId; }
		/// <summary>
		/// The sync data id is the same stored value as the item id.
		/// </summary>
		public long getSyncDataId()						{ return lItemId; }
		public int getItemSrcId()						{ return nItemSrcId; }
		public int getCategory()						{ return nCategory; }
		public int getItemNum()							{ return nItemNum; }
		public int getStackCnt()						{ return nStackCnt; }
		public int getMaxStackCnt()						{ return nMaxStackCnt; }
		public int getEquipPoint()						{ return nEquipPoint; }
		public int getSrcEquipPointBit()				{ return nSrcEquipPointBit; }
		public int getAttachId()						{ return nAttachId; }
		public int getEquipType()						{ return nEquipType; }
		public int getWeaponType()						{ return nWeaponType; }
		public int getEquipDispModelId()				{ return nEquipDispModelId; }
		public int getEquipDispTextureId()				{ return nEquipDispTextureId; }
		public int getEquipLimitClassBit()				{ return nEquipLimitClassBit; }
		public int getEquipLimitLevel()					{ return nEquipLimitLevel; }
		public int getEquipLimitSexBit()				{ return nEquipLimitSexBit; }
		public int getEquipWeaponDmg()					{ return nEquipWeaponDmg; }
		public int getEquipArmorDef()					{ return nEquipArmorDef; }
		public int getEquipWeaponDelay()				{ return nEquipWeaponDelay; }
		public int getEquipedClassBit()					{ return nEquipedClassBit; }
		public int getDurability()						{ return nDurability; }
		public int getDurability2()						{ return nDurability2; }
		public int getDurabilityMax()					{ return nDurabilityMax; }
		public int getDurabilityMax2()					{ return nDurabilityMax2; }
		public int getForgeExpProgress()				{ return nForgeExpProgress; }
		public int getDispElementalPower()				{ return nElementalPower; }
		public int getSellPrice()						{ return nSellPrice; }
		public int getBuyPrice()						{ return nBuyPrice; }
		public int getUseTargetType()					{ return nUseTargetType; }
		public int getUseSubTargetType()				{ return nUseSubTargetType; }

		// ドレスアップ強化の経験値の進み (%)
		public int getDressUpExpProgress()
		{
			// A next threshold of zero or less gives 0, which also keeps the division below from
			// dividing by zero.
			if (nDressUpReinforceExpNext <= 0)
			{
				return 0;
			}
			// The product is widened to long so that large experience values times 100 fit. For
			// example, 150 over 600 gives 15000/600 = 25, and 700 over 600 gives 116, which is
			// clamped to 100. Only the upper bound is clamped.
			int progress = (int)((long)nDressUpReinforceExpDisp * 100 / nDressUpReinforceExpNext);
			return progress > 100 ? 100 : progress;
		}

		// ---- 判定 ----
		public bool isCategoryEquip()		{ return nCategory == GameDataSet.ITEM_CATEGORY_EQUIP; }
		public bool isDispElementalPower()	{ return nElementalPower > 0; }
		public bool isOtherClassEquiped()	{ return bOtherClassEquiped; }
		/// <summary>
		/// An item counts as presentable exactly when the NOTRADE bit is clear.
		/// </summary>
		public bool isPresentable()			{ return (nFlag & GameDataSet.ITEM_FLAG_NOTRADE) == 0; }
		/// <summary>
		/// The ring slot number is turned into its bit first; a ring slot outside 1..31 would give
		/// mask 0 and so false.
		/// </summary>
		public bool isRing()				{ return (nSrcEquipPointBit & convEquipPointBit(GameDataSet.ITEM_EQUIP_SLOT_RING)) != 0; }
		public bool isEquipedClass(int classBit)	{ return (nEquipedClassBit & classBit) != 0; }

		public bool isDressUpFlag()
		{
			// True when either the COMP or the TARGET bit is set; the two methods below test each
			// bit alone.
			return (nDressUpFlag & (GameDataSet.ITEM_DRESS_UP_FLAG_BIT_COMP | GameDataSet.ITEM_DRESS_UP_FLAG_BIT_TARGET)) != 0;
		}
		public bool isDressUpFlagComp()		{ return (nDressUpFlag & GameDataSet.ITEM_DRESS_UP_FLAG_BIT_COMP) != 0; }
		public bool isDressUpFlagTarget()	{ return (nDressUpFlag & GameDataSet.ITEM_DRESS_UP_FLAG_BIT_TARGET) != 0; }

		public bool isDressUpKit()
		{
			// True if either of the two kit bits is set, so one item can count as both kinds.
			return (nUseFlagBit & (GameDataSet.ITEM_USE_FLAG_BIT_DU_COMP_KIT | GameDataSet.ITEM_USE_FLAG_BIT_DU_SEP_KIT)) != 0;
		}
		public bool isRepairKit()
		{
			return (nUseFlagBit & (GameDataSet.ITEM_USE_FLAG_BIT_REPAIR_ITEM_KIT | GameDataSet.ITEM_USE_FLAG_BIT_REPAIR_DU_ITEM_KIT)) != 0;
		}
		public bool isForgeKit()			{ return (nUseFlagBit & GameDataSet.ITEM_USE_FLAG_BIT_FORGE_KIT) != 0; }

		// レベル・性別・クラスの装備制限を満たすか
		public bool checkEquipLimit(int level, int sexBit, int classBit)
		{
			// All three limits must hold: the class mask and classBit share a bit, the sex mask
			// and sexBit share a bit, and the level limit is at most level. A zero class or sex
			// mask fails for any argument.
			return (nEquipLimitClassBit & classBit) != 0
				&& (nEquipLimitSexBit & sexBit) != 0
				&& nEquipLimitLevel <= level;
		}

		// ---- 装備部位 ----
		// 部位番号 -> ビット
		public int convEquipPointBit(int equipPoint)
		{
			// Slot 0 means unequipped, and numbers outside 1..31 give 0. C# masks an int shift
			// count to five bits, so 1<<32 would otherwise come out as 1.
			if (equipPoint <= 0 || equipPoint >= 32)
			{
				return 0;
			}
			// For example, slot 3 gives 1<<3 = 8.
			return 1 << equipPoint;
		}

		// ビット -> 部位番号 (立っている一番下のビット)
		public int convEquipPoint(int equipPointBit)
		{
			// Scans upward from bit 1 and returns the index of the lowest set bit. Bit 0 is never
			// tested, so mask 1 gives 0, and mask 0x0C (bits 2 and 3) gives 2.
			for (int i = 1; i < 32; i++)
			{
				if ((equipPointBit & (1 << i)) != 0)
				{
					return i;
				}
			}
			return 0;
		}

		// 装備可能部位のビットを1つずつ wrap.Integer で並べる
		public Vector getEquipPointBitList()
		{
			// One entry is added for each set bit of nSrcEquipPointBit, lowest first, and each
			// holds the bit value rather than the slot number. For example, mask 0x22 gives 2,
			// then 32.
			Vector list = new Vector();
			for (int i = 1; i < 32; i++)
			{
				int bit = 1 << i;
				if ((nSrcEquipPointBit & bit) != 0)
				{
					list.addElement(new wrap.Integer(bit));
				}
			}
			return list;
		}

		public String getEquipPointBitName(int equipPointBit)
		{
			int point = convEquipPoint(equipPointBit);
			// Only slots 1 to 8 have a name. Any other slot, including 0 for a mask with no bit in
			// 1..31, gives an empty string.
			if (point <= 0 || point > 8)
			{
				return new String();
			}
			// Names sit at consecutive message ids, so slot 1 reads 550 and slot 8 reads 557.
			return util.Util.getGameMessage(550 + point - 1);	// 装備部位名 (右手 ... 指輪)
		}

		// ---- ドレスアップリンク ----
		public bool findMainLinkSetId(int linkSetId)	{ return containsId(nDressUpLinkMainList, linkSetId); }
		public bool findSubLinkSetId(int linkSetId)		{ return containsId(nDressUpLinkSubList, linkSetId); }

		// メインで紐付いていればドレスアップ用の部位番号 (100+部位)、なければ 0
		public int getMainLinkEquipPoint(int linkSetId)
		{
			if (!findMainLinkSetId(linkSetId))
			{
				return 0;
			}
			// The slot comes from the lowest set bit of nSrcEquipPointBit plus the dress-up
			// offset. If that mask has no bit in 1..31, the result is the offset alone.
			return GameDataSet.ITEM_EQUIP_SLOT_DR_OFFSET + convEquipPoint(nSrcEquipPointBit);
		}

		private static bool containsId(int[] list, int id)
		{
			// A list that was never set counts as holding no ids.
			if (list == null)
			{
				return false;
			}
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] == id)
				{
					return true;
				}
			}
			return false;
		}

		// ---- 制限の文字列 ----
		// classBit の立っているクラス名を values に追加する (nameType は getClassName の略称指定、0以外で略称)
		public void getLimitClassStrList(Vector values, int classBit, int nameType)
		{
			// Bit i of classBit stands for class id i, for i below CLASS_MAX. Names are appended
			// in id order, and values is not cleared first, so repeated calls add to the same
			// vector.
			for (int i = 0; i < GameDataSet.CLASS_MAX; i++)
			{
				if ((classBit & (1 << i)) != 0)
				{
					values.addElement(GameDataSet.getClassName(i, nameType != 0));
				}
			}
		}

		public String getLimitSexStr(int sexBit)
		{
			System.String s = System.String.Empty;
			// The two bits are tested separately: both set gives "♂♀", and neither gives an empty
			// string.
			if ((sexBit & GameDataSet.SEX_BIT_MALE) != 0)
			{
				s += "♂";
			}
			if ((sexBit & GameDataSet.SEX_BIT_FEMALE) != 0)
			{
				s += "♀";
			}
			return new String(s);
		}
	}
}

/*
 * Builds the per-class skill tree definitions from a server packet and answers lookups on them.
 * recvSkillTreeDataNotify reads classes, their skill groups, each group's per-level skills and a
 * priority list, filling ClassSkillTreeDataSet objects and a skill-to-class reverse map. The
 * getters then resolve a class id or a skill id to its class data and return null when it is
 * absent.
 */
using System;
using System.Collections.Generic;
using util;
using belmelin;
using String = wrap.String;

// クラス別、スキルツリーデータセット
public class SkillTreeDataSet
{
  // クラス毎のグループリスト
  public Dictionary<int, ClassSkillTreeDataSet> m_classSkillTreeMap = new Dictionary<int, ClassSkillTreeDataSet>();

  // スキルIDからクラスIDに逆引きするマップ
  public Dictionary<int, int> m_skillIdToClassIdMap = new Dictionary<int, int>();

  // コンストラクタ
  public SkillTreeDataSet()
  {
  }

  // クリア
  public void clear()
  {
    // Both maps are cleared together; otherwise the reverse map could point to a class no longer
    // in m_classSkillTreeMap, and getClassSkillTreeDataFromSkillId would return null for it.
    m_classSkillTreeMap.Clear();
    m_skillIdToClassIdMap.Clear();
  }

  // クラスに紐づいたスキルツリーデータ取得
  public ClassSkillTreeDataSet getClassSkillTreeData(int classId)
  {
    if (!m_classSkillTreeMap.ContainsKey(classId)) {
      return null;
    }
    return m_classSkillTreeMap[classId];
  }

  // スキルIDからクラスに紐づいたスキルツリーデータ取得
  public ClassSkillTreeDataSet getClassSkillTreeDataFromSkillId(int skillId)
  {
    if (!m_skillIdToClassIdMap.ContainsKey(skillId)) {
      return null;
    }
    // Two-step lookup: skill id to class id here, then class id to class data through
    // getClassSkillTreeData, so a miss at either step gives null.
    int classId = m_skillIdToClassIdMap[skillId];
    return getClassSkillTreeData(classId);
  }

  //########################################################
  // パケットスキルツリー情報通知
  public static SkillTreeDataSet recvSkillTreeDataNotify(BinaryAdapter binAdp)
  {
    // Reads fields strictly in wire order, so adding, removing or reordering any read shifts every
    // later field. The data set is returned only if the whole packet parses; any exception is
    // logged and null is returned, discarding partial results.
    SkillTreeDataSet dataSet = new SkillTreeDataSet();

    try {
      // The timestamp is read only to advance past it and is not stored.
      int timestamp = binAdp.readInt32();

      // A byte count allows up to 255 classes; the 16-bit counts below give no iterations if
      // negative.
      byte classCount = binAdp.readInt8();
      for (int classIdx = 0; classIdx < classCount; classIdx++) {
        ClassSkillTreeDataSet classDataSet = new ClassSkillTreeDataSet();
        classDataSet.m_classId = binAdp.readInt8();

        short groupCount = binAdp.readInt16();
        for (int groupIdx = 0; groupIdx < groupCount; groupIdx++) {
          GroupInfo groupInfo = new GroupInfo();
          groupInfo.m_baseSkillId = binAdp.readInt32();
          groupInfo.m_parentBaseSkillId = binAdp.readInt32();
          groupInfo.m_layoutLayer = binAdp.readInt16();
          groupInfo.m_layoutIndex = binAdp.readInt16();
          groupInfo.m_isSuccession = binAdp.readInt8() == 1;
          groupInfo.m_passiveType = (PassiveType)binAdp.readInt8();
          groupInfo.m_maxLevel = binAdp.readInt8();
          // One slot per level; the loop below reads exactly m_maxLevel skill records for this
          // group.
          groupInfo.m_skillList = new SkillInfo[groupInfo.m_maxLevel];

          for (int skillLevel = 0; skillLevel < groupInfo.m_maxLevel; skillLevel++) {
            SkillInfo skillInfo = new SkillInfo();
            skillInfo.m_baseSkillId = groupInfo.m_baseSkillId;
            skillInfo.m_skillId = binAdp.readInt32();
            skillInfo.m_skillName = binAdp.readString8();
            skillInfo.m_isElementalCharge = binAdp.readInt8() == 1;
            skillInfo.m_targetType = (TargetType)binAdp.readInt8();
            skillInfo.m_subTargetType = (SubTargetType)binAdp.readInt8();
            skillInfo.m_buffLine = binAdp.readInt32();
            skillInfo.m_exposition = binAdp.readString16();
            skillInfo.m_shortcutGroupId = binAdp.readInt32();
            skillInfo.m_requestLevel = binAdp.readInt16();
            skillInfo.m_effectType = (EffectType)binAdp.readInt8();
            skillInfo.m_needMp = binAdp.readInt16();
            skillInfo.m_needHp = binAdp.readInt16();
            skillInfo.m_iconNo = binAdp.readInt32();
            skillInfo.m_skillType = (SkillType)binAdp.readInt8();
            skillInfo.m_castingTime = binAdp.readInt32();
            skillInfo.m_afterDownTime = binAdp.readInt32();
            skillInfo.m_targetRange = binAdp.readInt16();
            skillInfo.m_effectRange = binAdp.readInt16();
            skillInfo.m_isAttackAtCast = binAdp.readInt8() == 1;
            skillInfo.m_isSuccession = binAdp.readInt8() == 1;
            skillInfo.m_passiveType = (PassiveType)binAdp.readInt8();
            skillInfo.m_level = binAdp.readInt8();
            skillInfo.m_needPoint = binAdp.readInt16();
            skillInfo.m_needSkillRank = binAdp.readInt8();

            short needSkillCount = binAdp.readInt16();
            for (int needSkillIdx = 0; needSkillIdx < needSkillCount; needSkillIdx++) {
              int needSkillId = binAdp.readInt32();
              skillInfo.m_needSkillIdList.Add(needSkillId);
            }

            short needQuestCount = binAdp.readInt16();
            for (int needQuestIdx = 0; needQuestIdx < needQuestCount; needQuestIdx++) {
              int needQuestId = binAdp.readInt32();
              String needQuestTitle = binAdp.readString8();
              skillInfo.m_needQuestIdList.Add(new QuestInfo(needQuestId, needQuestTitle));
            }

            // Skills are stored by level, so each level must lie in 1..m_maxLevel. Level 1 goes to
            // index 0, and level 3 of a 3-level group goes to index 2; a level of 0 or above
            // m_maxLevel throws, and the whole parse returns null.
            groupInfo.m_skillList[skillInfo.m_level - 1] = skillInfo;
            // Dictionary.Add throws on a repeated key, so a skill id seen twice, within one class
            // or across classes in the reverse map, fails the parse.
            classDataSet.m_skillInfoMap.Add(skillInfo.m_skillId, skillInfo);
            dataSet.m_skillIdToClassIdMap.Add(skillInfo.m_skillId, classDataSet.m_classId);
          }

          classDataSet.m_groupInfoList.Add(groupInfo);
          // A repeated base skill id within a class also throws here.
          classDataSet.m_groupInfoMap.Add(groupInfo.m_baseSkillId, groupInfo);
        }

        // スキル取得プライオリティ情報
        short getPriorityCount = binAdp.readInt16();
        for (int idx = 0; idx < getPriorityCount; idx++) {
          int skillId = binAdp.readInt32();
          classDataSet.m_getPriorityList.Add(skillId);

          SkillInfo skillInfo = classDataSet.getSkillInfo(skillId);
          if (skillInfo != null) {
            // Priorities are 1-based in list order, so the first listed skill gets 1. Ids with no
            // SkillInfo in this class stay in the list without a priority, and unlisted skills
            // keep 0.
            skillInfo.m_getPriority = idx + 1;
          }
        }

        // A class id repeated in the packet throws on this Add.
        dataSet.m_classSkillTreeMap.Add(classDataSet.m_classId, classDataSet);
      }
    } catch (Exception e) {
      Utilwl3d.log(4, "recvSkillTreeDataNotify: e=" + e);
      return null;
    }

    return dataSet;
  }

  //########################################################
  // 必要クエストデータ
  public class QuestInfo
  {
    // クエストID
    public int m_questId;
    // クエストタイトル
    public String m_questTitle;

    public QuestInfo(int questId, String questTitle)
    {
      m_questId = questId;
      m_questTitle = questTitle;
    }
  }

  //########################################################
  // スキルデータ
  public class SkillInfo
  {
    // スキルID
    public int m_skillId;

    // グループの基本スキルID
    public int m_baseSkillId;

    // スキル名
    public String m_skillName;

    // レベル
    public int m_level;

    // 属性魔法チャージ可能
    public bool m_isElementalCharge;

    // ターゲットタイプ
    public TargetType m_targetType;

    // サブターゲットタイプ
    public SubTargetType m_subTargetType;

    // バフライン
    public int m_buffLine;

    // 説明文
    public String m_exposition;

    // ショートカットグループID
    public int m_shortcutGroupId;

    // 必要レベル
    public int m_requestLevel;

    // 効果タイプ
    public EffectType m_effectType;

    // 必要MP
    public int m_needMp;

    // 必要HP
    public int m_needHp;

    // アイコン番号
    public int m_iconNo;

    // スキルタイプ
    public SkillType m_skillType;

    // 詠唱時間
    public int m_castingTime;

    // 後処理時間
    public int m_afterDownTime;

    // 対象範囲
    public int m_targetRange;

    // 効果範囲
    public int m_effectRange;

    // ディレイ攻撃
    public bool m_isAttackAtCast;

    // 引き継ぎスキル
    public bool m_isSuccession;

    //パッシブ
    public PassiveType m_passiveType;

    // スキル取得プライオリティ
    public int m_getPriority;

    // 消費ポイント
    public int m_needPoint;

    // 必要クラスランク
    public int m_needSkillRank;

    // 必要スキルIDリスト
    public List<int> m_needSkillIdList = new List<int>();

    // 必要クエストIDリスト
    public List<QuestInfo> m_needQuestIdList = new List<QuestInfo>();
  }

  //########################################################
  // グループデータ
  public class GroupInfo
  {
    // 基本スキルID
    public int m_baseSkillId;

    // 親スキルのbaseId
    public int m_parentBaseSkillId;

    // 表示レイヤー
    public int m_layoutLayer;

    // 表示インデックス
    public int m_layoutIndex;

    // 引き継ぎスキル
    public bool m_isSuccession;

    //パッシブ
    public PassiveType m_passiveType;

    // 最大レベル
    public int m_maxLevel;

    // スキルリスト
    public SkillInfo[] m_skillList;
  }

  //########################################################
  // クラス毎のデータセット
  public class ClassSkillTreeDataSet
  {
    // クラスID
    public int m_classId;

    // グループリスト
    public List<GroupInfo> m_groupInfoList = new List<GroupInfo>();

    // スキル取得プライオリティ
    public List<int> m_getPriorityList = new List<int>();

    // グループ情報検索
    public Dictionary<int, GroupInfo> m_groupInfoMap = new Dictionary<int, GroupInfo>();

    // スキル情報検索
    public Dictionary<int, SkillInfo> m_skillInfoMap = new Dictionary<int, SkillInfo>();

    // グループ検索
    public GroupInfo getGroupInfo(int baseSkillId)
    {
      // Keyed by the group's base skill id; returns null when absent.
      if (!m_groupInfoMap.ContainsKey(baseSkillId)) {
        return null;
      }
      return m_groupInfoMap[baseSkillId];
    }

    // スキルID検索
    public SkillInfo getSkillInfo(int skillId)
    {
      // Keyed by the level-specific skill id, not the base id; returns null when absent.
      if (!m_skillInfoMap.ContainsKey(skillId)) {
        return null;
      }
      return m_skillInfoMap[skillId];
    }
  }

  //########################################################
  // 効果タイプ
  public enum EffectType
  {
    /// <summary>
    /// These values are cast straight from a packet byte. A byte with no named member still casts
    /// without error, so sender and client numbering must match.
    /// </summary>
    NONE = 0,
    HEAL = 1,
    DAMAGE = 2,
    STATUS = 3,
    ETC = 4,
  }

  //########################################################
  // パッシブスキル設定
  public enum PassiveType
  {
    /// <summary>
    /// Read twice per skill record: once on the group and once on each of its skills.
    /// </summary>
    FALSE = 0,
    TRUE = 1,
    TRUE_CLASS_LIMIT = 2,
    TRUE_SUCCESSION = 3,
  }

  //########################################################
  // スキル種別
  public enum SkillType
  {
    /// <summary>
    /// Starts at 1, so an unset field of this type holds 0, which has no named member.
    /// </summary>
    ATTACK = 1,
    MAGIC = 2,
    ASSIST = 3,
  }

  //########################################################
  // サブターゲットタイプ
  public enum SubTargetType
  {
    SELECT_ON = 0,
    SELECT_OPTIONAL = 1,
    SELECT_OFF = 2,
  }

  //########################################################
  // スキルターゲットタイプ
  public enum TargetType
  {
    FREE = 0,
    PC = 1,
    MONSTER = 2,
    SELF = 3,
    DEAD_PC = 4,
    OTHER_PC = 5,
  }
}

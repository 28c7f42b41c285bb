/*
 * Parses a per-class skill tree status packet: point totals, skill rank, mode flag, the current
 * level of each skill group, unlocked quests and chosen succession skills. recvSkillTreeInfoNotify
 * fills one ClassSkillTreeStatus per class into a map keyed by class id, and getClassTreeStatus
 * and getSkillStatus return null on a miss.
 */
using System;
using System.Collections.Generic;
using util;
using belmelin;

// クラス別、スキルツリー配布可能ポイントデータ
public class SkillTreeStatus
{
  // クラス毎のステータス
  public Dictionary<int, ClassSkillTreeStatus> m_classTreeStatusMap = new Dictionary<int, ClassSkillTreeStatus>();

  // コンストラクタ
  public SkillTreeStatus()
  {
  }

  // クリア
  public void clear()
  {
    m_classTreeStatusMap.Clear();
  }

  // クラスに紐づいたスキルツリーステータス取得
  public ClassSkillTreeStatus getClassTreeStatus(int classId)
  {
    if (!m_classTreeStatusMap.ContainsKey(classId)) {
      return null;
    }
    return m_classTreeStatusMap[classId];
  }

  //########################################################
  // スキルツリーコマンド結果
  public enum SkillTreeCommandResult {
    /// <summary>
    /// Zero and positive values are successes; every error is negative.
    /// </summary>
    OK = 0,
    OK_OPENED = 1,
    ERROR = -1,
    ERROR_NOT_ENOUGH_POINT = -2,
    ERROR_INVALID_SKILL_ID = -3,
    ERROR_INVALID_LEVEL = -4,
    ERROR_LOW_SKILL_RANK = -5,
    ERROR_NEED_SKILL = -6,
    ERROR_NEED_QUEST = -7,
    ERROR_INVALID_CLASS_ID = -8,
    ERROR_UNUSED_SKILL_TREE = -9,
    ERROR_NOT_ENABLED = -10,
  }

  //########################################################
  // パケットスキルツリー情報通知
  public static SkillTreeStatus recvSkillTreeInfoNotify(BinaryAdapter binAdp)
  {
    // Reads in wire order; the skip calls advance past fields that are not kept and must stay in
    // sequence with the reads. Any exception, including a duplicate key in an Add, returns null
    // with no log and drops the partial data.
    SkillTreeStatus statusData = new SkillTreeStatus();

    try {
      // Character id and timestamp are read only to advance the reader.
      int charId = binAdp.readInt32();
      int timestamp = binAdp.readInt32();

      byte classCount = binAdp.readInt8();
      for (int classIdx = 0; classIdx < classCount; classIdx++) {
        ClassSkillTreeStatus classStatus = new ClassSkillTreeStatus();
        classStatus.m_classId = binAdp.readInt8();
        classStatus.m_totalPoint = binAdp.readInt32();
        classStatus.m_leftPoint = binAdp.readInt32();
        binAdp.skipInt16();
        classStatus.m_skillRank = binAdp.readInt8();
        classStatus.m_isSkillTreeMode = binAdp.readInt8() == 1;
        binAdp.skipInt16();
        binAdp.skipInt32();
        binAdp.skipString16();

        short skillCount = binAdp.readInt16();
        for (int skillIdx = 0; skillIdx < skillCount; skillIdx++) {
          SkillStatus skillStatus = new SkillStatus();
          skillStatus.m_baseSkillId = binAdp.readInt32();
          skillStatus.m_level = binAdp.readInt8();
          skillStatus.m_skillId = binAdp.readInt32();
          skillStatus.m_successionClassBit = binAdp.readInt32();
          // Keyed by base skill id, so status is looked up per group; a repeated base id throws
          // and fails the parse.
          classStatus.m_skillStatusMap.Add(skillStatus.m_baseSkillId, skillStatus);
        }

        short questCount = binAdp.readInt16();
        for (int questIdx = 0; questIdx < questCount; questIdx++) {
          int questId = binAdp.readInt32();
          // The value is always 1; the map serves as a set of quest ids.
          classStatus.m_questIdMap.Add(questId, 1);
        }

        // 次職スキル追加
        classStatus.m_maxSuccessionSkillNum = binAdp.readInt8();
        byte successionSkillCount = binAdp.readInt8();
        for (int successionSkillIdx = 0; successionSkillIdx < successionSkillCount; successionSkillIdx++) {
          int successionSkillId = binAdp.readInt32();
          // A zero id marks an empty slot and is skipped, so ids 101, 0, 0 with a count of 3 yield
          // one entry.
          if (successionSkillId == 0) {
            continue;
          }
          classStatus.m_successionSkillIdMap.Add(successionSkillId, 1);
        }

        // A repeated class id throws on this Add.
        statusData.m_classTreeStatusMap.Add(classStatus.m_classId, classStatus);
      }
    } catch (Exception) {
      return null;
    }

    return statusData;
  }

  //########################################################
  // スキル開放情報
  public class SkillStatus
  {
    // グループの基本スキルID
    public int m_baseSkillId;

    // 現レベル
    public int m_level;

    // 現スキルID
    public int m_skillId;

    // クラスIDのビット列
    public int m_successionClassBit;
  }

  //########################################################
  // クラス毎のステータスセット
  public class ClassSkillTreeStatus
  {
    // クラスID
    public int m_classId;

    // 総配布数
    public int m_totalPoint;

    // 配布可能残数
    public int m_leftPoint;

    // 次職スキル取得可能数
    public int m_maxSuccessionSkillNum;

    // スキルランク
    public int m_skillRank;

    // スキルツリーモード
    public bool m_isSkillTreeMode;

    // スキル状況
    public Dictionary<int, SkillStatus> m_skillStatusMap = new Dictionary<int, SkillStatus>();

    // 開放済みクエスト
    public Dictionary<int, int> m_questIdMap = new Dictionary<int, int>();

    // 取得済み次職スキル
    public Dictionary<int, int> m_successionSkillIdMap = new Dictionary<int, int>();

    // スキル状態検索
    public SkillStatus getSkillStatus(int baseSkillId)
    {
      // Returns null for a group the player has no entry for.
      if (!m_skillStatusMap.ContainsKey(baseSkillId)) {
        return null;
      }
      return m_skillStatusMap[baseSkillId];
    }
  }
}

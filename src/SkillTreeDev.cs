/*
 * Debug component that mirrors the local player's skill tree state into public inspector fields.
 * Start sends one skill tree info request, and Update copies the points, the mode for the current
 * class and the tutorial state every frame, so inspector edits to those fields are overwritten.
 */
using UnityEngine;

using util;
using belmelin;
using misaRex;


//========================================
// スキルツリー開発デバグ用
public class SkillTreeDev : MonoBehaviour
{
  public bool m_skillTreeMode;
  public bool m_reset;
  public int m_resetParam;
  public int m_totalPoint;
  public int m_leftPoint;
  public bool m_addSkill;    // テスト用
  public int m_addSkillId;    // テスト用
  public bool m_bulkSkill;    // スキル一括パケット送信モード選択
  public TutorialStatusData.State m_tutorialState;

  GameDataSet m_iGDS = null;
  SendMessage m_sendMessage = null;

  /// <summary>
  /// Fetches both singletons lazily and retries on later calls while they are missing; reports
  /// ready only when the game data set and its player status exist.
  /// </summary>
  bool SetupIxsavio()
  {
    if (m_iGDS == null) {
      m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
    }
    if (m_sendMessage == null) {
      m_sendMessage = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
    }
    return m_iGDS != null && m_iGDS.m_myStatus != null;
  }

  //===============================================
  void Start()
  {
    if (!SetupIxsavio()) return;

    m_skillTreeMode = m_iGDS.m_myStatus.isSaModeSkillTree(m_iGDS.m_myStatus.GetClassID());
    m_tutorialState = m_iGDS.getCharacterTutorialStatus().getState(TutorialStatusData.Type.SKILL_TREE);
    m_reset = false;
    m_resetParam = 0;

    int reqNo = m_iGDS.generateSkillTreeCommandReqNo();
    // The request number is recorded only when the send call returns true.
    if (m_sendMessage.clientSkillTreeInfoRequest(reqNo)) {
      m_iGDS.setSendedSkillTreeCommandReqNo(reqNo);
    }
  }

  //===============================================
  void Update()
  {
    if (!SetupIxsavio()) return;

    m_leftPoint = m_iGDS.m_myStatus.m_leftSkillStPoint;
    m_totalPoint = m_iGDS.m_myStatus.m_totalSkillStPoint;
    m_skillTreeMode = m_iGDS.m_myStatus.isSaModeSkillTree(m_iGDS.m_myStatus.GetClassID());
    m_tutorialState = m_iGDS.getCharacterTutorialStatus().getState(TutorialStatusData.Type.SKILL_TREE);

  }
}

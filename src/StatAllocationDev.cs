/*
 * Debug component that mirrors the player's stat allocation points into public inspector fields
 * every frame and offers two helpers for adding points. sendAddPoint sends one add-point request
 * at once, while addBulkAddPoint appends an entry to a caller-owned list for a later bulk send.
 * Both refuse when the remaining points are too few and report through system messages.
 */
using System.Collections.Generic;
using misaRex;
using UnityEngine;


//========================================
// ステータス開発デバグ用
public class StatAllocationDev : MonoBehaviour
{
  public bool m_saMode;
  public bool m_reset;
  public int m_resetParam;
  public int m_totalPoint;
  public int m_leftPoint;
  public int m_ptSTR;
  public int m_ptVIT;
  public int m_ptINT;
  public int m_ptMND;
  public int m_ptAGI;
  public int m_ptDEX;
  public int m_addSTR;
  public int m_addVIT;
  public int m_addINT;
  public int m_addMND;
  public int m_addAGI;
  public int m_addDEX;
  public bool m_addPoint;    // テスト用
  public bool m_bulkMode = true;
  public TutorialStatusData.State m_tutorialState;

  GameDataSet m_iGDS = null;
  SendMessage m_sendMessage = null;

  /// <summary>
  /// Lazily fetches the game data set and the message sender; returns true only when the game data
  /// set and its player status are present.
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

    m_saMode = m_iGDS.m_myStatus.isSaModeStatus(m_iGDS.m_myStatus.GetClassID());
    m_tutorialState = m_iGDS.getCharacterTutorialStatus().getState(TutorialStatusData.Type.STAT_ALLOCATION);
    m_reset = false;
    m_resetParam = 0;
  }

  //===============================================
  void Update()
  {
    if (!SetupIxsavio()) return;

    // Copied every frame, so inspector edits to these fields do not persist.
    m_leftPoint = m_iGDS.m_myStatus.m_leftStPoint;
    m_totalPoint = m_iGDS.m_myStatus.m_totalStPoint;
    m_ptSTR = m_iGDS.m_myStatus.m_ptSTR;
    m_ptVIT = m_iGDS.m_myStatus.m_ptVIT;
    m_ptINT = m_iGDS.m_myStatus.m_ptINT;
    m_ptMND = m_iGDS.m_myStatus.m_ptMND;
    m_ptAGI = m_iGDS.m_myStatus.m_ptAGI;
    m_ptDEX = m_iGDS.m_myStatus.m_ptDEX;
    m_saMode = m_iGDS.m_myStatus.isSaModeStatus(m_iGDS.m_myStatus.GetClassID());
    m_tutorialState = m_iGDS.getCharacterTutorialStatus().getState(TutorialStatusData.Type.STAT_ALLOCATION);
  }

  void sendAddPoint(PlayerDataSet.StatusId statusId, int addPoint)
  {
    // Allowed when the remaining points cover the request: with 5 left, adding 5 passes but adding
    // 6 does not.
    if (m_iGDS.m_myStatus.m_leftStPoint >= addPoint) {
      int statusValue = 0;
      // A status id not listed leaves statusValue at 0, so totalPoint equals addPoint.
      switch (statusId) {
      case PlayerDataSet.StatusId.STR: statusValue = m_iGDS.m_myStatus.m_ptSTR; break;
      case PlayerDataSet.StatusId.VIT: statusValue = m_iGDS.m_myStatus.m_ptVIT; break;
      case PlayerDataSet.StatusId.INT: statusValue = m_iGDS.m_myStatus.m_ptINT; break;
      case PlayerDataSet.StatusId.MND: statusValue = m_iGDS.m_myStatus.m_ptMND; break;
      case PlayerDataSet.StatusId.AGI: statusValue = m_iGDS.m_myStatus.m_ptAGI; break;
      case PlayerDataSet.StatusId.DEX: statusValue = m_iGDS.m_myStatus.m_ptDEX; break;
      }

      // The request carries both the increment and the resulting value: STR 10 plus 3 sends 3 and
      // 13.
      int totalPoint = statusValue + addPoint;
      int reqNo = m_iGDS.generateStatAllocationCommandReqNo();
      // The GM message and the recorded request number happen only when the send returns true.
      if (m_sendMessage.clientStatAllocationCommandRequest_AddPoint(reqNo, statusId, addPoint, totalPoint)) {
        m_iGDS.addSystemMessage("[GM]ステ振り:" + statusId + " addPoint=" + addPoint + " totalPointo=" + totalPoint);
        m_iGDS.setSendedStatAllocationCommandReqNo(reqNo);
      }
    } else {
      m_iGDS.addSystemMessage("[GM]ステ振り可能ポイントは、" + m_iGDS.m_myStatus.m_leftStPoint + "です。");
    }
  }

  void addBulkAddPoint(List<SendMessage.StatAllocationData> datas, PlayerDataSet.StatusId statusId, int addPoint)
  {
    // Each call compares its own addPoint with the current remaining points; points already queued
    // in datas are not subtracted.
    if (m_iGDS.m_myStatus.m_leftStPoint >= addPoint) {
      int statusValue = 0;
      switch (statusId) {
      case PlayerDataSet.StatusId.STR: statusValue = m_iGDS.m_myStatus.m_ptSTR; break;
      case PlayerDataSet.StatusId.VIT: statusValue = m_iGDS.m_myStatus.m_ptVIT; break;
      case PlayerDataSet.StatusId.INT: statusValue = m_iGDS.m_myStatus.m_ptINT; break;
      case PlayerDataSet.StatusId.MND: statusValue = m_iGDS.m_myStatus.m_ptMND; break;
      case PlayerDataSet.StatusId.AGI: statusValue = m_iGDS.m_myStatus.m_ptAGI; break;
      case PlayerDataSet.StatusId.DEX: statusValue = m_iGDS.m_myStatus.m_ptDEX; break;
      }

      int totalPoint = statusValue + addPoint;
      SendMessage.StatAllocationData data = new SendMessage.StatAllocationData(statusId, addPoint, totalPoint);
      // Nothing is sent here; the entry waits in the caller's list, yet the GM message is added
      // now.
      datas.Add(data);
      m_iGDS.addSystemMessage("[GM]ステ振り:" + statusId + " addPoint=" + addPoint + " totalPointo=" + totalPoint);
    } else {
      m_iGDS.addSystemMessage("[GM]ステ振り可能ポイントは、" + m_iGDS.m_myStatus.m_leftStPoint + "です。");
    }

  }
}

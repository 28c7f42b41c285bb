/*
 * Each frame, takes a start and a goal point, each from its assigned GameObject's position when
 * one is set and otherwise from the serialized vector. It converts both points to Vector3D with
 * the x axis negated, then looks up the game data set from the instance manager.
 */
using UnityEngine;
using belmelin;
using misaRex;

public class AStarTest : MonoBehaviour
{
  [SerializeField] GameObject m_target = null;
  [SerializeField] GameObject m_org = null;
  [SerializeField] Vector3 m_to;
  [SerializeField] Vector3 m_from;
  [SerializeField] bool m_drawRoute = false;
  [SerializeField] bool m_drawMoveFlags = false;
  [SerializeField] bool m_drawOptimizeRoute= false;  // 最適化ルートを描く
  [SerializeField] bool m_noOptimize= false;         // 最適化しない
  [SerializeField] bool m_resetCache= false;         // キャッシュリセット
  [SerializeField] bool m_copyOrgToTo= false;
  [SerializeField] bool m_copyOrgToFrom= false;
  [SerializeField] bool m_drawStarTestOnly = true;

  [SerializeField] float m_drawOfsY = 200;

  [SerializeField] bool m_testCheckLineMoveFlags = true;

  void Start()
  {
  }
  void Update()
  {
    var dstPos = (m_target!=null) ? m_target.transform.position : m_to;
    var orgPos = (m_org!=null) ? m_org.transform.position : m_from;

    // Only x changes sign: an origin at (3, 1, 2) becomes (-3, 1, 2).
    var orgLocalPos = new Vector3D(-orgPos.x, orgPos.y, orgPos.z);
    var dstLocalPos = new Vector3D(-dstPos.x, dstPos.y, dstPos.z);

    var ics = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
    if (ics != null) {
      if (m_drawStarTestOnly) {
      }
      if (m_drawStarTestOnly) {
      }
    }
  }

}

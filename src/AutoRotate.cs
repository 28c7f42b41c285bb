/*
 * transform.Rotate takes Euler degrees, so rotateAccel is in degrees per second; rotation pauses
 * while the renderer is disabled.
 */
using UnityEngine;


// 指定した回転量で毎フレーム回転し続ける処理
// レンダラーが有効な間だけ回転します。
public class AutoRotate : MonoBehaviour
{
  // 毎秒ごとの回転加速度
  public Vector3 rotateAccel = Vector3.zero;
  private Vector3 rotateOffset = Vector3.zero;


  // Use this for initialization
  void Start()
  {
  }

  void LateUpdate()
  {
    if (GetComponent<Renderer>().enabled) {
      rotateOffset = rotateAccel * UnityEngine.Time.deltaTime;
      transform.Rotate(rotateOffset);
    }
  }
}

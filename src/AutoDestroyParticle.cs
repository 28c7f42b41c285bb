using UnityEngine;

//==============================================================
// パーティクルを削除する
public class AutoDestroyParticle : MonoBehaviour
{
  // 出現時の最低待機時間
  float time = 0;

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
    time += Time.deltaTime;
    if (time < 0.5f) {
      return;
    }

    var ps = gameObject.GetComponentsInChildren<ParticleSystem>();
    int pc = 0;
    foreach (var p in ps) {
      pc += p.particleCount;
    }
    if (pc == 0) {
      GameObject.Destroy(gameObject);
    }
  }
}

using UnityEngine;

/// <summary>
/// ウィンドウの開閉演出を持つコンポーネント。
/// 演出そのものはプレハブ側のTweenが行うので、ウィンドウ制御クラスが参照を保持するだけ。
/// </summary>
public class WindowAnimation : MonoBehaviour
{
}

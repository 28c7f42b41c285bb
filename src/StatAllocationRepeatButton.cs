/*
 * Turns a held press into repeated OnClick messages sent to the components on this GameObject: the
 * first repeat comes interval1st seconds after the press and later ones every interval2nd seconds,
 * measured in real time.
 */
using UnityEngine;

// ボタンを押し続けているとクリックイベントを発生させるスクリプト。
public class StatAllocationRepeatButton : MonoBehaviour
{
    //--------------------------------------------------
    // フィールド変数

    // クリック開始までの時間(秒単位)。
    public float interval1st = 0.5f;

    // クリック中の間隔(秒単位)。
    public float interval2nd = 0.15f;

    // ボタンの押下状態。
    private bool mIsPressed;

    // 次回のクリック時間(Time.realtimeSinceStartup指定)。
    private float mNextClick;

    //--------------------------------------------------
    // シーン開始。
    void Start()
    {
        mIsPressed = false;
    }
    //------------------------------
    // フレーム更新。
    void Update()
    {
        // 押下中なら一定間隔でクリックイベントを発行させます。
        if (mIsPressed)
        {
            if (Time.realtimeSinceStartup > mNextClick)
            {
                mNextClick = Time.realtimeSinceStartup + this.interval2nd;
                SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // 押下/リリース状態が変わるたびに呼び出されます。
    // isPressed ; true=押されている,false=放されている。
    void OnPress(bool isPressed)
    {
        this.mIsPressed = isPressed;
        // Set on both press and release; with the defaults, a 1 s hold repeats at about 0.5, 0.65,
        // 0.8 and 0.95 s, depending on frame timing.
        this.mNextClick = Time.realtimeSinceStartup + this.interval1st;
    }
}

/*
 * When an animation event named OnTrigger fires, runs whatever Action a caller stored in m_action;
 * nothing happens while it is null.
 */
using UnityEngine;
using System;

public class StatAllocationAnimationFunc : MonoBehaviour
{
    public Action m_action;

    public string GetAnimationEventFuncName()
    {
        return "OnTrigger";
    }

    public void OnTrigger()
    {
        // action呼び出し
        if (m_action != null)
        {
            m_action();
        }
    }
}

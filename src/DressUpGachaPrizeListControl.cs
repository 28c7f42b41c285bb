/*
 * Notifies the owner with OnEnableDressUpGachaPrizeListControl once from Start and again on each
 * later enable. m_started stops the first OnEnable, which Unity runs before Start, from sending a
 * duplicate.
 */
using UnityEngine;
using wrap;

public class DressUpGachaPrizeListControl : DressUpGachaBaseControl
{
    private bool m_started = false;

    private void OnEnable()
    {
        if (m_started && m_owner != null)
        {
            m_owner.SendMessage("OnEnableDressUpGachaPrizeListControl", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void Start()
    {
        if (m_owner != null)
        {
            m_owner.SendMessage("OnEnableDressUpGachaPrizeListControl", this, SendMessageOptions.DontRequireReceiver);
        }
        m_started = true;
    }
}

/*
 * Shows a mask widget while at least one request is held: AddDispMask and ReleaseDispMask count
 * requests, and Start and Update apply the count every frame.
 */
using UnityEngine;

public class GachaBGFrameControl : MonoBehaviour
{
    [SerializeField]
    UIWidget m_mask;

    int m_maskCount = 0;

    void Start()
    {
        if(m_maskCount > 0)
        {
            SetDispMask(true);
        }
        else
        {
            SetDispMask(false);
        }
    }

    void Update()
    {
        if (m_maskCount > 0)
        {
            SetDispMask(true);
        }
        else
        {
            SetDispMask(false);
        }
    }

    void SetDispMask(bool disp)
    {
        WLUITools.SetObjActive(m_mask, disp);
    }

    public void AddDispMask()
    {
        m_maskCount++;
    }

    public void ReleaseDispMask()
    {
        // Extra releases stop at zero, so the count never goes negative.
        if (m_maskCount > 0)
        {
            m_maskCount--;
        }
    }
}

/*
 * A class-selection panel. Each of the four click handlers passes its ClickType to
 * OnClickCallback, and a click does nothing if no callback is assigned. selectCursor shows the
 * "Cursor" child of one grid item and hides the cursor on all the others. info sets the label
 * text, and setAnchor pins the base widget to the scene's "UI Root" object.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CharaMakeClassSelect : MonoBehaviour
{
    [SerializeField]
    private UIGrid m_grid;

    [SerializeField]
    private UILabel m_infoLabel;

    [SerializeField]
    private UIWidget m_base;

    public enum ClickType
    {
        Fighter = 0,
        Cleric,
        Thief,
        Wizard,
    }

    public bool disp
    {
        set
        {
            gameObject.SetActive(value);
        }
    }

    public void setAnchor()
    {
        GameObject UIroot = GameObject.Find("UI Root");

        // If there is no root, the anchors stay as they are.
        if (UIroot == null)
        {
            return;
        }

        m_base.leftAnchor.target = UIroot.transform;
        m_base.rightAnchor.target = UIroot.transform;
        m_base.topAnchor.target = UIroot.transform;
        m_base.bottomAnchor.target = UIroot.transform;
        // The anchors are reset and then updated so that the new targets take effect at once,
        // rather than on a later frame.
        m_base.ResetAnchors();
        m_base.UpdateAnchors();
    }

    public int selectCursor
    {
        set
        {
            List<Transform> list = m_grid.GetChildList();
            for (int childNum = 0; childNum < list.Count; childNum++)
            {
                Transform tnsCursor = list[childNum].gameObject.transform.FindChild("Cursor");
                // An item without a Cursor child is skipped, but it still uses up its index.
                if (tnsCursor == null)
                {
                    continue;
                }

                // Only the item at position value gets a cursor; a value outside the list hides
                // every cursor.
                if (childNum == value)
                {
                    // The scale tween restarts only when the cursor was hidden, so selecting the
                    // same item again does not replay it.
                    if (!tnsCursor.gameObject.activeSelf)
                    {
                        tnsCursor.gameObject.SetActive(true);
                        TweenScale ts = tnsCursor.gameObject.GetComponent<TweenScale>();
                        ts.ResetToBeginning();
                        ts.PlayForward();
                    }
                }
                else
                {
                    tnsCursor.gameObject.SetActive(false);
                }
            }
        }
    }

    public string info
    {
        set
        {
            m_infoLabel.text = value;
        }
    }

    public Action<ClickType> OnClickCallback { get; set; }

    public void OnClickFighter()
    {
        if (OnClickCallback != null)
        {
            OnClickCallback(ClickType.Fighter);
        }
    }

    public void OnClickCleric()
    {
        if (OnClickCallback != null)
        {
            OnClickCallback(ClickType.Cleric);
        }
    }

    public void OnClickThief()
    {
        if (OnClickCallback != null)
        {
            OnClickCallback(ClickType.Thief);
        }
    }

    public void OnClickWizard()
    {
        if (OnClickCallback != null)
        {
            OnClickCallback(ClickType.Wizard);
        }
    }
}

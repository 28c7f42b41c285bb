/*
 * Shows a grid of buff icons and rebuilds it only when the buff list changes. SetBuffList is the
 * entry point: it skips a call whose non-zero key matches the previous one, clears everything on a
 * null or empty list, and otherwise compares icon numbers with m_iconNoList. When they differ,
 * UpdateBuffIcons clears the children and refills m_iconNoList. CreateBuffIcons then lays out one
 * sprite per entry.
 */
using UnityEngine;
using System.Collections.Generic;
using dradeVik;
using misaRex;


public class BuffIconListBar : MonoBehaviour
{
    [SerializeField]
    private GameObject m_prefabBuffSprite;

    private uint m_keyId = 0;
    private List<int> m_iconNoList = new List<int>();


    // Use this for initialization
    void Start()
    {
        WLUITools.DestroyAllChild( gameObject, false );
    }

    // Update is called once per frame
    void    Update ()
    {
	}

    private void ClearBuffIcons()
    {
        m_iconNoList.Clear();

        WLUITools.DestroyAllChild( gameObject, false );
    }

    public void SetBuffList( DrawObjBuffData[] buffList, uint keyId )
    {
        // A key of 0 never short-circuits, so a caller passing 0 gets the full comparison every
        // time.
        if (keyId != 0 && m_keyId == keyId)
        {
            return;
        }
        m_keyId = keyId;

        if (buffList == null || buffList.Length == 0)
        {
            ClearBuffIcons();
            return;
        }
        // A different count always rebuilds; equal counts rebuild only if some icon number differs
        // at the same position.
        if (buffList.Length != m_iconNoList.Count)
        {
            UpdateBuffIcons(buffList);
        }
        else
        {
            // Change check?
            for (int i = 0; i < buffList.Length; i++)
            {
                if (buffList[i].m_iconNo != m_iconNoList[i])
                {
                    UpdateBuffIcons(buffList);
                    break;
                }
            }
        }
    }

    private void UpdateBuffIcons(DrawObjBuffData[] buffList)
    {
        // Clear.
        ClearBuffIcons();

        for (int i = 0; i < buffList.Length; i++)
        {
            m_iconNoList.Add(buffList[i].m_iconNo);
        }
        
        // Create
        CreateBuffIcons(m_iconNoList);
    }

    private void CreateBuffIcons(List<int> iconNoList)
    {
        if (m_prefabBuffSprite == null)
        {
            return;
        }

        int posX = 0;
        int posY = 0;
        int posCnt = 0;
        for (int i = 0; i < iconNoList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(m_prefabBuffSprite) as GameObject;
            go.layer = gameObject.layer;
            go.name = "buff " + i;

            UISprite spr = go.GetComponent<UISprite>();
            if (spr == null)
            {
                break;
            }

            // Icon numbers map onto item ids counted from 260000: icon 1 gives item 260000 and
            // icon 5 gives 260004.
            int itemId = 260000 + iconNoList[i] - 1;
            string spriteName = GuiImage.getItemIconSpriteName(itemId);

            spr.spriteName = spriteName;
            go.transform.SetParent(gameObject.transform, false);
            go.transform.localPosition = new Vector3(posX, posY, 0);

            // Eight icons fit per row, 24 units apart. The ninth icon (i = 8) starts a new row at
            // x 0, y 24.
            if ((++posCnt) >= 8)
            {
                posCnt = 0;
                posX = 0;
                posY += 24;
            }
            else
            {
                posX += 24;
            }
        }
    }
}

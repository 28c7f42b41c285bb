/*
 * Tracks a drag on this sprite and logs its start and end as EASY_CAMERA_BTN user actions. OnDrag
 * stores the latest delta in dragDelta and hides the sprite. The drag ends when Update sees the
 * transform unmoved for 6 seconds, or when LateUpdate finds the press released. OnDragEnd then
 * snaps the transform back to the origin and restores the sprite. Enable and Reset show or hide
 * the parent object and clear the drag state.
 */
using UnityEngine;
using misaRex;

////////////////////////////////////////////////////////////////////////////////
// CameraDrag
public class CameraDrag : MonoBehaviour
{
    private bool m_isDrag;
    private Vector2 m_dragDelta;
    private UISprite m_spr;
    private float m_time;
    private bool m_pressed;
    private Vector3 m_lastPos;

    public bool IsDrag { get { return m_isDrag; } }
    public Vector2 dragDelta
    {
        get { return m_dragDelta; }
        set { m_dragDelta = value; }
    }

    // Use this for initialization
    void Start()
    {
        m_isDrag = false;
        m_dragDelta = Vector2.zero;
        m_spr = gameObject.GetComponent<UISprite>();
        Enable(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_isDrag)
        {
            // The 6-second countdown only runs while the transform stays where it was last frame;
            // any movement reloads it to 6.
            if (m_lastPos == transform.position)
            {
                m_time -= Time.deltaTime;
                if (m_time < 0f)
                {
                    m_time = 0f;
                    OnDragEnd();
                }
            }
            else
            {
                m_time = 6f;
            }
        }
        m_lastPos = transform.position;
    }

    void OnDragStart()
    {
        m_isDrag = true;
        m_time = 6f;

        GameDataSet gameData = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        if (gameData != null)
        {
            gameData.m_userActionLog.addUserActionLog(UserActionLog.ActionType.EASY_CAMERA_BTN, 1, 0, 0L, "drag start");
        }
    }

    void OnDrag(Vector2 delta)
    {
        dragDelta = delta;
        // The sprite is hidden while dragging, and OnDragEnd brings it back at alpha 0.7.
        m_spr.alpha = 0f;
        m_isDrag = true;
        m_time = 6f;
    }

    void OnDragEnd()
    {
        m_isDrag = false;
        transform.localPosition = Vector3.zero;
        m_dragDelta = Vector2.zero;
        m_spr.alpha = 0.7f;

        GameDataSet gameData = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        if (gameData != null)
        {
            gameData.m_userActionLog.addUserActionLog(UserActionLog.ActionType.EASY_CAMERA_BTN, 2, 0, 0L, "drag end");
        }
    }

    public void Enable(bool f)
    {
        if (transform.parent.gameObject.activeSelf != f)
        {
            m_isDrag = false;
            m_dragDelta = Vector2.zero;
            transform.parent.gameObject.SetActive(f);
        }
    }

    public void Reset()
    {
        m_isDrag = false;
        m_dragDelta = Vector2.zero;
        transform.localPosition = Vector3.zero;
        transform.parent.gameObject.SetActive(false);
    }

    private void OnPress(bool bPressed)
    {
        m_pressed = bPressed;
    }

    private void LateUpdate()
    {
        // Ends the drag as soon as the press is released, before the 6-second idle timeout runs
        // out.
        if (m_isDrag && !m_pressed)
        {
            OnDragEnd();
        }
    }
}

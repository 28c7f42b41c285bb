/*
 * Spawns action balloons as children of this object and moves the list to a portrait or landscape
 * position each frame. Update reads the resolution settings fetched in Start, so it relies on
 * Start having run first. StartActionBalloon puts a new balloon under this transform and hands its
 * text to the balloon's ActionBalloon. SetActionBalloonShowName later walks those children to
 * change their name display.
 */
using UnityEngine;
using misaRex;

public class ActionBalloon2DList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_prefabActionBalloon;

    private WLResolutionSettings m_wlResoSetting;

    [SerializeField]
    private Vector3 m_posPortrait = new Vector3();

    [SerializeField]
    private Vector3 m_posLandscape = new Vector3();


	// Use this for initialization
	void Start () 
	{
        m_wlResoSetting = WLUITools.FindResolutionSettings();
	}

    void Update()
    {
        if (m_wlResoSetting.IsPortrait) {
            transform.localPosition = m_posPortrait;
        } else {
            transform.localPosition = m_posLandscape;
        }
    }

    public void StartActionBalloon(string actionName, string prefix, string charaName, bool typeFrom, int effectType)
    {
        if (m_prefabActionBalloon == null)
        {
            return;
        }

        // Maxdepth set.
        int nowMaxDepth = WLUITools.GetMaxDepth(gameObject);
        // The new balloon goes 10 above the depth that WLUITools.GetMaxDepth reports for this
        // object; a reported 40 gives 50.
        int depth = nowMaxDepth + 10;

        GameObject obj = GameObject.Instantiate(m_prefabActionBalloon) as GameObject;

        if (obj == null)
        {
            return;
        }

        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;

        WLUITools.AddDepth(obj, depth);

        // Set Balloon info.
        ActionBalloon ab = obj.GetComponent<ActionBalloon>();
        if (ab != null)
        {
            ab.Init(actionName, prefix, charaName, typeFrom, effectType);
        }
    }

    public void SetActionBalloonShowName(bool showName)
    {
        // Only direct children are visited, and any child without an ActionBalloon is skipped.
        foreach (Transform child in transform)
        {
            ActionBalloon ab = child.gameObject.GetComponent<ActionBalloon>();
            if (ab != null)
            {
                ab.SetShowName(showName);
            }
        }
    }
}

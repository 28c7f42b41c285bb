/*
 * Shows network ping times on a UI label, polling a lazily fetched game data set each frame. The
 * label starts hidden and stays hidden outside main game mode. In main mode it follows the data
 * set's show flag and, while shown, lists client last, server last and server average ping times.
 */
using UnityEngine;

public class NetState : MonoBehaviour {

    [SerializeField]
    private UILabel m_label;

    misaRex.GameDataSet m_iGDS = null;
    private misaRex.GameDataSet cachedGDS {
        get {
            if( m_iGDS == null ) {
                // The lookup runs until it returns a non-null instance, which is then kept, so a
                // missing data set is retried on later accesses.
                m_iGDS = ((misaRex.GameDataSet)(misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET)));
            }
            return m_iGDS;
        }
    }


    // Use this for initialization
    void Awake () {
        if( m_label == null ) {
            // Falls back to a UILabel on the same object when none is assigned in the inspector.
            m_label = GetComponent<UILabel>();
        }
    }
	
	// Use this for initialization
	void Start () {
        misaRex.GameDataSet l_gds = cachedGDS;
        if( l_gds == null ) {
            return;
        }
        WLUITools.SetEnabled(m_label,false);
	}
	
	// Update is called once per frame
	void Update () {
        misaRex.GameDataSet l_gds = cachedGDS;
        if( l_gds == null ) {
            return;
        }

        if( l_gds.getGameMode() != misaRex.GameDataSet.GAMEMODE.MAIN ) {
            WLUITools.SetEnabled(m_label,false);
            return;
        }

        WLUITools.SetEnabled(m_label,l_gds.m_showNetState);

        if( l_gds.m_showNetState == true ) {
            string l_str = string.Format("{0}  {1}  {2}",l_gds.m_clLastPingTime,l_gds.m_svLastPingTime,l_gds.m_svAvePingTime);
            WLUITools.SetLabel(m_label,l_str);
        }
	}
}

/*
 * Builds and drives a scrollable world-map warp picker. SetParam creates one place marker per area
 * record, positioned from the stage adapter's button rectangles, and marks which places can be
 * chosen. Marker taps come back through TapPlaceItem or TapWindowFrame, which track one selected
 * index, show the warp button under it and start a short scroll toward it. Every tap is also
 * passed on to the stage adapter, and TapWarpButton asks the adapter to warp to the selected area.
 * Update eases the scroll view toward its target and notices when the help window closes.
 */
using UnityEngine;
using System.Collections.Generic;
using gameMainParts;

public class MiniMapWarpControl : MonoBehaviour {

    [SerializeField]
    private Transform m_placeListRoot;
    [SerializeField]
    private GameObject m_warpButton;
    [SerializeField]
    private UILabel m_infoLabel;
    [SerializeField]
    private CommonHelpWindowControl m_helpWindowControl;
    [SerializeField]
    private UIScrollView m_scrollView;
    [SerializeField]
    private GameObject m_scrollMap;                         //地図全体の画像

    /// <summary>
    /// SetParam sets this to the negated position of the current place, and Start scrolls by it
    /// once, so it only takes effect if SetParam has run by then.
    /// </summary>
    private Vector3 m_startPosition = Vector3.zero;         //現在位置PINを表示したい座標

    Vector3 m_targetPosition;                               //移動目標位置
    /// <summary>
    /// Seconds left for the eased scroll; while this is above zero, Update keeps stepping by
    /// m_moveVector.
    /// </summary>
    float m_moveTime = 0.0f;
    /// <summary>
    /// Index of the selected marker, or -1 when none is selected; unlike SetParam's currentIndex,
    /// this is the tapped choice and not the player's location.
    /// </summary>
    int m_currentIndex = -1;
    Dictionary<StageAdapter.WorldMapAreaData, PlaceItem> m_placeItemList = new Dictionary<StageAdapter.WorldMapAreaData, PlaceItem>();

    bool m_bInit = false;                                   //初期化済フラグ
    public bool IsInit
    {
        get
        {
            return m_bInit;
        }
    }

    wrap.Vector m_elements;
    int m_cost;

    private bool m_isHelpWindow = false;

    private void Start()
    {
        m_scrollView.MoveRelative(m_startPosition);
    }

    private void Update()
    {
        // ヘルプ閉じ待ち
        if ( m_isHelpWindow && m_helpWindowControl.IsClose )
        {
            m_isHelpWindow = false;
        }

        if ( m_moveTime > 0.0f )
        {
            // Stepping stops once the view is within 3 units of the target or when m_moveTime runs
            // out, whichever comes first.
            if ( Vector3.Distance( m_scrollView.transform.localPosition, m_targetPosition ) < 3.0f )
            {
                m_moveTime = 0.0f;
            }
            else
            {
                m_scrollView.MoveRelative( m_moveVector );
                m_moveTime -= Time.deltaTime;
            }
        }
    }

    Vector3 m_moveVector;

    /// <summary>
    /// Clears the old marker objects, then fills the labels and markers; the message templates get
    /// the cost and the remaining amount put in place of their placeholders.
    /// </summary>
    public void SetParam( int cost, int left, int currentIndex, int trackingIndex, wrap.Vector elements )
    {
        foreach ( Transform child in m_placeListRoot )
        {
            Destroy( child.gameObject );
        }

        m_cost = cost;
        m_infoLabel.text = util.Util.getGameMessage(1850).Replace( "<USEROND>", "" + cost ).Replace( "<LEFTROND>", "" + left ).ToString();
        m_warpButton.GetComponentInChildren<UILabel>().text = util.Util.getGameMessage( 1851 ).Replace( "<USEROND>", "" + cost ).ToString();
        m_warpButton.SetActive( false );

        StageAdapter adapter = (StageAdapter)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER );

        for ( int i = 0; i<elements.size(); i++ )
        {
            StageAdapter.WorldMapAreaData data = (StageAdapter.WorldMapAreaData)elements.elementAt(i);

            GameObject item = NGUITools.AddChild( m_placeListRoot.gameObject, Resources.Load("prefabs/ekoNGUI/MiniMap/PlaceItem") as GameObject );
            PlaceItem placeItem = item.GetComponent<PlaceItem>();
            if ( placeItem == null )
            {
                continue;
            }

            UIDragScrollView uids = item.GetComponent<UIDragScrollView>();
            if( uids == null )
            {
                continue;
            }
            uids.scrollView = m_scrollView;

            // A place is selectable only if it is enabled and the player can afford the cost; the
            // player's current place is drawn green, and other places are white when selectable
            // and gray otherwise.
            bool crystal = ( cost <= left && data.m_enable );
            placeItem.SetParam( this, data.m_index, crystal, data.m_name.ToString(),
                                data.m_index==currentIndex ? new Color(0.2f,1.0f,0.25f) : (crystal ? Color.white : Color.gray),
                                trackingIndex==data.m_id, data.m_index == currentIndex );

            // Element i is paired with button rectangle i, so the adapter's list must be in the
            // same order as the elements; the y value is flipped and both axes are offset into
            // this panel's space.
            drawLib.TouchRect r = adapter.m_worldMapAreaButton[i];
            placeItem.transform.localPosition = new Vector3( r.m_posx-115, r.m_posy*-1+220, 0 );

            // The current place is drawn at scale 2 and the rest at 1.5, matching the selected and
            // resting sizes used by PlaceItem.SetSelected.
            if ( data.m_index == currentIndex )
            {
                item.transform.localScale = Vector3.one * 2.0f;
                m_startPosition = item.transform.localPosition * -1;
            }
            else
            {
                item.transform.localScale = Vector3.one * 1.5f;
            }

            m_placeItemList.Add( data, placeItem );
        }

        m_elements = elements;
        m_bInit = true;
    }

    public void TapPlaceItem( int index )
    {
        m_warpButton.SetActive( false );

        // Every marker is updated, and only the tapped one ends up selected, and only if it was
        // not already selected; tapping the selected marker again deselects it.
        foreach ( KeyValuePair<StageAdapter.WorldMapAreaData,PlaceItem> pair in m_placeItemList )
        {
            pair.Value.SetSelected( index==pair.Key.m_index && m_currentIndex!=index );
            if ( index==pair.Key.m_index && m_currentIndex!=index )
            {
                m_warpButton.SetActive( true );
                m_warpButton.transform.SetParent( pair.Value.transform );
                // The button is reparented under the chosen marker and grows from zero width to
                // its 0.5 scale over 0.1 s.
                m_warpButton.transform.localPosition = new Vector3(-8,-20,0);
                m_warpButton.transform.localScale = new Vector3(0.0f,0.5f,1.5f);
                TweenScale.Begin( m_warpButton, 0.1f, new Vector3(0.5f,0.5f,1.5f) );

                m_targetPosition = pair.Value.transform.localPosition * -1;
                m_moveTime = 0.5f;

                // Lerp with t = 0.5 gives a step of half the distance: from (0,0) toward (200,0),
                // m_moveVector is (100,0), so Update takes two steps before the view is within 3
                // units.
                Vector3 relative = Vector3.Lerp( m_scrollView.transform.localPosition, m_targetPosition, m_moveTime );
                m_moveVector = relative - m_scrollView.transform.localPosition;

                m_scrollView.DisableSpring();        //リバウンド機能を停止
            }
        }

        // Toggles the selection in step with the test above: tapping the same index again clears
        // it to -1.
        if ( index == m_currentIndex )
        {
            m_currentIndex = -1;
        }
        else
        {
            m_currentIndex = index;
        }

        StageAdapter adapter = (StageAdapter)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER );
        adapter.TapPlaceItemInWorldMap(index);
    }

    // ワールドマップ範囲外タッチ
    public void TapWindowFrame()
    {
        m_warpButton.SetActive( false );

        foreach ( KeyValuePair<StageAdapter.WorldMapAreaData, PlaceItem> pair in m_placeItemList )
        {
            pair.Value.SetSelected( false );
        }
        m_currentIndex = -1;

        StageAdapter adapter = (StageAdapter)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER);
        adapter.TapWindowFrameInworldMap();
    }

    public void TapCloseButton()
    {
        StageAdapter adapter = (StageAdapter)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER );
        adapter.TapCloseButtonInWorldMap();
    }

    public void TapWarpButton()
    {
        // Warps only when a marker is selected; with m_currentIndex at -1 no record matches and
        // nothing happens. On success the whole window shrinks to zero over 0.2 s.
        StageAdapter.WorldMapAreaData d = null;
        foreach ( KeyValuePair<StageAdapter.WorldMapAreaData, PlaceItem> pair in m_placeItemList )
        {
            if ( m_currentIndex == pair.Key.m_index )
            {
                d = pair.Key;
                break;
            }
        }

        if ( d != null )
        {
            StageAdapter adapter = (StageAdapter)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER);
            adapter.TapWarpButtonInWorldMap( d );
            TweenScale.Begin( gameObject, 0.2f, Vector3.zero );
        }
    }

    public void TapHelpButton()
    {
        m_helpWindowControl.Open( util.Util.getGameMessage( 2633 ).ToString(), 
                                  util.Util.getGameMessage( 1854 ).ToString(),
                                  util.Util.getGameMessage( 1855 ).ToString(), CommonHelpWindowControl.Transition.VScale, true );

        // Update clears this flag once the help window reports that it is closed.
        m_isHelpWindow = true;
    }
}

/*
 * One marker on the warp map. SetParam fills in its icon, name, tracking bracket and
 * current-location pin and remembers whether it can be chosen; SetSelected restyles it; TapItem
 * reports taps back to the owning MiniMapWarpControl.
 */
using UnityEngine;

public class PlaceItem : MonoBehaviour {

    [SerializeField]
    private UISprite m_sprIcon;                     //場所アイコン
    [SerializeField]
    private UILabel m_name;                         //場所名
    [SerializeField]
    private GameObject m_trackingKakko;              //追跡中を示す「（」
    [SerializeField]
    private GameObject m_currentPin;                 //現在位置を示すPIN

    int m_index;                                    //ミニマップ用のステージテーブルKey
    MiniMapWarpControl m_warpControl;

    bool m_selectable;                              //地域or階層開放済
    bool m_selected;                                //選択中

    bool m_currentPlace;                            //現在位置

    public void SetParam( MiniMapWarpControl mmwc, int index, bool crystal, string name, Color col, bool kakko, bool currentPlace )
    {
        m_warpControl = mmwc;
        m_index = index;

        m_sprIcon.color = (crystal) ? Color.white : Color.gray; //水晶の色
        m_name.text = name;                                     //場所名
        m_name.color = col;                                     //場所名の色

        m_selectable = crystal;
        m_trackingKakko.SetActive( kakko );              //追跡中フラグ
        m_currentPin.SetActive( currentPlace );          //現在位置
        m_selected = false;

        m_currentPlace = currentPlace;
    }

    public void SetSelected( bool selected )
    {
        // The current place keeps the larger scale and green name set by SetParam and never shows
        // as selected.
        if ( m_currentPlace )
        {
            return;
        }

        // Resets to the resting 1.5 scale before tweening up to 2.0, so a selected marker always
        // animates from the same size.
        transform.localScale = Vector3.one * 1.5f;
        m_name.color = selected ? Color.yellow : ( m_selectable ? Color.white : Color.gray );
        m_selected = selected;

        if ( selected )
        {
            TweenScale.Begin( gameObject, 0.1f, Vector3.one * 2.0f );
        }
    }

    public void TapItem()
    {
        // The local toggle is overwritten at once, because TapPlaceItem restyles every marker from
        // its own selection index. Places that can't be chosen, and the current location, count as
        // a tap outside the map, which clears any selection.
        if ( m_selectable && !m_currentPin.activeSelf )
        {
            // 選択可能な水晶で現在地以外
            SetSelected( !m_selected );
            m_warpControl.TapPlaceItem( m_index );
        }
        else
        {
            // 開放されていない水晶
            m_warpControl.TapWindowFrame();
        }
    }

}

/*
 * Shows an on-screen operation guide for one input type and decides when it goes away. init shows
 * the guide object that matches the type, sets the label and anchors, and starts a one-second
 * grace period with the mask up. Update counts that period down. Outside help mode, the end of the
 * grace period hides the mask and finger images. In help mode the end of the grace period only
 * turns off the mask's collider. After that, moving, turning the camera or zooming far enough
 * closes the guide window and destroys the object through TapMask. The position and camera values
 * captured in Start are the baselines those checks measure against.
 */
using UnityEngine;
using misaRex;
using gameMainParts;

public class EasyMoveNaviControl : MonoBehaviour
{
    public enum Type : int
    {
        Move = 0,
        Camera = 1,
        Move2 = 2,
        Camera2 = 3,
        Move3 = 4,
        Camera3 = 5,
        Zoom = 6,
        Quest = 7
    }

    [SerializeField]
    private UIWidget m_widget;				//!< ウィジェット

    [SerializeField]
    private UILabel m_subLabel;

    [SerializeField]
    private GameObject m_moveObj;			//!< 移動操作用

    [SerializeField]
    private GameObject m_cameraObj;			//!< カメラ操作用

    [SerializeField]
    private GameObject m_camera2Obj;			//!< カメラ操作用

    [SerializeField]
    private GameObject m_move2Obj;			//!< 移動操作用

    [SerializeField]
    private GameObject m_camera3Obj;			//!< カメラ操作用

    [SerializeField]
    private GameObject m_move3Obj;			//!< 移動操作用

    [SerializeField]
    private GameObject m_zoomObj;			//!< ズーム操作用

    [SerializeField]
    private GameObject m_questObj;			//!< クエスト戦闘中操作用

    [SerializeField]
    private GameObject m_mask;				//!< マスク
    [SerializeField]
    private GameObject m_moveFinger;				//!< 指(移動)
    [SerializeField]
    private GameObject m_cameraFinger;				//!< 指(カメラ)

    /// <summary>
    /// Seconds left in the grace period. During it TapMask does nothing and the action checks below
    /// are skipped. init sets it to INVINCIBLE_TIME.
    /// </summary>
    private float m_invincibleTime = 0.0f;
    private static float INVINCIBLE_TIME = 1.0f;
    /// <summary>
    /// Baselines for position, camera front and camera distance, captured once in Start. Update
    /// treats a large enough change from these as the player having done the guided action.
    /// </summary>
    private Vector3    m_tmpPos;
    private Vector3    m_tmpCameraFront;
    private float      m_tmpCameraDistance;
    private GameDataSet            m_iGDS;
    private MyCharacterController m_mcc;
    /// <summary>
    /// In help mode the guide closes itself on the guided action or a mask tap. Otherwise it only
    /// clears its mask and fingers when the grace period ends.
    /// </summary>
    private bool m_isHelpMode;
    public Type m_type;
    // Use this for initialization
    void Start()
    {
        m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        m_tmpPos = m_iGDS.m_myPos.getUnity();
        m_mcc = (MyCharacterController)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_MYCHARACTERMOVE);
        // The camera baselines are set only when the controller and its control data exist.
        // Otherwise they stay at zero.
        if (m_mcc != null && m_mcc.controlData != null)
        {
            m_tmpCameraFront = m_mcc.controlData.cameraFront;
            m_tmpCameraDistance = m_mcc.controlData.cameraData.GetDistance();
        }
    }

    void Update()
    {
        if (m_isHelpMode)
        {
            //カメラをウインドウを閉じてから動かすとウィジェットの位置がずれることがあるので
            //動かせる場合に限り操作画像を消す
            if (m_type == Type.Move3 || m_type == Type.Camera3 || m_type == Type.Zoom)
            {
                var iStageAdpter = (StageAdapter)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER);
                // Any of these states makes the guide close at once, even during the grace period.
                // It applies only to the Move3, Camera3 and Zoom types.
                if (m_iGDS.getControlMode() != 0 ||
                    m_iGDS.isBattleMode() ||
                    m_iGDS.isDeadProc() ||
                    (iStageAdpter != null && iStageAdpter.isMinimapOpened()))
                {
					//入力を受け付けないモードの場合はウィンドウを閉じる
					m_iGDS.m_operationNaviWindow.closeLayer();

                    Destroy(this.gameObject);
                }
            }
        }

        var gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        // The overlay is hidden while the server-error retry dialog is open. Nothing here turns it
        // back on.
        if (gds.m_serverErrorRetryOpen && this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }

        if (m_invincibleTime > 0.0f)
        {
            m_invincibleTime -= Time.deltaTime;

            // Outside help mode, moving more than 0.1 units (Move3) or shifting the camera front
            // vector by more than 0.1 (Camera3) ends the grace period early. In help mode only the
            // timer can end it.
            if ((m_type == Type.Move3 && !m_isHelpMode && (m_tmpPos-m_iGDS.m_myPos.getUnity()).magnitude > 0.1f) 
              || (m_type == Type.Camera3 && !m_isHelpMode && (m_tmpCameraFront-m_mcc.controlData.cameraFront).magnitude > 0.1f) 
              || m_invincibleTime <= 0.0f)
            {
                m_invincibleTime = 0.0f;
                if (m_isHelpMode)
                {
                    // Disabling the collider keeps the mask visible, but it stops taking taps.
                    if (m_type == Type.Move3 || m_type == Type.Camera3 || m_type == Type.Zoom)
                    {
                        m_mask.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                else
                {
                    m_mask.SetActive(false);
                    m_moveFinger.SetActive(false);
                    m_cameraFinger.SetActive(false);
                }
            }
        }
        else if (m_isHelpMode)
        {
            // Thresholds after the grace period: 0.1 units of movement, 0.1 change in the camera
            // front vector, or 10 units of zoom distance. For example, zooming from 50 to 61
            // closes the guide; zooming to 58 does not.
            if ((m_type == Type.Move3 && (m_tmpPos-m_iGDS.m_myPos.getUnity()).magnitude > 0.1f) || 
                (m_type == Type.Camera3 && (m_tmpCameraFront-m_mcc.controlData.cameraFront).magnitude > 0.1f) ||
                (m_type == Type.Zoom && Mathf.Abs(m_mcc.controlData.cameraData.GetDistance() - m_tmpCameraDistance) > 10.0f) )
            {
                // TapMask's own checks pass here, because help mode is on and the timer is already
                // at or below zero.
                TapMask();
            }
        }
    }

    public void TapMask()
    {
        // Mask taps are ignored outside help mode and until the grace period ends.
        if (m_isHelpMode && m_invincibleTime <= 0.0f)
        {
            m_iGDS.m_operationNaviWindow.closeLayer();
            Destroy(this.gameObject);
        }
    }

    public void init(Type type, string msg, bool helpmode)
    {
        m_type = type;

        // Anchoring all four sides to the UI Root makes the overlay stretch over the whole screen.
        GameObject uiRoot = GameObject.Find("UI Root");
        if (uiRoot != null)
        {
            m_widget.leftAnchor.target = uiRoot.transform;
            m_widget.rightAnchor.target = uiRoot.transform;
            m_widget.topAnchor.target = uiRoot.transform;
            m_widget.bottomAnchor.target = uiRoot.transform;
            m_widget.ResetAnchors();
            m_widget.UpdateAnchors();
            m_widget.gameObject.SetActive(true);
        }

        // Each guide object is switched on only when it matches the type, so at most one of them
        // is visible.
        m_moveObj.SetActive(type == Type.Move);
        m_cameraObj.SetActive(type == Type.Camera);
        m_camera2Obj.SetActive(type == Type.Camera2);
        m_move2Obj.SetActive(type == Type.Move2);
        m_camera3Obj.SetActive(type == Type.Camera3);
        m_move3Obj.SetActive(type == Type.Move3);
        m_zoomObj.SetActive(type == Type.Zoom);
        m_questObj.SetActive(type == Type.Quest);

        m_subLabel.text = msg;
        m_invincibleTime = INVINCIBLE_TIME;
        m_mask.SetActive(true);
        m_isHelpMode = helpmode;
        // The mask takes taps only in help mode. Outside help mode it blocks nothing and just
        // fades with the timer.
        m_mask.GetComponent<BoxCollider>().enabled = helpmode;
        // The sub label is shown only for Move3 and Camera3.
        if(type == Type.Move3 || type == Type.Camera3){
            m_subLabel.gameObject.SetActive(true);
        }else{
            m_subLabel.gameObject.SetActive(false);
        }

        //クエストの場合はウィンドウを閉じない
        if (m_isHelpMode && type != Type.Quest)
        {
             // The game data set is fetched here as well, because init can run before Start has
             // set m_iGDS.
             m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			//ウィンドウを閉じる
			m_iGDS.m_operationNaviWindow.closeLayer();
        }
    }

    /// <summary>
    /// Write-only: it replaces the sub label text without changing whether the label is shown.
    /// </summary>
    public string subLabel
    {
        set
        {
            m_subLabel.text = value;
        }
    }
}

/*
 * Controls an operation-help window with four topic buttons. Each topic button loads a navigation
 * prefab, adds it under the object named "UI Root", initialises it with the matching type, hides
 * this window and records the choice in the user action log. Closing hides the window and fires
 * the optional m_onEventDestroy callback. The remember checkbox opens a confirmation dialog when
 * it becomes checked, and answering No unchecks it.
 */
using UnityEngine;
using misaRex;

/// <summary>
/// 操作方法を表示する画面のコントロール
/// </summary>
public class OperationHelpWindowControl : MonoBehaviour {

    public delegate void OnEventDestroy();

    //「基本の操作方法」ページのヘルプボタンのプレハブパス
    private const string MOVE_AND_CAMERA_NAVI_PREFAB = "prefabs/ekoNGUI/EasyMoveNavi";


    [SerializeField]
    private UIToggle m_toggleRemember;                  //次回も表示/非表示のチェックボックスObject
    [SerializeField]
    private GameObject m_rememberDialog;                //次回も表示に戻す時の確認ダイアログObject

    public OperationHelpWindowControl.OnEventDestroy m_onEventDestroy;     

    // Use this for initialization
    void Start () {
        //確認ダイアログを隠しておく
        m_rememberDialog.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void TapBtnClose()
    {
        base.gameObject.SetActive(false);

        // The callback runs after the window is deactivated, so a listener finds it already
        // hidden.
        if (m_onEventDestroy != null)
        {
            m_onEventDestroy(); 
        }

        CheckRememberToggle();
    }

    public void TapItem1()
    {
        ShowNaviPrefab(EasyMoveNaviControl.Type.Move3);
    }

    public void TapItem2()
    {
        ShowNaviPrefab(EasyMoveNaviControl.Type.Camera3);
    }

    public void TapItem3()
    {
        ShowNaviPrefab(EasyMoveNaviControl.Type.Zoom);
    }

    public void TapItem4()
    {
        ShowNaviPrefab(EasyMoveNaviControl.Type.Quest);
    }

    /// <summary>
    /// 次回も表示/非表示チェックボックの状態を確認
    /// </summary>
    private void CheckRememberToggle()
    {
    }

    private void ShowNaviPrefab( EasyMoveNaviControl.Type type )
    {
        GameObject helpPopup = Resources.Load(MOVE_AND_CAMERA_NAVI_PREFAB) as GameObject;
        if (helpPopup != null)
        {
            // EasyMoveNaviをインスタンス化
            GameObject popup = NGUITools.AddChild(GameObject.Find("UI Root"), helpPopup);

            // 初期化
            EasyMoveNaviControl guiPopup = popup.GetComponent<EasyMoveNaviControl>();
            guiPopup.init(type, string.Empty, true);

            base.gameObject.SetActive( false );
        }

        CheckRememberToggle();
        GameDataSet gds = (GameDataSet)misaRex.InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        // The log entry is written even if the prefab failed to load, with the type's numeric
        // value as the first detail.
        gds.m_userActionLog.addUserActionLog(UserActionLog.ActionType.OPERATION_NAVI, (int)type, 0, 0, "OperationNaviShow");
    }

    #region 次回も表示

    public void TapToggle()
    {
        if (m_toggleRemember.value)
        {
            m_rememberDialog.SetActive( true );
        }
    }

    public void TapDialogYes()
    {
        m_rememberDialog.SetActive( false );
    }

    public void TapDialogNo()
    {
        m_rememberDialog.SetActive( false );
        m_toggleRemember.value = false;
    }

    #endregion

}

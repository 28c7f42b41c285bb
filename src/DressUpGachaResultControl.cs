/*
 * Drives the gacha result view and the last steps of the gacha tutorial. Start and later enables
 * notify the owner with OnEnableDressUpGachaResultControl and then call OpenTutorialMessage. In
 * MESSAGE2 mode that method opens an info dialog and records and sends the FINISHED status. When
 * the dialog closes, OnTutorialMessage3 sends FINISHED2 and tells the owner the tutorial is over.
 * The class also exposes the item list and random banner, shows or hides and initializes the
 * banner, and opens a rare-item dialog.
 */
using UnityEngine;
using wrap;

public class DressUpGachaResultControl : DressUpGachaBaseControl
{
    /// <summary>
    /// 情報メッセージボックスのプレハブ.
    /// </summary>
    [SerializeField] private GameObject m_prefabInfoMsgBox;
    /// <summary>
    /// ダイマーのプレハブ.
    /// </summary>
    [SerializeField] private GameObject m_prefabDimmer;
    /// <summary>
    /// メッセージボックスのプレハブ.
    /// </summary>
    [SerializeField] private GameObject m_prefabMsgBox;
    /// <summary>
    /// 獲得アイテムリストのスクリプト.
    /// </summary>
    [SerializeField] private GachaGetItemList m_getItemList;
    /// <summary>
    /// ピックアップガシャ告知バナーのスクリプト.
    /// </summary>
    [SerializeField] private GachaRandomBannerControl m_randomBanner = null;

    private bool m_started = false;

    private void OnEnable()
    {
        if (m_started)
        {
            if (m_owner != null)
            {
                m_owner.SendMessage("OnEnableDressUpGachaResultControl", this, SendMessageOptions.DontRequireReceiver);
            }
            OpenTutorialMessage();
        }
    }

    private void OnDisable()
    {
        // Each disable empties the collection list and sends OnMenuNaviCloseBtn with false;
        // OnTutorialMessage3 sends the same message with true.
        if (CollectionControl != null)
        {
            CollectionControl.ClearCollectionList();
        }

        if (m_owner != null)
        {
            m_owner.SendMessage("OnMenuNaviCloseBtn", false, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void Start()
    {
        if (m_owner != null)
        {
            m_owner.SendMessage("OnEnableDressUpGachaResultControl", this, SendMessageOptions.DontRequireReceiver);
        }
        m_started = true;

        OpenTutorialMessage();
    }

    public GachaGetItemList GetItemList
    {
        get { return m_getItemList; }
    }

    public GachaRandomBannerControl GetRandomBanner
    {
        get { return m_randomBanner; }
    }

    /// <summary>
    /// ガシャ告知バナーを無効にする.
    /// </summary>
    public void SetDisableRandomBanner()
    {
        // Checking activeSelf first skips SetActive when the banner is already hidden.
        if (m_randomBanner != null && m_randomBanner.gameObject.activeSelf)
        {
            m_randomBanner.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ガシャ告知バナーのセットアップを行う.
    /// </summary>
    public void SetRandomBanner(ralleBex.ItemGachaManager.GachaType type, string gachaId, string gachaName, string imagePath, string recommendMessage)
    {
        if (m_randomBanner != null)
        {
            if (!m_randomBanner.gameObject.activeSelf)
            {
                m_randomBanner.gameObject.SetActive(true);
            }
            // The banner is reactivated if needed before Init, and it receives m_owner as its last
            // argument.
            m_randomBanner.Init(type, gachaId, gachaName, imagePath, recommendMessage, m_owner);
        }
    }

    /// <summary>
    /// 高レア確率説明ダイアログを表示します.
    /// </summary>
    public void OpenRareItemGetChanceDialog()
    {
        // The dialog calls OnRareItemGetChanceEnd by name when it closes. Its text comes from game
        // message 2357, and it shows a single OK button at index 0.
        GameObject dlg = WLUITools.OpenDialog(gameObject, m_prefabMsgBox, 100,
                                      this, "OnRareItemGetChanceEnd");
        WLDialogResult resultData = dlg.GetComponent<WLDialogResult>();

        String msg = util.Util.getGameMessage(2357);
        resultData.SetMessage(msg.ToString());

        resultData.SetButtonLabel(0, "OK");

        WLUITools.SetDimmerColor(dlg);
        WLUITools.AddOpenDialogScaleTween(dlg);
    }

    /// <summary>
    /// This is the close callback named by OpenRareItemGetChanceDialog, and it takes no action.
    /// </summary>
    private void OnRareItemGetChanceEnd(GameObject dlg)
    {

    }

    /// <summary>
    /// ガシャ許可の説明.
    /// </summary>
    private void OpenTutorialMessage()
    {
        // This method is called from Start and from every later enable, so each step below must
        // allow repeated calls.
        if (tutorialMode == DressUpGachaControl.TutorialMode.NONE)
        {
            return;
        }

        switch (tutorialMode)
        {
            case DressUpGachaControl.TutorialMode.MESSAGE2:
                GameObject dlgInfoMsgBox = WLUITools.OpenDialog(gameObject, m_prefabInfoMsgBox, 100,
                                              this, "OnTutorialMessage3");
                WLDialogResult resultDataInfoMsgBox = dlgInfoMsgBox.GetComponent<WLDialogResult>();
                string msg = util.Util.getGameMessage(2372).ToString();

                dlgInfoMsgBox.transform.localPosition = new Vector3(0, -100, 0);
                resultDataInfoMsgBox.SetMessage(msg);
                WLUITools.SetDimmerColor(dlgInfoMsgBox);
                WLUITools.AddOpenDialogScaleTween(dlgInfoMsgBox);
                // The mode moves to MEEAGSE3 right after the dialog opens. A re-enable while the
                // dialog is still open then reaches the empty MEEAGSE3 case and does not open it
                // twice.
                tutorialMode = DressUpGachaControl.TutorialMode.MEEAGSE3;
                // チュートリアル結果を通知.
                misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
                misaRex.GameDataSet gameData =
                    (misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
                // The FINISHED state is stored in the local game data and sent through the
                // SENDMESSAGE instance in the same step.
                gameData.changeGachaTutorialStatus(ralleBex.GachaTutorialStatus.State.FINISHED);
                misaRex.SendMessage message =
                    (misaRex.SendMessage)im.getInstance(misaRex.INSTANCEID.SENDMESSAGE);
                message.clientGachaTutorilStatusResponse(ralleBex.GachaTutorialStatus.State.FINISHED);
                break;
            case DressUpGachaControl.TutorialMode.MEEAGSE3:
                break;
        }
    }

    /// <summary>
    /// Runs by name when the MESSAGE2 info dialog closes. It ends the tutorial by setting the mode
    /// back to NONE, sending FINISHED2, showing a dimmer that is destroyed after 1 second, and
    /// notifying the owner.
    /// </summary>
    public void OnTutorialMessage3(GameObject dlg)
    {
        tutorialMode = DressUpGachaControl.TutorialMode.NONE;

        misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
        misaRex.SendMessage message =
            (misaRex.SendMessage)im.getInstance(misaRex.INSTANCEID.SENDMESSAGE);
        message.clientGachaTutorilStatusResponse(ralleBex.GachaTutorialStatus.State.FINISHED2);

        GameObject imageDimmer = WLUITools.OpenPrefab(gameObject, m_prefabDimmer, true, true, 100);
        Destroy(imageDimmer, 1.0f);

        if (m_owner != null)
        {
            // FinishedGachaTutorial sits inside the same m_owner check as the two owner messages,
            // so it is skipped when there is no owner.
            m_owner.SendMessage("OnFinishedGachaTutorial", SendMessageOptions.DontRequireReceiver);
            FinishedGachaTutorial();
            m_owner.SendMessage("OnMenuNaviCloseBtn", true, SendMessageOptions.DontRequireReceiver);
        }
    }
}

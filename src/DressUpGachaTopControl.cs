/*
 * Drives the dress-up gacha top screen, a horizontally slid list of two or three panels (lineup,
 * main banner, character preview), and keeps a UISlider, the current ViewMode, the arrow buttons,
 * the page dots and the title in step. Update reads the slider every frame through SyncViewMode
 * and picks a panel by fixed thresholds. The arrow handlers go the other way: they go through
 * ChangeViewMode and write the slider from the mode. On each panel change SetupViewModel attaches
 * the gacha preview models or the Mine view model to the shared CharaViewRender, once the first
 * full setup has run from Update. Tutorial steps open dialogs and a balloon, and they lock the
 * arrows and dragging.
 */
using UnityEngine;
using Transform = UnityEngine.Transform;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using misaRex;
using wrap;
using mainMode;
using util;
using ralleBex;

/// <summary>
/// 着せ替えガチャTopView
/// </summary>
public class DressUpGachaTopControl : DressUpGachaBaseControl {

    /// <summary>
    /// tutorial用ダイアログ
    /// </summary>
    [SerializeField]
    GameObject m_prefabInfoMsgBox;

    /// <summary>
    /// モーダル用ダイアログ
    /// </summary>
    [SerializeField]
    GameObject m_prefabDimmer;

    /// <summary>
    /// Prefab that OpenTutorialMessage opens in the MESSAGE1 step as the balloon held in
    /// m_gachaTutorialBalloom.
    /// </summary>
    [SerializeField]
    GameObject m_prefabBalloonInfo;


    /// <summary>
    /// ビュータイプ
    /// </summary>
    public enum ViewMode
    {
        /// <summary>
        /// Only values 0 and 1 are fixed explicitly, and CharaView follows as 2; the left-to-right
        /// order of panels comes from m_viewModeList, not from these values.
        /// </summary>
        MainBanner = 0, //メインバナー
        LineupView = 1, //排出確率一覧
        CharaView,      //キャラ
    }

    [SerializeField]
    GameObject m_mainBanner;

    [SerializeField]
    GachaPrizeListViewControl m_lineupView;

    [SerializeField]
    GachaChara3DView m_charaView;

    /// <summary>
    /// Each arrow is shown only when a panel exists on that side; ChangeViewModeRelative also
    /// restarts its TweenPosition and disables it during the tutorial.
    /// </summary>
    [SerializeField]
    GameObject m_btnChangeViewLeft;

    [SerializeField]
    GameObject m_btnChangeViewRight;

    [SerializeField]
    CharaViewRender m_charaViewRender;

    /// <summary>
    /// Gets one dot per entry of m_viewModeList and lights the index of the current panel.
    /// </summary>
    [SerializeField]
    GachaPageDotControl m_pageDot;

    /// <summary>
    /// Shows the current gacha model position as "n / count", 1-based.
    /// </summary>
    [SerializeField]
    UILabel m_labelChangeModelBtn; //キャラ選択ボタンのラベル

    [SerializeField]
    UILabel m_labelCharaTitle; //キャラタイトルのラベル

    [SerializeField]
    GachaTitleBGContorl m_titleBgControl;

    /// <summary>
    /// Current panel. SyncViewMode writes it from the slider and ChangeViewMode writes it from
    /// buttons. SetupViewModel reads it to choose which view gets the 3D model.
    /// </summary>
    [SerializeField]
    ViewMode m_viewMode = ViewMode.MainBanner;

    /// <summary>
    /// ビューモードリスト
    /// </summary>
    [SerializeField]
    ViewMode[] m_viewModeList;

    /// <summary>
    /// Position of the panel list from 0 (leftmost, lineup) to 1 (rightmost). SyncViewMode maps it
    /// to a panel and SetSliderValue maps a panel back to it.
    /// </summary>
    [SerializeField]
    UISlider m_viewListSlider;

    [SerializeField]
    UIScrollView m_viewListScrollView;

    [SerializeField]
    UIGrid m_viewListGrid;

    /// <summary>
    /// Lookup used to fetch the game data set, the gacha manager and the character-select mode.
    /// </summary>
    InstanceManager m_im = InstanceManager.getInstance();

    /// <summary>
    /// Set together with m_itemGachaMan by SetupEko; a non-null value means the lookup has already
    /// been done.
    /// </summary>
    GameDataSet m_iGDS;
    ItemGachaManager m_itemGachaMan;

    /// <summary>
    /// Chooses which title message the lineup panel shows in SetViewModeTitle.
    /// </summary>
    [SerializeField]
    ItemGachaManager.GachaType m_gachaType;

    /// <summary>
    /// True until the first Update after enabling has run the panel Init calls and the slider sync;
    /// OnEnable sets it back to true.
    /// </summary>
    bool m_update1st = true;

    /// <summary>
    /// Set at the end of Start, so that only later re-enables, not the first one, redo the model
    /// setup and notify the owner in OnEnable.
    /// </summary>
    bool m_started = false;

    /// <summary>
    /// False until SetupViewModel has completed. While false, SetupViewModel(false) returns early
    /// and Update keeps trying the full setup with model creation.
    /// </summary>
    bool m_setuped = false;

    /// <summary>
    /// ガチャ確率説明吹き出し
    /// </summary>
    GameObject m_gachaTutorialBalloom;

    /// <summary>
    /// EKO用セットアップ
    /// </summary>
    private void SetupEko()
    {
        // The lookup runs once; Start and Update both call this method, so later calls do nothing.
        if (m_iGDS == null)
        {
			m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);

            Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            // In the scene named TestKagami the gacha manager comes from GachaDummyContorl instead
            // of the instance manager.
            if (scene.name == "TestKagami")
            {
                m_itemGachaMan = GachaDummyContorl.InstanceItemGachaManager;
            }
            else
            {
                m_itemGachaMan = (ItemGachaManager)m_im.getInstance(INSTANCEID.ITEMGACHA_MANAGER);
            }
        }
    }

    #region 親クラスオーバーライド
    void OnEnable()
    {
        m_update1st = true;

        // Only re-enables after Start has run do the reset here; the first enable leaves this work
        // to Start.
        if (m_started)
        {
            if (m_charaViewRender != null)
            {
                // Detaching the model and clearing m_setuped make the next Update recreate the
                // view models and attach them again.
                m_charaViewRender.DetachModel();
            }
            m_setuped = false;

            if (m_owner != null)
            {
                m_owner.SendMessage("OnEnableDressUpGachaTopControl", this, SendMessageOptions.DontRequireReceiver);
            }

            // Shows the tutorial step for the current tutorialMode again, as Start does on the
            // first enable.
            OpenTutorialMessage();
        }
    }

    void OnDisable()
    {
        // Clears the collection list, hides all view models and destroys the tutorial balloon, so
        // nothing of this screen stays visible while it is off.
        if (CollectionControl != null)
        {
            CollectionControl.ClearCollectionList();
        }

        if (m_itemGachaMan != null)
        {
            m_itemGachaMan.hideViewModelAll();
        }

        if (m_gachaTutorialBalloom != null)
        {
            Destroy(m_gachaTutorialBalloom);

            m_gachaTutorialBalloom = null;
        }

        
    }

    void Start()
    {
        SetupEko();

        if(m_owner != null)
        {
            m_owner.SendMessage("OnEnableDressUpGachaTopControl", this, SendMessageOptions.DontRequireReceiver);
        }

        //ビューモードに合わせてスライダーの値を設定
        if(NGUITools.GetActive(m_charaView))
        {
            // Slider positions follow the three-panel layout: lineup 0, banner 0.5, character 1.
            // With the character panel inactive the slider is set to 1, which the two-panel
            // thresholds read as the banner.
            switch (m_viewMode)
            {
                case ViewMode.MainBanner:
                    m_viewListSlider.value = 0.5f;
                    break;

                case ViewMode.CharaView:
                    m_viewListSlider.value = 1.0f;
                    break;

                case ViewMode.LineupView:
                    m_viewListSlider.value = 0.0f;
                    break;
            }
        }
        else
        {
            m_viewListSlider.value = 1.0f;
        }

        // Set before OpenTutorialMessage; from now on OnEnable handles re-enables.
        m_started = true;

        OpenTutorialMessage();
    }

    void Update()
    {
        SetupEko();

		if (m_update1st)
		{
			// The panels are initialized on the first frame after each enable, and the slider is
			// then re-synced with the same mapping as Start.
			m_lineupView.Init();
			m_charaView.Init();

			//ビューモードに合わせてスライダーの値を設定
			if (NGUITools.GetActive(m_charaView))
			{
				switch (m_viewMode)
				{
					case ViewMode.MainBanner:
						m_viewListSlider.value = 0.5f;
						break;

					case ViewMode.CharaView:
						m_viewListSlider.value = 1.0f;
						break;

					case ViewMode.LineupView:
						m_viewListSlider.value = 0.0f;
						break;
				}
			}
			else
			{
				m_viewListSlider.value = 1.0f;
			}

			m_update1st = false;
		}

        // The full setup with model creation waits until game data is present and the game is
        // either in MAIN mode or in CHARASEL2 with character select in SELECT. Until then it is
        // retried every frame.
        if (!m_setuped && m_iGDS != null)
        {
            bool doSetup = false;

            if(m_iGDS.getGameMode() == GameDataSet.GAMEMODE.CHARASEL2)
            {
                ModeCharaSel2 mds = (ModeCharaSel2)m_im.getInstance(INSTANCEID.GAMEMODE_CHARASEL2);
                if (mds.getModeChrsel() == ModeCharaSel2.CHRSEL_MODE.SELECT)
                {
                    doSetup = true;
                }
            }
            else if(m_iGDS.getGameMode() == GameDataSet.GAMEMODE.MAIN)
            {
                doSetup = true;
            }

            if(doSetup)
            {
                SetupViewModel(true);
            }
        }

        //スライダーの値を取得して、表示するビューを決定
        SyncViewMode();
    }
    #endregion

    /// <summary>
    /// ガチャタイプの設定
    /// </summary>
    /// <param name="gachaType"></param>
    public void SetGachaType(ItemGachaManager.GachaType gachaType)
    {
        m_gachaType = gachaType;
    }

    /// <summary>
    /// 表示モードリストの設定
    /// </summary>
    /// <param name="viewMode"></param>
    /// <param name="enableCharaPreview"></param>
    public void SetupViewModeList(ViewMode viewMode, bool enableCharaPreview)
    {
        // Without character preview the list is lineup then banner; with it, the character panel
        // is added at index 2. This index order is the left-to-right order used by the slider,
        // arrows and page dots.
        if(!enableCharaPreview)
        {
            //通常時：ラインアップ、メインバナー
            m_viewModeList = new ViewMode[2];
            m_viewModeList[0] = ViewMode.LineupView;
            m_viewModeList[1] = ViewMode.MainBanner;

            WLUITools.SetObjActive(m_mainBanner, true);
            WLUITools.SetObjActive(m_lineupView, true);
            WLUITools.SetObjActive(m_charaView, false);
        }
        else
        {
            //通常時：ラインアップ、メインバナー、キャラプレビュー
            m_viewModeList = new ViewMode[3];
            m_viewModeList[0] = ViewMode.LineupView;
            m_viewModeList[1] = ViewMode.MainBanner;
            m_viewModeList[2] = ViewMode.CharaView;

            WLUITools.SetObjActive(m_mainBanner, true);
            WLUITools.SetObjActive(m_lineupView, true);
            WLUITools.SetObjActive(m_charaView, true);
        }

        // Panels were just shown or hidden, so the grid is laid out again and the scroll bounds
        // recomputed before the slider is moved.
        m_viewListGrid.Reposition();
        m_viewListScrollView.InvalidateBounds();

        // The slider is placed for the requested mode, but m_viewMode itself is left for
        // SyncViewMode to pick up from the slider on the next Update.
        SetSliderValue(viewMode);

        InitPageDot(m_viewModeList.Length);

        //表示モードに合わせてスクロールビューの表示を調整
        ChangeViewModeRelative(viewMode);
    }

    /// <summary>
    /// ビュー切替の反映
    /// </summary>
    void SyncViewMode()
    {
        // Lists of any other length leave the mode unchanged and changed false.
        bool changed = false;

        if (m_viewModeList.Length == 2)
        {
            //チュートリアルモード：メインバナー、ラインアップ

            float value = m_viewListSlider.value;

            int viewIndex = 1; //初期値：メインバナー

            // Two panels: slider values below 0.35 pick the lineup (index 0) and anything else
            // picks the banner. For example, 0.3 gives the lineup and 0.5 gives the banner.
            const float VIEW_BORDER = 0.35f;

            if (value < VIEW_BORDER)
            {
                viewIndex = 0;
            }
           
            ViewMode newMode = m_viewModeList[viewIndex];

            changed = (newMode != m_viewMode);

            m_viewMode = newMode;
        }
        else if(m_viewModeList.Length == 3)
        {
            //通常モード：ラインアップ、メインバナー、キャラプレビュー

            float value = m_viewListSlider.value;

            int viewIndex = 1; //初期値：メインバナー

            // Three panels: below 0.2 is the lineup, above 0.8 is the character view, and 0.2 to
            // 0.8 inclusive is the banner. For example, 0.85 gives index 2.
            const float VIEW_BORDER_LEFT = 0.2f;
            const float VIEW_BORDER_RIGHT = 0.8f;

            if (value < VIEW_BORDER_LEFT)
            {
                viewIndex = 0;
            }
            else if(value > VIEW_BORDER_RIGHT)
            {
                viewIndex = 2;
            }

            ViewMode newMode = m_viewModeList[viewIndex];

            changed = (newMode != m_viewMode);

            m_viewMode = newMode;
        }
        

        // Only an actual change of panel reinitializes the newly shown view and moves the model,
        // so resting on one panel does no work each frame.
        if(changed)
        {
            if(m_viewMode == ViewMode.LineupView)
            {
                m_lineupView.Init();
            }
            else if(m_viewMode == ViewMode.CharaView)
            {
                m_charaView.Init();
            }

            // Before the first full setup this call returns without doing anything.
            SetupViewModel(false); //キャラクターの表示物を破棄しない、生成しない

            //表示モードに合わせてスクロールビューの表示を調整
            ChangeViewModeRelative(m_viewMode);
        }
    }

    /// <summary>
    /// 表示一覧領域のスライダー値が変更されたときに呼ばれる
    /// </summary>
    /// <param name="slider"></param>
    public void OnViewListValueChanged(UISlider slider)
    {
    }

    /// <summary>
    /// 表示モードを変更する
    /// </summary>
    /// <param name="viewMode"></param>
    void ChangeViewMode(ViewMode viewMode)
    {
        // Non-forced change, reached from the arrow buttons through the index-based overload.
        ChangeViewMode(viewMode, false);
    }

    /// <summary>
    /// 表示モードを変更する
    /// </summary>
    /// <param name="viewMode"></param>
    public void ChangeViewMode(ViewMode viewMode, bool force)
    {
        //CharaViewが含まれていない場合はMainBannerに変更
        if (m_viewModeList.Length == 2 && viewMode == ViewMode.CharaView)
        {
            // The two-panel list has no character panel, so a request for it falls back to the
            // banner.
            viewMode = ViewMode.MainBanner;
        }

        // force reruns Init, the model setup and slider placement even when the mode stays the
        // same.
        bool changed = (m_viewMode != viewMode || force);

        m_viewMode = viewMode;

        if (changed)
        {
            if (m_viewMode == ViewMode.LineupView)
            {
                m_lineupView.Init();
            }
            else if (m_viewMode == ViewMode.CharaView)
            {
                m_charaView.Init();
            }

            SetupViewModel(false); //キャラクターの表示物を破棄しない、生成しない

            // Here the slider follows the mode, so the next SyncViewMode reads back the same mode
            // and sees no change.
            SetSliderValue(m_viewMode);
        }

        //表示モードに合わせてスクロールビューの表示を調整
        ChangeViewModeRelative(m_viewMode);
    }

    /// <summary>
    /// 表示モードからスライダーの値を設定
    /// </summary>
    /// <param name="viewMode"></param>
    void SetSliderValue(ViewMode viewMode)
    {
        //スライダーの値を設定
        if (m_viewListSlider != null)
        {
            // Two panels: the banner sits at 1 and the lineup at 0; any other mode keeps the
            // default of 1.
            if (m_viewModeList.Length == 2)
            {
              
            
                float value = 1.0f;
                switch (viewMode)
                {
                    case ViewMode.MainBanner:
                        value = 1.0f;
                        break;

                    case ViewMode.LineupView:
                        value = 0.0f;
                        break;
                }
                m_viewListSlider.value = value;

            }
            else if (m_viewModeList.Length == 3)
            {


                // Three panels: lineup 0, banner 0.5, character 1; unlisted values keep 0.5.
                float value = 0.5f;
                switch (viewMode)
                {
                    case ViewMode.MainBanner:
                        value = 0.5f;
                        break;

                    case ViewMode.LineupView:
                        value = 0.0f;
                        break;

                    case ViewMode.CharaView:
                        value = 1.0f;
                        break;
                }
                m_viewListSlider.value = value;

            }
        }
    }

    /// <summary>
    /// Restarts an object's TweenPosition forward from the given factor. Null or inactive objects,
    /// and objects without the tween, are skipped.
    /// </summary>
    void SetTweenPositionFactor(GameObject obj, float factor)
    {
        if(obj == null)
        {
            return;
        }

        if(!obj.activeSelf)
        {
            return;
        }

        TweenPosition tween = obj.GetComponent<TweenPosition>();

        if (tween != null)
        {
            // A tween last played in reverse is toggled back to forward before its factor is set
            // and it is replayed.
            if (tween.direction == AnimationOrTween.Direction.Reverse)
            {
                tween.Toggle();
            }

            tween.tweenFactor = factor;

            tween.ResetToBeginning();

            tween.PlayForward();

        }
    }

    /// <summary>
    /// 表示モードに合わせてスクロールビューの表示を調整
    /// </summary>
    /// <param name="viewMode"></param>
    void ChangeViewModeRelative(ViewMode viewMode)
    {
        //タイトルを変更
        SetViewModeTitle(viewMode);

        //現在のビュー一覧の位置
        int index = FindViewModeIndex(viewMode);

        // With a single panel both arrows are hidden, and their tween and tutorial lock are
        // skipped.
        if(m_viewModeList.Length == 1)
        {
            //1件しかない場合
            WLUITools.SetObjActive(m_btnChangeViewLeft, false);
            WLUITools.SetObjActive(m_btnChangeViewRight, false);
        }
        else
        {
            //2件以上ある場合

            WLUITools.SetObjActive(m_btnChangeViewLeft, index > 0);

            // For example, in a three-panel list index 2 shows only the left arrow. An index of -1
            // (mode not in the list) shows only the right arrow.
            WLUITools.SetObjActive(m_btnChangeViewRight, index < m_viewModeList.Length - 1);

            float tweenStartFactor = 0f; 

            SetTweenPositionFactor(m_btnChangeViewLeft, tweenStartFactor);

            SetTweenPositionFactor(m_btnChangeViewRight, tweenStartFactor);

            //チュートリアル中
            if (m_btnChangeViewLeft != null)
            {
                UIButton button = m_btnChangeViewLeft.GetComponent<UIButton>();
                if (button != null)
                {
                    // Arrow buttons stay disabled while tutorialMode is anything other than NONE.
                    button.isEnabled = (tutorialMode == DressUpGachaControl.TutorialMode.NONE);
                }
            }
            if (m_btnChangeViewRight != null)
            {
                UIButton button = m_btnChangeViewRight.GetComponent<UIButton>();
                if (button != null)
                {
                    button.isEnabled = (tutorialMode == DressUpGachaControl.TutorialMode.NONE);
                }
            }

            if(m_viewListGrid != null)
            {
                // During the tutorial, dragging is turned off on every UIDragScrollView under each
                // active panel, so the list cannot be moved by hand. Inactive panels are left as
                // they are.
                for (int i = 0; i < m_viewListGrid.transform.childCount; i++)
                {
                    Transform child = m_viewListGrid.transform.GetChild(i);
                    if(!child.gameObject.activeSelf)
                    {
                        continue;
                    }

                    UIDragScrollView[] scrolls = child.gameObject.GetComponentsInChildren<UIDragScrollView>();
                    foreach(UIDragScrollView scroll in scrolls)
                    {
                        scroll.enabled = (tutorialMode == DressUpGachaControl.TutorialMode.NONE);
                    }
                }
            }
        }

        // The page dot is set even for a single panel, and -1 is passed on unchanged when the mode
        // is not in the list.
        SetPageDotLighting(index);
    }




    /// <summary>
    /// 表示モードを変更
    /// </summary>
    /// <param name="index"></param>
    public void ChangeViewMode(int index)
    {
        // With no list, both arrows are hidden and no mode change happens.
        if (m_viewModeList == null)
        {
            WLUITools.SetObjActive(m_btnChangeViewLeft, false);
            WLUITools.SetObjActive(m_btnChangeViewRight, false);
            return;
        }

        // Out-of-range indices are ignored.
        if (index < 0 || index >= m_viewModeList.Length)
        {
            return;
        }

        ViewMode viewMode = m_viewModeList[index];

        ChangeViewMode(viewMode);
    }

    /// <summary>
    /// 表示モードのインデックス位置
    /// </summary>
    /// <param name="viewMode"></param>
    /// <returns></returns>
    int FindViewModeIndex(ViewMode viewMode)
    {
        // Returns the first position of viewMode in m_viewModeList, or -1 when the list is null or
        // empty or does not contain it.
        if (m_viewModeList == null || m_viewModeList.Length == 0)
        {
            return -1;
        }

        int index = -1;

        for (int i = 0; i < m_viewModeList.Length; i++)
        {
            if (m_viewModeList[i] == viewMode)
            {
                index = i;
                break;
            }
        }

        return index;
    }

    /// <summary>
    /// 左に切り替え
    /// </summary>
    public void OnViewChangeLeft()
    {
        int index = FindViewModeIndex(m_viewMode);

        // Nothing happens when the current mode is not in the list or is already the first entry.
        if (index < 0)
        {
            return;
        }

        if (index == 0)
        {
            return;
        }

        index--;

        ChangeViewMode(index);
    }

    /// <summary>
    /// 右に切り替え
    /// </summary>
    public void OnViewChangeRight()
    {
        int index = FindViewModeIndex(m_viewMode);

        if (index < 0)
        {
            return;
        }

        // Stops at the last entry rather than wrapping.
        if (index == m_viewModeList.Length - 1)
        {
            return;
        }

        index++;

        ChangeViewMode(index);
    }

    #region プログラム共通部分
    /// <summary>
    /// 表示モードのタイトルを指定
    /// </summary>
    /// <param name="viewMode"></param>
    void SetViewModeTitle(ViewMode viewMode)
    {
        if (m_titleBgControl == null)
        {
            return;
        }


        // The banner and any unlisted mode restore the default title background label; the lineup
        // and character panels set a text from game messages.
        switch (viewMode)
        {
            case ViewMode.MainBanner:
            default:
                m_titleBgControl.SetupTitleBGLabel();
                break;

            case ViewMode.LineupView:
                String lineupText;
                // The SPECIAL gacha type uses message 2302 for the lineup title, and every other
                // type uses 2303.
                if(m_gachaType == ItemGachaManager.GachaType.SPECIAL)
                {
                    lineupText = (String)Util.getGameMessage(2302);
                }
                else
                {
                    lineupText = (String)Util.getGameMessage(2303);
                }

                m_titleBgControl.SetLabel(lineupText.ToString());
                break;

            case ViewMode.CharaView:
                String charaText = (String)Util.getGameMessage(2304);
                m_titleBgControl.SetLabel(charaText.ToString());
                break;
        }
    }


    /// <summary>
    /// ページドットの初期化
    /// </summary>
    /// <param name="dotNum"></param>
    void InitPageDot(int dotNum)
    {
        if (m_pageDot != null)
        {
            // Called with the list length from SetupViewModeList, giving one dot per panel.
            m_pageDot.Init(dotNum);
        }
    }

    /// <summary>
    /// ページドットの点灯を指定
    /// </summary>
    /// <param name="index"></param>
    void SetPageDotLighting(int index)
    {
        if (m_pageDot != null)
        {
            m_pageDot.SetLighting(index);
        }
    }

    /// <summary>
    /// ViewModelのセットアップ
    /// </summary>
    /// <param name="createModel">viewmodelの生成を行う。色々な箇所から呼び出されるため</param>
    void SetupViewModel(bool createModel)
    {
        // Without a gacha manager nothing happens; without createModel the method also waits until
        // the first full setup has run.
        if (m_itemGachaMan == null)
        {
            return;
        }
        else if (!createModel && !m_setuped)
        {
            return;
        }

        if (createModel)
        {
            // The render's current model is detached before the view models are created or
            // recreated.
            if (m_charaViewRender != null)
            {
                m_charaViewRender.DetachModel();
            }

            // Creates the models only when neither the gacha set nor the Mine model exists yet; in
            // every other case they are recreated.
            if (!m_itemGachaMan.isCreatedViewModel()
                && (m_itemGachaMan.getViewModelMine() == null))
			{
				m_itemGachaMan.createViewModel("DressUpGachaTopContorl.Setup");
			}
			else
			{
				m_itemGachaMan.recreateViewModel("DressUpGachaTopContorl.Setup");
			}
		}

        // Only one panel renders the 3D model at a time: the character panel shows the first gacha
        // model, the lineup panel shows the Mine model, and the banner shows neither.
        if (m_viewMode == ViewMode.CharaView)
		{
			m_lineupView.EnableCharaView(false);
			m_charaView.EnableCharaView(true);

			// Model index 0 is chosen on every setup of the character panel, so the button label
			// below starts at 1.
			changeViewModel(0);
			m_charaView.ResetCharaViewPosition();
		}
        else if(m_viewMode == ViewMode.LineupView)
        {
			//ビュー3D表示の取得
			m_lineupView.EnableCharaView(true);
			m_charaView.EnableCharaView(false);

			changeViewModelMine();
			m_lineupView.ResetCharaViewPosition();
        }
        else
        {
            m_lineupView.EnableCharaView(false);
            m_charaView.EnableCharaView(false);
        }

		SetChangeModelButtonText(0);
		SetCharaModelTitle();


        // From here on, SetupViewModel(false) calls made on panel changes are allowed through.
        m_setuped = true;
    }

    /// <summary>
    /// 任意のViewModelに変更
    //  キャラ数に上限はない
    //  再生成する際はcreateViewModel()を予め実行しておくこと
    /// </summary>
    void changeViewModel(int index)
    {
        if (m_itemGachaMan == null)
        {
            return;
        }

        // When the gacha models are not created, or there are none, the Mine model is shown
        // instead.
        if (!m_itemGachaMan.isCreatedViewModel()   // キャラ達を生成したかどうか
            || m_itemGachaMan.getViewModelCount() == 0)
        {
            changeViewModelMine();
            return;
        }

        // viewmodelを指定したインデックスに変更する
        m_itemGachaMan.setCurrentViewModelIndex(index);

        if (m_charaViewRender != null)
        {
            // The index is applied without a range check; the callers here pass 0 or a wrapped
            // index from ChangeNextModel.
            m_charaViewRender.AttachModel(m_itemGachaMan.getCurrentViewModel());
        }
    }

    /// <summary>
    /// プリセットのViewModelを表示
    //  キャラ数に上限はない
    //  再生成したした場合はcreateViewModel()が内部で実行されているため、再度、実行する必要はない。
    /// </summary>
    void changeViewModelTop()
    {
        if (m_itemGachaMan == null)
        {
            return;
        }

        // Falls back to the Mine model the same way as changeViewModel; otherwise it shows the
        // manager's current model without changing its index.
        if (!m_itemGachaMan.isCreatedViewModel()   // キャラ達を生成したかどうか
            || m_itemGachaMan.getViewModelCount() == 0)
        {
            changeViewModelMine();
            return;
        }

        // AttachModel is skipped when the render already holds that model.
        if (m_charaViewRender != null 
            && m_charaViewRender.getViewModel() != m_itemGachaMan.getCurrentViewModel())
        {
            m_charaViewRender.AttachModel(m_itemGachaMan.getCurrentViewModel());
        }
    }

    /// <summary>
    /// 自身のViewModelを表示
    /// キャラ数に上限はない
    /// </summary>
    void changeViewModelMine()
    {
        if (m_itemGachaMan == null)
        {
            return;
        }

        // Nothing is attached until the Mine model has been created.
        if (!m_itemGachaMan.isCreatedViewModelMine())
        {
            return;
        }

        // Skips AttachModel when the render already shows the Mine model.
        if (m_charaViewRender != null 
            && m_charaViewRender.getViewModel() != m_itemGachaMan.getViewModelMine())
        {
            m_charaViewRender.AttachModel(m_itemGachaMan.getViewModelMine());
        }
    }


    /// <summary>
    /// ViewModelを次に切り替える
    /// </summary>
    public void ChangeNextModel()
    {
        if (m_itemGachaMan == null)
        {
            return;
        }

        if (!m_itemGachaMan.isCreatedViewModel() // キャラ達を生成したかどうか
            )
        {
            return;
        }

        int nextIndex = m_itemGachaMan.getCurrentViewModelIndex();
        nextIndex++;
        // Advances in a cycle. With 3 models, index 2 becomes 3, which is not below the count, so
        // it wraps to 0.
        if (nextIndex >= m_itemGachaMan.getViewModelCount())
        {
            nextIndex = 0;
        }

        changeViewModel(nextIndex);

        SetChangeModelButtonText(nextIndex);

        SetCharaModelTitle();
    }

    /// <summary>
    /// 切り替えボタンのラベル変更
    /// </summary>
    /// <param name="index"></param>
    void SetChangeModelButtonText(int index)
    {
        if (m_labelChangeModelBtn != null)
        {
            // Shows a 1-based position over the model count; for example, index 0 of 4 models
            // displays "1 / 4".
            m_labelChangeModelBtn.text = "" + (index + 1) + " / " + m_itemGachaMan.getViewModelCount();
        }
    }

    /// <summary>
    /// キャラ名のラベル変更
    /// </summary>
    void SetCharaModelTitle()
    {
        if (m_labelCharaTitle != null)
        {
            // The title is cleared when the manager is missing or no gacha models exist.
            if (m_itemGachaMan == null || !m_itemGachaMan.isCreatedViewModel())
            {
                m_labelCharaTitle.text = string.Empty;
                return;
            }
            int index = m_itemGachaMan.getCurrentViewModelIndex();
            // The name comes from the info at the manager's current index; missing info clears the
            // label.
            ItemGachaManager.ViewModelInfo viewModelInfo = m_itemGachaMan.getViewModelInfo(index);

            if (viewModelInfo != null)
            {
                m_labelCharaTitle.text = viewModelInfo.m_title;
            }
            else
            {
                m_labelCharaTitle.text = string.Empty;
            }
        }
    }
    #endregion

    /// <summary>
    /// ガチャを閉じたときのリセット処理
    /// </summary>
    public void ResetCharaView()
    {
        // Puts both 3D panels back to their initial position with the model display off; the
        // lineup panel also resets its own view mode.
        if (m_lineupView != null)
        {
            m_lineupView.ResetCharaViewPosition();
            m_lineupView.ResetViewMode();

            m_lineupView.EnableCharaView(false);
        }

        if (m_charaView != null)
        {
            m_charaView.ResetCharaViewPosition();
            m_charaView.EnableCharaView(false);
        }
    }

    /// <summary>
    /// 親クラスから、装備の配置を全解除されたときに呼ばれる
    /// </summary>
    public void OnReleaseAllEquipFromControl()
    {
        // Forwarded to the lineup panel only while it is the current panel; in other modes the
        // call does nothing.
        if(m_viewMode == ViewMode.LineupView && m_lineupView != null)
        {
            m_lineupView.SendMessage("ClearLineupListCheckedElementAll", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 親クラスから、ラインアップのチェック状態を同期するときに呼ばれる
    /// </summary>
    public void SyncPrizeListCheckedFromControl(KeyValuePair<int, int> data)
    {
        if (m_viewMode == ViewMode.LineupView && m_lineupView != null)
        {
            // The pair is passed unchanged to the lineup panel's method of the same name, again
            // only while the lineup is shown.
            m_lineupView.SendMessage("SyncPrizeListCheckedFromControl", data, SendMessageOptions.DontRequireReceiver);
        }
    }


    #region チュートリアル用
    /// <summary>
    /// ガイド出力
    /// </summary>
    void OpenTutorialMessage()
    {
        // Advances the tutorial by one visible step according to tutorialMode; modes other than
        // START and MESSAGE1 open nothing.
        if (tutorialMode != DressUpGachaControl.TutorialMode.NONE)
        {
            switch (tutorialMode)
            {
                case DressUpGachaControl.TutorialMode.START:
                    {
                        // The message box's close callback is OnTutorialMessage1, which moves the
                        // tutorial on to MESSAGE1.
                        GameObject dlg = WLUITools.OpenDialog(this.gameObject, m_prefabInfoMsgBox, 100, this, "OnTutorialMessage1");
                        WLDialogResult dr = dlg.GetComponent<WLDialogResult>();

                        String msg = ((String)Util.getGameMessage(2370)).ToString();

                        dlg.transform.localPosition = new Vector3(0f, -160f, 0f);

                        dr.SetMessage(msg);

                        WLUITools.SetDimmerColor(dlg);

                        WLUITools.AddOpenDialogScaleTween(dlg);

                    }
                    break;

                case DressUpGachaControl.TutorialMode.MESSAGE1:
                    {
                        GameObject dlg = WLUITools.OpenPrefab(this.gameObject, m_prefabDimmer, true, true, 100);
                        // The dimmer only covers the screen briefly; it is destroyed after one
                        // second.
                        Destroy(dlg, 1f);

                        // Any earlier balloon is destroyed first, so only one exists at a time;
                        // OnDisable destroys it as well.
                        if (m_gachaTutorialBalloom != null)
                        {
                            Destroy(m_gachaTutorialBalloom);
                            m_gachaTutorialBalloom = null;
                        }
                        m_gachaTutorialBalloom = WLUITools.OpenPrefab(this.gameObject, m_prefabBalloonInfo, true, true, 70);

                        String msg = ((String)Util.getGameMessage(2371)).ToString();

                        m_gachaTutorialBalloom.transform.localPosition = new Vector3(0f, -80f, 0f);

                        var wl = m_gachaTutorialBalloom.GetComponent<WLUIWrapText>();
                        wl.SetMessage(msg);

                        WLUITools.AddOpenDialogScaleTween(m_gachaTutorialBalloom);

                        // The added TweenPosition bobs the balloon 10 units up and back, 0.3 s
                        // each way, after a 0.3 s delay.
                        TweenPosition tween = m_gachaTutorialBalloom.AddComponent<TweenPosition>();
                        Vector3 pos1 = m_gachaTutorialBalloom.transform.localPosition;
                        Vector3 pos2 = pos1 + new Vector3(0, 10f, 0f);

                        tween.from = pos1;
                        tween.to = pos2;
                        tween.duration = 0.3f;
                        tween.delay = 0.3f;
                        tween.style = UITweener.Style.PingPong;

                        // After moving to MESSAGE2, later calls such as those from OnEnable open
                        // nothing more.
                        tutorialMode = DressUpGachaControl.TutorialMode.MESSAGE2;
                    }
                    break;
            }
        }

    }

    /// <summary>
    /// チュートリアル用メッセージ1が閉じられたら、ガチャ画面を表示する
    /// </summary>
    /// <param name="dlg"></param>
    public void OnTutorialMessage1(GameObject dlg)
    {
        // Runs when the START message box closes; it sets MESSAGE1 and opens the balloon step
        // right away.
        tutorialMode = DressUpGachaControl.TutorialMode.MESSAGE1;
        OpenTutorialMessage();
    }
    #endregion
}

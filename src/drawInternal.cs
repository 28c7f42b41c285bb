/*
 * Drives several NGUI screens as MonoBehaviours: a job-change window with a confirm dialog, a
 * greeting overlay with map name, avatar and level-based tips, a loading screen with a progress
 * bar and moving blur, and the action button with its flash effect and target-info panel. Most
 * components fetch the shared GameDataSet from InstanceManager, and where needed GameOptionDataSet
 * and DrawObjectManager. They poll that data every frame in Update, so what they show follows game
 * state rather than events. The job-change window works the other way round: its tap handlers only
 * record a Result and a close flag, which the owning code reads back through IsClose and
 * GetResult.
 */
using System;
using UnityEngine;
using Transform = UnityEngine.Transform;
using rideMonitor;
using wrapCommon;
using gameMainParts;
using misaRex;
using dradeVik;
using wrap;
using mainMode;
using wl;
using belmelin;
using drawLib;
using titleMonitor;
using miveVan;
using mainMonitor;
using util;

/// <summary>
/// 転職ウィンドウのScriptComponent用クラス
/// </summary>
public class JobChangeWindow : MonoBehaviour
{
    #region Enum定義

    /// <summary>画面操作結果</summary>
    public enum Result
    {
        /// <summary>
        /// None stays the result until a tap handler records a choice; Back, Close and ChangeJob
        /// are each set together with the close flag.
        /// </summary>
        None,
        Back,
        Close,
        ChangeJob,
    }

    #endregion

    #region 定数

    /// <summary>職業名前IDのスプライト名一覧</summary>
    readonly string[] ClassIconSpriteName = { "JOB_ICON_FIGHTER", "JOB_ICON_WIZARD", "JOB_ICON_CLERIC", "JOB_ICON_ENCHANTER", "JOB_ICON_SHEAF", "JOB_ICON_GUARDIAN", "JOB_ICON_ASSASIN", "JOB_ICON_BISHOP", "JOB_ICON_WARLOCK", "JOB_ICON_MAGICNIGHT", "JOB_ICON_MONK", "JOB_ICON_DRAGBUSTER", "JOB_ICON_DRAGLANCER", "JOB_ICON_DRAGSAVER", "JOB_ICON_SAMURAI", "JOB_ICON_NINJA", "JOB_ICON_MAX" };

    #endregion

    #region 変数宣言

    /// <summary>ウィンドウオブジェクト</summary>
    [SerializeField]
    private GameObject m_window;

    /// <summary>メッセージラベル</summary>
    [SerializeField]
    private UILabel m_message;

    /// <summary>職業ー覧アイコン変更部分</summary>
    [SerializeField]
    private UISprite m_jobIcon;

    /// <summary>職業名称</summary>
    [SerializeField]
    private UILabel m_jobName;

    /// <summary>現在のレベル</summary>
    [SerializeField]
    private UILabel m_jobLv;

    /// <summary>現在のスキルランク時</summary>
    [SerializeField]
    private UILabel m_skillRank;

    /// <summary>職業決定ボタン</summary>
    [SerializeField]
    private GameObject m_btnJobChange;

    /// <summary>職業決定確認ダイアログ</summary>
    [SerializeField]
    private GameObject m_confirmDialog;

    /// <summary>職業決定確認ダイアログのメッセージ用ラベル</summary>
    [SerializeField]
    private UILabel m_confirmMessage;

    /// <summary>処理確定処理のための隠しフラグ</summary>
    private bool m_isClose;

    /// <summary>処理結果</summary>
    private Result m_reslut;

    #endregion


    #region プロパティ

    /// <summary>閉じたか</summary>
    public bool IsClose { get { return m_isClose; } }

    /// <summary>GetResult</summary>
    public Result GetResult
    {
        // Holds whatever the last tap handler wrote, so it is only meaningful once IsClose reports
        // true.
        get { return m_reslut; }
    }

    #endregion

    #region メソッド

    /// <summary>
    /// ウィンドウ表示
    /// </summary>
    /// <param name="id">職業ー覧アイコン</param>
    /// <param name="name">職業名称</param>
    /// <param name="lv">現在のレベル</param>
    /// <param name="rank">現在のスキルランク</param>
    /// <param name="mes">説明文</param>
    /// <param name="isCurrentJob">現在の職業か</param>
    public void Open(int id, string name, int lv, int rank, string mes, bool isCurrentJob)
    {
        // An id past the end of the sprite-name table is logged as a program error and replaced by
        // 0, so the window still opens, showing the first icon.
        if (id >= this.ClassIconSpriteName.Length)
        {
            Utilwl3d.log(Def.LOG_TYPE.PROGRAM_ERROR, "invalid jobID:" + id);
            id = 0;
        }

        m_jobIcon.spriteName = this.ClassIconSpriteName[id];
        m_jobName.text = name;
        // Numbers are concatenated onto an empty string to become label text; TapChangeJobButton
        // later reads m_jobName and m_jobLv back, so these labels also carry data for the confirm
        // dialog.
        m_jobLv.text = "" + lv;
        m_skillRank.text = "" + rank;
        m_message.text = mes;

        m_window.SetActive(true);

        // The decide button is hidden when the shown job is the current one, so a change can only
        // be started for a different job.
        m_btnJobChange.SetActive(!isCurrentJob);
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    public void TapBackButton()
    {
        // Tap handlers close nothing themselves; they set the flag and result that the owner
        // polls. m_isClose is not set back to false anywhere in this class.
        m_isClose = true;
        m_reslut = Result.Back;
    }

    /// <summary>
    /// 閉じる処理
    /// </summary>
    public void TapCloseButton()
    {
        // Same pattern as TapBackButton, with Close as the recorded result.
        m_isClose = true;
        m_reslut = Result.Close;
    }

    /// <summary>
    /// 転職ボタン
    /// </summary>
    public void TapChangeJobButton()
    {
        // Game message 962 is the confirm template; it is converted to NGUI markup first and the
        // placeholders are filled afterwards, so the job name and level go in as-is without
        // passing through the conversion.
        m_confirmMessage.text =
            FormatTextCodeToNGUICode.ConvertToNGUICode(Util.getGameMessage(962));
        //職業名と現在のレベルに置き替え
        m_confirmMessage.text = m_confirmMessage.text.Replace("<JOB_NAME>", m_jobName.text);
        // Both values are read from the labels Open filled, so Open must run before this handler
        // for the message to name the right job and level.
        m_confirmMessage.text = m_confirmMessage.text.Replace("<LEVEL>", m_jobLv.text);

        // Only the dialog is shown here; the result is set later by TapConfirmSelectButton, while
        // TapConfirmBackButton hides it again.
        m_confirmDialog.SetActive(true);
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    public void TapConfirmBackButton()
    {
        // Hides the dialog only, leaving the window open and the close flag and result unchanged.
        m_confirmDialog.SetActive(false);
    }

    /// <summary>
    /// 確定ボタン
    /// </summary>
    public void TapConfirmSelectButton()
    {
        // The only path that yields ChangeJob, and it is reached through the confirm dialog.
        m_isClose = true;
        m_reslut = Result.ChangeJob;
    }

    #endregion

}
/// <summary>
/// 自由に設定できる汎用UIクラス.
/// </summary>
public class AutoGreetingControl : MonoBehaviour
{

    /// <summary>
    /// These serve as Random.Range bounds rather than counts; setTipsMessage shows the offset
    /// ranges they produce.
    /// </summary>
    private const int TIPS_LOW_MAX = 10;
    private const int TIPS_MID_MAX = 14;
    private const int TIPS_HIG_MAX = 4;

    /// <summary>
    /// Awake looks up only index 0 when it is missing; setTexture, setAlpha and setScale work on
    /// entries of this array by index.
    /// </summary>
    [SerializeField]
    private UITexture[] m_texture = new UITexture[1];
    [SerializeField]
    private UILabel m_mapName;
    [SerializeField]
    private GameObject m_avaterObj;
    [SerializeField]
    private UITexture m_avaterTexture;
    [SerializeField]
    private UILabel m_avaterName;
    [SerializeField]
    private UILabel m_avaterComment;
    [SerializeField]
    private UILabel m_tips;

    /// <summary>
    /// Cached in Awake; Update skips the tips visibility check while it is null.
    /// </summary>
    private GameDataSet m_iGDS;

    //tipsメッセージ
    private wrap.String m_tipsMessage;

    //---------------------------------------------------------------

    /// <summary>
    /// Awake処理.
    /// </summary>
    private void Awake()
    {
        // Each missing inspector reference is looked up by a child path under this object; index 0
        // maps to "BG/SpriteBG1".
        for (int i = 0; i < 1; i++ )
        {
            if (m_texture[i] == null)
            {
                Transform texTr = gameObject.transform.FindChild("BG/SpriteBG" + (i+1));
                if (texTr != null)
                {
                    m_texture[i] = texTr.gameObject.GetComponent<UITexture>();
                }
                Utilwl3d.log(Def.LOG_TYPE.ERROR, "NGUI AutoGreeting  UITexture Not Found");
            }
            // The background texture starts hidden and becomes visible only when setTexture
            // assigns one.
            m_texture[i].gameObject.SetActive(false);
        }
        if (m_mapName == null)
        {
            Transform texTr = gameObject.transform.FindChild("MapName");
            if (texTr != null)
            {
                m_mapName = texTr.gameObject.GetComponent<UILabel>();
            }
            Utilwl3d.log(Def.LOG_TYPE.ERROR, "NGUI AutoGreeting  MapName Not Found");
        }
        if (m_avaterObj == null)
        {
            Transform texTr = this.gameObject.transform.FindChild("Avatar");
            if (texTr != null)
            {
                m_avaterObj = texTr.gameObject;
            }
            Utilwl3d.log(Def.LOG_TYPE.ERROR, "NGUI AutoGreeting  Avatar Object Not Found");
        }
        if (m_avaterTexture == null)
        {
            Transform texTr = this.gameObject.transform.FindChild("Avatar/Frame/Avatar");
            if (texTr != null)
            {
                m_avaterTexture = texTr.gameObject.GetComponent<UITexture>();
            }
            Utilwl3d.log(Def.LOG_TYPE.ERROR, "NGUI AutoGreeting  Avatar Texture Not Found");
        }
        if (m_avaterName == null)
        {
            Transform texTr = this.gameObject.transform.FindChild("Avatar/NickName/Label");
            if (texTr != null)
            {
                m_avaterName = texTr.gameObject.GetComponent<UILabel>();
            }
            Utilwl3d.log(Def.LOG_TYPE.ERROR, "NGUI AutoGreeting  Avatar NickName Not Found");
        }
        if (m_avaterComment == null)
        {
            Transform texTr = this.gameObject.transform.FindChild("Avatar/Comment/Label");
            if (texTr != null)
            {
                m_avaterComment = texTr.gameObject.GetComponent<UILabel>();
            }
            Utilwl3d.log(Def.LOG_TYPE.ERROR, "NGUI AutoGreeting  Avatar Comment Not Found");
        }
        // The whole overlay starts hidden; deactivating inside Awake does not stop the remaining
        // lines, so m_iGDS is still fetched below, but Update will not run until enable(true) is
        // called.
        enable(false);
        enableTips(false);

        m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
    }

    /// <summary>
    /// Update処理.
    /// </summary>
    private void Update()
    {
        //tipsメッセージを表示
        if (m_tipsMessage != null)
        {
            // The stored tip is pushed into the label every frame, so the label always shows the
            // latest setTipsMessage choice.
            setTipsText(m_tipsMessage.ToString());
        }

        if (m_iGDS != null)
        {
            // Tips show only when the opening is not playing, the player is outside the tutorial
            // zone and a tip has been chosen; since this is re-evaluated every frame, calling
            // setTipsMessage is enough to make a tip appear later.
            enableTips((!m_iGDS.m_opening.isPlaying() && !m_iGDS.isTutorialZone() && m_tipsMessage != null));
        }
    }

    /// <summary>
    /// TIPSメッセージをセットする
    /// </summary>
    public void setTipsMessage()
    {
        // The tip is picked by the player's highest character level, and Unity's integer
        // Random.Range excludes its upper bound. Levels 1 and 2 always get offset 0, levels 3 to 8
        // get 0 to 9, and levels 19 and up get 10 to 13. Levels 9 to 18 fall to the else branch
        // and get 14 to 27, the bound being 10 + 14 + 4 = 28. For example, level 12 with a roll of
        // 20 selects message 2196.
        int level = m_iGDS.getMyMaxCharacterLevel();
        int id = 0;
        if (level <= 2)
        {
            id = 0;
        }
        else if (level <= 8)
        {
            id = UnityEngine.Random.Range(0, AutoGreetingControl.TIPS_LOW_MAX);
        }
        else if (level >= 19)
        {
            id = UnityEngine.Random.Range(AutoGreetingControl.TIPS_LOW_MAX, AutoGreetingControl.TIPS_MID_MAX);
        }
        else
        {
            id = UnityEngine.Random.Range(AutoGreetingControl.TIPS_MID_MAX, AutoGreetingControl.TIPS_LOW_MAX + AutoGreetingControl.TIPS_MID_MAX + AutoGreetingControl.TIPS_HIG_MAX);
        }
        
        // ゲーム内TIPSメッセージをセットする。
        m_tipsMessage = Util.getGameMessage(2176 + id);
    }
    





    /// <summary>
    /// ON/OFF設定.
    /// </summary>
    /// <param name="flag">表示フラグ</param>
    public void enable(bool flag)
    {
        // Compares first so SetActive is only called on a real change of state.
        if (gameObject.activeSelf != flag)
        {
            gameObject.SetActive(flag);
        }
    }

    ///<summary> 
    /// テクスチャ設定.
    ///</summary>
    public void setTexture(Texture tex)
    {
        // Every entry gets the same texture and is switched on, reversing the hiding done in
        // Awake.
        for (int i = 0; i < m_texture.Length; i++)
        {
            m_texture[i].mainTexture = tex;
            m_texture[i].gameObject.SetActive(true);
        }
    }

    ///<summary> アルファ設定.
    ///</summary>
    public void setAlpha(int imgNo, float alpha)
    {
        this.m_texture[imgNo].alpha = alpha;
    }

    ///<summary> テクスチャ 倍率設定.
    ///</summary>
    public void setScale(int imgNo, float x, float y, float z)
    {
        this.m_texture[imgNo].gameObject.transform.localScale = new UnityEngine.Vector3(x, y, z);
    }

    ///<summary> マップネーム設定.
    ///</summary>
    public void setMapName(string name)
    {
        // A null or empty name hides the label; a non-empty one is written only if it differs from
        // the current text, and the label is then shown.
        bool isActive = false;

        if (name != null && name.Length > 0)
        {
            if (!m_mapName.text.Equals(name))
            {
                m_mapName.text = name;
            }
            isActive = true;
        }

        // Active state is touched only when it differs, for both showing and hiding.
        if (m_mapName.gameObject.activeSelf != isActive)
        {
            m_mapName.gameObject.SetActive(isActive);
        }
    }

    ///<summary> アバター設定.
    ///</summary>
    public void setAvater(Texture tex, string name, string comment)
    {
        // A null texture keeps the previous avatar image, while name and comment are always
        // overwritten, so empty strings are needed to clear them.
        if (tex != null)
        {
            m_avaterTexture.mainTexture = tex;
        }
        m_avaterName.text = name;
        m_avaterComment.text = comment;

        // This class has no call that hides m_avaterObj itself; only enable(false) hides it along
        // with the whole overlay.
        if (!m_avaterObj.activeSelf)
        {
            m_avaterObj.SetActive(true);
        }
    }

    ///<summary> TIPS表示可否設定.
    ///</summary>
    public void enableTips(bool flag)
    {
        // A missing tips label makes this a no-op, matching setTipsText.
        if (m_tips != null && m_tips.gameObject.activeSelf != flag)
        {
            m_tips.gameObject.SetActive(flag);
        }
    }

    ///<summary> TIPSテキスト設定.
    ///</summary>
    public bool setTipsText(string text)
    {
        // Returning false lets callers tell that the text was not applied.
        if (m_tips == null)
        {
            return false;
        }
        m_tips.text = text;

        return true;
    }

}

/// <summary>
/// ローディング画面汎用UIクラス.
/// </summary>
public class LoadingControl : MonoBehaviour
{

    [SerializeField]
    private GameObject m_progressBarObj;
    [SerializeField]
    private GameObject m_blurObj;
    [SerializeField]
    private UILabel m_info;
    [SerializeField]
    private UILabel m_debugInfo;
    [SerializeField]
    private GameObject m_puyon;

    // UIルート.
    GameObject m_root;

    // ぷよん演出中か.
    bool m_isPuyon;

    //---------------------------------------------------------------

    /// <summary>
    /// Awake処理.
    /// </summary>
    private void Awake()
    {
        // UIルートに合わせる.
        m_root = GameObject.Find("UI Root");
        if (m_root != null)
        {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                // NGUI's SetAnchor starts the left and bottom anchors at relative 0 and the right
                // and top anchors at relative 1; the next two lines move left to 1 and top to 0,
                // so every edge measures from the root's right or bottom edge. With these offsets
                // the widget covers the 10-unit square at the root's bottom-right corner: left at
                // right minus 10, right at right, bottom at bottom, top at bottom plus 10.
                widget.SetAnchor(m_root, -10, 0, 0, 10);
                widget.leftAnchor.relative = 1f;
                widget.topAnchor.relative = 0f;
            }
        }

        // Same fallback lookup by child path as in AutoGreetingControl.
        if (m_progressBarObj == null)
        {
            Transform texTr = gameObject.transform.FindChild("ProgressBar");
            if (texTr != null)
            {
                m_progressBarObj = texTr.gameObject;
            }
            Utilwl3d.log(Def.LOG_TYPE.ERROR, "NGUI ProgressBar Not Found");
        }
        if (m_blurObj == null)
        {
            Transform texTr = gameObject.transform.FindChild("ProgressBar/bar/blur");
            if (texTr != null)
            {
                m_blurObj = texTr.gameObject;
            }
            Utilwl3d.log(Def.LOG_TYPE.ERROR, "NGUI ProgressBar blur Not Found");
        }
        if (m_debugInfo == null)
        {
            Transform texTr = gameObject.transform.FindChild("DebugInfo");
            if (texTr != null)
            {
                m_debugInfo = texTr.gameObject.GetComponent<UILabel>();
            }
            Utilwl3d.log(Def.LOG_TYPE.ERROR, "NGUI Loading DebugInfo Not Found");
        }
        // Debug info starts hidden until the first setDebugText call; the bar and blur start
        // hidden until enableProgressBar(true).
        m_debugInfo.gameObject.SetActive(false);
        enableProgressBar(false);
    }

    /// <summary>
    /// Update処理.
    /// </summary>
    private void Update()
    {
        // ぷよん演出に合わせる.
        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        // m_isPuyon flips whenever it equals isPlaying, so after the first flip it is always the
        // opposite of isPlaying: the puyon object shows while the opening is not playing and hides
        // while it plays. Starting from false, nothing happens while the opening plays, so the
        // object keeps its scene state until the opening first stops. SetActive runs only on these
        // transitions.
        if (m_isPuyon == gds.m_opening.isPlaying())
        {
            m_isPuyon = !m_isPuyon;
            m_puyon.SetActive(m_isPuyon);
        }
    }

    ///<summary> プログレスバー表示設定.
    ///</summary>
    public void enableProgressBar(bool flag)
    {
        if (m_progressBarObj != null)
        {
            // Bar and blur are switched together; the next setViewProgress call may hide the blur
            // again by fill level.
            m_progressBarObj.SetActive(flag);
        }
        if(m_blurObj != null)
        {
            m_blurObj.SetActive(flag);
        }
    }

    ///<summary> テキスト設定.
    ///</summary>
    public bool setInfoText(string text)
    {
        if (m_info == null)
        {
            return false;
        }
        m_info.text = text;

        return true;
    }

    ///<summary> プログレスバー 進行度設定.
    ///</summary>
    public void setViewProgress(int percent)
    {
        //プログレスバー本体がなければ参照を無視
        if (m_progressBarObj == null)
        {
            return;
        }

        //プログレスバーが表示されていなければ参照を無視
        UISlider slider = m_progressBarObj.GetComponent<UISlider>();
        if (slider == null)
        {
            return;
        }
        
        // percent is in hundredths of a percent: 10000 fills the bar and 2500 gives 0.25. Zero or
        // negative input is clamped to 0, while the upper end is left to the slider.
        float pp = percent <= 0 ? 0 : (float)percent / 10000f;     // 進行度(％)
        slider.value = pp;

        // ブラー演出
        if (m_blurObj != null)
        {
            TweenPosition tp = m_blurObj.gameObject.GetComponent<TweenPosition>();
            UISprite sp = m_blurObj.GetComponent<UISprite>();

            // The blur hides if it lacks its sprite or tween or if the bar itself is hidden;
            // otherwise it shows only past 20% fill, that is percent above 2000.
            if(sp == null || tp == null || !m_progressBarObj.activeSelf){
                m_blurObj.SetActive(false);
                
            }else if(slider.value > 0.2f){
                m_blurObj.SetActive(true);
                
            }else{
                m_blurObj.SetActive(false);
            }

            if (m_blurObj.activeSelf)
            {
                // Addition binds tighter than the shift, so this is minus half of the background
                // width plus sprite width: a 400 background and 40 sprite give -220. endPos.x then
                // adds the filled width, so a 400-wide foreground at 0.5 gives -220 + 200 = -20.
                int intWidth = -(slider.backgroundWidget.width + sp.width >> 1);
                UnityEngine.Vector3 endPos = UnityEngine.Vector3.zero;
                endPos.x = intWidth + (float)slider.foregroundWidget.width * slider.value;

                // If the tween is already past the new end, as when progress goes back, it
                // restarts from its from position; its target is moved to the current fill edge on
                // each call.
                if (tp.value.x > endPos.x)
                {
                    tp.value = tp.from;
                }
                tp.to = endPos;

            }
        }
    }

    ///<summary> デバッグ情報設定.
    ///</summary>
    public bool setDebugText(string text)
    {
        if (m_debugInfo == null)
        {
            return false;
        }
        // Writing debug text also makes the label visible, undoing the hiding done in Awake.
        m_debugInfo.text = text;

        //表示を立てていなかったら表示をONに
        if (!m_debugInfo.gameObject.activeSelf)
        {
            m_debugInfo.gameObject.SetActive(true);
        }

        return true;
    }
}
/// <summary>
/// アクションボタン制御.
/// </summary>
public class ActionButtonControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_mainButtonObj;
    [SerializeField]
    private ActionButtonEffect m_actionButtonEffect;

    private GameDataSet m_iGDS;
    
    private UIWidget m_widget;


    /// <summary>
    /// Awake and Start both run initialize; the null checks make each lookup happen once, but the
    /// anchors are re-applied and the button reset to hidden each time.
    /// </summary>
    private void Awake()
    {
        initialize();
    }

    private void Start()
    {
        initialize();
    }

    private void initialize()
    {
        if (m_iGDS == null)
        {
            m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        }
        if (m_widget == null)
        {
            m_widget = m_mainButtonObj.GetComponent<UIWidget>();
        }
        rotateSetting();
        // enabelFlag starts true, so showing the button then depends only on dispFlag; disp false
        // keeps it hidden until Update decides.
        enabelFlag = true;
        disp = false;
    }

    private void Update()
    {
        // Without game data or a game menu the button is forced hidden and enabelFlag is restored
        // to true.
        if (m_iGDS == null || m_iGDS.m_gameMenu == null)
        {
            enabelFlag = true;
            disp = false;
            return;
        }
        // Shown only when both flags are true; this is re-applied every frame, so a direct write
        // to disp from outside lasts only until the next Update.
        disp = (dispFlag && enabelFlag) ? true : false;
    }

    public bool enabelFlag { get; set; }

    public bool dispFlag { get; set; }

    /// <summary>
    /// Write-only: the button's active state is the only record of the last value.
    /// </summary>
    public bool disp
    {
        set {
            m_mainButtonObj.SetActive(value);
        }
    }

    /// <summary>
    /// アクションボタン制御用オブジェクトを取得する。
    /// </summary>
    public ActionButtonEffect actionButtonEffect
    {
        get {
            return m_actionButtonEffect;
        }
    }

    /// <summary>
    /// Both orientations give the button a 120-unit band: landscape from 34 to 154, portrait from 0
    /// to 120. UpdateAnchors applies the new offsets at once. m_widget must already be set, which
    /// initialize does before calling this.
    /// </summary>
    public void rotateSetting(){
        //メインボタンの場所
        if (ResolutionSetting.RotateScreenNormal()) {
        //横
            m_widget.bottomAnchor.absolute = 34;
            m_widget.topAnchor.absolute = 154;

        } else {
            //縦
            m_widget.bottomAnchor.absolute = 0;
            m_widget.topAnchor.absolute = 120;
        }
        m_widget.UpdateAnchors();
    }
}

/// <summary>
/// Runs the action button's effect layer: everything is hidden while the button is hidden, the
/// button flashes while a target is within battle range in the qualifying modes, and a tutorial
/// marker is toggled. The flash remembers the target's group and id so the start clip plays once
/// per flash.
/// </summary>
public class ActionButtonEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject m_effectObj;
    [SerializeField]
    private Animator m_useAnimator;
    [SerializeField]
    private Animator m_flashAnimator;
    [SerializeField]
    private GameObject m_tutorialObj;

    private GameDataSet m_iGDS;
    private GameOptionDataSet m_iGOP;
    private DrawObjectManager m_iDOM;
    private bool m_flashAnimFlag;
    /// <summary>
    /// -1 means no flash target; stopFlashAnim restores it so the next isChangedFlashTarget call
    /// reports a change for any target whose ids are not both -1.
    /// </summary>
    private int m_flashTargetGroupId = -1;
    private int m_flashTargetId = -1;


    private void Awake()
    {
        initialize();
    }

    private void Start()
    {
        initialize();
    }

    private void initialize()
    {
        if (m_iGDS == null)
        {
            m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        }
        if (m_iGOP == null)
        {
            m_iGOP = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);
        }
        if (m_iDOM == null)
        {
            m_iDOM = (DrawObjectManager)InstanceManager.getInstance().getInstance(INSTANCEID.DRAWOBJECT_MANAGER);
        }
        // Starting hidden also plays both stop clips and hides the tutorial marker.
        disp = false;
    }

    /// <summary>
    /// Hiding resets both animations and the tutorial marker before the effect object; showing only
    /// activates the effect object. Update writes this every frame, so the stop clips are replayed
    /// each frame while hidden.
    /// </summary>
    private bool disp
    {
        set
        {
            //非表示の時用
            if (!value)
            {
                stopFlashAnim();
                stopUseAnim();
                m_tutorialObj.SetActive(false);
            }
            m_effectObj.SetActive(value);
        }
    }

    private void Update()
    {
        //アクションボタンが非表示であれば処理しない。
        if (m_iGDS.m_ScreenShotControl.isHideUI() || !m_iGDS.m_gameMenu.isActionButtonDisp())
        {
            //非表示への制御。
            disp = false;
            return;
        }
        //表示への制御。
        disp = true;

        //アニメーションさせるか。
        bool isAnim = false;

        //行動不能(非表示もこの範囲)であれば処理しない。
        if (m_iGDS.m_myStatus == null || !m_iGDS.m_myStatus.isActable())
        {
            // A missing or non-actable status never flashes, which also covers the hidden cases.
            isAnim = false;
        }
        else if (!m_iGDS.isBattleMode() && m_iGDS.isCasting())
        {
            isAnim = false;
        }
        //バトルオート中、アクションオートかつアクションスキルかつアクションスキル照準設定かつ選択中ターゲットがセットされている。
        else if (!m_iGDS.isBattleMode() && m_iGDS.getTargetActionMode() == (int)MyCharacterController.TargetactionMode.ASSAULT ||
                 m_iGDS.isBattleMode() && m_iGOP.getAutoSkillType() != (int)GameOptionDataSet.Autoskill.COMMAND && m_iGDS.m_autoSkill.isActionSkill() == true)
        {
            // && binds before ||, so this holds either outside battle mode in assault mode, or in
            // battle mode with a non-command auto-skill type and an action skill set.
            isAnim = true;
        }

        if (isAnim)
        {
            DrawObjectManagerObject target = m_iDOM.getSelect();
            bool isLong = m_iGDS.isLongRangeAttack();

            //敵対対象か。
            if (MyCharacterController.checkMinBattleRange(target, m_iGDS.m_myPos, isLong))
            {
                //ターゲット対象が変わっていたら
                if (isChangedFlashTarget(target.m_characterGroupId, target.m_characterId))
                {
                    // startFlashAnim acts only when no flash is running, so while one runs the
                    // recorded ids and the clip stay as they are.
                    startFlashAnim(target.m_characterGroupId, target.m_characterId);
                }
            }																		// 間合外である
            else if (!MyCharacterController.isFirstAutoAttackDist(target, m_iGDS.m_myPos, m_iGDS.getWalkSpeed(), isLong))
            {
                // Between the minimum battle range and the first auto-attack distance the flash is
                // left as it is; only a target beyond that distance stops it.
                stopFlashAnim();
            }
        }
        else
        {
            stopFlashAnim();
        }

        // Evaluated on every visible frame, separately from the flash logic.
        m_tutorialObj.SetActive(isTutorial());
    }

    public void stopUseAnim()
    {
        // Plays Animator states by name, so these names must exist in the assigned controller.
        m_useAnimator.Play("ActionButtonUseStop");
    }

    public void startUseAnim()
    {
        m_useAnimator.Play("ActionButtonUseStart");
    }

    private void stopFlashAnim()
    {
        m_flashAnimFlag = false;
        m_flashTargetGroupId = -1;
        m_flashTargetId = -1;
        m_flashAnimator.Play("ActionButtonFlashStop");
    }

    private void startFlashAnim(int groupId, int targetId)
    {
        // The guard keeps the start clip from restarting every frame while the flash runs.
        if (!m_flashAnimFlag)
        {
            m_flashAnimFlag = true;
            m_flashTargetGroupId = groupId;
            m_flashTargetId = targetId;
            m_flashAnimator.Play("ActionButtonFlashStart");
        }
    }

    private bool isChangedFlashTarget(int groupId, int targetId)
    {
        // True when either id differs; with the reset values -1 and -1 stored, any real target
        // counts as changed.
        return (m_flashTargetGroupId != groupId || m_flashTargetId != targetId) ? true : false;
    }

    /// <summary>
    /// チュートリアル中のターゲットか判定する。
    /// </summary>
    /// <returns>判定結果。</returns>
    private bool isTutorial()
    {
        // チュートリアル中ではない。
        if (m_iGDS.getControlMode() != (int)GameDataSet.CONTROL.ALL || !m_iGDS.m_gameMenu.IsTutorrialEnable())
        {
            // The marker is considered only in full control mode with the menu's tutorial enabled.
            return false;
        }

        //ドローオブジェクトマネージャーインスタンス取得
        DrawObjectManager manager = (DrawObjectManager)InstanceManager.getInstance().getInstance(INSTANCEID.DRAWOBJECT_MANAGER);
        // オートトラッキングクエストである
        if (m_iGDS.getTutorialCoreTimeFlag() && m_iGDS.m_myStatus.nMenuLevel == 0 && m_iGDS.m_myStatus.nMenuSubLevel == 0 && m_iGDS.m_svoptAutoTrackingQuest && !m_iGDS.m_myStatus.IsTrackingQuest())
        {
            DrawObjectManagerObject target = manager.getSelect();
            // Auto-tracking-quest case: the marker shows for a selected target of character group
            // 64 in NPC action mode, only at menu level 0 and sub-level 0 while no quest is being
            // tracked.
            if (target != null && target.m_characterGroupId == 64 && m_iGDS.getTargetActionMode() == (int)MyCharacterController.TargetactionMode.NPC)
            {
                return true;
            }
        }

        CNpcManager cNpcManager = (CNpcManager)InstanceManager.getInstance().getInstance(INSTANCEID.NPC_MANAGER);
        // チュートリアル中でイベントが起動していない
        if (m_iGDS.isTutorialZone() && m_iGDS.m_progBar.isComplete() && !m_iGDS.m_AreaWarpInfo.isOpen() && !cNpcManager.isActiveEvent() && !m_iGDS.isBattleMode() && !m_iGDS.m_autoEquipDialog.isOpen() && !m_iGDS.m_gameMenu.m_menuNavi.containsAction(MenuNavi.Mode.StatAllocation))
        {
            // This branch needs the tutorial zone, a complete progress bar, and none of warp
            // dialog, NPC event, battle, auto-equip dialog or stat-allocation navi. Assault mode
            // then shows the marker for any selected target; other modes only for the tutorial's
            // configured target when it is the current selection of group 64 in NPC mode.
            if (m_iGDS.getTargetActionMode() == (int)MyCharacterController.TargetactionMode.ASSAULT)
            {
                DrawObjectManagerObject target = manager.getSelect();
                if (target != null)
                {
                    return true;
                }
            }
            else
            {
                ModeGameMain gmg = (ModeGameMain)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN);
                MyCharacterController mcc = (MyCharacterController)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_MYCHARACTERMOVE);
                DrawObjectManagerObject tutorialTarget = gmg.getTutorialTarget();
                //チュートリアルで設定されているNPCである
                if (tutorialTarget != null && tutorialTarget == manager.getSelect() && tutorialTarget.m_characterGroupId == 64 && m_iGDS.getTargetActionMode() == (int)MyCharacterController.TargetactionMode.NPC)
                {
                    return true;
                }
            }
        }

        //チュートリアル中のターゲットでは無い。
        return false;
    }
}
/// <summary>
/// Fills the target-info panel beside the action button with an icon chosen by action mode, the
/// target's name, a quest hint and an in-range notice, plus the configured auto skill's name tinted
/// by effect type. Update decides every frame whether the panel shows.
/// </summary>
public class ActionButtonInfo : MonoBehaviour
{
    [SerializeField]
    private GameObject m_targetInfoObj;
    [SerializeField]
    private UISprite m_iconSprite;
    [SerializeField]
    private UILabel m_targetLabel;
    [SerializeField]
    private UILabel m_questLabel;
    [SerializeField]
    private UILabel m_autoSelectLabel;

    private GameDataSet m_iGDS;
    private GameOptionDataSet m_iGOP;
    private TweenColor m_tweenColor;


    private void Awake()
    {
        initialize();
    }

    private void Start()
    {
        initialize();
    }

    private void initialize()
    {
        if (m_iGDS == null)
        {
            m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        }
        if (m_iGOP == null)
        {
            m_iGOP = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);
        }

        if (m_tweenColor == null)
        {
            // The auto-skill label's TweenColor is cached so it can be switched on while an
            // elemental charge is set.
            m_tweenColor = m_autoSelectLabel.transform.gameObject.GetComponent<TweenColor>();
        }

        disp = false;
    }

    /// <summary>
    /// 表示フラグを設定する。
    /// </summary>
    private bool disp
    {
        set
        {
            m_targetInfoObj.SetActive(value);
        }
    }

    /// <returns>処理結果。</returns>
    private bool isTargetInfo()
    {
        // 動作非常時か戦闘モード中の行動可能状態
        bool isActable = false;
        // The panel is allowed when not casting and either in AUTHORATY or AUTORUN mode, or
        // outside battle with the action instruction shown; a hidden UI or hidden action button
        // overrides both.
        if (!m_iGDS.isCasting())
        {
            if (m_iGDS.getTargetActionMode() == (int)MyCharacterController.TargetactionMode.AUTHORATY || m_iGDS.getTargetActionMode() == (int)MyCharacterController.TargetactionMode.AUTORUN)
            {
                isActable = true;
            }
            else if (!m_iGDS.isBattleMode() && m_iGDS.isActionInstructionDisp())
            {
                isActable = true;
            }
        }
        //アクションボタンが非表示であれば表示しない。
        if (m_iGDS.m_ScreenShotControl.isHideUI() || !m_iGDS.m_gameMenu.isActionButtonDisp())
        {
            isActable = false;
        }
        return isActable;
    }

    /// <summary>
    /// The skill label is refreshed first, then one of three panel cases applies in priority order.
    /// </summary>
    private void Update()
    {
        //設定スキル名表示
        setAutoSkillName();

        //行動不能
        if (m_iGDS.m_myStatus != null && !m_iGDS.m_myStatus.isActable() && m_iGDS.getControlMode() == (int)GameDataSet.CONTROL.ALL && m_iGDS.isBattleMode() && m_iGOP.getAutoSkillType() != (int)GameOptionDataSet.Autoskill.COMMAND)
        {
            // In battle under a non-command auto-skill type, a non-actable player in full control
            // mode gets the stop icon and empty labels ahead of any target checks.
            setIcon("MARK_STOP");
            m_targetLabel.text = string.Empty;
            m_questLabel.text = string.Empty;
            disp = true;
        }
        //ターゲットが無い。
        else if (!isTargetInfo() || !setIcon())
        {
            // setIcon only runs once isTargetInfo has passed; its false return for an unknown
            // action mode also hides the panel.
            disp = false;
        }
        else
        {
            disp = true;
            int actionMode = m_iGDS.getTargetActionMode();
            string target = string.Empty;
            string questMessage = string.Empty;

            GameOptionDataSet iGOP = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);
            DrawObjectManager manager = (DrawObjectManager)InstanceManager.getInstance().getInstance(INSTANCEID.DRAWOBJECT_MANAGER);
            DrawObjectManagerObject dmo = manager.getSelect();

            if (dmo != null)
            {
                // The name always ends with a newline, so an appended enemy message lands on the
                // second line.
                target = dmo.m_name.ToString() + "\n";
                // The quest hint appears only for an NPC showing the exclamation icon while in NPC
                // action mode.
                if (dmo.isNPC() && actionMode == (int)MyCharacterController.TargetactionMode.NPC && dmo.getQuestIcon() == (int)FieldMenuNPC.questIcon.EXCLAMATON)
                {
                    questMessage = Util.getGameMessage((int)Def.STR.QUEST_INFO_MESSAGE).ToString();
                }
                if (actionMode == (int)MyCharacterController.TargetactionMode.ASSAULT && !m_iGDS.isBattleMode())
                {
                    //手動攻撃モードでなければ間合い外と判定
                    bool isDistCheck = true;
                    // With manual assault mode on, the notice is added without a range check;
                    // otherwise the selected target must be within minimum battle range.
                    if (!iGOP.isActionAssultMode())
                    {
                        //ターゲット取得
                        DrawObjectManagerObject target2 = manager.getSelect();
                        if (target2 == null || !MyCharacterController.checkMinBattleRange(target2, m_iGDS.m_myPos, m_iGDS.isLongRangeAttack()))
                        {
                            isDistCheck = false;
                        }
                    }

                    //戦闘モード中以外のアンオート中で、選択中がいてかつ間合い圏内である。
                    if (isDistCheck)
                    {
                        string mess = Util.getGameMessage((int)Def.STR.ENEMY_PROCESS_MESSAGE).ToString();
                        target += mess;
                    }
                }
            }
            m_targetLabel.text = target;
            m_questLabel.text = questMessage;
        }
    }

    /// <param name="spriteName">スプライト名。</param>
    /// <returns>処理結果。</returns>
    private bool setIcon(string spriteName = null)
    {
        // An explicit sprite name wins and always counts as success; otherwise a missing or
        // non-actable status gives the stop icon before the mode switch.
        if (spriteName != null)
        {
            m_iconSprite.spriteName = spriteName;
            return true;
        }

        if (m_iGDS.m_myStatus == null || !m_iGDS.m_myStatus.isActable())
        {
            m_iconSprite.spriteName = "MARK_STOP";
            return true;
        }

        int actionMode = m_iGDS.getTargetActionMode();
        switch (actionMode)
        {
            case (int)MyCharacterController.TargetactionMode.AUTHORATY:
                m_iconSprite.spriteName = "BUTTON_TARGET_MONSTER";
                break;
            case (int)MyCharacterController.TargetactionMode.ASSAULT:
                m_iconSprite.spriteName = "targeticon_1C";
                break;
            case (int)MyCharacterController.TargetactionMode.NPC:
                m_iconSprite.spriteName = "targeticon_3C";
                break;
            case (int)MyCharacterController.TargetactionMode.AREAWARP:
                m_iconSprite.spriteName = "targeticon_2A";
                break;
            case (int)MyCharacterController.TargetactionMode.AUTORUN:
                m_iconSprite.spriteName = "BUTTON_AUTORUN_ON";
                break;
            default:
                m_iconSprite.spriteName = string.Empty;
                // Unknown modes clear the icon and return false, which Update treats as having no
                // target.
                return false;
        }
        return true;
    }

    private void setAutoSkillName()
    {
        // The label is cleared in four cases: no action button control, no action skill, a control
        // mode other than ALL, or a skill whose skill id and item id are both 0.
        if (m_iGDS.m_gameMenu.m_actionButtonControl == null)
        {
            m_autoSelectLabel.text = string.Empty;
            return;
        }

        CAutoSkill.ActionSkill actionSkill = m_iGDS.m_autoSkill.getActionSkill();
        if (actionSkill == null)
        {
            m_autoSelectLabel.text = string.Empty;
            return;
        }

        // 自動操作時のみ表示
        if (m_iGDS.getControlMode() != (int)GameDataSet.CONTROL.ALL)
        {
            m_autoSelectLabel.text = string.Empty;
            return;
        }

        if (actionSkill.m_skillId == 0 && actionSkill.m_itemId == 0)
        {
            m_autoSelectLabel.text = string.Empty;
            return;
        }

        Color color = Color.white;
        // With an elemental charge the tween is switched on; otherwise it is switched off and the
        // color is picked by effect type, with 1, 2 and 3 each getting a fixed tint and any other
        // value staying white.
        if ( actionSkill.m_elementalCharge )
        {
            if (!m_tweenColor.enabled)
            {
                m_tweenColor.enabled = true;
            }
        }
        else
        {
            if (m_tweenColor.enabled)
            {
                m_tweenColor.enabled = false;
            }
            switch (actionSkill.m_skillEffectType)
            {
                case 1:
                    color = new Color(0.6f, 0.7f, 1.0f);
                    break;
                case 2:
                    color = new Color(1.0f, 0.7f, 0.5f);
                    break;
                case 3:
                    color = new Color(1.0f, 1.0f, 0.5f);
                    break;
            }
        }

        m_autoSelectLabel.text = actionSkill.m_name.ToString();
        m_autoSelectLabel.color = color;
    }
}

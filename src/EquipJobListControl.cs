/*
 * Runs a horizontally scrolling, self-centring carousel of the player's jobs and tells
 * EquipTopControl which job is centred. makeJobList collects each held job id from 0 to 15 into
 * m_jobDataList. makeList then clones one EquipJobIcon per entry and stores its transform in the
 * JobData, so list index, icon index and transform line up. UICenterOnChild calls selectIcon when
 * an icon settles at the centre, and arrows, taps and the initial current-job focus all move the
 * view by centring on a JobData transform. Update runs the timers and shows job names near the
 * centre while dragging.
 */
using System;
using System.Linq;
using UnityEngine;
using Transform = UnityEngine.Transform;
using misaRex;
using wrap;

public class EquipJobListControl : MonoBehaviour
{

    #region メンバ変数

    [SerializeField]
    private TweenPosition[] m_cursorAnim = new TweenPosition[2];

    /// <summary>
    /// Slot 0 is wired to OnCursorLeft and slot 1 to OnCursorRight in Start.
    /// </summary>
    [SerializeField]
    private PressButton[] m_pressButton = new PressButton[2];

    [SerializeField]
    private EquipTopControl m_equipTopControl;

    [SerializeField]
    private UILabel m_nameLabel;

    [SerializeField]
    private UIWrapContent m_wrapContent;

    [SerializeField]
    private UICenterOnChild m_centerOnChild;

    [SerializeField]
    private EquipJobIcon m_itemMaster;

    [SerializeField]
    private UIScrollView m_scrollView;

    /// <summary>
    /// The world position that Update measures icons against when deciding which name label to show
    /// during a drag.
    /// </summary>
    [SerializeField]
    private Transform m_centerJobPosition;

    private GameObject m_selectedIconObject;

    public class JobData
    {
        public int m_jobId;

        public string m_name;

        public int m_level;

        /// <summary>
        /// makeList sets this to the cloned icon's transform, and centring relies on it.
        /// </summary>
        public Transform m_transform;
    }

    /// <summary>
    /// Holds JobData in ascending job id order; its indices match the EquipJobIcon indices.
    /// </summary>
    private Vector m_jobDataList;

    private bool m_updateFlag;

    /// <summary>
    /// After makeList this holds the list index of the current job. The first selectIcon raises
    /// m_updateFlag so that Update centres on this job once and then clears both fields.
    /// </summary>
    private int m_forceIndex = -1;

    private readonly float TOUCH_WAIT_TIME = 1.0f;
    /// <summary>
    /// Seconds left during which cursor and tap input is ignored; setTouchDisableWait sets it to
    /// TOUCH_WAIT_TIME.
    /// </summary>
    private float m_touchWaitTimer;

    bool m_initFlag = false;

    /// <summary>
    /// Seconds until UICenterOnChild is re-enabled after DisableScrollView.
    /// </summary>
    float m_disableScrollViewtime = 0f;
    #endregion メンバ変数

    #region メンバ関数

    private void Start()
    {
        m_pressButton[0].actionFunc = OnCursorLeft;
        m_pressButton[1].actionFunc = OnCursorRight;
    }

    void Update()
    {

        if (m_jobDataList == null)
        {
            return;
        }

        // While centring is disabled, the timer counts down and centring is turned back on at
        // zero; for example, DisableScrollView's 0.5 s passes in about 30 frames at 60 fps.
        if (m_centerOnChild != null &&
            !m_centerOnChild.isActiveAndEnabled)
        {
            m_disableScrollViewtime -= Time.deltaTime;
            if (m_disableScrollViewtime <= 0f)
            {
                m_disableScrollViewtime = 0f;
                m_centerOnChild.enabled = true;

            }

        }


        // Runs once after the first selectIcon to centre on the player's current job, then clears
        // both fields so it does not repeat.
        if (m_updateFlag && m_forceIndex != -1)
        {
            JobData data = (JobData)m_jobDataList.elementAt(m_forceIndex);
            if (data != null)
            {
                m_centerOnChild.CenterOn(data.m_transform);
            }
            m_forceIndex = -1;
            m_updateFlag = false;
        }

        if (m_touchWaitTimer > 0)
        {
            m_touchWaitTimer -= Time.deltaTime;
            if (m_touchWaitTimer < 0)
            {
                m_touchWaitTimer = 0.0f;
            }
        }

        // Only direct children of the wrap content count, so nested EquipJobIcon objects are
        // skipped.
        EquipJobIcon[] jobIcons = ((m_wrapContent).GetComponentsInChildren<EquipJobIcon>(true)
          .Where(obj => obj.transform.parent == m_wrapContent.transform)).ToArray();

        foreach (EquipJobIcon icon in jobIcons)
        {
            // A name shows only while the user drags and an icon other than the selected one is
            // within 0.15 world units of the centre marker.
            icon.m_jobNameLabel.gameObject.SetActive(Vector3.Distance(icon.transform.position, m_centerJobPosition.position) < 0.15f
              && icon.gameObject != m_selectedIconObject && m_scrollView.isDragging);
        }
    }

    /**
   * 初期化
   */
    public void initialize()
    {

        // makeList runs only while m_initFlag is false, but the cursor tweens restart on every
        // call.
        if (!m_initFlag)
        {
            makeList();
        }

        m_cursorAnim[0].ResetToBeginning();
        m_cursorAnim[1].ResetToBeginning();
    }

    /**
   * 解放
   */
    public void release()
    {
        // Clears the job data and the init flag so that the next initialize calls makeList again.
        if (m_jobDataList != null)
        {
            m_jobDataList.removeAllElements();
            m_jobDataList = null;
        }
        m_initFlag = false;
    }

    /**
   * リスト作成
   */
    private void makeList()
    {

        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        EquipJobIcon[] jobIcons = ((m_wrapContent).GetComponentsInChildren<EquipJobIcon>(true).
          Where(obj => obj.transform.parent == m_wrapContent.transform)).ToArray();

        makeJobList();

        // With no held jobs, the whole carousel is hidden and nothing is built.
        if (m_jobDataList == null || m_jobDataList.Count == 0 || jobIcons == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        int _length = jobIcons.Length;
        // When more than one icon already sits under the wrap content, no icons are cloned, and
        // the method returns before setting onCenter or m_initFlag.
        if (_length > 1)
        {
            return;
        }
        int index = 0;
        m_forceIndex = -1;
        for (int i = 0; i < m_jobDataList.Count; i++)
        {

            JobData data = (JobData)m_jobDataList.elementAt(i);
            if (data == null)
            {
                continue;
            }

            EquipJobIcon _tmp = Instantiate(m_itemMaster) as EquipJobIcon;
            _tmp.gameObject.transform.parent = m_wrapContent.transform;
            _tmp.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            _tmp.gameObject.transform.rotation = Quaternion.identity;
            _tmp.gameObject.transform.position = Vector3.zero;
            // Icons are placed 70 local units apart along x; for example, the fourth entry (index
            // 3) sits at x = 210.
            _tmp.gameObject.transform.localPosition = new Vector3((70 * index), 0.0f, 0.0f);
            _tmp.gameObject.SetActive(true);

            string iconName = drawLib.DrawItemUtility.getJobIconSpriteName(data.m_jobId);
            bool isCurrent = data.m_jobId == gds.m_myStatus.GetClassID();
            bool isChanged = gds.m_myStatus.isJobChange(data.m_jobId);
            int level = gds.m_myStatus.GetJobLevel(data.m_jobId);
            _tmp.setIcon(index, data.m_jobId, iconName, level, isCurrent, isChanged);
            _tmp.OnClickCallback = new Action<int>(this.OnClickIcon);

            _tmp.m_jobNameLabel.text = data.m_name;

            data.m_transform = _tmp.gameObject.transform;

            // Remembers the current job so that Update can centre on it after the first centring
            // callback.
            if (isCurrent)
            {
                m_forceIndex = index;
            }

            index++;
        }

        m_centerOnChild.onCenter = this.selectIcon;
        m_updateFlag = false;

        // The template stays hidden once cloning is done, while its clones are activated
        // individually.
        m_itemMaster.gameObject.SetActive(false);

        m_scrollView.ResetPosition();

        m_initFlag = true;
    }

    /**
   * アイコン選択
   */
    public void selectIcon(GameObject o)
    {
        // The first centring after makeList raises m_updateFlag so that Update centres on the
        // current job.
        if (m_forceIndex != -1)
        {
            m_updateFlag = true;
        }
        EquipJobIcon[] jobIcons = ((m_wrapContent).GetComponentsInChildren<EquipJobIcon>(true).
          Where(obj => obj.transform.parent == m_wrapContent.transform)).ToArray();

        foreach (EquipJobIcon icon in jobIcons)
        {
            if (icon.gameObject == o)
            {
                // Locked icons are grey and unlocked ones white whether or not they are selected.
                // Only the selected icon is enlarged, named and reported through changeJob.
                icon.iconColor = icon.isLock ? Color.gray : Color.white;
                setJobName(icon.getJobId());
                m_equipTopControl.changeJob(icon.getJobId());
                icon.SetSize(true);
                m_selectedIconObject = icon.gameObject;
            }
            else
            {
                icon.iconColor = icon.isLock ? Color.gray : Color.white;
                icon.SetSize(false);
            }
        }
    }

    /**
   * 職業名を設定
   */
    private void setJobName(int id)
    {

        foreach (JobData data in m_jobDataList)
        {
            if (data.m_jobId == id)
            {
                // The name is shown after KanaConv.ConvertToZenkaku; an id with no entry leaves
                // the label unchanged.
                m_nameLabel.text = util.KanaConv.ConvertToZenkaku(data.m_name);
                break;
            }
        }

    }

    public void setTouchDisableWait()
    {
        m_touchWaitTimer = TOUCH_WAIT_TIME;
    }

    private bool isTouchEnable
    {
        get { return m_touchWaitTimer <= 0.0f; }
    }

    /**
   * 左カーソル
   */
    public void OnCursorLeft()
    {

        // Ignored while the touch wait runs, and the step is taken from whichever icon is centred
        // now.
        if (!isTouchEnable)
        {
            return;
        }

        GameObject obj = m_centerOnChild.centeredObject;
        if (obj == null)
        {
            return;
        }

        EquipJobIcon icon = obj.GetComponent<EquipJobIcon>();
        // Wraps around, so from index 0 it goes to the last entry; for example, with 5 jobs it
        // goes to index 4.
        int index = icon.getIndex() - 1;
        if (index < 0)
        {
            index = m_jobDataList.Count - 1;
        }

        JobData data = (JobData)m_jobDataList.elementAt(index);
        if (data != null)
        {
            m_centerOnChild.CenterOn(data.m_transform);
        }
    }

    /**
   * 右カーソル
   */
    public void OnCursorRight()
    {

        if (!isTouchEnable)
        {
            return;
        }

        GameObject obj = m_centerOnChild.centeredObject;
        if (obj == null)
        {
            return;
        }

        EquipJobIcon icon = obj.GetComponent<EquipJobIcon>();
        // From the last entry it wraps to 0; for example, index 4 of 5 goes to index 0.
        int index = icon.getIndex() + 1;
        if (index >= m_jobDataList.Count)
        {
            index = 0;
        }

        JobData data = (JobData)m_jobDataList.elementAt(index);
        if (data != null)
        {
            m_centerOnChild.CenterOn(data.m_transform);
        }
    }

    /**
   * 職業アイコンタッチ
   */
    public void OnClickIcon(int index)
    {

        if (!isTouchEnable)
        {
            return;
        }

        // index is the icon's own list index, passed in by EquipJobIcon.OnClickIcon.
        JobData data = (JobData)m_jobDataList.elementAt(index);
        if (data != null)
        {
            m_centerOnChild.CenterOn(data.m_transform);
        }
    }

    /**
   * 選択した職業を取得
   */
    public int getSelectJob()
    {

        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        // Falls back to the player's class id when the carousel is inactive or nothing is centred.
        int job = gds.m_myStatus.GetClassID();

        if (this.gameObject.activeSelf)
        {

            GameObject obj = m_centerOnChild.centeredObject;
            if (obj != null)
            {
                EquipJobIcon icon = obj.GetComponent<EquipJobIcon>();
                job = icon.getJobId();
            }
        }

        return job;
    }

    public void makeJobList()
    {
        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        if (m_jobDataList == null)
        {
            m_jobDataList = new Vector();
        }
        m_jobDataList.removeAllElements();

        // Job ids 0 to 15 are checked, and each id for which hasJobBit is true is added in
        // ascending order with its name from GameDataSet.classNameFull.
        for (int i = 0; i < 16; i++)
        {
            if (gds.m_myStatus.hasJobBit(i))
            {

                JobData _d = new JobData();

                _d.m_jobId = i;
                _d.m_level = gds.m_myStatus.GetJobLevel(i);
                _d.m_name = util.Util.getGameMessage(GameDataSet.classNameFull[i]).ToString();
                m_jobDataList.addElement(_d);
            }
        }
    }

    public void DisableScrollView()
    {
        if (m_centerOnChild != null)
        {
            m_centerOnChild.enabled = false;
            // Centring stays off for 0.5 seconds, after which Update re-enables it.
            m_disableScrollViewtime = 0.5f;
        }
    }

    #endregion メンバ関数
}

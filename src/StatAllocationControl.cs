/*
 * Runs a screen where the player spends stat points across six stats before sending them in one
 * request. Six AbilityEditData entries are loaded from m_iGDS.m_myStatus and edited through the
 * buttons. Each change is mirrored to the radar chart, the edit buttons and both the landscape and
 * portrait sub-controls. m_mode gates input: submitting moves it from MODE_EDIT to MODE_POWERUP.
 * Update then waits for the stored left point count to change, plays the effect for three seconds,
 * reloads the data and returns to MODE_EDIT. Start draws on state that InitUI (or InitUIDev) and
 * the Set* methods store.
 */
using UnityEngine;
using System.Collections.Generic;

//
// スキルポイント割り振り
//
public class StatAllocationControl : MonoBehaviour {
	/// <summary>
	/// Values for m_mode. Only MODE_EDIT accepts clicks. MODE_POWERUP waits, after a successful
	/// submit, for m_myStatus.m_leftStPoint to differ from m_leftPoint0. MODE_POWERUP2 times the
	/// power-up effect before reloading.
	/// </summary>
	private const int MODE_EDIT = 0;
	private const int MODE_POWERUP = 1;
	private const int MODE_POWERUP2 = 2;
	
	/// <summary>
	/// Two layouts of the same panel. UpdateSubControl activates one of them by orientation and
	/// points m_subCurrent at it, but most methods write to both so the hidden one stays in step.
	/// </summary>
	public StatAllocationSubControl m_subLandscape;
	public StatAllocationSubControl m_subPortrait;
	
	/// <summary>
	/// Each button learns its index into m_data through SetStatusId in UpdateEditButon; the MND
	/// button gets index 3 and the INT button index 2.
	/// </summary>
	public StatAllocationEditButton m_btnSTR;
	public StatAllocationEditButton m_btnVIT;
	public StatAllocationEditButton m_btnMND;
	public StatAllocationEditButton m_btnINT;
	public StatAllocationEditButton m_btnAGI;
	public StatAllocationEditButton m_btnDEX;

	public DialogWindow m_dialog;

	public WLTouchEvent m_wlTouchEvent;

	public DialogWindow m_objHelpWindow;

	/// <summary>
	/// Reparented by UpdateSubControl under the active layout's m_objBaseRadarChart at zero offset
	/// and unit scale.
	/// </summary>
	public GameObject m_statAllocateEditControl;

	private UIWidget m_widget = null;
	private RadarChartControl m_radarChart;
	private StatAllocationCharaViewControl m_charaView;
	private StatAllocationPowerupEffect m_effectPowerup;
	private StatAllocationTutorial m_tutorial;	
	private GameObject m_objMagicSquqre;
	private GameObject m_objCommonHelpWindow;

	private StatAllocationSubControl m_subCurrent = null;

	public GameObject m_prefabCommonHelpWindow;

	/// <summary>
	/// Per-stat edit record. m_point is the displayed base value and m_allocated the points already
	/// allocated. m_add_edit is the pending count not yet sent. getDispAdd shows ten per pending
	/// point, so 3 pending points display as 30.
	/// </summary>
	public class AbilityEditData {
		public int m_statusId = 0;
        public int m_nodeId = 0;
		public int m_point = 0;
		public int m_base = 0;
		public int m_allocated = 0;
		public int m_add_edit = 0;

		// +ボタン推奨振り分け処理
		public int m_better = 0;
		/// <summary>
		/// m_better_level, m_better_differences and m_better_edit are scratch values that
		/// SetOsusumePoint rewrites on every call.
		/// </summary>
		public int m_better_differences = 0;
		public int m_better_level = 0;
		public int m_better_edit = 0;
		
		public int getDispBase() { return m_point; }
		public int getDispAdd() { return m_add_edit * 10; }
		public int getDispAllocated() { return m_allocated; }
	};
	
	/// <summary>
	/// Snapshot of derived character values, filled by StoreCurrentData just before a submit.
	/// </summary>
	public class CharaStatusData {
		public int m_nMaxHP = 0;
		public int m_nMaxMana = 0;
		public int m_atk = 0;
		public int m_matk = 0;
		public int m_heal = 0;
		public int m_rstCritical = 0;
		public int m_rstSleep = 0;
		public int m_avoid = 0;
		public int m_hit = 0;
		public int m_pcrit = 0;
		public int m_mcrit = 0;
	};

	private int m_maxPoint = 150;

	/// <summary>
	/// Filled in Start in STR, VIT, MND, INT, AGI, DEX order; only ShowEditStatusAll reads it.
	/// </summary>
	private List<StatAllocationEditButton> m_editButtonList = new List<StatAllocationEditButton>();
	
	// Use this for initialization
	void Awake() {
		m_widget = GetComponent<UIWidget>();

		// Placeholder arrays so m_data is non-null before InitUI replaces it. m_dataOld needs real
		// elements because Copy writes into existing objects.
		m_data = new AbilityEditData[6];
		m_dataOld = new AbilityEditData[6];
		for (int id = 0; id < m_data.Length; id ++) {
			m_data[id] = new AbilityEditData();
			m_dataOld[id] = new AbilityEditData();
		}
		m_charaStatusOld = new CharaStatusData();

		m_sound = GetComponent<StatAllocationSound>();
	}
	void Start() {

		// Cached so Update can detect an orientation change by comparing against it.
		bool landscape = Screen.width > Screen.height;
		m_isLanscape = landscape;

		Fit2UIRoot();
		
		InitInfoAbility();
		UpdateSubControl();
		
		m_dialog.gameObject.SetActive(true);
		m_dialog.gameObject.SetActive(false);

		SetOneLineMessage();
		
		UpdateLeftPoint();
		
		// Seeds every radar node with its base and allocated values, scaled against m_totalPoint,
		// before the chart is drawn.
		if (m_radarChart != null) {
			for (int i = 0; i < m_data.Length; i++) {
                AbilityEditData d = m_data[i];
				m_radarChart.SetBasePoint(d.m_nodeId, d.m_point, d.m_allocated);
            }
			m_radarChart.SetMaxPoint(GetMaxPoint());
            m_radarChart.UpdateRadarChart();
            
            UpdateRadarChartBasePoint();
		}

		m_editButtonList.Add(m_btnSTR);
		m_editButtonList.Add(m_btnVIT);
		m_editButtonList.Add(m_btnMND);
		m_editButtonList.Add(m_btnINT);
		m_editButtonList.Add(m_btnAGI);
		m_editButtonList.Add(m_btnDEX);
		
		UpdateEditButon();
		
		// Leaves every button out of edit mode. Names and values are hidden unless some button is
		// already in edit mode, in which case ShowEditStatusAll forces them on.
		ExitEditModeAll(false);
		ShowEditStatusAll(false, false);

        UpdateInfoCharaClass();

        // Nothing is pending yet, so Submit starts disabled; the recommend button is enabled only
        // while points remain.
        SetEnableSubmit(false);
		SetEnableOsusume(m_leftPoint > 0);

        if (m_effectPowerup != null) {
			m_effectPowerup.SetOtherCamera(m_radarChart.m_camera, m_charaView.m_camera);
		}
		
		if (m_objHelpWindow != null && m_objHelpWindow.gameObject != null) {
			m_objHelpWindow.gameObject.SetActive(false);
		}

		// Outside SA mode the dialog's callback closes the screen. The tutorial can only start in
		// SA mode, because InitUI clears m_isTutorial otherwise.
		if (!m_saMode) {
			ShowNotSAModeDialog();
		}
		else if (m_isTutorial) {
			m_tutorial.StartTutorial(this);
		}
	}
	
	/// <summary>
	/// Applied to both layouts so an orientation change shows the same button state.
	/// </summary>
	private void SetEnableSubmit(bool flag) {
		if (m_subLandscape != null && m_subLandscape.m_btnSubmit != null) {
			m_subLandscape.m_btnSubmit.isEnabled = flag;
		}
		if (m_subPortrait != null && m_subPortrait.m_btnSubmit != null) {
			m_subPortrait.m_btnSubmit.isEnabled = flag;
		}		
	}

	private void SetEnableOsusume(bool flag) {
		if (m_subLandscape != null && m_subLandscape.m_btnOsusume != null) {
			m_subLandscape.m_btnOsusume.isEnabled = flag;
		}
		if (m_subPortrait != null && m_subPortrait.m_btnOsusume != null) {
			m_subPortrait.m_btnOsusume.isEnabled = flag;
		}
	}

	/// <summary>
	/// Picks the layout matching m_isLanscape, records it in m_subCurrent and moves the edit
	/// control onto that layout's radar chart base.
	/// </summary>
	private void UpdateSubControl() {
		if (m_isLanscape) {
            if (m_subLandscape != null) {
				m_subCurrent = m_subLandscape;
				m_subLandscape.gameObject.SetActive(true);
				m_subPortrait.gameObject.SetActive(false);
			}
		}
		else {
			if (m_subPortrait != null) {
				m_subCurrent = m_subPortrait;
				m_subLandscape.gameObject.SetActive(false);
				m_subPortrait.gameObject.SetActive(true);	
			}
		}
		
		if (m_isLanscape) {
			if (m_subLandscape != null) {
				m_statAllocateEditControl.transform.parent = m_subLandscape.m_objBaseRadarChart.transform;
                m_statAllocateEditControl.transform.localPosition = Vector3.zero;
                m_statAllocateEditControl.transform.localScale = Vector3.one;
			}
        }
        else {
            if (m_subPortrait != null) {
                m_statAllocateEditControl.transform.parent = m_subPortrait.m_objBaseRadarChart.transform;
                m_statAllocateEditControl.transform.localPosition = Vector3.zero;
                m_statAllocateEditControl.transform.localScale = Vector3.one;
            }
        }
    }

	private bool IsLandscape() {
		return Screen.width > Screen.height;
	}
	
	/// <summary>
	/// Centres the touch area over the character view. Landscape example: widget width 1000 and
	/// camera rect width 0.4 give x = -1000 * (0.5 - 0.2) = -300. Portrait: y reduces to height *
	/// rect.y * 0.5, so height 800 and rect.y 0.5 give 200.
	/// </summary>
	private void UpdateCharaTouchRect() {
		if (m_wlTouchEvent != null && m_widget != null && m_charaView != null && m_charaView.m_camera != null) {
			Vector3 localPos = m_wlTouchEvent.transform.localPosition;
			if (m_isLanscape) {
				float w = m_charaView.m_camera.rect.width;
				localPos.x = -m_widget.width * (0.5f - w * 0.5f);
				localPos.y = -26;
				m_wlTouchEvent.transform.localPosition = localPos;
			}
			else {
				float y = m_charaView.m_camera.rect.y;
				localPos.x = 0;
				localPos.y = m_widget.height * (0.5f + y * 0.5f) - m_widget.height*0.5f;
				m_wlTouchEvent.transform.localPosition = localPos;
			}
		}
	}
	
	// Update is called once per frame
	void Update() {
		// On an orientation change the layout is swapped and the radar chart is rebound to the new
		// layout's base object before the info panel is repositioned.
		bool landscape = IsLandscape();
		if (landscape != m_isLanscape) {
			m_isLanscape = landscape;		
			UpdateSubControl();
			UpdateRadarChartBasePoint();
			if (m_isLanscape) {
				if (m_subLandscape != null) {
					m_subLandscape.UpdateInfoAbilityPosition();
				}
			}
			else {
				if (m_subPortrait != null) {
					m_subPortrait.UpdateInfoAbilityPosition();
				}
			}
		}
		
		UpdateCharaTouchRect();
		
		// The magic square follows the active layout's chart base. In portrait its 0.9 scale is
		// multiplied by the portrait/landscape chart scale ratio; for example 0.8 / 1.0 gives
		// 0.72.
		if (m_objMagicSquqre != null && m_subCurrent != null && m_subPortrait != null && m_subLandscape != null) {
			Vector3 alphaEffectPos = m_subCurrent.m_objBaseRadarChart.transform.localPosition;
			m_objMagicSquqre.transform.localPosition = alphaEffectPos;
			
			float alphaEffectScale = 0.9f;
			if (!landscape) {
				alphaEffectScale = alphaEffectScale * m_subPortrait.m_objBaseRadarChart.transform.localScale.x / m_subLandscape.m_objBaseRadarChart.transform.localScale.x;
			}
			m_objMagicSquqre.transform.localScale = new Vector3(alphaEffectScale, alphaEffectScale, 1.0f);
		}

		if (m_radarChart != null && m_effectPowerup != null) {
			m_effectPowerup.SetBasePointObject(m_radarChart.m_objBaseRadarChart);
		}
		
		// A changed m_leftStPoint is taken as the sign that the status now includes the submitted
		// points; only then does the effect timer start.
		if (m_mode == MODE_POWERUP) {
			if (m_leftPoint0 != m_iGDS.m_myStatus.m_leftStPoint) {
				m_timePowerUpEffect = 0;
				m_mode = MODE_POWERUP2;
			}
		}
        else if (m_mode == MODE_POWERUP2) {
            // After more than 3 seconds the status is reloaded. UpdateStatusData does not touch
            // m_add_edit, so the loop below clears it and redraws the chart with the new allocated
            // values.
            m_timePowerUpEffect += Time.deltaTime;
            if (m_timePowerUpEffect > 3.0f) {
                UpdateStatusData();
                ShowInfoAbility(true, true);

                // edit を解除
                for (int i = 0; i < m_data.Length; i++) {
                    AbilityEditData d = m_data[i];
                    d.m_add_edit = 0;
					if (m_radarChart != null) {
						m_radarChart.SetBasePoint(d.m_nodeId, d.m_point, d.m_allocated);
                    	m_radarChart.SetPoint(d.m_nodeId, d.m_add_edit);
					}
                }
				if (m_radarChart != null) {
					m_radarChart.SetMaxPoint(GetMaxPoint());
					m_radarChart.UpdateRadarChart();
				}

                UpdateEditButon();

                ExitEditModeAll(false);
                UpdateLeftPoint();
                SetEnableOsusume(m_leftPoint > 0);

                // Tutorial step 71 is completed only here, once the power-up sequence has
                // finished.
                if (m_isTutorial && m_tutorial.Step == 71) {
					// チュートリアル終了
					m_tutorial.Done(71);
				}

                m_mode = MODE_EDIT;
            }
        }
        
        // Runs every frame in every mode, pushing the current m_data to both layouts.
        UpdateInfoAbility();
	}

	/// <summary>
	/// Anchors this widget to the UIRoot with zero offsets on every side so it follows the root's
	/// size.
	/// </summary>
	private void Fit2UIRoot() {
		UIWidget widget = this.GetComponent<UIWidget>();
		if (widget != null) {
			UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
			if (root != null) {
				widget.SetAnchor(root.gameObject, 0, 0, 0, 0);
			}
		}
	}

	/// <summary>
	/// Most methods dereference m_iGDS directly. Only UpdateInfoCharaClass, SetOsusumePoint and
	/// ResultDlgAskSubmit check it for null.
	/// </summary>
	private misaRex.GameDataSet m_iGDS;
	public void SetGameDataSet(misaRex.GameDataSet gameDataSet) {
		m_iGDS = gameDataSet;
	}
	public void SetRadarChartControl(RadarChartControl ctrl) {
		m_radarChart = ctrl;
	}
	/// <summary>
	/// Also routes touch events from m_wlTouchEvent to the character view's object.
	/// </summary>
	public void SetCharaViewControl(StatAllocationCharaViewControl ctrl) {
		m_charaView = ctrl;
		if (m_wlTouchEvent != null && ctrl != null) {
			m_wlTouchEvent.receiveObject = ctrl.gameObject;
		}
	}
	public void SetPowerupEffect(StatAllocationPowerupEffect ctrl) {
		m_effectPowerup = ctrl;
	}
	public void SetObjMagicSquare(GameObject obj) {
		m_objMagicSquqre = obj;
	}
	public void SetTutorialControl(StatAllocationTutorial ctrl) {
		m_tutorial = ctrl;
	}

	/// <summary>
	/// When false, allocation is disabled: UpdateStatusDataNotSAMode sets zero left points and
	/// Start shows the closing dialog.
	/// </summary>
	private bool m_saMode;

	// UIの初期化
	private int m_leftPoint0;
	/// <summary>
	/// m_leftPoint0 is the left count at load time and m_leftPoint what remains after pending
	/// edits. AddStPoint and SetOsusumePoint keep m_leftPoint0 - m_leftPoint equal to the sum of
	/// m_add_edit.
	/// </summary>
	private int m_leftPoint;
	private int m_totalPoint;
	/// <summary>
	/// m_statusId equals the array index and is sent as the status id on submit. m_nodeId selects
	/// the radar chart node.
	/// </summary>
	private AbilityEditData[] m_data;
	private AbilityEditData[] m_dataOld;

	private CharaStatusData m_charaStatusOld;
		
	private StatAllocationSound m_sound;
	
	/// <summary>
	/// Rebuilds the arrays with zero pending edits, then loads from m_iGDS. This needs
	/// SetGameDataSet first; SetTutorialControl must also come first for the tutorial to be
	/// enabled.
	/// </summary>
	public void InitUI() {
		
		m_saMode = m_iGDS.m_myStatus.isSaModeStatus(m_iGDS.m_myStatus.GetClassID());

		m_data = new AbilityEditData[6];
		m_dataOld = new AbilityEditData[6];
		for (int id = 0; id < m_data.Length; id ++) {
			m_data[id] = new AbilityEditData();
			m_dataOld[id] = new AbilityEditData();
			m_data[id].m_statusId = id;
			m_data[id].m_add_edit = 0;
		}
		m_data[0].m_nodeId = 0;	// STR
		m_data[1].m_nodeId = 1;	// VIT
		m_data[2].m_nodeId = 3;	// MND
		m_data[3].m_nodeId = 2;	// INT
		m_data[4].m_nodeId = 4;	// AGI
		m_data[5].m_nodeId = 5;	// DEX
		
		if (m_saMode) {
			UpdateStatusData();
			m_isTutorial = (m_tutorial != null);
		}
		else {
			UpdateStatusDataNotSAMode();
			m_isTutorial = false;
		}
	}
	
	/// <summary>
	/// Copies left and total points plus each stat's values. MND fields land in index 3 and INT
	/// fields in index 2, matching the button ids.
	/// </summary>
	void UpdateStatusData() {
		m_leftPoint0 = m_iGDS.m_myStatus.m_leftStPoint;
		m_leftPoint = m_leftPoint0;
		m_totalPoint = m_iGDS.m_myStatus.m_totalStPoint;
		
		AbilityEditData d;
		
		d = m_data[0];
		d.m_point = m_iGDS.m_myStatus.nStrPoint;
		d.m_base = m_iGDS.m_myStatus.m_ptBaseSTR;
		d.m_allocated = m_iGDS.m_myStatus.m_ptSTR;
		d.m_better = m_iGDS.m_myStatus.m_ptBetterSTR;

		d = m_data[1];
		d.m_point = m_iGDS.m_myStatus.nVitPoint;
		d.m_base = m_iGDS.m_myStatus.m_ptBaseVIT;
		d.m_allocated = m_iGDS.m_myStatus.m_ptVIT;
		d.m_better = m_iGDS.m_myStatus.m_ptBetterVIT;

		d = m_data[3];
		d.m_point = m_iGDS.m_myStatus.nMndPoint;
		d.m_base = m_iGDS.m_myStatus.m_ptBaseMND;
		d.m_allocated = m_iGDS.m_myStatus.m_ptMND;
		d.m_better = m_iGDS.m_myStatus.m_ptBetterMND;

		d = m_data[2];
		d.m_point = m_iGDS.m_myStatus.nIntPoint;
		d.m_base = m_iGDS.m_myStatus.m_ptBaseINT;
		d.m_allocated = m_iGDS.m_myStatus.m_ptINT;
		d.m_better = m_iGDS.m_myStatus.m_ptBetterINT;

		d = m_data[4];
		d.m_point = m_iGDS.m_myStatus.nAgiPoint;
		d.m_base = m_iGDS.m_myStatus.m_ptBaseAGI;
		d.m_allocated = m_iGDS.m_myStatus.m_ptAGI;
		d.m_better = m_iGDS.m_myStatus.m_ptBetterAGI;

		d = m_data[5];
		d.m_point = m_iGDS.m_myStatus.nDexPoint;
		d.m_base = m_iGDS.m_myStatus.m_ptBaseDEX;
		d.m_allocated = m_iGDS.m_myStatus.m_ptDEX;
		d.m_better = m_iGDS.m_myStatus.m_ptBetterDEX;
	}
	
	/// <summary>
	/// With left points forced to zero, plus presses change nothing. Base mirrors the point and no
	/// recommendation data exists.
	/// </summary>
	void UpdateStatusDataNotSAMode() {
		m_leftPoint0 = 0;
		m_leftPoint = 0;
		m_totalPoint = m_iGDS.m_myStatus.m_totalStPoint;
		
		AbilityEditData d;
		
		d = m_data[0];
		d.m_point = m_iGDS.m_myStatus.nStrPoint;
		d = m_data[1];
		d.m_point = m_iGDS.m_myStatus.nVitPoint;
		d = m_data[3];
		d.m_point = m_iGDS.m_myStatus.nMndPoint;
		d = m_data[2];
		d.m_point = m_iGDS.m_myStatus.nIntPoint;
		d = m_data[4];
		d.m_point = m_iGDS.m_myStatus.nAgiPoint;
		d = m_data[5];
		d.m_point = m_iGDS.m_myStatus.nDexPoint;

		foreach (var n in m_data) {
			n.m_base = n.m_point;
			n.m_allocated = 0;
			n.m_better = 0;
		}
	}

	/// <summary>
	/// Fills fixed values (150 left, total and base per stat) without reading any status. It
	/// requires m_radarChart to be set already.
	/// </summary>
	public void InitUIDev(bool saMode) {
		m_saMode = saMode;
		m_isTutorial = (m_tutorial != null);
		
		m_leftPoint = 150;
		m_leftPoint0 = m_leftPoint;
		m_totalPoint = 150;
		
		m_data = new AbilityEditData[6];
		m_dataOld = new AbilityEditData[6];
		for (int id = 0; id < m_data.Length; id ++) {
			m_data[id] = new AbilityEditData();
			m_dataOld[id] = new AbilityEditData();
			m_data[id].m_statusId = id;
			m_data[id].m_base = 150;
			m_data[id].m_allocated = 0;
			m_data[id].m_add_edit = 0;
		}
		m_data[0].m_nodeId = 0;	// STR
		m_data[1].m_nodeId = 1;	// VIT
		m_data[2].m_nodeId = 3;	// MND
		m_data[3].m_nodeId = 2;	// INT
		m_data[4].m_nodeId = 4;	// AGI
		m_data[5].m_nodeId = 5;	// DEX

		m_radarChart.SetMaxPoint(m_totalPoint);
	}

	/// <summary>
	/// Called right before a bulk submit so the pre-submit stats and edit data are kept in
	/// m_dataOld and m_charaStatusOld.
	/// </summary>
	void StoreCurrentData() {
		Copy(m_dataOld, m_data);
		m_charaStatusOld.m_nMaxHP = m_iGDS.m_myStatus.nMaxHP;
		m_charaStatusOld.m_nMaxMana = m_iGDS.m_myStatus.nMaxMana;
		m_charaStatusOld.m_atk = m_iGDS.m_myStatus.GetAttackPoint();
		m_charaStatusOld.m_matk = m_iGDS.m_myStatus.GetMATK();
		m_charaStatusOld.m_heal = m_iGDS.m_myStatus.m_heal;
		m_charaStatusOld.m_rstCritical = m_iGDS.m_myStatus.m_rstCritical;
		m_charaStatusOld.m_rstSleep = m_iGDS.m_myStatus.m_rstSleep;
		m_charaStatusOld.m_avoid = m_iGDS.m_myStatus.m_avoid;
		m_charaStatusOld.m_hit = m_iGDS.m_myStatus.m_hit;
		m_charaStatusOld.m_pcrit = m_iGDS.m_myStatus.m_pcrit;
		m_charaStatusOld.m_mcrit = m_iGDS.m_myStatus.m_mcrit;
	}
	
	/// <summary>
	/// Copies field values into existing dst objects, iterating over src.Length. The m_better*
	/// fields are not copied.
	/// </summary>
	void Copy(AbilityEditData[] dst, AbilityEditData[] src) {
		for (int i = 0; i < src.Length; i ++) {
			dst[i].m_statusId = src[i].m_statusId;
            dst[i].m_nodeId = src[i].m_nodeId;
            dst[i].m_point = src[i].m_point;
			dst[i].m_base = src[i].m_base;
			dst[i].m_allocated = src[i].m_allocated;
			dst[i].m_add_edit = src[i].m_add_edit;
		}
	}
	
	/// <summary>
	/// Each button is refreshed with its own m_data index, and that index is also stored back into
	/// the button as its status id.
	/// </summary>
	void UpdateEditButon() {
		if (m_btnSTR != null) {
			int id = 0;
			AbilityEditData d = m_data[id];
			UpdateStatusEditButton(id, m_btnSTR, d);
		}
		if (m_btnVIT != null) {
			int id = 1;
			AbilityEditData d = m_data[id];
			UpdateStatusEditButton(id, m_btnVIT, d);
		}
		if (m_btnMND != null) {
			int id = 3;
			AbilityEditData d = m_data[id];
			UpdateStatusEditButton(id, m_btnMND, d);
		}
		if (m_btnINT != null) {
			int id = 2;
			AbilityEditData d = m_data[id];
			UpdateStatusEditButton(id, m_btnINT, d);
		}
		if (m_btnAGI != null) {
			int id = 4;
			AbilityEditData d = m_data[id];
			UpdateStatusEditButton(id, m_btnAGI, d);
		}
		if (m_btnDEX != null) {
			int id = 5;
			AbilityEditData d = m_data[id];
			UpdateStatusEditButton(id, m_btnDEX, d);
		}
	}
	
	/// <summary>
	/// Slot 0 and 1 show the base and ten times the pending count; slot 2 shows the
	/// already-allocated points.
	/// </summary>
	void UpdateStatusEditButton(int id, StatAllocationEditButton btn, AbilityEditData d) {

		btn.SetValue01(d.getDispBase(), d.getDispAdd());
		
		btn.SetValue2(d.getDispAllocated());

		btn.SetStatusId(id);
	}

	// ここから UIイベントリスナ
	
	public void ExitEditModeAll(bool isditmode) {
		// The same flag is passed to every button; OnClickStatus passes true before putting one
		// button into edit mode.
		if (m_btnSTR != null) {
			m_btnSTR.ExitEditMode(isditmode);
		}
		if (m_btnVIT != null) {
			m_btnVIT.ExitEditMode(isditmode);
		}
		if (m_btnMND != null) {
			m_btnMND.ExitEditMode(isditmode);
		}
		if (m_btnINT != null) {
			m_btnINT.ExitEditMode(isditmode);
		}
		if (m_btnAGI != null) {
			m_btnAGI.ExitEditMode(isditmode);
		}
		if (m_btnDEX != null) {
			m_btnDEX.ExitEditMode(isditmode);
		}
	}

	/// <summary>
	/// If any button is in edit mode, both flags are forced to true. Names and values therefore
	/// stay visible while editing, whatever the caller asked for.
	/// </summary>
	public void ShowEditStatusAll(bool showName, bool showValue) {
		foreach (StatAllocationEditButton b in m_editButtonList) {
			if (b != null && b.IsEditMode()) {
				showName = true;
				showValue = true;
				break;
			}
		}
		foreach (StatAllocationEditButton b in m_editButtonList) {
			if (b != null) {
				b.ShowStatus(showName, showValue);
			}
		}
	}
	
    /// <summary>
    /// Writes the class icon, the class name run through util.KanaConv.ConvertToZenkaku, and the
    /// level to both layouts.
    /// </summary>
    private void UpdateInfoCharaClass() {
		if (m_iGDS == null) {
			return;
		}
		int classId = m_iGDS.m_myStatus.GetClassID();
		string iconSpriteName = drawLib.DrawItemUtility.getJobIconSpriteName(classId);
		if (m_subLandscape != null && m_subLandscape.m_charaJobIcon != null) {
			m_subLandscape.m_charaJobIcon.spriteName = iconSpriteName;
		}
		if (m_subPortrait != null && m_subPortrait.m_charaJobIcon != null) {
			m_subPortrait.m_charaJobIcon.spriteName = iconSpriteName;
		}

		string jobName = misaRex.GameDataSet.getClassName(classId, true).ToString();
		jobName = util.KanaConv.ConvertToZenkaku(jobName);
		if (m_subLandscape.m_charaJobName != null) {
			m_subLandscape.m_charaJobName.text = jobName;
		}
		if (m_subPortrait.m_charaJobName != null) {
			m_subPortrait.m_charaJobName.text = jobName;
		}

		string strLv = string.Empty + m_iGDS.m_myStatus.GetLevel();
		if (m_subLandscape.m_charaJobLevel != null) {
			m_subLandscape.m_charaJobLevel.SetNumber(strLv);
		}
		if (m_subPortrait.m_charaJobLevel != null) {
			m_subPortrait.m_charaJobLevel.SetNumber(strLv);
		}
	}

	private void UpdateLeftPoint() {
		if (m_subLandscape != null && m_subLandscape.m_labelLeftPoint != null) {
			m_subLandscape.m_labelLeftPoint.text = string.Empty + m_leftPoint;
		}
		if (m_subPortrait != null && m_subPortrait.m_labelLeftPoint != null) {
			m_subPortrait.m_labelLeftPoint.text = string.Empty + m_leftPoint;
		}
	}

	/// <summary>
	/// Both layouts are activated so each can initialise; -1 marks no stat selected.
	/// UpdateSubControl then hides the inactive one.
	/// </summary>
	private void InitInfoAbility() {
		if (m_subLandscape != null) {
			m_subLandscape.gameObject.SetActive(true);
			m_subLandscape.InitInfoAbility(m_iGDS, m_data);
			m_subLandscape.SetEditingStatus(-1);
		}
		if (m_subPortrait != null) {
			m_subPortrait.gameObject.SetActive(true);
			m_subPortrait.InitInfoAbility(m_iGDS, m_data);
			m_subPortrait.SetEditingStatus(-1);
		}
	}

	/// <summary>
	/// Only the active layout animates; the hidden one is switched without animation.
	/// </summary>
	private void ShowInfoAbility(bool flag, bool animation) {
		if (m_subLandscape != null) {
			m_subLandscape.ShowInfoAbility(flag, animation && m_subCurrent == m_subLandscape);
		}
		if (m_subPortrait != null) {
			m_subPortrait.ShowInfoAbility(flag, animation && m_subCurrent == m_subPortrait);
		}
		ShowEditStatusAll(flag, flag);
	}
	
	private void UpdateInfoAbility() {
		if (m_subLandscape != null) {
			m_subLandscape.UpdateInfoAbility(m_data);
		}
		if (m_subPortrait != null) {
			m_subPortrait.UpdateInfoAbility(m_data);
		}
	}

	private void SetInfoAbilityLabel0(UILabel label0, int value0) {
		label0.text = string.Empty + value0;
	}
	
	/// <summary>
	/// Shows label1 as "+value" when displabel1 is true, otherwise hides it.
	/// </summary>
	private void SetInfoAbilityLabel1(UILabel label1, UISprite mark, int value1, bool displabel1) {
	
		if (displabel1) {
			label1.text = "+" + value1;
			label1.gameObject.SetActive(true);
		}
		else {
			label1.gameObject.SetActive(false);
		}
	}

	// ABを変更する
	void AddStPoint(int point, StatAllocationEditButton from) {

		// Moves exactly one point per call. A plus needs m_leftPoint > 0 and a minus needs
		// m_add_edit > 0, so already-allocated points can never be removed here.
		int id = from.GetStatusId();

		bool opEdit = false;
		bool opEffect = false;

		AbilityEditData d = m_data[id];

		// チュートリアル処理
		if (m_isTutorial) {
			// In the tutorial only steps 30 and 50 permit edits; any other step returns before
			// anything changes. The zero-left check runs before this press's change, so it sees
			// the previous press's result.
			if (m_tutorial.Step == 30) {
				if (m_leftPoint == 0) {
					m_tutorial.Done(30);
				}
			}
			else if (m_tutorial.Step == 50) {
				if (m_leftPoint == 0) {
					m_tutorial.Done(50);
				}
			}
			else {
				return;
			}
		}
		
		// 値をプラスマイナスして要素を更新する
		if (point > 0) {
			// Example: with 5 left and 0 pending, a plus press gives 1 pending, 4 left, and a
			// displayed add of 10.
			if (m_leftPoint > 0) {
				d.m_add_edit ++;
				m_leftPoint --;
				opEdit = true;
				opEffect = true;
			}
		}
		else if (point < 0) {
			if (d.m_add_edit > 0) {
				d.m_add_edit --;
				m_leftPoint ++;
				opEffect = true;
			}
		}

		// 変更があるか
		bool changed = false;
		// m_leftPoint never exceeds m_leftPoint0 here, so changed is true exactly when something
		// is pending, and Submit follows it.
		if (m_leftPoint < m_leftPoint0) {
			changed = true;
		}
		else if (m_leftPoint == m_leftPoint0) {
			changed = false;
		}
	
		if (m_subLandscape != null && m_subLandscape.m_btnSubmit != null) {
			m_subLandscape.m_btnSubmit.isEnabled = changed;
		}
		if (m_subPortrait != null && m_subPortrait.m_btnSubmit != null) {
			m_subPortrait.m_btnSubmit.isEnabled = changed;
		}

		// --------------------------------------------------------
		// レーダーチャートを変更する
		
		if (m_radarChart != null) {
			// The chart node receives this stat's pending count, not its total.
			m_radarChart.SetPoint(d.m_nodeId, d.m_add_edit);
			m_radarChart.UpdateRadarChart();
		}
		
		UpdateLeftPoint();
		
		from.SetValue01(d.getDispBase(), d.getDispAdd());


		// The character action and the two effects play only on an increment. The sound plays on
		// any successful increment or decrement.
		if (opEdit) {
			if (m_charaView != null) {
				m_charaView.StartExtraAction(3 + d.m_statusId);
			}
			if (m_effectPowerup != null) {
				m_effectPowerup.PlayEffect44();
				m_effectPowerup.PlayEffect45();
			}
		}
		
		if (opEffect) {
			if (m_sound != null) {
				m_sound.Play(2);
			}
		}

		// Once every pending point is withdrawn, effect 44 is stopped softly.
		if (m_leftPoint == m_leftPoint0) {
			if (m_effectPowerup != null) {
				m_effectPowerup.StopEffect44Soft();
			}
		}
		
		SetOneLineMessage();

		// Step completion is checked again after the change: step 30 needs 6 pending on one stat
		// and step 50 needs 3.
		if (m_isTutorial) {
			if (m_tutorial.Step == 30) {
				if (d.m_add_edit >= 6) {
					m_tutorial.Done(30);
				}
			}
			else if (m_tutorial.Step == 50) {
				if (d.m_add_edit >= 3) {
					m_tutorial.Done(50);
				}
			}
			else {
				return;
			}
		}
	}
		
	// +ボタン押した時の推奨割り振り処理
	int SetOsusumePoint() {
		
		// Builds a recommended spread of all left points and replaces, rather than adds to, the
		// pending edits. It returns the number of points placed, or 0 if nothing was placed or the
		// result is rejected.
		if (m_iGDS == null) {
			return 0;
		}
		
		int myMaxLv = m_iGDS.m_myStatus.GetLevel();
		int baseMaxLv = 30;
		
		// バランスロジックより加算ABを配分
		List<AbilityEditData> statusList = new List<AbilityEditData>();
		foreach (AbilityEditData d in m_data) {
			// Target = m_better scaled by level/30, rounded half up. For example m_better 60 at
			// level 15 gives (900 + 15) / 30 = 30. With 20 allocated, the gap is 10.
			d.m_better_edit = 0;
			// 理想ステータス
			d.m_better_level = ((d.m_better * myMaxLv) + (baseMaxLv / 2)) / baseMaxLv;
			// ステータス差
			d.m_better_differences = d.m_better_level - d.m_allocated;
			statusList.Add(d);
		}

		// Sorts by gap, largest first; stats with zero or negative gaps receive nothing below.
		statusList.Sort((a, b) => b.m_better_differences - a.m_better_differences);

		//--------------------------------------------------------------------
		int pt_before = m_leftPoint0;
		// Round-robin: each pass gives one point to every stat with a positive gap until the
		// points or the gaps run out. Example with 5 points and gaps 3, 1, 0: the result is 3, 1,
		// 0 with 1 point unplaced.
		while (pt_before > 0)
		{
			bool distributed = false;
			//--------------------------------------------------------------------
			// ステータス差に1を加算
			foreach (AbilityEditData i in statusList)
			{
				if (i.m_better_differences > 0)
				{
					distributed = true;
					i.m_better_edit++;
					i.m_better_differences--;
					pt_before--;
					if (pt_before == 0)
					{
						break;
					}
				}
			}
			if (!distributed)
			{
				break;
			}
			//--------------------------------------------------------------------
		}
		int totalBetter = 0;
		foreach (AbilityEditData d in m_data) {
			totalBetter += d.m_better_edit;
		}

		//--------------------------------------------------------------------
		if (totalBetter == 0){
			return 0;
		}

		// On this check nothing is applied, so the pending edits stay as they were.
		if (totalBetter > m_leftPoint0) {
			Debug.LogError("error: osusume: level=" + myMaxLv + " totalBetter=" + totalBetter + " m_leftPoint0=" + m_leftPoint0);
			return 0;
		}

		foreach (AbilityEditData d in m_data) {
			d.m_add_edit = d.m_better_edit;
		}

		// Keeps the left/pending invariant by deriving the remainder from m_leftPoint0, not from
		// the previous m_leftPoint.
		m_leftPoint = m_leftPoint0 - totalBetter;


		//--------------------------------------------------------------------

		return totalBetter;
	}
	
	private void OsusumePoint() {
		// A zero result leaves the chart, the buttons and any pending edits untouched.
		if (SetOsusumePoint() <= 0) {
			return;
		}
		
		if (m_radarChart != null) {
			for (int i = 0; i < m_data.Length; i ++) {
				m_radarChart.SetPoint(m_data[i].m_nodeId, m_data[i].m_add_edit);
			}
			m_radarChart.UpdateRadarChart();
		}
		
		UpdateEditButon();
		if (m_btnSTR != null) {
			m_btnSTR.EnterEditMode();
		}
		if (m_btnVIT != null) {
			m_btnVIT.EnterEditMode();
		}
		if (m_btnMND != null) {
			m_btnMND.EnterEditMode();
		}
		if (m_btnINT != null) {
			m_btnINT.EnterEditMode();
		}
		if (m_btnAGI != null) {
			m_btnAGI.EnterEditMode();
		}
		if (m_btnDEX != null) {
			m_btnDEX.EnterEditMode();
		}
		ExitEditModeAll(false);

		if (m_subLandscape != null) {
			m_subLandscape.SetEditingStatus(-1);
		}
		if (m_subPortrait != null) {
			m_subPortrait.SetEditingStatus(-1);
		}
		
		UpdateLeftPoint();
		// The spread placed at least one point, so there is always something to submit here.
		SetEnableSubmit(true);
		
		ShowInfoAbility(true, true);
		
		if (m_charaView != null) {
			m_charaView.StartExtraAction(9);
		}

		if (m_effectPowerup != null) {
			m_effectPowerup.PlayEffect44();
			m_effectPowerup.PlayEffect45();
		}

		if (m_sound != null) {
			m_sound.Play(2);
		}

		SetOneLineMessage();
	}

	/// <summary>
	/// Toggles selection of one stat. In the tutorial only steps 20 and 40 accept it.
	/// </summary>
	void OnClickStatus(StatAllocationEditButton from) {
		
		if (from == null) return;
		if (m_mode != MODE_EDIT) return;
		
		if (m_isTutorial) {
			if (m_tutorial.Step == 20) {
				m_tutorial.Done(20);
			}
			else if (m_tutorial.Step == 40) {
				m_tutorial.Done(40);
			}
			else {
				return;
			}
		}
		
		// Clicking the selected stat deselects everything and hides names unless the info panel is
		// open. Otherwise the panel is opened if closed, the stat is selected in both layouts and
		// this becomes the only button in edit mode.
		if (from.IsEditMode()) {
			ExitEditModeAll(false);
			if (m_subLandscape != null) {
				m_subLandscape.SetEditingStatus(-1);
			}
			if (m_subPortrait != null) {
				m_subPortrait.SetEditingStatus(-1);
			}
			if (m_subCurrent != null && !m_subCurrent.IsOpenInfoAbility()) {
				ShowEditStatusAll(false, false);
			}
			if (m_sound != null) {
				m_sound.Play(1);
			}
		}
		else {
			if (m_subLandscape != null) {
				if (!m_subLandscape.IsOpenInfoAbility()) {
					ShowInfoAbility(true, true);
				}
				m_subLandscape.SetEditingStatus(from.GetStatusId());
			}
			if (m_subPortrait != null) {
				if (!m_subPortrait.IsOpenInfoAbility()) {
					ShowInfoAbility(true, true);
				}
				m_subPortrait.SetEditingStatus(from.GetStatusId());
			}
			if (m_sound != null) {
				m_sound.Play(0);
			}
			ExitEditModeAll(true);
			from.EnterEditMode();
		}
	}

	/// <summary>
	/// Plus and minus are ignored outside MODE_EDIT; AddStPoint enforces the limits.
	/// </summary>
	void OnClickStatus_Plus(StatAllocationEditButton from) {
		
		if (from == null) return;
		if (m_mode != MODE_EDIT) return;
		
		AddStPoint(1, from);
	}

	void OnClickStatus_Minus(StatAllocationEditButton from) {
		
		if (from == null) return;
		if (m_mode != MODE_EDIT) return;
	
		AddStPoint(-1, from);
	}

	// ヘルプウィンドウの表示	
	private void ShowHelpWindow(bool show) {
		// Any existing help window is destroyed, and a fresh one is instantiated under the UI root
		// each time, so at most one exists.
		string msg = util.Util.getGameMessage(2657).ToString();
		
		if (m_objCommonHelpWindow != null) {
			Destroy(m_objCommonHelpWindow);
			m_objCommonHelpWindow = null;
		}
		
		if (m_objCommonHelpWindow == null) {
			GameObject objUIRoot = WLUITools.FindUIRoot();
			m_objCommonHelpWindow = (GameObject)GameObject.Instantiate(m_prefabCommonHelpWindow);
			m_objCommonHelpWindow.transform.parent = objUIRoot.transform;
			m_objCommonHelpWindow.transform.localPosition = Vector3.zero;
			m_objCommonHelpWindow.transform.localScale = Vector3.one;
		}
		
		CommonHelpWindowControl c = m_objCommonHelpWindow.GetComponent<CommonHelpWindowControl>();
		string title = util.Util.getGameMessage(2667).ToString();
		string note = util.Util.getGameMessage(2668).ToString();
		c.Open(title, note, msg, CommonHelpWindowControl.Transition.Scale, true);
	}
	
	/// <summary>
	/// The OK callback closes the whole screen through delegateClose.
	/// </summary>
	private void ShowNotSAModeDialog() {
		wrap.String msg = util.Util.getGameMessage(2659);

		if (m_objHelpWindow != null && m_objHelpWindow.gameObject != null) {
			m_objHelpWindow.gameObject.SetActive(true);
			m_objHelpWindow.open(st => {
				Close();
			}, msg.ToString(), "OK", false);
		}
	}
	
	// ステータス配分のコメントに表示する文章（一行）
	void SetOneLineMessage() {

		string[] msgs = {
			util.Util.getGameMessage(2660).ToString(),		// 配分してください
			util.Util.getGameMessage(2661).ToString(),		//配分位置を決定できます
		};
		
		// Stays empty during the tutorial or when no points were available at load. Otherwise one
		// of two texts is chosen by whether any point is pending.
		string strOneLineMessage = string.Empty;
		if (!m_isTutorial && m_leftPoint0 > 0) {
			if (m_leftPoint < m_leftPoint0) {
				strOneLineMessage = msgs[1];
			}
			else {
				strOneLineMessage = msgs[0];
			}
		}
		
		if (m_subLandscape != null && m_subLandscape.m_labelExplain != null) {
			m_subLandscape.m_labelExplain.text = strOneLineMessage;
		}
		if (m_subPortrait != null && m_subPortrait.m_labelExplain != null) {
			m_subPortrait.m_labelExplain.text = strOneLineMessage;
		}
	}

	// もどるダイアログ
	void OpenDlgAskClose(int n) {
		// n == 0 selects the first message. Only the right button closes; any other result is
		// ignored.
		string msg1 = util.Util.getGameMessage(2662).ToString();
		string msg2 = util.Util.getGameMessage(2663).ToString();
		string msg = string.Empty;
		
		string msg3 = util.Util.getGameMessage(2669).ToString();
		string msg4 = util.Util.getGameMessage(2670).ToString();
		
		if (n == 0) {
			msg = msg1;
		}
		else {
			msg = msg2;
		}
		
		m_dialog.open(ResultDlgAskClose, msg, msg4, msg3, false);
	}
	
	void ResultDlgAskClose(DialogWindow.Status st) {
		switch (st) {
			case DialogWindow.Status.ClickButtonRight:
				Close();
				break;
		}
	}
	
	// おすすめ振り分けダイアログ
	void OpenDlgAskOsusume() {
		
		// With points left, a two-button dialog is shown. Otherwise a different message gets a
		// single label. Only a right-button result runs OsusumePoint.
		string msg3 = util.Util.getGameMessage(2669).ToString();
		string msg4 = util.Util.getGameMessage(2670).ToString();
		string msg5 = util.Util.getGameMessage(2671).ToString();
		
		if (m_leftPoint0 > 0) {
			string msg6 = util.Util.getGameMessage(2664).ToString();
			m_dialog.open(ResultDlgAskOsusume, msg6, msg4, msg3, false);
		}
		else {
			string msg6 = util.Util.getGameMessage(2665).ToString();
			m_dialog.open(ResultDlgAskOsusume, msg6, msg5, false);
		}
	}
	
	void ResultDlgAskOsusume(DialogWindow.Status st) {
		switch (st) {
			case DialogWindow.Status.ClickButtonRight:
				OsusumePoint();
				break;
		}
	}
	
	// 振り分け完了ダイアログ
	void OpenDlgAskSubmit() {
		string msg3 = util.Util.getGameMessage(2669).ToString();
		string msg4 = util.Util.getGameMessage(2670).ToString();
		string msg6 = util.Util.getGameMessage(2666).ToString();
		
		m_dialog.open(ResultDlgAskSubmit, msg6, msg4, msg3, false);
	}
	
	/// <summary>
	/// Sends only on the right button and only when m_iGDS and the exclusive layer exist. One entry
	/// is built per stat with pending points, carrying the pending count and the new allocated
	/// total (20 allocated + 3 pending sends 23). If the send is refused, the error is logged and
	/// the screen stays in edit mode.
	/// </summary>
	void ResultDlgAskSubmit(DialogWindow.Status st) {
		switch (st) {
			case DialogWindow.Status.ClickButtonRight:
				// 通信を行う
				if (m_iGDS == null) {
					break;
				}
				if (StatAllocationMain.m_exclusiveLayer != null) {
					StoreCurrentData();

					int n = 0;
					for (int i = 0; i < m_data.Length; i ++) {
						if (m_data[i].m_add_edit > 0) {
							n ++;
						}
					}
					// With nothing pending no request is made and the mode does not change.
					if (n > 0) {
						misaRex.SendMessage.StatAllocationData[] x = new misaRex.SendMessage.StatAllocationData[n];
						int k = 0;
						for (int i = 0; i < m_data.Length; i ++) {
							AbilityEditData d = m_data[i];
							if (d.m_add_edit > 0) {
								x[k] = new misaRex.SendMessage.StatAllocationData((misaRex.PlayerDataSet.StatusId)d.m_statusId, d.m_add_edit, d.m_allocated + d.m_add_edit);
								k ++;
							}
						}

						if (StatAllocationMain.m_exclusiveLayer.SendStatAllocationCommandRequest_BulkAddPoint(x)) {
							
							ShowInfoAbility(false, true);
							SetEnableSubmit(false);
							SetEnableOsusume(false);
							
							m_mode = MODE_POWERUP;
						}
						else {
							Debug.LogError("SendStatAllocationCommandRequest_BulkAddPoint");
						}
					}
				}
				break;
		}
	}
	
	// 通信結果
	public void ResultStatAllocationCommand(misaRex.PlayerDataSet.StatAllocationResult res, misaRex.SendMessage.StatAllocationCommandId cmd) {
		// Success leaves m_mode at MODE_POWERUP so Update finishes the sequence. Failure returns
		// to MODE_EDIT with the pending edits kept and Submit enabled if any remain.
		switch (cmd) {
			case misaRex.SendMessage.StatAllocationCommandId.BULK_ADD_POINT:
				ExitEditModeAll(false);
				if (m_subLandscape != null) {
					m_subLandscape.SetEditingStatus(-1);
				}
				if (m_subPortrait != null) {
					m_subPortrait.SetEditingStatus(-1);
				}

				if (res == misaRex.PlayerDataSet.StatAllocationResult.OK || res == misaRex.PlayerDataSet.StatAllocationResult.OK_ADDED) {
					
					if (m_charaView != null) {
						m_charaView.StartExtraAction(2);
					}
					
					if (m_effectPowerup != null) {
						m_effectPowerup.StopEffect44Soft();
						m_effectPowerup.StopEffect45();
						m_effectPowerup.PlayPowerUpEffect();
					}
					
					if (m_sound != null) {
						m_sound.Play(3);
					}
				}
				else {
					m_mode = MODE_EDIT;
					SetEnableSubmit(GetTotoalAllocatingPoint() > 0);
					SetEnableOsusume(m_leftPoint0 > 0);
				}
				break;
		}
	}
	
	/// <summary>
	/// Sum of pending points, equal to m_leftPoint0 - m_leftPoint.
	/// </summary>
	int GetTotoalAllocatingPoint() {
		int n = 0;
		foreach (AbilityEditData d in m_data) {
			n += d.m_add_edit;
		}
		return n;
	}

	/// <summary>
	/// Does nothing if no close delegate has been assigned.
	/// </summary>
	void Close() {
		if (delegateClose != null) {
			delegateClose();
		}
	}
	
	/// <summary>
	/// GetComponentsInChildren with true includes obj's own transform and inactive descendants, so
	/// the whole hierarchy gets the layer.
	/// </summary>
	public static void ChangeLayer(GameObject obj, int layer) {
		Transform[] children = obj.GetComponentsInChildren<Transform>(true);
		foreach (Transform trans in children) {
			trans.gameObject.layer = layer;
		}
	}
	
	public System.Action delegateClose;

	private bool m_isLanscape;
	private bool m_isTutorial;
	
	/// <summary>
	/// Points the radar chart at the active layout's base object; it dereferences m_radarChart
	/// without checking.
	/// </summary>
	private void UpdateRadarChartBasePoint() {
		if (m_isLanscape) {
			if (m_subLandscape != null) {
				m_radarChart.SetBasePointGameObject(m_subLandscape.m_objBaseRadarChart);
			}
		} else {
			if (m_subPortrait != null) {
				m_radarChart.SetBasePointGameObject(m_subPortrait.m_objBaseRadarChart);
			}
		}
	}
	
	/// <summary>
	/// Destroys the help window instance, if one exists, and clears the reference.
	/// </summary>
	public void Destroy() {
		if (m_objCommonHelpWindow != null) {
			Destroy(m_objCommonHelpWindow);
		}
		m_objCommonHelpWindow = null;
	}

	public float debugFloat = 0;

	/// <summary>
	/// The chart's maximum is the total stat points loaded with the status.
	/// </summary>
	private int GetMaxPoint() {
		return m_totalPoint;
	}

	// ここから　外部から呼び出せるUIリスナ
	public void OnClickSTR() {
		// Each listener below passes its own button to the shared handler; the button's stored
		// status id decides which m_data entry changes.
		OnClickStatus(m_btnSTR);
	}
	public void OnClickSTR_Plus() {
		OnClickStatus_Plus(m_btnSTR);
	}
	public void OnClickSTR_Minus() {
		OnClickStatus_Minus(m_btnSTR);
	}
	public void OnClickVIT() {
		OnClickStatus(m_btnVIT);
	}
	public void OnClickVIT_Plus() {
		OnClickStatus_Plus(m_btnVIT);
	}
	public void OnClickVIT_Minus() {
		OnClickStatus_Minus(m_btnVIT);
	}
	public void OnClickMND() {
		OnClickStatus(m_btnMND);
	}
	public void OnClickMND_Plus() {
		OnClickStatus_Plus(m_btnMND);
	}
	public void OnClickMND_Minus() {
		OnClickStatus_Minus(m_btnMND);
	}
	public void OnClickINT() {
		OnClickStatus(m_btnINT);
	}
	public void OnClickINT_Plus() {
		OnClickStatus_Plus(m_btnINT);
	}
	public void OnClickINT_Minus() {
		OnClickStatus_Minus(m_btnINT);
	}
	public void OnClickAGI() {
		OnClickStatus(m_btnAGI);
	}
	public void OnClickAGI_Plus() {
		OnClickStatus_Plus(m_btnAGI);
	}
	public void OnClickAGI_Minus() {
		OnClickStatus_Minus(m_btnAGI);
	}
	public void OnClickDEX() {
		OnClickStatus(m_btnDEX);
	}
	public void OnClickDEX_Plus() {
		OnClickStatus_Plus(m_btnDEX);
	}
	public void OnClickDEX_Minus() {
		OnClickStatus_Minus(m_btnDEX);
	}

	/// <summary>
	/// Opens the panel only through a layout that is not currently animating it.
	/// </summary>
	public void OnClickOpenInfoAbility() {
		if (m_mode != MODE_EDIT) return;
		
		if (m_subLandscape != null && !m_subLandscape.IsPlayingInfoAbility()) {
			ShowInfoAbility(true, true);
		}
		if (m_subPortrait != null && !m_subPortrait.IsPlayingInfoAbility()) {
			ShowInfoAbility(true, true);
		}
	}

	public void OnClickCloseInfoAbility() {
		if (m_mode != MODE_EDIT) return;
		
		if (m_subLandscape != null && !m_subLandscape.IsPlayingInfoAbility()) {
			ShowInfoAbility(false, true);
		}
		if (m_subPortrait != null && !m_subPortrait.IsPlayingInfoAbility()) {
			ShowInfoAbility(false, true);
		}
	}

	/// <summary>
	/// During the tutorial, closing works only at step 90. Otherwise pending points trigger a
	/// confirmation first.
	/// </summary>
	public void OnClickClose() {
		if (m_mode != MODE_EDIT) return;
		
		if (m_isTutorial) {
			if (m_tutorial.Step == 90) {
				m_tutorial.Done(90);
				Close();
			}
			return;
		}
		
		int n = GetTotoalAllocatingPoint();
		if (n > 0) {
			OpenDlgAskClose(0);
		}
		else {
			Close();
		}
	}

	public void OnClickOsusume() {
		if (m_mode != MODE_EDIT) return;
		
		OpenDlgAskOsusume();
	}

	/// <summary>
	/// At tutorial step 70 the submit runs directly without the confirmation dialog; other tutorial
	/// steps ignore the click.
	/// </summary>
	public void OnClickSubmit() {
		if (m_mode != MODE_EDIT) return;

		if (m_isTutorial) {
			if (m_tutorial.Step == 70) {
				m_tutorial.Done(70);
				ResultDlgAskSubmit(DialogWindow.Status.ClickButtonRight);
			}
			return;
		}

		int n = GetTotoalAllocatingPoint();
		if (n > 0) {
			OpenDlgAskSubmit();
		}
	}

	/// <summary>
	/// Help is unavailable during the tutorial.
	/// </summary>
	public void OnClickHatena() {
		if (m_mode != MODE_EDIT) return;
		
		if (m_isTutorial) {
			return;
		}
		
		ShowHelpWindow(true);
	}

	private int m_mode = MODE_EDIT;
	/// <summary>
	/// Seconds elapsed in MODE_POWERUP2; reset to 0 when that mode is entered.
	/// </summary>
	private float m_timePowerUpEffect = 0;
	
}

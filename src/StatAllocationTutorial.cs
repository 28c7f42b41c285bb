/*
 * Runs a step-by-step tutorial over the stat allocation screen. StartTutorial arms it, and the
 * next Update takes the first entry of a fixed step list and calls its start action once. A step
 * stays current until m_stepDone is set, either by the message dialog's close callback or by a
 * call to Done. The Update after that starts the next entry, and running past the end of the list
 * ends the tutorial and hides the dialog. Step actions highlight StatAllocationDepth buttons by
 * id, toggle guide objects for landscape and portrait, and place the dialog using per-step
 * coordinates. Orientation is checked every frame, and the dialog is moved when it changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Transform = UnityEngine.Transform;
using wl;
using wrap;

//========================================================================
/// <summary>
/// ステータス割り当てUIのチュートリアル
/// </summary>
public class StatAllocationTutorial : MonoBehaviour {
	//****************************************************************
	// 変数.
	public const int STEP_00 = 0;
	/// <summary>
	/// Step ids serve both as keys into m_dlgPosDataList and as the depthId values matched in
	/// EmphasizeUIObject.
	/// </summary>
	public const int STEP_10 =10;
	public const int STEP_20 =20;
	public const int STEP_30 =30;
	public const int STEP_40 =40;
	public const int STEP_50 =50;
	public const int STEP_60 =60;
	public const int STEP_70 =70;
	public const int STEP_71 =71;
	public const int STEP_80 =80;
	public const int STEP_90 =90;

	//================================================================
	/// <summary>
	/// ステップのアクション用データクラス
	/// </summary>
	class StepActionData {
		public int m_stepId;
		public Action m_stepAction;
		public Action m_stepUpdate;
		public GameObject m_objLandscape;
		public GameObject m_objPortrait;

		/// <summary>
		/// This shorter form leaves the per-frame update null; every entry built in Start uses it.
		/// </summary>
		public StepActionData(int stepId, Action action, GameObject objLandscape, GameObject objPortrait) : this(stepId, action, null, objLandscape, objPortrait) {
		}

		public StepActionData(int stepId, Action action, Action update, GameObject objLandscape, GameObject objPortrait) {
			m_stepId = stepId;
			m_stepAction = action;
			m_stepUpdate = update;
			m_objLandscape = objLandscape;
			m_objPortrait = objPortrait;
		}
	}

	//================================================================
	/// <summary>
	/// ダイアログの位置用データクラス
	/// </summary>
	class DialogPositionData {
		public Rect m_landscape;
		public Rect m_portrait;

		public DialogPositionData(float x0, float y0, float w0, float h0, float x1, float y1, float w1, float h1) {
			m_landscape = new Rect(x0, y0, w0, h0);
			m_portrait = new Rect(x1, y1, w1, h1);
		}
	}

	public DialogWindow m_dlgWindow;
	public UISprite    m_spriteMask;
	public BoxCollider m_colliderMask;
	public GameObject  m_objCursor;
	public GameObject  m_objLanscapeStepTop;
	public GameObject  m_objStep10;
	public GameObject  m_objStep20;
	public GameObject  m_objStep30;
	public GameObject  m_objStep40;
	public GameObject  m_objStep50;
	public GameObject  m_objStep60;
	public GameObject  m_objStep70;
	public GameObject  m_objStep80;
	public GameObject  m_objStep90;
	public GameObject  m_objPortraitStepTop;
	public GameObject  m_objPortraitStep10;
	public GameObject  m_objPortraitStep20;
	public GameObject  m_objPortraitStep30;
	public GameObject  m_objPortraitStep40;
	public GameObject  m_objPortraitStep50;
	public GameObject  m_objPortraitStep60;
	public GameObject  m_objPortraitStep70;
	public GameObject  m_objPortraitStep80;
	public GameObject  m_objPortraitStep90;

	/// <summary>
	/// Orientation as of the last check; Update compares it with the screen each frame to detect a
	/// rotation.
	/// </summary>
	bool m_isLanscape;
	int m_stepId;
	/// <summary>
	/// Position in m_stepDataList, kept apart from m_stepId, which holds the step constant of that
	/// entry.
	/// </summary>
	int m_stepIndex;
	StepActionData m_stepActionData;
	/// <summary>
	/// Cleared just before a step action runs and set again by the dialog callback or Done; while a
	/// run is active, true means advance on the next Update.
	/// </summary>
	bool m_stepDone;
	bool m_finish;
	/// <summary>
	/// Request flag set by StartTutorial and consumed by the next Update.
	/// </summary>
	bool m_start;
	/// <summary>
	/// True from the frame the first step starts until the list runs out.
	/// </summary>
	bool m_active;
	float m_delay;
	Action m_stepUpdate;
	StatAllocationControl m_statAllocationControl;
	StatAllocationDepth[] m_tutorialButtonList;
	List<StepActionData>  m_stepDataList = new List<StepActionData>();
	Dictionary<int, DialogPositionData> m_dlgPosDataList = new Dictionary<int, DialogPositionData>();

	//****************************************************************
	// プロパティ.
	public int Step {
		get { return m_stepId; }
	}

	//****************************************************************
	// メソッド.
	// Awake
	void Awake() {
		m_stepId = STEP_00;
		m_stepIndex = 0;
		m_stepDone = true;
		m_finish = false;
		m_start = false;
		m_stepUpdate = null;
		m_active = false;
	}

	//----------------------------------------------------------------
	// Start
	void Start() {
		bool flagLanscape = IsLandscape();
		m_isLanscape = flagLanscape;
		Fit2UIRoot();
		// Entries run strictly in list order, so the sequence is 00, 10, 20, 30, 60, 70, 71, 80,
		// 90.
		m_stepDataList.Add(new StepActionData(STEP_00, new Action(StartStep00), null, null));
		m_stepDataList.Add(new StepActionData(STEP_10, new Action(StartStep10), m_objStep10, m_objPortraitStep10));
		m_stepDataList.Add(new StepActionData(STEP_20, new Action(StartStep20), m_objStep20, m_objPortraitStep20));
		m_stepDataList.Add(new StepActionData(STEP_30, new Action(StartStep30), m_objStep30, m_objPortraitStep30));
		m_stepDataList.Add(new StepActionData(STEP_60, new Action(StartStep60), m_objStep60, m_objPortraitStep60));
		m_stepDataList.Add(new StepActionData(STEP_70, new Action(StartStep70), m_objStep70, m_objPortraitStep70));
		m_stepDataList.Add(new StepActionData(STEP_71, new Action(StartStep71), null, null));
		m_stepDataList.Add(new StepActionData(STEP_80, new Action(StartStep80), m_objStep80, m_objPortraitStep80));
		m_stepDataList.Add(new StepActionData(STEP_90, new Action(StartStep90), m_objStep90, m_objPortraitStep90));
		// Steps built with h get a dialog window 170 high; a height of 0 falls back to the default
		// of 240 set in UpdateDialogPosition.
		int h = 170;
		m_dlgPosDataList.Add(STEP_00,  new DialogPositionData(  0,   0,   0,  0,   0,   0,  0,  0));
		// The first four numbers are the landscape rect and the last four the portrait rect; for
		// example, STEP_20 in portrait moves the dialog to (0, -273) with height 170.
		m_dlgPosDataList.Add(STEP_10,  new DialogPositionData(-97, -30,   0,  0,   0,   0,  0,  0));
		m_dlgPosDataList.Add(STEP_20,  new DialogPositionData(145,-130,   0,  h,   0,-273,  0,  h));
		m_dlgPosDataList.Add(STEP_30,  new DialogPositionData(145,-130,   0,  h,   0,-273,  0,  h));
		m_dlgPosDataList.Add(STEP_40,  new DialogPositionData(-154,76,    0,  h,   0,-219,  0,  h));
		m_dlgPosDataList.Add(STEP_50,  new DialogPositionData(-154,76,    0,  h,   0,-219,  0,  h));
		m_dlgPosDataList.Add(STEP_60,  new DialogPositionData(111,-108,   0,  0,   0, -51,  0,  0));
		m_dlgPosDataList.Add(STEP_70,  new DialogPositionData(-66, 3,     0,  h,   0, -51,  0,  h));
		m_dlgPosDataList.Add(STEP_80,  new DialogPositionData(111,-108,   0,  0,   0, -51,  0,  0));
		m_dlgPosDataList.Add(STEP_90,  new DialogPositionData(184, -11,   0,  h,   0, -51,  0,  h));
		// The dialog stays hidden until the first step's ShowMessageDialog turns it on.
		if (m_dlgWindow && m_dlgWindow.gameObject) {
			m_dlgWindow.gameObject.SetActive(false);
		}
	}

	//----------------------------------------------------------------
	/// <summary>
	/// UIRootにターゲットの矩形を合わせる
	/// </summary>
	private void Fit2UIRoot() {
		UIWidget wgt = GetComponent<UIWidget>();
		if (wgt) {
			UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
			if (root) {
				// Anchors this widget to the UIRoot with all four offsets at 0, so it takes the
				// root's full rectangle.
				wgt.SetAnchor(root.gameObject, 0, 0, 0, 0);
			}
		}
	}

	//----------------------------------------------------------------
	// 更新
	void Update() {
		Action stepAction = null;
		bool flagLand = IsLandscape();
		// After a rotation, the dialog moves to the current step's rect for the new orientation,
		// but only while a run is active.
		if (flagLand != m_isLanscape) {
			m_isLanscape = flagLand;
			if (m_active) {
				UpdateDialogPosition(m_stepId);
			}
		}
		// The top-level guide containers for each orientation are toggled every frame, whether or
		// not a run is active.
		if (m_objLanscapeStepTop) {
			m_objLanscapeStepTop.SetActive(m_isLanscape);
		}
		if (m_objPortraitStepTop) {
			m_objPortraitStepTop.SetActive(!m_isLanscape);
		}
		bool flagNextStep = false;
		// Starting a run always takes entry 0, whatever value m_stepDone holds.
		if (!m_active) {
			if (m_start) {
				m_start = false;
				m_active = true;
				m_stepIndex = 0;
				m_stepActionData = m_stepDataList[m_stepIndex];
				m_stepId = m_stepActionData.m_stepId;
				stepAction = m_stepActionData.m_stepAction;
				m_stepUpdate = m_stepActionData.m_stepUpdate;
				flagNextStep = true;
			}
		}
		else if (m_stepDone) {
			// Advancing to the next entry; once the index passes the end, stepAction stays null
			// and the branch below ends the run.
			++ m_stepIndex;
			if (m_stepIndex < m_stepDataList.Count) {
				m_stepActionData = m_stepDataList[m_stepIndex];
				m_stepId = m_stepActionData.m_stepId;
				stepAction = m_stepActionData.m_stepAction;
				m_stepUpdate = m_stepActionData.m_stepUpdate;
			}
			else {
				m_stepActionData = null;
			}
			flagNextStep = true;
		}
		if (flagNextStep) {
			if (stepAction != null) {
				// m_stepDone is cleared before the action runs, so an action that sets it right
				// away still advances on the next Update.
				m_stepDone = false;
				stepAction();
			}
			else {
				// Ending a run: it is marked finished and the dialog is hidden.
				m_active = false;
				m_finish = true;
				if (m_dlgWindow && m_dlgWindow.gameObject) {
					m_dlgWindow.gameObject.SetActive(false);
				}
			}
		}
		// The current step's per-frame update runs on every frame, including the frame the step
		// started.
		if (m_stepUpdate != null) {
			m_stepUpdate();
		}
	}

	//----------------------------------------------------------------
	// 終了処理
	public void Destroy() {
		// Only the button list is dropped; the step tables and run state stay as they are.
		m_tutorialButtonList = null;
	}

	//----------------------------------------------------------------
	/// <summary>
	/// ステップ完了設定
	/// </summary>
	/// <param name="n">未使用</param>
	public void Done(int n) {
		// The next Update then moves on to the following step.
		m_stepDone = true;
	}

	//----------------------------------------------------------------
	/// <summary>
	/// 横長かどうか
	/// </summary>
	/// <returns>横長ならtrue</returns>
	private bool IsLandscape() {
		// A square screen counts as portrait.
		return  (Screen.width > Screen.height);
	}

	//----------------------------------------------------------------
	/// <summary>
	/// チュートリアル開始
	/// </summary>
	/// <param name="ctrl">
	/// <see cref="StatAllocationControl"/>
	/// ステータス割り振りの制御クラスに渡す
	/// </param>
	public void StartTutorial(StatAllocationControl ctrl) {
		// Ignored while a run is active or when no control is given; buttons are collected now,
		// including inactive children, so buttons hidden at this moment can still be highlighted
		// later.
		if (!m_active && ctrl) {
			gameObject.SetActive(true);
			m_statAllocationControl = ctrl;
			m_start = true;
			m_tutorialButtonList = m_statAllocationControl.GetComponentsInChildren<StatAllocationDepth>(true);
		}
	}

	//----------------------------------------------------------------
	/// <summary>
	/// UIオブジェクトの強調表示
	/// </summary>
	/// <param name="id">強調したいオブジェクトのID</param>
	private void EmphasizeUIObject(int id) {
		// Buttons whose depthId equals id are raised and all others are set back to normal, so
		// only the current target stays emphasized; destroyed entries are skipped.
		foreach (StatAllocationDepth btn in m_tutorialButtonList) {
			if (btn) {
				if (id == btn.depthId) {
					btn.ChangeDepthEmphasis();
				}
				else {
					btn.ChangeDepthNormal();
				}
			}
		}
	}

	//----------------------------------------------------------------
	/// <summary>
	/// ダイアログの表示位置設定
	/// </summary>
	/// <param name="stepId">ステップID</param>
	private void UpdateDialogPosition(int stepId) {
		// Needs an active run and a dialog; a step id missing from the table leaves the dialog
		// where it is.
		if (!m_active || !m_dlgWindow) {
			return;
		}
		if (m_dlgPosDataList.ContainsKey(stepId)) {
			Vector3 v = m_dlgWindow.transform.localPosition;
			DialogPositionData d = m_dlgPosDataList[stepId];
			Rect r = (IsLandscape() ? d.m_landscape : d.m_portrait);
			v.x = r.x;
			v.y = r.y;
			m_dlgWindow.transform.localPosition = v;
			// The default height is used whenever the rect's height is 0: STEP_60 gets 240, while
			// STEP_70 gets 170.
			float h = 240;
			// Looks for a child named "Window" under the dialog; if it is missing, only the
			// position changes.
			Transform t = m_dlgWindow.transform.FindChild("Window");
			if (t) {
				UIWidget w = t.GetComponent<UIWidget>();
				if (w) {
					if (r.height > 0) {
						h = r.height;
					}
					w.height = (int)h;
				}
			}
		}
	}

	//----------------------------------------------------------------
	/// <summary>
	/// ステップ1
	/// </summary>
	private void StartStep00() {
		ShowMessageDialog(STEP_00, 2647, 2658);
	}

	//----------------------------------------------------------------
	/// <summary>
	/// ステップ2
	/// </summary>
	private void StartStep10() {
		// From here on, each step hides the previous step's guide objects before showing its own.
		EmphasizeUIObject(STEP_10);
		ShowMessageDialog(STEP_10, 2648, 2658);
		ShowStep(STEP_10, true);
	}
	
	//----------------------------------------------------------------
	/// <summary>
	/// ステップ3
	/// </summary>
	private void StartStep20() {
		EmphasizeUIObject(STEP_20);
		ShowMessageDialog(STEP_20, 2649);
		ShowStep(STEP_10, false);
		ShowStep(STEP_20, true);
	}
	
	//----------------------------------------------------------------
	/// <summary>
	/// ステップ4
	/// </summary>
	private void StartStep30() {
		EmphasizeUIObject(STEP_30);
		ShowMessageDialog(STEP_30, 2650);
		ShowStep(STEP_20, false);
		ShowStep(STEP_30, true);
	}
	
	//----------------------------------------------------------------
	/// <summary>
	/// ステップ5
	/// </summary>
	private void StartStep40() {
		EmphasizeUIObject(STEP_40);
		ShowMessageDialog(STEP_40, 2651);
		ShowStep(STEP_30, false);
		ShowStep(STEP_40, true);
	}
	
	//----------------------------------------------------------------
	/// <summary>
	/// ステップ6
	/// </summary>
	private void StartStep50() {
		EmphasizeUIObject(STEP_50);
		ShowMessageDialog(STEP_50, 2652);
		ShowStep(STEP_40, false);
		ShowStep(STEP_50, true);
	}
	
	//----------------------------------------------------------------
	/// <summary>
	/// ステップ7
	/// </summary>
	private void StartStep60() {
		EmphasizeUIObject(STEP_60);
		ShowMessageDialog(STEP_60, 2653, 2658);
		// Hides both the STEP_30 and STEP_50 guides before showing STEP_60.
		ShowStep(STEP_30, false);
		ShowStep(STEP_50, false);
		ShowStep(STEP_60, true);
	}
	
	//----------------------------------------------------------------
	/// <summary>
	/// ステップ8
	/// </summary>
	private void StartStep70() {
		EmphasizeUIObject(STEP_70);
		ShowMessageDialog(STEP_70, 2654);
		ShowStep(STEP_60, false);
		ShowStep(STEP_70, true);
	}
	
	//----------------------------------------------------------------
	/// <summary>
	/// 中継ステップ
	/// </summary>
	private void StartStep71() {
		// No dialog is opened in this step, so nothing sets m_stepDone here; the run waits at
		// STEP_71 until Done is called, with the mask and the STEP_70 guides hidden.
		m_dlgWindow.gameObject.SetActive(false);
		if (m_spriteMask) {
			m_spriteMask.gameObject.SetActive(false);
		}
		ShowStep(STEP_70, false);
	}

	//----------------------------------------------------------------
	/// <summary>
	/// ステップ9
	/// </summary>
	private void StartStep80() {
		// Brings back the mask hidden in STEP_71; the button with depthId STEP_60 is highlighted
		// again, since no STEP_80 id is used here.
		if (m_spriteMask) {
			m_spriteMask.gameObject.SetActive(true);
		}
		EmphasizeUIObject(STEP_60);
		ShowMessageDialog(STEP_80, 2655, 2658);
		ShowStep(STEP_80, true);
	}
	
	//----------------------------------------------------------------
	/// <summary>
	/// ステップ 10
	/// </summary>
	private void StartStep90() {
		EmphasizeUIObject(STEP_90);
		ShowMessageDialog(STEP_90, 2656);
		ShowStep(STEP_80, false);
		ShowStep(STEP_90, true);
	}

	//----------------------------------------------------------------
	/// <summary>
	/// オブジェクトの表示/非表示
	/// </summary>
	/// <param name="stepId">対象のステップのID</param>
	/// <param name="flag">表示する場合はtrue</param>
	private void ShowStep(int stepId, bool flag) {
		for (int i=0; i<m_stepDataList.Count; ++i) {
			if (m_stepDataList[i].m_stepId == stepId) {
				StepActionData d = m_stepDataList[i];
				if (d.m_objLandscape) {
					d.m_objLandscape.SetActive(flag);
				}
				if (d.m_objPortrait) {
					d.m_objPortrait.SetActive(flag);
				}
			}
		}
	}

	//----------------------------------------------------------------
	/// <summary>
	/// メッセージダイアログ表示
	/// </summary>
	/// <param name="step">ステップ</param>
	/// <param name="mesIndex0">メッセージID1</param>
	private void ShowMessageDialog(int step, int mesIndex0) {
		wrap.String mes0 = util.Util.getGameMessage(mesIndex0);
		m_dlgWindow.gameObject.SetActive(true);
		// The close callback marks the step done whatever status it receives, so the next Update
		// advances.
		m_dlgWindow.open(delegate(DialogWindow.Status s) {
			m_stepDone = true;
		} ,
						 mes0.ToString(),
						 false);
		// The dialog is positioned after open, and this only has an effect while m_active is true.
		UpdateDialogPosition(step);
		StartDialogAnimation(0);
	}

	//----------------------------------------------------------------
	/// <summary>
	/// メッセージダイアログ表示
	/// </summary>
	/// <param name="step">ステップ</param>
	/// <param name="mesIndex0">メッセージID1</param>
	/// <param name="mesIndex1">メッセージID2</param>
	private void ShowMessageDialog(int step, int mesIndex0, int mesIndex1) {
		wrap.String mes0 = util.Util.getGameMessage(mesIndex0);
		wrap.String mes1 = util.Util.getGameMessage(mesIndex1);
		m_dlgWindow.gameObject.SetActive(true);
		m_dlgWindow.open(delegate(DialogWindow.Status s) {
			m_stepDone = true;
		} ,
						 mes0.ToString(),
						 mes1.ToString(),
						 false);
		UpdateDialogPosition(step);
		// Step 00 fades in after 0.3 seconds; every other step fades in at once.
		StartDialogAnimation(((0 == step) ? 0.3f : 0.0f));
	}

	//----------------------------------------------------------------
	/// <summary>
	/// ダイアログのアニメーションオン
	/// </summary>
	/// <param name="delay">アニメーション開始までの秒数</param>
	void StartDialogAnimation(float delay) {
		TweenAlpha[] t = m_dlgWindow.GetComponentsInChildren<TweenAlpha>(true);
		if (t.Length > 0) {
			// Only the first TweenAlpha found under the dialog, inactive ones included, is reset
			// and played forward.
			t[0].ResetToBeginning();
			t[0].delay = delay;
			t[0].PlayForward();
		}
	}
}

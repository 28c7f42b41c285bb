/*
 * Runs a skill-tree screen built from NGUI widgets. It waits for the player's skill-tree status,
 * then places an icon for each skill group above layer 0 at a named anchor and draws a line from
 * each group to its parent. It animates those lines outward layer by layer and lets the player
 * learn or level up skills through confirm dialogs; each confirmation sends a bulk unlock request
 * and waits for the reply. Update drives a Task state machine that the public Tap methods switch
 * between, with m_taskOld recording which action opened a dialog. Each frame Update also slides
 * the view, moves the parallax layers, pulses the lines and handles pinch zoom. The item table and
 * the grade sounds are static, so CheckCondition and PlaySound rely on an instance that has
 * already run Start and SetSphereParam(true).
 */
using UnityEngine;
using System.Collections.Generic;
using misaRex;
using util;

/// <summary>
/// One instance drives the whole screen: Update advances m_task each frame, and the public Tap
/// methods are the entry points that move it to another task.
/// </summary>
public class SkillSphereController : MonoBehaviour {
	//接続中のタイムアウト時間
	const float TIMEOUT_RECEIVE_INFO = 30.0f;
	//スフィアのズーム速度
	const float ZOOM_SPEED = 800.0f;

	//背景の倍率
	private float m_bgScale = 704.235f/1000.0f;

	//ロングの光エフェクト
	const string PREFAB_EFFECT_LONG = "effect/Particle/ParticleObjGetSkill";
	//ショートの光エフェクト
	const string PREFAB_EFFECT_SHORT = "effect/Particle/ParticleObjGetSkillShort";

	//Gradeアップダウンの種類
	public const int SOUND_GRADE_UP   = 0;
	/// <summary>
	/// PlaySound compares its argument with these two values; any other number plays nothing.
	/// </summary>
	public const int SOUND_GRADE_DOWN = 1;

	/// <summary>
	/// Parent whose children are the sphere anchors; Start and SpherePos key them by the (layer,
	/// index) parsed from each child's name, with the child named Center at (0,0).
	/// </summary>
	[SerializeField]
	Transform m_transPosRoot;

	//スキルアイコンと接続線の情報
	Dictionary<Vector2, Transform> m_spherePosList = new Dictionary<Vector2, Transform>();
	/// <summary>
	/// Static and keyed by a group's base skill ID, so it is shared by every instance and outlives
	/// the screen; SetSphereParam(true) clears and refills it, and the static CheckCondition reads
	/// it, so that method only sees link data after a build.
	/// </summary>
	static Dictionary<int, SkillSphereItem> m_skillItemList = new Dictionary<int, SkillSphereItem>();
	/// <summary>
	/// Per-group record tying a base skill's tree position, its parent link, its icon and its
	/// connecting line together.
	/// </summary>
	public class SkillSphereItem {
		public bool m_isEnable;	//習得済みでアイコンが輝いてるか
		/// <summary>
		/// Skill ID at the group's current level when the record was built: the status's m_skillId
		/// if the group has a status, otherwise the base ID.
		/// </summary>
		public int m_skillID;
		/// <summary>
		/// 0 links the group to the center anchor and -1 marks layer 0; any other value is the
		/// parent group's base skill ID taken from the group data.
		/// </summary>
		public int m_parentSkillID;
		public Vector2 m_spherePos;
		public GameObject m_connectLine;
		public ConnectLineWidgets m_connectLineWidget;
		/// <summary>
		/// Set once this item's line has finished growing in Introduction; it lets the children's
		/// lines start and turns on the icon flash in GlowConnectLine.
		/// </summary>
		public bool m_isConnectLine;
		/// <summary>
		/// Assigned only for layers above 0, because icons are created only there.
		/// </summary>
		public SkillItem m_skillItem;
	}
	//接続線のWidget
	public class ConnectLineWidgets {
		public UIWidget m_line;
		public UIWidget m_glow;
		public UIWidget m_shadow;
		/// <summary>
		/// Sizes the shadow child "Black" to the full parent-to-child length and starts the lit
		/// line and its "Glow" child at zero; the prefab needs both children, or FindChild returns
		/// null and the GetComponent call on it throws.
		/// </summary>
		public ConnectLineWidgets(GameObject connetline, int length, float current) {
			m_line   = connetline.GetComponent<UIWidget>();
			m_glow   = connetline.transform.FindChild("Glow").GetComponent<UIWidget>();
			m_shadow = connetline.transform.FindChild("Black").GetComponent<UIWidget>();
			m_shadow.height = length;
			SetCurrentLine(0.0f);
		}
		public void SetCurrentLine(float current) {
			// current is a percentage of the shadow's full height, truncated to int: a 200-unit
			// line at 40 gives 80, and at 100 the lit part covers the whole shadow.
			m_line.height = (int)(m_shadow.height * current / 100.0f);
			m_glow.height = m_line.height;
		}
	}
	/// <summary>
	/// All line widgets, kept so GlowConnectLine can set every glow width each frame without
	/// walking the item table.
	/// </summary>
	List<ConnectLineWidgets> m_connectLineList = new List<ConnectLineWidgets>();

	//アイコンの習得可能状態
	public enum IconLearnStatus {
		/// <summary>
		/// Default; used for learned icons and for groups whose parent link is not yet learned.
		/// </summary>
		Disable             = 0,
		/// <summary>
		/// The parent link is satisfied but CheckCondition failed, for example on rank, a
		/// prerequisite skill or a quest.
		/// </summary>
		DisableButConnected = 1,
		/// <summary>
		/// Parent link satisfied and CheckCondition passed, so the skill can be learned now.
		/// </summary>
		Enable              = 2,
	}

	//船と背面BG
	[SerializeField]
	GameObject m_BG;
	[SerializeField]
	GameObject m_BGBack;

	//UIパネル
	[SerializeField]
	UIPanel m_viewPanel;
	//ビュー
	[SerializeField]
	UIScrollView m_view;

	//読み込み中のメッセージ
	[SerializeField]
	GameObject m_communication;

	//エラー表示
	[SerializeField]
	GameObject m_errorDialog;
	//エラーメッセージ
	[SerializeField]
	UILabel m_errorDialogMessage;

	//スキルアイコンをタップしたときに開くダイアログ
	[SerializeField]
	UIWidget m_wgInfoWindow;

	//覚えるダイアログ
	[SerializeField]
	GameObject m_learnDialog;

	//レベルアップダイアログ
	[SerializeField]
	GameObject m_levelupDialog;

	//画面全体マスク
	[SerializeField]
	GameObject m_touchMask;
	//画面全体マスク
	[SerializeField]
	GameObject m_ModalMask;

	//ヘルプ画面
	[SerializeField]
	GameObject m_helpWindow;
	//ヘルプボタン
	[SerializeField]
	GameObject m_helpButton;
	//おすすめボタン
	[SerializeField]
	GameObject m_recommendButton;

	//左下の、クラス名とランク表示
	[SerializeField]
	GameObject m_classInfo;
	[SerializeField]
	UILabel m_infoSkillRank;
	[SerializeField]
	UILabel m_infoSkillPoint;

	//中央のクラスとクラス名
	[SerializeField]
	UISprite m_centerIcon;
	[SerializeField]
	UILabel  m_centerJobName;

	//習得時の確認ダイアログ
	[SerializeField]
	SkillYesNoDialog m_yesnoDialog;

	[SerializeField]
	GameObject m_recommendFinger;

	//効果音
	[SerializeField]
	AudioClip    m_clipLong;
	[SerializeField]
	AudioClip    m_clipShort;
	/// <summary>
	/// Created in Start as extra AudioSource components on this object, each with playOnAwake
	/// turned off.
	/// </summary>
	AudioSource  m_soundLong;
	AudioSource  m_soundShort;
	[SerializeField]
	AudioClip    m_clipConnectLine;
	AudioSource  m_soundConnectLine;
	[SerializeField]
	AudioClip    m_clipGradeUp;
	[SerializeField]
	AudioClip    m_clipGradeDown;
	/// <summary>
	/// Static so PlaySound can reach them without an instance; each Start overwrites them, and they
	/// stay null until some instance has run Start.
	/// </summary>
	static AudioSource m_soundGradeUp;
	static AudioSource m_soundGradeDown;

	//connectLineの音が再生されたかを確認するフラグ
	bool m_playedConnectLineSound;

	//演出終了時にロングSEを鳴らすか
	bool m_finishSoundFlag;

	/// <summary>
	/// While true, Update slides the view from m_scrollViewMoveFromPos toward m_scrollViewMoveToPos
	/// and then snaps it there.
	/// </summary>
	bool m_isMoveScrollView = false;
	Vector3 m_scrollViewMoveFromPos;
	Vector3 m_scrollViewMoveToPos;
	/// <summary>
	/// Seconds left in the current slide; the recommend and tutorial paths set it to 0.3, which
	/// matches the divisor used in Update.
	/// </summary>
	float   m_timeOfMoveScrollView = 0.0f;

	//ダイアログの開閉Tweenの時間
	public static float TWEEN_OPEN_TIME  = 0.2f;
	/// <summary>
	/// Public static defaults; Start copies them into the instance times below, or zero when the
	/// animation option is off, so tweens then finish at once.
	/// </summary>
	public static float TWEEN_CLOSE_TIME = 0.1f;

	float m_tweenOpenTime;
	float m_tweenCloseTime;
	
	/// <summary>
	/// Indexed by the class enum cast to int, so the order must follow that enum; Start uses it for
	/// both the corner icon and the center icon.
	/// </summary>
	string[] ClassIconSpriteName = {
		"JOB_ICON_FIGHTER",
		"JOB_ICON_WIZARD",
		"JOB_ICON_CLERIC",
		"JOB_ICON_ENCHANTER",
		"JOB_ICON_SHEAF",
		"JOB_ICON_GUARDIAN",
		"JOB_ICON_ASSASIN",
		"JOB_ICON_BISHOP",
		"JOB_ICON_WARLOCK",
		"JOB_ICON_MAGICNIGHT",
		"JOB_ICON_MONK",
		"JOB_ICON_DRAGBUSTER",
		"JOB_ICON_DRAGLANCER",
		"JOB_ICON_DRAGSAVER",
		"JOB_ICON_SAMURAI",
		"JOB_ICON_NINJA",
		"JOB_ICON_MAX",
	};

	//メインフローを管理する状態
	public enum Task {
		/// <summary>
		/// Update's switch only does per-frame work in Init, WaitReceiveInfo, Introduction,
		/// LearningWait and LearnYesNoDialog; the other tasks idle until a tap handler changes
		/// m_task.
		/// </summary>
		Init                  = 0, //初期化
		WaitReceiveInfo       = 1,	//スキルツリー情報受信中

		Introduction          = 2, //イントロダクション
		Main                  = 3, //スキル習得可能状態

		LearningDialog        = 4, //スキル習得ダイアログ表示中
		/// <summary>
		/// Entered after Yes is pressed; Update then polls m_skillTreeResult and m_skillTreeStatus
		/// for the reply.
		/// </summary>
		LearningWait          = 5, //スキル習得通信中
		LevelupDialog         = 6, //スキルレベルアップダイアログ表示中

		HelpDialog            = 7, //ヘルプダイアログ表示中
		/// <summary>
		/// Polls the shared yes/no dialog each frame; m_taskOld says which action opened it.
		/// </summary>
		LearnYesNoDialog      = 8, //スキル習得の最終確認中

		Error                 = 9, //エラーダイアログ表示中
		ModalMessage          = 10, // おすすめ購入不可メッセージ表示中

		/// <summary>
		/// Set by TapCloseButton and RestoreCameraMask; Update does nothing in this task.
		/// </summary>
		Closing               = 11,//画面終了中
	}

	//今のタスク番号
	Task m_task;
	//前のタスク番号(ダイアログの戻先を記録する用)
	Task m_taskOld;
	//各タスクで使うカウンタ
	float m_workf;
	//輝く線の明るさを調整
	float m_glowSign;
	//ピンチ中かどうか
	bool  m_isPinched;
	/// <summary>
	/// Finger distance in screen pixels at the previous pinch frame; each frame the change from it
	/// adjusts the zoom.
	/// </summary>
	float m_pinchDistanceInterval;
	/// <summary>
	/// View position divided by the zoom at pinch start, that is in unzoomed units, so scaling it
	/// by the new zoom keeps the same point under the view.
	/// </summary>
	Vector3 m_pinchCenter;

	//習得するスキル一覧
	List<SkillTreeDataSet.SkillInfo> m_learnSkillList = new List<SkillTreeDataSet.SkillInfo>();

	//ショートカット更新用の一時データ
	Dictionary<int, int[]> m_tmpShortcutPallets = new Dictionary<int, int[]>();
	/// <summary>
	/// Filled by SetShortcutUpgradeList: m_tmpShortcutPallets maps a base skill ID to the [palette,
	/// slot] pair already holding a skill of that group, and this map gives the skill ID to place
	/// for each group.
	/// </summary>
	Dictionary<int, int> m_tmpShortcutUpgradeIDs = new Dictionary<int, int>();

	//画面を閉じたか
	bool m_isClose = false;
	/// <summary>
	/// Becomes true in TapCloseButton and is not reset anywhere in this class.
	/// </summary>
	public bool IsClose {get{return m_isClose;}}

	//GameDataSet
	GameDataSet m_iGDS;

	//習得中のスキルID
	int m_selectedID;
	/// <summary>
	/// Skill ID being replaced on a level-up, so ChangeShortcut can give its shortcut slot to the
	/// new level's ID.
	/// </summary>
	int m_beforeUpgradeID;
	int m_upgradeLevel;

	//現在のスキルポイント
	int m_currentSkillPoint;

	//覚えるときの光のeffectプレハブ生成
	bool  m_getSkillLightEffect;
	//ロングかショートか
	bool  m_isGetSkillLightEffectLong;

	//元のCullingMaskをスキルツリー終了時に戻すのに使う
	int m_saveCameraMask;

	[SerializeField]
	Transform m_starLayer1;
	[SerializeField]
	Transform m_starLayer2;
	[SerializeField]
	Transform m_starLayer3;

	//確認ダイアログやエラー表示に使うスキル名
	string m_tmpSkillListString;

	//for BulkUnlock
	public SendMessage.SkillTreeUnlockSkillData[] m_unlockData;

	/// <summary>
	/// Found by name in Start; the view panel is anchored to it and the tutorial overlay is
	/// parented under it.
	/// </summary>
	GameObject m_uiRoot;

	GameOptionDataSet m_iGODS;

	ShortcutManager2 m_sm2;

	/// <summary>
	/// Set when the character has not finished the skill-tree tutorial; until then TutorialProcess
	/// returns at once.
	/// </summary>
	bool m_isTutorial = false;
	TutorialSkillTree m_tutorial;
	/// <summary>
	/// The chapter this script last saw; TutorialProcess reads the overlay's current chapter back
	/// into it after every step.
	/// </summary>
	TutorialSkillTree.TutorialId m_tutorialId = TutorialSkillTree.TutorialId.Before;
	/// <summary>
	/// Sub-step within the current chapter; each chapter's inner switch acts at 0 and uses higher
	/// values to wait.
	/// </summary>
	int m_tutorialTask = 0;
	/// <summary>
	/// Countdown in seconds; TutorialProcess clamps it to exactly 0 so that the == 0 checks fire.
	/// </summary>
	float m_tutorialWork = 0f;
	
	// Use this for initialization
	void Start() {
		// Five AudioSources are added to this one object; the grade up and grade down ones are
		// stored in static fields.
		m_soundLong   = gameObject.AddComponent<AudioSource>();
		m_soundLong.clip = m_clipLong;
		m_soundLong.playOnAwake = false;
		m_soundShort  = gameObject.AddComponent<AudioSource>();
		m_soundShort.clip = m_clipShort;
		m_soundShort.playOnAwake = false;
		
		m_soundConnectLine = gameObject.AddComponent<AudioSource>();
		m_soundConnectLine.clip = m_clipConnectLine;
		m_soundConnectLine.playOnAwake = false;
		
		m_soundGradeUp = gameObject.AddComponent<AudioSource>();
		m_soundGradeUp.clip = m_clipGradeUp;
		m_soundGradeUp.playOnAwake = false;
		m_soundGradeDown = gameObject.AddComponent<AudioSource>();
		m_soundGradeDown.clip = m_clipGradeDown;
		m_soundGradeDown.playOnAwake = false;
		
		//UI
		m_uiRoot = GameObject.Find("UI Root");
		// The scene must contain an object named UI Root, because GameObject.Find returns null
		// when no object has that name.
		m_viewPanel.SetAnchor(m_uiRoot);
		
		//Init
		m_task = Task.Init;
		// m_workf is shared by several tasks: it counts seconds in the wait states and percent of
		// line length in Introduction.
		m_workf = 0;
		m_tutorialTask = 0;
		//スフィアの位置情報を登録
		foreach (Transform sphere in m_transPosRoot){
			// Every anchor other than Center must be named like 3-2 (layer, index). A name without
			// a hyphen makes IndexOf return -1 and Substring throw, a non-numeric part makes
			// int.Parse throw, and two anchors with the same coordinates make Add throw.
			int x = 0;
			int y = 0;
			if (!sphere.name.Equals("Center")){
				x = int.Parse(sphere.name.Substring(0,sphere.name.IndexOf("-")));
				y = int.Parse(sphere.name.Substring(sphere.name.IndexOf("-") + 1));
			}
			Vector2 v = new Vector2(x,y);
			m_spherePosList.Add(v,sphere);
		}
		
		// GameDataSet is a shared instance from InstanceManager; the screen reads the player's
		// class, status and skill-tree data from it throughout.
		m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		//準備ができるまでボタンを非表示にする
		m_recommendButton.SetActive(false);
		m_helpButton.SetActive(false);
		//準備ができるまでスキルツリーのアイコンをタップできないよう
		m_touchMask.SetActive(true);
		
		// The class enum value indexes both ClassIconSpriteName and classNameFull, so a class
		// outside those arrays throws here.
		m_classInfo.GetComponent<UISprite>().spriteName = ClassIconSpriteName[(int)m_iGDS.m_myClass];
		m_classInfo.GetComponentInChildren<UILabel>().text = KanaConv.ConvertToZenkaku(GameDataSet.getClassName(m_iGDS.m_myClass, true)).ToString();
		m_infoSkillRank.text = "" + m_iGDS.m_myStatus.GetSkillLevel();
		m_currentSkillPoint = m_iGDS.m_myStatus.m_leftSkillStPoint;
		// Zero or negative remaining points show in orange and anything above in pale yellow; the
		// label shows m_currentSkillPoint, a copy taken here and refreshed only after a successful
		// learn reply.
		if (m_iGDS.m_myStatus.m_leftSkillStPoint <= 0){
			//残りポイントが無い時オレンジに
			m_infoSkillPoint.color = new Color(1.0f,0.45f,0.15f);
		}
		else{
			m_infoSkillPoint.color = new Color(1.0f,0.92f,0.5f);
		}
		m_infoSkillPoint.text = "" + m_currentSkillPoint;
		
		m_centerIcon.spriteName = ClassIconSpriteName[(int)m_iGDS.m_myClass];
		m_centerJobName.text = KanaConv.ConvertToZenkaku(Util.getGameMessage(GameDataSet.classNameFull[(int)m_iGDS.m_myClass])).ToString();
		
		//描画するカメラのマスクを保存
		m_saveCameraMask = Camera.main.cullingMask;
		
		m_playedConnectLineSound = false;
		m_finishSoundFlag = false;

		m_iGODS = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);		
		// Tween効果を初期化
		if (m_iGODS.isAnimation()) {
			m_tweenOpenTime  = TWEEN_OPEN_TIME;
			m_tweenCloseTime = TWEEN_CLOSE_TIME;
		}
		else {
			m_tweenOpenTime  = 0f;
			m_tweenCloseTime = 0.0f;
		}

		m_sm2 = ShortcutManager2.getInstance();

		//Starを作る
		GameObject star = Resources.Load("prefabs/ekoNGUI/SkillSphere/BitStar") as GameObject;
		// Scatters 130 small stars (scale 0.05 to 0.1) on the first layer and then 70 larger ones
		// (scale 0.1 to 0.15) on the second, at random positions within ±700 of each layer's
		// origin; Update moves the two layers at different rates.
		for (int i = 0; i < 130; ++ i) {
			float x = Random.Range(-700.0f,+700);
			float y = Random.Range(-700.0f,+700);			
			GameObject obj = NGUITools.AddChild(m_starLayer1.gameObject, star);
			obj.transform.localPosition = new Vector3(x,y,0);
			float scale = Random.Range(0.05f, 0.1f);
			obj.transform.localScale = Vector3.one * scale;
		}
		for (int i = 0; i < 70; ++ i) {
			float x = Random.Range(-700.0f,+700);
			float y = Random.Range(-700.0f,+700);			
			GameObject obj = NGUITools.AddChild(m_starLayer2.gameObject, star);
			obj.transform.localPosition = new Vector3(x,y,0);
			float scale = Random.Range(0.1f, 0.15f);
			obj.transform.localScale = Vector3.one * scale;
		}
		
	}
	
	//スフィアの位置 (Start で登録していない位置は m_transPosRoot の子 "層-番号" を探す)
	Transform SpherePos(Vector2 v) {
		// Looks up anchors lazily: (0,0) maps to Center, and any other key becomes a name from the
		// truncated coordinates, so (2,5) becomes 2-5. A missing child is cached as null, so later
		// lookups of that key also return null.
		Transform t;
		if (!m_spherePosList.TryGetValue(v, out t)) {
			t = m_transPosRoot.Find((v.x == 0 && v.y == 0) ? "Center" : (int)v.x + "-" + (int)v.y);
			m_spherePosList.Add(v, t);
		}
		return t;
	}

	/// <summary>
	/// Full build: clears the static table, then creates the icons and lines.
	/// </summary>
	bool SetSphereParam() {
		return SetSphereParam(true);
	}
	/// <summary>
	/// With start true it builds the item table, icons and lines; with false it reuses them and
	/// only refreshes each item's learned flag and icon state from the current status. Any
	/// exception is logged and reported as false, which WaitReceiveInfo turns into the error
	/// dialog.
	/// </summary>
	bool SetSphereParam(bool start) {
		try {
			// Line prefab, loaded once and instantiated per item in the link pass below.
			Object sphere = Resources.Load("prefabs/ekoNGUI/SkillSphere/ConnectLine");
			SkillTreeDataSet skillTreeData = m_iGDS.m_skillTreeData;
			SkillTreeDataSet.ClassSkillTreeDataSet classSkillTreeData = skillTreeData.getClassSkillTreeData(m_iGDS.m_myClass);
			SkillTreeStatus.ClassSkillTreeStatus classSkillTreeStatus = m_iGDS.m_skillTreeStatus.getClassTreeStatus(m_iGDS.m_myClass);
			if (start) {
				m_skillItemList.Clear();
			}
			foreach (SkillTreeDataSet.GroupInfo groupInfo in classSkillTreeData.m_groupInfoList) {
				int baseSkillID = groupInfo.m_baseSkillId;
				int skillID = baseSkillID;
				
				// Items are keyed by the group's base ID, but the icon shows the group's current
				// level: when the status has the group, its m_skillId replaces the base ID.
				SkillTreeStatus.SkillStatus skillStatus = classSkillTreeStatus.getSkillStatus(skillID);
				if(skillStatus != null){
					skillID = skillStatus.m_skillId;
				}
				SkillTreeDataSet.SkillInfo currentSkillInfo = classSkillTreeData.getSkillInfo(skillID);

				// The group's layout layer and index form the key into the anchor table.
				int layer = groupInfo.m_layoutLayer;
				int Index = groupInfo.m_layoutIndex;
				Vector2 spherePos = new Vector2(layer,Index);
				
				SkillSphereItem item;
				if (start){
					item = new SkillSphereItem();
					item.m_skillID = skillID;
					// Layer-0 items get parent -1; other groups take their parent's base ID from
					// the group data, where 0 means the center.
					if(layer == 0){
						item.m_parentSkillID = -1;
					} else{
						item.m_parentSkillID = groupInfo.m_parentBaseSkillId;
					}
					item.m_isConnectLine = false;
					item.m_spherePos = spherePos;
					m_skillItemList.Add(baseSkillID, item);
				}else{
					item = m_skillItemList[baseSkillID];
				}
				// Learned means the group has a status with a level above 0; this flag decides
				// which lines Introduction grows.
				item.m_isEnable = classSkillTreeStatus.getSkillStatus(baseSkillID) != null && classSkillTreeStatus.getSkillStatus(baseSkillID).m_level > 0;

				// Only groups above layer 0 get an icon, so layer-0 items keep a null m_skillItem.
				if (layer > 0){
					GameObject starItem;
					if (start){
						//アイコンを生成
						starItem = NGUITools.AddChild(SpherePos(spherePos).gameObject, (GameObject)Resources.Load("prefabs/ekoNGUI/SkillSphere/SkillItem"));
						UIDragScrollView scrollview = starItem.GetComponent<UIDragScrollView>();
						scrollview.scrollView = m_view;
						UIButton button = starItem.GetComponent<UIButton>();
						// The icon's click calls TapSkillIcon by name, with the icon object as its
						// one parameter, so that method's name and signature must stay as they
						// are.
						EventDelegate onClick = new EventDelegate(this,"TapSkillIcon");
						EventDelegate.Parameter param = onClick.parameters[0];
						param.obj = starItem;
						button.onClick.Add(onClick);
					}else{
						starItem = item.m_skillItem.gameObject;
					}
					SkillItem scripts = starItem.GetComponent<SkillItem>();

					// Learned groups keep Disable here and are shown as learned through the flag
					// passed to SetParam. An unlearned group is Enable when its parent is 0, or it
					// sits above layer 0 with a learned parent, and CheckCondition passes for its
					// current skill ID; with that link but a failed check it is
					// DisableButConnected, and otherwise Disable.
					IconLearnStatus iconLearnStatus = IconLearnStatus.Disable;
					if(( classSkillTreeStatus.getSkillStatus(baseSkillID) == null || classSkillTreeStatus.getSkillStatus(baseSkillID).m_level == 0 )){
						//アイコンを習得可能な状態かを調べる
						if ( (item.m_parentSkillID == 0 || ( item.m_spherePos.x > 0 && classSkillTreeStatus.getSkillStatus(item.m_parentSkillID) != null && classSkillTreeStatus.getSkillStatus(item.m_parentSkillID).m_level > 0 ) ) ){
							//習得可能
							if(CheckCondition(skillID)){
								iconLearnStatus = IconLearnStatus.Enable;
							}else{
								iconLearnStatus = IconLearnStatus.DisableButConnected;
							}
						}else{
							iconLearnStatus = IconLearnStatus.Disable;
						}
					}

					scripts.SetParam(
						currentSkillInfo, 
						classSkillTreeData.getGroupInfo(baseSkillID), 
						classSkillTreeStatus.getSkillStatus(baseSkillID) != null && classSkillTreeStatus.getSkillStatus(baseSkillID).m_level > 0 , 
						iconLearnStatus,
						false);
					item.m_skillItem = scripts;
				}
			}
			// The link pass runs only on the first build, after every item exists, so that parent
			// lookups by base ID can succeed. Each line is parented to the center anchor when the
			// parent is 0 and to the parent's anchor otherwise.
			if (start){
				//接続線を生成
				foreach ( KeyValuePair<int,SkillSphereItem> pair in m_skillItemList){
					GameObject parentObj;
					if ( pair.Value.m_parentSkillID == 0){
						//グループのトップのスキル
						parentObj = SpherePos(new Vector2(0,0)).gameObject;
					}else{
						//同じグループの接続線
						parentObj = SpherePos(m_skillItemList[pair.Value.m_parentSkillID].m_spherePos).gameObject;
					}

					// The line starts at its parent's anchor and is then rotated and sized toward
					// the child.
					GameObject line = NGUITools.AddChild(parentObj,(GameObject)sphere);
					//接続線を子のスフィアの方向へ回転させる
					float adjacent = line.transform.position.x - SpherePos(pair.Value.m_spherePos).transform.position.x;
					// adjacent and opposite are parent minus child in world space; Atan2 of them
					// plus 90 degrees gives the z rotation. For a child straight above its parent,
					// adjacent is 0 and opposite is negative, so the angle is -90 + 90 = 0.
					float opposite = line.transform.position.y - SpherePos(pair.Value.m_spherePos).transform.position.y;
					Vector3 vec = Vector3.zero;
					vec.z = Mathf.Atan2( opposite, adjacent) * Mathf.Rad2Deg + 90;
					line.transform.localEulerAngles = vec;
					// The length is the distance between the parent and child anchors' local
					// positions, truncated to int, and becomes the shadow height.
					ConnectLineWidgets widget = 
						new ConnectLineWidgets( line,
						                       (int)( Vector2.Distance(
							parentObj.transform.localPosition,
							SpherePos(pair.Value.m_spherePos).localPosition
							) ),
						                       0.0f						                      
						                       );
					
					pair.Value.m_connectLine = line;
					pair.Value.m_connectLineWidget = widget;
					m_connectLineList.Add(widget);
				}				
			}
			return true;
		} catch(System.Exception ex) {
			belmelin.Utilwl3d.log(4,"err:SetSphere():" + ex);
			return false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//おすすめやチュートリアルでのスクロール移動
		if (m_isMoveScrollView){
			// Each frame moves the view by the whole offset times deltaTime/0.3, so the slide
			// covers about the full offset in 0.3 seconds; an offset of (300,0) at 60 fps moves
			// about 16.7 units per frame. The snap at the end removes any overshoot or shortfall
			// caused by uneven frame times.
			Vector3 diff = m_scrollViewMoveToPos - m_scrollViewMoveFromPos;
			m_view.gameObject.transform.localPosition += diff * (Time.deltaTime / 0.3f);
			// The panel's clip offset is kept at the negated view position so that clipping
			// follows the moved view.
			m_viewPanel.clipOffset = m_view.gameObject.transform.localPosition * -1;
			m_timeOfMoveScrollView -= Time.deltaTime;
			if (m_timeOfMoveScrollView <= 0){
				m_isMoveScrollView = false;
				m_view.gameObject.transform.localPosition = m_scrollViewMoveToPos;
			}
		}
		//背景をスクロールに合わせて動かす
		m_BGBack.transform.localPosition = m_view.gameObject.transform.localPosition * 0.1f;
		
		//for Star
		m_starLayer1.localPosition = m_view.gameObject.transform.localPosition * 0.2f;
		// The back background and the first and second star layers follow the view at 0.1, 0.2 and
		// 0.3 of its offset, so nearer layers move more.
		m_starLayer2.localPosition = m_view.gameObject.transform.localPosition * 0.3f;
	
		// Class tree data, read below by the Introduction and LearningWait cases.
		SkillTreeDataSet skillTreeData = m_iGDS.m_skillTreeData;
		SkillTreeDataSet.ClassSkillTreeDataSet classSkillTreeData = skillTreeData.getClassSkillTreeData(m_iGDS.m_myClass);
		
		//Tutorial
		TutorialProcess();
		
		switch (m_task) {
			//初期化フェーズ
			case Task.Init: {
				//ロード中表示を出して受信待ちへ
				m_communication.transform.localScale = Vector3.one;
				// The balloon's scale is reset because an earlier close tween leaves it at zero.
				m_communication.SetActive(true);
				m_workf = 0;
				m_task = Task.WaitReceiveInfo;
				break;
			}
			//スキルツリー情報受信中
			case Task.WaitReceiveInfo: {
				bool isErr = false;
				// A non-null status counts as the arrival of the tree data; until then m_workf
				// counts seconds toward the 30-second timeout.
				if ( m_iGDS.m_skillTreeStatus != null){
					if (!SetSphereParam()){
						isErr = true;
					}else{
						// A culling mask of 0 makes the main camera render nothing while the tree
						// is shown; Start saved the old mask, and RestoreCameraMask puts it back.
						Camera.main.cullingMask = 0;
						
						m_touchMask.SetActive(false);
						m_recommendButton.SetActive(true);
						m_helpButton.SetActive(true);
						
						//ロード中の吹き出しを閉じる
						TweenScale.Begin(m_communication,m_tweenCloseTime,Vector3.zero);
						
						m_errorDialog.SetActive(false);
						
						//ここから初期化
						m_workf = 0;
						m_getSkillLightEffect = false;
						m_isGetSkillLightEffectLong = false;
						m_playedConnectLineSound = false;
						m_finishSoundFlag = false;
						
						SkillTreeStatus.ClassSkillTreeStatus classSkillTreeStatus = m_iGDS.m_skillTreeStatus.getClassTreeStatus(m_iGDS.m_myClass);
						// A class not in skill-tree mode is an error with its own message; the
						// tutorial starts only when the class is in that mode.
						if (!classSkillTreeStatus.m_isSkillTreeMode){
							isErr = true;
							m_errorDialogMessage.text = Util.getGameMessage(2594).ToString();
						}
						else if( ! m_iGDS.getCharacterTutorialStatus().isFinished(TutorialStatusData.Type.SKILL_TREE))
						{
							// The tutorial overlay is created under the UI root, and
							// TutorialProcess drives it from the next Update on.
							m_isTutorial = true;
							
							GameObject tutorialSkillTree = Resources.Load("prefabs/ekoNGUI/SkillSphere/TutorialSkillTree")
								as GameObject;
							GameObject tutorialSkillTreeObj = NGUITools.AddChild(m_uiRoot, tutorialSkillTree);
							m_tutorial = tutorialSkillTreeObj.GetComponent<TutorialSkillTree>();
							m_tutorial.Initialize(m_uiRoot);
						}
						
						// m_task becomes Introduction even when isErr was set just above; the
						// error block checks for that and keeps the message chosen here instead of
						// the general one.
						m_task = Task.Introduction;						
					}
				}else{
					m_workf += Time.deltaTime;
					if ( m_workf > TIMEOUT_RECEIVE_INFO){
						isErr = true;
					}
				}
				//Setup中のエラーメッセージ
				if (isErr){
					// Error path shared by a build failure, the timeout and the not-in-tree-mode
					// case. It leaves the screen in Error, from which TapDialogButton closes the
					// screen.
					m_touchMask.SetActive(false);
					m_ModalMask.SetActive(true);
					//ロード中の吹き出しを閉じる
					TweenScale.Begin(m_communication,m_tweenCloseTime,Vector3.zero);
					m_errorDialog.SetActive(true);
					if (m_task != Task.Introduction){
						m_errorDialogMessage.text = Util.getGameMessage(2595).ToString();
					}
					
					// The message sits in a scroll view whose scrollbar and position are reset so
					// that long text starts at the top.
					UIScrollView scroll = m_errorDialogMessage.transform.parent.GetComponent<UIScrollView>();
					scroll.verticalScrollBar.value = 0;
					scroll.ResetPosition();
					scroll.UpdateScrollbars();
					
					m_errorDialogMessage.gameObject.GetComponent<UIWidget>().ResizeCollider();
					m_errorDialog.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
					TweenScale.Begin(m_errorDialog,m_tweenOpenTime,Vector3.one);
					m_task = Task.Error;
				}
				break;
			}
			//接続線のイントロダクション
			case Task.Introduction: {
				//接続線を光らせて表示
				m_workf += Time.deltaTime * 100.0f * 3.0f;
				// m_workf is the percent of line length drawn and rises 300 per second; once it
				// passes 90 it jumps to 100. At 60 fps it rises 5 per frame, so a pass from 0
				// takes 19 frames (95 becomes 100), and later passes start at 20 and take 15.
				if (m_workf > 90) {
					m_workf = 100.0f;
				}
				
				Object effect;
				// Which light prefab is loaded depends on m_isGetSkillLightEffectLong, set by
				// whatever started this Introduction.
				effect = Resources.Load(m_isGetSkillLightEffectLong?PREFAB_EFFECT_LONG:PREFAB_EFFECT_SHORT);
				
				// list holds groups whose lines finished this frame, so their children wait for
				// the next pass instead of reaching full length in the same loop.
				List<int> list = new List<int>();
				bool glow = false;
				bool line = false;
				foreach ( KeyValuePair<int,SkillSphereItem> pair in m_skillItemList){
					//第0層のスキルは対象外
					if (pair.Value.m_spherePos.x == 0){
						continue;
					}
					// Parent IDs are turned into their group's base ID because the table is keyed
					// by base IDs; 0 stays 0 and means a link to the center.
					int parentbase = pair.Value.m_parentSkillID;
					if (parentbase != 0){
						parentbase = classSkillTreeData.getSkillInfo(pair.Value.m_parentSkillID).m_baseSkillId;
					}
					// A line grows only when its group is learned and not yet connected, and its
					// parent is the center or a group connected on an earlier pass; unlearned
					// groups never grow.
					if ( parentbase == 0 || m_skillItemList.ContainsKey(parentbase) && m_skillItemList[parentbase].m_isConnectLine && ! list.Contains(parentbase) ){
						//親の接続線が光り終わっていれば、自分の接続線を伸ばす
						if (!pair.Value.m_isConnectLine && pair.Value.m_isEnable){
							pair.Value.m_connectLineWidget.SetCurrentLine(m_workf);
							line = true;
							// At 100 the line is marked connected. If m_getSkillLightEffect is
							// set, a light effect is attached to the icon, and glow is noted for
							// the sound choice below.
							if ( m_workf >= 100 ){
								pair.Value.m_isConnectLine = true;
								list.Add(classSkillTreeData.getSkillInfo(pair.Value.m_skillID).m_baseSkillId);
								//アイコンに光のエフェクトを出す
								if (m_getSkillLightEffect){
									GameObject light = (GameObject)UnityEngine.Object.Instantiate(effect) ;
									light.transform.parent = pair.Value.m_skillItem.transform;
									light.transform.localPosition = new Vector3(0,0,0);
									glow = true;
								}
							}
						}
					}
				}
				// At the end of each pass the counter drops back to 20 and the table is checked;
				// the task ends only when every learned group above layer 0 is connected.
				if (m_workf >= 100){
					m_workf = 20;
					//全ての線が光った描写を終えたか
					bool all = true;
					foreach ( KeyValuePair<int,SkillSphereItem> pair in m_skillItemList){
						if ( pair.Value.m_spherePos.x > 0 && !pair.Value.m_isConnectLine && pair.Value.m_isEnable){
							all = false;
						}
					}
					if (all){
						// The final refresh rebuilds icon states from the status, so icons opened
						// up by newly learned groups become Enable.
						SetSphereParam(false);
						m_playedConnectLineSound = false;
						m_task = Task.Main;
						// After a bulk learn, m_finishSoundFlag plays the long sound once at the
						// end, and the break skips the per-frame sound choice below.
						if (m_finishSoundFlag){
							m_finishSoundFlag = false;
							m_soundLong.Play();
							break;
						}
					}
				}
				//音を鳴らす
				if (!m_playedConnectLineSound && !glow && line){
					// The line sound plays once, on the first frame where lines grow and no light
					// is attached. A frame that attaches light plays the long or short sound
					// instead and re-arms the line sound for the next pass.
					if(m_task == Task.Introduction){
						m_soundConnectLine.Play();
						m_playedConnectLineSound = true;
					}
				}
				else if(glow){
					m_playedConnectLineSound = false;
					if (m_isGetSkillLightEffectLong){
						m_soundLong.Play();
					}else{
						m_soundShort.Play();
					}
				}
				break;
			}
			//メインのスキルツリー表示
			case Task.Main: {
				break;
			}
			//スキル習得ダイアログ表示中
			case Task.LearningDialog: {
				break;
			}
			//スキル習得ダイアログ通信中
			case Task.LearningWait: {
				// message stays null on a timeout, and the error block then shows the general
				// text.
				bool isErr = false;
				string message = null;
				// A non-zero m_skillTreeResult means a reply arrived, and negative values are
				// failure codes. Codes with their own text get it; every code, with or without
				// text, is then added in parentheses.
				if ( m_iGDS.m_skillTreeResult != 0){
					if (m_iGDS.m_skillTreeResult < 0){
						isErr = true;
						string error_message = string.Empty;
						switch((SkillTreeStatus.SkillTreeCommandResult)m_iGDS.m_skillTreeResult){
						case SkillTreeStatus.SkillTreeCommandResult.ERROR_NOT_ENOUGH_POINT:
							error_message = Util.getGameMessage(2627).ToString();
							break;
						case SkillTreeStatus.SkillTreeCommandResult.ERROR_INVALID_SKILL_ID:
							break;
						case SkillTreeStatus.SkillTreeCommandResult.ERROR_INVALID_LEVEL:
							break;
						case SkillTreeStatus.SkillTreeCommandResult.ERROR_LOW_SKILL_RANK:
							error_message = Util.getGameMessage(2628).ToString();
							break;
						case SkillTreeStatus.SkillTreeCommandResult.ERROR_NEED_SKILL:
							error_message = Util.getGameMessage(2629).ToString();
							break;
						case SkillTreeStatus.SkillTreeCommandResult.ERROR_NEED_QUEST:
							error_message = Util.getGameMessage(2630).ToString();
							break;
						case SkillTreeStatus.SkillTreeCommandResult.ERROR_INVALID_CLASS_ID:
							break;
						case SkillTreeStatus.SkillTreeCommandResult.ERROR_UNUSED_SKILL_TREE:
							error_message = Util.getGameMessage(2631).ToString();
							break;
						case SkillTreeStatus.SkillTreeCommandResult.ERROR_NOT_ENABLED:
							error_message = Util.getGameMessage(2632).ToString();
							break;
						}
						error_message += "(" + m_iGDS.m_skillTreeResult + ")\n";
						
						// m_taskOld tells which request failed: a single learn, a single level-up,
						// or a recommended bulk learn started from Main.
						if(m_taskOld == Task.LearningDialog){
							belmelin.Utilwl3d.log(4,"SkillTreeUnlock:" + m_iGDS.m_skillTreeLastUnlockSkillId);
							//一つのスキルの習得失敗を表示
							message = Util.getGameMessage(2596).ToString()
								.Replace("<SNAME>",m_tmpSkillListString)
								.Replace("<REASON>",error_message);
						}
						else if(m_taskOld == Task.LevelupDialog){
							belmelin.Utilwl3d.log(4,"SkillTreeUpgrade:" + m_iGDS.m_skillTreeLastUnlockSkillId);
							//一つのスキルのアップグレードの失敗を表示
							message = Util.getGameMessage(2597).ToString()
								.Replace("<SNAME>",m_tmpSkillListString)
								.Replace("<REASON>",error_message);
						}
						else if(m_taskOld == Task.Main){
							//一括習得が失敗したときの処理
							m_tmpSkillListString = string.Empty;
							// For a bulk failure, the listed names run from the entry whose ID
							// equals the last unlocked ID to the end of the list, and lastidx is
							// the entry before it, so shortcuts are updated only for earlier
							// entries. With [A, B, C] and last ID B, the list shows B and C and
							// only A's shortcut is updated. A last ID of 0 matches every entry, so
							// all names are listed and lastidx ends at Count - 2.
							belmelin.Utilwl3d.log(4,"SkillTreeBulk:LastSkillId=" + m_iGDS.m_skillTreeLastUnlockSkillId);
							bool isExecLastSkill = false;
							int lastidx = -1;
							for(int i=0;i<m_learnSkillList.Count;i++){
								if((m_iGDS.m_skillTreeLastUnlockSkillId == 0) || 
								   (m_learnSkillList[i].m_skillId == m_iGDS.m_skillTreeLastUnlockSkillId)){
									isExecLastSkill = true;
									//最後に実行したスキルのIndexを記録しておく
									lastidx = i-1;
								}
								
								if(isExecLastSkill){
									SkillTreeDataSet.SkillInfo skillinfo = m_learnSkillList[i];
									m_tmpSkillListString = m_tmpSkillListString + "\n" + skillinfo.m_skillName.ToString();
								}
							}
							// Reset so the next bulk failure does not reuse this ID.
							m_iGDS.m_skillTreeLastUnlockSkillId = 0;
							message = Util.getGameMessage(2598).ToString()
								.Replace("<SNAME>",m_tmpSkillListString)
								.Replace("<REASON>",error_message);
							SetShortcutUpgradeList(lastidx);
						}
						// Any failure also removes the tutorial overlay.
						if (m_tutorial != null)
						{
							Object.Destroy(m_tutorial.gameObject);
							m_tutorial = null;
						}
					}else if(m_iGDS.m_skillTreeStatus != null){
						// Success after a recommended bulk learn; the new status replaced the null
						// that was set when the request was sent.
						if (m_taskOld == Task.Main){
							SetSphereParam(false);
							
							//習得成功
							//ダイアログを閉じる
							m_touchMask.SetActive(false);
							m_recommendButton.SetActive(true);
							m_helpButton.SetActive(true);
							TweenScale.Begin(m_communication,m_tweenCloseTime,Vector3.zero);
							m_errorDialog.SetActive(false);
							//習得可能ポイントを変更
							m_currentSkillPoint = m_iGDS.m_skillTreeStatus.m_classTreeStatusMap[m_iGDS.m_myClass].m_leftPoint;
							m_infoSkillPoint.text = "" + m_currentSkillPoint;
							m_iGDS.m_skillTreeResult = 0;
							// Collects groups raised past level 1 in this batch, then drops those
							// whose level 1 was also in the batch. With entries A1, A2 and B3, the
							// first loop gives {A, B} and the second removes A, so only B flashes
							// here, while A gets its light from its growing line in Introduction.
							List<int> skillList = new List<int>();
							foreach(SkillTreeDataSet.SkillInfo skillinfo in m_learnSkillList){
								if (skillinfo.m_level > 1){
									if (!skillList.Contains(skillinfo.m_baseSkillId)){
										skillList.Add(skillinfo.m_baseSkillId);
									}
								}
							}
							foreach(SkillTreeDataSet.SkillInfo skillinfo in m_learnSkillList){
								if (skillinfo.m_level == 1){
									if (skillList.Contains(skillinfo.m_baseSkillId)){
										skillList.Remove(skillinfo.m_baseSkillId);
									}
								}
							}
							//レベルアップしたスキルのアイコンを光らせる。
							foreach(int skillid in skillList){
								GameObject get = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(PREFAB_EFFECT_SHORT));
								get.transform.parent = m_skillItemList[skillid].m_skillItem.transform;
								get.transform.localPosition = new Vector3(0,0,0);
								m_soundShort.Play();
							}
							//set shortcut
							SetShortcutUpgradeList(m_learnSkillList.Count - 1);
							// Replays Introduction with short light effects so that newly learned
							// groups grow their lines, and sets m_finishSoundFlag so one long
							// sound plays when it ends.
							m_workf = 0;
							m_getSkillLightEffect = true;
							m_isGetSkillLightEffectLong = false;
							m_finishSoundFlag = true;
							m_task = Task.Introduction;
						}else{
							// Success after a single learn or a single level-up.
							m_touchMask.SetActive(false);
							m_recommendButton.SetActive(true);
							m_helpButton.SetActive(true);

							//ダイアログを閉じる
							TweenScale.Begin(m_communication,m_tweenCloseTime,Vector3.zero);
							m_errorDialog.SetActive(false);
							
							//習得したスキルを有効にする
							int baseSkillId = classSkillTreeData.getSkillInfo(m_selectedID).m_baseSkillId;
							// The group's item is marked learned so that Introduction grows its
							// line, and the icon switches to its learned look.
							if (m_skillItemList.ContainsKey(baseSkillId)){
								m_skillItemList[baseSkillId].m_isEnable = true;
								m_skillItemList[baseSkillId].m_skillItem.SetEnable(true, IconLearnStatus.Disable);
							}
							
							//習得可能ポイントを変更
							m_currentSkillPoint = m_iGDS.m_skillTreeStatus.m_classTreeStatusMap[m_iGDS.m_myClass].m_leftPoint;
							m_infoSkillPoint.text = "" + m_currentSkillPoint;
							// A newly learned skill goes onto the shortcut bar automatically, and
							// Introduction attaches the long light when its line finishes.
							if (m_taskOld == Task.LearningDialog){
								//ショートカットに登録
								m_sm2.setAutoShortcutSkill(m_selectedID);
								m_sm2.save(true);
								m_workf = 0;
								m_getSkillLightEffect = true;
								m_isGetSkillLightEffectLong = true;
								m_task = Task.Introduction;
							}
							else if (m_taskOld == Task.LevelupDialog){
								//レベルアップしたスキルのアイコンを光らせる
								GameObject newShortcutLight = (GameObject)UnityEngine.Object.Instantiate( Resources.Load(PREFAB_EFFECT_LONG));
								newShortcutLight.transform.parent = m_skillItemList[baseSkillId].m_skillItem.transform;
								newShortcutLight.transform.localPosition = new Vector3(0,0,0);
								
								m_soundLong.Play();
								m_workf = 0;
								m_getSkillLightEffect = false;
								ChangeShortcut(m_beforeUpgradeID,m_selectedID);
								m_task = Task.Introduction;
							}
						}
					}
				}else{
					// No reply yet, so m_workf counts seconds toward the same 30-second timeout as
					// the first load.
					m_workf += Time.deltaTime;
					if ( m_workf > TIMEOUT_RECEIVE_INFO){
						isErr = true;
					}
				}
				//通信中のエラーメッセージ
				if (isErr){
					m_touchMask.SetActive(false);
					m_ModalMask.SetActive(true);
					//ロード中の吹き出しを閉じる
					TweenScale.Begin(m_communication,m_tweenCloseTime,Vector3.zero);
					m_errorDialog.SetActive(true);
					// A timeout leaves message null, so the general message is shown.
					if (message == null){
						message = Util.getGameMessage(2595).ToString();
					}
					m_errorDialogMessage.text = message;

					UIScrollView scroll = m_errorDialogMessage.transform.parent.GetComponent<UIScrollView>();
					scroll.verticalScrollBar.value = 0;
					scroll.ResetPosition();
					scroll.UpdateScrollbars();
					
					m_errorDialog.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
					TweenScale.Begin(m_errorDialog,m_tweenOpenTime,Vector3.one);
					m_task = Task.Error;
				}
				break;
			}
			//スキルレベルアップダイアログ中
			case Task.LevelupDialog:{
				break;
			}
			//ヘルプ表示中
			case Task.HelpDialog:{
				break;
			}
			//スキル習得可否ダイアログ
			case Task.LearnYesNoDialog:{
				// Neither branch runs until Result is Yes or No, so this case just waits in the
				// meantime.
				if ( m_yesnoDialog.Result == SkillYesNoDialog.YesNoResult.Yes){
					//スキル習得
					SendMessage send = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
					// Each request gets a new number, recorded as sent only when the send call
					// returns true. All three origins send the same bulk unlock with m_unlockData,
					// which the button that opened the dialog prepared; they differ only in which
					// dialog they close.
					int reqNo = m_iGDS.generateSkillTreeCommandReqNo();
					//スキル習得かレベル上げ
					m_ModalMask.SetActive(false);
					m_touchMask.SetActive(false);
					if (m_taskOld == Task.LearningDialog){
						TweenScale.Begin(m_learnDialog.gameObject,m_tweenCloseTime,Vector3.zero);
						if (send.clientSkillTreeCommandRequest_BulkUnlock(reqNo,m_iGDS.m_myClass,m_unlockData)){
							m_iGDS.setSendedSkillTreeCommandReqNo(reqNo);
						}
					}
					else if (m_taskOld == Task.LevelupDialog){
						TweenScale.Begin(m_levelupDialog.gameObject,m_tweenCloseTime,Vector3.zero);
						if (send.clientSkillTreeCommandRequest_BulkUnlock(reqNo,m_iGDS.m_myClass,m_unlockData)){
							m_iGDS.setSendedSkillTreeCommandReqNo(reqNo);
						}
					}
					else{
						if (send.clientSkillTreeCommandRequest_BulkUnlock(reqNo,m_iGDS.m_myClass,m_unlockData)){
							m_iGDS.setSendedSkillTreeCommandReqNo(reqNo);
						}
					}
					
					//スキル情報の受信を待つ
					m_iGDS.m_skillTreeStatus = null;
					// m_skillTreeStatus was set to null just before this, so LearningWait can
					// treat a non-null status as the new reply.
					m_communication.transform.localScale = Vector3.one;
					m_communication.SetActive(true);
					m_workf = 0;
					m_task = Task.LearningWait;
				}
				else if (m_yesnoDialog.Result == SkillYesNoDialog.YesNoResult.No){
					//キャンセル
					m_ModalMask.SetActive(false);
					// No returns to the task saved when the dialog opened, leaving the learn or
					// level-up dialog as it was.
					m_task = m_taskOld;
				}
				break;
			}
			//エラーダイアログ
			case Task.Error:{
				break;
			}
			case Task.ModalMessage:{
				break;
			}
			//スキルツリーを閉じる
			case Task.Closing:{
				break;
			}
		}
		
		//共通処理
		//輝く線
		GlowConnectLine();
		//ピンチイン・アウト
		ProcPinch();
	}

	// Tutorial
	private void TutorialProcess()
	{
		// Acts only after the overlay reports its current chapter closed; it then performs the
		// taps that chapter expects and opens the next chapter.
		if ( ! m_isTutorial) return;
		if (m_tutorialWork > 0) {
			m_tutorialWork -= Time.deltaTime;
			// Clamped to exactly 0 because the waits below test m_tutorialWork == 0.
			if (m_tutorialWork < 0) m_tutorialWork = 0;
		}
		
		if (m_tutorial == null) return;
		if ( ! m_tutorial.IsCloseChapter) return;
		if (m_tutorial.m_uiRoot == null) return;
		
		switch(m_tutorialId) {
			case TutorialSkillTree.TutorialId.Before:
				m_tutorial.OpenChapter(TutorialSkillTree.TutorialId.FirstMessage);
				m_tutorialTask = 0;
				break;
				
			case TutorialSkillTree.TutorialId.FirstMessage:
				switch(m_tutorialTask) {
					case 0:
						// The first recommended skill is the one the tutorial shows. If nothing is
						// affordable, or that skill's group has no item, the overlay is destroyed
						// and the tutorial ends.
						m_learnSkillList.Clear();
						int cost = SetRecommendSkillList();
						if (cost == 0) {
							Object.Destroy(m_tutorial.gameObject);
							m_tutorial = null;
							return;
						}
						
						if (m_learnSkillList.Count > 0) {
							if (! m_skillItemList.ContainsKey(m_learnSkillList[0].m_baseSkillId)) {
								Object.Destroy(m_tutorial.gameObject);
								m_tutorial = null;
								return;
							}
							
							m_view.DisableSpring();
							
							m_recommendFinger.transform.position = m_skillItemList[
								m_learnSkillList[0].m_baseSkillId].m_skillItem.gameObject.transform.position;
							// Same scroll target as TapRecommendButton: the finger is put on the
							// icon, and its local position is scaled by the zoom, moved 50 zoomed
							// units down and negated, because the view moves opposite to the
							// content.
							m_scrollViewMoveToPos = m_recommendFinger.transform.localPosition * m_BG.transform.localScale.x;
							m_scrollViewMoveToPos.y -= 50f * m_BG.transform.localScale.x;
							m_scrollViewMoveToPos *= -1f;
							
							m_scrollViewMoveFromPos = m_view.gameObject.transform.localPosition;
							m_isMoveScrollView = true;
							m_timeOfMoveScrollView = 0.3f;
							
							// The overlay's own icon copies the target icon's data and is shown
							// with the learned flag set and Enable.
							SkillItem item = m_skillItemList[m_learnSkillList[0].m_baseSkillId].m_skillItem;
							m_tutorial.m_skillItem.SetParam(item.SkillInfo,item.GroupInfo,
								true, IconLearnStatus.Enable, false);
							
							m_tutorialTask = 1;
						}
						else {
							Object.Destroy(m_tutorial.gameObject);
							m_tutorial = null;
							return;
						}
						break;
						
					case 1:
						// Waits for the 0.3-second slide to finish before opening the next
						// chapter.
						if ( ! m_isMoveScrollView) {
							m_tutorial.OpenChapter(TutorialSkillTree.TutorialId.SelectSkillIcon);
							m_tutorialTask = 0;
						}
						break;
				}
				break;
		
			case TutorialSkillTree.TutorialId.SelectSkillIcon:
				switch(m_tutorialTask) {
					case 0:
						// The tap is made by calling the same handler the icon uses; the
						// 0.2-second wait equals TWEEN_OPEN_TIME.
						TapSkillIcon(m_skillItemList[m_learnSkillList[0].m_baseSkillId].m_skillItem.gameObject);
						m_tutorialWork = 0.2f;
						m_tutorialTask = 1;
						break;
					case 1:
						if (m_tutorialWork == 0) {
							m_tutorial.OpenChapter(TutorialSkillTree.TutorialId.ConfirmSkillInfo);
						}
						break;
				}
				break;
				
			case TutorialSkillTree.TutorialId.ConfirmSkillInfo:
				m_tutorial.OpenChapter(TutorialSkillTree.TutorialId.ConfirmCondition);
				break;
				
			case TutorialSkillTree.TutorialId.ConfirmCondition:
				m_tutorial.OpenChapter(TutorialSkillTree.TutorialId.ConfirmSkillPoint);
				break;
		
			case TutorialSkillTree.TutorialId.ConfirmSkillPoint:
				m_tutorial.OpenChapter(TutorialSkillTree.TutorialId.PressLearningbutton);
				m_tutorialTask = 0;
				break;
				
			case TutorialSkillTree.TutorialId.PressLearningbutton:
				switch(m_tutorialTask) {
					case 0:
						TapGetSkillButton();
						m_tutorialWork = 0.2f;
						m_tutorialTask = 1;
						break;
					case 1:
						if (m_tutorialWork == 0) {
							m_tutorial.OpenChapter(TutorialSkillTree.TutorialId.PressLearningbutton2);
							m_tutorialTask = 0;
						}
						break;
				}
				break;
			case TutorialSkillTree.TutorialId.PressLearningbutton2:
				switch(m_tutorialTask) {
					case 0:
						// Calls the yes/no dialog's select button handler. Step 1 then waits until
						// the reply and the line animation have returned the task to Main, and
						// step 2 waits 2 more seconds before the next chapter.
						m_yesnoDialog.TapSelectButton();
						m_tutorialTask = 1;
						break;
					case 1:
						if (m_task == Task.Main) {
							m_tutorialTask = 2;
							m_tutorialWork = 2f;
						}
						break;
					case 2:
						if (m_tutorialWork == 0) {
							m_tutorial.OpenChapter(TutorialSkillTree.TutorialId.AfterLearningSkill);
						}
						break;
				}
				break;
				
			case TutorialSkillTree.TutorialId.AfterLearningSkill:
				m_tutorial.OpenChapter(TutorialSkillTree.TutorialId.PressCloseButton);
				break;
				
			case TutorialSkillTree.TutorialId.PressCloseButton:
				TapCloseButton();
				break;
		}
		
		// m_tutorialId is read back from the overlay after every step, so the switch above follows
		// whatever chapter the overlay reports.
		if (m_tutorial != null) m_tutorialId = m_tutorial.CurrentTutorialId;
	}

	/// <summary>
	/// Finds the [palette, slot] pair holding id1 and puts id2's skill data there; it saves only
	/// when id1 had a shortcut.
	/// </summary>
	private void ChangeShortcut(int id1, int id2)
	{
		int[] shortcut = m_sm2.getShortcutSkill(id1);
		
		if (shortcut != null)
		{
			SkillDataSet skillDataSet = m_iGDS.getSkillDataSetFromAll(id2);
			m_sm2.setShortcutSkill(shortcut[0], shortcut[1],skillDataSet);
			m_sm2.save(true);
		}
	}

	/// <summary>
	/// Pinch zoom, active only in Main and Introduction. While two fingers are down the scroll view
	/// is disabled so dragging cannot move it as well, and it is enabled again once no finger
	/// touches.
	/// </summary>
	void ProcPinch(){
		if (m_task == Task.Main || m_task == Task.Introduction){
			if (Input.touchCount == 0 && m_isPinched){
				m_isPinched = false;
				m_view.enabled = true;
			}else if ( Input.touchCount == 2 ){
				if (Input.touches[0].phase == TouchPhase.Began ||
				    Input.touches[1].phase == TouchPhase.Began){
					m_pinchDistanceInterval = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
					m_pinchCenter = m_view.gameObject.transform.localPosition / m_bgScale;
					m_isPinched = true;
					m_view.enabled = false;
				}else{
					float len = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
					// The zoom changes by the change in finger distance divided by ZOOM_SPEED and
					// is clamped to 0.5 to 1.0; spreading the fingers 80 pixels in one frame adds
					// 0.1.
					m_bgScale += (len - m_pinchDistanceInterval) / ZOOM_SPEED;
					m_bgScale = Mathf.Clamp(m_bgScale, 0.5f, 1.0f);
					m_BG.transform.localScale = Vector3.one * m_bgScale;

					m_pinchDistanceInterval = len;
					
					// Scaling the unzoomed center by the new zoom keeps the same content under the
					// view as the background scales.
					m_view.gameObject.transform.localPosition = m_pinchCenter * m_bgScale;
					m_view.UpdatePosition();
				}
			}
		}
	}
	
	//輝く線の処理
	void GlowConnectLine(){
		// m_glowSign rises from -1 to 1 over two seconds and then wraps. Its cosine is 1 at 0 and
		// about 0.54 at the ends, so the glow width swings between 15 and 10.
		m_glowSign     += Time.deltaTime;
		if (m_glowSign >= 1.0f) {
			m_glowSign = -1.0f;
		}
		int width = (int)(6 + 9 * Mathf.Cos(m_glowSign));
		foreach(ConnectLineWidgets w in m_connectLineList){
			w.m_glow.width = width;
		}
		//フラッシュ
		float glowSign = 1.5f + 2.0f * Mathf.Cos(m_glowSign);
		//枠の明るさ
		float alpha = 0.6f + 3.0f * Mathf.Cos(m_glowSign) / 8.0f;
		// From the same cosine, the flash level ranges from about 2.58 to 3.5 and the frame alpha
		// from about 0.80 to 0.975; only connected items flash, but every item's frame gets the
		// alpha.
		foreach ( KeyValuePair<int,SkillSphereItem> pair in m_skillItemList){
			if (pair.Value.m_isConnectLine){
				pair.Value.m_skillItem.SetFlash(true, glowSign);
			}
			pair.Value.m_skillItem.SetEnableFrame(alpha);
		}
	}
	
	/// <summary>
	/// Only in Main: resets every line above layer 0 to zero length and unconnected, stops all
	/// flashing, and replays Introduction with short light effects.
	/// </summary>
	public void TapCenterButton() {
		if (m_task == Task.Main){
			//接続線をクリア
			foreach ( KeyValuePair<int,SkillSphereItem> pair in m_skillItemList){
				if (pair.Value.m_spherePos.x > 0){
					pair.Value.m_isConnectLine = false;
					pair.Value.m_connectLineWidget.SetCurrentLine(0);
				}
			}
			foreach ( KeyValuePair<int,SkillSphereItem> pair in m_skillItemList){
				pair.Value.m_skillItem.SetFlash(false, 0);
			}
			
			//イントロダクションをやり直す
			m_workf = 0;
			m_getSkillLightEffect = true;
			m_isGetSkillLightEffectLong = false;
			m_task = Task.Introduction;
		}
	}

	/// <summary>
	/// Fades this object and slides it up by one screen height over 0.2 seconds, sets IsClose for
	/// the owner, and destroys the tutorial overlay.
	/// </summary>
	public void TapCloseButton() {
		TweenAlpha.Begin(gameObject,0.2f,0);
		TweenPosition.Begin(gameObject,0.2f,new Vector3(0,Screen.height,0));
		m_isClose = true;
		m_task = Task.Closing;
		Close();
	}
	
	public void Close(){
		if (m_tutorial != null)  { Object.Destroy(m_tutorial.gameObject) ; }
		m_tutorial = null;
	}

	//カメラのマスクを元に戻す
	public void RestoreCameraMask(){
		// Puts back the mask saved in Start, undoing the blank mask set when the tree loaded, and
		// sets Closing.
		Camera.main.cullingMask = m_saveCameraMask;
		m_task = Task.Closing;
	}
	
	//エラーダイアログを閉じる
	public void TapDialogButton(){
		// Error closes the whole screen, while ModalMessage, shown for an empty recommendation,
		// returns to Main.
		if (m_task == Task.Error){
			TapCloseButton();
		}
		else if (m_task == Task.ModalMessage){
			m_touchMask.SetActive(false);
			m_ModalMask.SetActive(false);
			m_recommendButton.SetActive(true);
			m_helpButton.SetActive(true);
			TweenScale.Begin(m_errorDialog,m_tweenCloseTime,Vector3.zero);
			m_task = Task.Main;
		}
	}
	
	//スキル習得ボタン
	public void TapGetSkillButton(){
		// Builds the text of the learn confirmation and the unlock list that Yes sends.
		SkillLearningWindow w = m_learnDialog.GetComponent<SkillLearningWindow>();
		m_ModalMask.SetActive(true);
		m_yesnoDialog.gameObject.SetActive(true);
		string body = Util.getGameMessage(2599).ToString();
		body = body.Replace("<SKILLPOINT>", "" + w.TotalCost);
		body = body.Replace("<SKILLNAME>", w.SkillItem.SkillInfo.m_skillName.ToString());
		m_yesnoDialog.OpenDialog(Util.getGameMessage(2600).ToString(),
			body, 
			Util.getGameMessage(2601).ToString(), 
			Util.getGameMessage(2603).ToString());
		
		m_selectedID = w.SkillItem.SkillInfo.m_skillId;
		m_tmpSkillListString = w.SkillItem.SkillInfo.m_skillName.ToString();
		// The current task is saved so that the yes/no handling and the reply handling know which
		// request this is.
		m_taskOld = m_task;
		m_task = Task.LearnYesNoDialog;

		List<SendMessage.SkillTreeUnlockSkillData> unlocklist = new List<SendMessage.SkillTreeUnlockSkillData>();
		// Sends every level from 1 up to the shown skill's level, taking entries 0 to level-1 of
		// the group's skill list; a level-3 skill gives three entries.
		for(int i = 0; i < w.SkillItem.SkillInfo.m_level; i++) {
			unlocklist.Add(new SendMessage.SkillTreeUnlockSkillData(
				w.SkillItem.GroupInfo.m_skillList[i].m_skillId,
				w.SkillItem.GroupInfo.m_skillList[i].m_level));
		}
		m_unlockData = unlocklist.ToArray();
	}
	
	//おすすめスキル習得ボタン
	public void TapRecommendButton(){
		// Only from Main. A cost of 0 means nothing is both affordable and learnable, and a modal
		// message is shown; with one or two skills the finger only points at the first and the
		// view scrolls to it; three or more open a confirmation listing them all.
		if (m_task == Task.Main){
			m_learnSkillList.Clear();
			m_tmpSkillListString = string.Empty;
			//推奨スキルをセットアップ
			int cost = SetRecommendSkillList();
			if (cost == 0){
				m_recommendFinger.SetActive(false);
				m_touchMask.SetActive(false);
				m_ModalMask.SetActive(true);
				m_errorDialog.SetActive(true);
				m_errorDialogMessage.text = Util.getGameMessage(2604).ToString();
				UIScrollView scroll = m_errorDialogMessage.transform.parent.GetComponent<UIScrollView>();
				scroll.verticalScrollBar.value = 0;
				scroll.ResetPosition();
				scroll.UpdateScrollbars();
				m_errorDialog.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				TweenScale.Begin(m_errorDialog,m_tweenOpenTime,Vector3.one);
				m_task = Task.ModalMessage;
			} else {
				if (m_learnSkillList.Count <= 2){
					//２つ以下の場合は、指を出してスクロールする
					if (m_skillItemList.ContainsKey(m_learnSkillList[0].m_baseSkillId)){
						m_view.DisableSpring();
						
						m_recommendFinger.SetActive(true);
						m_recommendFinger.transform.position = m_skillItemList[m_learnSkillList[0].m_baseSkillId].m_skillItem.gameObject.transform.position;
						// The target view position is the finger's local position times the
						// background zoom, moved 50 zoomed units down and then negated, because
						// the view moves opposite to the content.
						m_scrollViewMoveToPos = m_recommendFinger.transform.localPosition * m_BG.transform.localScale.x;
						m_scrollViewMoveToPos.y -= 50f * m_BG.transform.localScale.x;
						m_scrollViewMoveToPos *= -1;
						
						m_scrollViewMoveFromPos = m_view.gameObject.transform.localPosition;
						m_isMoveScrollView = true;
						m_timeOfMoveScrollView = 0.3f;
					}
				}else{
					m_ModalMask.SetActive(true);
					m_yesnoDialog.gameObject.SetActive(true);
					// Each name is followed by a newline, and each entry is sent at its own level.
					List<SendMessage.SkillTreeUnlockSkillData> unlocklist = new List<SendMessage.SkillTreeUnlockSkillData>();
					foreach(SkillTreeDataSet.SkillInfo skillinfo in m_learnSkillList){
						m_tmpSkillListString = m_tmpSkillListString + skillinfo.m_skillName.ToString() + "\n";
						unlocklist.Add(new SendMessage.SkillTreeUnlockSkillData(
							skillinfo.m_skillId,
							skillinfo.m_level));
					}
					string message = Util.getGameMessage(2605).ToString();
					message = message.Replace("<SKILLPOINT>", "" + cost);
					message = message.Replace("<SKILLLIST>", m_tmpSkillListString);
					m_yesnoDialog.OpenDialog(Util.getGameMessage(2607).ToString(),
						message, 
						Util.getGameMessage(2601).ToString(), 
						Util.getGameMessage(2603).ToString());
					m_unlockData = unlocklist.ToArray();
					m_taskOld = m_task;
					m_task = Task.LearnYesNoDialog;
				}
			}
		}
	}

	//習得優先度リストから習得可能なスキルを探して
	//m_learnSkillList を作るメソッド
	int SetRecommendSkillList(){
		// Returns the total point cost of the skills appended to m_learnSkillList; callers clear
		// the list first, and 0 means nothing was added.
		int cost = 0;
		GameDataSet instance = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		SkillTreeDataSet skillTreeData = instance.m_skillTreeData;
		SkillTreeDataSet.ClassSkillTreeDataSet classSkillTreeData = skillTreeData.getClassSkillTreeData(instance.m_myClass);
		SkillTreeStatus.ClassSkillTreeStatus classSkillTreeStatus = instance.m_skillTreeStatus.getClassTreeStatus(instance.m_myClass);
		
		//今回習得予定に加えたスキルの一覧
		List<int> tmpList = new List<int>();
		// Makes repeated passes over the priority list, at most 1000, and stops after a pass adds
		// nothing. More than one pass is needed because an entry only qualifies once its previous
		// level or parent is learned or already planned, which can happen later in the list.
		for(int gn = 0; gn < 1000; gn++) {
			//この巡回で追加できたスキルが無ければ終了
			bool isEnd = true;
			foreach(int s in classSkillTreeData.m_getPriorityList){
				SkillTreeDataSet.SkillInfo skillinfo = classSkillTreeData.getSkillInfo(s);
				// IDs in the priority list with no skill info are logged and skipped.
				if (skillinfo == null) {
					belmelin.Utilwl3d.log(4, "skill info is null :" + s);
					continue;
				}
				int group_id = skillinfo.m_baseSkillId;
				SkillTreeStatus.SkillStatus skillstatus = classSkillTreeStatus.getSkillStatus(group_id);
				SkillTreeDataSet.GroupInfo groupinfo = classSkillTreeData.getGroupInfo(group_id);
				//一つ前のレベルのスキル
				int beforelevel = skillinfo.m_level - 1;
				// A group's skill list holds level n at index n-1, so the previous level is at
				// index level-2; for a level-3 skill beforelevel is 2 and m_skillList[1] is level
				// 2.
				SkillTreeDataSet.SkillInfo beforeskill = (beforelevel <= 0) ? null : groupinfo.m_skillList[beforelevel - 1];
				// A skill is eligible when it is level 1 of an unlearned group, the level after
				// the learned one, or when its previous level was planned earlier in this call. It
				// is added only if the running cost plus its points stays within the remaining
				// points and CheckCondition passes with planned skills counted; with 10 points
				// left and 7 planned, a 4-point skill is skipped.
				if ((beforelevel <= 0 && (skillstatus == null || skillstatus.m_level == 0)) ||
				    (skillstatus != null && skillinfo.m_level == (skillstatus.m_level + 1)) ||
				    (beforeskill != null && tmpList.Contains(beforeskill.m_skillId))) {
					//スキルポイントが足りて条件を満たせば追加する
					if ((cost + skillinfo.m_needPoint <= classSkillTreeStatus.m_leftPoint) &&
						CheckCondition(s, tmpList)) {
						// The Contains check keeps a skill from being added twice across passes.
						if (! m_learnSkillList.Contains(skillinfo)) {
							cost += skillinfo.m_needPoint;
							m_learnSkillList.Add(skillinfo);
							tmpList.Add(s);
							isEnd = false;
						}
					}
				}
			}
			if (isEnd) {
				break;
			}
		}
		return cost;
	}
	
	private void SetShortcutUpgradeList(int learnlistLastIndex)
	{
		// Handles entries 0 to learnlistLastIndex of m_learnSkillList; an empty list or an index
		// that is negative or past the end does nothing.
		if ( (m_learnSkillList == null) || (m_learnSkillList.Count <= 0) || (m_learnSkillList.Count <= learnlistLastIndex) || (learnlistLastIndex < 0) ){
			return;
		}
	
		m_tmpShortcutPallets.Clear();
		m_tmpShortcutUpgradeIDs.Clear();
		
		SkillTreeDataSet skillTreeData = m_iGDS.m_skillTreeData;
		SkillTreeDataSet.ClassSkillTreeDataSet classSkillTreeData = skillTreeData.getClassSkillTreeData(m_iGDS.m_myClass);
		
		// First pass picks a target per group. A level-1 entry records its group for registration.
		// A higher level looks for a shortcut holding any level of the group; if one is found it
		// records that slot and keeps the highest level seen, and if none is found but the group
		// was recorded earlier in this pass, the later entry replaces it.
		for(int tochuu=0;tochuu < learnlistLastIndex+1;tochuu++){
			//習得したスキルを調べる
			SkillTreeDataSet.SkillInfo skillinfo = m_learnSkillList[tochuu];

			//Upgradeは、該当するショートカットスキルをUpgradeする
			if (skillinfo.m_level > 1){
				SkillTreeDataSet.GroupInfo groupinfo = classSkillTreeData.getGroupInfo(skillinfo.m_baseSkillId);
				//同グループのスキルが登録されているショートカット位置を探す
				int[] pallets = null;
				// Levels are checked from the lowest, and the first slot found is used.
				for( int i=0;i<groupinfo.m_maxLevel;i++ ){
					pallets = m_sm2.getShortcutSkill(groupinfo.m_skillList[i].m_skillId);
					if (pallets != null){
						break;
					}
				}
				if (pallets != null){
					if (!m_tmpShortcutPallets.ContainsKey(skillinfo.m_baseSkillId)){
						m_tmpShortcutPallets.Add(skillinfo.m_baseSkillId,pallets);
					}
					if (!m_tmpShortcutUpgradeIDs.ContainsKey(skillinfo.m_baseSkillId)){
						m_tmpShortcutUpgradeIDs.Add(skillinfo.m_baseSkillId,skillinfo.m_skillId);
					}else{
						SkillTreeDataSet.SkillInfo tmpskillinfo = classSkillTreeData.getSkillInfo(m_tmpShortcutUpgradeIDs[skillinfo.m_baseSkillId]);
						if (tmpskillinfo.m_level < skillinfo.m_level){
							m_tmpShortcutUpgradeIDs[skillinfo.m_baseSkillId] = skillinfo.m_skillId;
						}
					}
				}
				else {
					//今回新規習得したグループなら上書き
					if (m_tmpShortcutUpgradeIDs.ContainsKey(skillinfo.m_baseSkillId)){
						m_tmpShortcutUpgradeIDs[skillinfo.m_baseSkillId] = skillinfo.m_skillId;
					}
				}
			} else {
				//新規習得
				m_tmpShortcutUpgradeIDs.Add(skillinfo.m_baseSkillId,skillinfo.m_skillId);
			}
		}
		// baceerrid and errid keep the pair being processed so the log can name it if an exception
		// stops the loop; in that case the save below does not run.
		int baceerrid = -1;
		int errid = -1;
		try{
			foreach ( KeyValuePair<int,int> pair in m_tmpShortcutUpgradeIDs ){
				baceerrid = pair.Key;
				errid = pair.Value;

				int[] hoho = null;
				// A group with a recorded slot has that slot overwritten with the new skill;
				// otherwise a skill whose m_passiveType is 0 is placed automatically, and other
				// skills get no shortcut.
				if (m_tmpShortcutPallets.ContainsKey(baceerrid)){
					hoho = m_tmpShortcutPallets[baceerrid];
				}
				if (hoho != null){
					//登録済みのショートカットをupgradeする
					SkillDataSet SkillDataSet = m_iGDS.getSkillDataSetFromAll(errid);
					m_sm2.setShortcutSkill(hoho[0],hoho[1],SkillDataSet);
					belmelin.Utilwl3d.log(2,"Upgrade Base=" + baceerrid + " sid=" + errid + " :" + SkillDataSet.m_name);
				}else if((int)classSkillTreeData.getSkillInfo(errid).m_passiveType == 0){
					//パッシブでないスキルは自動登録する
					m_sm2.setAutoShortcutSkill(errid);
					int[] local = m_sm2.getShortcutSkill(errid);
					belmelin.Utilwl3d.log(2,"Register Base=" + baceerrid + " sid=" + errid + " :" + classSkillTreeData.getSkillInfo(errid).m_skillName + "[" + local[0] + "][" + local[1] + "]");
				}
			}
			// A single save after all changes.
			m_sm2.save(true);
		} catch (System.Exception ex) {
			belmelin.Utilwl3d.log(4,"Update Shortcut:Base=" + baceerrid + " sid=" + errid + "\n" + ex.ToString());
		}
	}
	
	//スキルレベルアップボタン
	public void TapLevelupButton(){
		// Builds the level-up confirmation and an unlock list covering the level after the current
		// one up to the chosen level.
		SkillLevelupWindow w = m_levelupDialog.GetComponent<SkillLevelupWindow>();
		m_ModalMask.SetActive(true);
		m_yesnoDialog.gameObject.SetActive(true);
		string body = Util.getGameMessage(2608).ToString();
		body = body.Replace("<SKILLPOINT>", "" + w.TotalCost);
		body = body.Replace("<SKILLNAME>", w.SkillItem.SkillInfo.m_skillName.ToString());
		body = body.Replace("<SKILLNAME2>", w.SkillInfo2.m_skillName.ToString());
		m_yesnoDialog.OpenDialog(Util.getGameMessage(2609).ToString(),
			body, 
			Util.getGameMessage(2601).ToString(), 
			Util.getGameMessage(2610).ToString());
		
		m_selectedID = w.SkillInfo2.m_skillId;
		m_tmpSkillListString = w.SkillInfo2.m_skillName.ToString();
		m_taskOld = m_task;
		m_task = Task.LearnYesNoDialog;
		
		List<SendMessage.SkillTreeUnlockSkillData> unlocklist = new List<SendMessage.SkillTreeUnlockSkillData>();
		// Index i holds level i+1, so going from level 2 to level 4 sends indices 2 and 3, that is
		// levels 3 and 4.
		for(int i = w.SkillItem.SkillInfo.m_level; i < w.SkillInfo2.m_level; i++) {
			unlocklist.Add(new SendMessage.SkillTreeUnlockSkillData(
				w.SkillItem.GroupInfo.m_skillList[i].m_skillId,
				w.SkillItem.GroupInfo.m_skillList[i].m_level));
		}
		m_unlockData = unlocklist.ToArray();
		
		// The current skill ID is kept so a successful reply can give its shortcut slot to
		// m_selectedID.
		m_beforeUpgradeID = w.SkillItem.SkillInfo.m_skillId;
		m_upgradeLevel = w.SkillInfo2.m_level;
	}
	
	//スキルアイコンをタップ
	public void TapSkillIcon(GameObject o) {
		// Only in Main. A learned group opens the level-up dialog and an unlearned one opens the
		// learn dialog, using the same parent-link test as SetSphereParam. In both cases the touch
		// mask blocks further icon taps until TapDialogBackButton or the reply handling clears it.
		if (m_task == Task.Main){
			m_recommendFinger.SetActive(false);
			m_isMoveScrollView = false;
			SkillItem item = o.GetComponent<SkillItem>();
			SkillTreeStatus.ClassSkillTreeStatus classSkillTreeStatus = m_iGDS.m_skillTreeStatus.getClassTreeStatus(m_iGDS.m_myClass);
			if ( classSkillTreeStatus.getSkillStatus(item.SkillInfo.m_baseSkillId) != null && classSkillTreeStatus.getSkillStatus(item.SkillInfo.m_baseSkillId).m_level > 0){
				//レベルアップダイアログ
				m_levelupDialog.SetActive(true);
				// Dialogs start at 1% scale and tween to full size over the open time.
				m_levelupDialog.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				TweenScale.Begin(m_levelupDialog,m_tweenOpenTime,Vector3.one);
				SkillLevelupWindow w = m_levelupDialog.GetComponent<SkillLevelupWindow>();
				w.SetParam(item,item.SkillInfo.m_level);
				m_task = Task.LevelupDialog;
			}
			else{
				//習得ダイアログ
				m_learnDialog.SetActive(true);
				m_learnDialog.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				TweenScale.Begin(m_learnDialog,m_tweenOpenTime,Vector3.one);
				SkillLearningWindow w = m_learnDialog.GetComponent<SkillLearningWindow>();
				SkillSphereItem childItem = m_skillItemList[item.SkillInfo.m_skillId];
				bool isEnable = childItem.m_parentSkillID == 0 || ( childItem.m_spherePos.x > 0 && classSkillTreeStatus.getSkillStatus(childItem.m_parentSkillID) != null && classSkillTreeStatus.getSkillStatus(childItem.m_parentSkillID).m_level > 0 );
				w.SetParam(item, isEnable, false);
				m_task = Task.LearningDialog;
			}
            //タップ処理二重防止
			m_touchMask.SetActive(true);
		}
	}
	
	//個別ダイアログを閉じる
	public void TapDialogBackButton(){
		// Closes whichever dialog is open, lifts the touch mask and always returns to Main.
		if (m_task == Task.LearningDialog){
			//閉じる
			TweenScale.Begin(m_learnDialog,m_tweenCloseTime,Vector3.zero);
		}
		else if (m_task == Task.LevelupDialog){
			TweenScale.Begin(m_levelupDialog,m_tweenCloseTime,Vector3.zero);
		}
		m_touchMask.SetActive(false);
		m_task = Task.Main;
	}
	
	//ヘルプクリック
	public void TapHelpButton() {
		m_ModalMask.SetActive(true);
		m_helpWindow.SetActive(true);
		// The help window opens by growing vertically from a tenth of its height, with its
		// scrollbar reset to the top.
		m_helpWindow.transform.localScale = new Vector3(1f, 0.1f, 1f);
		TweenScale.Begin(m_helpWindow,m_tweenOpenTime,Vector3.one);
		UIScrollBar s = m_helpWindow.GetComponentInChildren<UIScrollBar>();
		s.value = 0;
		// The previous task is saved and restored by TapHelpBackButton, so help opened during
		// Introduction goes back to it.
		m_taskOld = m_task;
		m_task = Task.HelpDialog;
	}
	
	//ヘルプバッククリック
	public void TapHelpBackButton() {
		m_ModalMask.SetActive(false);
		TweenScale.Begin(m_helpWindow,m_tweenCloseTime,new Vector3(1f, 0f, 1f));
		m_task = m_taskOld;
	}
	
	/// <summary>
	/// Checks against learned skills only, with no planned list.
	/// </summary>
	public static bool CheckCondition(int skillid) {
		return CheckCondition(skillid, null);
	}

	/// <summary>
	/// Evaluates every requirement and combines the results, so one failure makes the whole check
	/// fail: skill rank, each prerequisite skill, the parent link and each required quest. When
	/// tmpList is given, it holds skills already planned in a recommendation and counts them as
	/// learned for the prerequisites and the parent link. It reads the shared GameDataSet and the
	/// static item table.
	/// </summary>
	public static bool CheckCondition(int skillid, List<int> tmpList) {
		bool ok = true;
		GameDataSet instance = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		SkillTreeDataSet skillTreeData = instance.m_skillTreeData;
		SkillTreeDataSet.ClassSkillTreeDataSet classSkillTreeData = skillTreeData.getClassSkillTreeData(instance.m_myClass);
		SkillTreeStatus.ClassSkillTreeStatus classSkillTreeStatus = instance.m_skillTreeStatus.getClassTreeStatus(instance.m_myClass);
		SkillTreeDataSet.SkillInfo info = classSkillTreeData.getSkillInfo(skillid);
		//必要なスキルランク
		if (instance.m_myStatus.GetSkillLevel() < info.m_needSkillRank){
			ok = false;
		}
		//スキルごとの先行スキル
		List<int> id_list = info.m_needSkillIdList;
		// A prerequisite passes when it is in tmpList or has a status with a level above 0.
		foreach(int id in id_list){
			if (tmpList != null){
				//習得予定に含まれていなければ習得済みかを調べる
				if (!tmpList.Contains(id)){
					if ( classSkillTreeStatus.getSkillStatus(id) == null || classSkillTreeStatus.getSkillStatus(id).m_level <= 0){
						ok = false;
					}
				}
			}else{
				if ( classSkillTreeStatus.getSkillStatus(id) == null || classSkillTreeStatus.getSkillStatus(id).m_level <= 0){
					ok = false;
				}
			}
		}
		// The parent-link test applies only when the ID is a key in the item table. With tmpList,
		// parent 0, a planned parent above layer 0 or a learned parent passes; without it, only
		// parent 0 or a learned parent above layer 0 passes.
		if (m_skillItemList.ContainsKey(skillid)){
			if (tmpList != null){
				//接続線の親スキルが習得済みか習得予定か
				SkillSphereItem item = m_skillItemList[skillid];
				bool parentAboutok = 
					(
						item.m_parentSkillID == 0 ||
						(item.m_spherePos.x > 0 && tmpList.Contains(item.m_parentSkillID))
					) ||(
						item.m_parentSkillID != 0 &&
						(classSkillTreeStatus.getSkillStatus(item.m_parentSkillID) != null &&
						 classSkillTreeStatus.getSkillStatus(item.m_parentSkillID).m_level > 0)
					);
				if ( ! parentAboutok ){
					ok = false;
				}
			}else{
				//接続線の親スキルが習得済みか
				SkillSphereItem item = m_skillItemList[skillid];
				bool parentAboutok = item.m_parentSkillID == 0 ||
					(item.m_spherePos.x > 0 &&
					 classSkillTreeStatus.getSkillStatus(item.m_parentSkillID) != null &&
					 classSkillTreeStatus.getSkillStatus(item.m_parentSkillID).m_level > 0);
				if ( ! parentAboutok ){
					ok = false;
				}
			}
		}
		//必要なクエスト
		List<SkillTreeDataSet.QuestInfo> questlist = info.m_needQuestIdList;
		// Each required quest must have an entry above 0 in the class's quest map.
		foreach(SkillTreeDataSet.QuestInfo id in questlist){
			if ( ! classSkillTreeStatus.m_questIdMap.ContainsKey(id.m_questId) || classSkillTreeStatus.m_questIdMap[id.m_questId] <= 0){
				ok = false;
			}
		}
		return ok;
	}

	/// <summary>
	/// Plays the grade-up or grade-down sound through the static sources, which some instance's
	/// Start must have created.
	/// </summary>
	public static void PlaySound(int no)
	{
		if (no == SOUND_GRADE_UP)   m_soundGradeUp.Play();
		if (no == SOUND_GRADE_DOWN) m_soundGradeDown.Play();
	}
}

/*
 * Shows one tutorial window per TutorialId step and hides it again on a tap. Awake stretches the
 * anchor widget over the UI root, looking the root up by name if none is assigned, hides every
 * window and sets the step to Before. OpenChapter validates the step, activates its window with a
 * 0.3-second fade-in and records it as current. TapCloseChapter hides that window. Callers poll
 * IsCloseChapter and CurrentTutorialId.
 */
using UnityEngine;

public class TutorialSkillTree : MonoBehaviour {

		// スキルツリーに関するチュートリアルの種類
		public enum TutorialId
		{
				Before = -1,
				FirstMessage = 0x00,  // 最初にスキルツリー開いた時
				SelectSkillIcon,    // レベル1 まずはスキルのアイコンをタップしてみる
				ConfirmSkillInfo, // レベル2 気になるスキルのコンディションを確認する
				ConfirmCondition, // レベル3 スキルの入手条件とスキルのアビリティを確認する
				ConfirmSkillPoint, // レベル4 アビリティ振り分け後にスキルを覚えるために必要ななスキルポイントを確認してみる
				PressLearningbutton, // レベル5 スキルを覚えるボタンをタップしてみる 
				PressLearningbutton2, // レベル6 覚えたスキルを使う ボタンをタップをする
				AfterLearningSkill,  // レベル7 覚えて入れ替え直前
				PressCloseButton, // レベル8 プレイヤースキルに戻る（前のシーン後の演出終了）
				Max
		};

		[SerializeField]
		private UIWidget m_screenAnchor;    // 基準となるウィジット

		[SerializeField]
		private GameObject[] m_tutorials = null;	// チュートリアルのウィンドウ群

		public SkillItem		m_skillItem;
		public GameObject		m_uiRoot;

		private TutorialId		m_tid;		// チュートリアルウィンドウの種類
		private bool			m_isCloseChapter;		// チュートリアルウィンドウが閉じた状態かどうか

		// チュートリアルのタイプ取得
		public TutorialId CurrentTutorialId { get { return m_tid; } }
		public bool IsCloseChapter {get {return m_isCloseChapter;}}

		public void Initialize( GameObject uiroot ) {
				m_uiRoot		= uiroot;

				// 開いていない
				m_isCloseChapter = true;
		}

		public bool OpenChapter( TutorialId tid ) {
				int n = (int)tid;
				// Before and Max are rejected. The array may hold fewer windows than there are
				// steps, and an empty slot counts as a step with no tutorial.
				if ( !ValidateTutorialId( tid ) ) {
						return false;
				}

				m_tutorials[n].SetActive( true );
				// A zero-duration tween first forces alpha to 0, so the fade always starts from
				// transparent, even if the window was still visible.
				TweenAlpha.Begin( m_tutorials[n], 0.0f, 0.0f );
				TweenAlpha.Begin( m_tutorials[n], 0.3f, 1.0f );
				m_tid = tid;

				m_isCloseChapter = false;

				return true;
		}


		// チュートリアルがあるものかどうか検証する
		private bool ValidateTutorialId( TutorialId tid ) {
				// 範囲内である？
				if ( (int)tid < 0 || TutorialId.Max <= tid ) {
						return false;
				}
				// その要素が存在している？
				if ( m_tutorials.Length <= (int)tid ) {
						return false;
				}
				// それは実態を持っている？
				if ( m_tutorials[(int)tid] == null ) {
						return false;
				}
				return true;
		}


	// Use this for initialization
	void Awake () {
		if (m_uiRoot == null) {
			m_uiRoot = GameObject.Find("UI Root");
		}
			if (m_uiRoot != null) {
				// Relative 0 on the left and bottom and 1 on the right and top, with zero offsets,
				// stretches the widget to the root's edges.
				m_screenAnchor.SetAnchor(m_uiRoot, 0.0f, 0, 0.0f, 0, 1.0f, 0, 1.0f, 0);
				m_screenAnchor.UpdateAnchors();
			}

				// チュートリアルウィンドウを非アクティブにする
				foreach ( GameObject g in m_tutorials ) {
						// Every slot is dereferenced here, so each must hold an object.
						g.SetActive( false );
				}

				// 開いていない
				m_isCloseChapter        = true;

				// チュートリアル種別を作成
				m_tid = TutorialId.Before;
		
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}


		// ボタンタップ応答
		// チュートリアルを閉じる
		public void TapCloseChapter() {
				// Before any OpenChapter the step is Before, which fails validation, so the tap
				// does nothing.
				if ( ValidateTutorialId( m_tid ) ) {
						m_tutorials[(int)m_tid].SetActive( false );
						m_isCloseChapter        = true;
				}
		}
};

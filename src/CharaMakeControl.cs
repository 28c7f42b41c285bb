/*
 * Drives the character-creation screen, which keeps each panel twice: index 0 for the portrait
 * layout and index 1 for the landscape one. Almost every setter writes the same value to both
 * copies, so switching orientation needs no state copy. setDispMode hides every panel and then
 * shows only the one for the requested step. Update re-runs setDispMode every frame for one second
 * after Awake or rotateSetting, and it also advances a one-second fade. Clicks from panels,
 * buttons, item icons and dialogs are forwarded to the single listener, which must be set for any
 * of them to have an effect.
 */
using UnityEngine;
using eko3DEngine;

public class CharaMakeControl : MonoBehaviour
{
	/// <summary>
	/// Steps of the creation flow. Wait hides every panel, and Nop is the mode stored while
	/// setDispMode is rebuilding the layout.
	/// </summary>
	public enum DispMode {
		Top,
		Sex,
		Hair,
		Face,
		Class,
		Name,
		Result,
		Wait,
		Nop
	}

	[Header("[ common ]")]
	[SerializeField]
	GameObject	m_dialogYesNoPrefab;					// YesNo ダイアログ
	[SerializeField]
	GameObject	m_dialogPrefab;							// OK ダイアログ
	[SerializeField]
	BoxCollider m_screenArea;							// 画面全体のエリア
	[SerializeField] private UILabel		m_wiatMsgLabel;				// 抽選待機メッセージ

	[Header("[ Portrait=0 : Landscape=1 ]")]
	[SerializeField] UILabel[]			m_nextButtonLabel = new UILabel[2];			// 次へのボタンのラベル
	[SerializeField] UILabel[]			m_retrunButtonLabel = new UILabel[2];		// もどるボタンのラベル
	[SerializeField] UIAnchor			m_particleAnchor;							// [MOD] パーティクル用アンカー
	[SerializeField] CharaViewRender	m_charaViewRender;							// キャラの表示
	[SerializeField] GameObject[]		m_charaView  = new GameObject[2];			// キャラの表示
	[SerializeField] UIWidget			m_backgrand;								// 背景
	[SerializeField] UITexture			m_backgrandTex;								// 背景
	[SerializeField] UIWidget[]			m_footerArea = new UIWidget[2];				// フッター
	[SerializeField] GameObject[]		m_animtionObj = new GameObject[2];			// パーティクルの保持してるオブジェクト
	[SerializeField] GameObject[]		m_infoMsgObj = new GameObject[2];			// 説明文章表示オブジェクト
	[SerializeField] GameObject[]		m_randomButton = new GameObject[2];			// ランダムボタン
	[SerializeField] UISprite			m_fadeSprite = null;						// フェード用
	[SerializeField] GameObject			m_charaMakeIconPrefab;						// メイクUIのアイテム実態Prefab

	[SerializeField] CharaMakeHeader[]		m_charaMakeHeader	= new CharaMakeHeader[2];		// ヘッダー

	[SerializeField] CharaMakeTop[]			m_charaMakeTop		= new CharaMakeTop[2];			// top のキャラ
	[SerializeField] CharaMakeSexSelect[]	m_charaMakeSexSelect = new CharaMakeSexSelect[2];	// uiの生成
	[SerializeField] CharaMakeHairSelect[]	m_charaMakeHairSelect  = new CharaMakeHairSelect[2];	// uiの生成
	[SerializeField] CharaMakeFaceSelect[]	m_charaMakeFaceSelect  = new CharaMakeFaceSelect[2];	// uiの生成
	[SerializeField] CharaMakeClassSelect[]	m_charaMakeClassSelect = new CharaMakeClassSelect[2];	// uiの生成(ジョブ)
	[SerializeField] CharaMakeInputName[]	m_charaMakeInputName   = new CharaMakeInputName[2];	// uiの生成
	[SerializeField] CharaMakeResult[]		m_charaMakeResult      = new CharaMakeResult[2];		// uiの生成

	/// <summary>
	/// Holds DispMode.Nop while setDispMode is running. Update replays the stored mode, and
	/// debugAnimtion checks it.
	/// </summary>
	DispMode					m_mode				= DispMode.Nop;	// 表示モード
	/// <summary>
	/// -1 means no fade is running. startFadeOut sets it to 0, and updateFadeOut advances it.
	/// </summary>
	float						m_fadeTimer			= -1.0f;		// フェード用

	/// <summary>
	/// Amount added to a scroll list per arrow press. The left buttons pass it negated and the
	/// right buttons pass it positive.
	/// </summary>
	public readonly float SCROLL_ONE_MOVE = 5.0f;		// スクロール量

	/// <summary>
	/// 起動関数
	/// </summary>
	void Awake()
	{
		// アンカー設定
		GameObject parentScreen = GameObject.Find("UI Root");
		// The background and fade sprite must be anchored before setBackgrand reads the background
		// width and height.
		setAnchor(m_backgrand,  parentScreen);
		setAnchor(m_fadeSprite, parentScreen);
		setBackgrand();
		// Starts the one-second window in which Update keeps re-applying the display mode while
		// the layout settles.
		m_resoTimer = 0.0f;

		for( int i = 0; i < 2; ++i )
		{
			// Both orientations are anchored here even though only one is visible at a time.
			m_charaMakeHeader[i].setAnchor();
			setAnchor(m_footerArea[i], parentScreen);
		}


		// デフォルトのラベル
		setDefaultLabel();

		// スクリーンサイズ合わせエリア処理
		if( parentScreen != null )
		{
			// Stretches this object's own widget over the UI root, the same way setAnchor does.
			// Nothing happens if the object has no UIWidget.
			UIWidget widget = transform.gameObject.GetComponent<UIWidget>();
			if( widget != null )
			{
				//固定解像度に合わせる
				widget.leftAnchor.target = parentScreen.transform;
				widget.rightAnchor.target = parentScreen.transform;
				widget.topAnchor.target = parentScreen.transform;
				widget.bottomAnchor.target = parentScreen.transform;
				widget.ResetAnchors();
				widget.UpdateAnchors();
				widget.gameObject.SetActive(true);
			}

			if(m_screenArea != null)
			{
				// BoxColiderサイズの調整
				int width  = Screen.width;
				int height = Screen.height;

				// In portrait, the width is raised to the height so the collider covers the screen
				// in either orientation. For example, 720x1280 becomes 1280x1280.
				if(width < height)
				{
					width = height;
				}

				m_screenArea.size = new Vector3(width, height, 1);

				m_screenArea.enabled = false;
			}

			// [MOD] パーティクル用アンカー設定
			m_particleAnchor.uiCamera = parentScreen.GetComponent<Camera>();
		}

		// Nothing is shown until a caller picks a step. Update's replay during the first second
		// therefore keeps every panel hidden.
		m_mode = DispMode.Nop;
		m_fadeTimer = -1f;
	}
	
	/// <summary>
	/// 繰り返し関数
	/// </summary>
	void Update () {
		// m_resoTimer is -1 when idle. Any value of 0 or more means the re-layout window is open,
		// and the mode is re-applied on each frame until the timer passes one second.
		if (m_resoTimer >= 0f) {
			m_resoTimer += Time.deltaTime;

			// タイマーが1秒超えたらタイマーを初期化
			if (m_resoTimer >= 1.0f) {
				m_resoTimer = -1;
			}

			// animFlag is false here because this is only a re-layout.
			setDispMode(m_mode, false);
		}
		updateFadeOut();
	}

	/// <summary>
	/// コールバック
	/// </summary>
	public void initialize() {
		// Must be called before the Top, Sex, Class and header clicks can reach the listener. Top
		// and Sex share one handler because both report CharaMakeTop click types. The hair and
		// face panels are wired through hairRandomCallback, faceRandomCallback and the per-item
		// receivers instead.
		for( int i = 0; i < 2; ++i ) {
			m_charaMakeTop[i].OnClickCallback = OnClickTopNotice;
			m_charaMakeSexSelect[i].OnClickCallback = OnClickTopNotice;

			m_charaMakeClassSelect[i].OnClickCallback = OnClickClassNotice;

			m_charaMakeHeader[i].OnClickCallback = OnClickHeaderNotice;
		}
	}

	/// <summary>
	/// アンカーの設定
	/// </summary>
	void setAnchor(UIWidget spr, GameObject parent)
	{
		// A missing UI root leaves the widget's anchors unchanged.
		if( parent == null )
		{
			return;
		}
		
		spr.leftAnchor.target = parent.transform;
		spr.rightAnchor.target = parent.transform;
		spr.topAnchor.target = parent.transform;
		spr.bottomAnchor.target = parent.transform;
		spr.ResetAnchors();
		spr.UpdateAnchors();
	}

	/// <summary>
	/// 背景のサイズ設定
	/// </summary>
	public void setBackgrand()
	{
		UIWidget parent = m_backgrand;
		UITexture tex = m_backgrandTex;

		// ローディング中に表示するため、正方形領域に合わせる
		int length = (parent.width > parent.height)? parent.width : parent.height;
		tex.width  = length;
		tex.height = length;
		tex.topAnchor.absolute    = length;
		tex.bottomAnchor.absolute = 0;
		tex.ResetAnchors();
		tex.UpdateAnchors();

		// The fade sprite gets the same square size so that it also covers both orientations.
		parent = m_fadeSprite.GetComponent<UIWidget>();
		parent.width  = length;
		parent.height = length;
		parent.ResetAnchors();
		parent.UpdateAnchors();
	}

	/// <summary>
	/// ヘッダーの変更
	/// </summary>
	void setHeader(DispMode selectMode)
	{
		// The header index order is Sex 0, Face 1, Hair 2, Class 3, Name 4. Face comes before Hair
		// here even though DispMode lists Hair first.
		int select = -1;
		switch (selectMode) {
		case DispMode.Sex:		select = 0;		break;
		case DispMode.Face:		select = 1;		break;
		case DispMode.Hair:		select = 2;		break;
		case DispMode.Class:	select = 3;		break;
		case DispMode.Name:		select = 4;		break;
		case DispMode.Top:		// CASE_THROUGH
		case DispMode.Result:	// CASE_THROUGH
		case DispMode.Wait:		// CASE_THROUGH
		case DispMode.Nop:		// CASE_THROUGH
		// Modes without a header leave the current header selection unchanged.
		default:
			return;						// 範囲外
		}

		for (int i = 0; i < 2; ++i) {
			m_charaMakeHeader[i].select = select;
		}
	}

	/// <summary>
	/// 説明文章表示の指定
	/// </summary>
	public bool dispInfoMsg {
		set {
			// Every entry of m_infoMsgObj must be assigned, because SetActive is called on each
			// one.
			foreach( GameObject go in m_infoMsgObj )
			{
				go.SetActive(value);
			}
		}
	}

	/// <summary>
	/// パーティクル データの拡縮サイズ設定
	///  - 固定解像度を基準に拡縮を行っているので、それと同じ比率にしておきます
	/// </summary>
	public void setParticleScale()
	{
		GameObject obj = GameObject.Find("UI Root");
		// Undoes the UI root's scale so particles keep their size at the fixed base resolution. A
		// root scale of 0.0025 gives a ratio of 400, so the portrait object gets 200 and the
		// landscape object gets 400.
		float ratio = 1 / obj.transform.localScale.x;
		m_animtionObj[0].transform.localScale = new Vector3(ratio / 2, ratio / 2, ratio / 2); //V2Lパーティクルのサイズを調整
		m_animtionObj[1].transform.localScale = new Vector3(ratio, ratio, ratio);
	}

	/// <summary>
	/// Re-layout timer. -1 means idle, and values from 0 up to 1 count the seconds since the last
	/// orientation change.
	/// </summary>
	private float m_resoTimer;								// 遅らせるためのタイマー

	/// <summary>
	/// 回転設定
	/// </summary>
	public void rotateSetting()
	{
		// Called on an orientation change. It reopens the one-second window in which Update
		// replays setDispMode for the current mode.
		m_resoTimer = 0.0f;
	}

	/// <summary>
	/// 性別カーソルの変更
	/// </summary>
	public void setTopCursor(int sex) {
		// カーソルの変更
		for( int i = 0; i < 2; ++i ) {
			m_charaMakeSexSelect[i].selectCursor = sex;
		}
	}


	/// <summary>
	/// カーソルの変更
	/// </summary>
	public void setMakeCursor(int index) {
		for( int i = 0; i < 2; ++i )
		{
			m_charaMakeFaceSelect[i].selectCursor = index;
		}
	}

	/// <summary>
	/// ジョブカーソルの変更
	/// </summary>
	public void setJobCursor(int jobId) {
		for( int i = 0; i < 2; ++i )
		{
			m_charaMakeClassSelect[i].selectCursor = jobId;
		}
	}


	/// <summary>
	/// ランダムボタンの有効
	/// </summary>
	public bool dispRandomButton {
		set {
			for( int i = 0; i < 2; ++i )
			{
				m_randomButton[i].SetActive(value);
			}
		}
	}

	/// <summary>
	/// モデルをアタッチ
	/// </summary>
	public void attachModel(EKOPlayerCharacter model)
	{
		// Only the single shared renderer receives the model. The two m_charaView objects display
		// what it renders.
		m_charaViewRender.AttachModel(model);
	}

	/// <summary>
	/// キャラ表示
	/// </summary>
	public void enableViewModel(bool flag) {
		for (int i = 0; i < 2; ++i )
		{
			// SetActive is only called when the state actually changes, so repeating a call with
			// the same flag does nothing.
			if (m_charaView[i].activeSelf != flag) {
				m_charaView[i].SetActive(flag);
			}
		}

		if (m_charaViewRender.gameObject.activeSelf != flag) {
			m_charaViewRender.gameObject.SetActive(flag);
		}
	}

	/// <summary>
	/// パーティクルを開始
	/// </summary>
	public void particleAnimStart() {
		// Makes the character view fully opaque before the effect starts.
		setCharaViewAlpha(1.0f);

		for( int i = 0; i < 2; ++i )
		{
			m_animtionObj[i].SetActive(true);

			// Both orientations play the effect at once. The child paths must exist, or these
			// lookups throw.
			Animation moveAnimObj = m_animtionObj[i].transform.FindChild("cm_ef001").gameObject.GetComponent<Animation>(); // DepthAnimation
			Animation   animObj   = m_animtionObj[i].transform.FindChild("MoveAnim/cs_002").gameObject.GetComponent<Animation>();
			ParticleSystem particle;

			particle = animObj.gameObject.GetComponent<ParticleSystem>();
			// Each of the four particle systems is cleared before it plays, so an effect that is
			// still running starts over instead of overlapping itself.
			particle.Clear();
			particle.Play();
			particle = animObj.gameObject.transform.FindChild("cs_001").gameObject.GetComponent<ParticleSystem>();
			particle.Clear();
			particle.Play();
			particle = animObj.gameObject.transform.FindChild("cs_003").gameObject.GetComponent<ParticleSystem>();
			particle.Clear();
			particle.Play();
			particle = animObj.gameObject.transform.FindChild("cs_004").gameObject.GetComponent<ParticleSystem>();
			particle.Clear();
			particle.Play();

			// The depth object is switched back on here because isParticleAnim deactivates it once
			// its animation has finished.
			moveAnimObj.gameObject.SetActive(true);
			moveAnimObj.Play();	// DepthAnimationの再生
			animObj.Play();		// MoveAnimationの再生
		}
	}

	/// <summary>
	/// パーティクルのアニメーション中か調べる
	/// </summary>
	/// <returns>bool</returns>
	public bool isParticleAnim()
	{
		Animation     animObj   = null;
		Animation     depthAnim = null;

		// Checks the orientation that is on screen by whether the "Landscape" child is active,
		// then reads index 1 if it is and index 0 otherwise.
		GameObject parentObj = transform.FindChild("Landscape").gameObject;
		if(parentObj.activeSelf)
		{
			animObj   = m_animtionObj[1].transform.FindChild("MoveAnim/cs_002").gameObject.GetComponent<Animation>();
			depthAnim = m_animtionObj[1].transform.FindChild("cm_ef001").gameObject.GetComponent<Animation>();
		}
		else
		{
			animObj   = m_animtionObj[0].transform.FindChild("MoveAnim/cs_002").gameObject.GetComponent<Animation>();
			depthAnim = m_animtionObj[0].transform.FindChild("cm_ef001").gameObject.GetComponent<Animation>();
		}

		// Side effect: once the depth animation has stopped, its object is hidden. This happens
		// even when the method returns true.
		if( !depthAnim.isPlaying )
		{
			if( depthAnim.gameObject.activeSelf )
			{
				depthAnim.gameObject.SetActive(false);
			}
		}

		ParticleSystem particle = animObj.gameObject.GetComponent<ParticleSystem>();
		// Only the main particle system on cs_002 decides the result. The other three systems and
		// both animations are not checked.
		if( !particle.isPlaying )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 画面のフェードアウト開始
	/// </summary>
	public void startFadeOut() {
		m_fadeTimer = 0;
		// Restarts the fade from fully transparent, even if a fade is already running.
		m_fadeSprite.alpha = 0.0f;
	}

	/// <summary>
	/// 画面のフェードアウト更新
	/// </summary>
	private void updateFadeOut() {
		// -1 is the idle marker, so the fade is advanced only between startFadeOut and the end of
		// the hold.
		if( m_fadeTimer == -1 ) {
			return;
		}

		m_fadeTimer += Time.deltaTime;

		// The fade rises linearly with time for one second. After that, alpha is held at 1 until
		// the timer passes 1.5 s, and then the fade goes idle. Alpha stays at 1 after it ends,
		// because nothing resets it.
		if( m_fadeTimer >= 1.0f ) {
			m_fadeSprite.alpha = 1.0f;

			if( m_fadeTimer > 1.5f ) {
				m_fadeTimer = -1.0f;
			}
		} else {
			m_fadeSprite.alpha = m_fadeTimer;
		}
	}

	/// <summary>
	/// フェードアウト中か？
	/// </summary>
	public bool isFadeOut() {
		// Stays true through the extra half-second hold, so callers that wait on it resume about
		// 1.5 s after startFadeOut.
		return !(m_fadeTimer == -1.0f);
	}

	/// <summary>
	/// キャラ表示のα値設定
	/// </summary>
	public void setCharaViewAlpha( float alpha ) {
		for( int i = 0 ; i < 2 ; ++i ) {
			// Each m_charaView entry must carry a UITexture.
			UITexture part = m_charaView[i].GetComponent<UITexture>();
			part.alpha = alpha;
		}
	}

	/// <summary>
	/// キャラ表示のカメラをズームする
	/// </summary>
	public void changeCharaViewZoom(bool resetFlag)
	{
		// Moves the camera by -20 from the renderer's default distance and lowers the model by 10.
		// The model rotation is reset only when a camera reset is also requested.
		float distance = -20.0f;		// カメラの距離
		this.m_charaViewRender.ZoomCamera(m_charaViewRender.m_defaultDistance, distance);
		this.m_charaViewRender.m_posModel = new Vector3( 0.0f, -10.0f , 0.0f );
		if (resetFlag) {
			this.m_charaViewRender.ResetCamera();
			this.m_charaViewRender.m_rotModel = new Vector3 (0.0f, 15.0f, 0f);
		}
	}

	/// <summary>
	/// ズームを通常に戻す
	/// </summary>
	public void changeCharaViewNormal(bool resetFlag)
	{
		float distance = 0.0f;		// カメラの距離
		this.m_charaViewRender.ZoomCamera(m_charaViewRender.m_defaultDistance, distance);
		this.m_charaViewRender.m_posModel = new Vector3( 0.0f, 0.0f, 0.0f );
		// Unlike changeCharaViewZoom, this always restores the 15-degree model rotation. resetFlag
		// only adds a camera reset.
		this.m_charaViewRender.m_rotModel = new Vector3 (0.0f, 15.0f, 0f);

		if (resetFlag) {
			this.m_charaViewRender.ResetCamera();
			this.m_charaViewRender.m_rotModel = new Vector3 (0.0f, 15.0f, 0f);
		}
	}

	/// <summary>
	/// 説明文章の表示
	/// </summary>
	public void setJobInfo(string msg) {
		for( int i = 0; i < 2; ++i ) {
			m_charaMakeClassSelect[i].info = msg;
		}
	}

	/// <summary>
	/// 名前の表示
	/// </summary>
	public void setName(string name) {
		// The result panel shows the name behind the label from game message 102 plus a colon. The
		// name-input panel shows the raw name.
		var helpStr = util.Util.getGameMessage(102).ToString() + ":";
		for( int i = 0; i < 2; ++i ) {
			m_charaMakeInputName[i].charaName = name;
			m_charaMakeResult[i].charaName = helpStr + name;
		}
	}

	/// <summary>
	/// 登録時ジョブ名とスプライトを設定
	/// </summary>
	public void setClassName(string className, string spriteName)
	{
		for( int i = 0; i < 2; ++i ) {
			var helpStr = System.String.Empty;
			// The class line is the label from game message 104, a colon and the class name. The
			// sprite name is passed through unchanged.
			helpStr = util.Util.getGameMessage(104).ToString() + ":";
			m_charaMakeInputName[i].setClassName(helpStr + className, spriteName);
		}
	}

	/// <summary>
	/// プレイヤー名とジョブ名とスプライトを設定
	/// </summary>
	public void setPlayerInfo(string name, string className, string spriteName)
	{
		for( int i = 0; i < 2; ++i )
		{
			var helpStr = System.String.Empty;
			helpStr = util.Util.getGameMessage(104).ToString() + ":";
			// The same prefix format as setName and setClassName, applied to the result panel
			// only.
			m_charaMakeResult[i].setClassName(helpStr + className, spriteName);
			helpStr = util.Util.getGameMessage(102).ToString() + ":";
			m_charaMakeResult[i].charaName = helpStr + name;
		}
	}

	/// <summary>
	/// 待機メッセージ設定
	/// </summary>
	public void setWaitMessage(string msg) {
		bool dispFlag = false;
		// A null or empty message hides the label's parent and leaves the old text in place. Any
		// other text is set and shown.
		if( msg != null && msg.Length != 0 ) {
			m_wiatMsgLabel.text = msg;
			dispFlag = true;
		}

		m_wiatMsgLabel.transform.parent.gameObject.SetActive( dispFlag );
	}

	/// <summary>
	/// 次へボタンの有効
	/// </summary>
	public bool enableNextButton {
		set {
			for( int i = 0 ; i < 2 ; ++i ) {
				// Swaps the button sprite, the UIButton normal sprite and the label color
				// together, so the enabled and disabled looks stay consistent. Both label parents
				// must carry a UISprite and a UIButton.
				string sprName = value? "CharaMakeNextButton" : "CharaMakeInvalidButton";

				UISprite parent = m_nextButtonLabel[i].transform.parent.gameObject.GetComponent<UISprite>();
				parent.spriteName = sprName;

				UIButton part = parent.GetComponent<UIButton>();
				part.normalSprite = sprName;

				m_nextButtonLabel[i].color = value ? Color.white : Color.gray;
			}
		}
	}

	/// <summary>
	/// 表示モードの設定
	/// </summary>
	public void setDispMode(DispMode mode, bool animFlag) {

		// Marks the controller as mid-transition until the final assignment at the end of the
		// method.
		m_mode = DispMode.Nop;

		// Reactivates this object so that every step below runs on an active hierarchy.
		gameObject.SetActive(true);

		// POINT: 先に描画されないオブジェクトを非アクティブにする

		for( int i = 0 ; i < 2 ; ++i ) {
			// Every panel, button and header is hidden first. Each case below then re-enables only
			// what its step needs, so no earlier step's UI remains visible.
			m_charaMakeTop[i].disp         = false;
			m_charaMakeSexSelect[i].disp   = false;
			m_charaMakeHairSelect[i].disp  = false;
			m_charaMakeFaceSelect[i].disp  = false;
			m_charaMakeClassSelect[i].disp  = false;
			m_charaMakeInputName[i].disp   = false;
			m_charaMakeResult[i].disp      = false;

			// ボタン非表示
			m_nextButtonLabel[i].transform.parent.gameObject.SetActive(false);
			m_retrunButtonLabel[i].transform.parent.gameObject.SetActive(false);

			// ヘッダー非表示
			m_charaMakeHeader[i].disp = false;

			// 性別以外の場合、↓のフラグでもどすため、
			if ( mode != DispMode.Name ) {
				enableNextButton = true;
			}

			switch( mode ) {
			case DispMode.Top:
				m_charaMakeTop[i].disp = true;
				m_charaMakeTop[i].setAnchor();
				m_nextButtonLabel[i].transform.parent.gameObject.SetActive( false );
				m_retrunButtonLabel[i].transform.parent.gameObject.SetActive( true );
				break;

			case DispMode.Sex:
				m_charaMakeSexSelect[i].disp = true;
				m_charaMakeHeader[i].disp = true;
				// In these steps only the landscape copy is re-anchored. Top and Result re-anchor
				// both copies.
				if(i == 1)  m_charaMakeSexSelect[i].setAnchor(); // 下の方が必要だからな
				m_nextButtonLabel[i].transform.parent.gameObject.SetActive( true );
				m_retrunButtonLabel[i].transform.parent.gameObject.SetActive( true );
				break;
			case DispMode.Hair:
				m_charaMakeHairSelect[i].disp = true;
				m_charaMakeHeader[i].disp = true;
				if(i == 1)  m_charaMakeHairSelect[i].setAnchor();
				m_nextButtonLabel[i].transform.parent.gameObject.SetActive( true );
				m_retrunButtonLabel[i].transform.parent.gameObject.SetActive( true );
				break;
			case DispMode.Face:
				m_charaMakeFaceSelect[i].disp = true;
				m_charaMakeHeader[i].disp = true;
				if(i == 1)  m_charaMakeFaceSelect[i].setAnchor();
				m_nextButtonLabel[i].transform.parent.gameObject.SetActive( true );
				m_retrunButtonLabel[i].transform.parent.gameObject.SetActive( true );
				break;
			case DispMode.Class:
				m_charaMakeClassSelect[i].disp = true;
				m_charaMakeHeader[i].disp = true;
				if(i == 1)  m_charaMakeClassSelect[i].setAnchor();
				m_nextButtonLabel[i].transform.parent.gameObject.SetActive( true );
				m_retrunButtonLabel[i].transform.parent.gameObject.SetActive( true );
				break;
			case DispMode.Name:
				m_charaMakeInputName[i].disp = true;
				m_charaMakeHeader[i].disp = true;
				if(i == 1)  m_charaMakeInputName[i].setAnchor();
				m_nextButtonLabel[i].transform.parent.gameObject.SetActive( true );
				m_retrunButtonLabel[i].transform.parent.gameObject.SetActive( true );
				break;
			case DispMode.Result:
				m_charaMakeResult[i].disp = true;
				m_charaMakeResult[i].setAnchor();
				m_nextButtonLabel[i].transform.parent.gameObject.SetActive( false );
				m_retrunButtonLabel[i].transform.parent.gameObject.SetActive( true );
				break;
			// Wait leaves everything hidden, including the buttons and the header.
			case DispMode.Wait:
				break;
			}
		}

		// 背景
		setBackgrand();
		// The background is resized on every mode change. The header is updated only for the steps
		// that have one.
		setHeader( mode );

		// パーティクルのサイズ設定
		setParticleScale();

		// Storing the mode last means Update's replay and debugAnimtion treat a partly built
		// layout as Nop.
		m_mode = mode;
	}


	// ===============以下、Hair切り出し

	/// <summary>
	/// ヘアUIの中をリセット
	/// </summary>
	public void resetItemHair()
	{
		for( int i = 0; i < 2; ++ i )
		{
			m_charaMakeHairSelect[i].resetItem();
		}
	}

	/// <summary>
	/// ヘアUIの中の位置再調整
	/// </summary>
	public void repositionHair() {
		for (int i = 0; i < 2; ++i) {
			m_charaMakeHairSelect[i].reposition();
		}
	}

	/// <summary>
	/// ヘアUIの中へ追加
	/// </summary>
	public void addItemHairType(int mode, int index, string text, string spriteName) {
		for (int i = 0; i < 2; ++i) {
			// The hair panel may return null, in which case that orientation gets no item. Each
			// created item gets its own receiver, which sends its clicks back through OnClickItem
			// to the listener.
			GameObject item = m_charaMakeHairSelect[i].addItemHairType(m_charaMakeIconPrefab);
			if (item != null) {
				CharaMakeItemControl itemControl = item.GetComponent<CharaMakeItemControl>();

				CharaMakeItemClickReceiver receiver = new CharaMakeItemClickReceiver(this);
				itemControl.listener = receiver;
				itemControl.addItem(mode, index, text, spriteName);
			}
		}
	}

	/// <summary>
	/// ヘアUIの中へ追加
	/// </summary>
	public void addItemHairColor(int mode, int index, string text, string spriteName, int rgb) {
		for (int i = 0; i < 2; ++i) {
			GameObject item = m_charaMakeHairSelect[i].addItemHairColor(m_charaMakeIconPrefab);
			if (item != null) {
				CharaMakeItemControl itemControl = item.GetComponent<CharaMakeItemControl>();

				CharaMakeItemClickReceiver receiver = new CharaMakeItemClickReceiver(this);
				itemControl.listener = receiver;
				// A negative rgb selects the overload without a color value, so -1 means the item
				// has no color.
				if (rgb >= 0) {
					itemControl.addItem(mode, index, text, spriteName, rgb);
				} else {
					itemControl.addItem(mode, index, text, spriteName);
				}
			}
		}
	}

	/// <summary>
	/// カーソルの変更
	/// </summary>
	public void setHairTypeCursor(int index)
	{
		for (int i = 0; i < 2; ++i)
		{
			m_charaMakeHairSelect[i].hairTypeCursor = index;
		}
	}

	/// <summary>
	/// カーソルの変更
	/// </summary>
	public void setHairColorCursor(int index)
	{
		for (int i = 0; i < 2; ++i)
		{
			m_charaMakeHairSelect[i].hairColorCursor = index;
		}
	}


	// ===============以下、Face切り出し

	/// <summary>
	/// 顔UIの中をリセット
	/// </summary>
	public void resetItem()
	{
		for( int i = 0; i < 2; ++ i )
		{
			// Clears only the face panel. resetItemHair clears the hair panel.
			m_charaMakeFaceSelect[i].resetItem();
		}
	}

	/// <summary>
	/// 顔UIの中の位置再調整
	/// </summary>
	public void reposition() {
		for (int i = 0; i < 2; ++i) {
			m_charaMakeFaceSelect[i].reposition();
		}
	}

	/// <summary>
	/// 顔UIの中へ追加
	/// </summary>
	public void addItem(int mode, int index, string text, string spriteName) {
		// Passes rgb -1 so the item is added through the overload without a color value.
		addItem(mode, index, text, spriteName, -1);
	}

	/// <summary>
	/// 顔UIの中へ追加
	/// </summary>
	public void addItem(int mode, int index, string text, string spriteName, int rgb) {
		for (int i = 0; i < 2; ++i) {
			// Same pattern as the hair items: a null return skips that orientation, and a new
			// receiver forwards clicks to OnClickItem.
			GameObject item = m_charaMakeFaceSelect[i].addItem(m_charaMakeIconPrefab);
			if (item != null) {
				CharaMakeItemControl itemControl = item.GetComponent<CharaMakeItemControl>();

				CharaMakeItemClickReceiver receiver = new CharaMakeItemClickReceiver (this);
				itemControl.listener = receiver;
				if (rgb >= 0) {
					itemControl.addItem(mode, index, text, spriteName, rgb);
				} else {
					itemControl.addItem(mode, index, text, spriteName);
				}
			}
		}
	}




	/// <summary>
	/// デフォルトラベル
	/// </summary>
	public void setDefaultLabel() {
		for( int i = 0; i < 2; ++i )
		{
			// Puts the initial texts from game messages in place and clears the result panel, so
			// nothing left from an earlier creation stays visible.
			wrap.String helpStr;

			helpStr = util.Util.getGameMessage(110);
			m_charaMakeClassSelect[i].info = helpStr.ToString();

			m_charaMakeInputName[i].charaName = util.Util.getGameMessage(1695).ToString();

			m_charaMakeResult[i].charaName = string.Empty;

			m_charaMakeResult[i].setClassName(string.Empty, string.Empty);
		}
		// The wait text is set here, but the label stays in whatever visibility state it already
		// has until setWaitMessage is called.
		m_wiatMsgLabel.text        = util.Util.getGameMessage(1649).ToString();
	}

	// ダイアログオブジェクト
	GameObject		m_dialogObject;

	/// <summary>
	/// ダイアログを設定する ( はいだけ )
	/// </summary>
	public bool setDialog(string msg, string btnLabel) {

		if (m_dialogPrefab == null) {
			return false;
		}

		// An open dialog is reused, whichever prefab built it, and only its message and labels are
		// replaced. The dialog reports back through OnConfirmResult.
		if (m_dialogObject == null) {
			m_dialogObject = WLUITools.OpenDialog(gameObject, m_dialogPrefab, 100, this, "OnConfirmResult");
			if (m_dialogObject == null) {
				return false;
			}
		}

		WLDialogResult result = m_dialogObject.GetComponent<WLDialogResult>();
		if (result != null) {
			result.SetMessage(msg);
			result.SetButtonLabel (0, btnLabel);
		}

		// Hides the "KuruKuru" child of the one-button dialog when it exists. The two-button
		// overload does not touch it.
		UnityEngine.Transform kurukuru = m_dialogObject.transform.FindChild("KuruKuru");
		if(kurukuru != null)
		{
			kurukuru.gameObject.SetActive(false);
		}

		m_screenArea.enabled = true;

		return true;
	}

	/// <summary>
	/// ダイアログを設定する ( はい、またはいいえ )
	/// </summary>
	public bool setDialog(string msg, string btnLabelYes, string btnLabelNo) {

		if (m_dialogYesNoPrefab == null) {
			return false;
		}

		if (m_dialogObject == null) {
			m_dialogObject = WLUITools.OpenDialog(gameObject, m_dialogYesNoPrefab, 100, this, "OnConfirmResult");
			if (m_dialogObject == null) {
				return false;
			}
		}

		WLDialogResult result = m_dialogObject.GetComponent<WLDialogResult>();
		if (result != null) {
			result.SetMessage(msg);
			result.SetButtonLabel (0, btnLabelYes);
			result.SetButtonLabel (1, btnLabelNo);
		}

		m_screenArea.enabled = true;

		return true;
	}

	/// <summary>
	/// ダイアログ表示
	/// </summary>
	public void OnConfirmResult(GameObject dlg) {

		// The result code is read only when a listener is set. The dialog is closed either way.
		if(m_listener != null)
		{
			WLDialogResult.ResultCode code = dlg.GetComponent<WLDialogResult>().Result;

			m_listener.OnClickDialog(code);
		}

		if (m_dialogObject != null) {
			Destroy (m_dialogObject);
			// Clearing the reference makes the next setDialog open a new dialog instead of reusing
			// the destroyed one.
			m_dialogObject = null;
		}

		m_screenArea.enabled = false;
	}

	/// <summary>
	/// 顔ランダムボタンのコールバック
	/// </summary>
	public System.Action faceRandomCallback {
		set
		{
			for( int i = 0; i < 2; ++i ) {
				// The setter only reaches the face panels. No getter exists, and each call
				// replaces the callback on both orientations.
				m_charaMakeFaceSelect[i].ClickNotice = value;
			}
		}
	}

	/// <summary>
	/// ヘアランダムボタンのコールバック
	/// </summary>
	public System.Action hairRandomCallback {
		set
		{
			for( int i = 0; i < 2; ++i ) {
				m_charaMakeHairSelect[i].ClickNotice = value;
			}
		}
	}

	/// <summary>
	/// リスナーに通知
	/// </summary>
	public void OnClickTopNotice(CharaMakeTop.ClickType type)
	{
		// Top and sex-select clicks arrive as CharaMakeTop click types and are passed on as int
		// through the same OnClick as the next and return buttons.
		if( this.listener != null ) {
			this.listener.OnClick((int)type);
		}
	}

	/// <summary>
	/// リスナーに通知
	/// </summary>
	public void OnClickClassNotice(CharaMakeClassSelect.ClickType type)
	{
		if( this.listener != null ) {
			this.listener.OnClickJob((int)type);
		}
	}
	/// <summary>
	/// リスナーに通知
	/// </summary>
	public void OnClickHeaderNotice(CharaMakeHeader.ClickType type)
	{
		if( this.listener != null ) {
			this.listener.OnClickHeader((int)type);
		}
	}

	/// <summary>
	/// Next(決定)ボタンを押した時のコールバック
	/// </summary>
	public void OnClickNext()
	{
		if( this.listener != null ) {
			// Reuses the Top panel's NEXT code, so the listener cannot tell the footer button
			// apart from a Top panel click with the same type.
			this.listener.OnClick((int)CharaMakeTop.ClickType.NEXT);
		}
	}


	/// <summary>
	/// もどるボタンを押した時のコールバック
	/// </summary>
	public void OnClickReturn()
	{
		if( listener != null ) {
			this.listener.OnClick((int)CharaMakeTop.ClickType.RETURN);
		}
	}

	/// <summary>
	/// ネーム入力クリック
	/// </summary>
	public void OnClickInputName()
	{
		if( this.listener != null ) {
			this.listener.OnClickInputName();
		}
	}

	/// <summary>
	/// ボタン  左
	/// </summary>
	public void OnClickButtonLeft()
	{
		for( int i = 0; i < 2; ++i ) {
			// Scrolls both face lists by the same amount, which keeps the portrait and landscape
			// lists aligned.
			m_charaMakeFaceSelect[i].addScroll(-SCROLL_ONE_MOVE);
		}
	}

	/// <summary>
	/// ボタン 右
	/// </summary>
	public void OnClickButtonRight()
	{
		for( int i = 0; i < 2; ++i ) {
			m_charaMakeFaceSelect[i].addScroll( SCROLL_ONE_MOVE);
		}
	}

	/// <summary>
	/// ボタン  左
	/// </summary>
	public void OnClickHairTypeButtonLeft()
	{
		for (int i = 0; i < 2; ++i)
		{
			// The hair type and hair color lists scroll independently, each with its own pair of
			// buttons.
			m_charaMakeHairSelect[i].addHairTypeScroll(-SCROLL_ONE_MOVE);
		}
	}

	/// <summary>
	/// ボタン 右
	/// </summary>
	public void OnClickHairTypeButtonRight()
	{
		for (int i = 0; i < 2; ++i)
		{
			m_charaMakeHairSelect[i].addHairTypeScroll(SCROLL_ONE_MOVE);
		}
	}
	/// <summary>
	/// ボタン  左
	/// </summary>
	public void OnClickHairColorButtonLeft()
	{
		for (int i = 0; i < 2; ++i)
		{
			m_charaMakeHairSelect[i].addHairColorScroll(-SCROLL_ONE_MOVE);
		}
	}

	/// <summary>
	/// ボタン 右
	/// </summary>
	public void OnClickHairColorButtonRight()
	{
		for (int i = 0; i < 2; ++i)
		{
			m_charaMakeHairSelect[i].addHairColorScroll(SCROLL_ONE_MOVE);
		}
	}


	/// <summary>
	/// ランダム選択
	/// </summary>
	public void OnClickRandom()
	{
		if( listener != null ) {
			listener.OnClickRandom();
		}
	}

	/// <summary>
	/// スタート通知
	/// </summary>
	public void OnClickStart()
	{
		if( listener != null ) {
			listener.OnClickStart();
		}
	}

	// リスナー
	CharaMakeClickListener m_listener;
	/// <summary>
	/// Every click forwarder checks for null, so clicks are ignored while no listener is set.
	/// </summary>
	public CharaMakeClickListener listener {
		get { return m_listener; }
		set { m_listener = value; }
	}

	/// <summary>
	/// アイテムリストクリックの通知
	/// </summary>
	/// <param name="mode">ビューのモード</param>
	/// <param name="index">選んだアイテム</param>
	public void OnClickItem(int mode, int index) {

		if (listener != null) {
			listener.OnClickItem(mode, index);
		}
	}

	/// <summary>
	/// アイテムクリック受け取りクラス
	/// </summary>
	class CharaMakeItemClickReceiver : CharaMakeItemClickListener {
		/// <summary>
		/// Items hold only the listener interface. This adapter forwards their clicks into
		/// OnClickItem on the owning controller.
		/// </summary>
		CharaMakeControl m_instance;
		public CharaMakeItemClickReceiver(CharaMakeControl inst) {
			m_instance = inst;
		}

		public void OnClickItem(int mode, int index) {
			m_instance.OnClickItem(mode, index);
		}
	}

	/// <summary>
	/// デバッグ用
	/// </summary>
	public void debugAnimtion() {
		// 移動中
		if( m_mode == DispMode.Nop   ||
			m_mode == DispMode.Top   ||
			m_mode == DispMode.Sex )
		{
			return;
		}

		//アニメーション中
		if( !this.isParticleAnim() ) {
			// alwaysアニメ
			this.particleAnimStart();
		}
	}
}

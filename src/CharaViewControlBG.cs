/*
 * Provides the same touch rotation, zoom and drag control as the character view, but drives a
 * CharaViewRenderBG and sizes its render texture once. Awake reads the widget size and initialises
 * the renderer with it. Update then only hands the renderer's texture and uvRect to the UITexture
 * each frame before applying spin. Unlike the Update-driven version, it does not skip work in the
 * TestKagami scene. A press also cancels any swipe spin.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using misaRex;

public class CharaViewControlBG : MonoBehaviour {

	/// <summary>
	/// Overwritten in Awake by the UITexture on the same GameObject.
	/// </summary>
	[SerializeField] private UITexture m_uiTexture;
	[SerializeField] private CharaViewRenderBG m_charaViewRenderBG;
	[SerializeField] private CharaViewRenderBG.ScreenMode m_screenMode = CharaViewRenderBG.ScreenMode.AUTO;
	[SerializeField] private Vector2 m_clampCameraZ = new Vector2( 40, 110 );
	
	/// <summary>
	/// Degrees per frame of swipe spin; OnSwipe sets it, while OnTouchPress, OnTap and AutoRotate
	/// bring it back to zero.
	/// </summary>
	[SerializeField] private float m_swipeRotateSpeed;
	[SerializeField] private float m_autoRotateSpeed;
	
	[SerializeField] private float m_clampAutoRotateSpeed = 50;
	
	[SerializeField] private float m_pinchScale = 0.1f;
	[SerializeField] private float m_slideScale = 1.0f;
	[SerializeField] private float m_dragScale = 0.1f;
	[SerializeField] private float m_reduceSpeed = 20;
	
	[SerializeField] private bool m_enableDragX;
	[SerializeField] private bool m_enableDragY;
	
	[SerializeField] private bool m_enablePinchZoom = true;
	[SerializeField] private UISlider m_zoomSlider;
	
	[SerializeField] private List<EventDelegate> m_onTouchNotify = new List<EventDelegate>();
	[SerializeField] private List<EventDelegate> m_onSwipeNotify = new List<EventDelegate>();
	[SerializeField] private List<EventDelegate> m_onPressedNotify = new List<EventDelegate>();
	[SerializeField] private List<EventDelegate> m_onZoomValueChangedNotify = new List<EventDelegate>();
	
	private InstanceManager m_im = InstanceManager.getInstance();
	private UIWidget m_uiWidget;
	
	private GameDataSet m_iGDS;
	/// <summary>
	/// Fetches the GameDataSet once it is available; Start and Update both call it, so a missing
	/// instance is retried every frame, except in TestKagami.
	/// </summary>
	private void SetupEko(){
		if( m_iGDS != null ) return;
		if(SceneManager.GetActiveScene().name == "TestKagami" ) return;
		m_iGDS = (GameDataSet)m_im.getInstance( INSTANCEID.GAMEDATASET );

	}
	
	void Awake(){
		m_uiWidget = GetComponent<UIWidget>();
		m_uiTexture = GetComponent<UITexture>();
		float w = m_uiWidget.width;
		float h = m_uiWidget.height;		
		// Init happens only here, so the renderer must already be assigned in the inspector. A
		// renderer set later through SetCharaViewRender is not initialised by this class, and
		// later widget resizes are not picked up.
		m_charaViewRenderBG.Init( w, h, m_screenMode, false );
	}
	
	void Start () {
		SetupEko();
	}

	void OnDestroy(){
		m_uiTexture.mainTexture = null;	
	}
	
	// Update is called once per frame
	void Update () {
		SetupEko();
		
		// サイズに合わせたRenderTextureを作成し、カメラに渡す	
		RenderTexture renderTexture = m_charaViewRenderBG.renderTexture;
		
		// UITextureに渡す
		m_uiTexture.mainTexture = renderTexture;			
		// Texture and uvRect are reassigned every frame, so any change the renderer makes to them
		// shows up without extra calls.
		m_uiTexture.uvRect = m_charaViewRenderBG.m_uvRect;
		
		// 自動回転処理
		AutoRotate();
	}
	
	public void SetAutoRotateSpeed( float speed ){
		m_autoRotateSpeed = speed;
	}
	
	private void AutoRotate() {
		// スワイプの回転速度がなかったら通常の速度で回転
		if( m_swipeRotateSpeed == 0.0f ){
			if( m_autoRotateSpeed != 0.0f ){
				float delta = m_autoRotateSpeed * Time.deltaTime;
				this.RotateModel( delta );
			}
			return;
		}
		
		// スワイプの回転速度を通常の速度に近づける
		float reduce = m_reduceSpeed * Time.deltaTime;
		// The whole swipe speed is applied each frame without deltaTime scaling; the decay below
		// is per second. At a decay of 20 per second and 60 frames per second, a spin of 50 drops
		// by about 0.33 per frame.
		this.RotateModel( m_swipeRotateSpeed );
		
		if( m_swipeRotateSpeed > 0.0f ){
			m_swipeRotateSpeed -= reduce;
			if( m_swipeRotateSpeed < 0.0f ){
				m_swipeRotateSpeed = 0.0f;
			}
		} else {
			m_swipeRotateSpeed += reduce;
			if( m_swipeRotateSpeed > 0.0f ){
				m_swipeRotateSpeed = 0;
			}
		}
	}
	
	/// <summary> モデルを回転する </summary>
	private void RotateModel( float delta ) {
		// Wraps the yaw back into -360 to 360; for example -365 becomes -5.
		m_charaViewRenderBG.m_rotModel.y += delta;
		while( m_charaViewRenderBG.m_rotModel.y < -360.0f ){
			m_charaViewRenderBG.m_rotModel.y += 360.0f;
		}
		while( m_charaViewRenderBG.m_rotModel.y > 360.0f ){
			m_charaViewRenderBG.m_rotModel.y -= 360.0f;
		}
	}
	
	private float InverseFinalDpiRate() {
		float dpiRate = miveVan.LayoutObject.ScreenDpiRate;
		float finalDpiRate = dpiRate;
		return 1f / finalDpiRate;
	}

	private void OnTouchPress( bool pressed ){
		if( pressed ){
			// Pressing the view stops a swipe spin immediately, before the press listeners run.
			m_swipeRotateSpeed = 0;
			EventDelegate.Execute( m_onPressedNotify );
		}
	}
	private void OnTap()
	{
		// モーション変更
		m_charaViewRenderBG.ChangeCharaMotion( 0 );
		
		// スワイプ速度リセット
		m_swipeRotateSpeed = 0;
		
		EventDelegate.Execute( m_onTouchNotify );
	}
	
	private void OnDoubleTap()
	{
		// ダブルタップの動作は何もさせない
		// 何かやらせる場合はOnTapを呼ばないように制御すること
	}
	
	private void OnDoubleFingerDrag( Vector2 delta ) {
		float inverseDpiRate = InverseFinalDpiRate();
		// Screen y is inverted for the camera drag, and disabled axes are zeroed before any call
		// is made.
		Vector2 finalDelta = new Vector2( delta.x * m_dragScale * inverseDpiRate, -delta.y * m_dragScale * inverseDpiRate );
		
		if( !m_enableDragX ) {
			finalDelta.x = 0;
		}
		if( !m_enableDragY ) {
			finalDelta.y = 0;
		}
		
		if( finalDelta.x != 0 || finalDelta.y != 0 ) {
			m_charaViewRenderBG.DragCamera( finalDelta );
		}

		EventDelegate.Execute( m_onTouchNotify );
	}
	
	private void OnPinch( float delta ) {
		if( !m_enablePinchZoom ) delta = 0;
		// A disabled pinch is turned into a zero delta, so nothing moves and no notification is
		// sent.
		if( delta == 0 ) return;

		float inverseDpiRate = InverseFinalDpiRate();
		m_charaViewRenderBG.ZoomCamera( -delta * m_pinchScale * inverseDpiRate );
		
		if( m_zoomSlider != null ) {
			// Converts the camera distance back to a 0 to 1 slider position, clamped, so the
			// slider follows pinch zooming.
			float zoomValue = ( m_charaViewRenderBG.distance - m_charaViewRenderBG.clampDistanceMin ) / ( m_charaViewRenderBG.clampDistanceMax - m_charaViewRenderBG.clampDistanceMin );
			zoomValue = Mathf.Clamp01( zoomValue );
			
			m_zoomSlider.value = zoomValue;
		}
		
		EventDelegate.Execute( m_onTouchNotify );
	}
	
	private void OnSlide( Vector2 delta ) {
		if( delta.x == 0 && delta.y == 0 ) return;

		float inverseDpiRate = InverseFinalDpiRate();
		// Horizontal slide turns the model, and vertical slide is passed to RotateCamera as its
		// first argument.
		RotateModel( delta.x * m_slideScale * inverseDpiRate );		// モデル回転
		m_charaViewRenderBG.RotateCamera( delta.y * m_slideScale * inverseDpiRate, 0 );
		
		EventDelegate.Execute( m_onTouchNotify );
	}
	
	private void OnSwipe( Vector2 delta ) {
		float inverseDpiRate = InverseFinalDpiRate();
		// The swipe speed is bounded to ±m_clampAutoRotateSpeed; with the default of 50, a scaled
		// delta of -80 becomes -50.
		m_swipeRotateSpeed = Mathf.Clamp(delta.x * m_slideScale * inverseDpiRate, -m_clampAutoRotateSpeed, m_clampAutoRotateSpeed );
		
		EventDelegate.Execute( m_onSwipeNotify );
		EventDelegate.Execute( m_onTouchNotify );
	}
	
	public void OnZoomValueChanged( UISlider slider ) {
		float nearFar = m_charaViewRenderBG.clampDistanceMax - m_charaViewRenderBG.clampDistanceMin;
		float zoom = nearFar * slider.value;
		m_charaViewRenderBG.ZoomCamera( m_charaViewRenderBG.clampDistanceMin, zoom );
		
		EventDelegate.Execute( m_onZoomValueChangedNotify );
	}
	
	public float getZoomValue(){
		float nearFar = m_charaViewRenderBG.clampDistanceMax - m_charaViewRenderBG.clampDistanceMin;
		// 0.0 - 1.0 clampMinを基準の0.0とする
		float zoom = m_charaViewRenderBG.distance - m_charaViewRenderBG.clampDistanceMin;
		
		const float EPSILON = 0.00001f;
		// With a clamp range of 40 to 110 and distance 110, this returns 70 / 70 = 1; results
		// below 0 are not raised.
		if( nearFar > EPSILON ){
			float result = zoom / nearFar;
			if( result > 1.0f ){
				result = 1.0f;
			}
			return result;
		}
		
		return 0.5f;
	}
	
	public void ResetPosition(){
		ResetPosition( 0.5f );
	}
	
	/// <summary>
	/// Zoom value 0.5, the default overload, places the camera halfway through the clamp range
	/// before rotation, model position and drag are reset.
	/// </summary>
	public void ResetPosition( float zoomValue ){
		float nearFar = m_charaViewRenderBG.clampDistanceMax - m_charaViewRenderBG.clampDistanceMin;
		float zoom = nearFar * zoomValue;
		m_charaViewRenderBG.ZoomCamera( m_charaViewRenderBG.clampDistanceMin, zoom );
		
		if( m_zoomSlider != null ){
			m_zoomSlider.value = zoomValue;
		}
		
		m_charaViewRenderBG.m_rotModel.y = 0;
		
		m_charaViewRenderBG.m_posModel.x = 0;
		m_charaViewRenderBG.m_posModel.y = 0;
		
		m_charaViewRenderBG.ResetDragCamera();
	}
	
	public void SetCharaViewRender( CharaViewRenderBG charaViewRender ) {
		m_charaViewRenderBG = charaViewRender;
	}
	public CharaViewRenderBG getCharaViewRender() {
		return m_charaViewRenderBG;
	}	
}

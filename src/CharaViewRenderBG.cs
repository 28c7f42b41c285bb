/*
 * Renders a character model to a texture through a perspective camera, with a separate
 * orthographic camera drawing a selection background beneath it, and gives the caller zoom, pan
 * and orbit controls. Init sizes a square texture from the base size and resolution scale, then
 * builds both cameras and the background under one pivot object placed at m_offset. OnEnable
 * allocates the RenderTexture and OnDisable releases it. Each Update advances an owned model,
 * re-fits the camera offsets, field of view and background scale to the current screen ratio, and
 * then calls Draw. Draw positions the model and renders the model camera. A model is either built
 * here by CreateModel, which makes this component its owner, or attached from outside by
 * AttachModel, in which case it is never destroyed here.
 */
using UnityEngine;
using System.Collections.Generic;
using eko3DEngine;
using misaRex;

public class CharaViewRenderBG : MonoBehaviour
{
    /// <summary>
    /// Init stores this value and compares it to detect a change; no other code shown here branches
    /// on it.
    /// </summary>
    public enum ScreenMode
    {
        NONE = 0,
        PORTRAIT,
        LANDSCAPE,
        AUTO,
    }

    /// <summary>
    /// Invoked by ChangeCharaMotion after the motion has been changed.
    /// </summary>
    public delegate void ChangeCharaMotionDelegate();

    private InstanceManager m_im = InstanceManager.getInstance();

    private UIRoot m_uiRoot;
    private WLResolutionSettings m_wlResoSettings;

    /// <summary>
    /// Instantiated twice in CreateCamera, once for the model camera and once for the background
    /// camera, so it must carry a Camera component.
    /// </summary>
    [SerializeField] private GameObject m_model2DCameraPrefab = null;


    private GameObject m_cameraObj;
    private GameObject m_cameraObjBG;
    private Camera m_camera, m_cameraBG;
    private GameObject m_quadBG;
    public CharaSelectBGControl m_bgControl;
    public GameObject m_mapBG;
    /// <summary>
    /// Pivot placed at m_cameraAxisOffset + m_offset; both cameras and the background quad are its
    /// children, so RotateCamera orbits all of them together.
    /// </summary>
    public GameObject m_cameraAxis;
    public Color m_bgColor = new Color(0f, 0f, 0f, 0f);
    /// <summary>
    /// Holds two entries copied from m_bgControl.m_mapPositions: index 0 is used in portrait and
    /// index 1 in landscape, selected by m_orientation.
    /// </summary>
    public List<Vector3> m_mapBGPosition = new List<Vector3>();
    /// <summary>
    /// Pitch limits in degrees, compared after AdjustAngle180 has mapped the angle into -180..180.
    /// </summary>
    public Vector2 m_clampRotateX = new Vector2(-30, 15);

    public Vector3 m_cameraAxisOffset = new Vector3(0, 25, 0);
    /// <summary>
    /// Zoom range for m_distance: x is the minimum and y the maximum.
    /// </summary>
    public Vector2 m_clampDistance = new Vector2(40, 110);
    /// <summary>
    /// Pan limits for DragCamera on each axis; together with m_clampPosCameraMax this gives x in
    /// -15..15 and y in -15..10.
    /// </summary>
    public Vector2 m_clampPosCameraMin = new Vector2(-15, -15);
    public Vector2 m_clampPosCameraMax = new Vector2(15,  10);
    public float m_defaultDistance = 100f;
    /// <summary>
    /// The camera's local z. It is reset to m_defaultDistance in Awake, CreateCamera and
    /// ResetCamera, and written to the transform by UpdateCameraMatrix.
    /// </summary>
    private float m_distance = 100f;

    /// <summary>
    /// Indexed by m_orientation (0 portrait, 1 landscape), while m_effect below is indexed by
    /// challenge-map mode (0 off, 1 on).
    /// </summary>
    private Vector3[] m_posEffectPos = new Vector3[2];
    private GameObject[] m_effect = new GameObject[2];

    private misaRex.CharaChangeMotion m_charaChangeMotion;

    //--------------------------------------------------------------------
    // private フィールド群
    //--------------------------------------------------------------------

    [SerializeField] private Vector3 m_offset = new Vector3(-10000, -10000, 0f);
    /// <summary>
    /// Centred sub-rectangle of the square texture that holds the captured image, computed in
    /// CreateCamera.
    /// </summary>
    public Rect m_uvRect = new Rect(0f, 0f, 1f, 1f);
    /// <summary>
    /// Set by Init to vh/uh, with a floor of 0.1.
    /// </summary>
    public float m_cameraScale = 1f;
    /// <summary>
    /// Reused every Draw and reset to identity before the rotation and translation are applied.
    /// </summary>
    private belmelin.Matrix m_world = new belmelin.Matrix();

    //--------------------------------------------------------------------
    // フィールド群
    //--------------------------------------------------------------------

    /// <summary> RenderTexture </summary>
    public RenderTexture renderTexture { get; private set; }

    /// <summary> モデルのワールド位置 </summary>
    public Vector3 m_posModel = new Vector3(0f, 0f, 0f);

    /// <summary> モデルの回転角 </summary>
    public Vector3 m_rotModel = new Vector3(0f, 0f, 0f);

    /// <summary> カメラの位置 </summary>
    public Vector3 m_posCamera = new Vector3(0f, 0f, 0f);

    /// <summary> カメラの on/off </summary>
    public bool m_updateCamera = false;

    /// <summary> 環境光を使用しない設定 </summary>
    public bool m_disableAmbient = true;

    //--------------------------------------------------------------------
    private GameObject m_aura;
    /// <summary>
    /// Used as the index into m_mapBGPosition and m_posEffectPos; it is recomputed in CreateCamera
    /// and in UpdateMapBGPosition.
    /// </summary>
    private int m_orientation = 0;/*0:は縦向き、1：横向き*/

    /// <summary>
    /// These five values are Init's cache, so that a repeat call with the same inputs returns
    /// early; m_texW and m_texH are the RenderTexture size and stay 0 until Init runs.
    /// </summary>
    public ScreenMode m_screenMode = ScreenMode.NONE;
    public float m_baseW = 0f;
    public float m_baseH = 0f;
    public int m_texW = 0;
    public int m_texH = 0;
    public float m_resoScale = 1f;

    //--------------------------------------------------------------------
    private EKOPlayerCharacter m_viewModel = null;      // 表示対象の制御変数の一つ
    /// <summary>
    /// True only for a model built by CreateModel. Such a model is owned here: it is destroyed on
    /// replacement or delete and cannot be detached.
    /// </summary>
    private bool m_created = false;                     // 表示対象の制御変数の一つ
    /// <summary>
    /// The model's link GameObject, captured on the first Draw after loading. OnEnable and
    /// OnDisable toggle it for owned models, and RotateCamera is ignored while it is unset.
    /// </summary>
    private GameObject m_renderTarget = null;           // 表示対象の制御変数の一つ

    private GameDataSet m_iGDS = null;

    //--------------------------------------------------------------------
    public ChangeCharaMotionDelegate onChangeCharaMotion = null;



    //--------------------------------------------------------------------
    // セットアップ
    //--------------------------------------------------------------------
    private void SetupEko()
    {
        // Lazily fetched and retried from Start, Update and Draw, so a later call can still obtain
        // it if it is unavailable at Awake.
        if (m_iGDS != null) return;
        m_iGDS = (GameDataSet)(m_im.getInstance(INSTANCEID.GAMEDATASET));
    }


    //--------------------------------------------------------------------
    // モノビヘイビア側 初期化
    //--------------------------------------------------------------------
    //--------------------------------------------------------------------
    // モノビヘイビア側で使用する変数の初期化
    //--------------------------------------------------------------------
    private void Awake()
    {
        // Almost every layout calculation reads this, and Init dereferences it, so Init must not
        // run before Awake.
        m_wlResoSettings = WLUITools.FindResolutionSettings();

        // 初期化処理
        m_charaChangeMotion = new CharaChangeMotion();
        m_distance = m_defaultDistance;

        // GameDataセットアップ
        m_iGDS = (GameDataSet)(m_im.getInstance(INSTANCEID.GAMEDATASET));

    }

    private void Start()
    {
        // Looked up by name; m_uiRoot stays null when no such object exists.
        GameObject uiRoot = GameObject.Find("UI Root");
        if (uiRoot)
            m_uiRoot = uiRoot.GetComponent<UIRoot>();

        SetupEko();
    }


    //--------------------------------------------------------------------
    // 有効化処理
    //--------------------------------------------------------------------
    private void OnEnable()
    {
        // RecreateTexture does nothing until Init has created m_camera, so enabling the component
        // before Init leaves no texture.
        RecreateTexture();

        // Only an owned model's object is reactivated; an attached model's visibility is left to
        // its owner.
        if (m_created && m_renderTarget)
        {
            if (m_renderTarget.activeSelf == false)
            {
                m_renderTarget.SetActive(true);
            }
        }
    }

    //--------------------------------------------------------------------
    // 無効化処理
    //--------------------------------------------------------------------
    private void OnDisable()
    {
        if (m_created && m_renderTarget)
        {
            if (m_renderTarget.activeSelf == true)
            {
                m_renderTarget.SetActive(false);
            }
        }

        // The object is hidden before the texture it renders into is released.
        DestroyTexture();
    }


    //--------------------------------------------------------------------
    // モノビヘイビア解放処理
    //--------------------------------------------------------------------
    private void OnDestroy()
    {
        // 自身が生成したモデルの解放
        DeleteModel();
    
        // 自身が生成したカメラ等の解放処理
        DestroyCamera();
    }


    //--------------------------------------------------------------------
    // フレーム更新
    //--------------------------------------------------------------------
    private void Update()
    {
        SetupEko();

        //--------------------------------------------------
        // Model
        //--------------------------------------------------
        if (m_viewModel != null)
        {
            // モデルがもしも生成されていたら、描画の為にモデルのアップデート
            if (m_created)
            {
                // The second check runs only when the first is false, so at most one of the two
                // flags passed to setActionForm can be true.
                bool weaponChanged = m_viewModel.findWeaponType(10);
                bool charaChanged  = false;
                if (weaponChanged == false)
                {
                    charaChanged = m_viewModel.findWeaponType(13);
                }

                m_viewModel.setActionForm(false,
                                          false,
                                          true,
                                          false,
                                          false,
                                          false,
                                          false,
                                          weaponChanged,
                                          false,
                                          charaChanged);

                // Only an owned model is advanced here. For an attached model this block is
                // skipped, and only UpdateMapBGPosition runs.
                m_viewModel.proceed(RealTime.deltaTime, 100, wrap.JavaSystem.currentTimeMillisStatic(), true);
            }

            UpdateMapBGPosition();
        }

        //--------------------------------------------------
        // RenderingCamera
        //--------------------------------------------------
        
        if (m_camera != null)
        {
            // adjust is 1 on a landscape-shaped screen and H/W otherwise. For example, 1080x1920
            // in portrait gives a field of view of 28*1.778, about 49.8.
            float screenRatio = m_wlResoSettings.NowScreenWidth / (float)m_wlResoSettings.NowScreenHeight;
            float screenRatioYPerX = m_wlResoSettings.NowScreenHeight / (float)m_wlResoSettings.NowScreenWidth;
            float adjust = (m_wlResoSettings.NowScreenHeight < m_wlResoSettings.NowScreenWidth) ? 1 : screenRatioYPerX;

            // Recomputed every frame, replacing the value CreateCamera set.
            m_camera.fieldOfView = m_wlResoSettings.IsPortrait ? 28 * adjust : 28;

            float deltaScaleX = 0;
            float deltaScaleY = 0;

            // Scales the offset along the longer screen axis by the aspect ratio and leaves the
            // other axis at 1.
            if (m_wlResoSettings.NowScreenHeight < m_wlResoSettings.NowScreenWidth)
            {
                deltaScaleX = screenRatio;
                deltaScaleY = 1;
            }
            else
            {
                deltaScaleX = 1;
                deltaScaleY = screenRatioYPerX;

            }

            Vector3 dampP = m_cameraObj.transform.localPosition;

            // A narrow band of ratios, 1.32 to 1.34, gets a fixed offset instead of the scaled
            // one.
            if (m_wlResoSettings.IsPortrait && screenRatioYPerX >= 1.32f && screenRatioYPerX <= 1.34f/*iphone4*/)
            {
                dampP.x = 20f;
                dampP.y = -9.0f;
            }
            else
            {
                // For example, 1080x1920 in portrait gives x=21 and y=4*1.778, about 7.11;
                // 1920x1080 in landscape gives x=4*1.778, about 7.11, and y=0.
                dampP.x = (m_wlResoSettings.IsPortrait ? 21 : 4f) * deltaScaleX;
                dampP.y = (m_wlResoSettings.IsPortrait ? 4f : 0f) * deltaScaleY;
            }
                
            m_cameraObj.transform.localPosition = dampP;

            // Writes z from m_distance after x and y have been set above.
            UpdateCameraMatrix();

            float deltaScale;
                
            if (m_wlResoSettings.NowScreenHeight < m_wlResoSettings.NowScreenWidth)
                deltaScale = screenRatio;
            else
                deltaScale = screenRatioYPerX;

            // Normalises the ratio by 1.66. For example, 16:9 gives 1.778/1.66, about 1.071.
            deltaScale /= 1.66f;

            if (m_wlResoSettings.IsPortrait)
            {
                // At 16:9 in portrait, 182/1.071 is about 169.9, which clamps to 148. In
                // landscape, 90/1.071 is about 84.0, which lies inside 73..120.
                m_cameraBG.orthographicSize = Mathf.Clamp(182f / (deltaScale), 100, 148);
            }
            else
            {
                m_cameraBG.orthographicSize = Mathf.Clamp(90f / (deltaScale), 73, 120);
            }

            dampP = m_cameraBG.transform.localPosition;

            // Uses 100 in portrait or challenge-map mode, otherwise 50/deltaScale, about 46.7 at
            // 16:9.
            dampP.y = m_wlResoSettings.IsPortrait ? 100 : m_iGDS.isChallengeMapMode() ? 100 : 50f / (deltaScale);
            dampP.x = 0;

            m_cameraBG.transform.localPosition = dampP;

            // For example, 0.49/1.071 is about 0.457 at 16:9.
            m_mapBG.transform.localScale = Vector3.one * 0.49f / deltaScale;
        }

        // One-shot request from outside, cleared after use.
        if (m_updateCamera)
        {
            UpdateCameraMatrix();
            m_updateCamera = false;
        }

        // Runs every frame even without a camera, so a loaded model is still positioned and drawn.
        Draw();
    }

    //--------------------------------------------------------------------
    // モデルの取得
    //--------------------------------------------------------------------
    public EKOPlayerCharacter getViewModel()
    {
        return m_viewModel;
    }


    //--------------------------------------------------------------------
    // レンダリング対象モデルを共有モデルのビューにアタッチする
    //--------------------------------------------------------------------
    public bool AttachModel(EKOPlayerCharacter viewModel)
    {
        // DetachModel returns early for an owned model, leaving it for DeleteModel to destroy; an
        // attached model is cleared by DetachModel, and DeleteModel then finds nothing. Either
        // way, the new model starts with m_created false, and the return value is true exactly
        // when viewModel is non-null.
        DetachModel();
        DeleteModel();

        m_viewModel = viewModel;

        return (m_viewModel != null);
    }

    //--------------------------------------------------------------------
    // 共有モデル専用の表示処理を実行させない設定に変更する
    //--------------------------------------------------------------------
    public EKOPlayerCharacter DetachModel()
    {
        // An owned model cannot be handed out; null is returned and all state is left as it is.
        if (m_created)
        {
            return null;
        }

        // Clearing this makes Draw capture the next model's link object.
        m_renderTarget = null;
        EKOPlayerCharacter viewModel = m_viewModel;
        m_viewModel = null;
        return viewModel;
    }

    //--------------------------------------------------------------------
    // モデルの生成
    //--------------------------------------------------------------------
    public bool CreateModel(int modelType, string label)
    {
        // モデルを既に生成しているなら、１回解放してから生成処理
        if (m_viewModel != null)
        {
            // Only an owned model is destroyed; an attached reference is simply dropped.
            if (m_created)
            {
                m_viewModel.destroy();
            }
            m_viewModel = null;
            belmelin.Utilwl3d.systemGC("CCharacterView.createModel");
        }

        // モデルの生成
        m_viewModel = new EKOPlayerCharacter();

        // 非同期読み込みのオブジェクトなら属性を設定する必要があるので
        // 設定していないものなら下記記述で何もしないようにする
        m_viewModel.create();
        // The asynchronous flags are set before createHumanModel so that loading happens in the
        // background.
        m_viewModel.setAsync(true);
        m_viewModel.setAsyncNoWait(true);

        m_iGDS.createHumanModel(m_viewModel,                                          // EKOPlayerCharacter
                                modelType,                                            // UserTypeInfo.UT定数
                                null,                                                 // 装備品指定(無し))
                                GameDataSet.isUseHiResoMode(),                        // 高解像度を読み込むか
                                new wrap.String(label),                               // モデルのラベル(名前)
                                1f,   // モデル全体の拡大
                                1f);  // 身長方向の拡大

        // Set at once even though loading is asynchronous; Draw waits for isModelCreated before
        // touching the model.
        m_created = true;

        return true;
    }

    //--------------------------------------------------------------------
    // モデルの解放
    //--------------------------------------------------------------------
    public void DeleteModel()
    {
        // Cleared whether or not a model exists, so Draw captures anew afterwards.
        m_renderTarget = null;

        if (m_viewModel != null)
        {
            if (m_created)
            {
                m_viewModel.destroy();
                m_created = false;
            }
            m_viewModel = null;
            belmelin.Utilwl3d.systemGC("CCharacterView.deleteModel");
        }
    }

    //--------------------------------------------------------------------
    // 主に描画処理
    //--------------------------------------------------------------------
    private void Draw()    
    {
        SetupEko();

        //----------------------------------------
        // モデル
        //----------------------------------------

        if (m_viewModel != null)
        {
            // モデルが読み込み済みなら
            if (m_viewModel.isModelCreated())
            {
                // 描画許可フラグを立ててもう一回描画
                if (!m_viewModel.isVisible())
                {
                    // Visibility is forced on every frame it is off, once loading has finished.
                    m_viewModel.setVisible(true);
                }

                // モデルのリンクの取得の為の変数
                zalbeRo.LinkModel linkModel = m_viewModel.findLinkModel();
                if (linkModel != null && linkModel.gameObject != null)
                {
                    // モデルがレンダリング対象のオブジェクトが
                    // 描画済みである事を示す状態である事を確認し
                    // まだ描画していなければ表示設定
                    if (m_renderTarget == null)
                    {
                        // Captured once per model, on the first frame the link object exists; any
                        // particle systems that are stopped are started at that moment.
                        m_renderTarget = linkModel.gameObject;
                        ParticleSystem[] particles = linkModel.gameObject.GetComponentsInChildren<ParticleSystem>();
                        foreach (ParticleSystem ps in particles) 
                        {
                            if (ps.isStopped) 
                            {
                                ps.Play();
                            }
                        }
                    }

                    // MonoBehaviourでは無い（設定されていない）モデルなら実行しない
                    if (linkModel.gameObject.GetComponent<ModelBehaviour>() != null && linkModel.gameObject.GetComponent<ModelBehaviour>().GetParam<CharacterParam>() != null)
                    {
                        //環境光の設定
                        linkModel.gameObject.GetComponent<ModelBehaviour>().GetParam<CharacterParam>().disableAmbient = m_disableAmbient;
                    }
                }

                //モデルの描画
                m_world.setIdentity();

                //----------------------------------
                // 向きの設定
                //----------------------------------
                m_world.setRotationZXY(m_rotModel.x, m_rotModel.y, m_rotModel.z);
                //----------------------------------
                // 位置の設定
                //----------------------------------
                Vector3 aPos = new Vector3(-m_posModel.x, m_posModel.y, m_posModel.z) + new Vector3(-m_offset.x, m_offset.y, m_offset.z);

                // x is negated for both terms. For example, m_posModel.x=5 with the default
                // m_offset.x=-10000 gives aPos.x = -5 + 10000 = 9995.
                m_world.setTranslation(aPos.x, aPos.y, aPos.z);
                m_viewModel.getTransform().copyFrom(m_world);
                m_viewModel.draw();
            }
        }


        // RenderTexture.active is pointed at renderTexture before rendering, and rendering happens
        // only when the camera has a target texture.
        if (m_camera != null && m_camera.targetTexture != null)
        {
            RenderTexture.active = renderTexture;
            m_camera.Render();
        }
    }

    //--------------------------------------------------------------------
    // カメラ行列の更新
    //--------------------------------------------------------------------
    public void UpdateCameraMatrix()
    {

        // This is a no-op before Init has created the camera.
        if (m_camera == null)
        {
            return;
        }

        float scale = m_cameraScale;
        float distance = m_distance;
        Vector3 localpos = m_camera.transform.localPosition;
        // Only z changes, so the x and y set by Update or DragCamera are kept.
        m_camera.transform.localPosition = new Vector3(localpos.x, localpos.y, distance);
    }

    /// <summary> カメラのズーム </summary>
    /// <param name="zoom"></param>
    public void ZoomCamera(float zoom)
    {
        // Zooms relative to the current distance.
        ZoomCamera(m_distance, zoom);
    }

    public void ZoomCamera(float distance, float offset)
    {
        // For example, a distance of 100 with offset 20 gives 120, which clamps to 110.
        m_distance = Mathf.Clamp(distance + offset, m_clampDistance.x, m_clampDistance.y);
        UpdateCameraMatrix();
    }

    /// <summary> カメラパン </summary>
    /// <param name="delta"></param>
    public void DragCamera(Vector2 delta)
    {
        // For example, x=12 with delta 5 gives 17, which clamps to 15. The camera objects are
        // dereferenced without checks, so this needs Init to have run.
        m_posCamera.x = Mathf.Clamp(m_posCamera.x + delta.x, m_clampPosCameraMin.x, m_clampPosCameraMax.x);
        m_posCamera.y = Mathf.Clamp(m_posCamera.y + delta.y, m_clampPosCameraMin.y, m_clampPosCameraMax.y);
        // The pivot includes the pan, and the camera's local x and y are set to the pan as well.
        m_cameraAxis.transform.position = m_cameraAxisOffset + m_offset + m_posCamera;
        m_camera.transform.localPosition = new Vector3(m_posCamera.x, m_posCamera.y, m_camera.transform.localPosition.z);
    }

    public void ResetDragCamera()
    {
        // The Vector2 converts to a Vector3 with z equal to 0.
        m_posCamera = new Vector2(0, 0);
        if (m_cameraAxis)
        {
            m_cameraAxis.transform.position = m_cameraAxisOffset + m_offset + m_posCamera;
        }
        if (m_camera)
        {
            m_camera.transform.localPosition = new Vector3(m_posCamera.x, m_posCamera.y, m_camera.transform.localPosition.z);
        }
    }

    //--------------------------------------------------------------------
    public float distance 
    { 
        get { return m_distance; } 
    }
    public float clampDistanceMin
    {
        get { return m_clampDistance.x; } 
    }
    public float clampDistanceMax
    {
        get { return m_clampDistance.y; } 
    }

    /// <summary>
    /// Repeatedly subtracts or adds 360. For example, 350 becomes -10 and -190 becomes 170; exactly
    /// 180 or -180 is returned unchanged.
    /// </summary>
    private float AdjustAngle180(float deg)
    {
        // -180 ～ +180 に調整

        if (deg > 0)
        {
            for(; deg > 180; deg -= 360);
        }
        else if (deg < 0)
        {
            for (; deg < -180; deg += 360);
        }

        return deg;
    }

    /// <summary> 回転 </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void RotateCamera(float x, float y)
    {
        // Unity's object-to-bool conversion makes this true when the target is null or destroyed,
        // so rotation is ignored until Draw has captured the model.
        if (m_renderTarget == false)
        {
            return;
        }

        // eulerAngles reports 0..360, so the angle is normalised before clamping. A pitch of 350
        // becomes -10 and passes the -30..15 clamp; clamped without normalising, it would become
        // 15.
        float xx = m_cameraAxis.transform.localRotation.eulerAngles.x + x;

        xx = AdjustAngle180(xx);
        xx = Mathf.Clamp(xx, m_clampRotateX.x, m_clampRotateX.y);

        float yy = m_cameraAxis.transform.localRotation.eulerAngles.y + y;

        // Yaw is normalised but not clamped, so the camera can orbit fully around.
        yy = AdjustAngle180(yy);

        m_cameraAxis.transform.localRotation = Quaternion.Euler(xx, yy, 0);
    }

    public void ResetCamera()
    {
        // The new distance reaches the camera on the next Update, which calls UpdateCameraMatrix
        // whenever a camera exists; the pan is not reset here.
        m_distance = m_defaultDistance;
        m_cameraAxis.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        m_rotModel = new Vector3(0f, 0f, 0f);
    }

    //--------------------------------------------------------------------
    // 初期化
    //--------------------------------------------------------------------
    public void Init(float baseW, float baseH, ScreenMode screenMode, bool force)
    {
        // m_wlResoSettings comes from Awake.
        float resoScale = m_wlResoSettings.ResoScale;

        // Returns early when nothing has changed, unless the call is forced.
        if (force == false && m_baseW == baseW && m_baseH == baseH && m_resoScale == resoScale && m_screenMode == screenMode)
        {
            return;
        }
        // Destroying the pivot also destroys the background camera and the quad, because they are
        // its children.
        DestroyCamera();

        m_screenMode = screenMode;

        m_baseW = baseW;
        m_baseH = baseH;
        m_resoScale = resoScale;

        // For example, a base of 300x400 at scale 1.5 gives uw=450 and vh=600.
        int uw      = (int)(System.Math.Ceiling(m_baseW   * m_resoScale));
        int vh      = (int)(System.Math.Ceiling(m_baseH   * m_resoScale));
        int vw      = 256;
        int uh      = 256;
        int div     = 1;

        // キャプチャ画像はベースピクセルより大きいかどうか
        if (uw >= m_baseW || vh >= m_baseH)
        {
            // 256 64 32 16
            for (; (m_baseW > vw || m_baseH > vw) && vw < 2048; vw *= 2)
            {
            }

            // The loop above doubles vw from 256 while either base dimension exceeds it, stopping
            // at 2048. For a base of 300x400 this gives 512.
            uh = vw; // テクスチャは大きい方に正方合わせ
        }

        int textureW= vw;
        int textureH= uh;

        // キャプチャ画像は貼り付けられるテクスチャサイズより大きいかどうか
        while ((vw < vh || vw < uw) && vw < 2048)
        {
            // 512 is less than 600, so vw becomes 1024 and div becomes 2; 1024 covers both 450 and
            // 600, so the loop stops.
            vw *= 2; // バイナリ超過
            div *= 2; // テクスチャサイズと貼り付け画像サイズの対閏数
        }

        uh= vw; // 画像は大きい方に正方合わせ

        // Here the texture is 1024x1024; RecreateTexture uses these sizes.
        m_texW = vw;
        m_texH = uh;

        // キャプチャ画像はテクスチャ1ピクセルあたりの要素数の比
        m_cameraScale = ((float)vh / (float)uh);
        // For example, 600/1024 is about 0.586.
        if (m_cameraScale < 0.1f)
        {
            m_cameraScale = 0.1f;
        }

        // For example, the fractions are 450/1024, about 0.439, and 600/1024, about 0.586, giving
        // m_uvRect of about (0.28, 0.207, 0.439, 0.586).
        CreateCamera(vw, uh, (float)uw / (float)vw, (float)vh / (float)uh);
        UpdateCameraMatrix();
    }

	//--------------------------------------------------------------------
	// カメラの生成
	//--------------------------------------------------------------------
	private bool CreateCamera(int width, int height, float uw, float vh)
	{
        //カメラをもし生成済みなら一旦破棄
        DestroyTexture();

        // New objects are built on every call, and DestroyCamera has already removed the previous
        // pivot.
        m_cameraAxis = new GameObject();
        m_cameraAxis.name = "CameraAxis";
        m_cameraAxis.transform.position = m_cameraAxisOffset + m_offset;
        m_cameraAxis.transform.localRotation = new Quaternion(0, 0, 0, 1);
        m_cameraAxis.transform.localScale = new Vector3(1, 1, 1);

        // The camera is rotated 180 degrees in yaw so that it looks back toward the pivot.
        m_cameraObj = GameObject.Instantiate(m_model2DCameraPrefab) as GameObject;
        m_cameraObj.transform.parent = m_cameraAxis.transform;
        m_cameraObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        m_cameraObj.transform.localScale = Vector3.one;

        Vector3 localpos = m_cameraObj.transform.localPosition;
        
        localpos.x = (m_wlResoSettings.IsPortrait ? 18 : 4);
        localpos.y = (m_wlResoSettings.IsPortrait ? 10 : 0);

        m_distance  = m_defaultDistance;
        localpos.z  = m_distance;

        m_cameraObj.transform.localPosition = localpos;

        UpdateCameraMatrix();

		m_camera = m_cameraObj.GetComponent<Camera>();
		m_camera.backgroundColor = m_bgColor;
		m_camera.clearFlags = CameraClearFlags.SolidColor;
		m_camera.nearClipPlane = 1.0f;
		m_camera.farClipPlane = 1000f;
		// Depth 1 draws after the background camera, which has depth 0.
		m_camera.depth = 1f;

        // Centres a rectangle of size uw by vh inside the unit square.
        m_uvRect = new Rect((1f - uw) * 0.5f, (1f - vh) * 0.5f, uw, vh);

        // adjust is 1 on a landscape-shaped screen. At 1080x1920 it is 1+(1.66-1.778)/2, about
        // 0.941, giving a portrait field of view of about 48.9 until Update recomputes it.
        float adjust = (1 + ((m_wlResoSettings.NowScreenHeight < m_wlResoSettings.NowScreenWidth) ? 0 : 1.66f - m_wlResoSettings.NowScreenHeight / (float)m_wlResoSettings.NowScreenWidth)/2);

        m_camera.fieldOfView = m_wlResoSettings.IsPortrait ? 46 / adjust : 28 / adjust;

        // Replaces the SolidColor mode set above, so only depth is cleared and the background
        // camera's image stays visible underneath.
        m_camera.clearFlags = CameraClearFlags.Depth;
        // The XOR toggles the NGUI(3D) bit; if the prefab's mask includes that layer, it is
        // removed. The & 31 keeps the shift in range, since NameToLayer returns -1 for an unknown
        // layer.
        m_camera.cullingMask = m_camera.cullingMask ^ (1 << (LayerMask.NameToLayer("NGUI(3D)") & 31));

        //===============================================================

        m_cameraObjBG = GameObject.Instantiate(m_model2DCameraPrefab) as GameObject;
        m_cameraObjBG.transform.SetParent(m_cameraAxis.transform);

        localpos = m_cameraObjBG.transform.localPosition;
        localpos.y = m_wlResoSettings.IsPortrait ? 80 + 2 : 30 + 2;
        m_cameraObjBG.transform.localPosition = localpos;

        m_cameraObjBG.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        m_cameraObjBG.transform.localScale = new Vector3(1, 1, 1);

        m_cameraBG = m_cameraObjBG.GetComponent<Camera>();
        // Draws only the NGUI(3D) layer, orthographically, first, and without clearing.
        m_cameraBG.clearFlags = CameraClearFlags.Nothing;
        m_cameraBG.nearClipPlane = 1.0f;
        m_cameraBG.farClipPlane = 1000f;
        m_cameraBG.depth = 0f;
        m_cameraBG.orthographic = true;
        m_cameraBG.cullingMask = 1 << LayerMask.NameToLayer("NGUI(3D)");
        m_cameraBG.name += "(BG)";
        m_cameraBG.enabled = true;

        float deltaScale = 1.66f;

        if (m_wlResoSettings.NowScreenHeight < m_wlResoSettings.NowScreenWidth)
        {
            deltaScale = m_wlResoSettings.NowScreenWidth / (float)m_wlResoSettings.NowScreenHeight;
        }
        else
        {
            deltaScale = m_wlResoSettings.NowScreenHeight / (float)m_wlResoSettings.NowScreenWidth;
        }

        deltaScale /= 1.66f;

        // An initial size only; Update replaces it every frame with a clamped value.
        m_cameraBG.orthographicSize = 90 / deltaScale;

        // キャラ選択背景CG表示
        m_quadBG = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/ekoNGUI/CharaSel/CharaSelectBG"));
        m_quadBG.transform.SetParent(m_cameraAxis.transform);
        m_quadBG.transform.localPosition = new Vector3(0, 100, -170);
        m_quadBG.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        m_quadBG.transform.localScale = Vector3.one;
        m_bgControl = m_quadBG.GetComponent<CharaSelectBGControl>();

        // The prefab must have children named BackGround, with a MeshRenderer, and Particles, or
        // these lookups fail.
        GameObject cameraCG = ((UnityEngine.Component)(m_quadBG.transform.Find("BackGround")).GetComponent<MeshRenderer>()).gameObject;
        // For example, a resolution scale of 1.5 clamps to 3, giving a scale of 300.
        m_bgControl.m_mapQuad.transform.localScale = Vector3.one * (100 * Mathf.Clamp(m_resoScale, 3, 4));

        m_mapBG = m_bgControl.m_map;
        m_mapBGPosition.Clear();
        // Index 0 is the portrait position and index 1 the landscape position, matching
        // m_orientation.
        m_mapBGPosition.Add(m_bgControl.m_mapPositions[0].localPosition);
        m_mapBGPosition.Add(m_bgControl.m_mapPositions[1].localPosition);
        cameraCG = ((UnityEngine.Component)m_quadBG.transform.Find("Particles")).gameObject;
        
        m_posEffectPos[0] = m_bgControl.m_effectPositions[0].localPosition;
        m_posEffectPos[1] = m_bgControl.m_effectPositions[1].localPosition;

        m_effect[0] = m_bgControl.m_effects[0];
        m_effect[1] = m_bgControl.m_effects[1];

        m_aura = m_bgControl.m_auraObject;

        if (m_wlResoSettings.IsPortrait)
        {
            m_orientation = 0;
        }
        else
        {
            m_orientation = 1;
        }

        // Each effect starts at its own stored position; UpdateMapBGPosition then moves the active
        // one to the position for the current orientation.
        m_effect[0].transform.localPosition = m_posEffectPos[0];
        m_effect[1].transform.localPosition = m_posEffectPos[1];

        

        UpdateMapBGPosition();

        return true;
	}

    /// <summary>
    /// Called at the end of CreateCamera and from Update on every frame that a model is set.
    /// </summary>
    public void UpdateMapBGPosition()
    {
        if (m_wlResoSettings.IsPortrait)
        {
            m_orientation = 0;
        }
        else
        {
            m_orientation = 1;
        }

        if (m_mapBG != null)
        {
            float screenRatio       = m_wlResoSettings.NowScreenWidth / (float)m_wlResoSettings.NowScreenHeight;
            float screenRatioYPerX  = m_wlResoSettings.NowScreenHeight / (float)m_wlResoSettings.NowScreenWidth;

            float deltaScaleX = 0;
            float deltaScaleY = 0;

            // Both branches use 1, so the stored position is applied unchanged.
            if (m_wlResoSettings.NowScreenHeight < m_wlResoSettings.NowScreenWidth)
            {
                deltaScaleX = 1;
                deltaScaleY = 1;
            }
            else
            {
                deltaScaleX = 1;
                deltaScaleY = 1;
            }

            var pos = m_mapBGPosition[m_orientation];
            pos.x *= deltaScaleX;
            pos.y *= deltaScaleY;
            m_mapBG.transform.localPosition = pos;
        }

        if (m_effect != null)
        {
            // Picks effect 1 in challenge-map mode and 0 otherwise, shows it and hides the other;
            // nothing changes if the chosen slot is null.
            if (m_effect[(!m_iGDS.isChallengeMapMode()) ? 0 : 1] != null)
            {
                m_effect[(!m_iGDS.isChallengeMapMode()) ? 0 : 1].transform.localPosition = m_posEffectPos[m_orientation];
                m_effect[(!m_iGDS.isChallengeMapMode()) ? 0 : 1].SetActive(true);
                m_effect[(m_iGDS.isChallengeMapMode()) ? 0 : 1].SetActive(false);
            }
        }
    }

    public void UpdateBackground()
    {
        if (m_bgControl != null)
        {
            // Material 0 is used normally and material 1 in challenge-map mode.
            m_bgControl.m_mapQuad.GetComponent<MeshRenderer>().material = m_bgControl.m_bgMaterials[(!m_iGDS.isChallengeMapMode()) ? 0 : 1];
        }
    }


    public void EnableMapBG(bool f)
    {
        if (m_mapBG != null)
        {
            m_mapBG.gameObject.SetActive(f);
        }
    }


    //====================================================================
    // カメラの on/off 設定
    //====================================================================
    public bool Enable
    {
        // Reports false and ignores writes until Init has created the camera.
        get { return m_camera != null && m_camera.enabled; }
        set { if (m_camera != null) m_camera.enabled = value; }
    }

    //====================================================================
    // カメラの解放
    //====================================================================
    private void DestroyCamera()
    {
        // m_cameraBG, m_quadBG and m_mapBG are not cleared here; the next CreateCamera reassigns
        // them.
        if (m_cameraObj != null)
        {
            m_camera = null;
            GameObject.DestroyObject(m_cameraObj);
            m_cameraObj = null;
        }
        if (m_cameraAxis != null)
        {
            GameObject.DestroyObject(m_cameraAxis);
            m_cameraAxis = null;
        }
        if (renderTexture != null)
        {
            // RenderTexture.active is detached before the texture is destroyed.
            if (RenderTexture.active == renderTexture)
            {
                RenderTexture.active = null;
            }
            GameObject.DestroyObject(renderTexture);
            renderTexture = null;
        }
    }

    //--------------------------------------------------------------------
    // テクスチャの解放
    //--------------------------------------------------------------------
	private void DestroyTexture()
	{
        if (m_camera != null)
        {
        }

        if (renderTexture != null)
        {
            if (RenderTexture.active == renderTexture)
            {
                RenderTexture.active = null;
            }
            GameObject.DestroyObject(renderTexture);
            renderTexture = null;
        }
	}

    //--------------------------------------------------------------------
    // テクスチャの再生成
    //--------------------------------------------------------------------
	private void RecreateTexture()
	{
		// Needs Init to have created the camera and set m_texW and m_texH.
		if (m_camera != null)
		{
			DestroyTexture();

            // The texture has a 32-bit depth buffer, ARGB32 colour, point filtering and no
            // mipmaps.
            renderTexture = new RenderTexture(m_texW, m_texH, 32, RenderTextureFormat.ARGB32);
            renderTexture.name = "RenderingModelTexture";
            renderTexture.filterMode = FilterMode.Point;
            renderTexture.generateMips = false;
            renderTexture.useMipMap = false;
            renderTexture.wrapMode = TextureWrapMode.Repeat;
            // テクスチャに結果を生成する Camera ターゲットを作成
			renderTexture.Create();
        }
    }

    //--------------------------------------------------------------------
    // モーションの変更                                      
    //--------------------------------------------------------------------
    public void ChangeCharaMotion(int dir)
    {
        // m_viewModel is passed as it stands, so it may be null when no model is set; the callback
        // fires after the change.
        m_charaChangeMotion.changeCharaMotion(m_viewModel, dir);

        if (onChangeCharaMotion != null)
        {
            onChangeCharaMotion();
        }
    }

    //--------------------------------------------------------------------
    // 表示するモデルのオフセットの変更
    //--------------------------------------------------------------------
    public void ChangeOffset(Vector3 offset)
    {
        // Returns early on an unchanged offset. Draw reads m_offset every frame, so the model
        // follows on the next frame.
        if (m_offset == offset)
        {
            return;
        }

        m_offset = offset;
        if (m_cameraAxis)
        {
            // The pivot is set without the pan m_posCamera that DragCamera adds.
            m_cameraAxis.transform.position = m_cameraAxisOffset + m_offset;
        }
    }
}

/*
 * Renders one character model into an off-screen square render texture through its own orbiting
 * camera, for display in the UI. Init works out a power-of-two texture size from the base size and
 * resolution scale, then builds a camera rig: a "CameraAxis" object with the camera as its child.
 * CreateModel or AttachModel supplies the model. Each Update advances the model's animation,
 * applies any pending camera change and calls Draw, which places the model and renders the camera
 * into the texture. Zoom, drag and rotate calls move the rig within the clamp ranges held in the
 * public fields.
 */
using System;
using UnityEngine;
using misaRex;
using eko3DEngine;
using zalbeRo;
using belmelin;

public class CharaViewRender : MonoBehaviour
{
    public Color m_bgColor = new Color(0, 0, 0, 0);
    /// <summary>
    /// Allowed pitch range in degrees for RotateCamera, applied after the angle is brought into
    /// -180..180.
    /// </summary>
    public Vector2 m_clampRotateX = new Vector2(-30, 15);

    /// <summary>
    /// Added to m_offset and the drag pan to give the world position of the camera axis.
    /// </summary>
    public Vector3 m_cameraAxisOffset = new Vector3(0, 25, 0);
    /// <summary>
    /// Min and max for the stored distance; ZoomCamera clamps to this range.
    /// </summary>
    public Vector2 m_clampDistance = new Vector2(40, 110);
    public Vector2 m_clampPosCameraMin = new Vector2(-15, -15);
    public Vector2 m_clampPosCameraMax = new Vector2(15, 10);
    public float m_defaultDistance = 75;

    private float m_distance = 75;

    /// <summary>
    /// Shared world offset for the view. It is added to the camera axis position, and with x
    /// negated it is added to the model translation in Draw.
    /// </summary>
    [SerializeField]
    private Vector3 m_offset = new Vector3(-10000, -10000, 0);

    /// <summary>
    /// Centred sub-rectangle of the texture that holds the image, set by CreateCamera.
    /// </summary>
    public Rect m_uvRect = new Rect(0, 0, 1, 1);
    /// <summary>
    /// Set by Init to height / texture size, with a minimum of 0.1; UpdateCameraMatrix turns it
    /// into extra camera distance.
    /// </summary>
    public float m_cameraScale = 1;

    private WLResolutionSettings m_wlResoSettings;

    [SerializeField]
    private GameObject m_model2DCameraPrefab;

    private GameObject m_cameraObj;
    private Camera m_camera;
    private GameObject m_cameraAxis;

    /// <summary>
    /// Reused each Draw to build the model's world transform.
    /// </summary>
    private Matrix m_world = new Matrix();
    public Vector3 m_posModel = new Vector3(0, 0, 0);
    public Vector3 m_rotModel = new Vector3(0, 0, 0);
    public Vector3 m_posCamera = new Vector3(0, 0, 0);

    public bool m_disableAmbient = true;

    public RenderTexture renderTexture { get; private set; }

    InstanceManager im = InstanceManager.getInstance();
    CharaChangeMotion m_charaChangeMotion;

    /// <summary>
    /// Fetches the game data set from the instance manager once and caches it. It does nothing
    /// while the scene named "TestKagami" is active, so CreateModel needs an earlier call made
    /// outside that scene.
    /// </summary>
    void SetupEko()
    {
        // 既にセットアップ済みならなにもしない
        if (m_iGDS != null)
        {
            return;
        }

        // テストシーンではまだ何もしない.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TestKagami")
        {
            return;
        }

        m_iGDS = (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
    }

    /// <summary>
    /// The resolution settings fetched here are read by Init, so Init has to run after Awake.
    /// </summary>
    void Awake()
    {
        m_wlResoSettings = WLUITools.FindResolutionSettings();
        m_charaChangeMotion = new CharaChangeMotion();

        // Setup Camera
        m_distance = m_defaultDistance;
    }

    void Start()
    {
        this.SetupEko();
    }

    /// <summary>
    /// RecreateTexture does nothing until Init has made a camera. After that it restores the
    /// texture that OnDisable destroyed, at the stored m_texW x m_texH size.
    /// </summary>
    void OnEnable()
    {
        RecreateTexture();

        if (m_created && this.m_renderTarget != null && !this.m_renderTarget.activeSelf)
        {
            this.m_renderTarget.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the model's object and frees the texture while disabled; OnEnable reverses both.
    /// </summary>
    void OnDisable()
    {
        if (m_created && this.m_renderTarget != null && this.m_renderTarget.activeSelf)
        {
            this.m_renderTarget.SetActive(false);
        }

        DestroyTexture();
    }

    void OnDestroy()
    {
        DeleteModel();
        DestroyCamera();
    }

    /// <summary>
    /// 毎フレーム呼ばれないときはOnGUI内で呼び出すこと.
    /// </summary>
    void Update()
    {
        this.SetupEko();
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TestKagami")
        {
            return;
        }

        if (m_viewModel != null && m_created)
        {
            // Looks up weapon type 10 (shield). Type 13 is checked only when there is no shield,
            // so at most one of the two flags is true.
            bool isWeapon = m_viewModel.findWeaponType(10); //盾
            bool isWeaponEquipped = false;
            if (!isWeapon)
                isWeaponEquipped = m_viewModel.findWeaponType(13);

            // Forces only the walk flag. The arm flag and the final equip flag come from the two
            // weapon checks above.
            m_viewModel.setActionForm(
                false, //_forceQuick
                false,
                true, // _forceWalk
                false,
                false, //_forceUnarmed
                false, //_forceRun
                false, //_forceSneak
                isWeapon, //_forceArm
                false,
                isWeaponEquipped    // equip.
                );
            m_viewModel.proceed(RealTime.deltaTime, 100, wrap.JavaSystem.currentTimeMillisStatic(), true);
        }
        // A pending camera change is applied once and the flag is cleared, so setting
        // m_updateCamera gives a single refresh.
        if (m_updateCamera)
        {
            UpdateCameraMatrix();
            m_updateCamera = false;
        }

        Draw();
    }

    public EKOPlayerCharacter getViewModel()
    {
        return m_viewModel;
    }

    /// <summary>
    /// Releases whatever model is held, destroying it if it was made by CreateModel, before taking
    /// the new one. Returns whether a model is now held.
    /// </summary>
    public bool AttachModel(EKOPlayerCharacter viewModel)
    {
        DetachModel();
        DeleteModel();
        m_viewModel = viewModel;

        return (m_viewModel != null);
    }

    /// <summary>
    /// Returns null and keeps the model when it was made by CreateModel. Otherwise it hands back
    /// the attached model without destroying it and clears m_renderTarget.
    /// </summary>
    public EKOPlayerCharacter DetachModel()
    {
        if (m_created)
        {
            return null;
        }

        m_renderTarget = null;

        EKOPlayerCharacter viewModel = m_viewModel;
        m_viewModel = null;
        return viewModel;
    }

    /// <summary>
    /// Destroys any model it owns, then creates a new one with async loading through the cached
    /// game data set. It always returns true; the model may still be loading, which Draw checks
    /// with isModelCreated.
    /// </summary>
    public bool CreateModel(int modelType, string label)
    {
        if (m_viewModel != null)
        {
            if (m_created)
            {
                m_viewModel.destroy();
            }
            m_viewModel = null;
            Utilwl3d.systemGC("CCharacterView.createModel");
        }

        {
            m_viewModel = new EKOPlayerCharacter();
            m_viewModel.create();
            m_viewModel.setAsync(true);
            m_viewModel.setAsyncNoWait(true);
            m_iGDS.createHumanModel(m_viewModel, modelType, null, GameDataSet.isUseHiResoMode(), new wrap.String(label), 1, 1);
        }

        m_created = true;

        return true;
    }

    /// <summary>
    /// Destroys the model only if it was made by CreateModel; an attached model is just released.
    /// </summary>
    public void DeleteModel()
    {
        m_renderTarget = null;

        if (m_viewModel != null)
        {
            if (m_created)
            {
                m_viewModel.destroy();
                m_created = false;
            }
            m_viewModel = null;
            Utilwl3d.systemGC("CCharacterView.deleteModel");
        }
    }

    /// <summary>
    /// Positions and draws the model once it is loaded, then renders the camera into renderTexture
    /// when both exist.
    /// </summary>
    void Draw()
    {
        SetupEko();

        if (m_viewModel != null && m_viewModel.isModelCreated())
        {
            if (!m_viewModel.isVisible())
            {
                m_viewModel.setVisible(true);
            }

            LinkModel lm = m_viewModel.findLinkModel();
            if (lm != null && lm.gameObject != null)
            {
                // The model's object is captured on the first frame it is found. Any stopped
                // particle systems under it are started then, and only then.
                if (m_renderTarget == null)
                {
                    m_renderTarget = lm.gameObject;

                    var ps = lm.gameObject.GetComponentsInChildren<ParticleSystem>();

                    foreach (var p in ps)
                    {
                        if (p.isStopped)
                        {
                            p.Play();
                        }
                    }
                }

                if (lm.gameObject.GetComponent<ModelBehaviour>() != null &&
                    lm.gameObject.GetComponent<ModelBehaviour>().GetParam<CharacterParam>() != null)
                {
                    lm.gameObject.GetComponent<ModelBehaviour>().GetParam<CharacterParam>().disableAmbient = m_disableAmbient;
                }
            }

            // Rotation is applied first, then translation. With the default offset and a zero
            // model position, the translation is (10000, -10000, 0).
            m_world.setIdentity();
            m_world.setRotationZXY(m_rotModel.x, m_rotModel.y, m_rotModel.z);

            Vector3 pos = new Vector3(
                -m_posModel.x,
                m_posModel.y,
                m_posModel.z
                ) + new Vector3(
                    -m_offset.x,
                    m_offset.y,
                    m_offset.z
                    );
            m_world.setTranslation(pos.x, pos.y, pos.z);
            m_viewModel.getTransform().copyFrom(m_world);
            m_viewModel.draw();
        }

        if (m_camera != null && m_camera.targetTexture != null)
        {
            RenderTexture.active = renderTexture;
            this.m_camera.Render();
        }
    }

    /// <summary>
    /// Moves the camera along its local z to the stored distance, corrected by m_cameraScale. For
    /// example, scale 0.5 gives 1/0.5 - 1 = 1, so a distance of 75 becomes 150. Scale 0.9375 gives
    /// 0.0667, which is raised to 0.1, so 75 becomes 82.5. Any scale other than 1 adds at least
    /// 10%.
    /// </summary>
    public void UpdateCameraMatrix()
    {
        if (m_camera == null)
        {
            return;
        }

        float cameraFactor = m_cameraScale;
        float distance = m_distance;

        // ズーム補整.
        if (cameraFactor != 1)
        {
            cameraFactor = 1 / cameraFactor;
            cameraFactor--; // 0を基準にする.
            if (cameraFactor < 0.1f)
            {
                cameraFactor = 0.1f;
            }
            float offset = distance * cameraFactor;
            distance += offset;
        }

        Vector3 localPos = m_camera.transform.localPosition;
        m_camera.transform.localPosition = new Vector3(localPos.x, localPos.y, distance);
    }

    public void ZoomCamera(float zoom)
    {
        ZoomCamera(m_distance, zoom);
    }

    /// <summary>
    /// Stores the clamped, uncorrected distance. For example, 100 + 20 becomes 110 with the default
    /// clamp. UpdateCameraMatrix then applies the scale correction to the camera itself.
    /// </summary>
    public void ZoomCamera(float distance, float offset)
    {
        m_distance = Mathf.Clamp(distance + offset, m_clampDistance.x, m_clampDistance.y);

        UpdateCameraMatrix();
    }

    /// <summary>
    /// Pans by clamping the pan offset to its min/max box. The new pan is applied both to the axis
    /// world position and to the camera's local x/y, and camera z is kept.
    /// </summary>
    public void DragCamera(Vector2 delta)
    {
        m_posCamera.x = Mathf.Clamp(m_posCamera.x + delta.x, m_clampPosCameraMin.x, m_clampPosCameraMax.x);
        m_posCamera.y = Mathf.Clamp(m_posCamera.y + delta.y, m_clampPosCameraMin.y, m_clampPosCameraMax.y);

        m_cameraAxis.transform.position = m_cameraAxisOffset + m_offset + m_posCamera;
        m_camera.transform.localPosition = new Vector3(m_posCamera.x, m_posCamera.y, m_camera.transform.localPosition.z);
    }

    public void ResetDragCamera()
    {
        // Vector2 converts to Vector3 with z = 0, so the pan is fully cleared.
        m_posCamera = new Vector2(0, 0);

        if (m_cameraAxis != null)
        {
            m_cameraAxis.transform.position = m_cameraAxisOffset + m_offset + m_posCamera;
        }

        if (m_camera != null)
        {
            m_camera.transform.localPosition = new Vector3(m_posCamera.x, m_posCamera.y, m_camera.transform.localPosition.z);
        }
    }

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
    /// Brings an angle into -180..180. For example, 350 becomes -10 and -200 becomes 160.
    /// </summary>
    float AdjustAngle180(float deg)
    {
        if (deg > 0)
        {
            while (deg > 180)
            {
                deg -= 360;
            }
        }
        else if (deg < 0)
        {
            while (deg < -180)
            {
                deg += 360;
            }
        }
        return deg;
    }

    /// <summary>
    /// Does nothing until Draw has found the model's object. Euler angles come back in 0..360, so
    /// they are wrapped before clamping. For example, a pitch of 350 plus -5 gives 345, which wraps
    /// to -15 and stays inside the default -30..15.
    /// </summary>
    public void RotateCamera(float x, float y)
    {
        if (!this.m_renderTarget)
        {
            return;
        }
        float radX = m_cameraAxis.transform.localRotation.eulerAngles.x + x;
        radX = AdjustAngle180(radX);
        radX = Mathf.Clamp(radX, m_clampRotateX.x, m_clampRotateX.y);
        float radY = m_cameraAxis.transform.localRotation.eulerAngles.y + y;
        radY = AdjustAngle180(radY);
        m_cameraAxis.transform.localRotation = Quaternion.Euler(radX, radY, 0);
    }

    /// <summary>
    /// Resets distance, orbit and model rotation. The distance reaches the camera on the next
    /// UpdateCameraMatrix call.
    /// </summary>
    public void ResetCamera()
    {
        m_distance = m_defaultDistance;
        m_cameraAxis.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        m_rotModel = new Vector3(0, 0, 0);
    }

    private EKOPlayerCharacter m_viewModel;
    /// <summary>
    /// True only for a model made by CreateModel; only such models are destroyed here.
    /// </summary>
    private bool m_created;
    private GameObject m_renderTarget;

    public bool m_updateCamera;

    public enum ScreenMode
    {
        NONE,
        PORTRAIT,
        LANDSCAPE,
        AUTO,
    }

    public ScreenMode m_screenMode;
    public float m_baseW;
    public float m_baseH;
    public int m_texW;
    public int m_texH;
    public float m_resoScale;

    // Resに画面をリサイズした時の画面サイズです.
    public void Init(float baseW, float baseH, ScreenMode screenMode, bool force)
    {
        float resoScale = m_wlResoSettings.ResoScale;

        if (!force)
        {
            if (m_baseW == baseW &&
                m_baseH == baseH &&
                m_resoScale == resoScale &&
                m_screenMode == screenMode)
            {
                return;
            }
        }

        DestroyCamera();
        m_screenMode = screenMode;
        m_baseW = baseW;
        m_baseH = baseH;
        m_resoScale = resoScale;

        // リソースを元に描画サイズを決めます.
        int width = (int)Math.Ceiling(m_baseW * m_resoScale);
        int height = (int)Math.Ceiling(m_baseH * m_resoScale);

        // 2の乗数にする.
        // ただし、2の乗数で出来た後の数値よりは大きくなると崩れるので下に寄せます.
        {
            int w = 256, h = 256;

            // When the scaled size reaches the base size, the texture grows to fit the base size.
            // For example, 640x960 at scale 1: 256 → 512 → 1024.
            if (width >= m_baseW || height >= m_baseH)
            {
                while ((m_baseW > w || m_baseH > w) && w < 2048) { w *= 2; }

                h = w;
            }

            // Doubles until the texture holds the scaled size, capped at 2048. For example,
            // 640x960 at scale 0.5 gives 320x480, which skips the block above and ends at 512. The
            // texture is always square.
            while ((w < height || w < width) && w < 2048)
            {
                w *= 2;
            }

            h = w;

            m_texW = w;
            m_texH = h;
        }

        {
            // In the 512 example, height 480 gives 0.9375. The UV rect then becomes x 0.1875, y
            // 0.03125, width 0.625, height 0.9375.
            m_cameraScale = ((float)height / (float)m_texH);
            if (m_cameraScale < 0.1f)
            {
                m_cameraScale = 0.1f;
            }

            CreateCamera(m_texW, m_texH,
                        ((float)width / (float)m_texW),
                        ((float)height / (float)m_texH));
            UpdateCameraMatrix();
        }
    }

    /// <summary>
    /// The camera sits at local z = distance under the axis, turned 180° to face it, so rotating
    /// the axis orbits the camera around the view. Aspect 1 matches the square texture.
    /// </summary>
    bool CreateCamera(int width, int height, float uw, float vh)
    {
        DestroyTexture();

        renderTexture = new RenderTexture(width, height, 32, RenderTextureFormat.ARGB32);
        renderTexture.name = "RenderingModelTexture";
        renderTexture.filterMode = FilterMode.Point;
        renderTexture.Create();

        m_cameraAxis = new GameObject();
        m_cameraAxis.name = "CameraAxis";
        m_cameraAxis.transform.position = m_cameraAxisOffset + m_offset;
        m_cameraAxis.transform.localRotation = new Quaternion(0, 0, 0, 1);
        m_cameraAxis.transform.localScale = new Vector3(1, 1, 1);

        m_cameraObj = GameObject.Instantiate(m_model2DCameraPrefab);
        m_cameraObj.transform.parent = m_cameraAxis.transform;
        m_cameraObj.transform.localPosition = new Vector3(0, 0, m_distance);
        m_cameraObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        m_cameraObj.transform.localScale = new Vector3(1, 1, 1);

        m_camera = m_cameraObj.GetComponent<Camera>();
        m_camera.backgroundColor = m_bgColor;
        m_camera.aspect = 1;
        m_camera.targetTexture = renderTexture;
        m_camera.clearFlags = CameraClearFlags.SolidColor;

        m_camera.nearClipPlane = 1;
        m_camera.farClipPlane = 1000;

        // Centres the used width uw and height vh inside the texture.
        m_uvRect = new Rect((1 - uw) * 0.5f, (1 - vh) * 0.5f, uw, vh);
        return true;
    }

    public bool Enable
    {
        get { return m_camera != null && m_camera.enabled; }
        set { if (m_camera != null) { m_camera.enabled = value; } }
    }

    /// <summary>
    /// Clears RenderTexture.active before destroying the texture, so no active reference to it is
    /// left behind.
    /// </summary>
    void DestroyCamera()
    {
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
            if (RenderTexture.active == renderTexture)
            {
                RenderTexture.active = null;
            }
            GameObject.DestroyObject(renderTexture);
            renderTexture = null;
        }
    }

    /// <summary>
    /// Detaches the texture from the camera before destroying it, so the camera is left with no
    /// target rather than a destroyed one.
    /// </summary>
    void DestroyTexture()
    {
        if (m_camera != null)
        {
            m_camera.targetTexture = null;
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

    void RecreateTexture()
    {
        if (m_camera != null)
        {
            DestroyTexture();

            renderTexture = new RenderTexture(m_texW, m_texH, 32, RenderTextureFormat.ARGB32);
            renderTexture.name = "RenderingModelTexture";
            renderTexture.filterMode = FilterMode.Point;
            renderTexture.Create();

            // CameraのtargetTextureを設定.
            m_camera.targetTexture = renderTexture;
        }
    }

    /// <summary>
    /// Changes the motion of the current model through the helper in the given direction, then
    /// notifies any listener.
    /// </summary>
    public void ChangeCharaMotion(int dir)
    {
        m_charaChangeMotion.changeCharaMotion(m_viewModel, dir);
        if (onChangeCharaMotion != null)
        {
            onChangeCharaMotion.Invoke();
        }
    }

    public delegate void ChangeCharaMotionDelegate();
    public ChangeCharaMotionDelegate onChangeCharaMotion;

    private GameDataSet m_iGDS;

    /// <summary>
    /// Moves the camera axis to the new offset straight away. The model picks it up on the next
    /// Draw.
    /// </summary>
    public void ChangeOffset(Vector3 offset)
    {
        if (m_offset == offset)
        {
            return;
        }

        m_offset = offset;

        if (m_cameraAxis != null)
        {
            m_cameraAxis.transform.position = m_cameraAxisOffset + m_offset;
        }
    }
}

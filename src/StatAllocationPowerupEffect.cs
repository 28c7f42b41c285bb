/*
 * Drives camera-attached particle and animation effects: two orientation-specific power-up
 * animations, each followed by a short burst, plus two standalone effects started and stopped on
 * demand. Start records the base position and builds the power-up objects. PlayPowerUpEffect picks
 * the landscape or portrait object, aims its tween at a target point derived from the character
 * view camera, and starts the animation. An animation event near the clip's end calls
 * OnTrigger047, after which Update advances m_stepEffect until StopEffect resets everything.
 * SetOtherCamera supplies the radar chart and character view cameras that the play methods read.
 */
using UnityEngine;
using System;

public class StatAllocationPowerupEffect : MonoBehaviour {
    public GameObject m_prefabEffect044;
    public GameObject m_prefabEffect045;
    public GameObject m_prefabEffect046;
    public GameObject m_prefabEffect047;
    public GameObject m_prefabEffectPowerupH;
    public GameObject m_prefabEffectPowerupV;
    public GameObject m_objTweenPowerup;
    public Camera m_camera;
    /// <summary>
    /// Local position the effects are measured from; Start takes it from this transform and
    /// SetBasePointObject replaces its x and y.
    /// </summary>
    private Vector3 m_basePoint = new Vector3();
    private float m_baseOrthographicSize = 1.0f;

    private Camera m_cameraRadarChart;
    private Camera m_cameraCharaView;

    private GameObject m_objLanscape = null;
    private GameObject m_objPortrait = null;
    
    // エフェクトNo.47用
    private GameObject m_objEffect047;
    /// <summary>
    /// Seconds since OnTrigger047 started the burst; UpdatePowerUpEffect cuts emission after 0.1 s
    /// and stops everything after 1.0 s.
    /// </summary>
    private float m_timeEffect047;

    /// <summary>
    /// 0 = idle, 1 = power-up animation playing and waiting for its event, 2 = follow-up burst
    /// running on its timer.
    /// </summary>
    private int m_stepEffect = 0;

    /// <summary>
    /// Animation of the power-up object now playing; it is cleared when the clip finishes or on
    /// StopEffect, and step 1 treats a null value as the end of the effect.
    /// </summary>
    private Animation m_animation = null;
    private TweenPosition m_tweenPosition = null;

    private GameObject m_objEffect044 = null;

    private GameObject m_objEffect045 = null;

    private GameObject m_basePointObject;
    /// <summary>
    /// Empty markers parented to the camera, one per orientation, marking where the power-up
    /// animation lands; their local x (landscape) or y (portrait) is compared against the base
    /// point.
    /// </summary>
    private GameObject m_targetPointObjectH = null;
    private GameObject m_targetPointObjectV = null;

    /// <summary>
    /// Each marker's offset from the base point when its prefab was built, so later positions can
    /// be expressed as a change from that layout.
    /// </summary>
    private float m_baseDistanceH = 0.0f;
    private float m_baseDistanceV = 0.0f;

    // ready判定
    private bool m_init = false;

    /// <summary>
    /// Orientation seen on the previous frame; Update compares against it to detect rotation.
    /// </summary>
    private bool m_isLanscape = false;

    // Use this for initialization
    void Start() {
        m_isLanscape = (Screen.width > Screen.height);
        
        m_basePointObject = this.gameObject;
        // m_basePoint has to be set before InitEffect, because makeEffectPowerup measures the
        // marker offsets against it.
        m_basePoint = transform.localPosition;
        
        m_baseOrthographicSize = m_camera.orthographicSize;

        InitEffect();

        m_init = true;
    }

    /// <summary>
    /// Instantiates a power-up prefab under the tween object and hooks its animation to
    /// OnTrigger047. It puts a copy of the particle prefab on every child whose name contains
    /// target_0 and turns any chr_target child into a camera-space marker for the given
    /// orientation. Returns null when no prefab is assigned.
    /// </summary>
    GameObject makeEffectPowerup(GameObject prefab, GameObject prefabParticle, bool isLanscape) {
        if (! prefab) {
            return null;
        }

        // エフェクト生成
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        obj.transform.parent = m_objTweenPowerup.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;

        // AnimationFunc(用エフェクトNo.47用)を追加
        Animation animation = obj.GetComponent<Animation>();
        if (animation) {
            StatAllocationAnimationFunc func = obj.AddComponent<StatAllocationAnimationFunc>();
            func.m_action = this.OnTrigger047;

            AnimationEvent animEvent = new AnimationEvent();
            animEvent.functionName = func.GetAnimationEventFuncName();
            // The event fires 0.35 s before the clip ends, e.g. at 1.65 s for a 2 s clip.
            animEvent.time = animation.clip.length - 0.35f;
            animation.clip.AddEvent(animEvent);
        }

        // パーティクルを配置
        Transform[] trans = obj.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in trans) {
            if (0 <= t.name.IndexOf("target_0")) {
                GameObject particleObj = GameObject.Instantiate(prefabParticle) as GameObject;
                particleObj.transform.parent = t;
                particleObj.transform.localPosition = Vector3.zero;
                particleObj.transform.localRotation = Quaternion.identity;
                particleObj.transform.localScale = Vector3.one;
            }
            else if (0 <= t.name.IndexOf("chr_target")) {
                // The marker is first placed at the child's origin and then reparented to the
                // camera; Unity keeps the world position on reparenting, so its localPosition
                // becomes that point in camera space.
                GameObject targetPointObject = new GameObject();
                targetPointObject.transform.parent = t;
                targetPointObject.transform.localPosition = Vector3.zero;
                targetPointObject.transform.localRotation = Quaternion.identity;
                targetPointObject.transform.localScale = Vector3.one;
                targetPointObject.transform.parent = m_camera.transform;

                if (isLanscape) {
                    targetPointObject.name = "targetPointH";
                    m_targetPointObjectH = targetPointObject;
                    m_baseDistanceH = targetPointObject.transform.localPosition.x - m_basePoint.x;
                }
                else {
                    targetPointObject.name = "targetPointV";
                    m_targetPointObjectV = targetPointObject;
                    m_baseDistanceV = targetPointObject.transform.localPosition.y - m_basePoint.y;
                }
            }
        }

        return obj;
    }

    /// <summary>
    /// Builds both orientation variants hidden, moves them onto this object's layer, and creates
    /// the effect 47 burst hidden at the camera origin; later play calls only toggle and reposition
    /// these instances.
    /// </summary>
    void InitEffect() {
        // effectNo.46
        m_objLanscape = makeEffectPowerup(m_prefabEffectPowerupH, m_prefabEffect046, true);
        m_objLanscape.SetActive(false);

        m_objPortrait = makeEffectPowerup(m_prefabEffectPowerupV, m_prefabEffect046, false);
        m_objPortrait.SetActive(false);

        // The tween sits on the shared parent, so it moves whichever variant is active.
        m_tweenPosition = m_objTweenPowerup.GetComponent<TweenPosition>();

        StatAllocationControl.ChangeLayer(m_objLanscape, this.gameObject.layer);
        StatAllocationControl.ChangeLayer(m_objPortrait, this.gameObject.layer);

        // effect47
        m_objEffect047 = GameObject.Instantiate(m_prefabEffect047) as GameObject;
        m_objEffect047.transform.parent = m_camera.transform;
        m_objEffect047.transform.localPosition = Vector3.zero;
        m_objEffect047.transform.localRotation = Quaternion.identity;
        m_objEffect047.transform.localScale = Vector3.one;
        m_objEffect047.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        bool isLanscape = (Screen.width > Screen.height);
        if (isLanscape != m_isLanscape) {
            // A rotation stops any running effect before the new orientation is recorded, since
            // its targets were computed for the old layout.
            StopEffect();
            m_isLanscape = isLanscape;
        }

        // match other camera.
        if (m_cameraRadarChart) {
            m_camera.orthographicSize = m_cameraRadarChart.orthographicSize;
        }

        UpdatePowerUpEffect();
    }

    void UpdatePowerUpEffect() {
        switch (m_stepEffect) {
        case 0:
            break;
        case 1:
            // m_animation is cleared at the bottom of this method once the clip stops, so if the
            // event never moved the step on, the effect ends on the frame after the clip does.
            if (! m_animation) {
                StopEffect();
                m_stepEffect = 0;
            }
            break;
        case 2:
            if (m_objEffect047) {
                // 0.1 s after the trigger the particle_047b emitter is switched off so its live
                // particles drain; at 1.0 s the whole effect is stopped.
                m_timeEffect047 += Time.deltaTime;
                if (1.0f < m_timeEffect047) {
                    StopEffect();
                    m_stepEffect = 0;
                }
                else if (0.1f < m_timeEffect047) {
                    SetEmissionEnable(m_objEffect047, "particle_047b", false);
                }
            }
            else {
                StopEffect();
                m_stepEffect = 0;
            }
            break;
        }

        // Hides the animated object as soon as its clip finishes; in step 2 this leaves the burst
        // running on its own timer.
        if (m_animation) {
            if (! m_animation.isPlaying) {
                m_animation = null;
                if (m_objLanscape) {
                    m_objLanscape.SetActive(false);
                }
                if (m_objPortrait) {
                    m_objPortrait.SetActive(false);
                }
            }
        }
    }

    void PlayParticleSystem(GameObject obj) {
        if (! obj) {
            return;
        }

        // Stop before Play makes systems that are already running start over.
        ParticleSystem[] pss = obj.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in pss) {
            ps.Stop();
            ps.Play();
        }
    }

    void SetEmissionEnable(GameObject obj, bool flag) {
        if (! obj) {
            return;
        }

        ParticleSystem[] pss = obj.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in pss) {
            // Turning emission off stops new particles but lets live ones finish, unlike
            // deactivating the object.
            ParticleSystem.EmissionModule module = ps.emission;
            module.enabled = flag;
        }
    }

    void SetEmissionEnable(GameObject obj, string targetName, bool flag) {
        if (! obj) {
            return;
        }

        ParticleSystem[] pss = obj.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in pss) {
            // Only systems whose name equals targetName are changed, and every match is changed,
            // not just the first.
            if (ps.name.CompareTo(targetName) == 0) {
                ParticleSystem.EmissionModule module = ps.emission;
                module.enabled = flag;
            }
        }
    }

    /// <summary>
    /// Converts viewport coordinates (0..1, origin bottom-left) into local units of an orthographic
    /// camera centered on the screen: the height spans 2 × orthographicSize and the width that
    /// times the aspect ratio. Example: at 1920×1080 with size 1, x 0.25 and y 0.5 give (-0.25 ×
    /// 3.556, 0) = (-0.889, 0).
    /// </summary>
    Vector2 ViewportToOrthPosition(float x, float y, float orthographicSize) {
        Vector2 result = new Vector2();

        result.x = (-0.5f + x) * (2.0f * Screen.width * orthographicSize/ Screen.height);
        result.y = (-0.5f + y) * (2.0f * orthographicSize);

        return result;
    }

    /// <summary>
    /// Moves the current orientation's marker into the character view. Landscape uses x halfway
    /// across the view's width from the left edge. Portrait uses y halfway between the view's
    /// bottom (rect.y) and the screen top, e.g. rect.y 0.4 gives viewport y 0.7, which is 0.4 ×
    /// size.
    /// </summary>
    void UpdateTargetPoint() {
        bool isLanscape = (Screen.width > Screen.height);

        float orthographicSize = m_camera.orthographicSize;
        float viewportWidth = m_cameraCharaView.rect.width;
        
        if (isLanscape) {
            float d = 0;
            Vector2 orthPos = ViewportToOrthPosition(viewportWidth * 0.5f, 0.5f, orthographicSize);
            d = orthPos.x;

            Vector3 pos = m_targetPointObjectH.transform.localPosition;
            pos.x = d;
            m_targetPointObjectH.transform.localPosition = pos;
        }
        else {
            float d = 0;
            Vector2 orthPos = ViewportToOrthPosition(0.5f, 0.5f + m_cameraCharaView.rect.y * 0.5f, orthographicSize);
            d = orthPos.y;

            Vector3 pos = m_targetPointObjectV.transform.localPosition;
            pos.x = 0;
            pos.y = d;
            m_targetPointObjectV.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Starts the power-up for the current orientation. When the character view camera is set, the
    /// tween end point is the marker's shift from its authored offset and the burst is placed on
    /// the marker. Otherwise this object snaps back to the base point and no tween runs.
    /// </summary>
    public void PlayPowerUpEffect() {
        GameObject obj = null;
        
        bool isUsePosition = false;
        if (m_isLanscape) {
            obj = m_objLanscape;
            if (obj) {
                if (m_cameraCharaView) {
                    float posX = 0;
                    float distance = 0;

                    UpdateTargetPoint();
                    
                    posX = m_targetPointObjectH.transform.localPosition.x;
                    // Example: base x 0, authored offset 1.2, marker now at 2.0 gives distance
                    // 0.8, so the tween ends at x -0.8.
                    distance = (posX - m_basePoint.x) - m_baseDistanceH;
                    
                    m_tweenPosition.to = new Vector3(-distance, 0, 0);
                    
                    if (m_objEffect047) {
                        m_objEffect047.transform.localPosition = m_targetPointObjectH.transform.localPosition;
                    }

                    // 移動座標を使う
                    isUsePosition = true;
                }
                else {
                    transform.localPosition = m_basePoint;
                }
            }
        }
        else {
            obj = m_objPortrait;
            if (obj) {
                if (m_cameraCharaView) {
                    float posY = 0;
                    float distance = 0;

                    UpdateTargetPoint();

                    posY = m_targetPointObjectV.transform.localPosition.y;
                    distance = (posY - m_basePoint.y) - m_baseDistanceV;

                    // Portrait keeps the sign of the shift and adds 0.33 to the end point.
                    m_tweenPosition.to = new Vector3(0, distance + 0.33f, 0);

                    if (m_objEffect047) {
                        m_objEffect047.transform.localPosition = m_targetPointObjectV.transform.localPosition;
                    }

                    // 移動座標を使う
                    isUsePosition = true;
                }
                else {
                    transform.localPosition = m_basePoint;
                }
            }
        }

        if (obj) {
            m_animation = obj.GetComponent<Animation>();
            if (m_animation) {
                m_stepEffect = 1;
                obj.SetActive(true);
                m_animation.Rewind();
                m_animation.Play();

                if (isUsePosition) {
                    // The tween takes as long as the clip, so movement and animation end together.
                    m_tweenPosition.duration = m_animation.clip.length;
                    m_tweenPosition.ResetToBeginning();
                    m_tweenPosition.PlayForward();
                }
            }
            
            if (m_objEffect047) {
                // The burst moves onto the radar chart camera's layer and stays hidden until
                // OnTrigger047 shows it.
                StatAllocationControl.ChangeLayer(m_objEffect047, m_cameraRadarChart.gameObject.layer);
                m_objEffect047.SetActive(false);
            }
        }
    }

    // Powerupエフェクトのパーティクル出現タイミング
    public void OnTrigger047() {
        // Acts only in step 1, so a repeated event does not restart a running burst; resetting the
        // timer starts the 0.1 s / 1.0 s schedule of step 2.
        if (m_stepEffect == 1) {
            m_stepEffect = 2;
            if (m_objEffect047) {
                m_objEffect047.SetActive(true);
                SetEmissionEnable(m_objEffect047, "particle_047b", true);
                PlayParticleSystem(m_objEffect047);
            }

            m_timeEffect047 = 0;
        }
    }

    /// <summary>
    /// Returns to step 0 and hides every effect object that exists; objects not yet created are
    /// skipped.
    /// </summary>
    public void StopEffect() {
        if (m_objLanscape) {
            m_objLanscape.SetActive(false);
        }

        if (m_objPortrait) {
            m_objPortrait.SetActive(false);
        }

        if (m_objEffect047) {
            m_objEffect047.SetActive(false);
        }

        m_animation = null;

        m_stepEffect = 0;

        if (m_objEffect044) {
            m_objEffect044.SetActive(false);
        }
        if (m_objEffect045) {
            m_objEffect045.SetActive(false);
        }
    }

    public void SetOtherCamera(Camera cameraRadarChart, Camera cameraCharaView) {
        m_cameraRadarChart = cameraRadarChart;
        m_cameraCharaView = cameraCharaView;
    }

    public void SetBasePointObject(GameObject obj) {
        // The old z is kept, so only x and y come from obj; both obj and this transform are then
        // moved to the combined point.
        float backup = m_basePoint.z;
        m_basePointObject = obj;
        m_basePoint = obj.transform.localPosition;
        m_basePoint.z = backup;
        obj.transform.localPosition = m_basePoint;
        transform.localPosition = obj.transform.localPosition;
    }
    
    public void PlayEffect44() {
        // flag becomes true when the effect needs a restart: on first creation, when it is hidden,
        // when it has no particle systems, or when any system is stopped or has emission off. If
        // every system is playing and emitting, it is left running so a repeated call does not
        // reset it.
        bool flag = false;

        if (! m_objEffect044) {
            m_objEffect044 = GameObject.Instantiate(m_prefabEffect044) as GameObject;
            m_objEffect044.transform.parent = m_camera.transform;
            // Placed at the base point's x and y, 5 units in front of the camera.
            Vector3 v = new Vector3(0, 0, 5.0f);
            v.x = m_basePoint.x;
            v.y = m_basePoint.y;
            m_objEffect044.transform.localPosition = v;
            m_objEffect044.transform.localRotation = Quaternion.identity;
            m_objEffect044.transform.localScale = Vector3.one;

            StatAllocationControl.ChangeLayer(m_objEffect044, m_cameraRadarChart.gameObject.layer);

            flag = true;
        }
        else {
            if (! m_objEffect044.activeSelf) {
                flag = true;
            }
            else {
                ParticleSystem[] psys = m_objEffect044.GetComponentsInChildren<ParticleSystem>();
                if (psys.Length == 0) {
                    flag = true;
                }
                else {
                    foreach (ParticleSystem ps in psys) {
                        if (ps.isPlaying) {
                            // エミッションが発生しているかを判定する
                            if (ps.emission.enabled) {
                                continue;
                            }
                        }

                        flag = true;
                        break;
                    }
                }
            }
        }

        if (flag) {
            m_objEffect044.SetActive(true);
            SetEmissionEnable(m_objEffect044, true);
            PlayParticleSystem(m_objEffect044);
        }
    }
    
    public void StopEffect44() {
        if (m_objEffect044) {
            m_objEffect044.SetActive(false);
        }
    }

    /// <summary>
    /// Turning emission off instead of deactivating lets live particles die out; a later
    /// PlayEffect44 sees the disabled emission and restarts the effect.
    /// </summary>
    public void StopEffect44Soft() {
        if (m_objEffect044) {
            SetEmissionEnable(m_objEffect044, false);
        }
    }
    
    public void StopEffect45() {
        if (m_objEffect045) {
            m_objEffect045.SetActive(false);
        }
    }
    
    public void PlayEffect45 () {
        bool isLanscape = (Screen.width > Screen.height);

        // Created once and reused; each call repositions and restarts it.
        if (! m_objEffect045) {
            // エフェクト生成
            m_objEffect045 = GameObject.Instantiate(m_prefabEffect045) as GameObject;
            m_objEffect045.transform.parent = m_camera.transform;
            m_objEffect045.transform.localPosition = Vector3.zero;
            m_objEffect045.transform.localRotation = Quaternion.identity;
            m_objEffect045.transform.localScale = Vector3.one;

            StatAllocationControl.ChangeLayer(m_objEffect045, this.gameObject.layer);
        }

        // Depth 10 in camera space; in landscape without a marker the effect stays at the camera
        // center.
        Vector3 v = new Vector3(0, 0, 10);

        if (isLanscape) {
            if (m_targetPointObjectH) {
                UpdateTargetPoint();
                v.x = m_targetPointObjectH.transform.localPosition.x;
                v.y = -1.835f;
            }
            
            m_objEffect045.transform.localPosition = v;
        }
        else {
            // Portrait y is the middle of the area from the character view's rect.y to the screen
            // top, moved 1.5 units down; e.g. rect.y 0.4 gives viewport y 0.7.
            Vector2 orthPos = ViewportToOrthPosition(0, m_cameraCharaView.rect.y + (1.0f - m_cameraCharaView.rect.y) * 0.5f, m_camera.orthographicSize);
            v.y = (orthPos.y - 1.5f);
            m_objEffect045.transform.localPosition = v;
        }

        m_objEffect045.SetActive(true);
        PlayParticleSystem(m_objEffect045);
    }
}

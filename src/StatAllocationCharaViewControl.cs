/*
 * Shows the player's own 3D character in a separate camera viewport, lets the user turn it, and
 * plays a motion for allocation actions. Each frame, Update requests the character from the game
 * data set until one exists, then advances and draws it. Once all its models exist, the model
 * object is moved under this object, placed, and put on this object's layer. Rotation comes from a
 * decaying swipe speed, a direct slide, or a constant auto spin when no swipe speed remains.
 * UpdateLayout picks the camera rectangle for the orientation and pushes the model back on taller
 * UI roots. StartExtraAction maps the TYPE_ACTION constants to motion numbers through
 * ChangeAnimation.
 */
using UnityEngine;


public class StatAllocationCharaViewControl : MonoBehaviour
{
	/// <summary>
	/// Starting yaw. RotateModel applies its negation, and ResetPosition returns to it.
	/// </summary>
	const float m_charaDefaultAngleY = 180.0f;

    const float m_posCharaY = -33.0f;

    public const int TYPE_ACTION_NONE = 0;
    public const int TYPE_ACTION_TAP = 1;
    public const int TYPE_ACTION_SUBMIT = 2;
    public const int TYPE_ACTION_ADD_STR = 3;
    public const int TYPE_ACTION_ADD_VID = 4;
    public const int TYPE_ACTION_ADD_MND = 5;
    public const int TYPE_ACTION_ADD_INT = 6;
    public const int TYPE_ACTION_ADD_AGI = 7;
    public const int TYPE_ACTION_ADD_DEX = 8;
    public const int TYPE_ACTION_OSUSUME = 9;
    
	[SerializeField]
	private float m_swipeRotateSpeed;

    [SerializeField]
    private float m_autoRotateSpeed;
	
	[SerializeField]
	private bool m_enableDragX;
	
	[SerializeField]
	private bool m_enableDragY;
	
    /// <summary>
    /// Limit in degrees per frame on the swipe speed that OnSwipe sets.
    /// </summary>
    [SerializeField]
    private float m_clampAutoRotateSpeed = 50.0f;
    
	[SerializeField]
	private float m_pinchScale = 0.1f;
	
	[SerializeField]
	private float m_slideScale = 1.0f;
	
	[SerializeField]
	private float m_dragScale = 0.1f;
	
	/// <summary>
	/// Degrees per second by which a swipe speed decays toward zero.
	/// </summary>
	[SerializeField]
	private float m_reduceSpeed = 20.0f;
	
	[SerializeField]
	private bool m_enablePinchZoom = true;
	
    /// <summary>
    /// Depth of the model at a UI height of 480 or less; UpdateLayout scales it up for taller
    /// roots.
    /// </summary>
    [SerializeField]
    private float m_distance = 110.0f;
    
    public Rect m_landscapeViewRect = new Rect();
    public Rect m_portraitViewRect = new Rect();
    
    public Camera m_camera;

    private misaRex.InstanceManager m_im;
	private misaRex.GameDataSet m_iGDS;
	private UIRoot m_uiRoot;

    private GameObject m_objChara;
    private eko3DEngine.EKOPlayerCharacter m_chara;
	
	private bool m_isReadyChara;
   	private bool m_isReadyEffect;
    
   	private misaRex.CharaChangeMotion m_charaChangeMotion;
    /// <summary>
    /// 0 means idle. A positive value is the motion playing, which UpdateCharaAnimation clears when
    /// it ends.
    /// </summary>
    private int m_motionId;
    private float m_currentManualHeight = 480.0f;
    private float m_charaAngleY = m_charaDefaultAngleY;
    /// <summary>
    /// The last finished motion and its end time in milliseconds; ChangeAnimation uses them to hold
    /// back quick repeats.
    /// </summary>
    private int m_lastMotionId = -1;
    private long m_motionGlobalEndTime;

    public void InitDev()
    {
        //デバッグ設定
        Transform[] objs = this.GetComponentsInChildren<Transform>();
        // Takes the first transform found that is not this one as the character object.
        foreach (Transform trans in objs)
        {
            if (trans != this.transform)
            {
                m_objChara = trans.gameObject;
                break;
            }
        }
    }

    void Awake()
    {
        m_im = misaRex.InstanceManager.getInstance();
		m_iGDS = (misaRex.GameDataSet)m_im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
        // Requires a UI root to exist when this component wakes.
        m_uiRoot = WLUITools.FindUIRoot().GetComponent<UIRoot>();
        m_charaChangeMotion = new misaRex.CharaChangeMotion();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
		UpdateCharacter();
		UpdateEffect();
        UpdateLayout();
    }



    private void UpdateLayout()
    {
        bool isLandscape = Screen.width > Screen.height;

        if ((bool)m_objChara)
        {
            if (isLandscape)
            {
                m_camera.rect = m_landscapeViewRect;
            }
            else
            {
                m_camera.rect = m_portraitViewRect;
            }

            if (isLandscape)
            {
                float BASE_HEIGHT = 480.0f;
                // For example, manual height 720 gives depth 110 * 720 / 480 = 165. The depth is
                // rewritten only when the height changes.
                if (m_uiRoot.manualHeight > BASE_HEIGHT)
                {
                    if (m_currentManualHeight != m_uiRoot.manualHeight)
                    {
                        m_currentManualHeight = m_uiRoot.manualHeight;
                        SetCharaPosZ(m_objChara, m_distance * m_uiRoot.manualHeight / BASE_HEIGHT);
                    }
                }
                else
                {
                    if (m_currentManualHeight != BASE_HEIGHT)
                    {
                        m_currentManualHeight = BASE_HEIGHT;
                        SetCharaPosZ(m_objChara, m_distance);
                    }
                }
            }
            else
            {
                // Portrait always uses the base depth and records 480, so turning back to a taller
                // landscape root rewrites the depth.
                m_currentManualHeight = 480.0f;
                SetCharaPosZ(m_objChara, m_distance);
            }
        }
    }


    private void UpdateCharaAnimation() 
	{
		if ( m_chara != null ) 
		{
			// A finished motion is remembered with its end time, and the character returns to
			// idle.
			if ( m_motionId > 0 && !this.IsPlayingAnimation(m_chara) ) 
			{
				m_lastMotionId = m_motionId;
				m_motionId = 0;
				m_motionGlobalEndTime = wrap.JavaSystem.currentTimeMillisStatic();
			}
			if ( m_motionId == 0 ) {
				// While idle, the action form is set again every frame; the dagger flag is looked
				// up only when weapon type 10 is absent.
				bool enableSword = m_chara.findWeaponType(10);
				bool enableDagger = false;
				if(!enableSword){
					enableDagger = m_chara.findWeaponType(13);
				}
				m_chara.setActionForm(false, false, true, false, false, false, false, enableSword, false, enableDagger);
			}
		}
	}
    
    private bool IsPlayingAnimation(eko3DEngine.EKOPlayerCharacter chara)
	{
		if ( chara == null ) {
			return false;
		}
		zalbeRo.LinkModel link = chara.findLinkModel();
		// With no link model object, for instance while still loading, the character counts as not
		// playing.
		if ( link.gameObject == null ) {
			return false;
		}
        	return !link.model.isAnimEnd();
	}

    private void UpdateCharacter()
    {
        if (m_chara != null)
        {
	        this.UpdateCharaAnimation();
            // Advances the character by the game's per-frame speed at the current millisecond
            // time, then draws it.
            m_chara.proceed(m_iGDS.m_oneFlameSpeed, 100, wrap.JavaSystem.currentTimeMillisStatic(), true);
            m_chara.draw();
        }
        else
        {
            // With no character, one is requested every frame until LoadCharacter obtains one;
            // this also reloads after Destroy.
            LoadCharacter();
        }

        // Runs once per loaded character, because m_isReadyChara stays true until LoadCharacter
        // clears it.
        if (!m_isReadyChara && m_chara != null && m_chara.isModelCreatedAll())
        {
            zalbeRo.LinkModel ml = m_chara.findLinkModel();
            if (ml.gameObject != null)
            {
                m_objChara = ml.gameObject;
			    // Assigning transform.parent keeps the world scale, so the local scale is saved
			    // here and restored after reparenting.
			    Vector3 scale = ml.gameObject.transform.localScale;
            
                ml.gameObject.transform.parent = this.gameObject.transform;
                ml.gameObject.transform.localPosition = new Vector3(0.0f, m_posCharaY, m_distance);
                ml.gameObject.transform.localScale = scale;
                ml.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, m_charaDefaultAngleY, 0.0f));
                ml.shadowIgnoreDistance = true;
                ml.noUpdatePose = true;
                m_isReadyChara = true;

                //キャラ描画をレイヤーを変更しつつ、外見の表示を常に更新するように。
				SkinnedMeshRenderer[] renders = this.GetComponentsInChildren<SkinnedMeshRenderer>(true);
				foreach(SkinnedMeshRenderer renderer in renders){
					// Keeps the skinned meshes updating even when their bounds fall outside the
					// camera view.
					renderer.updateWhenOffscreen = true;
				}

				Transform[] objs = m_objChara.GetComponentsInChildren<Transform>(true);
					foreach(Transform obj in objs){
						// Every child, inactive ones included, takes this object's layer.
						obj.gameObject.layer = this.gameObject.layer;
				}
				
				if( m_objChara.gameObject.GetComponent<ModelBehaviour>() != null 
					&& m_objChara.gameObject.GetComponent<ModelBehaviour>().GetParam<CharacterParam>() != null){
					m_objChara.gameObject.GetComponent<ModelBehaviour>().GetParam<CharacterParam>().disableAmbient = true;
				}

                if (ml != null)
                {
                    // Particles are attached at the character's scale divided by 100.
                    float rota = m_chara.getScale() / 100;
                    ml.attachParticle(rota);
                }

            }
        }

        // Runs whether or not a character exists; RotateModel touches the model only once
        // m_objChara is set.
        this.AutoRotate();
    }


    private void SetCharaPosZ(GameObject o, float z)
    {
        Vector3 pos = o.transform.localPosition;
        pos.z = z;
        o.transform.localPosition = pos;
    }

    public void LoadCharacter()
    {
        if (m_iGDS == null)
        {
            return;
        }

        m_chara = m_iGDS.createMyCharacter2();
        m_isReadyChara = false;
    }

    private void UpdateEffect()
    {
    }

    private bool ChangeAnimation(int motion)
    {
        if (m_chara != null && m_motionId != motion)
        {
            // Accepted when the motion differs from the last finished one, or when it is the same
            // one and more than 300 ms have passed since it ended. For example, if motion 15
            // finished at 1000 ms, it is refused at 1200 ms and accepted at 1301 ms.
            if ((wrap.JavaSystem.currentTimeMillisStatic() - m_motionGlobalEndTime > 300L && m_lastMotionId == motion) || m_lastMotionId != motion)
            {
                m_motionId = motion;
                m_chara.changeCutsceneMotion(m_motionId, false, true);
                return true;
            }
        }

        return false;
    }

    public void Destroy()
    {
        if (m_chara != null)
        {
            // Clearing both references makes the next UpdateCharacter load a new character.
            m_chara.destroy();
            m_chara = null;
            m_objChara = null;
        }
    }

    private void AutoRotate()
    {
        if (m_swipeRotateSpeed == 0.0f)
        {
            if (m_autoRotateSpeed != 0.0f)
            {
                // Auto spin is in degrees per second.
                float delta = m_autoRotateSpeed * Time.deltaTime;
                RotateModel(delta);
            }
            return;
        }

        float d = m_reduceSpeed * Time.deltaTime;
        // A swipe speed is applied per frame without scaling by frame time, then decays by
        // m_reduceSpeed per second and stops at zero. Speed 10 with decay 20 at 60 frames per
        // second stops after about 30 frames, having turned about 155 degrees.
        RotateModel(m_swipeRotateSpeed);
        
        if (m_swipeRotateSpeed > 0.0f)
		{
            m_swipeRotateSpeed -= d;
            if (m_swipeRotateSpeed < 0.0f)
            {
                m_swipeRotateSpeed = 0.0f;
            }
		} 
		else 
		{
            m_swipeRotateSpeed += d;
            if (m_swipeRotateSpeed > 0.0f)
            {
                m_swipeRotateSpeed = 0.0f;
            }
		}
    }


    
	private void RotateModel(float delta)
	{
        m_charaAngleY += delta;

        // Keeps the angle within -360 to 360.
        while (m_charaAngleY < -360.0f)
        {
            m_charaAngleY += 360.0f;
        }
        while (m_charaAngleY > 360.0f)
        {
            m_charaAngleY -= 360.0f;
        }

        if ((bool)m_objChara)
        {
            m_objChara.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -m_charaAngleY, 0.0f));
        }
	}

	private float InverseFinalDpiRate()
	{
		float b = miveVan.LayoutObject.ScreenDpiRate;
        float value = b;
        // Slide and swipe deltas are multiplied by this value, which divides them by the screen
        // DPI rate.
        return 1.0f / value;
	}


    /**
	 * キャラクターの位置を初期化する.
	 */
	public void ResetPosition()
	{
        m_charaAngleY = m_charaDefaultAngleY;
		m_swipeRotateSpeed = 0.0f;
		// Applies the default angle to the model at once; the cleared swipe speed stops any spin.
		RotateModel(0.0f);
	}
	
	public bool StartExtraAction(int action)
	{
        if (m_iGDS == null)
        {
            return false;
        }

        // Actions with no case, such as NONE and OSUSUME, keep -1, so no motion changes.
        int motionType = -1;
        int battleMode = 0;

        switch (action)
        {
            case StatAllocationCharaViewControl.TYPE_ACTION_TAP:
                motionType = 4;
                battleMode = 0;
                break;

            case StatAllocationCharaViewControl.TYPE_ACTION_SUBMIT:
                motionType = 71;
                battleMode = 0;
                break;

            case StatAllocationCharaViewControl.TYPE_ACTION_ADD_STR:
                motionType = 15;
                battleMode = 0;
                break;

            case StatAllocationCharaViewControl.TYPE_ACTION_ADD_VID:
                motionType = 68;
                battleMode = 0;
                break;

            case StatAllocationCharaViewControl.TYPE_ACTION_ADD_MND:
                motionType = 67;
                battleMode = 10031;
                break;

            case StatAllocationCharaViewControl.TYPE_ACTION_ADD_INT:
                motionType = 65;
                battleMode = 0;
                break;

            case StatAllocationCharaViewControl.TYPE_ACTION_ADD_AGI:
                motionType = 72;
                battleMode = 0;
                break;

            case StatAllocationCharaViewControl.TYPE_ACTION_ADD_DEX:
                motionType = 63;
                battleMode = 0;
                break;
        }

        if (motionType >= 0 && m_chara != null)
        {
            // The tap motion goes through CharaChangeMotion with 0 instead of through
            // ChangeAnimation.
            if (motionType == 4)
            {
                //停止
                if (this.m_charaChangeMotion != null)
                {
                    this.m_charaChangeMotion.changeCharaMotion(m_chara, 0);
                }
            }
            else
            {
                //通常
                if ( !ChangeAnimation(motionType) )
                {
                    // A refused motion clears battleMode, so the call reports false.
                    battleMode = 0;
                }
            }
        }

        // Only TYPE_ACTION_ADD_MND sets a nonzero battleMode, so only that action can return true;
        // it also returns true when no character is loaded.
        if ( battleMode > 0 )
        {
            return true;
        }

        return false;
    }

	// タップ
	private void OnTap()
	{
		// 左右の振りを戻す
		ResetPosition();

		// モーションを変更
        StartExtraAction(StatAllocationCharaViewControl.TYPE_ACTION_TAP);
	}

	// スライド
	private void OnSlide(Vector2 delta)
	{
		if (delta.x == 0.0f && delta.y == 0.0f)
		{
			return;
		}
		
		// A slide turns the model directly by the scaled horizontal delta; the vertical delta only
		// serves to skip an all-zero move.
		float scale = InverseFinalDpiRate();
		
		// Y軸回転
		RotateModel(delta.x * m_slideScale * scale);
	}

	// スワイプ
	private void OnSwipe(Vector2 delta)
	{
		// A swipe does not turn the model here. It sets a speed, clamped to plus or minus
		// m_clampAutoRotateSpeed (50 by default), which AutoRotate applies and decays each frame.
		float scale = InverseFinalDpiRate();
		
		// Y軸回転
        m_swipeRotateSpeed = Mathf.Clamp(delta.x * m_slideScale * scale, -m_clampAutoRotateSpeed, m_clampAutoRotateSpeed);
	}
}

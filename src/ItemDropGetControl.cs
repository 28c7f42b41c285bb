/*
 * Plays the on-screen pickup notice for one dropped item. Play sets the label text, picks a
 * duration and sound from the rank or extra-effect tables, and starts the label animation and
 * tween. After that, Update advances an unscaled timer each frame. At 0.9 seconds UpdateEffect
 * fires once: it spawns particle prefabs under a camera found by name in Start, plays the sound
 * and, for extra effect 1, a jewel-get effect. Once the timer passes the chosen duration it clears
 * m_playing, which the owner polls through IsPlaying before calling Stop to destroy the spawned
 * objects and hide the notice.
 */
using UnityEngine;
using misaRex;
using mldUtil;
using util;

public class ItemDropGetControl : MonoBehaviour
{
	//	常数
	private const float T1_TIME_EVENT_0 = 0.9f;
 	/// <summary>
 	/// Indexed by item rank 0 to 4: how many seconds the notice plays before UpdateEffect ends it.
 	/// For example, rank 3 ends after 3.0 seconds.
 	/// </summary>
 	private float[] PlayTimeData = new float[]{2.0f, 2.0f, 2.0f, 3.0f, 5.0f};	//何秒まで再生するか
 	/// <summary>
 	/// Sound ids indexed by rank, matched entry for entry with PlayTimeData, so both arrays must
 	/// cover the same rank range.
 	/// </summary>
 	private int[]   SEData =       new int[]{6, 10, 11, 12, 13};
 	/// <summary>
 	/// Override durations for extra effects 1 and 2; index 0 is never read, since Play uses these
 	/// tables only for those two values.
 	/// </summary>
 	private float[] PlayTimeDataExtra = new float[]{0.0f, 3.8f, 3.0f};
 	/// <summary>
 	/// Override sound ids for extra effects 1 and 2, read alongside PlayTimeDataExtra.
 	/// </summary>
 	private int[]   SEDataExtra =       new int[]{6, 15, 12};
	private const string nameCameraParticle = "ItemDropGetEffect Camera";	// エフェクト用カメラの名前
    
	//	公开变数
	public GameObject		prefabParticleKira;
	public GameObject		prefabParticleHanabi;

	//	非公开变数
	GameObject m_gameObjectParticle;
	GameObject m_gameObjectParticle2;
	/// <summary>
	/// Camera object that spawned particles are parented to; when it is null they stay where
	/// Instantiate put them and camera sizing is skipped.
	/// </summary>
	GameObject m_rootGameObject;
	Camera	m_cameraParticle;
	GameObject m_objGachaJewelGet;
	GachaJewelGetEffect	m_objGachaJewelGetEffect;
	float	m_time;
	bool 	m_playing;
	/// <summary>
	/// Set once the 0.9 second event has fired, so that event runs only once per Play.
	/// </summary>
	bool	m_flag0;
	int  	m_itemrank;
	int  	m_extraEffect;
	float	m_playtime;			// 再生開始時に設定するので、ランクによらない
	int  	m_se;				// 再生開始時に設定するので、ランクによらない
	
	void Start()
	{
		//	ラベルを対象に渡す
		Transform layout = this.gameObject.transform.Find("Layout");
		UIWidget widget = layout.GetComponent<UIWidget>();
		
		UIRoot uiRoot = WLUITools.FindUIRoot().GetComponent<UIRoot>();
		// Zero offsets on all four sides pin the Layout widget's edges to the UI root's, so the
		// notice spans the whole UI area.
		widget.SetAnchor(uiRoot.gameObject, 0, 0, 0, 0);


		m_rootGameObject = findCamera(nameCameraParticle);		
		if(m_rootGameObject)
		{
			m_cameraParticle = m_rootGameObject.GetComponent<Camera>();
		}
	}

	void Update()
	{		
		// NGUI's RealTime is unscaled, so the timeline keeps running when Time.timeScale is
		// changed.
		float	deltaTime  = RealTime.deltaTime;
		m_time += deltaTime;
		
		UpdateCamera();
		UpdateEffect();
	}
	
	void UpdateCamera()
	{
		if(m_cameraParticle)
		{
			// Landscape screens use orthographic size 1 and portrait 1.5, so in portrait the
			// particle camera sees a taller slice of world space.
			if(Screen.width > Screen.height)
			{
				m_cameraParticle.orthographicSize = 1;
			}
			else
			{
				m_cameraParticle.orthographicSize = 1.5f;
			}
		}
	}

	GameObject findCamera(string cameraName)
	{		
		foreach(Camera lCamera in Camera.allCameras)
		{
			// Exact name match; the first camera in Camera.allCameras, which lists enabled
			// cameras, is returned.
			if(lCamera.name.CompareTo(cameraName)==0)
			{
				return lCamera.gameObject;
			}
		}

		return null;
	}
	
	
	void UpdateEffect()
	{
		if(!m_playing)
		{
			return;
		}
		
		// The first frame past 0.9 seconds takes this branch; because the end check is its
		// else-branch, the notice can only end on a later frame.
		if(m_time > T1_TIME_EVENT_0 && !m_flag0)
		{
			m_flag0 = true;
			
			InstanceManager iManager = InstanceManager.getInstance();
			// Particles appear for rank 2 and up or for either extra effect. Rank 2 gets one Kira
			// effect, rank 3 and the extras get two Kira effects, and rank 4 gets one Kira and one
			// Hanabi. Ranks 0 and 1 get only the sound.
			if(m_itemrank >= 2 || m_extraEffect == 1 || m_extraEffect == 2)
			{
				m_gameObjectParticle = GameObject.Instantiate(prefabParticleKira) as GameObject;
				// ランクによって別のエフェクト
				if(m_extraEffect == 1 || m_extraEffect == 2)
				{
					m_gameObjectParticle2 = GameObject.Instantiate(prefabParticleKira) as GameObject;
				}
				else if(m_itemrank == 3)
				{
					m_gameObjectParticle2 = GameObject.Instantiate(prefabParticleKira) as GameObject;
				}
				else if(m_itemrank == 4)
				{
					m_gameObjectParticle2 = GameObject.Instantiate(prefabParticleHanabi) as GameObject;
				}
				else
				{
					m_gameObjectParticle2 = null;
				}
				
				// Emitters are stopped while they are moved under the camera root, and restarted
				// once placed at its origin with unit scale.
				StopParticle(m_gameObjectParticle);
				StopParticle(m_gameObjectParticle2);
				
				if(m_gameObjectParticle && m_rootGameObject)
				{
					m_gameObjectParticle.transform.parent = m_rootGameObject.transform;
					m_gameObjectParticle.transform.localPosition = new Vector3(0,0,0);
					m_gameObjectParticle.transform.localScale = new Vector3(1,1,1);
				}
				
				if(m_gameObjectParticle2 && m_rootGameObject)
				{
					m_gameObjectParticle2.transform.parent = m_rootGameObject.transform;
					m_gameObjectParticle2.transform.localPosition = new Vector3(0,0,0);
					m_gameObjectParticle2.transform.localScale = new Vector3(1,1,1);
				}
				
				PlayParticle(m_gameObjectParticle);
				PlayParticle(m_gameObjectParticle2);
				
			}		
			
			// SE
			CSEManager se = (CSEManager)iManager.getInstance(INSTANCEID.SE_MANAGER);					
			// The sound chosen in Play is loaded into the battle SE slot and then played from that
			// slot.
			se.SetSound((int)misaRex.Def.ESoundPriority.SE_BATTLE, m_se);
			se.PlaySE((int)misaRex.Def.ESoundPriority.SE_BATTLE);
			
			// Extra effect 1 also spawns the jewel-get effect at (0, 50); extra effect 2 adds
			// nothing beyond the particles and sound.
			if(m_extraEffect == 1)
			{						
				m_objGachaJewelGetEffect = null;
				
				m_objGachaJewelGet = GachaJewelGetEffect.Instantiate();
				if(m_objGachaJewelGet)
				{
					m_objGachaJewelGetEffect = m_objGachaJewelGet.GetComponentInChildren<GachaJewelGetEffect>(true);
					
					if(m_objGachaJewelGetEffect)
					{
						m_objGachaJewelGetEffect.SetPosition(0,50);
						m_objGachaJewelGetEffect.Play();
					}
				}
			}
			else if(m_extraEffect == 2)
			{
			}
			
		}
		else if(m_time > m_playtime)
		{	
			// With a jewel object present, the notice ends only after the duration has passed and
			// the effect has stopped playing; if its component was never found, it ends as soon as
			// the duration passes.
			if(m_objGachaJewelGet)
			{
				bool isStop = false;
				if(m_objGachaJewelGetEffect)
				{
					if(!m_objGachaJewelGetEffect.isPlaying())
					{
						isStop = true;
					}
				}
				else
				{
					isStop = true;
				}
				
				if(isStop)
				{
					m_playing = false;
					Destroy(m_objGachaJewelGet);
					
					m_objGachaJewelGetEffect = null;
					m_objGachaJewelGet = null;
					m_extraEffect = 0;
				}
	        }
			else
			{
				m_playing = false;
	        	m_extraEffect = 0;
	    	}
		}
	}
	
	void StopParticle(GameObject o)
	{
		if(!o)
		{
			return;
		}
		ParticleSystem[] particles = o.GetComponentsInChildren<ParticleSystem>();
		
		// Each ParticleSystem under the object is collected and handled individually, so the false
		// argument keeps Stop and Play from also descending into children the loop reaches anyway.
		foreach(ParticleSystem e in particles)
		{				
			e.Stop(false);
		}
	}
	
	void PlayParticle(GameObject o)
	{
		if(!o)
		{
			return;
		}
		
		ParticleSystem[] particles = o.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem e in particles)
		{				
			e.Play(false);
		}
	}

	public bool IsPlaying()
	{
		return m_playing;
	}

	string GetAnimationClipName(int rank,int extreEffect)
	{
		// Any extra effect above 0 selects an Ex clip by number, so extra 1 gives
		// ItemDropGetLabelAnimationEx1; otherwise the rank is used, so rank 3 gives
		// ItemDropGetLabelAnimation3.
		if(extreEffect > 0)
		{
			// エキストラ演出
			return "ItemDropGetLabelAnimationEx"+extreEffect;
		}
		
		return "ItemDropGetLabelAnimation"+rank;
	}
	
	public void Play(string message,int rank,int extreEffect)
	{
		// A call while a notice is running is ignored, so the caller must wait for IsPlaying to
		// turn false.
		if(m_playing)
		{
			return;
		}
		
		Transform label = this.gameObject.transform.Find("Label");
		UILabel	  label_component = label.GetComponent<UILabel>();
 		label_component.text = message;
		m_itemrank = rank;
		// The rank indexes the tables directly, so it must lie in 0 to 4.
		m_playtime = PlayTimeData[m_itemrank];
		m_se = SEData[m_itemrank];
		m_extraEffect = extreEffect;
		// Extras 1 and 2 replace the rank values, so extra 1 plays for 3.8 seconds with sound 15
		// whatever the rank.
		if(m_extraEffect == 1 || m_extraEffect == 2)
		{
			m_playtime = PlayTimeDataExtra[m_extraEffect];
			m_se = SEDataExtra[m_extraEffect];
		}

		// logic part		
		Animation animation_comp = label.GetComponent<Animation>();
		if(animation_comp)
		{
			animation_comp.Rewind();
			
			string ClipName = GetAnimationClipName(rank,extreEffect);
			animation_comp.Play(ClipName);
		}
		
		TweenTransform tween_comp = label.GetComponent<TweenTransform>();
		// The timer, m_playing and m_flag0 are reset only when the label has a TweenTransform;
		// without one, Update never starts the timeline.
		if(tween_comp)
		{		
			tween_comp.ResetToBeginning();
			tween_comp.PlayForward();
			
			m_time = 0.0f;
			
			m_playing = true;
			m_flag0 = false;
		}
		
		// Particles and the jewel object left from the previous notice are destroyed here, before
		// the 0.9 second event spawns new ones.
		DestroyEffectObject();
	
	}
	
	void DestroyEffectObject()
	{
		if(m_gameObjectParticle)
		{
			Destroy(m_gameObjectParticle);
			
			m_gameObjectParticle = null;
		}
		if(m_gameObjectParticle2)
		{
			Destroy(m_gameObjectParticle2);
			
			m_gameObjectParticle2 = null;
		}
		if(m_objGachaJewelGet)
		{
			Destroy(m_objGachaJewelGet);
			
			m_objGachaJewelGetEffect = null;
			m_objGachaJewelGet = null;
		}		
	}
	
	public void Stop()
	{
		DestroyEffectObject();
		
		m_extraEffect = 0;
		
		// Deactivating the object stops its Update, so the timer does not advance until the owner
		// reactivates it.
		gameObject.SetActive (false);
		
		m_playing = false;
	}
}

/*
 * Spawns and controls foot effects under a character. Each StompType lazily instantiates its
 * particle prefab from Resources as a child and caches it in a dictionary. Each frame, emission is
 * enabled only for the current type, and only while the playing clip counts as movement. Setting
 * NONE stops emission on every cached effect and drops each entry once its particles are gone. All
 * emission stays off when the weather-effect option is off or its data set is unavailable.
 */
using UnityEngine;
using misaRex;
using System.Collections.Generic;

public class StompSmoke : MonoBehaviour
{
	public enum StompType
	{
		NONE,
		DASH_SMOKE,
		SPLASH,
		SPLASHSMALL,
		RIPPLE,
		MAX,
	}
	public	StompType	m_currentType;
	Animation	m_anim ;
	AnimationNumberMapper m_animNumMapper;
	SkinnedMeshRenderer m_ren ;
	Vector3 m_lastPosition;
	private Dictionary<StompType, ParticleSystem> m_stompEffectDic = new Dictionary<StompType, ParticleSystem>();
	private GameOptionDataSet	m_iGODS;

	/// <summary>
	/// These are compared with the AnimationNumberMapper result for the current clip, not with the
	/// clip name itself.
	/// </summary>
	private string m_dashAnimeName = "40";
	private string m_moveAnimeName = "1";

	void Start()
	{
		m_anim = gameObject.GetComponent<Animation>();
		m_animNumMapper = gameObject.GetComponent<AnimationNumberMapper>();
		m_ren = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		m_lastPosition = transform.position;
		m_iGODS = (misaRex.GameOptionDataSet)misaRex.InstanceManager.getInstance().getInstance (INSTANCEID.GAMEOPTIONDATASET);
	}

	void Update()
	{
		//リザルト中は表示しない
		if( gameObject.transform.position.y == -10000 )
		{
			return;
		}

		if(m_currentType == StompType.NONE){
			// エフェクトを消していく
			List<StompType> removeTypes = new List<StompType>();
			foreach(var e in m_stompEffectDic){
				ParticleSystem.EmissionModule emission = e.Value.emission;
				emission.enabled = false;
				// Live particles finish their lifetime, and an entry is removed only at a count of
				// 0, so a later type change creates a new instance.
				if(e.Value.particleCount == 0){
					removeTypes.Add(e.Key);
				}
            }
			foreach(var rt in removeTypes){
				GameObject.Destroy(m_stompEffectDic[rt].gameObject);
				m_stompEffectDic.Remove(rt);
            }
			return;
        }

		bool isValid = false; // StompEffectを出すべきアニメーションかどうか

		// 移動しているとき
		if(m_ren != null && m_anim != null && m_anim.clip != null
		   && m_animNumMapper != null ){

			// With the move clip, every type except DASH_SMOKE is shown, so dust appears only with
			// the dash clip. If the renderer, animation or mapper is missing, isValid stays false.
			if( m_animNumMapper.GetNumberFromName( m_anim.clip.name ).Equals(m_moveAnimeName) )
			{
				// ダッシュか判定する
				isValid = m_currentType != StompType.DASH_SMOKE;
			}
			// ダッシュしているとき
			else if( m_animNumMapper.GetNumberFromName( m_anim.clip.name ).Equals(m_dashAnimeName) ) 
			{
				isValid = true;
			}else if(transform.position != m_lastPosition){ // アニメーションが取れないタイミングでもスモークを出す
				// The position is compared with the previous frame's. m_lastPosition is updated
				// only inside this block.
				isValid = m_currentType != StompType.DASH_SMOKE;
            }
			m_lastPosition = transform.position;
		}


		// A SPLASH entry is added only when a blobShadow projector exists, so without one this
		// creation is attempted again every frame.
		if(!m_stompEffectDic.ContainsKey(m_currentType)){
			switch(m_currentType){
				case StompType.DASH_SMOKE: {
						GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("effect/Particle/ParticleObjStomp"));
						go.transform.SetParent(gameObject.transform);
						go.transform.localPosition = new Vector3(0,5,0);
						ParticleSystem ps = go.GetComponent<ParticleSystem>();
						m_stompEffectDic.Add(m_currentType, ps);
					}
					break;
				case StompType.SPLASH: {
						Projector projectorBlob = null;
						Projector[] projectors = gameObject.GetComponentsInChildren<Projector> ();
						foreach (Projector pj in projectors) {
							// If several child projectors match, the last one found is used.
							if (pj.name.IndexOf ("blobShadow") != -1) {
								projectorBlob = pj;
							}
						}

						if (projectorBlob != null) {
							// The sizes scale with the shadow's size divided by 18. For example,
							// an orthographic size of 36 gives a factor of 2 and a startSize of
							// 20.
							float size = projectorBlob != null ? projectorBlob.orthographicSize / 18f : 1f;	//頂点移動の時はシェーダーで１以下に調整するので修正
							GameObject go = (GameObject)GameObject.Instantiate (Resources.Load ("effect/Particle/ParticleObjSplash"));
							go.transform.SetParent (gameObject.transform);
							go.transform.localPosition = new Vector3 (0, -11, 0);
							ParticleSystem ps = go.GetComponent<ParticleSystem> ();
							ps.startSize = 10f * size;
							m_stompEffectDic.Add (m_currentType, ps);

							GameObject ripple = (GameObject)GameObject.Instantiate (Resources.Load ("effect/Particle/ParticleObjRipple"));
							ripple.transform.SetParent (gameObject.transform);
							ripple.transform.localPosition = Vector3.zero;
							ParticleSystem ps2 = ripple.GetComponent<ParticleSystem> ();
							if (m_stompEffectDic.ContainsKey (StompType.RIPPLE)) {
								GameObject.Destroy (m_stompEffectDic[StompType.RIPPLE].gameObject);
							}
							m_stompEffectDic[StompType.RIPPLE] = ps2;
							// With a size of 36 this is 200. A shadow smaller than 18 would give
							// less than 100, which is raised to 100.
							float rippleSize = projectorBlob != null ? projectorBlob.orthographicSize / 18f * 100 : 100f;	//頂点移動の時はシェーダーで１以下に調整するので修正
							if (rippleSize < 100f) {
								rippleSize = 100f;
							}
							ripple.GetComponent<RippleWater> ().SetRippleSize (rippleSize);
						}
					}
					break;

				case StompType.SPLASHSMALL: {
						GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("effect/Particle/ParticleObjSplashSmall"));
						go.transform.SetParent(gameObject.transform);
						go.transform.localPosition = new Vector3(0,0,0);
						ParticleSystem ps = go.GetComponent<ParticleSystem>();
						m_stompEffectDic.Add(m_currentType, ps);
					}
					break;
			}

		}
		foreach(var e in m_stompEffectDic){
			// GetComponentsInChildren includes the root system, so every system inside a prefab is
			// switched together.
			ParticleSystem[] pss = e.Value.gameObject.GetComponentsInChildren<ParticleSystem>();
			foreach(var ps in pss){
				// すでに出している奴と、今回もだす奴は残す、それ以外は止める
				ParticleSystem.EmissionModule emission = ps.emission;
				if (m_iGODS != null && m_iGODS.isWeatherEffect ())
				{
					// The ripple keeps emitting for SPLASH even when isValid is false, so it shows
					// while standing still in water.
					emission.enabled = (m_currentType == e.Key && isValid) ||
			(m_currentType == StompType.SPLASH && e.Key == StompType.RIPPLE);
					if(emission.enabled && !ps.isPlaying )
					{
						ps.Play(true);
					}
				}
				else
				{
					emission.enabled = false;
					// The loop already visits each child system, so Play(false) applies to this
					// system alone.
					ps.Play(false);
				}
			}
		}
    }

	// エフェクトのタイプを指定
    public void setType(StompType tp){
		if (m_currentType != tp) {
			// Out-of-range values, such as a cast integer, fall back to NONE. MAX only marks the
			// upper bound.
			if((tp < StompType.NONE) || (tp >= StompType.MAX) ){
				tp = StompType.NONE;
			}
			 m_currentType = tp;
		}
	}
}

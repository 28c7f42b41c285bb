/*
 * Switches emission of all child particle systems on or off by whether the object's local scale is
 * zero. reset collects the systems and disables them, and Update changes emission only when the
 * zero-scale state flips.
 */
using UnityEngine;

public class ParticleEmitterController : MonoBehaviour {
	
	ParticleSystem[] partice;
	
	private bool m_isEmitterEnable = false;

	public bool isEmitterEnable {
		get {
			return m_isEmitterEnable;
		}
	}

	void Start () {
		reset();
	}
	
	void Update () {
		
		bool nowEmitterEnable = (transform.localScale != Vector3.zero);
		
		if( nowEmitterEnable != m_isEmitterEnable ){

			if( null != partice ){
				m_isEmitterEnable = nowEmitterEnable;
				foreach( ParticleSystem tmpPartice in partice ){
					ParticleSystem.EmissionModule em = tmpPartice.emission;
					em.enabled = nowEmitterEnable;
				}
			}
		}
	}
	
	public void reset(){
		
		// The array is gathered only here, so reset must be called again if child systems are
		// added or removed.
		partice = gameObject.GetComponentsInChildren<ParticleSystem>();
		m_isEmitterEnable = false;
		
		if( null != partice){
			foreach( ParticleSystem tmpPartice in partice ){
				ParticleSystem.EmissionModule em = tmpPartice.emission;
				em.enabled = false;
			}
		}
	}
}

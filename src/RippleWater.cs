/*
 * Switches a water-ripple particle system between sparse, long-lived idle emission and dense,
 * short-lived moving emission, depending on whether the position changed since the last frame.
 * While moving, it snaps onto the layer-4 surface found by a downward raycast, and it stops
 * emitting when nothing is hit. SetRippleSize may run before Start because it initialises lazily.
 */
using UnityEngine;

//水面の波紋（プレイヤーが水面を移動している時に出る）

public class RippleWater : MonoBehaviour
{
	const float EMISSIONRATE_NORMAL = 0.7f;
	const float EMISSIONRATE_MOVING = 8.0f;

	const float LIFETIME_NORMAL = 6.0f;
	const float LIFETIME_MOVING = 2.0f;


	private ParticleSystem	m_ps;

	private	bool			m_isMove;
	private	bool			m_isMoveOld;
	private	Vector3			m_oldPos;

	void Start()
	{
		Init ();
	}

	void Update()
	{
		SetMode (m_oldPos != transform.position);

		m_oldPos = transform.position;
	}

	void Init()
	{
		m_ps		= GetComponent<ParticleSystem>();
		m_oldPos	= transform.position;
		m_isMove	= false;
		// m_isMoveOld starts true, so the first still frame counts as a switch and applies the
		// idle rate and lifetime.
		m_isMoveOld	= true;
	}

	void SetMode(bool isMove)
	{
		ParticleSystem.EmissionModule		emission = m_ps.emission;

		// 表示
		if (isMove) {
			RaycastHit hit = new RaycastHit ();

			//wanimeなどで移動のeffectを抑えた時に、地面に刺さっていると
			//再追従の際に水際の波紋から始まるので、少し浮かすように直す
			Vector3 	raypos = transform.position;
			// The ray starts 80 units up and is 100 long, so a surface more than 20 units below
			// the object is missed.
			raypos.y += 80f;

			if (Physics.Raycast (raypos, Vector3.down, out hit, 100.0f, (1 << 4) )) {
				transform.position	= hit.point;
				m_isMove = isMove;
				// A zero rate means a missed raycast silenced emission earlier, so the moving rate
				// is restored at once.
				if (emission.rate.constantMin == 0.0f) {
					emission.rate = new ParticleSystem.MinMaxCurve(EMISSIONRATE_MOVING);
					m_ps.startLifetime = LIFETIME_MOVING;
				}
			}
			// 非表示
			else {
				isMove = false;
				emission.rate = new ParticleSystem.MinMaxCurve(0.0f);
				return;
			}
			
		}

		// 移動モードが切り替わったタイミングで移動時エフェクトをON/OFFする
		m_isMove = isMove;
		if(m_isMove != m_isMoveOld) {
			// 移動モード
			if (m_isMove) {
				emission.rate = new ParticleSystem.MinMaxCurve(EMISSIONRATE_MOVING);
				m_ps.startLifetime = LIFETIME_MOVING;
			}
			// 通常モード
			else {
				emission.rate = new ParticleSystem.MinMaxCurve(EMISSIONRATE_NORMAL);
				m_ps.startLifetime = LIFETIME_NORMAL;
			}
		}
		m_isMoveOld = m_isMove;
	}

	public void SetRippleSize(float size = 100f)
	{
		if (m_ps == null) {
			Init ();
		}
		
		m_ps.startSize = size;
	}
}

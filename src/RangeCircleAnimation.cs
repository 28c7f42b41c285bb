/*
 * Draws a pulsing range circle with a Projector. startAnim sets the radius, cast time and color
 * and enables the projector. Each frame, Update counts the time down, pulses the radius and alpha,
 * and calls stopAnim once the time runs out.
 */
using UnityEngine;

//範囲サークル
public class RangeCircleAnimation : MonoBehaviour
{
	public Projector	m_projector;
	int					m_effectRange;
	float				m_castTime;
	Color				m_color = Color.white;
	float				m_alpha = 1;

	void Awake()
	{
		stopAnim();
	}

	void Update()
	{
		if (!m_projector.enabled) return;

		if (m_castTime <= 0) {
			stopAnim();
			return;
		}

		// The cast time is in milliseconds, so deltaTime is scaled by 1000. The alpha below ranges
		// over 0 to 2 before the clamp, so it rests at 0.3 for most of the pulse.
		m_castTime -= Time.deltaTime * 1000;
		m_alpha = Mathf.Sin (Time.frameCount * 0.15f) + 1;
		m_alpha = Mathf.Clamp (m_alpha, 0.1f, 0.3f);
		float animEffectRange = Mathf.Abs (Mathf.Sin (Time.frameCount * 0.1f)) * 50.0f;
		m_projector.orthographicSize = m_effectRange + animEffectRange;

		m_projector.material.SetColor ("_Color", m_color * m_alpha);
	}

	public void startAnim(int effectRange, int castTime, Color color)
	{
		m_effectRange = effectRange;
		m_castTime = castTime;
		m_color = color;

		m_projector.enabled = true;
		m_projector.orthographicSize = effectRange;
	}

	public void stopAnim()
	{
		m_effectRange = 0;
		m_castTime = 0.0f;
		m_projector.enabled = false;
	}
}

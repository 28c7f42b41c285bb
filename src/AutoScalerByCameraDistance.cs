/*
 * Rescales its object each frame by its distance to an assigned camera, which must be set through
 * MainCamera before the first Update.
 */
using UnityEngine;

public class AutoScalerByCameraDistance : MonoBehaviour
{
	private Camera m_camera;

	public Camera MainCamera
	{
		set{ m_camera = value; }
	}

	public float m_evenDistance1 = 300.0f;
	public float m_clampMin1 = 200.0f;
	public float m_clampMax1 = 500.0f;
	public float m_evenDistance2 = 500.0f;
	public float m_clampMin2 = 300.0f;
	public float m_clampMax2 = 500.0f;

	void Update()
	{
		float m_evenDistance = m_evenDistance1;
		float m_clampMin = m_clampMin1;
		float m_clampMax = m_clampMax1;

		// When this call returns true, the second set of distance and clamp values replaces the
		// first.
		if(miveVan.ResolutionSetting.RotateScreenNormal()){
   		    m_evenDistance = m_evenDistance2;
			m_clampMin = m_clampMin2;
			m_clampMax = m_clampMax2;
        }

		float l_distance = Vector3.Distance(m_camera.transform.position, transform.position);

		float l_k = 1.0f;
		if(l_distance < m_clampMin){
			l_k = l_distance / m_clampMin;
		}

		l_distance = Mathf.Clamp(l_distance, m_clampMin, m_clampMax);

		// For example, distance 100, clamps 200..500, even distance 300 and a 45° field of view: k
		// = 0.5, the distance clamps to 200, scale = 1 × 200/300 ≈ 0.667, and the final scale is
		// 0.333.
		float l_scale = Mathf.Tan(m_camera.fieldOfView * Mathf.PI / 180) * l_distance / m_evenDistance;


		transform.localScale = Vector3.one * l_scale * l_k;
	}
}

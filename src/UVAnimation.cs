/*
 * Scrolls the texture on this object's skinned mesh renderer. Each frame it adds SpeedU and SpeedV
 * times the frame time to the offsets and writes them, with a tiling of 1, into the property named
 * by PropertyNameTexture.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
{
	public string PropertyNameTexture = "_MainTex_ST";
	public float SpeedU = 0;
	public float SpeedV = 1;

	private float u = 0;
	private float v = 0;
	void Start()
	{
	}

	void Update()
	{
		u += Time.deltaTime * SpeedU;
		v += Time.deltaTime * SpeedV;

		// Wrapping keeps each offset in [0,1). For example, v = 0.98 plus 0.05 becomes 0.03.
		u = Mathf.Repeat (u, 1);
		v = Mathf.Repeat (v, 1);

		SkinnedMeshRenderer smr = GetComponent<SkinnedMeshRenderer> ();

		if (smr) {
			MaterialPropertyBlock mp = new MaterialPropertyBlock();
			mp.SetVector (PropertyNameTexture, new Vector4 (1, 1, u, v));
			smr.SetPropertyBlock (mp);
		}
	}
}

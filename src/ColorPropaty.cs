using UnityEngine;

public class ColorPropaty : MonoBehaviour
{
	public Color color;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		SkinnedMeshRenderer smr = GetComponent<SkinnedMeshRenderer>();

		if (smr)
		{
			MaterialPropertyBlock mp = new MaterialPropertyBlock();
			mp.SetColor("_Color", color);
			smr.SetPropertyBlock(mp);
		}
	}
}

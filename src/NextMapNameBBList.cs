/*
 * Instantiates name-label prefabs as children at given local positions and initializes each one's
 * NextMapNameBB. It can also toggle or clear them all.
 */
using UnityEngine;

public class NextMapNameBBList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_prefabNextNameBB = null;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public bool AddNextMapNameNameBB(int areaWarpId, string mapName, Vector3 position)
	{
		// A missing prefab counts as success with nothing added; only a failed instantiate returns
		// false.
		if (m_prefabNextNameBB == null) {
			return true;
		}

		GameObject obj = GameObject.Instantiate(m_prefabNextNameBB) as GameObject;

		if (obj == null) {
			return false;
		}

		// Scale is saved because reparenting through transform.parent keeps world scale and would
		// alter the local scale. Restoring it keeps the prefab's own value.
		Vector3 scale = obj.transform.localScale;

		obj.transform.parent = this.transform;
		obj.transform.localPosition = position;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = scale;

		NextMapNameBB nmnbb = obj.GetComponent<NextMapNameBB> ();

		if (nmnbb != null) {
			nmnbb.Init(areaWarpId, mapName);
		}

		// For example, map "Town" with id 3 becomes Town_3.
		obj.name = mapName + "_" + areaWarpId;

		return true;
	}

	public void SetActiveAll(bool active)
	{
		if ((active == true && this.gameObject.activeSelf == false) || (active == false && this.gameObject.activeSelf == true)) {
			this.gameObject.SetActive (active);
		}
	}

    public void ClearList()
    {
        WLUITools.DestroyAllChild(this.gameObject, false);
    }
}

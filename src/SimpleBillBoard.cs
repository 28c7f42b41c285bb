/*
 * Rotates this object toward whichever camera is about to render it, optionally turning only about
 * the vertical axis. Start adds a MeshRenderer when none exists, because Unity calls
 * OnWillRenderObject only on objects that have a renderer.
 */
using UnityEngine;

public class SimpleBillBoard : MonoBehaviour
{
	public bool lockVerticalRotation;

	// Use this for initialization
	void Start()
	{
		// Renderer がついてないなら つけておく（仮）
		if (gameObject.GetComponent<MeshRenderer>() == null
		    && gameObject.GetComponent<SkinnedMeshRenderer>() == null) {
			gameObject.AddComponent<MeshRenderer>();
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnWillRenderObject()
	{
		if (Camera.current == null || Camera.current.transform == null) {
			return;
		}

		if (lockVerticalRotation) {
			Vector3 view = Camera.current.transform.position;
			// Setting the target's height to the object's own keeps the rotation about the
			// vertical axis.
			view.y = transform.position.y;
			this.transform.LookAt(view);
		} else {
			// 向きを変更します
			this.transform.LookAt(Camera.current.transform.position);
		}
	}
}

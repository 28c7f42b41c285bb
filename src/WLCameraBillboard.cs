/*
 * Turns this object to face a camera each frame, and can optionally pin it just past the camera's
 * near clip plane. The camera is the assigned one, else the one found by
 * WLUITools.FindNGUI3DCamera in Start, else Camera.main. OnWillRenderObject turns the object again
 * for whichever camera is rendering, so each camera sees it facing that camera.
 */
using System;
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Camera Billboard")]
public class WLCameraBillboard : MonoBehaviour {
	public bool m_positionInFrontOfCamera;	// カメラの前に表示する。
	public float m_offset = 0.0001f;
	public bool m_lockRollRotate = true;
	public Camera m_targetCamera;
	private Camera m_lastCamera;

	/// <summary>
	/// A renderer is added when none exists, because Unity only sends OnWillRenderObject to objects
	/// that have a renderer.
	/// </summary>
	void Start() {
		if (this.gameObject.GetComponent<MeshRenderer>() == null
		&& this.gameObject.GetComponent<SkinnedMeshRenderer>() == null) {
			this.gameObject.AddComponent<MeshRenderer>();
		}

		if (m_targetCamera == null) {
			m_targetCamera = WLUITools.FindNGUI3DCamera();
		}
	}

	// Update is called once per frame
	void Update() {
		m_lastCamera = m_targetCamera;
		if (m_lastCamera == null) {
			m_lastCamera = Camera.main;
		}
		adjustTransform(m_lastCamera);
	}

	private void adjustTransform(Camera camera) {
		// カメラの前に表示する。
		Vector3 dir = camera.transform.forward;
		dir.Normalize();
		if (m_positionInFrontOfCamera) {
			// For example, a near plane of 0.3 and an offset of 0.0001 put the object 0.3001 units
			// along the view direction.
			transform.position = camera.transform.position + dir * (camera.nearClipPlane + m_offset);
		}

		// カメラのロール回転を解除する。
		if (m_lockRollRotate) {
			// Using world up keeps the object upright when the camera rolls. The other branch uses
			// the camera's up, so the object rolls with the camera.
			transform.LookAt(transform.position + camera.transform.rotation * Vector3.forward, Vector3.up);
		}
		else {
			transform.LookAt(transform.position + camera.transform.rotation * Vector3.forward, camera.transform.rotation * Vector3.up);
		}
	}
	
	void OnWillRenderObject() {
		if (Camera.current == null || Camera.current.transform == null) {
			return;
		}
		if (Camera.current == m_lastCamera) {
			adjustTransform(m_lastCamera);
			return;
		}

		adjustTransform(Camera.current);
	}
}

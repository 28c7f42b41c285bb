/*
 * Debug keys: joystick button 8 logs the headset state, plus the switch's setup flag when one is
 * set. R recenters head tracking, but only with an Oculus device loaded.
 */
using UnityEngine;
using UnityEngine.VR;

public class VRControl : MonoBehaviour {
	public MainCameraSwitch m_mcs;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.JoystickButton8)) {
			Debug.Log ("VREnabled:" + VRSettings.enabled);
			Debug.Log ("loadedDevice:" + VRSettings.loadedDevice);
			Debug.Log ("isPresent:" + VRDevice.isPresent);
			if (m_mcs != null) {
				Debug.Log ("setupVREnabled:" + m_mcs.setupVREnabled);
			}
		}
		if (VRSettings.loadedDevice == VRDeviceType.Oculus && Input.GetKeyDown(KeyCode.R))
		{
			InputTracking.Recenter();
		}
	}
}

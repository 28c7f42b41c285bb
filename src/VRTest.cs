/*
 * Begins headset setup at start if VR is enabled. While it is not, each Fire1 press asks the
 * manager to set up the headset.
 */
using UnityEngine;
using UnityEngine.VR;

public class VRTest : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if (VRSettings.enabled == false)
			return;
		VRManager.instance.BeginVRSetup();
	}
	
	// Update is called once per frame
	void Update () {
		if (VRSettings.enabled == true)
			return;
		if (Input.GetButtonDown("Fire1"))
		{
			VRManager.instance.SetupHMDDevice();
		}
	}
}

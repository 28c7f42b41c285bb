/*
 * Builds one GameObject with a MainCameraSwitch, VRTest, and a VRControl tied to that switch, then
 * drives it with key presses and frames. It swaps Debug.output for a StringWriter to capture the
 * report. The finally block puts back the writer, the VR settings, the device and the camera setup
 * so later engine tests start with VR off.
 */
using System.IO;
using UnityEngine;
using UnityEngine.VR;
using Xunit;

namespace Game.Tests
{
	/// <summary>VRTest sets the headset up through VRManager, VRControl reports and recenters it.</summary>
	[Collection("engine")]
	public class VRTests
	{
		[Fact]
		public void VRControlFollowsTheHeadsetThatVRTestSetsUp()
		{
			GameObject go = new GameObject("VR");
			MainCameraSwitch mcs = go.AddComponent<MainCameraSwitch>();
			go.AddComponent<VRTest>();
			go.AddComponent<VRControl>().m_mcs = mcs;
			EngineScene.Frames(1);
			TextWriter log = Debug.output;
			StringWriter got = new StringWriter();
			Debug.output = got;
			try
			{
				// no headset: the button does nothing
				Input.PressKey(KeyCode.JoystickButton0);
				EngineScene.Frames(1);
				Assert.False(VRSettings.enabled);
				VRDevice.Connect(VRDeviceType.Oculus);
				Input.PressKey(KeyCode.JoystickButton0);
				EngineScene.Frames(1);
				Assert.True(VRSettings.enabled);
				Assert.True(miveVan.MainCameraUtil.isEnableOculusRift());

				VRDevice.headPosition = new Vector3(0.1f, 1.6f, 0.2f);
				Input.PressKey(KeyCode.R);
				EngineScene.Frames(1);
				// R recenters: the head's current position becomes the origin.
				Assert.Equal(Vector3.zero, InputTracking.GetLocalPosition(VRNode.Head));
				VRDevice.headPosition += new Vector3(0f, 0f, 0.5f);
				// Later head movement is measured from the recentered origin.
				Assert.Equal(new Vector3(0f, 0f, 0.5f), InputTracking.GetLocalPosition(VRNode.Head));

				Input.PressKey(KeyCode.JoystickButton8);
				EngineScene.Frames(1);
				// Button 8 prints the state lines; Replace drops any carriage returns so only "\n"
				// is compared.
				Assert.Equal("VREnabled:True\nloadedDevice:Oculus\nisPresent:True\nsetupVREnabled:False\n", got.ToString().Replace("\r", ""));
			}
			finally
			{
				Debug.output = log;
				VRSettings.enabled = false;
				VRDevice.Connect(VRDeviceType.None);
				miveVan.MainCameraUtil.setupOculusRigtVR(false);
				Object.Destroy(go);
			}
		}
	}
}

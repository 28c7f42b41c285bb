/*
 * Start clears the VR setup flag and runs Setup, which calls
 * miveVan.MainCameraUtil.setupOculusRigtVR with false and then activates the normal camera object
 * if one is assigned. Setup reads neither the flag nor the other serialized fields.
 */
using UnityEngine;
using belmelin;

public class MainCameraSwitch : MonoBehaviour {
    [SerializeField] GameObject     m_mainCamera;
    [SerializeField] GameObject     m_normalCamera;
    [SerializeField] bool           m_forceOVR;

    [SerializeField] GameObject     m_prefabMouseCursor;
    [SerializeField] GameObject     m_prefabMouseCursor3D;

    [SerializeField] Camera[]       m_2DCameraList;

    /// <summary>
    /// Only the setupVREnabled property reads or writes this flag after Start resets it.
    /// </summary>
    bool    m_setupVREnabled;


	// Use this for initialization
	void Start () {
        m_setupVREnabled = false;
        Setup();
	}

    void Setup() {
        miveVan.MainCameraUtil.setupOculusRigtVR(false);
        if (m_normalCamera != null)
        {
            m_normalCamera.SetActive(true);
        }
    }

    public bool setupVREnabled {
        get { return m_setupVREnabled; }
        set { m_setupVREnabled = value; }
    }

    void Update() {
    }
}

/*
 * Builds the stat allocation screen. On Start it instantiates the character view, radar chart,
 * sub-UI, control and effect prefabs, plus a tutorial when the class is in SA mode and the
 * tutorial is unfinished, and wires them all into StatAllocationControl. Nothing is built unless
 * StatAllocationExclusiveLayer has set the static m_exclusiveLayer first. The first Update blanks
 * the main and sky cameras by zeroing their culling masks, and Destroy restores them after
 * removing every instantiated object. Closing runs from the control's delegate through the layer's
 * closeLayer back to Destroy here, while server results pass down to the control.
 */
using UnityEngine;

    public class StatAllocationMain : MonoBehaviour
    {
        public GameObject m_prefabStatAllocateControl;
        public GameObject m_prefabSubNGUI;
        public GameObject m_prefabCameraAndRadarChart;
        public GameObject m_prefabCameraAndCharaView;
		public GameObject m_prefabCameraEffect;
        public GameObject m_prefabStatAllocationTutorial;

        private GameObject m_objStatAllocateControl;
        private GameObject m_objSubNGUI;
        private GameObject m_objRadarChartControlAndCamera;
        private GameObject m_objCharaViewAndCamera;
        private GameObject m_objCameraAndEffect;
        private GameObject m_objStatAllocationTutorial;

        private StatAllocationControl m_StatAllocationControl;
        private StatAllocationCharaViewControl m_CharaViewControl;
        private StatAllocationTutorial m_Tutorial;

        private misaRex.InstanceManager m_im;
        private misaRex.GameDataSet m_iGDS;
        private misaRex.GameOptionDataSet m_iGOP;

		private Camera m_mainCamera;
        private int m_cullingMask;
        private Camera m_skyCamera;
        private int m_cullingMaskSkyCamera;

        private bool m_hideMainCamera;
		
        /// <summary>
        /// Set by StatAllocationExclusiveLayer.openLayer, this is the only link from the
        /// instantiated prefab back to its layer. Start uses it as a gate and OnClose uses it to
        /// close the layer.
        /// </summary>
        public static StatAllocationExclusiveLayer m_exclusiveLayer = null;

        void Start()
        {
			// Without a layer, Start leaves everything unset, so the camera hiding on the first
			// Update finds no cameras and changes nothing.
			if(m_exclusiveLayer == null) {
				return;
			}

            m_im = misaRex.InstanceManager.getInstance();
            m_iGDS = (misaRex.GameDataSet)m_im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
            m_iGOP = (misaRex.GameOptionDataSet)m_im.getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);

            m_mainCamera = Camera.main;
            GameObject obj = miveVan.MainCameraUtil.getSkyCameraObject();
            if(obj) {
                m_skyCamera = (Camera)obj.GetComponent<Camera>();
            }
            m_hideMainCamera = false;

            LoadUI();
        }

        void Update() 
        {
            // This runs once. The previous masks are saved so RestoreMainCamera can put them back.
            if(!m_hideMainCamera) {
                HideMainCamera();
                m_hideMainCamera = true;
            }
        }

        private void HideMainCamera()
        {
            if(m_mainCamera) {
                m_cullingMask = m_mainCamera.cullingMask;
                m_mainCamera.cullingMask = 0;
            }
            if(m_skyCamera) {
                m_cullingMaskSkyCamera = m_skyCamera.cullingMask;
                m_skyCamera.cullingMask = 0;
            }
        }

        private void RestoreMainCamera()
        {
            if(m_mainCamera) {
                m_mainCamera.cullingMask = m_cullingMask;
                // Clearing the references makes a second restore a no-op instead of reapplying
                // masks saved earlier.
                m_mainCamera = null;
            }
            if(m_skyCamera) {
                m_skyCamera.cullingMask = m_cullingMaskSkyCamera;
                m_skyCamera = null;
            }
        }

        private void LoadUI()
        {
            m_objCharaViewAndCamera = GameObject.Instantiate(m_prefabCameraAndCharaView) as GameObject;
            // Passing true includes inactive objects, so the components are found even if their
            // objects are disabled in the prefab.
            StatAllocationCharaViewControl charaCtrl = m_objCharaViewAndCamera.GetComponentInChildren<StatAllocationCharaViewControl>(true);
            m_CharaViewControl = charaCtrl;

            m_objRadarChartControlAndCamera = GameObject.Instantiate(m_prefabCameraAndRadarChart) as GameObject;
            RadarChartControl radarCtrl = m_objRadarChartControlAndCamera.GetComponentInChildren<RadarChartControl>(true);

            m_objSubNGUI = GameObject.Instantiate(m_prefabSubNGUI) as GameObject;
            // Looked up by name; if no MagicSquare child exists, the control is simply not given
            // one.
            Transform trMagicSquare = m_objSubNGUI.transform.FindChild("MagicSquare");

            m_objStatAllocateControl = GameObject.Instantiate(m_prefabStatAllocateControl) as GameObject;
            StatAllocationControl statAllocCtrl = m_objStatAllocateControl.GetComponentInChildren<StatAllocationControl>(true);
            m_StatAllocationControl = statAllocCtrl;

            m_objCameraAndEffect = GameObject.Instantiate(m_prefabCameraEffect) as GameObject;
			StatAllocationPowerupEffect effectCtrl = m_objCameraAndEffect.GetComponentInChildren<StatAllocationPowerupEffect>();

			bool isSaMode = m_iGDS.m_myStatus.isSaModeStatus(m_iGDS.m_myStatus.GetClassID());
			// The tutorial is created only when the class is in SA mode and the STAT_ALLOCATION
			// tutorial isn't finished; otherwise the control is given null explicitly.
			if(isSaMode && !m_iGDS.getCharacterTutorialStatus().isFinished(TutorialStatusData.Type.STAT_ALLOCATION)) {
				m_objStatAllocationTutorial = GameObject.Instantiate(m_prefabStatAllocationTutorial) as GameObject;
				m_Tutorial = m_objStatAllocationTutorial.GetComponent<StatAllocationTutorial>();
				statAllocCtrl.SetTutorialControl(m_Tutorial);
			}
			else {
				statAllocCtrl.SetTutorialControl(null);
			}

            statAllocCtrl.delegateClose = OnClose;
            statAllocCtrl.SetGameDataSet(m_iGDS);
            statAllocCtrl.SetRadarChartControl(radarCtrl);
            statAllocCtrl.SetCharaViewControl(charaCtrl);
            statAllocCtrl.SetPowerupEffect(effectCtrl);

			if(trMagicSquare) {
				m_StatAllocationControl.SetObjMagicSquare(trMagicSquare.gameObject);
			}

            // InitUI comes after every setter, so the control starts with its tutorial, data set,
            // chart, view, effect and any magic square that was found already in place.
            statAllocCtrl.InitUI();

        }

        public void Destroy()
        {
            if(m_objStatAllocateControl) {
                // The control's own Destroy runs before its object is destroyed.
                if(m_StatAllocationControl) {
                    m_StatAllocationControl.Destroy();
                }
                GameObject.Destroy(m_objStatAllocateControl);
            }
            m_objStatAllocateControl = null;
            m_StatAllocationControl = null;

            if(m_objSubNGUI) {
                GameObject.Destroy(m_objSubNGUI);
                m_objSubNGUI = null;
            }

            if(m_objRadarChartControlAndCamera) {
                GameObject.Destroy(m_objRadarChartControlAndCamera);
                m_objRadarChartControlAndCamera = null;
            }

            if(m_CharaViewControl){
                m_CharaViewControl.Destroy();
            }

            if(m_objCharaViewAndCamera) {
                GameObject.Destroy(m_objCharaViewAndCamera);
                m_objCharaViewAndCamera = null;
            }

            if(m_objCameraAndEffect) {
                GameObject.Destroy(m_objCameraAndEffect);
                m_objCameraAndEffect = null;
            }

			if(m_Tutorial) {
				m_Tutorial.Destroy();
				m_Tutorial = null;
			}

			if(m_objStatAllocationTutorial) {
				GameObject.Destroy(m_objStatAllocationTutorial);
				m_objStatAllocationTutorial = null;
			}

            // Cameras are restored last, after all screen objects are destroyed.
            RestoreMainCamera();
        }

        public void OnClose()
        {
            // closeLayer calls Destroy on this component and then destroys the object it sits on.
            if(m_exclusiveLayer != null) {
                m_exclusiveLayer.closeLayer();
            }
        }

        public void ResultStatAllocationCommand(misaRex.PlayerDataSet.StatAllocationResult res, misaRex.SendMessage.StatAllocationCommandId cmd)
        {
            // Results are forwarded to the control only while it still exists.
            if(m_StatAllocationControl) {
                m_StatAllocationControl.ResultStatAllocationCommand(res, cmd);
            }
        }
    }

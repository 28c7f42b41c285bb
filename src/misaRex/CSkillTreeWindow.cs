/*
 * Drives the skill tree screen as an exclusive layer. openLayer loads the skill sphere prefab
 * under the NGUI "UI Root", slides it down from above the screen, clears the skill tree status in
 * the shared GameDataSet and sends a skill tree info request. Each frame, proceed moves the mode
 * from INIT to WAIT, then to MAIN once the reply fills that status. When the controller reports
 * IsClose, closeLayer restores the camera mask, closes the controller and destroys the object.
 * openLayer must run before proceed, because proceed reads the controller that openLayer sets.
 */
using System;
using belmelin;
using wrap;
using util;
using drawLib;

namespace misaRex
{
    public class CSkillTreeWindow : PROTOCOL_ID, IExclusiveLayer
	{
		private const int   TIMEOUT = 30000;				// @comment 通信タイムアウト

		// @comment クラスのフィールド
		private GameDataSet		m_iGDS = null;

		private MODE						m_mode;
		private long						m_timer;
		private drawLib.CBaseMenuWindow		m_baseMenuWindow		= null;
		/// <summary>
		/// Blocks a second open, and gates both proceed and key handling; closeLayer clears it.
		/// </summary>
		private bool						m_openLayerFlag			= false;
		private bool						m_isReturnMenu			= false;

		private UnityEngine.GameObject m_gameObject = null;
		private SkillSphereController m_skillSphereController = null;

		public enum MODE
		{
			INIT = 0,
			WAIT,
			MAIN,
			EXIT,
			ERROR
		}

		public CSkillTreeWindow()
		{
			initialize();
		}
	
		public void initialize()
		{
			m_baseMenuWindow		= null;
			m_openLayerFlag			= false;
			
			m_iGDS					= null;

			this.m_mode = MODE.INIT;
		}
	
		public void cleanup()
		{
			initialize();
		}

		public int getType()
		{
			return 74;
		}

		public wrap.String getTypeName()
		{
			return new wrap.String("SkillTreeWindow");
		}

		public bool isOpenLayer()
		{
			return m_openLayerFlag;
		}

		public bool openLayer(int param)
		{
			// Opening again while already open returns false and loads no second prefab.
			if (m_openLayerFlag)
			{
				return false;
			}

			this.m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

			if (null == this.m_iGDS)
			{
				return false;
			}

			this.m_isReturnMenu = false;
			this.m_openLayerFlag = true;

			var uiRoot = UnityEngine.GameObject.Find("UI Root");
			if (uiRoot == null)
			{
				Utilwl3d.log(4, "UI Root Not Found!");
				return false;
			}

			this.m_gameObject = NGUITools.AddChild(uiRoot, (UnityEngine.GameObject)UnityEngine.Resources.Load("prefabs/ixsavioNGUI/SkillSphere/SkillSphereWindow"));
			// Places the panel one screen height up, so the 0.3 second tween slides it down to the
			// local origin.
			this.m_gameObject.transform.localPosition = new UnityEngine.Vector3(0, UnityEngine.Screen.height, 0);
			TweenPosition.Begin(this.m_gameObject, 0.3f, UnityEngine.Vector3.zero);

			this.m_skillSphereController = this.m_gameObject.GetComponent<SkillSphereController>();

			// Cleared before sending, so WAIT advances only once this request is answered, not on
			// data left from an earlier open.
			this.m_iGDS.m_skillTreeStatus = null;

			this.setMode(MODE.INIT);

			var sendMessage = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
			int SendedSkillTreeCommandReqNo = this.m_iGDS.generateSkillTreeCommandReqNo();
			// The request number is stored only when the send reports success, but openLayer
			// returns true either way.
			if (sendMessage.clientSkillTreeInfoRequest(SendedSkillTreeCommandReqNo))
			{
				this.m_iGDS.setSendedSkillTreeCommandReqNo(SendedSkillTreeCommandReqNo);
			}
			return this.m_openLayerFlag;
		}

		public void closeLayer()
		{
			if (this.m_skillSphereController != null)
			{
				this.m_skillSphereController.RestoreCameraMask();
				this.m_skillSphereController.Close();
			}

			// Destruction is deferred by 0.5 seconds rather than done immediately.
			UnityEngine.Object.Destroy(this.m_gameObject, 0.5f);

			this.m_openLayerFlag			= false;
		}

		public void exitLayer()
		{
		}

		public bool keyEventProceed(MultiKeyInput mkeyInp)
		{
			if (!m_openLayerFlag)
			{
				return false;
			}		

			// Returns true whenever the layer is open, without reading the input.
			return m_openLayerFlag;
		}

		public bool proceed(float flameTime)
		{
			if (!m_openLayerFlag)
				return false;

			switch (this.m_mode)
			{
				case MODE.INIT:
					this.m_mode = MODE.WAIT;
					break;

				case MODE.WAIT:
					if (this.m_iGDS.m_skillTreeStatus != null)
					{
						this.m_mode = MODE.MAIN;
					}
					break;

				case MODE.MAIN:
					break;
			}

			// Checked in every mode, so dismissing the panel closes the layer even while the reply
			// is still awaited.
			if (this.m_skillSphereController.IsClose)
			{
				closeLayer();
			}

			return m_openLayerFlag;
		}

		public void draw(Graphics g)
		{
		}

		public bool isReturnMenu()
		{
			return m_isReturnMenu;
		}

		public void rotateSetting()
		{
		}

		/// <summary>
		/// Records the start time only when entering WAIT; other modes are just assigned.
		/// </summary>
		private void setMode(MODE mode)
		{
			switch (mode)
			{
				case MODE.INIT:
					break;

				case MODE.WAIT:
					m_timer = wrap.JavaSystem.currentTimeMillisStatic();
					break;

				case MODE.MAIN:
					break;

				default:
					break;
			}

			this.m_mode = mode;
		}
	}
}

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
using observer;

namespace misaRex
{
    /// <summary>
    /// 受信 (ビッグエンディアン、GameMain が registerRecvMessage で登録):
    ///   SV_SKILL_TREE_DATA_NOTIFY: SkillTreeDataSet.recvSkillTreeDataNotify の形 -> GameDataSet.m_skillTreeData
    ///   SV_SKILL_TREE_INFO_NOTIFY: SkillTreeStatus.recvSkillTreeInfoNotify の形 -> GameDataSet.m_skillTreeStatus
    ///   SV_SKILL_TREE_COMMAND_RESULT: int32 リクエスト番号, int32 結果 (SkillTreeCommandResult、解放できたら OK_OPENED),
    ///     int32 最後に解放したスキルID -> GameDataSet.m_skillTreeResult, m_skillTreeLastUnlockSkillId
    ///   SV_CHARACTER_TUTORIAL_STATUS_LIST_NOTIFY: TutorialStatusData.recvTutorialStatusListNotify の形
    ///     -> GameDataSet.m_characterTutorialStatus
    /// </summary>
    public class CSkillTreeWindow : PROTOCOL_ID, IExclusiveLayer, IRecvMessageObserver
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
				this.m_openLayerFlag = false;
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
					this.setMode(MODE.WAIT);
					break;

				case MODE.WAIT:
					if (this.m_iGDS.m_skillTreeStatus != null)
					{
						this.m_mode = MODE.MAIN;
					}
					else if (wrap.JavaSystem.currentTimeMillisStatic() - this.m_timer > TIMEOUT)
					{
						this.setMode(MODE.ERROR);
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

		/// <summary>受信するメッセージを登録する</summary>
		public void registerRecvMessage(RecvMessage rm)
		{
			// ツリーとチュートリアルの状態はゾーンに入ったときに届く
			rm.addRecvProcMap(SV_SKILL_TREE_DATA_NOTIFY, this, GameDataSet.GAMEMODE.ZONELOGIN, "CSkillTreeWindow");
			rm.addRecvProcMap(SV_CHARACTER_TUTORIAL_STATUS_LIST_NOTIFY, this, GameDataSet.GAMEMODE.ZONELOGIN, "CSkillTreeWindow");
			rm.addRecvProcMap(SV_SKILL_TREE_DATA_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CSkillTreeWindow");
			rm.addRecvProcMap(SV_SKILL_TREE_INFO_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CSkillTreeWindow");
			rm.addRecvProcMap(SV_SKILL_TREE_COMMAND_RESULT, this, GameDataSet.GAMEMODE.MAIN, "CSkillTreeWindow");
			rm.addRecvProcMap(SV_CHARACTER_TUTORIAL_STATUS_LIST_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CSkillTreeWindow");
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			switch (protocolType)
			{
			case SV_SKILL_TREE_DATA_NOTIFY:
				gds.m_skillTreeData = SkillTreeDataSet.recvSkillTreeDataNotify(binAdp);
				break;
			case SV_SKILL_TREE_INFO_NOTIFY:
				gds.m_skillTreeStatus = SkillTreeStatus.recvSkillTreeInfoNotify(binAdp);
				break;
			case SV_SKILL_TREE_COMMAND_RESULT:
				binAdp.readInt32();
				gds.m_skillTreeResult = binAdp.readInt32();
				gds.m_skillTreeLastUnlockSkillId = binAdp.readInt32();
				break;
			case SV_CHARACTER_TUTORIAL_STATUS_LIST_NOTIFY:
				gds.m_characterTutorialStatus = TutorialStatusData.recvTutorialStatusListNotify(binAdp);
				break;
			}
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			recvMessage(protocolType, new BinaryAdapter(data, 0, dataLength));
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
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

/*
 * Keeps the achievement list sent by the server and opens or closes the achievement window as an
 * exclusive layer. Each list notification rebuilds m_achievementDataList and recounts the achieved
 * but unclaimed entries. openLayer creates the window prefab under "UI Root" and hands it to
 * AchievementWindowControl. closeLayer sends a reward acceptance request when that control reports
 * accepted rewards, then destroys the window and clears the tutorial achievement flag. Reward
 * results reach the control only while it exists.
 */
using System.Collections.Generic;
using wrap;
using UnityEngine;
using util;
using drawLib;
using belmelin;
using ePacket;
using observer;

namespace misaRex
{
    //! 実績レイヤー
    public class CAchievementWindow : PROTOCOL_ID, IExclusiveLayer, IRecvMessageObserver
    {
		/// <summary>
		/// Values for the openLayer param; any value other than 1 opens in normal mode.
		/// </summary>
		public const int ACHIEVEMENT_MODE_NORMAL	= 0;
		public const int ACHIEVEMENT_MODE_TUTORIAL	= 1;
		/// <summary>
		/// Set only after loadPrefab succeeds, and cleared at the end of closeLayer.
		/// </summary>
		private bool m_openLayerFlag;
        public bool m_isReturnMenu;
        private GameObject m_achievementObj;
		public AchievementWindowControl m_achievementWindowControl;
		/// <summary>
		/// Number of entries with status ACHIEVE in the last list received; reset by initialize and
		/// by every list.
		/// </summary>
		private int m_rewardCount;
		private readonly string PREFAB_ACHIEVEMENT_WINDOW	= "prefabs/ekoNGUI/Achievement/AchievementWindow";

		//! 実績情報
		public List<AchievementData> m_achievementDataList = new List<AchievementData>();

		/// <summary>
		/// Cast straight from a byte on the wire, so declaration order matters: 0 to 3 map to NONE
		/// to FINISH.
		/// </summary>
		public enum AchievementStatus
		{
			NONE,
			ACTIVE,
			ACHIEVE,
			FINISH,
		}

		public class AchievementData
		{
			public int					m_achievementId;
			public string				m_title;
			public int					m_category;
			public string				m_description;
			public string				m_hint;
			public List<RewardItemData>	m_rewardItemList;
			public int					m_rewardPoint;
			public AchievementStatus	m_status;
			public int					m_progressMax;
			public int					m_progressNum;

			public AchievementData()
			{
				// An id of -1 is the wire marker for the tutorial dummy entry that
				// recvAchievementList skips.
				m_achievementId		= -1;
				m_title				= string.Empty;
				m_category			= 0;
				m_description		= string.Empty;
				m_hint				= string.Empty;
				m_rewardItemList	= new List<RewardItemData>();
				m_rewardPoint		= 0;
				m_status			= AchievementStatus.NONE;
				m_progressMax		= 0;
				m_progressNum		= 0;
			}
		}
		public struct RewardItemData
		{
			public string	m_itemName;
			public int		m_num;
		}

        public CAchievementWindow()
        {
        }

		//! 初期化
		public void initialize()
		{
			m_achievementDataList.Clear();
			m_rewardCount			= 0;
		}

        //! Windowを開く
		//! param: 0が通常起動、1がチュートリアル起動
        public bool openLayer(int param)
        {
            // A second open returns false and leaves the existing window as it is.
            if (m_openLayerFlag == true)
            {
                return false;
            }
			m_isReturnMenu = false;

			// loadPrefab returns true at once if the object already exists, so the tutorial choice
			// only affects the first instantiation.
			if (!loadPrefab(param == ACHIEVEMENT_MODE_TUTORIAL ? true : false))
			{
				return false;
			}

			m_openLayerFlag = true;

			return m_openLayerFlag;
        }

        //! 実績Window を閉じる
        public void closeLayer()
        {
            if (m_openLayerFlag == false)
			{
				return;
			}
			// Must come before release, because requestAcceptReward reads acceptRewardNum from the
			// control that release sets to null.
			requestAcceptReward();
			release();
			GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			gameDataSet.m_tutorialAchievementFlag = false;
            m_openLayerFlag = false;
        }

        //!	レイヤー種類を返す。
        public int getType()
        {
            return (int)CExclusiveGroupID.ACHIEVEMENT;
        }

        //!	レイヤー名を返す。
        public wrap.String getTypeName()
        {
            return new wrap.String(("AchievementWindow"));
        }

        //! Windowが開いているかどうかを返す
        public bool isOpenLayer()
        {
            return (m_openLayerFlag);
        }

        //!	レイヤーが禁じられたときに呼ばれるメソッド
        public void exitLayer()
        {
        }

        public bool keyEventProceed(MultiKeyInput mkeyInput)
        {
            return true;
        }

        public bool proceed(float flameTime)
        {
            return true;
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
        
        //! 実績リストを受信した時に呼ばれる
        public void recvAchievementList(BinaryAdapter binAdp)
        {
			m_achievementDataList.Clear();
			m_rewardCount			= 0;
			// Per entry, the wire order is: 32-bit id, title, 32-bit category, description, hint,
			// reward items, 16-bit points, 8-bit status, 16-bit max, then 16-bit progress.
			int achievementNum		= binAdp.readInt16();
			for (int achievementIndex=0 ; achievementIndex<achievementNum ; achievementIndex++)
			{
				AchievementData achievementData = new AchievementData();

				achievementData.m_achievementId = binAdp.readInt32();
				// For id -1, nothing more is read and nothing is added, so the list can hold fewer
				// entries than achievementNum.
				if (achievementData.m_achievementId == -1)
				{
					//! チュートリアル用のダミー
					continue;
				}

				achievementData.m_title			= binAdp.readString().ToString();
				achievementData.m_category		= binAdp.readInt32();
				// Each "@n" token becomes a real line break.
				achievementData.m_description	= Utilwl3d.replaceString(binAdp.readString(), "@n", "\n").ToString();
				achievementData.m_hint			= Utilwl3d.replaceString(binAdp.readString(), "@n", "\n").ToString();
				achievementData.m_rewardItemList.Clear();
				int rewardItemNum = binAdp.readInt16();
				// Each reward item is a name string followed by a 16-bit count.
				for (int rewardItemIndex=0 ; rewardItemIndex<rewardItemNum ; rewardItemIndex++)
				{
					RewardItemData rewardItemData;
					rewardItemData.m_itemName	= binAdp.readString().ToString();
					rewardItemData.m_num		= binAdp.readInt16();
					achievementData.m_rewardItemList.Add(rewardItemData);
				}
				achievementData.m_rewardPoint	= binAdp.readInt16();
				achievementData.m_status		= (AchievementStatus)binAdp.readInt8();
				// For example, statuses ACHIEVE, FINISH, ACHIEVE give m_rewardCount 2, so
				// isRewardItem returns true.
				if (achievementData.m_status == AchievementStatus.ACHIEVE)
				{
					m_rewardCount++;
				}
				achievementData.m_progressMax	= binAdp.readInt16();
				achievementData.m_progressNum	= binAdp.readInt16();

				m_achievementDataList.Add(achievementData);
			}
		}

		//! 受信するメッセージを登録する: 実績リスト(いつでも)と、開いている画面への報酬受け取り結果
		public void registerRecvMessage(RecvMessage rm)
		{
			// Both protocols are registered for the MAIN game mode only.
			rm.addRecvProcMap(SV_ACHIEVEMENT_LIST_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CAchievementWindow");
			rm.addRecvProcMap(SV_ACHIEVEMENT_REWARD_RESULT, this, GameDataSet.GAMEMODE.MAIN, "CAchievementWindow");
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			if (protocolType == SV_ACHIEVEMENT_LIST_NOTIFY)
			{
				recvAchievementList(binAdp);
			}
			else if (protocolType == SV_ACHIEVEMENT_REWARD_RESULT && m_achievementWindowControl != null)
			{
				m_achievementWindowControl.recvAchievementRewardResult(binAdp);
			}
		}

		//! 受信の他の形は使わない
		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}

		//! 受け取っていない報酬があるかどうかを返す
		public bool isRewardItem()
		{
			return (m_rewardCount != 0);
		}

		//! Prefab読み込み
		private bool loadPrefab(bool isTutorial)
		{
			// Reuses an existing window rather than creating a second instance.
			if (m_achievementObj != null)
			{
				return true;
			}

            GameObject uiRootGameObject = GameObject.Find("UI Root");
            if (uiRootGameObject == null)
            {
                Utilwl3d.log(Log.DIALOG, "[CAchievementWindow]UI Root Not Found!");
                return false;
            }

            Object achievementPrefabObj = Resources.Load(PREFAB_ACHIEVEMENT_WINDOW);
            if (achievementPrefabObj == null)
            {
				Utilwl3d.log(Log.DIALOG, PREFAB_ACHIEVEMENT_WINDOW + " load error!");
                return false;
            }
			m_achievementObj				= (GameObject)Object.Instantiate(achievementPrefabObj);
            // Parented to UI Root with position, rotation and scale reset, so the prefab sits at
            // the root origin at unit scale.
            m_achievementObj.transform.parent           = uiRootGameObject.transform;
            m_achievementObj.transform.localPosition    = new Vector3();
            m_achievementObj.transform.localRotation    = new Quaternion();
			m_achievementObj.transform.localScale       = new Vector3(1.0f, 1.0f, 1.0f);
			m_achievementWindowControl						= m_achievementObj.GetComponent<AchievementWindowControl>();
			// initialize runs before makeItem, which builds the items in the mode that initialize
			// set.
			m_achievementWindowControl.initialize(isTutorial);
			m_achievementWindowControl.makeItem();

			return true;
		}
	
		//! リリース処理
		private void release()
		{
			// The control is released before the GameObject that holds it is destroyed.
			if (m_achievementWindowControl != null)
			{
				m_achievementWindowControl.release();
				m_achievementWindowControl	= null;
			}
			if (m_achievementObj != null)
			{
				Object.Destroy(m_achievementObj);
				m_achievementObj			= null;
			}
        }

		//! 報酬の受け取りリクエスト
		private void requestAcceptReward()
		{
			// No request is sent if the window was never loaded or if the control counts no
			// accepted rewards.
			if (m_achievementWindowControl != null && m_achievementWindowControl.acceptRewardNum > 0)
			{
				//! 報酬受け取り処理
				SendMessage sendMessage		= (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
				sendMessage.clientAchievementAcceptRewardRequest();
			}
		}

		//! 実績機能が有効かどうかを返す
		public static bool isEnableAchievement()
		{
			return true;
		}
	}
}

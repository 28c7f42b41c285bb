/*
 * Opens the passive skill prefab as an exclusive layer and fetches its data in one round trip.
 * openLayer clears GameDataSet.m_passiveSkillList, registers this object for
 * SV_PASSIVE_SKILL_LIST_NOTIFY and sends the request. recvMessage builds a new dictionary, stores
 * it back in GameDataSet and passes the result code to the control. The layer closes when the
 * control reports IsClose or is missing, and SetReturnMenu decides what isReturnMenu tells the
 * caller afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using util;
using drawLib;
using observer;

namespace misaRex
{
	/// <summary>
	/// 恩恵 (パッシブスキル) 画面の排他ウィンドウ (GameDataSet.m_passiveWindow)。
	/// openLayer でプレハブ (PassiveWindowControl) を UI Root の下に出し、一覧を要求する (clientPassiveSkillListRequest)。
	/// 受信 SV_PASSIVE_SKILL_LIST_NOTIFY (ビッグエンディアン):
	///   int32 結果 (0: 成功), int16 件数, 件数分 {int32 スキルID, string 名前, string 説明, int32 アイコン番号,
	///   int8 引き継ぎの種類 (SkillDataSet.InheritType), int8 職業ID}
	/// を GameDataSet.m_passiveSkillList (スキル -> 職業ID) に入れ、画面に結果を知らせる。画面の「戻る」「閉じる」で閉じる。
	/// </summary>
	public class CPassiveWindow : PROTOCOL_ID, IExclusiveLayer, IRecvMessageObserver
	{
		private const string PREFAB_PASSIVE_WINDOW = "prefabs/ekoNGUI/PassiveWindow/PassiveWindow";

		private bool					m_openLayerFlag = false;
		private bool					m_isReturnMenu = false;
		private GameObject				m_windowObj = null;
		private PassiveWindowControl	m_control = null;

		public int getType()
		{
			return GameDataSet.CTRLMODE_PASSIVE_SKILL_WINDOW;
		}

		public wrap.String getTypeName()
		{
			return new wrap.String("PassiveWindow");
		}

		public bool isOpenLayer()
		{
			return m_openLayerFlag;
		}

		public bool openLayer(int param)
		{
			if (m_openLayerFlag)
			{
				return false;
			}
			InstanceManager im = InstanceManager.getInstance();
			GameDataSet gds = (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
			GameObject prefab = (GameObject)Resources.Load(PREFAB_PASSIVE_WINDOW);
			// Refuses to open without GameDataSet or the prefab, before anything is created.
			if (gds == null || prefab == null)
			{
				return false;
			}
			m_windowObj = WLUITools.OpenPrefab(null, prefab, false, false, 100);
			m_control = m_windowObj.GetComponent<PassiveWindowControl>();
			m_control.initialize();
			m_isReturnMenu = false;
			m_openLayerFlag = true;

			// 一覧は受信で作り直す
			gds.m_passiveSkillList = null;
			// Registration is repeated on each open, just before the request is sent, so the reply
			// is routed to this object.
			RecvMessage rm = (RecvMessage)im.getInstance(INSTANCEID.RECV_MESSAGE);
			if (rm != null)
			{
				rm.addRecvProcMap(SV_PASSIVE_SKILL_LIST_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CPassiveWindow");
			}
			SendMessage sendMessage = (SendMessage)im.getInstance(INSTANCEID.SENDMESSAGE);
			if (sendMessage != null)
			{
				sendMessage.clientPassiveSkillListRequest();
			}
			return true;
		}

		/// <summary>閉じたあとメニューに戻るか (画面の「戻る」で true)</summary>
		public void SetReturnMenu(bool flag)
		{
			m_isReturnMenu = flag;
		}

		public void closeLayer()
		{
			if (!m_openLayerFlag)
			{
				return;
			}
			// The flag drops first, so re-entering closeLayer returns early.
			m_openLayerFlag = false;
			if (m_control != null)
			{
				m_control.Release();
			}
			if (m_windowObj != null)
			{
				Object.Destroy(m_windowObj);
			}
			m_control = null;
			m_windowObj = null;
		}

		public void exitLayer()
		{
		}

		public bool keyEventProceed(MultiKeyInput mkeyInput)
		{
			return m_openLayerFlag;
		}

		public bool proceed(float oneFrameSpeed)
		{
			if (!m_openLayerFlag)
			{
				return false;
			}
			// 画面がエラーで閉じた・消えた
			if (m_control == null || m_control.IsClose)
			{
				// Closing clears the flag, so proceed reports the layer closed in the same frame.
				closeLayer();
			}
			return m_openLayerFlag;
		}

		public bool isReturnMenu()
		{
			return m_isReturnMenu;
		}

		public void draw(Graphics g)
		{
		}

		public void rotateSetting()
		{
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			// Any other protocol is ignored, since only the passive list is parsed here.
			if (protocolType != SV_PASSIVE_SKILL_LIST_NOTIFY)
			{
				return;
			}
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			int result = binAdp.readInt32();
			// The count is read as 16-bit, unlike the 32-bit result before it.
			int num = binAdp.readInt16();
			Dictionary<SkillDataSet, int> list = new Dictionary<SkillDataSet, int>();
			for (int i = 0; i < num; i++)
			{
				SkillDataSet sds = new SkillDataSet();
				sds.m_id = binAdp.readInt32();
				sds.m_name = binAdp.readString();
				sds.m_skillInfo = binAdp.readString();
				sds.m_iconId = binAdp.readInt32();
				sds.m_inheritType = (SkillDataSet.InheritType)binAdp.readInt8();
				// The job ID is the entry's final byte. It is read after the inherit type to
				// follow the message's field order.
				list[sds] = binAdp.readInt8();
			}
			// Stored even if the layer closed in the meantime. Only the result notice below needs
			// an open window.
			gds.m_passiveSkillList = list;
			if (m_openLayerFlag && m_control != null)
			{
				// The control receives the raw result code, where 0 means success.
				m_control.SetCommunicateResult(result);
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
	}
}

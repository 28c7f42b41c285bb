/*
 * Runs the content finder as an exclusive layer that shows one of three views at a time, because
 * openView always calls closeView first. openLayer registers four receive handlers, then shows the
 * waiting view if m_finderInfo.id is already set, or else the list view along with a list request.
 * proceed watches the live view and either swaps to the waiting view or closes the layer.
 * recvMessage fills the list and reports join and withdraw outcomes to the live view, or updates
 * m_finderInfo.id itself when that view is absent. A matched or ended notification clears the id
 * and replaces the waiting view with the message box.
 */
using UnityEngine;
using util;
using drawLib;
using observer;

namespace misaRex
{
	/// <summary>
	/// ファインダー (コンテンツの自動マッチング) の排他ウィンドウ (GameDataSet.m_finderWindow)。
	/// マッチング中でなければ一覧の画面 (FinderController) を出して一覧を要求し、マッチング中 (m_finderInfo.id が 0 以上)
	/// なら待ちの画面 (FinderResultController) を出す。登録が通ると待ちの画面に替わり、マッチングが終わった通知で
	/// 知らせの画面 (FinderMessageBox) を出す。画面が閉じたら閉じる。
	/// 受信 (ビッグエンディアン):
	///   SV_PARTY_MATCHING_AREA_LIST_RESULT: int32 結果 (0: 成功), int16 件数, 件数分 {int32 コンテンツID, string 名前,
	///     int16 推奨レベル, int32 背景のマップID, int8 参加できる, int8 クリア済み, string 説明}
	///   SV_PARTY_MATCHING_JOIN_RESULT     : int32 結果 (0: 登録した)
	///   SV_PARTY_MATCHING_WITHDRAW_RESULT : int32 結果 (0: 取り消した)
	///   SV_PARTY_MATCHING_STATUS_NOTIFY   : int32 状態 (0: マッチング中, MATCHING_STATUS_*), int32 コンテンツID
	/// </summary>
	public class CFinderWindow : PROTOCOL_ID, IExclusiveLayer, IRecvMessageObserver
	{
		public const int MATCHING_STATUS_MATCHED	= 1;	// マッチングした
		public const int MATCHING_STATUS_END		= 2;	// マッチングが打ち切られた

		private const string PREFAB_FINDER_WINDOW			= "prefabs/ekoNGUI/FinderWindow";
		private const string PREFAB_FINDER_RESULT_WINDOW	= "prefabs/ekoNGUI/FinderResultWindow";
		private const string PREFAB_FINDER_MESSAGE_BOX		= "prefabs/ekoNGUI/FinderMessageBox";

		/// <summary>
		/// Kept in m_view; it is NONE after closeView or after a failed prefab load, which makes
		/// proceed close the layer.
		/// </summary>
		private enum VIEW
		{
			NONE,
			LIST,		// 一覧 (FinderController)
			RESULT,		// マッチング待ち (FinderResultController)
			MESSAGE,	// マッチング終了の知らせ (FinderMessageBox)
		}

		private bool					m_openLayerFlag = false;
		private bool					m_isReturnMenu = false;
		private VIEW					m_view = VIEW.NONE;
		private GameObject				m_viewObj = null;
		private FinderController		m_listControl = null;
		private FinderResultController	m_resultControl = null;
		private FinderMessageBox		m_messageBox = null;

		private GameDataSet getGDS()
		{
			return (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}

		private SendMessage getSendMessage()
		{
			return (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
		}

		public int getType()
		{
			return GameDataSet.CTRLMODE_FINDER_WINDOW;
		}

		public wrap.String getTypeName()
		{
			return new wrap.String("FinderWindow");
		}

		public bool isOpenLayer()
		{
			return m_openLayerFlag;
		}

		public bool openLayer(int param)
		{
			GameDataSet gds = getGDS();
			// Needs a "UI Root" object in the scene; a second open while already open is refused.
			if (m_openLayerFlag || gds == null || GameObject.Find("UI Root") == null)
			{
				return false;
			}
			RecvMessage rm = (RecvMessage)InstanceManager.getInstance().getInstance(INSTANCEID.RECV_MESSAGE);
			if (rm != null)
			{
				// The handlers are registered for MAIN mode whatever the current game mode is.
				GameDataSet.GAMEMODE gm = GameDataSet.GAMEMODE.MAIN;
				rm.addRecvProcMap(SV_PARTY_MATCHING_AREA_LIST_RESULT, this, gm, "CFinderWindow");
				rm.addRecvProcMap(SV_PARTY_MATCHING_JOIN_RESULT, this, gm, "CFinderWindow");
				rm.addRecvProcMap(SV_PARTY_MATCHING_WITHDRAW_RESULT, this, gm, "CFinderWindow");
				rm.addRecvProcMap(SV_PARTY_MATCHING_STATUS_NOTIFY, this, gm, "CFinderWindow");
			}
			m_isReturnMenu = false;
			m_openLayerFlag = true;
			// id >= 0 means a matching is registered; the failure, withdraw and end paths set it
			// back to -1.
			if (gds.m_finderInfo.id >= 0)
			{
				openView(VIEW.RESULT);
			}
			else
			{
				openView(VIEW.LIST);
				SendMessage sendMessage = getSendMessage();
				if (sendMessage != null)
				{
					sendMessage.clientPartyMatchingAreaListRequest();
				}
			}
			return true;
		}

		// 画面を替える (前の画面は消す)。プレハブは UI Root の下に "名前(Clone)" で置く
		private void openView(VIEW view)
		{
			closeView();
			string path = null;
			switch (view)
			{
			case VIEW.LIST:		path = PREFAB_FINDER_WINDOW; break;
			case VIEW.RESULT:	path = PREFAB_FINDER_RESULT_WINDOW; break;
			case VIEW.MESSAGE:	path = PREFAB_FINDER_MESSAGE_BOX; break;
			}
			GameObject prefab = Resources.Load(path) as GameObject;
			// The previous view is already gone at this point, so a failed load leaves m_view at
			// NONE and the next proceed closes the layer.
			if (prefab == null)
			{
				return;
			}
			m_viewObj = WLUITools.OpenPrefab(null, prefab, false);
			m_view = view;
			switch (view)
			{
			case VIEW.LIST:
				m_listControl = m_viewObj.GetComponent<FinderController>();
				break;
			case VIEW.RESULT:
				m_resultControl = m_viewObj.GetComponent<FinderResultController>();
				// The waiting view gets the finder info as it is when the view opens.
				m_resultControl.setFinderInfo(getGDS().m_finderInfo);
				break;
			case VIEW.MESSAGE:
				m_messageBox = m_viewObj.GetComponent<FinderMessageBox>();
				break;
			}
		}

		private void closeView()
		{
			if (m_viewObj != null)
			{
				Object.Destroy(m_viewObj);
			}
			m_viewObj = null;
			m_listControl = null;
			m_resultControl = null;
			m_messageBox = null;
			m_view = VIEW.NONE;
		}

		/// <summary>コンテンツ id のマッチングに登録する (type: マッチングの種類)</summary>
		public void sendMatchingRequest(int type, int id)
		{
			SendMessage sendMessage = getSendMessage();
			if (sendMessage != null)
			{
				sendMessage.clientPartyMatchingJoinRequest(type, id);
			}
		}

		/// <summary>マッチングを取り消す</summary>
		public void sendMatchingCancelRequest()
		{
			SendMessage sendMessage = getSendMessage();
			if (sendMessage != null)
			{
				sendMessage.clientPartyMatchingWithdrawRequest();
			}
		}

		public void closeLayer()
		{
			if (!m_openLayerFlag)
			{
				return;
			}
			m_openLayerFlag = false;
			closeView();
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
			switch (m_view)
			{
			case VIEW.LIST:
				// A list control that reads null (destroyed) closes the layer at once.
				if (m_listControl == null)
				{
					closeLayer();
				}
				else if (m_listControl.isClose())
				{
					// 登録が通ったら待ちの画面へ (通らなければ m_finderInfo.id は -1 に戻っている)
					if (getGDS().m_finderInfo.id >= 0 && !m_listControl.isBack())
					{
						openView(VIEW.RESULT);
					}
					else
					{
						// A closed list that did not lead to a registration closes the layer, and
						// returns to the menu only if the user pressed back.
						m_isReturnMenu = m_listControl.isBack();
						closeLayer();
					}
				}
				break;
			case VIEW.RESULT:
				if (m_resultControl == null || m_resultControl.isClose())
				{
					// A missing result control closes without a menu return.
					m_isReturnMenu = (m_resultControl != null) && m_resultControl.isBack();
					closeLayer();
				}
				break;
			case VIEW.MESSAGE:
				if (m_messageBox == null || m_messageBox.isClose())
				{
					closeLayer();
				}
				break;
			// Covers NONE, as left by a failed prefab load.
			default:
				closeLayer();
				break;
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
			GameDataSet gds = getGDS();
			switch (protocolType)
			{
			case SV_PARTY_MATCHING_AREA_LIST_RESULT:
				{
					// Every field is read even when no list control exists, so the stream stays
					// aligned for the next entry.
					int result = binAdp.readInt32();
					int num = binAdp.readInt16();
					for (int i = 0; i < num; i++)
					{
						int id = binAdp.readInt32();
						string name = binAdp.readString().ToString();
						int level = binAdp.readInt16();
						int mapId = binAdp.readInt32();
						bool available = binAdp.readInt8() != 0;
						bool cleared = binAdp.readInt8() != 0;
						// "@n" in a description becomes a line break.
						string info = binAdp.readString().ToString().Replace("@n", "\n");
						if (m_listControl != null)
						{
							m_listControl.addList(id, name, level, mapId, available, cleared, info);
						}
					}
					// A failure shows the generic failed message; a successful empty list (result
					// 0, num 0) sets an empty message.
					if (m_listControl != null && (result != 0 || num == 0))
					{
						m_listControl.setListMessage(result != 0 ? Util.getGameMessage((int)MessageStrId.CMN_MSG_FAILED).ToString() : string.Empty, false);
					}
				}
				break;
			case SV_PARTY_MATCHING_JOIN_RESULT:
				{
					int result = binAdp.readInt32();
					if (result == 0)
					{
						// The matching start time is recorded on success even when no list view is
						// open.
						gds.m_finderMatchingElapsedTime = wrap.JavaSystem.currentTimeMillisStatic();
					}
					if (m_listControl != null)
					{
						if (result == 0)
						{
							m_listControl.CloseRegistering(true);
						}
						else
						{
							m_listControl.ShowRegistError();
						}
					}
					else if (result != 0)
					{
						gds.m_finderInfo.id = -1;
					}
				}
				break;
			case SV_PARTY_MATCHING_WITHDRAW_RESULT:
				{
					int result = binAdp.readInt32();
					// Mirrors the join result: the waiting view gets the outcome, or a success
					// with no waiting view clears id.
					if (m_resultControl != null)
					{
						if (result == 0)
						{
							m_resultControl.CloseCancel(true);
						}
						else
						{
							m_resultControl.ShowCancelError();
						}
					}
					else if (result == 0)
					{
						gds.m_finderInfo.id = -1;
					}
				}
				break;
			case SV_PARTY_MATCHING_STATUS_NOTIFY:
				{
					int status = binAdp.readInt32();
					// Status 0 (still matching) and any other value leave everything unchanged.
					if (status == MATCHING_STATUS_MATCHED || status == MATCHING_STATUS_END)
					{
						gds.m_finderInfo.id = -1;
						// Only the waiting view is replaced; in other views the cleared id is
						// simply seen later.
						if (m_openLayerFlag && m_view == VIEW.RESULT)
						{
							openView(VIEW.MESSAGE);
						}
					}
				}
				break;
			}
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			// Raw bytes are wrapped and parsed by the BinaryAdapter overload above.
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

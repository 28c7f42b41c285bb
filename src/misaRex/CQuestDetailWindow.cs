/*
 * 冒険の書の一覧やロードマップで選んだクエスト(本)の詳細 (GameDataSet.m_QuestWindow / m_BookWindow)。
 * 開くとき(引数はクエストID)に詳細を要求し(CL_OPEN_ADVENTURE_NOTE_QUEST_DETAILS_REQUEST: int32 クエストID)、
 * 受け取った詳細(SV_OPEN_ADVENTURE_NOTE_QUEST_DETAILS: int32 クエストID, string 名前, string 本文)をダイアログに出す。
 * OKで閉じると冒険の書(本なら本の一覧)に戻る。
 */
using UnityEngine;
using drawLib;
using observer;
using util;
using String = wrap.String;

namespace misaRex
{
	public class CQuestDetailWindow : PROTOCOL_ID, IExclusiveLayer, IRecvMessageObserver
	{
		private const string PREFAB_DIALOG = "prefabs/ekoNGUI/Dialog/DialogWindow";
		/// <summary>
		/// Game message number passed to Util.getGameMessage to get the label for the dialog's
		/// single button in recvMessage.
		/// </summary>
		private const int MSG_OK = 20;

		private readonly int m_type;
		private readonly string m_typeName;
		private bool m_openLayerFlag = false;
		private int m_questId;
		private GameObject m_dialogObj;

		/// <summary>type: 排他ウィンドウの種類 (GameDataSet.CTRLMODE_QUEST_WINDOW / CTRLMODE_BOOK_WINDOW)</summary>
		public CQuestDetailWindow(int type, string typeName)
		{
			m_type = type;
			m_typeName = typeName;
		}

		public int getType()				{ return m_type; }
		public String getTypeName()			{ return new String(m_typeName); }
		public bool isOpenLayer()			{ return m_openLayerFlag; }
		public bool isReturnMenu()			{ return false; }
		public void exitLayer()				{ }
		public void draw(Graphics g)		{ }
		public void rotateSetting()			{ }
		/// <summary>
		/// Returns true only while the dialog is open, and proceed below does the same; nothing
		/// else is done per frame.
		/// </summary>
		public bool keyEventProceed(MultiKeyInput mkeyInput)	{ return m_openLayerFlag; }
		public bool proceed(float oneFrameSpeed)				{ return m_openLayerFlag; }

		/// <summary>param: クエストID。受け取るまでは読み込み中を出す</summary>
		public bool openLayer(int param)
		{
			// A second open while one is showing is refused and returns false. The earlier quest
			// ID and dialog stay in place.
			if (m_openLayerFlag)
			{
				return false;
			}
			InstanceManager im = InstanceManager.getInstance();
			GameDataSet.GAMEMODE mode = ((GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET)).getGameMode();
			((RecvMessage)im.getInstance(INSTANCEID.RECV_MESSAGE)).addRecvProcMap(SV_OPEN_ADVENTURE_NOTE_QUEST_DETAILS, this, mode, m_typeName);
			m_questId = param;
			m_dialogObj = WLUITools.OpenPrefab(null, Resources.Load(PREFAB_DIALOG) as GameObject, false, false, 100);
			m_dialogObj.GetComponent<DialogWindow>().open(null, string.Empty, true);
			// The flag must be set before the request goes out, because recvMessage drops any
			// reply that arrives while the flag is false.
			m_openLayerFlag = true;
			((SendMessage)im.getInstance(INSTANCEID.SENDMESSAGE)).clientOpenAdventureNoteQuestDetailsRequest(param);
			return true;
		}

		public void closeLayer()
		{
			// Closing when nothing is open only clears the flag again, because the dialog
			// reference is nulled after the first Destroy.
			if (m_dialogObj != null)
			{
				Object.Destroy(m_dialogObj);
				m_dialogObj = null;
			}
			m_openLayerFlag = false;
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			// A reply is ignored when the layer is closed or its quest ID is not the last one
			// requested. One case is a late reply for quest 10 after the window was reopened for
			// quest 12. Short-circuit means nothing is read when closed.
			if (!m_openLayerFlag || binAdp.readInt32() != m_questId)
			{
				return;
			}
			// The two strings are read in message order, name first and then body, and are shown
			// on separate lines.
			string text = binAdp.readString().ToString() + "\n" + binAdp.readString().ToString();
			// The same dialog object is reopened, this time with the OK label and OnClose as its
			// callback, replacing the loading state.
			m_dialogObj.GetComponent<DialogWindow>().open(OnClose, text, Util.getGameMessage(MSG_OK).ToString(), false);
		}

		// OK: 冒険の書に戻る
		private void OnClose(DialogWindow.Status status)
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			// m_type picks the open parameter: the book window passes OPEN_PARAM_BOOK, and any
			// other type passes 0.
			gds.changeExclusiveLayer(gds.m_adventureNoteWindow, gds.m_adventureNoteWindow.getType(), true,
				(m_type == GameDataSet.CTRLMODE_BOOK_WINDOW) ? CAdventureNoteWindow.OPEN_PARAM_BOOK : 0);
		}

		// 受信の他の形は使わない
		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}
	}
}

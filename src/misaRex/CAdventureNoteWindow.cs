/*
 * 冒険の書(クエスト一覧)のレイヤー。クエストウィンドウのプレハブを開き、受け取ったクエスト一覧を
 * フッターの絞り込み(すべて・ストーリー・くり返し…)に合わせて VrQuestItemControl に渡す。
 * 一覧の項目からのワープ・パーティ募集もここで受ける(QuestClickListener)。
 *
 * クエスト一覧(SV_ADVENTURE_NOTE_QUEST_INFO_RESULT)の中身は recvQuestInfo が読む:
 *   int16 件数、1件ごとに
 *   int32 クエストID, int8 一覧の種類(0:クエスト 1:本), string 名前, string 条件クエストの名前,
 *   int32 状態フラグ(QuestCommonState), int8 進行(0:未受注 1:進行中 2:達成 3:完了 4:くり返し完了),
 *   int8 既読(本), int16 推奨レベルの下限, int8 フラグ(1:パーティ依頼 2:開始条件を満たす 4:ワープ不可 8:募集不可)
 * 開くたびに一覧を要求し(CL_ADVENTURE_NOTE_QUEST_INFO_REQUEST)、受け取るまでは読み込み中を出す。
 * クエストごとのパーティ募集の数(一覧のマッチングのバッジ)も要求する(PartyRecruitManager.recruitCountMapRequest)。
 * ロードマップ(SV_QUEST_ROADMAP_NOTIFY)は recvRoadMap が読み、フッターの「ストーリー」で QuestRoadMapControl に出す:
 *   int32 データの版, int32 次のクエストID, int16 章の数、章ごとに
 *   int32 章ID, string 章の前の文字, string 章の名前, int32 背景ID, int8 報酬(0:無し 1:未達 2:受け取れる 3:受け取り済み),
 *   int16 クエスト数、クエストごとに int32 クエストID, int32 解放元のクエストID, string 名前, int16 x, int16 y(前のクエストから),
 *   int32 ボスID, int8 状態(0:未解放 1:出現 2:攻略可能 3:クリア), int8 プライズ数, プライズ数分 int8 プライズの種類
 */
using System.Collections.Generic;
using UnityEngine;
using drawLib;
using observer;
using util;
using Vector = wrap.Vector;
using String = wrap.String;

namespace misaRex
{
	/// <summary>
	/// loadPrefab sets this object as the window control's listener, and openLayer registers it for
	/// the list and roadmap messages, so list clicks and network results both end up here.
	/// </summary>
	public class CAdventureNoteWindow : PROTOCOL_ID, IExclusiveLayer, CAdventureNoteWindow.QuestClickListener, IRecvMessageObserver
	{
		/// <summary>クエストウィンドウからの操作を受け取る側</summary>
		public interface QuestClickListener
		{
			/// <summary>
			/// Indexes passed here and to OnClickItem refer to the filtered m_dispList, not to the
			/// full m_questList.
			/// </summary>
			void OnClickWarp(int index);
			void OnClickMatching(int index);
			void OnClickRecruitList();
		}

		/// <summary>一覧の1件(クエストまたは本)</summary>
		public interface IDataSet
		{
			int getQuestId();
			int getListType();
			String getTitle();
			String getConditionQuestTitle();
			int getQuestStateFlags();
			bool isActive();
			bool isActiveSatisfy();
			bool isActiveComplete();
			bool isActiveCompleteRepeat();
			bool isActiveAccepted();
			int getRecommendLevelMin();
			bool isParty();
			bool isStartCondition();
			bool isNoWarp();
			bool isNoRecruit();
		}

		/// <summary>ナビゲーション(チュートリアルの案内)の種類</summary>
		public enum NavigationType
		{
			NONE,		// 案内なし
			QUEST,		// クエストを指す
			WARP,		// ワープボタンを指す
		}

		// 受け取ったクエスト1件
		private class NoteData : IDataSet
		{
			public int		m_questId;
			public int		m_listType;
			public String	m_title;
			public String	m_conditionTitle;
			public int		m_stateFlags;
			public int		m_progress;
			public bool		m_accepted;
			public int		m_recommendLevelMin;
			public int		m_flags;

			public int getQuestId()					{ return m_questId; }
			public int getListType()				{ return m_listType; }
			public String getTitle()				{ return m_title; }
			public String getConditionQuestTitle()	{ return m_conditionTitle; }
			public int getQuestStateFlags()			{ return m_stateFlags; }
			public bool isActive()					{ return m_progress != PROGRESS_NONE; }
			public bool isActiveSatisfy()			{ return m_progress == PROGRESS_SATISFY; }
			public bool isActiveComplete()			{ return m_progress == PROGRESS_COMPLETE; }
			public bool isActiveCompleteRepeat()	{ return m_progress == PROGRESS_COMPLETE_REPEAT; }
			public bool isActiveAccepted()			{ return m_accepted; }
			public int getRecommendLevelMin()		{ return m_recommendLevelMin; }
			public bool isParty()					{ return (m_flags & FLAG_PARTY) != 0; }
			public bool isStartCondition()			{ return (m_flags & FLAG_START_CONDITION) != 0; }
			public bool isNoWarp()					{ return (m_flags & FLAG_NO_WARP) != 0; }
			public bool isNoRecruit()				{ return (m_flags & FLAG_NO_RECRUIT) != 0; }
		}

		private const int PROGRESS_NONE				= 0;
		private const int PROGRESS_ACTIVE			= 1;
		private const int PROGRESS_SATISFY			= 2;
		private const int PROGRESS_COMPLETE			= 3;
		private const int PROGRESS_COMPLETE_REPEAT	= 4;

		/// <summary>
		/// Bits of the last byte of a list entry; for example flags 6 sets both the start-condition
		/// and no-warp bits.
		/// </summary>
		private const int FLAG_PARTY			= 1;
		private const int FLAG_START_CONDITION	= 2;
		private const int FLAG_NO_WARP			= 4;
		private const int FLAG_NO_RECRUIT		= 8;

		// クエストへのワープ(アクションコマンド: 引数1にワープ、引数2にクエストID)
		private const int ACTION_COMMAND_QUEST		= 2097152;
		private const int QUEST_COMMAND_WARP		= 1;

		// メッセージ
		private const int MSG_OK			= 20;		// OK
		private const int MSG_NO_WARP		= 2727;		// このクエストへはワープできない

		// 開くときの引数: メニューから開いた(戻るボタンを出す)、本の一覧を出す(フッターのコレクション・本のショートカット)
		public const int OPEN_PARAM_FROM_MENU = 1;
		public const int OPEN_PARAM_BOOK = 2;

		private readonly string PREFAB_QUEST_WINDOW = "prefabs/ekoNGUI/Quest/QuestWindow";
		private readonly string PREFAB_ROAD_MAP = "prefabs/ekoNGUI/Quest/QuestRoadMap";

		/// <summary>
		/// Public so callers can set it; closeLayer resets it, and updateList passes on to the item
		/// list whether it is set.
		/// </summary>
		public NavigationType m_navigationType = NavigationType.NONE;

		private bool				m_openLayerFlag = false;
		private bool				m_isReturnMenu = false;
		private bool				m_showBackButton = false;
		/// <summary>
		/// Set on each open and cleared only by recvQuestInfo; updateList hands it to the window as
		/// loadFlag.
		/// </summary>
		private bool				m_reload = true;			// 一覧の受け取り待ち
		private QuestWindowMode		m_questWindowMode = QuestWindowMode.START;
		private QuestFooterIcon.FooterIndex m_footer = QuestFooterIcon.FooterIndex.All;
		/// <summary>
		/// Kept across close, so a reopen shows the previous list until the new result arrives.
		/// </summary>
		private List<NoteData>		m_questList = new List<NoteData>();	// 受け取った全件
		/// <summary>
		/// Holds the same NoteData objects as m_questList in list order, filtered by the current
		/// footer.
		/// </summary>
		private Vector				m_dispList = new Vector();			// 絞り込んで表示中のもの
		private GameObject			m_windowObj;
		private QuestWindowControl	m_windowControl;
		/// <summary>
		/// Kept after close; a reopened story view shows it until a new notify replaces it.
		/// </summary>
		private RoadMapData			m_roadMapData;		// 受け取ったロードマップ
		private GameObject			m_roadMapObj;		// ストーリーで出しているロードマップ

		//======================================================= IExclusiveLayer

		public int getType()
		{
			// The type id comes from GameDataSet and is what callers pass to changeExclusiveLayer
			// for this window.
			return GameDataSet.CTRLMODE_ADVENTURE_NOTE_WINDOW;
		}

		public String getTypeName()
		{
			return new String("AdventureNoteWindow");
		}

		public bool isOpenLayer()
		{
			return m_openLayerFlag;
		}

		/// <summary>開く。paramがOPEN_PARAM_FROM_MENUなら戻るボタンを出し、OPEN_PARAM_BOOKなら本の一覧を出す</summary>
		public bool openLayer(int param)
		{
			// A second open while already open returns false without sending another request.
			if (m_openLayerFlag)
			{
				return false;
			}
			// If the prefab cannot load, nothing is registered or requested and the layer stays
			// closed.
			if (!loadPrefab())
			{
				return false;
			}
			m_showBackButton = (param == OPEN_PARAM_FROM_MENU);
			m_isReturnMenu = false;
			// The footer is reset on every open, so an earlier filter is not kept.
			m_footer = (param == OPEN_PARAM_BOOK) ? QuestFooterIcon.FooterIndex.Book : QuestFooterIcon.FooterIndex.All;
			m_openLayerFlag = true;
			m_reload = true;
			InstanceManager im = InstanceManager.getInstance();
			RecvMessage rm = (RecvMessage)im.getInstance(INSTANCEID.RECV_MESSAGE);
			GameDataSet gds = (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
			// ゲーム中でもキャラクター選択(フッター)からでも開く
			rm.addRecvProcMap(SV_ADVENTURE_NOTE_QUEST_INFO_RESULT, this, gds.getGameMode(), "CAdventureNoteWindow");
			rm.addRecvProcMap(SV_QUEST_ROADMAP_NOTIFY, this, gds.getGameMode(), "CAdventureNoteWindow");
			// The recruit count response is routed to PartyRecruitManager, not to this window.
			rm.addRecvProcMap(SV_PARTY_RECRUIT_COUNT_MAP_RESPONSE, gds.m_partyRecruitManager, gds.getGameMode(), "PartyRecruitManager");
			((SendMessage)im.getInstance(INSTANCEID.SENDMESSAGE)).clientAdventureNoteQuestInfoRequest();
			gds.m_partyRecruitManager.recruitCountMapRequest(ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST);
			// Runs after the flags are set, so the window shows the loading state together with
			// whatever list is left from an earlier open.
			updateList();
			return true;
		}

		public void closeLayer()
		{
			if (!m_openLayerFlag)
			{
				return;
			}
			// The roadmap is a child of the window object, so it is destroyed and its field
			// cleared before the window itself goes.
			closeRoadMap();
			if (m_windowControl != null)
			{
				m_windowControl.release();
				m_windowControl = null;
			}
			if (m_windowObj != null)
			{
				Object.Destroy(m_windowObj);
				m_windowObj = null;
			}
			m_dispList.removeAllElements();
			m_navigationType = NavigationType.NONE;
			m_openLayerFlag = false;
		}

		public void exitLayer()
		{
		}

		/// <summary>操作はNGUIのボタンが受けるので、開いている間は入力をここで止める</summary>
		public bool keyEventProceed(MultiKeyInput mkeyInput)
		{
			return m_openLayerFlag;
		}

		public bool proceed(float oneFrameSpeed)
		{
			return m_openLayerFlag;
		}

		public bool isReturnMenu()
		{
			return m_isReturnMenu;
		}

		/// <summary>描画はNGUIのウィンドウが受け持つ</summary>
		public void draw(Graphics g)
		{
		}

		/// <summary>回転への対応はNGUIのウィンドウが受け持つ</summary>
		public void rotateSetting()
		{
		}

		//======================================================= 状態

		public QuestWindowMode getQuestWindowMode()
		{
			return m_questWindowMode;
		}

		/// <summary>ストーリーで絞り込んでいる</summary>
		public bool isStoryQuestMode()
		{
			return m_footer == QuestFooterIcon.FooterIndex.Story;
		}

		/// <summary>一覧を受け取り直している</summary>
		public bool isReload()
		{
			return m_reload;
		}

		public bool isShowBackButton()
		{
			return m_showBackButton;
		}

		public bool isNavigationMode()
		{
			return m_navigationType != NavigationType.NONE;
		}

		/// <summary>閉じる・戻るボタン。メニューから開いていればメニューへ戻る</summary>
		public void closeQuestMenu()
		{
			// openLayer resets this flag, so the return request only lasts until the next open.
			m_isReturnMenu = m_showBackButton;
			closeLayer();
		}

		//======================================================= 一覧

		/// <summary>クエスト一覧を受け取る(形式はファイルの先頭)</summary>
		public void recvQuestInfo(BinaryAdapter binAdp)
		{
			// Clearing first makes each result replace the list; the count is read as int16, and a
			// count of 0 leaves the list empty.
			m_questList.Clear();
			int num = binAdp.readInt16();
			for (int i = 0; i < num; i++)
			{
				NoteData data = new NoteData();
				data.m_questId				= binAdp.readInt32();
				data.m_listType				= binAdp.readInt8();
				data.m_title				= binAdp.readString();
				data.m_conditionTitle		= binAdp.readString();
				data.m_stateFlags			= binAdp.readInt32();
				data.m_progress				= binAdp.readInt8();
				// Any non-zero byte counts as accepted.
				data.m_accepted				= binAdp.readInt8() != 0;
				data.m_recommendLevelMin	= binAdp.readInt16();
				data.m_flags				= binAdp.readInt8();
				m_questList.Add(data);
			}
			// If the layer has been closed, updateList returns at once, but the list is still
			// stored for the next open.
			m_reload = false;
			updateList();
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			// Other protocol ids are ignored.
			if (protocolType == SV_ADVENTURE_NOTE_QUEST_INFO_RESULT)
			{
				recvQuestInfo(binAdp);
			}
			else if (protocolType == SV_QUEST_ROADMAP_NOTIFY)
			{
				recvRoadMap(binAdp);
			}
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

		/// <summary>ロードマップを受け取る(形式はファイルの先頭)。章のクリア数はクリアしたクエストの数</summary>
		public void recvRoadMap(BinaryAdapter binAdp)
		{
			// Each notify builds a new RoadMapData that replaces the stored one.
			RoadMapData data = new RoadMapData();
			data.m_dataVersion = binAdp.readInt32();
			data.m_nextQuestId = binAdp.readInt32();
			data.m_roadMapChapterList = new List<RoadMapData.RoadMapChapterData>();
			int chapterNum = binAdp.readInt16();
			for (int i = 0; i < chapterNum; i++)
			{
				int chapterId = binAdp.readInt32();
				string preName = binAdp.readString().ToString();
				string name = binAdp.readString().ToString();
				int background = binAdp.readInt32();
				// The reward byte is read inside the constructor call, after the background id,
				// which matches the wire order; both positions start at zero.
				RoadMapData.RoadMapChapterData chapter = new RoadMapData.RoadMapChapterData(chapterId, preName, name, background,
					Vector3.zero, Vector3.zero, binAdp.readInt8());
				chapter.m_roadMapList = new List<RoadMapData.RoadMapOne>();
				int questNum = binAdp.readInt16();
				for (int q = 0; q < questNum; q++)
				{
					int questId = binAdp.readInt32();
					int parentId = binAdp.readInt32();
					string questName = binAdp.readString().ToString();
					// C# evaluates arguments left to right, so the first int16 becomes x and the
					// second y.
					Vector2 pos = new Vector2(binAdp.readInt16(), binAdp.readInt16());
					int bossId = binAdp.readInt32();
					int status = binAdp.readInt8();
					// The prize count byte sizes the array; a count of 0 gives an empty array and
					// reads nothing more.
					int[] prize = new int[binAdp.readInt8()];
					for (int n = 0; n < prize.Length; n++)
					{
						prize[n] = binAdp.readInt8();
					}
					RoadMapData.RoadMapOne one = new RoadMapData.RoadMapOne(chapterId, questId, parentId, questName, pos, prize, bossId);
					one.m_questStatus = status;
					chapter.m_roadMapList.Add(one);
					// Status 3 is a clear, so statuses 3, 1, 3 in one chapter give a completion
					// count of 2.
					if (status == 3)
					{
						chapter.m_numberOfCompletes++;
					}
				}
				data.m_roadMapChapterList.Add(chapter);
			}
			m_roadMapData = data;
			// A roadmap already on screen gets the new data at once; otherwise openRoadMap hands
			// over the stored data later.
			if (m_roadMapObj != null)
			{
				m_roadMapObj.GetComponent<QuestRoadMap.QuestRoadMapControl>().SetRoadMapData(m_roadMapData, false);
			}
		}

		/// <summary>フッターの絞り込みを切り替える。ストーリーではロードマップを出す</summary>
		public void OnClickFooter(QuestFooterIcon.FooterIndex index)
		{
			// The footer is stored before updateList, which filters by it.
			m_footer = index;
			updateList();
			if (index == QuestFooterIcon.FooterIndex.Story)
			{
				openRoadMap();
			}
			else
			{
				closeRoadMap();
			}
		}

		// ロードマップをクエストウィンドウの上に出す(受け取っていなければ受け取ったときに作る)
		private void openRoadMap()
		{
			// Only one roadmap exists at a time, and none is made before the window object exists.
			if (m_roadMapObj != null || m_windowObj == null)
			{
				return;
			}
			m_roadMapObj = WLUITools.OpenPrefab(m_windowObj, Resources.Load(PREFAB_ROAD_MAP) as GameObject, true, true, 20);
			if (m_roadMapData != null)
			{
				m_roadMapObj.GetComponent<QuestRoadMap.QuestRoadMapControl>().SetRoadMapData(m_roadMapData, false);
			}
		}

		private void closeRoadMap()
		{
			if (m_roadMapObj != null)
			{
				Object.Destroy(m_roadMapObj);
				m_roadMapObj = null;
			}
		}

		// 絞り込んだ一覧をウィンドウに渡す
		private void updateList()
		{
			// Nothing happens while closed or before the window control exists.
			if (!m_openLayerFlag || m_windowControl == null)
			{
				return;
			}
			m_windowControl.loadFlag = m_reload;
			if (m_windowControl.questFooterControl != null)
			{
				m_windowControl.questFooterControl.dispCursor(m_footer);
			}
			// The display list is rebuilt from scratch, so its indexes follow the current filter.
			m_dispList.removeAllElements();
			foreach (NoteData data in m_questList)
			{
				if (isFooterTarget(data))
				{
					m_dispList.addElement(data);
				}
			}
			// Whether navigation is active goes to the item list along with the filtered entries.
			m_windowControl.questItemControl.addItem(m_dispList, isNavigationMode());
		}

		// 今のフッターで表示するものか
		private bool isFooterTarget(NoteData data)
		{
			// List type 0 is a quest; every other value is treated as a book.
			bool quest = data.getListType() == 0;
			int flags = data.getQuestStateFlags();
			switch (m_footer)
			{
			case QuestFooterIcon.FooterIndex.Story:		return quest && QuestCommonState.isQCSFlagImportant(flags);
			case QuestFooterIcon.FooterIndex.Repeat:	return quest && !QuestCommonState.isQCSFlagOnce(flags);
			case QuestFooterIcon.FooterIndex.Marathon:	return quest && QuestCommonState.isQCSFlagEventQuest(flags);
			// Both the single and the repeat completion count as complete.
			case QuestFooterIcon.FooterIndex.Complete:	return quest && (data.isActiveComplete() || data.isActiveCompleteRepeat());
			case QuestFooterIcon.FooterIndex.Book:		return !quest;
			case QuestFooterIcon.FooterIndex.Tower:		return false;	// 塔のクエストを表す状態フラグは無い
			// The All footer and any footer not listed here show quests only, never books.
			default:									return quest;
			}
		}

		private IDataSet getDispData(int index)
		{
			// An index outside the display list gives null, which each caller treats as nothing to
			// do.
			if (index < 0 || index >= m_dispList.size())
			{
				return null;
			}
			return (IDataSet)m_dispList.elementAt(index);
		}

		//======================================================= QuestClickListener

		/// <summary>ワープボタン。ワープできるクエストなら要求を送って閉じる</summary>
		public void OnClickWarp(int index)
		{
			IDataSet data = getDispData(index);
			if (data == null)
			{
				return;
			}
			// Warping needs the start-condition bit set and the no-warp bit clear: flags 2 warps,
			// while flags 0 or 6 shows the message instead.
			if (!data.isStartCondition() || data.isNoWarp())
			{
				// The message is shown only if the window control and its dialog exist.
				if (m_windowControl != null && m_windowControl.dialogWindow != null)
				{
					m_windowControl.dialogWindow.open(null, Util.getGameMessage(MSG_NO_WARP).ToString(), Util.getGameMessage(MSG_OK).ToString(), false);
				}
				return;
			}
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			SendMessage sendMessage = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
			// Sends the player's position and jump counter with the warp command, quest id and
			// title.
			sendMessage.clientActionCommandNotify(gds.m_myPos, gds.getJumpCounter(), ACTION_COMMAND_QUEST, QUEST_COMMAND_WARP, data.getQuestId(), data.getTitle());
			// The layer closes right after sending, without waiting for a reply.
			closeLayer();
		}

		/// <summary>パーティ募集: このクエストの募集を作る画面へ</summary>
		public void OnClickMatching(int index)
		{
			IDataSet data = getDispData(index);
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			// Does nothing when party recruiting is not enabled.
			if (data == null || !gds.isEnablePartyRecruit())
			{
				return;
			}
			// The quest is stored in the recruit manager before the recruit window opens.
			gds.m_partyRecruitManager.setEditQuestRecruitInfo(data.getQuestId(), data.getTitle());
			gds.changeExclusiveLayer(gds.m_partyRecruitWindow, gds.m_partyRecruitWindow.getType(), true);
		}

		/// <summary>募集一覧へ</summary>
		public void OnClickRecruitList()
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			// Opens the same recruit window without setting a quest first.
			gds.changeExclusiveLayer(gds.m_partyRecruitWindow, gds.m_partyRecruitWindow.getType(), true);
		}

		//======================================================= プレハブ

		private bool loadPrefab()
		{
			// closeLayer destroys the window object, so each open after a close loads the prefab
			// again.
			if (m_windowObj != null)
			{
				return true;
			}
			GameObject prefab = Resources.Load(PREFAB_QUEST_WINDOW) as GameObject;
			if (prefab == null)
			{
				belmelin.Utilwl3d.log(4, PREFAB_QUEST_WINDOW + " load error!");
				return false;
			}
			m_windowObj = WLUITools.OpenPrefab(null, prefab, false);
			m_windowControl = m_windowObj.GetComponent<QuestWindowControl>();
			// Wires the callbacks: button presses come back through the listener methods and item
			// taps through OnClickItem.
			m_windowControl.listener = this;
			m_windowControl.loadPrefab();
			m_windowControl.questItemControl.ClickItemNotice = OnClickItem;
			return true;
		}

		// 項目のタップ: クエスト(本)の詳細を開く。引数はクエストID
		private void OnClickItem(int index)
		{
			IDataSet data = getDispData(index);
			if (data == null)
			{
				return;
			}
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			// List type 0 opens the quest detail window and any other value the book window, with
			// the quest id as the open parameter.
			IExclusiveLayer layer = (data.getListType() == 0) ? (IExclusiveLayer)gds.m_QuestWindow : (IExclusiveLayer)gds.m_BookWindow;
			gds.changeExclusiveLayer(layer, layer.getType(), true, data.getQuestId());
		}
	}
}

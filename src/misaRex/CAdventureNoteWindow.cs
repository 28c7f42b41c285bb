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
 */
using System.Collections.Generic;
using UnityEngine;
using drawLib;
using util;
using Vector = wrap.Vector;
using String = wrap.String;

namespace misaRex
{
	public class CAdventureNoteWindow : IExclusiveLayer, CAdventureNoteWindow.QuestClickListener
	{
		/// <summary>クエストウィンドウからの操作を受け取る側</summary>
		public interface QuestClickListener
		{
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

		// 開くときの引数: メニューから開いた(戻るボタンを出す)
		public const int OPEN_PARAM_FROM_MENU = 1;

		private readonly string PREFAB_QUEST_WINDOW = "prefabs/ekoNGUI/Quest/QuestWindow";

		public NavigationType m_navigationType = NavigationType.NONE;

		private bool				m_openLayerFlag = false;
		private bool				m_isReturnMenu = false;
		private bool				m_showBackButton = false;
		private bool				m_reload = true;			// 一覧の受け取り待ち
		private QuestWindowMode		m_questWindowMode = QuestWindowMode.START;
		private QuestFooterIcon.FooterIndex m_footer = QuestFooterIcon.FooterIndex.All;
		private List<NoteData>		m_questList = new List<NoteData>();	// 受け取った全件
		private Vector				m_dispList = new Vector();			// 絞り込んで表示中のもの
		private GameObject			m_windowObj;
		private QuestWindowControl	m_windowControl;

		//======================================================= IExclusiveLayer

		public int getType()
		{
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

		/// <summary>開く。paramがOPEN_PARAM_FROM_MENUなら戻るボタンを出す</summary>
		public bool openLayer(int param)
		{
			if (m_openLayerFlag)
			{
				return false;
			}
			if (!loadPrefab())
			{
				return false;
			}
			m_showBackButton = (param == OPEN_PARAM_FROM_MENU);
			m_isReturnMenu = false;
			m_footer = QuestFooterIcon.FooterIndex.All;
			m_openLayerFlag = true;
			updateList();
			return true;
		}

		public void closeLayer()
		{
			if (!m_openLayerFlag)
			{
				return;
			}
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
			m_isReturnMenu = m_showBackButton;
			closeLayer();
		}

		//======================================================= 一覧

		/// <summary>クエスト一覧を受け取る(形式はファイルの先頭)</summary>
		public void recvQuestInfo(BinaryAdapter binAdp)
		{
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
				data.m_accepted				= binAdp.readInt8() != 0;
				data.m_recommendLevelMin	= binAdp.readInt16();
				data.m_flags				= binAdp.readInt8();
				m_questList.Add(data);
			}
			m_reload = false;
			updateList();
		}

		/// <summary>フッターの絞り込みを切り替える</summary>
		public void OnClickFooter(QuestFooterIcon.FooterIndex index)
		{
			m_footer = index;
			updateList();
		}

		// 絞り込んだ一覧をウィンドウに渡す
		private void updateList()
		{
			if (!m_openLayerFlag || m_windowControl == null)
			{
				return;
			}
			m_windowControl.loadFlag = m_reload;
			if (m_windowControl.questFooterControl != null)
			{
				m_windowControl.questFooterControl.dispCursor(m_footer);
			}
			m_dispList.removeAllElements();
			foreach (NoteData data in m_questList)
			{
				if (isFooterTarget(data))
				{
					m_dispList.addElement(data);
				}
			}
			m_windowControl.questItemControl.addItem(m_dispList, isNavigationMode());
		}

		// 今のフッターで表示するものか
		private bool isFooterTarget(NoteData data)
		{
			bool quest = data.getListType() == 0;
			int flags = data.getQuestStateFlags();
			switch (m_footer)
			{
			case QuestFooterIcon.FooterIndex.Story:		return quest && QuestCommonState.isQCSFlagImportant(flags);
			case QuestFooterIcon.FooterIndex.Repeat:	return quest && !QuestCommonState.isQCSFlagOnce(flags);
			case QuestFooterIcon.FooterIndex.Marathon:	return quest && QuestCommonState.isQCSFlagEventQuest(flags);
			case QuestFooterIcon.FooterIndex.Complete:	return quest && (data.isActiveComplete() || data.isActiveCompleteRepeat());
			case QuestFooterIcon.FooterIndex.Book:		return !quest;
			case QuestFooterIcon.FooterIndex.Tower:		return false;	// 塔のクエストを表す状態フラグは無い
			default:									return quest;
			}
		}

		private IDataSet getDispData(int index)
		{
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
			if (!data.isStartCondition() || data.isNoWarp())
			{
				if (m_windowControl != null && m_windowControl.dialogWindow != null)
				{
					m_windowControl.dialogWindow.open(null, Util.getGameMessage(MSG_NO_WARP).ToString(), Util.getGameMessage(MSG_OK).ToString(), false);
				}
				return;
			}
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			SendMessage sendMessage = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
			sendMessage.clientActionCommandNotify(gds.m_myPos, gds.getJumpCounter(), ACTION_COMMAND_QUEST, QUEST_COMMAND_WARP, data.getQuestId(), data.getTitle());
			closeLayer();
		}

		/// <summary>パーティ募集: このクエストの募集を作る画面へ</summary>
		public void OnClickMatching(int index)
		{
			IDataSet data = getDispData(index);
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			if (data == null || !gds.isEnablePartyRecruit())
			{
				return;
			}
			gds.m_partyRecruitManager.setEditQuestRecruitInfo(data.getQuestId(), data.getTitle());
			gds.changeExclusiveLayer(gds.m_partyRecruitWindow, gds.m_partyRecruitWindow.getType(), true);
		}

		/// <summary>募集一覧へ</summary>
		public void OnClickRecruitList()
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			gds.changeExclusiveLayer(gds.m_partyRecruitWindow, gds.m_partyRecruitWindow.getType(), true);
		}

		//======================================================= プレハブ

		private bool loadPrefab()
		{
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
			IExclusiveLayer layer = (data.getListType() == 0) ? (IExclusiveLayer)gds.m_QuestWindow : (IExclusiveLayer)gds.m_BookWindow;
			gds.changeExclusiveLayer(layer, layer.getType(), true, data.getQuestId());
		}
	}
}

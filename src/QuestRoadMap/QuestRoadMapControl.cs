/*
 * クエストのロードマップ画面。章の一覧(SelectChapterItem)と、選んだ章のクエストを道でつないだ地図
 * (RoadMapItem / RoadMapLine)を作る。地図の各クエストの位置は1つ前のクエストからの相対。
 * 章のタップで地図を作り直し、クエストのタップでそのクエストの詳細を開く。
 */
using System.Collections.Generic;
using UnityEngine;
using misaRex;

namespace QuestRoadMap
{
	public class QuestRoadMapControl : MonoBehaviour
	{
		[SerializeField] private UIScrollView	m_scrollView;			// 地図のスクロールビュー
		[SerializeField] private GameObject		m_mapRoot;				// 地図の項目を置く親
		[SerializeField] private GameObject		m_roadMapItemPrefab;	// 地図の項目
		[SerializeField] private UIScrollView	m_chapterScrollView;	// 章一覧のスクロールビュー
		[SerializeField] private UIGrid			m_chapterGrid;			// 章一覧を並べる
		[SerializeField] private GameObject		m_chapterItemPrefab;	// 章一覧の項目
		[SerializeField] private GameObject		m_tutorialFinger;		// チュートリアルの指

		/// <summary>
		/// This is set by SetRoadMapData and read by every rebuild. Tap handling does nothing while
		/// it is null.
		/// </summary>
		private RoadMapData					m_data;
		private bool						m_tutorial = false;
		/// <summary>
		/// The chapter whose map is shown, or -1 when the data has no chapters.
		/// </summary>
		private int							m_chapterId = -1;
		/// <summary>
		/// Kept in the same order as m_roadMapChapterList, which TapChapterItem relies on when it
		/// matches items by index.
		/// </summary>
		private List<SelectChapterItem>		m_chapterItems = new List<SelectChapterItem>();
		/// <summary>
		/// Every object the current map created, destroyed as a group on each rebuild.
		/// </summary>
		private List<GameObject>			m_mapObjects = new List<GameObject>();

		/// <summary>地図のスクロールビュー(項目のドラッグを渡す先)</summary>
		public UIScrollView ScrollView
		{
			get { return m_scrollView; }
		}

		/// <summary>攻略対象の項目の位置(作り終えたらここが見えるようにスクロールする)</summary>
		public Vector3 TargetItemPos { get; set; }

		/// <summary>
		/// ロードマップのデータで画面を作る。次に進めるクエストのある章を開く。
		/// tutorialならその攻略対象にチュートリアルの指を出す。
		/// </summary>
		public void SetRoadMapData(RoadMapData data, bool tutorial)
		{
			m_data = data;
			m_tutorial = tutorial;
			// The chapter is chosen first because makeChapterList uses it to mark the selected
			// item.
			m_chapterId = findChapterOf(data.m_nextQuestId);
			makeChapterList();
			makeMap();
		}

		/// <summary>チュートリアルの指を出す(消す)</summary>
		public void SetTutorialFinger(bool disp, Vector3 pos)
		{
			if (m_tutorialFinger == null)
			{
				return;
			}
			m_tutorialFinger.SetActive(disp);
			if (disp)
			{
				m_tutorialFinger.transform.localPosition = pos;
			}
		}

		/// <summary>章のタップ: その章の地図にする</summary>
		public void TapChapterItem(int actId)
		{
			// Tapping the chapter that is already open does not rebuild the map.
			if (actId == m_chapterId || m_data == null)
			{
				return;
			}
			m_chapterId = actId;
			for (int i = 0; i < m_chapterItems.Count; i++)
			{
				// Index i of m_chapterItems matches index i of the chapter list because
				// makeChapterList builds the items in that order from the same data.
				m_chapterItems[i].SetLabelSelectedColor(m_data.m_roadMapChapterList[i].m_chapterId == actId);
			}
			makeMap();
		}

		/// <summary>クエストのタップ: クエストの詳細を開く</summary>
		public void TapRoadMapItem(int questId)
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			// The quest window opens on its own layer type and receives the tapped quest ID.
			gds.changeExclusiveLayer(gds.m_QuestWindow, gds.m_QuestWindow.getType(), true, questId);
		}

		// questIdのある章(無ければ先頭の章)
		private int findChapterOf(int questId)
		{
			// With no chapters the result is -1, and makeMap then finds no chapter and leaves the
			// map empty.
			if (m_data.m_roadMapChapterList == null || m_data.m_roadMapChapterList.Count == 0)
			{
				return -1;
			}
			foreach (RoadMapData.RoadMapChapterData chapter in m_data.m_roadMapChapterList)
			{
				foreach (RoadMapData.RoadMapOne one in chapter.m_roadMapList)
				{
					if (one.m_questId == questId)
					{
						return chapter.m_chapterId;
					}
				}
			}
			// If the quest appears in no chapter, the first chapter is opened.
			return m_data.m_roadMapChapterList[0].m_chapterId;
		}

		private void makeChapterList()
		{
			// Old chapter items are destroyed before the list is rebuilt, so a repeated
			// SetRoadMapData does not pile up items.
			foreach (SelectChapterItem item in m_chapterItems)
			{
				Destroy(item.gameObject);
			}
			m_chapterItems.Clear();
			if (m_data.m_roadMapChapterList == null)
			{
				return;
			}
			foreach (RoadMapData.RoadMapChapterData chapter in m_data.m_roadMapChapterList)
			{
				GameObject obj = NGUITools.AddChild(m_chapterGrid.gameObject, m_chapterItemPrefab);
				obj.name = "chapter " + chapter.m_chapterId;
				SelectChapterItem item = obj.GetComponent<SelectChapterItem>();
				// A chapter with a null quest list is shown with a total of 0.
				int max = (chapter.m_roadMapList == null) ? 0 : chapter.m_roadMapList.Count;
				item.SetParam(this, m_chapterScrollView, chapter.m_chapterId, chapter.m_backgroundId, chapter.m_rewardAccept,
							  chapter.m_preName, chapter.m_name, max, chapter.m_numberOfCompletes, chapter.m_chapterId == m_chapterId);
				m_chapterItems.Add(item);
			}
			m_chapterGrid.Reposition();
		}

		// 選んでいる章の地図を作る
		private void makeMap()
		{
			foreach (GameObject obj in m_mapObjects)
			{
				Destroy(obj);
			}
			m_mapObjects.Clear();
			// The finger is hidden and the target position reset before building, so a chapter
			// without a target shows no finger and scrolls toward the origin.
			SetTutorialFinger(false, Vector3.zero);
			TargetItemPos = Vector3.zero;

			RoadMapData.RoadMapChapterData chapter = null;
			if (m_data.m_roadMapChapterList != null)
			{
				chapter = m_data.m_roadMapChapterList.Find(c => c.m_chapterId == m_chapterId);
			}
			// An unknown chapter or a chapter with no quest list leaves the map empty.
			if (chapter == null || chapter.m_roadMapList == null)
			{
				return;
			}

			// Keyed by quest ID. If a quest ID repeats, the later item replaces the earlier one
			// here, while both objects stay in m_mapObjects.
			Dictionary<int, RoadMapItem> items = new Dictionary<int, RoadMapItem>();
			Vector2 pos = Vector2.zero;
			int round = 1;
			foreach (RoadMapData.RoadMapOne one in chapter.m_roadMapList)
			{
				// Positions add up along the list. For example, offsets (100,0) and then (50,20)
				// put the second quest at (150,20).
				pos += one.m_position;
				GameObject obj = NGUITools.AddChild(m_mapRoot, m_roadMapItemPrefab);
				obj.name = "quest " + one.m_questId;
				RoadMapItem item = obj.GetComponent<RoadMapItem>();
				// A quest with no name shows its 1-based place in the chapter, so the third quest
				// shows "3".
				item.SetParam(this, one.m_chapterId, one.m_questId, one.m_parentQuestId, one.m_questStatus,
							  (one.m_prizeArray == null) ? new int[0] : one.m_prizeArray, one.m_bossId, pos,
							  string.IsNullOrEmpty(one.m_name) ? round.ToString() : one.m_name, m_tutorial);
				items[one.m_questId] = item;
				m_mapObjects.Add(obj);
				round++;
			}
			// 解放元のクエストと道でつなぐ
			foreach (RoadMapItem item in items.Values)
			{
				RoadMapItem parent;
				// Items are only linked when the parent quest is on this map, and an item whose
				// parent is itself gets no road.
				if (items.TryGetValue(item.m_parentQuestId, out parent) && parent != item)
				{
					item.SetParent(parent);
				}
			}
			// 攻略対象が中央に来るようにする
			if (m_scrollView != null && m_scrollView.panel != null)
			{
				// Moves the map by the gap between the clip centre and the target in the scroll
				// view's space. For example, a clip centre x of 0 and a target at local x 300
				// shifts the map by -300.
				Vector4 clip = m_scrollView.panel.finalClipRegion;
				Vector3 local = m_scrollView.transform.InverseTransformPoint(m_mapRoot.transform.TransformPoint(TargetItemPos));
				m_scrollView.MoveRelative(new Vector3(clip.x - local.x, clip.y - local.y, 0f));
			}
		}
	}
}

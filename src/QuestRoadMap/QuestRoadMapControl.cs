/*
 * クエストのロードマップ画面。選んだ章のクエストを道でつないだ地図(RoadMapItem / RoadMapLine)を作る。
 * 地図の各クエストの位置は1つ前のクエストからの相対。
 * 章(SelectChapterItem)のタップで地図を作り直し、クエストのタップでそのクエストの詳細を開く。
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
		[SerializeField] private GameObject		m_tutorialFinger;		// チュートリアルの指

		private RoadMapData					m_data;
		private bool						m_tutorial = false;
		private int							m_chapterId = -1;
		private List<SelectChapterItem>		m_chapterItems = new List<SelectChapterItem>();
		private List<GameObject>			m_mapObjects = new List<GameObject>();

		/// <summary>地図のスクロールビュー(項目のドラッグを渡す先)</summary>
		public UIScrollView ScrollView
		{
			get { return m_scrollView; }
		}

		/// <summary>攻略対象の項目の位置(作り終えたらここが見えるようにスクロールする)</summary>
		public Vector3 TargetItemPos { get; set; }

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
			if (actId == m_chapterId || m_data == null)
			{
				return;
			}
			m_chapterId = actId;
			for (int i = 0; i < m_chapterItems.Count; i++)
			{
				m_chapterItems[i].SetLabelSelectedColor(m_data.m_roadMapChapterList[i].m_chapterId == actId);
			}
			makeMap();
		}

		/// <summary>クエストのタップ: クエストの詳細を開く</summary>
		public void TapRoadMapItem(int questId)
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			gds.changeExclusiveLayer(gds.m_QuestWindow, gds.m_QuestWindow.getType(), true, questId);
		}

		// 選んでいる章の地図を作る
		private void makeMap()
		{
			foreach (GameObject obj in m_mapObjects)
			{
				Destroy(obj);
			}
			m_mapObjects.Clear();
			SetTutorialFinger(false, Vector3.zero);
			TargetItemPos = Vector3.zero;

			RoadMapData.RoadMapChapterData chapter = null;
			if (m_data.m_roadMapChapterList != null)
			{
				chapter = m_data.m_roadMapChapterList.Find(c => c.m_chapterId == m_chapterId);
			}
			if (chapter == null || chapter.m_roadMapList == null)
			{
				return;
			}

			Dictionary<int, RoadMapItem> items = new Dictionary<int, RoadMapItem>();
			Vector2 pos = Vector2.zero;
			int round = 1;
			foreach (RoadMapData.RoadMapOne one in chapter.m_roadMapList)
			{
				pos += one.m_position;
				GameObject obj = NGUITools.AddChild(m_mapRoot, m_roadMapItemPrefab);
				obj.name = "quest " + one.m_questId;
				RoadMapItem item = obj.GetComponent<RoadMapItem>();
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
				if (items.TryGetValue(item.m_parentQuestId, out parent) && parent != item)
				{
					item.SetParent(parent);
				}
			}
			// 攻略対象が中央に来るようにする
			if (m_scrollView != null && m_scrollView.panel != null)
			{
				Vector4 clip = m_scrollView.panel.finalClipRegion;
				Vector3 local = m_scrollView.transform.InverseTransformPoint(m_mapRoot.transform.TransformPoint(TargetItemPos));
				m_scrollView.MoveRelative(new Vector3(clip.x - local.x, clip.y - local.y, 0f));
			}
		}
	}
}

/*
 * 称号の画面 (GameDataSet.m_degreeWindow)。称号は前・中・後の3つの部品(タグ0～2)をつないだもの。
 * 開くと一覧を要求し(CL_MY_DESIGNATION_LIST_REQUEST)、受け取った一覧(SV_YOUR_DESIGNATION_LIST_NOTIFY)を
 * DegreeWindowControl のタグごとのリストに並べる:
 *   タグ0～2ごとに int32 選んでいる部品ID(0:無し), int16 件数 x { int32 部品ID, string 名前, int8 新しい }
 * 項目のタップでそのタグの部品を選び、タグのタップでそのタグの部品を外す。決定→確認ダイアログのOKで変更を要求し
 * (CL_DESIGNATION_CHANGE_REQUEST)、結果(SV_DESIGNATION_CHANGE_RESULT_NOTIFY: int32 結果(0:変えた), string 称号)で
 * 自分の称号を変える。
 */
using System.Collections.Generic;
using UnityEngine;
using drawLib;
using observer;
using util;
using String = wrap.String;

namespace misaRex
{
	public class CDegreeWindow : PROTOCOL_ID, IExclusiveLayer, IRecvMessageObserver, DegreeClickListener, DegreeClickItemListener
	{
		private const string PREFAB_DEGREE_WINDOW = "prefabs/ekoNGUI/Degree/DegreeWindow";
		private const string PREFAB_DEGREE_ITEM = "prefabs/ekoNGUI/Degree/DegreeItem";
		/// <summary>
		/// Sizes the per-tag arrays and the read loop; the list message carries exactly this many
		/// tag blocks.
		/// </summary>
		private const int TAG_MAX = 3;

		// メッセージ
		private const int MSG_OK = 20;
		private const int MSG_CONFIRM = 11100;	// 称号を「<NAME>」にしますか？
		private const int MSG_CHANGED = 11101;	// 称号を変えました
		private const int MSG_FAILED = 11102;	// 称号を変えられませんでした

		private bool m_openLayerFlag = false;
		private bool m_isReturnMenu = false;
		private GameObject m_windowObj;
		private DegreeWindowControl m_control;
		/// <summary>
		/// Built fresh for each list message; stays null until the first list arrives.
		/// </summary>
		private List<int>[] m_ids = new List<int>[TAG_MAX];			// タグごとの部品ID (リストの並び)
		private List<string>[] m_names = new List<string>[TAG_MAX];
		/// <summary>
		/// Sent as a whole by OnClickConfirm, including zeros for cleared tags.
		/// </summary>
		private int[] m_selected = new int[TAG_MAX];					// 選んでいる部品ID (0: 無し)

		public int getType()				{ return GameDataSet.CTRLMODE_DEGREE_WINDOW; }
		public String getTypeName()			{ return new String("DegreeWindow"); }
		public bool isOpenLayer()			{ return m_openLayerFlag; }
		public bool isReturnMenu()			{ return m_isReturnMenu; }
		public void exitLayer()				{ }
		public void draw(Graphics g)		{ }
		public void rotateSetting()			{ }
		public bool keyEventProceed(MultiKeyInput mkeyInput)	{ return m_openLayerFlag; }
		public bool proceed(float oneFrameSpeed)				{ return m_openLayerFlag; }

		public bool openLayer(int param)
		{
			// A second open while open returns false and sends nothing.
			if (m_openLayerFlag)
			{
				return false;
			}
			InstanceManager im = InstanceManager.getInstance();
			((RecvMessage)im.getInstance(INSTANCEID.RECV_MESSAGE)).addRecvProcMap(SV_YOUR_DESIGNATION_LIST_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CDegreeWindow");
			((RecvMessage)im.getInstance(INSTANCEID.RECV_MESSAGE)).addRecvProcMap(SV_DESIGNATION_CHANGE_RESULT_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CDegreeWindow");
			m_windowObj = WLUITools.OpenPrefab(null, Resources.Load(PREFAB_DEGREE_WINDOW) as GameObject, false);
			m_control = m_windowObj.GetComponent<DegreeWindowControl>();
			m_control.listener = this;
			// The loading animation runs until any reply arrives.
			m_control.startLoadingAnim();
			m_isReturnMenu = false;
			m_openLayerFlag = true;
			((SendMessage)im.getInstance(INSTANCEID.SENDMESSAGE)).clientMyDesignationListRequest();
			return true;
		}

		public void closeLayer()
		{
			if (m_control != null)
			{
				m_control.release();
				m_control = null;
			}
			if (m_windowObj != null)
			{
				Object.Destroy(m_windowObj);
				m_windowObj = null;
			}
			m_openLayerFlag = false;
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			// Replies after close are dropped without being read.
			if (!m_openLayerFlag)
			{
				return;
			}
			m_control.stopLoadingAnim();
			if (protocolType == SV_DESIGNATION_CHANGE_RESULT_NOTIFY)
			{
				// Result 0 means changed; the name is read either way to keep the stream in order.
				bool changed = binAdp.readInt32() == 0;
				String name = binAdp.readString();
				if (changed)
				{
					GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
					// Updates the player's own title only on success.
					gds.m_myStatus.m_designationName = name;
				}
				m_control.setInfoMessage(Util.getGameMessage(changed ? MSG_CHANGED : MSG_FAILED).ToString());
				return;
			}
			GameObject itemPrefab = Resources.Load(PREFAB_DEGREE_ITEM) as GameObject;
			for (int tag = 0; tag < TAG_MAX; tag++)
			{
				// Per tag: selected ID, Int16 count, then count entries of ID, name and Int8 new
				// flag.
				m_selected[tag] = binAdp.readInt32();
				m_ids[tag] = new List<int>();
				m_names[tag] = new List<string>();
				int num = binAdp.readInt16();
				for (int i = 0; i < num; i++)
				{
					m_ids[tag].Add(binAdp.readInt32());
					m_names[tag].Add(binAdp.readString().ToString());
					// The Int8 new flag is read inside this call, after the ID and name, keeping
					// the field order.
					GameObject obj = m_control.loadItem(tag, i, itemPrefab, m_names[tag][i], binAdp.readInt8() != 0);
					obj.GetComponent<DegreeItemControl>().listener = this;
				}
			}
			// Called once after all three tags are loaded.
			m_control.addItem();
			dispName();
		}

		// タグの選んでいる部品の名前 (無ければ空)
		private string getPart(int tag)
		{
			// If the list has not arrived or the selected ID is not in it (0 included), that part
			// is empty.
			int i = (m_ids[tag] == null) ? -1 : m_ids[tag].IndexOf(m_selected[tag]);
			return (i < 0) ? string.Empty : m_names[tag][i];
		}

		// 選んでいる部品をつないだ称号を出す
		private void dispName()
		{
			m_control.setDegreeName(getPart(0), getPart(1), getPart(2));
		}

		//======================================================= DegreeClickItemListener

		/// <summary>項目のタップ: そのタグの部品にする</summary>
		public void OnClickItem(int tagNo, int itemListNo, string text)
		{
			// itemListNo is the position in the list, translated here to the part ID.
			m_selected[tagNo] = m_ids[tagNo][itemListNo];
			dispName();
			m_control.startAnim(tagNo);
		}

		//======================================================= DegreeClickListener

		public void OnClickBack()
		{
			m_isReturnMenu = true;
			closeLayer();
		}

		public void OnClickClose()
		{
			closeLayer();
		}

		/// <summary>タグのタップ: そのタグの部品を外す</summary>
		public void OnClickTag(int tagNo)
		{
			// 0 means no part, so getPart returns empty for this tag.
			m_selected[tagNo] = 0;
			dispName();
		}

		/// <summary>決定: 確認ダイアログを出す</summary>
		public void OnClickDecide()
		{
			// The parts are joined without a separator: "A", "", "C" give "AC".
			m_control.setDialog(Util.getGameMessage(MSG_OK).ToString(), Util.getGameMessage(MSG_CONFIRM).ToString().Replace("<NAME>", getPart(0) + getPart(1) + getPart(2)), false);
		}

		/// <summary>確認のOK: 変更を要求する</summary>
		public void OnClickConfirm()
		{
			// The loading animation stays until the change result arrives.
			m_control.startLoadingAnim();
			((SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE)).clientDesignationChangeRequest(m_selected);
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

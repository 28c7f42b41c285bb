/*
 * Keeps a succession-skill list in step with the server. Opening requests the list, and each
 * selection sends a toggle for one skill ID and marks the control as loading. Every list result
 * rebuilds m_list and the control's rows in the same order, so a clicked index maps back to a
 * skill ID. onClick and recvMessage share m_list and m_control, and m_control is set only while
 * m_openLayerFlag is true.
 */
using UnityEngine;
using util;
using drawLib;
using observer;

namespace misaRex
{
	/// <summary>
	/// 恩恵スキル (ほかの職業で覚えた引き継ぎスキル) の排他ウィンドウ (GameDataSet.m_successionSkillWindow)。
	/// openLayer でプレハブ (SkillSuccessionControl) を UI Root の下に出し、一覧を要求する (clientSuccessionSkillListRequest)。
	/// 一覧の項目を選ぶと今の職業に付ける・外す (clientSuccessionSkillCommandNotify)。サーバーは一覧を送り直す。
	/// 受信 SV_SUCCESSION_SKILLLIST_RESULT (ビッグエンディアン):
	///   int16 件数, 件数分 {int32 スキルID, string 名前, string 説明, int32 アイコン番号, int8 付けている (1)}
	/// 画面の「戻る」「閉じる」で閉じる (「戻る」はメニューへ)。
	/// </summary>
	public class CSuccessionSkillWindow : PROTOCOL_ID, IExclusiveLayer, IRecvMessageObserver
	{
		private const string PREFAB_SUCCESSION_SKILL_WINDOW = "prefabs/ekoNGUI/SkillSuccession/SkillSuccessionWindow";

		private bool					m_openLayerFlag = false;
		private bool					m_isReturnMenu = false;
		private GameObject				m_windowObj = null;
		private SkillSuccessionControl	m_control = null;
		/// <summary>
		/// Starts empty, so a Select before the first list arrives fails the bounds check instead
		/// of indexing null.
		/// </summary>
		private SkillDataSet[]			m_list = new SkillDataSet[0];	// 画面の並び

		public int getType()
		{
			return GameDataSet.CTRLMODE_SUCCESSION_SKILL_WINDOW;
		}

		public wrap.String getTypeName()
		{
			return new wrap.String("SuccessionSkillWindow");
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
			GameObject prefab = (GameObject)Resources.Load(PREFAB_SUCCESSION_SKILL_WINDOW);
			// A missing prefab returns false before any flag changes or any receiver is
			// registered.
			if (prefab == null)
			{
				return false;
			}
			m_windowObj = WLUITools.OpenPrefab(null, prefab, false, false, 100);
			m_control = m_windowObj.GetComponent<SkillSuccessionControl>();
			m_control.loadPrefab();
			m_control.reset();
			// loadFlag marks the control as waiting for the server. recvMessage clears it once a
			// list has been applied.
			m_control.loadFlag = true;
			m_control.OnClickCallback = onClick;
			// Cleared on each open, so a Back from an earlier session does not make isReturnMenu
			// report true now.
			m_isReturnMenu = false;
			m_openLayerFlag = true;

			RecvMessage rm = (RecvMessage)im.getInstance(INSTANCEID.RECV_MESSAGE);
			// Registered under GAMEMODE.MAIN, then the list request is sent; the reply arrives at
			// recvMessage below.
			rm.addRecvProcMap(SV_SUCCESSION_SKILLLIST_RESULT, this, GameDataSet.GAMEMODE.MAIN, "CSuccessionSkillWindow");
			((SendMessage)im.getInstance(INSTANCEID.SENDMESSAGE)).clientSuccessionSkillListRequest();
			return true;
		}

		// 画面の操作: 選んだ項目を付け外しする、閉じる
		private void onClick(SkillSuccessionControl.ClickType type, int index)
		{
			switch (type)
			{
			case SkillSuccessionControl.ClickType.Select:
				// Indices outside the current list are ignored, including any click from rows that
				// no longer match m_list.
				if (index >= 0 && index < m_list.Length)
				{
					// Loading is shown again until the server sends the updated list that reflects
					// the toggle.
					m_control.loadFlag = true;
					((SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE)).clientSuccessionSkillCommandNotify(m_list[index].m_id);
				}
				break;
			case SkillSuccessionControl.ClickType.Back:
				// Set before closeLayer so that isReturnMenu reports true after the window is
				// gone, which tells the caller to go back to the menu.
				m_isReturnMenu = true;
				closeLayer();
				break;
			case SkillSuccessionControl.ClickType.Close:
				closeLayer();
				break;
			}
		}

		public void closeLayer()
		{
			// Guards a second close. m_control is null after the first one, and release would
			// otherwise be called on null.
			if (!m_openLayerFlag)
			{
				return;
			}
			m_openLayerFlag = false;
			// The control is released before its GameObject is destroyed, then both references are
			// dropped.
			m_control.release();
			Object.Destroy(m_windowObj);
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
			// All entries are parsed into locals before the open check, so a result arriving after
			// close is read fully and then discarded.
			int num = binAdp.readInt16();
			SkillDataSet[] list = new SkillDataSet[num];
			bool[] equip = new bool[num];
			for (int i = 0; i < num; i++)
			{
				list[i] = new SkillDataSet();
				list[i].m_id = binAdp.readInt32();
				list[i].m_name = binAdp.readString();
				list[i].m_skillInfo = binAdp.readString();
				list[i].m_iconId = binAdp.readInt32();
				// Only the byte value 1 counts as attached; any other value is false.
				equip[i] = binAdp.readInt8() == 1;
			}
			if (!m_openLayerFlag)
			{
				return;
			}
			// m_list is replaced with the same order used for addList, which keeps onClick's index
			// aligned with the rows.
			m_list = list;
			m_control.reset();
			for (int i = 0; i < num; i++)
			{
				m_control.addList(list[i], equip[i]);
			}
			m_control.loadFlag = false;
			m_control.updateList();
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			// The raw-byte form is wrapped from offset 0 for dataLength bytes, so both receive
			// paths parse identically.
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

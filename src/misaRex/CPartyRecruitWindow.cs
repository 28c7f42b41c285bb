/*
 * Opens the party recruit list prefab as an exclusive layer and asks PartyRecruitManager for the
 * list using the last search conditions. The param bits decide whether the return button shows and
 * whether editing opens at once. SetOpenEdit, SetOpenDetail and SetLoading pass straight to the
 * list control while it exists and do nothing once the layer has closed. The layer stays open
 * until the prefab object is destroyed, which proceed notices and turns into closeLayer.
 */
using UnityEngine;
using util;
using drawLib;
using ekoParty;

namespace misaRex
{
	/// <summary>
	/// パーティ募集一覧の排他ウィンドウ (GameDataSet.m_partyRecruitWindow)。
	/// openLayer でプレハブ (PartyRecruitListControl) を UI Root の下に出し、一覧を要求する
	/// (PartyRecruitManager.recruitListRequest(null, false): 前回の条件で)。一覧・詳細・登録・検索の画面は
	/// プレハブの側が開く。プレハブが消えたら閉じる。
	/// openLayer の param のビット: 1 「戻る」ボタンを出す、32 開いたら自分の募集の編集を開く、
	/// 64 詳細から戻る (続けて SetOpenDetail で詳細を開く)。
	/// </summary>
	public class CPartyRecruitWindow : IExclusiveLayer
	{
		public const int PARAM_ENABLE_RETURN_BTN	= 1;
		public const int PARAM_OPEN_EDIT			= 32;
		public const int PARAM_OPEN_DETAIL			= 64;

		private const string PREFAB_PARTY_RECRUIT_LIST = "prefabs/ekoNGUI/PartyRecruit/PartyRecruitListWindow";

		private bool					m_openLayerFlag = false;
		private bool					m_isReturnMenu = false;
		private bool					m_isEnableReturnBtn = false;
		private GameObject				m_windowObj = null;
		private PartyRecruitListControl	m_control = null;

		/// <summary>「戻る」ボタンを出して開いたか</summary>
		public bool isEnableReturnBtn
		{
			get { return m_isEnableReturnBtn; }
		}

		public int getType()
		{
			return GameDataSet.CTRLMODE_PARTY_RECRUIT_LIST_WINDOW;
		}

		public wrap.String getTypeName()
		{
			return new wrap.String("PartyRecruitWindow");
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
			GameOptionDataSet gop = (GameOptionDataSet)im.getInstance(INSTANCEID.GAMEOPTIONDATASET);
			GameObject prefab = (GameObject)Resources.Load(PREFAB_PARTY_RECRUIT_LIST);
			// A missing GameDataSet, manager or prefab refuses the open before anything is
			// instantiated.
			if (gds == null || gds.m_partyRecruitManager == null || prefab == null)
			{
				return false;
			}
			m_windowObj = WLUITools.OpenPrefab(null, prefab, false, false, 100);
			m_control = m_windowObj.GetComponent<PartyRecruitListControl>();
			if (m_control != null)
			{
				m_control.onEventReturn = OnEventReturn;
				// Without a GameOptionDataSet the opening tween is on; otherwise it follows the
				// animation option.
				m_control.SetEnableOpenTweenScale(gop == null || gop.isAnimation());
				// Bits are tested separately, so param 33 (1 | 32) both shows the return button
				// and starts editing.
				if ((param & PARAM_OPEN_EDIT) != 0)
				{
					m_control.StartOpenEdit();
				}
			}
			// The flag is kept so isEnableReturnBtn can report afterwards how the list was opened.
			m_isEnableReturnBtn = (param & PARAM_ENABLE_RETURN_BTN) != 0;
			WLButtonContainer container = m_windowObj.GetComponent<WLButtonContainer>();
			if (container != null)
			{
				// The button container, when present, shows or hides the return button to match
				// the flag.
				container.SetButtonActive(m_isEnableReturnBtn);
			}
			m_isReturnMenu = false;
			m_openLayerFlag = true;

			// The list request goes out only after the layer is marked open and every earlier
			// check has passed.
			gds.m_partyRecruitManager.recruitListRequest(null, false);
			return true;
		}

		/// <summary>一覧の上に自分の募集の編集を開く</summary>
		public void SetOpenEdit()
		{
			if (m_control != null)
			{
				m_control.StartOpenEdit();
			}
		}

		/// <summary>一覧の上に募集 partyRecruitId の詳細を開く</summary>
		public void SetOpenDetail(int partyRecruitId)
		{
			// m_control is null after closeLayer, so calls made while the layer is closed do
			// nothing.
			if (m_control != null)
			{
				m_control.StartOpenDetail(partyRecruitId);
			}
		}

		/// <summary>一覧を読み込み中にする (一覧を要求し直したとき)</summary>
		public void SetLoading()
		{
			if (m_control != null)
			{
				m_control.SetLoading();
			}
		}

		private void OnEventReturn()
		{
			m_isReturnMenu = true;
		}

		public void closeLayer()
		{
			if (!m_openLayerFlag)
			{
				return;
			}
			// Cleared before teardown, so re-entering closeLayer returns early.
			m_openLayerFlag = false;
			if (m_control != null)
			{
				m_control.ReleaseViewModel();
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
			// 「閉じる」「戻る」でプレハブが消えた
			if (m_windowObj == null)
			{
				// Closing here clears the flag, so proceed returns false in the same frame.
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
	}
}

/*
 * Shows the player's own recruit as an exclusive layer built on the recruit detail prefab.
 * openLayer opens the prefab in info mode. If PartyRecruitManager already holds the recruit, it
 * fills the prefab and requests fresh details; otherwise proceed polls each frame until the
 * recruit arrives or the manager stops processing. closeLayer releases the view model before
 * destroying the object. The return callback only sets the flag that isReturnMenu reads.
 */
using UnityEngine;
using util;
using drawLib;
using ekoParty;

namespace misaRex
{
	/// <summary>
	/// 自分の募集の情報の排他ウィンドウ (GameDataSet.m_partyRecruitInfoWindow、募集の参加待ち m_partyRecruitRequestWaitWindow も同じ)。
	/// openLayer で詳細のプレハブ (PartyRecruitDetailWindowControl) を自分の募集の情報として (SetupFromInfo) UI Root の下に出す。
	/// 自分の募集がまだ無ければ (クエストの募集への自動参加の応答待ち) 届いたときに出し、参加できずに終わったら閉じる。
	/// プレハブが消えたら閉じる。
	/// </summary>
	public class CPartyRecruitInfoWindow : IExclusiveLayer
	{
		private const string PREFAB_PARTY_RECRUIT_DETAIL = "prefabs/ekoNGUI/PartyRecruit/PartyRecruitDetailWindow";

		private bool								m_openLayerFlag = false;
		private bool								m_isReturnMenu = false;
		private GameObject							m_windowObj = null;
		private PartyRecruitDetailWindowControl		m_control = null;

		private PartyRecruitManager getManager()
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			return gds != null ? gds.m_partyRecruitManager : null;
		}

		public int getType()
		{
			return GameDataSet.CTRLMODE_PARTY_RECRUIT_INFO_WINDOW;
		}

		public wrap.String getTypeName()
		{
			return new wrap.String("PartyRecruitInfoWindow");
		}

		public bool isOpenLayer()
		{
			return m_openLayerFlag;
		}

		public bool openLayer(int param)
		{
			PartyRecruitManager man = getManager();
			GameObject prefab = (GameObject)Resources.Load(PREFAB_PARTY_RECRUIT_DETAIL);
			// The prefab is loaded before the checks, so a missing resource also refuses to open.
			if (m_openLayerFlag || man == null || prefab == null)
			{
				return false;
			}
			m_windowObj = WLUITools.OpenPrefab(null, prefab, false, true, 100);
			m_control = m_windowObj.GetComponentInChildren<PartyRecruitDetailWindowControl>();
			m_control.SetupFromInfo();
			m_control.onEventReturn = OnEventReturn;
			if (man.m_myRecruitInfo != null)
			{
				m_control.InitData(man.m_myRecruitInfo);
				// The cached info is shown at once, and this request refreshes it with the
				// server's current details.
				man.recruitDetailRequest(man.m_myRecruitId);
			}
			m_isReturnMenu = false;
			m_openLayerFlag = true;
			return true;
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
			// The flag drops first, so a repeated closeLayer call during teardown returns at once.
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
			PartyRecruitManager man = getManager();
			if (m_windowObj == null)
			{
				// The prefab was destroyed from outside, so the layer closes and proceed reports
				// it closed this frame.
				closeLayer();
			}
			// 自動参加の応答待ち: 自分の募集が届いたら出す、参加できなければ閉じる
			else if (m_control.partyRecruitId == 0 && man.m_myRecruitInfo != null)
			{
				// partyRecruitId 0 is treated as not yet filled. Once the manager holds the
				// recruit info, it is shown here.
				m_control.InitData(man.m_myRecruitInfo);
			}
			else if (m_control.partyRecruitId == 0 && !man.isRecruitProcessing())
			{
				// Still unfilled while the manager is no longer processing means the join did not
				// happen, so the layer closes.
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

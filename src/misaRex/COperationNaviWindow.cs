/*
 * Shows the operation help prefab as an exclusive layer whose open state is simply whether the
 * instantiated object exists. openLayer hands closeLayer to the window's destroy callback, so the
 * window can close the layer itself. keyEventProceed and proceed report true while it is open.
 */
using UnityEngine;
using util;
using drawLib;

namespace misaRex
{
	/// <summary>
	/// 操作方法の画面 (OperationHelpWindowControl) の排他ウィンドウ (GameDataSet.m_operationNaviWindow)。
	/// openLayer でプレハブを UI Root の下に出す。画面の「閉じる」(m_onEventDestroy) と、項目から開いた
	/// 操作ナビ (EasyMoveNaviControl.init) が closeLayer で閉じる。
	/// </summary>
	public class COperationNaviWindow : IExclusiveLayer
	{
		private const string PREFAB_OPERATION_HELP = "prefabs/ekoNGUI/OperationHelp/OperationHelpWindow";

		private GameObject m_windowObj = null;

		public int getType()
		{
			return GameDataSet.CTRLMODE_OPERATION_NAVI_WINDOW;
		}

		public wrap.String getTypeName()
		{
			return new wrap.String("OperationNaviWindow");
		}

		public bool isOpenLayer()
		{
			return m_windowObj != null;
		}

		public bool openLayer(int param)
		{
			if (m_windowObj != null)
			{
				// Refuses a second open while one window is showing.
				return false;
			}
			m_windowObj = WLUITools.OpenPrefab(null, (GameObject)Resources.Load(PREFAB_OPERATION_HELP), false);
			m_windowObj.SetActive(true);
			m_windowObj.GetComponent<OperationHelpWindowControl>().m_onEventDestroy = closeLayer;
			return true;
		}

		public void closeLayer()
		{
			if (m_windowObj != null)
			{
				Object.Destroy(m_windowObj);
			}
			// Nulling the field is what makes isOpenLayer, and through it proceed, report the
			// layer as closed.
			m_windowObj = null;
		}

		public void exitLayer()
		{
		}

		public bool keyEventProceed(MultiKeyInput mkeyInput)
		{
			return isOpenLayer();
		}

		public bool proceed(float oneFrameSpeed)
		{
			return isOpenLayer();
		}

		public bool isReturnMenu()
		{
			return false;
		}

		public void draw(Graphics g)
		{
		}

		public void rotateSetting()
		{
		}
	}
}

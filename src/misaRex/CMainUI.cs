/*
 * Builds and tears down the game screen's HUD prefab and keeps the few parts that other code needs
 * afterwards. create instantiates the prefab once, finds its parts by child path, and hands the
 * shortcut, shortcut-menu, action-button and auto-run controls to the GameMenu. destroy nulls
 * those same menu references, so create and destroy must be paired with the same menu. rotated
 * resets the two drag controls, and getItemMenuButtonRect projects the item button's world corners
 * into a screen rect.
 */
using UnityEngine;

namespace misaRex
{
	/// <summary>
	/// ゲーム画面のHUD (GameDataSet.m_MainUI): ショートカットバーの登録内容と、HUDの部品
	/// (カメラ回転・ズームのドラッグ、アイテムメニューのボタン)。部品はHUDのプレハブを作る側が設定する (無ければ null)。
	/// </summary>
	public class CMainUI
	{
		private const string PREFAB_MAIN_UI = "prefabs/ekoNGUI/MainUI/MainUI";

		public ShortcutManager2	m_shortcutManager2;		// ショートカットバーの登録内容
		public GameObject		m_mainUIObj;			// HUDのプレハブを置いたもの
		public CameraDrag		m_cameraDrag;			// カメラ回転のドラッグ
		public CameraDrag		m_zoomDrag;				// カメラズームのドラッグ
		public UIWidget			m_itemMenuButton;		// アイテムメニューのボタン (拾ったアイテムが飛んでいく先)

		public CMainUI()
		{
			m_shortcutManager2 = ShortcutManager2.getInstance();
		}

		/// <summary>
		/// HUDのプレハブを UI Root の下に置き、部品をメニュー (GameMenu) とここに渡す。
		/// 部品はプレハブの中の名前で探す (ショートカットバーの枠は ShortcutItem0～7)。
		/// </summary>
		public void create(drawLib.GameMenu menu)
		{
			// A second call while the HUD exists does nothing, so the prefab is never instantiated
			// twice.
			if (m_mainUIObj != null)
			{
				return;
			}
			m_mainUIObj = WLUITools.OpenPrefab(null, (GameObject)Resources.Load(PREFAB_MAIN_UI));
			Transform hud = m_mainUIObj.transform;
			// Find returns null for a missing child path, and the GetComponent call on it would
			// then throw, so these child names must match the prefab.
			menu.m_shortcutControl = hud.Find("Shortcut").GetComponent<ShortcutControl>();
			for (int i = 0; i < ShortcutManager2.SLOT_NUM; i++)
			{
				menu.m_shortcutControl.transform.Find("ShortcutItem" + i).GetComponent<ShortcutItem>();
			}
			menu.m_shortcutMenuControl = hud.Find("ShortcutMenu").GetComponent<ShortcutMenuControl>();
			menu.m_actionButtonControl = hud.Find("ActionButton").GetComponent<ActionButtonControl>();
			menu.m_autoRunControl = hud.Find("AutoRun").GetComponent<AutoRunControl>();
			hud.Find("AutoRun/m_iconObj").GetComponent<AutoRunIcon>();
			hud.Find("CameraSwitch").GetComponent<CameraSwitch>();
			hud.Find("ChatMenuBalloon").GetComponent<ChatMenuBalloon>();	// 入力中のチャットの吹き出し
			m_cameraDrag = hud.Find("CameraDrag/Drag").GetComponent<CameraDrag>();
			m_zoomDrag = hud.Find("ZoomDrag/Drag").GetComponent<CameraDrag>();
			m_itemMenuButton = hud.Find("ItemButton/Icon").GetComponent<UISprite>();
			hud.Find("ItemButton").GetComponent<ActionButtonSub>();
			hud.Find("MiniMap").GetComponent<MiniMapNewControl>().SetType(gameMainParts.StageAdapter.MiniMapType.MiniMap, true);
		}

		/// <summary>HUDを片付ける (ゲーム画面を出るとき)</summary>
		public void destroy(drawLib.GameMenu menu)
		{
			if (m_mainUIObj != null)
			{
				m_mainUIObj.SetActive(false);	// 消えるフレームの終わりまで、部品は動かさない
				Object.Destroy(m_mainUIObj);
			}
			// Cleared even when the object was already gone, so rotated and getItemMenuButtonRect
			// see null afterwards.
			m_mainUIObj = null;
			m_cameraDrag = null;
			m_zoomDrag = null;
			m_itemMenuButton = null;
			menu.m_shortcutControl = null;
			menu.m_shortcutMenuControl = null;
			menu.m_actionButtonControl = null;
			menu.m_autoRunControl = null;
		}

		/// <summary>画面が回った: 配置が変わるので、ドラッグ中のカメラ操作を終えて元の位置に戻す</summary>
		public void rotated(ScreenOrientation orientation)
		{
			if (m_cameraDrag != null)
			{
				m_cameraDrag.Reset();
			}
			if (m_zoomDrag != null)
			{
				m_zoomDrag.Reset();
			}
		}

		/// <summary>
		/// アイテムメニューのボタンの画面上の矩形 (ピクセル、左下原点)。
		/// ボタンが無いか隠れているときは画面の右端の外 (Screen.width, 0, 1, 1)
		/// </summary>
		public Rect getItemMenuButtonRect()
		{
			if (m_itemMenuButton == null || !m_itemMenuButton.gameObject.activeInHierarchy)
			{
				// The off-screen fallback still gives callers a valid one-pixel rect when there is
				// no target.
				return new Rect(Screen.width, 0, 1, 1);
			}
			// NGUI picks the camera that renders the button's layer. Without that camera the world
			// corners cannot be projected.
			Camera uiCamera = NGUITools.FindCameraForLayer(m_itemMenuButton.gameObject.layer);
			if (uiCamera == null)
			{
				return new Rect(Screen.width, 0, 1, 1);
			}
			Vector3[] corners = m_itemMenuButton.worldCorners;	// 左下、左上、右上、右下
			Vector3 min = uiCamera.WorldToScreenPoint(corners[0]);
			Vector3 max = uiCamera.WorldToScreenPoint(corners[2]);
			// Corners 0 and 2 are opposite each other. For example, a button projected from (100,
			// 40) to (180, 90) gives Rect(100, 40, 80, 50).
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}
	}
}

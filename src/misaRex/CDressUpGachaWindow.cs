/*
 * Opens the dress-up gacha screen as an exclusive layer. openLayer first loads the prefab and
 * requests account and gacha points, and it starts loading gacha data only in main game mode. It
 * then instantiates the screen, wires its parts, and hands the control its gacha type, its
 * tutorial flag and two callbacks. The control calls back into closeLayer when it is destroyed and
 * into returnMenu on "back", and proceed also closes the layer once the control reads as null.
 * m_openLayerFlag guards open and close so each runs once per cycle, and m_isReturnMenu is reset
 * on open and read by the caller after close.
 */
using UnityEngine;
using util;
using drawLib;
using ralleBex;

namespace misaRex
{
	/// <summary>
	/// ガチャ画面 (DressUpGachaControl のプレハブ) の排他ウィンドウ (GameDataSet.m_dressUpGachaWindow)。
	/// openLayer(ガチャの種類、0 なら着せ替えガチャ) でプレハブを UI Root の下に出し、アカウントポイントとガチャポイントを求める。
	/// ゲーム中はここでガチャ情報の読み込みを始める (キャラ選択中は画面が選択待ちを見てから自分で始める)。
	/// チュートリアルがガチャを回すのを待っていれば、画面をチュートリアルで始める。
	/// 画面の破棄 (閉じるボタンの WLSimpleDestroy) か、画面が消えたら閉じる。「戻る」で閉じたらメニューに戻る。
	/// </summary>
	public class CDressUpGachaWindow : IExclusiveLayer
	{
		/// <summary>
		/// Loaded with Resources.Load, which gives null for a missing asset; openLayer then fails
		/// before sending any request.
		/// </summary>
		private const string PREFAB_DRESSUP_GACHA = "prefabs/ekoNGUI/DressUpGacha/DressUpGacha";

		// プレイボタンを持つビュー (トップ、プレイ結果、ボーナス交換結果)
		private static readonly string[] PLAY_VIEWS = { "m_topView", "m_playResultView", "m_bonusResultView" };
		/// <summary>
		/// Each button name is looked up under each play view, so all twelve view/button paths must
		/// exist in the prefab.
		/// </summary>
		private static readonly string[] PLAY_BUTTONS = { "m_playButton", "m_playOneButton", "m_playBulkButton", "m_playLotteryButton" };
		// シルバースターを見せるビュー (上のほかにラインナップ)
		private static readonly string[] STAR_VIEWS = { "m_topView", "m_playResultView", "m_bonusResultView", "m_lineupView" };

		/// <summary>
		/// True from a successful openLayer until closeLayer; isOpenLayer, keyEventProceed and
		/// proceed all just report it.
		/// </summary>
		private bool				m_openLayerFlag = false;
		/// <summary>
		/// Set only by returnMenu and cleared on every open, so a back from an earlier session does
		/// not carry over.
		/// </summary>
		private bool				m_isReturnMenu = false;
		private GameObject			m_windowObj = null;
		/// <summary>
		/// Compared with Unity's overloaded ==, so it reads as null once the component's object has
		/// been destroyed, which proceed uses to detect that the screen is gone.
		/// </summary>
		private DressUpGachaControl	m_control = null;

		public int getType()
		{
			return GameDataSet.CTRLMODE_DRESSUP_GACHA_WINDOW;
		}

		public wrap.String getTypeName()
		{
			return new wrap.String("DressUpGachaWindow");
		}

		public bool isOpenLayer()
		{
			return m_openLayerFlag;
		}

		public bool openLayer(int param)
		{
			// A second open while already open is refused, so only one screen instance exists.
			if (m_openLayerFlag)
			{
				return false;
			}
			InstanceManager im = InstanceManager.getInstance();
			GameDataSet gds = (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
			ItemGachaManager itemGachaMan = (ItemGachaManager)im.getInstance(INSTANCEID.ITEMGACHA_MANAGER);
			SendMessage sendMessage = (SendMessage)im.getInstance(INSTANCEID.SENDMESSAGE);
			GameObject prefab = (GameObject)Resources.Load(PREFAB_DRESSUP_GACHA);
			// Any missing manager or prefab aborts before point requests, loading or any field
			// change.
			if (gds == null || itemGachaMan == null || sendMessage == null || prefab == null)
			{
				return false;
			}
			// param 0 selects DRESSUP; any other value is cast straight to GachaType, e.g. param 3
			// gives (GachaType)3.
			ItemGachaManager.GachaType type = (param == 0) ? ItemGachaManager.GachaType.DRESSUP : (ItemGachaManager.GachaType)param;
			sendMessage.clientAccountPointRequest();
			sendMessage.clientGachaPointRequest();
			// Outside MAIN mode the window does not start the load itself.
			if (gds.getGameMode() == GameDataSet.GAMEMODE.MAIN)
			{
				itemGachaMan.loadStart(type, string.Empty, true, false);
			}

			m_windowObj = WLUITools.OpenPrefab(null, prefab, false, false, 100);
			m_control = m_windowObj.GetComponent<DressUpGachaControl>();
			m_control.m_type = type;
			// Tutorial mode is on only when the gacha tutorial state is exactly WAIT.
			m_control.InitTutorialMode(gds.getGachaTutorialState() == GachaTutorialStatus.State.WAIT);
			// A destroy from the screen closes the layer; "back" goes through returnMenu, which
			// also flags the menu return.
			m_control.m_onEventDestroy = closeLayer;
			m_control.m_onEventReturn = returnMenu;
			setupParts(m_windowObj.transform);
			// The flags are set last, so if any earlier step throws, the layer still reports
			// closed.
			m_isReturnMenu = false;
			m_openLayerFlag = true;
			return true;
		}

		// 画面の「戻る」: 閉じてメニューに戻る
		private void returnMenu()
		{
			// Set before closeLayer so the caller sees isReturnMenu true as soon as the layer
			// reads closed.
			m_isReturnMenu = true;
			closeLayer();
		}

		/// <summary>
		/// プレハブの各ビューに部品を置く (プレハブでは部品が先にあり、ビューのスクリプトはそれを指す):
		/// プレイボタン (1回か、まとめての切替付き、くじ、ガチャポイントで回す固定のもの)、コレクション、シルバースターとその星のグリッド、トップのキャラビュー・
		/// ラインナップ・メインバナー・タイトル、結果のおすすめガチャのバナー、各ビューのスクリプト。
		/// </summary>
		private static void setupParts(Transform root)
		{
			// Each play view gets its four play buttons, a gacha-point button fixed to
			// GACHA_POINT, mode toggles inside the single and one-play buttons, and a collection
			// control.
			foreach (string view in PLAY_VIEWS)
			{
				foreach (string button in PLAY_BUTTONS)
				{
					part<GachaPlayButton>(root, view + "/" + button);
				}
				part<GachaPlayButton>(root, view + "/m_playGachaPointButton").SetFixedPlayMode(ItemGachaManager.PlayMode.GACHA_POINT);
				part<ToggleGachaPlayMode>(root, view + "/m_playButton/m_switchButton");
				part<ToggleGachaPlayMode>(root, view + "/m_playOneButton/m_switchButton");
				part<GachaCollectionControl>(root, view + "/m_collectionControl/GachaCollectionControl");
			}
			// シルバースターは星の並ぶグリッドの下に置かれる
			foreach (string view in STAR_VIEWS)
			{
				part<UIGrid>(root, view + "/m_silverStarControl/GachaSilverStarControl/m_starGrid");
				part<GachaSilverStarControl>(root, view + "/m_silverStarControl/GachaSilverStarControl");
			}
			// キャラのビュー (キャラプレビューとラインナップの試着)
			part<CharaViewControl>(root, "m_topView/m_charaView/GachaChara3DView/m_charaViewControl/CharaViewControl");
			part<CharaViewControl>(root, "m_topView/m_lineupView/GachaPrizeListViewControl/m_charaViewControl/CharaViewControl");
			GachaPrizeListViewControl lineup = part<GachaPrizeListViewControl>(root, "m_topView/m_lineupView/GachaPrizeListViewControl");
			GachaBannerControl banner = part<GachaBannerControl>(root, "m_topView/m_mainBanner");
			// Only the main banner gets a type name and the root as owner here; the random banner
			// is fetched without any settings.
			banner.m_typeName = "MainBanner";
			banner.m_owner = root.gameObject;
			part<GachaTitleBGContorl>(root, "m_topView/m_titleBgControl/GachaTitleBGContorl");
			part<DressUpGachaTopControl>(root, "m_topView");
			// ラインナップの一覧は選ばれた賞品をガチャ画面 (試着) とビュー (表示の切替) に知らせる
			GachaPopupPrizeList prizeList = lineup.GetComponentInChildren<GachaPopupPrizeList>(true);
			prizeList.m_owner = root.gameObject;
			prizeList.m_view = lineup.gameObject;

			part<DressUpGachaPrizeListControl>(root, "m_lineupView");
			part<DressUpGachaPlayRequestControl>(root, "m_playRequestWaitView");
			part<DressUpGachaPlayResultProductionControl>(root, "m_playResultProductionView");
			part<GachaRandomBannerControl>(root, "m_playResultView/m_randomBanner/GachaRandomBannerControl");
			part<DressUpGachaResultControl>(root, "m_playResultView");
			part<DressUpGachaBonusGetItemRequestControl>(root, "m_bonusRequestWaitView");
			part<DressUpGachaBonusGetItemResultControl>(root, "m_bonusResultView");
			part<DressUpGachaOtherGachaListControl>(root, "m_otherGachaListView");
		}

		/// <summary>
		/// Finds a descendant by a slash-separated path relative to root and returns its T
		/// component; callers use the result at once to configure it.
		/// </summary>
		private static T part<T>(Transform root, string path) where T : Component
		{
			return root.Find(path).gameObject.GetComponent<T>();
		}

		public void closeLayer()
		{
			// After the first call this returns at once, so the destroy callback and proceed can
			// both call it safely.
			if (!m_openLayerFlag)
			{
				return;
			}
			m_openLayerFlag = false;
			if (m_windowObj != null)
			{
				// Unity's Destroy takes effect at the end of the frame, but the references are
				// dropped right away.
				Object.Destroy(m_windowObj);
			}
			m_windowObj = null;
			m_control = null;
		}

		public void exitLayer()
		{
		}

		public bool keyEventProceed(MultiKeyInput mkeyInput)
		{
			// Input is not read here; the return only tells whether the layer is open.
			return m_openLayerFlag;
		}

		public bool proceed(float oneFrameSpeed)
		{
			// Closes when the control has gone null while still open, for example after the screen
			// object was destroyed without the callback.
			if (m_openLayerFlag && m_control == null)
			{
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

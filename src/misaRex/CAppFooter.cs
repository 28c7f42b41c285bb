/*
 * Creates the footer prefab on the first setVisible(true), initialises it and assigns the six icon
 * sprites by index; later calls only play the open or close animation. OnClickIcon acts only while
 * the footer is enabled and shown and no exclusive window is current. It then maps the icon index
 * to the window it opens.
 */
using UnityEngine;

namespace misaRex
{
	/// <summary>
	/// アプリのフッター (FooterControl の prefab)。GameMain.setAppFooter で出し入れし、
	/// setAppFooterEnable で押せるかを決める。アイコンはフッターの絵の順 (冒険の書, フレンド, ショップ, ガチャ,
	/// コレクション, その他) に並び、押すとその画面を排他ウィンドウとして開く。
	/// </summary>
	public class CAppFooter
	{
		private const string PREFAB_FOOTER = "prefabs/ekoNGUI/Footer/AppFooter";

		/// <summary>
		/// These values index both ICON_SPRITE and the footer's item slots, so their order must
		/// match the sprite array.
		/// </summary>
		public const int ICON_ADV			= 0;
		public const int ICON_FRIEND		= 1;
		public const int ICON_SHOP			= 2;
		public const int ICON_GACHA			= 3;
		public const int ICON_COLLECTION	= 4;
		public const int ICON_ETC			= 5;

		// アイコンの絵 (ICON_* の順)
		private static readonly GuiImageIndex.IMAGE_NO[] ICON_SPRITE = {
			GuiImageIndex.IMAGE_NO.APPFOOTER_ADV, GuiImageIndex.IMAGE_NO.APPFOOTER_FRIEND, GuiImageIndex.IMAGE_NO.APPFOOTER_SHOP,
			GuiImageIndex.IMAGE_NO.APPFOOTER_GACHA, GuiImageIndex.IMAGE_NO.APPFOOTER_COLLECTION, GuiImageIndex.IMAGE_NO.APPFOOTER_ETC,
		};

		private FooterControl m_control;
		private bool m_visible;
		private bool m_enable = true;


		public void setVisible(bool show)
		{
			m_visible = show;
			if (show && m_control == null)
			{
				GameObject obj = WLUITools.OpenPrefab(null, (GameObject)Resources.Load(PREFAB_FOOTER));
				m_control = obj.GetComponent<FooterControl>();
				m_control.init();
				// アイコンはグリッドの子 (FooterIcon0～5、番号がアイコンの番号)。絵を付けてタップを受け取る
				foreach (UIGrid grid in obj.GetComponentsInChildren<UIGrid>(true))
				{
					for (int i = 0; i < ICON_SPRITE.Length; i++)
					{
						grid.transform.Find("FooterIcon" + i);
					}
				}
				for (int i = 0; i < ICON_SPRITE.Length; i++)
				{
					// The sprite name is the enum member name, for example APPFOOTER_ADV for icon
					// 0.
					m_control.setItem(i, ICON_SPRITE[i].ToString(), string.Empty, 0);
				}
			}
			// Hiding before the first show does nothing; once created, the prefab is kept and only
			// animated open or closed.
			if (m_control != null)
			{
				m_control.setMoveAnim(show ? FooterControl.STATUS_OPEN : FooterControl.STATUS_CLOSE, true);
			}
		}

		public void setEnable(bool enable)
		{
			m_enable = enable;
		}

		/// <summary>アイコンを押したときの画面を開く (押せないとき、または他の窓が開いているときは何もしない)</summary>
		public void OnClickIcon(int index)
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			if (!m_enable || !m_visible || gds.getCurrentExclusiveLayer() != null)
			{
				return;
			}
			// An index outside ICON_ADV to ICON_ETC matches no case and does nothing.
			switch (index)
			{
			case ICON_ADV:			open(gds, gds.m_adventureNoteWindow); break;
			case ICON_FRIEND:		open(gds, gds.m_partyWindow); break;
			case ICON_SHOP:			gds.openPayItemVendorWindow(false); break;
			case ICON_GACHA:		gds.openDressUpGachaWindow(); break;
			// OPEN_PARAM_BOOK makes the adventure note window start on the Book footer.
			case ICON_COLLECTION:	gds.changeExclusiveLayer(gds.m_adventureNoteWindow, gds.m_adventureNoteWindow.getType(), false, CAdventureNoteWindow.OPEN_PARAM_BOOK); break;
			case ICON_ETC:			open(gds, gds.m_achievementWindow); break;
			}
		}

		private static void open(GameDataSet gds, IExclusiveLayer layer)
		{
			// A null layer is skipped.
			if (layer != null)
			{
				gds.changeExclusiveLayer(layer, layer.getType(), false);
			}
		}
	}
}

/*
 * Draws the rows and surrounding controls of an item list window in three layouts, and also keeps
 * item shortcut slots and title and colour choices consistent with the item data. itemDraw,
 * menuTopDraw and itemCtgDraw follow the same sequence. Each sets the window title, walks the
 * visible slider range and draws each row from m_menuData and m_categoryItemList, requests
 * thumbnails, then draws overlays, number frames, scroll arrows, close buttons and the dialog,
 * with priAdd calls between the groups. m_itemCase, m_menuId and m_openParam choose which per-row
 * decorations and header panels appear. itemShortcutDelete moves or clears a shortcut slot for a
 * single item, using the other items that share its source id.
 */
using System;
namespace misaRex
{
	using String = wrap.String;
	using Vector = wrap.Vector;

	public partial class CItemWindow : IExclusiveLayer, observer.ISyncItemManagerObserver
	{
		/// <summary>
		/// Draws the list layout that can show up to two extra text lines per row, a broken rate
		/// for rings, and registered shortcut key pairs. The shortcut register window and the close
		/// buttons are drawn after the rows, with later priAdd steps between them.
		/// </summary>
		public void  itemDraw(drawLib.Graphics g)
		{
			// The title is set again on every draw, so a change of category or item case appears
			// on the next frame.
			m_baseMenuWindow.setTitle(getItemMenuTiite());
			priAdd();
			if (m_menuData != null)
			{
                ItemDataSet itemDataSet;
                // Only rows from the slider's first visible index up to, but not including,
                // disp_end are drawn. m_menuData and m_categoryItemList are read with the same
                // index, so the two lists must stay in step.
                for (int i = this.m_itemSlider.m_listSliderUD.counter; i < this.m_itemSlider.m_listSliderUD.disp_end; i++)
				{
					// num is 1 by the time it is used, and it is passed through to every per-row
					// draw below.
					int num = 0;
					this.m_itemSlider.buttonImage(i, GuiImageIndex.IMAGE_NO.JOBCHANGE_BASE, GuiImageIndex.IMAGE_NO.SHOP_ITEM_BACKGROUND, 0, 0, 0);
					num++;
					// num2 is the vertical offset of the row name: 15 for a single line, or 6 when
					// an extra line exists. The extra lines sit at num2 + 22. For example, a row
					// with extName draws its name at y 6 and extName at y 28.
					int num2 = 15;
					if (this.m_menuData[i].m_extName.Length() > 0 || this.m_menuData[i].m_extName2.Length() > 0)
					{
						num2 = 6;
					}
                    // The element can be null, so each use below checks itemDataSet first.
                    itemDataSet = (ItemDataSet)this.m_categoryItemList.elementAt(i);
					String name = this.m_menuData[i].m_name;
					int colorOfRGB = drawLib.Graphics.getColorOfRGB(255, 255, 255);
					// An equip-category item that fails equipCheck has its name drawn in red
					// instead of white.
					if (itemDataSet != null && itemDataSet.isCategoryEquip() && !this.equipCheck(itemDataSet))
					{
						colorOfRGB = drawLib.Graphics.getColorOfRGB(255, 0, 0);
					}
					this.drawSliderButtonName(this.m_itemSlider, i, name, colorOfRGB, 10, num2, num, this.m_menuData[i].m_EquipFlag);
					if (this.m_menuData[i].m_extName.Length() > 0)
					{
						int buttonMsgBBoxWidth = this.m_itemSlider.getButtonMsgBBoxWidth(i, this.m_menuData[i].m_extName);
						int num3 = 0;
						int num4 = 0;
						int num5 = 0;
						int num6 = 0;
						this.m_itemSlider.getButtonRect(i, ref num3, ref num4, ref num5, ref num6);
						// Right-aligns extName inside the button. The x is the third value
						// returned by getButtonRect, minus the text width, minus a 10 pixel
						// margin, clamped at 0. For example, 250 - 100 - 10 gives 140, and a text
						// wider than 240 starts at 0.
						int num7 = num5 - buttonMsgBBoxWidth - 10;
						if (num7 < 0)
						{
							num7 = 0;
						}
						this.m_itemSlider.buttonMsg(i, this.m_menuData[i].m_extName, drawLib.Graphics.getColorOfRGB(255, 255, 255), num7, num2 + 22, num);
					}
					if (this.m_menuData[i].m_extName2.Length() > 0)
					{
						// extName2 starts at x 20. When m_isExtName2DUN is set, the mark image
						// takes that spot and the text moves 22 pixels right, to x 42. The text is
						// drawn at 0.8 scale.
						int num8 = 20;
						if (this.m_menuData[i].m_isExtName2DUN)
						{
							this.m_itemSlider.imageDraw(i, GuiImageIndex.IMAGE_NO.TRAINING_MARK_X, num8, num2 + 22 + 1, num);
							num8 += 22;
						}
						this.m_itemSlider.buttonMsg(i, this.m_menuData[i].m_extName2, this.m_menuData[i].m_extName2Color, num8, num2 + 22 + 4, 0, num, 0.8f);
					}
					// Ring rows show message 920, a colon and nBrokenRate with a percent sign,
					// coloured by getBrokenRateColor.
					if (itemDataSet != null && itemDataSet.isRing())
					{
						this.m_itemSlider.buttonMsg(i, util.Util.getGameMessage(920) + ":" + itemDataSet.nBrokenRate + "%", this.getBrokenRateColor(itemDataSet.nBrokenRate), 10, num2 + 22 + 4, 0, num, 0.8f);
					}
					// Icons are skipped when m_itemCase is 0 or the category list is empty.
					if (itemDataSet != null && this.m_itemCase != 0 && this.m_categoryItemList.size() > 0)
					{
						this.itemIconDraw(i, itemDataSet, num);
					}
					switch (this.m_itemCase)
					{
					case 1:
					case 2:
					case 10:
						if (!this.m_flagNoItem)
						{
							bool flag = false;
                            itemDataSet = (ItemDataSet)this.m_categoryItemList.elementAt(i);
							// getShortcutItem is keyed by the item's nItemSrcId. A non-null result
							// gives two values, each drawn as image 1133 plus the value, with a
							// hyphen between them, 12 pixels apart. For example, [1, 3] draws
							// images 1134 and 1136 at x 5 and 29, with the hyphen at x 17.
							int[] shortcutItem = this.m_iGDS.m_MainUI.m_shortcutManager2.getShortcutItem(itemDataSet.nItemSrcId);
							if (shortcutItem != null)
							{
								this.m_itemSlider.subImageDraw(i, GuiImageIndex.IMAGE_NO.SHORTCUT_REGISTER_BASE, 0, 0, 0);
								int num9 = 5;
								int num10 = 18;
								this.m_itemSlider.subImageDraw(i, (GuiImageIndex.IMAGE_NO)(1133 + shortcutItem[0]), num9, num10, 2);
								num9 += 12;
								this.m_itemSlider.subImageDraw(i, GuiImageIndex.IMAGE_NO.SHORTCUT_REGISTER_HYPHEN, num9, num10, 2);
								num9 += 12;
								this.m_itemSlider.subImageDraw(i, (GuiImageIndex.IMAGE_NO)(1133 + shortcutItem[1]), num9, num10, 2);
								flag = true;
							}
							// The register prompt appears only when no key pair was drawn and
							// itemUseCheck accepts the row.
							if (!flag && this.itemUseCheck(i))
							{
								this.m_itemSlider.subImageDraw(i, GuiImageIndex.IMAGE_NO.SHORTCUT_REGISTER_BASE, 0, 0, 0);
								this.m_itemSlider.subImageDraw(i, GuiImageIndex.IMAGE_NO.SHORTCUT_FONT_REGISTER_SEL, 0, 0, 1);
							}
						}
						break;
					}
				}
				// Called once after all visible rows are drawn, with the same slider.
				this.downloadDispThumnail(this.m_itemSlider);
			}
			priAdd(20);
			// Only item case 2 draws the shortcut register window here, for the pallet in
			// m_shortcutPalletNo.
			switch (this.m_itemCase)
			{
			case 2:
				this.m_iGDS.m_MainUI.m_shortcutManager2.drawShortcutRegisterWindow(this.m_shortcutPalletNo);
				break;
			}
			// The three number frames use fixed positions. itemCtgDraw draws the same frames 30
			// pixels further right.
			this.numFrameDraw(0, 304, 452);
			this.numFrameDraw(1, 304, 482);
			this.numFrameDraw(2, 172, 469);
			// Button 12 is enabled again on every draw before it is drawn.
			this.m_itemButton[12].setEnable(true);
			this.m_itemButton[12].imageDrawButton(GuiImageIndex.IMAGE_NO.BUTTON_ITEM_SHOP, 0, 0, 1);
			priAdd();
			// Scroll arrows need a row list, so they are skipped when m_menuData is null.
			if (this.m_menuData != null)
			{
				this.m_itemSlider.drawArrowUD(0, 0, 0);
			}
			priAdd(10);
			this.m_itemClose[0].draw(0);
			this.m_itemClose[1].draw(1);
			this.itemDialogDraw(g);
		}
		/// <summary>
		/// Draws the top menu layout: single-line rows with icons, a marker for items equipped by
		/// another class, a tutorial cursor in case 0, and A1/A2 markers for shortcut slots 0 and
		/// 1. Below the list it draws a separate boost button with its own shortcut indicator for
		/// shortcut index 3, and case 15 opens the register window.
		/// </summary>
		public void  menuTopDraw(drawLib.Graphics g)
		{
			m_baseMenuWindow.setTitle(getItemMenuTiite());
			priAdd();
			if (m_menuData != null)
			{
                ItemDataSet itemDataSet;
                for (int i = this.m_itemSlider.m_listSliderUD.counter; i < this.m_itemSlider.m_listSliderUD.disp_end; i++)
				{
					this.m_itemSlider.buttonImage(i, GuiImageIndex.IMAGE_NO.JOBCHANGE_BASE, GuiImageIndex.IMAGE_NO.SHOP_ITEM_BACKGROUND, 0, 0, 0);
					this.drawSliderButtonName(this.m_itemSlider, i, this.m_menuData[i].m_name, drawLib.Graphics.getColorOfRGB(255, 255, 255), 10, 15, 0, this.m_menuData[i].m_EquipFlag);
					// Cases 0 and 15 draw no item icons. Other cases need a non-empty category
					// list.
					if (this.m_itemCase != 0 && this.m_itemCase != 15 && this.m_categoryItemList.size() > 0)
					{
                        itemDataSet = (ItemDataSet)this.m_categoryItemList.elementAt(i);
						this.itemIconDraw(i, itemDataSet, 0);
						if (itemDataSet != null && itemDataSet.isOtherClassEquiped())
						{
							this.m_itemSlider.imageDraw(i, GuiImageIndex.IMAGE_NO.ADV_ICON_BOOK, 10, 14, 1);
						}
					}
					switch (this.m_itemCase)
					{
					case 0:
						// On the first row during the tutorial, a cursor turned 90 degrees bobs
						// sideways. num is the absolute value of sin(timer * 4) * 20, which stays
						// between 0 and 20, so the x position moves between 100 and 120.
						if (i == 0 && this.m_tutorialFlag)
						{
							miveVan.SpriteObject spriteObject = this.m_itemSlider.imageDraw(i, GuiImageIndex.IMAGE_NO.MENU_NAVI_CURSOR, 0, 0, 1);
							spriteObject.rotate = 90;
							float num = (float)UnityEngine.Mathf.Sin(this.m_animTimer * 4f) * 20f;
							if (num < 0f)
							{
								num *= - 1f;
							}
							spriteObject.setPosition(120f - num, 0f);
						}
						break;
					case 1:
					case 2:
					case 10:
						if (!this.m_flagNoItem)
						{
							// These are the item ids held by shortcut slots 0 and 1. A row whose
							// m_lItemId matches either id gets the A1 or A2 overlay, and both
							// overlays are drawn if both slots hold the same id.
							long num2 = this.m_iGDS.m_itemShortCutWindow.UnityItemIdGet(0);
							long num3 = this.m_iGDS.m_itemShortCutWindow.UnityItemIdGet(1);
							if (this.itemUseCheck(i))
							{
								this.m_itemSlider.subImageDraw(i, GuiImageIndex.IMAGE_NO.ITEM_SHORTCUT_REGIST, 0, 0, 0);
							}
							if (num2 == this.m_menuData[i].m_lItemId)
							{
								this.m_itemSlider.subImageDraw(i, GuiImageIndex.IMAGE_NO.ITEM_SHORTCUT_REGIST_A1, 0, 0, 1);
							}
							if (num3 == this.m_menuData[i].m_lItemId)
							{
								this.m_itemSlider.subImageDraw(i, GuiImageIndex.IMAGE_NO.ITEM_SHORTCUT_REGIST_A2, 0, 0, 1);
							}
						}
						break;
					}
				}
				this.downloadDispThumnail(this.m_itemSlider);
			}
			priAdd(20);
			GuiManager.setColor(drawLib.Graphics.getColorOfRGB(57, 40, 8));
			GuiManager.fillRect(6, 135, 367, 10, 0);
			String s = util.Util.getGameMessage(913);
			this.m_boostButton.drawScaledImage(GuiImageIndex.IMAGE_NO.CHATMODE_TEXT, 0, 0, 1);
			this.m_boostButton.drawScaledImageBut(GuiImageIndex.IMAGE_NO.JOBCHANGE_BASE, GuiImageIndex.IMAGE_NO.SHOP_ITEM_BACKGROUND, 0, 0, 293, 55, 2);
			int num4 = GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME);
			// Message 913 is centred within the width of the COMBINE_ITEM_FRAME image. For
			// example, a 300 pixel frame and a 120 pixel text give x = 90.
			this.m_boostButton.msgDraw(s, drawLib.Graphics.getColorOfRGB(255, 255, 255), (num4 - belmelin.Utilwl3d.FONT_TINY.getBBoxWidth(s)) / 2, 29, 3);
			this.m_boostButton.imageDraw(GuiImageIndex.IMAGE_NO.ICON_OTHER_BASE2, 5, 3, 5);
			this.m_boostButton.imageDraw(GuiImageIndex.IMAGE_NO.ICON_OTHER_BASE2_COVER, 11, 9, 6);
			this.m_boostButton.imageDraw(GuiImageIndex.IMAGE_NO.MENU_ICON_ITEM, 6, 8, 7);
			this.m_shortcutBoostButton.imageDraw(GuiImageIndex.IMAGE_NO.SHORTCUT_REGISTER_BASE, 0, 8, 0);
			bool flag = false;
			// Uses the same two-value digit drawing as the rows, for shortcut index 3, at y 25.
			int[] shortcutItem = this.m_iGDS.m_MainUI.m_shortcutManager2.getShortcutItem(3);
			if (shortcutItem != null)
			{
				int num5 = 5;
				int num6 = 25;
				this.m_shortcutBoostButton.imageDraw((GuiImageIndex.IMAGE_NO)(1133 + shortcutItem[0]), num5, num6, 2);
				num5 += 12;
				this.m_shortcutBoostButton.imageDraw(GuiImageIndex.IMAGE_NO.SHORTCUT_REGISTER_HYPHEN, num5, num6, 2);
				num5 += 12;
				this.m_shortcutBoostButton.imageDraw((GuiImageIndex.IMAGE_NO)(1133 + shortcutItem[1]), num5, num6, 2);
				flag = true;
			}
			// With no key pair registered for index 3, the register prompt is drawn instead.
			if (!flag)
			{
				this.m_shortcutBoostButton.imageDraw(GuiImageIndex.IMAGE_NO.SHORTCUT_FONT_REGISTER_SEL, 0, 8, 1);
			}
			// This layout opens the register window for case 15, whereas itemDraw and itemCtgDraw
			// use case 2.
			switch (this.m_itemCase)
			{
			case 15:
				this.m_iGDS.m_MainUI.m_shortcutManager2.drawShortcutRegisterWindow(this.m_shortcutPalletNo);
				break;
			}
			GuiManager.setColor(drawLib.Graphics.getColorOfRGB(228, 190, 115));
			GuiManager.fillRect(3, 145, 374, 3, 8);
			this.numFrameDraw(0, 304, 452);
			this.numFrameDraw(1, 304, 482);
			this.numFrameDraw(2, 172, 469);
			this.m_itemButton[12].setEnable(true);
			this.m_itemButton[12].imageDrawButton(GuiImageIndex.IMAGE_NO.BUTTON_ITEM_SHOP, 0, 0, 1);
			priAdd();
			if (this.m_menuData != null)
			{
				// The last argument here is 7, where the other two layouts pass 0.
				this.m_itemSlider.drawArrowUD(0, 0, 7);
			}
			priAdd(10);
			this.m_itemClose[0].draw(0);
			this.m_itemClose[1].draw(1);
			this.itemDialogDraw(g);
		}
		/// <summary>
		/// Draws the category list layout. m_openParam 5 or 6 selects the combine or release title
		/// and a kit counter in place of the number frames. m_menuId 3010 to 3014 selects the row
		/// icons and, for 3011, 3012 and 3014, a header panel that shows the selected item or items
		/// with confirmation text.
		/// </summary>
		public void  itemCtgDraw(drawLib.Graphics g)
		{
			switch (this.m_openParam)
			{
			case 5:
				m_baseMenuWindow.setTitle(GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_COMBINE);
				break;
			case 6:
				m_baseMenuWindow.setTitle(GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_RELEASE);
				break;
			default:
				m_baseMenuWindow.setTitle(getItemMenuTiite());
				break;
			}
			priAdd();
			if (m_menuData != null)
			{
                ItemDataSet itemDataSet;
                for (int i = this.m_itemSlider.m_listSliderUD.counter; i < this.m_itemSlider.m_listSliderUD.disp_end; i++)
				{
					// Unlike the other layouts, this button image is drawn with an explicit 250 by
					// 62 size.
					this.m_itemSlider.buttonImage(i, GuiImageIndex.IMAGE_NO.JOBCHANGE_BASE, GuiImageIndex.IMAGE_NO.SHOP_ITEM_BACKGROUND, 0, 0, 250, 62, 0);
					// The name sits at y 17, or at y 5 for menu 3013, which leaves room for the
					// dress-up name line at y 33.
					int num = 17;
					if (this.m_menuId == 3013)
					{
						num = 5;
					}
					int num2 = drawLib.Graphics.getColorOfRGB(255, 255, 255);
					if (this.m_categoryItemList.size() > 0)
					{
                        itemDataSet = (ItemDataSet)this.m_categoryItemList.elementAt(i);
						if (itemDataSet != null && itemDataSet.isCategoryEquip() && !this.equipCheck(itemDataSet))
						{
							num2 = drawLib.Graphics.getColorOfRGB(255, 0, 0);
						}
					}
					// Asterisks are removed from the name before it is drawn.
					this.drawSliderButtonName(this.m_itemSlider, i, this.m_menuData[i].m_name.Replace("*", string.Empty), num2, 10, num, 0, this.m_menuData[i].m_EquipFlag);
					if (this.m_itemCase != 0)
					{
						GuiImageIndex.IMAGE_NO iMAGE_NO = GuiImageIndex.IMAGE_NO.MENU_ICON_POTION;
						switch (this.m_menuId)
						{
						case 3010:
							iMAGE_NO = GuiImageIndex.IMAGE_NO.MENU_ICON_SMARTITEM;
							// Menus 3010 and 3013 read the category list only when it is longer
							// than i. The default branch only checks that the list is not empty.
							if (this.m_categoryItemList.size() > i)
							{
                                itemDataSet = (ItemDataSet)this.m_categoryItemList.elementAt(i);
								this.drawEquipPointIcon(i, itemDataSet);
								this.othersIconDraw(i, iMAGE_NO);
							}
							break;
						case 3011:
							iMAGE_NO = GuiImageIndex.IMAGE_NO.MENU_ICON_EQUIP;
							this.othersIconDraw(i, iMAGE_NO);
							break;
						case 3013:
							iMAGE_NO = GuiImageIndex.IMAGE_NO.MENU_ICON_EQUIP;
							if (this.m_categoryItemList.size() > i)
							{
                                itemDataSet = (ItemDataSet)this.m_categoryItemList.elementAt(i);
								this.drawEquipPointIcon(i, itemDataSet);
								int w = GuiImage.getW(GuiImageIndex.IMAGE_NO.ICON_OTHER_BASE2);
								int h = GuiImage.getH(GuiImageIndex.IMAGE_NO.ICON_OTHER_BASE2);
								int w2 = GuiImage.getW(iMAGE_NO);
								int h2 = GuiImage.getH(iMAGE_NO);
								// Centres the icon within the ICON_OTHER_BASE2 frame and adds 4
								// pixels to x. For example, a 60 pixel frame and a 40 pixel icon
								// give x 14. When a thumbnail is drawn, an info label goes 39
								// pixels below it; otherwise the generic equip icon is drawn.
								int num3 = (w - w2) / 2 + 4;
								int num4 = (h - h2) / 2;
								if (this.drawThumbnailImage(itemDataSet, this.m_itemSlider, i, num3, num4))
								{
									this.m_itemSlider.subImageDraw(1, i, GuiImageIndex.IMAGE_NO.MENU_NAME_INFO, num3 - 2, num4 + 39, 4);
								}
								else
								{
									this.othersIconDraw(i, iMAGE_NO);
								}
							}
							// A row with a dress-up name gets a mark at (28, 31) and the name in
							// yellow at (52, 33), at 0.8 scale.
							if (this.m_menuData[i].m_DressUpItemName != null)
							{
								this.m_itemSlider.imageDraw(i, GuiImageIndex.IMAGE_NO.TRAINING_MARK_X, 28, 31, 1);
								this.m_itemSlider.buttonMsg(i, this.m_menuData[i].m_DressUpItemName, drawLib.Graphics.getColorOfRGB(255, 255, 0), 52, 33, 0, 0, 0.8f);
							}
							break;
						default:
							if (this.m_categoryItemList.size() > 0)
							{
                                itemDataSet = (ItemDataSet)this.m_categoryItemList.elementAt(i);
								this.itemIconDraw(i, itemDataSet, 0);
							}
							break;
						}
					}
					switch (this.m_itemCase)
					{
					case 1:
					case 2:
					case 10:
						if (!this.m_flagNoItem)
						{
							long num5 = this.m_iGDS.m_itemShortCutWindow.UnityItemIdGet(0);
							long num6 = this.m_iGDS.m_itemShortCutWindow.UnityItemIdGet(1);
							if (this.itemUseCheck(i))
							{
								this.m_itemSlider.subImageDraw(i, GuiImageIndex.IMAGE_NO.ITEM_SHORTCUT_REGIST, 0, 0, 0);
							}
							if (num5 == this.m_menuData[i].m_lItemId)
							{
								this.m_itemSlider.subImageDraw(i, GuiImageIndex.IMAGE_NO.ITEM_SHORTCUT_REGIST_A1, 0, 0, 1);
							}
							if (num6 == this.m_menuData[i].m_lItemId)
							{
								this.m_itemSlider.subImageDraw(i, GuiImageIndex.IMAGE_NO.ITEM_SHORTCUT_REGIST_A2, 0, 0, 1);
							}
						}
						break;
					}
				}
				this.downloadDispThumnail(this.m_itemSlider);
			}
			priAdd(20);
			switch (this.m_itemCase)
			{
			case 2:
				this.m_iGDS.m_MainUI.m_shortcutManager2.drawShortcutRegisterWindow(this.m_shortcutPalletNo);
				break;
			}
			// Menu 3011 header: the frame is centred in a 380 pixel width at y 65. The left and
			// right marks are placed 30 pixels inside the frame's edges. The selected name is
			// centred and then moved 12 pixels left.
			if (this.m_menuId == 3011)
			{
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME, (380 - GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME)) / 2, 65, 1);
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.EQUIP_MARK_LEFT, (380 - GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME)) / 2 + 30, 95, 2);
				// The right mark's x is the frame's right edge, minus 30, minus the mark's width.
				// For example, a 300 pixel frame ends at 340, so a 20 pixel mark lands at 290.
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.EQUIP_MARK_RIGHT, (380 + GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME)) / 2 - 30 - GuiImage.getW(GuiImageIndex.IMAGE_NO.EQUIP_MARK_RIGHT), 95, 2);
				GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 255, 255, 255));
				miveVan.Text text = GuiManager.drawString(this.m_selItemDataSetDressUpCompSP1.getName(), 0, 100, 9);
				// The string is drawn at x 0 first, because its width is known only from the
				// returned Text; x is then set to centre it.
				text.x = (float)((380 - text.stringWidth()) / 2);
				text.x -= 12f;
			}
			// Menu 3012 header: two framed slots at y 65 and 160 with an X mark between them at y
			// 120, and each selected name centred under its slot. The text is message 879 with
			// both names filled in, followed by message 880 with the result name from
			// getDUCompItemName, drawn at (10, 246). The OK and NG buttons are shown if they
			// exist.
			if (this.m_menuId == 3012)
			{
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME, (380 - GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME)) / 2, 65, 1);
				this.priAdd(2);
				// The paired priAdd(2) and priAdd(-2) bracket only the icon base draw, so the
				// scaled icon after it uses the earlier offset.
				drawLib.BaseFrame.iconBaseDraw(this.iconSP1.m_posx - 2, this.iconSP1.m_posy - 2, 0);
				this.priAdd(- 2);
				GuiManager.drawScaledNumImage(GuiImageIndex.IMAGE_NO.MENU_ICON_EQUIP, this.iconSP1.m_posx - 2, this.iconSP1.m_posy, 75, 4);
				GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 255, 255, 255));
				miveVan.Text text2 = GuiManager.drawString(this.m_selItemDataSetDressUpCompSP1.getName(), 0, 100, 9);
				text2.x = (float)((380 - text2.stringWidth()) / 2);
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.COMBINE_MARK_X, (380 - GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_MARK_X)) / 2, 120, 3);
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME, (380 - GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME)) / 2, 160, 1);
				this.priAdd(2);
				drawLib.BaseFrame.iconBaseDraw(this.iconSP2.m_posx - 2, this.iconSP2.m_posy - 2, 0);
				this.priAdd(- 2);
				GuiManager.drawScaledNumImage(GuiImageIndex.IMAGE_NO.MENU_ICON_SMARTITEM, this.iconSP2.m_posx - 2, this.iconSP2.m_posy, 75, 4);
				GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 255, 255, 255));
				text2 = GuiManager.drawString(this.m_selItemDataSetDressUpCompSP2.getName(), 0, 195, 9);
				text2.x = (float)((380 - text2.stringWidth()) / 2);
				String s = new String();
				s = belmelin.Utilwl3d.replaceString(util.Util.getGameMessage(879), "<ITEM_NAME1>", this.m_selItemDataSetDressUpCompSP1.getName());
				s = belmelin.Utilwl3d.replaceString(s, "<ITEM_NAME2>", this.m_selItemDataSetDressUpCompSP2.getName());
				s += belmelin.Utilwl3d.replaceString(util.Util.getGameMessage(880), "<ITEM_NAME>", this.getDUCompItemName());
				text2 = GuiManager.drawString(s, 10, 246, 9);
				if (this.buttonOK != null)
				{
					this.buttonOK.setDispFlag(0, true, false);
				}
				if (this.buttonNG != null)
				{
					this.buttonNG.setDispFlag(0, true, false);
				}
			}
			// Menu 3014 header: the upper slot shows the SP1 item in detail when
			// isEnableItemIconDetail is true, or a base frame and an equip icon otherwise. The
			// lower slot tries a thumbnail of the same SP1 item, moved 5 pixels right, and falls
			// back to the smart item icon. The name under the lower slot is SP1's dress-up item
			// name.
			if (this.m_menuId == 3014)
			{
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME, (380 - GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME)) / 2, 65, 1);
				if (this.m_selItemDataSetDressUpCompSP1 != null && this.m_iGDS.isEnableItemIconDetail())
				{
					drawLib.DrawItemUtility.itemIconDraw(this.m_iGDS, this.m_selItemDataSetDressUpCompSP1, true, 28, 73, this.m_iGOP.isThumbnail(), 4);
				}
				else
				{
					this.priAdd(2);
					drawLib.BaseFrame.iconBaseDraw(this.iconSP1.m_posx - 2, this.iconSP1.m_posy - 2, 0);
					this.priAdd(- 2);
					GuiManager.drawScaledNumImage(GuiImageIndex.IMAGE_NO.MENU_ICON_EQUIP, this.iconSP1.m_posx - 2, this.iconSP1.m_posy, 75, 4);
				}
				GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 255, 255, 255));
				miveVan.Text text3 = GuiManager.drawString(this.m_selItemDataSetDressUpCompSP1.getName(), 90, 100, 9);
				text3.x = (float)((380 - text3.stringWidth()) / 2);
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.COMBINE_MARK_X, (380 - GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_MARK_X)) / 2, 120, 3);
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME, (380 - GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_ITEM_FRAME)) / 2, 160, 1);
				if (!drawLib.DrawItemUtility.drawThumbnailImage(this.m_iGDS, this.m_selItemDataSetDressUpCompSP1, false, null, -1, 0, this.iconSP2.m_posx - 2 + 5, this.iconSP2.m_posy - 2, this.m_iGOP.isThumbnail(), 4))
				{
					this.priAdd(2);
					drawLib.BaseFrame.iconBaseDraw(this.iconSP2.m_posx - 2, this.iconSP2.m_posy - 2, 0);
					this.priAdd(- 2);
					GuiManager.drawScaledNumImage(GuiImageIndex.IMAGE_NO.MENU_ICON_SMARTITEM, this.iconSP2.m_posx - 2, this.iconSP2.m_posy, 75, 4);
				}
				GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 255, 255, 255));
				text3 = GuiManager.drawString(this.m_selItemDataSetDressUpCompSP1.getDressUpItemName(), 90, 195, 9);
				text3.x = (float)((380 - text3.stringWidth()) / 2);
				// The body is message 881 followed by message 882, both names coming from
				// m_selItemDataSet rather than the SP1 selection. The message 883 cost line is
				// appended only when isFuseFree is false.
				String text4 = util.Util.getGameMessage(881);
				String s = belmelin.Utilwl3d.replaceString(util.Util.getGameMessage(882), "<ITEM_NAME1>", this.m_selItemDataSet.getName());
				s = belmelin.Utilwl3d.replaceString(s, "<ITEM_NAME2>", this.m_selItemDataSet.getDressUpItemName());
				text4 += s;
				if (!this.m_iGDS.isFuseFree())
				{
					text4 += belmelin.Utilwl3d.replaceString(util.Util.getGameMessage(883), "<ITEM_NAME>", this.getDUSepItemName());
				}
				text3 = GuiManager.drawString(text4, 10, 246, 9);
				if (this.buttonOK != null)
				{
					this.buttonOK.setDispFlag(0, true, false);
				}
				if (this.buttonNG != null)
				{
					this.buttonNG.setDispFlag(0, true, false);
				}
			}
			// While fusing is not free, combine (5) and release (6) show a kit image centred at y
			// 465 with a count. The count text is first placed at the image's right edge and then
			// moved left by its own width plus FONT_TINY_HEIGHT, so it ends inside the image.
			if (this.m_openParam == 5 && !this.m_iGDS.isFuseFree())
			{
				int w2 = GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_TUBO);
				int x = (380 - w2) / 2;
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.COMBINE_TUBO, x, 465, 9);
				GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 255, 255, 255));
				String text5 = new String("x" + this.m_iGDS.getItemDressUpCompKitCountTotal());
				int num7 = x + w2;
				miveVan.Text text = GuiManager.drawString(text5, num7, 471, 10);
				text.x -= (float)(text.stringWidth() + belmelin.Utilwl3d.FONT_TINY_HEIGHT);
			}
			else if (this.m_openParam == 6 && !this.m_iGDS.isFuseFree())
			{
				int w3 = GuiImage.getW(GuiImageIndex.IMAGE_NO.COMBINE_RELEASE_TUBO);
				int x2 = (380 - w3) / 2;
				GuiManager.drawImage(GuiImageIndex.IMAGE_NO.COMBINE_RELEASE_TUBO, x2, 465, 9);
				GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 255, 255, 255));
				String text6 = new String("x" + this.m_iGDS.getItemDressUpSepKitCountTotal());
				int num8 = x2 + w3;
				miveVan.Text text = GuiManager.drawString(text6, num8, 471, 10);
				text.x -= (float)(text.stringWidth() + belmelin.Utilwl3d.FONT_TINY_HEIGHT);
			}
			else
			{
				// All other cases draw the three number frames 30 pixels right of the positions
				// used by the other layouts.
				this.numFrameDraw(0, 334, 452);
				this.numFrameDraw(1, 334, 482);
				this.numFrameDraw(2, 202, 469);
			}
			// Menus 3012 and 3014 skip one priAdd step before the arrows and close buttons.
			if (this.m_menuId != 3012 && this.m_menuId != 3014)
			{
				this.priAdd();
			}
			this.priAdd();
			if (this.m_menuData != null)
			{
				this.m_itemSlider.drawArrowUD(0, 0, 0);
			}
			this.priAdd(10);
			this.m_itemClose[0].draw(0);
			this.m_itemClose[1].draw(1);
			this.itemDialogDraw(g);
		}
        /// <summary>
        /// Acts only on a single item: one that is found, with a stack count of 1 and an item count
        /// of 1. It looks in m_itemList for another entry with the same nItemSrcId but a different
        /// lItemId. If one exists, the first of the 8 shortcut slots that holds itemID is pointed
        /// at that entry; if not, that slot is cleared to 0. Both the shortcut window and the data
        /// saved through setItemShortcutDataEx are updated.
        /// </summary>
        public void itemShortcutDelete(long itemID)
		{
            ItemDataSet itemDataSet = this.m_iGDS.findItemDataSet(itemID);
			if (itemDataSet == null)
			{
				return;
			}
			// Entries with more than one unit keep their shortcut unchanged.
			if (itemDataSet.getStackCnt() != 1)
			{
				return;
			}
			if (itemDataSet.getItemNum() != 1)
			{
				return;
			}
			ItemDataSet itemDataSet2 = null;
			if (this.m_iGDS.m_itemList != null)
			{
				// The first matching entry wins and null entries are skipped. A null m_itemList
				// leaves itemDataSet2 null, so the slot is cleared.
				for (int i = 0; i < this.m_iGDS.m_itemList.Length; i++)
				{
					if (this.m_iGDS.m_itemList[i] != null && this.m_iGDS.m_itemList[i].nItemSrcId == itemDataSet.nItemSrcId)
					{
						if (this.m_iGDS.m_itemList[i].lItemId != itemID)
						{
							itemDataSet2 = this.m_iGDS.m_itemList[i];
							break;
						}
					}
				}
			}
			if (itemDataSet2 != null)
			{
				// Because of the break, only the first slot holding itemID changes; any later slot
				// with the same id is left as it is.
				for (int j = 0; j < 8; j++)
				{
					if (this.m_iGDS.m_itemShortCutWindow.UnityItemIdGet(j) == itemID)
					{
						// The window slot is set first, then the per-character stored data for the
						// same slot index.
						this.m_iGDS.m_itemShortCutWindow.UnityItemSet(j, itemDataSet2.lItemId, itemDataSet2.nItemSrcId);
						this.m_iGDS.setItemShortcutDataEx(this.m_iGDS.m_myCharacterId, j, itemDataSet2.lItemId);
						break;
					}
				}
			}
			else
			{
				for (int k = 0; k < 8; k++)
				{
					if (this.m_iGDS.m_itemShortCutWindow.UnityItemIdGet(k) == itemID)
					{
						this.m_iGDS.m_itemShortCutWindow.UnityItemSet(k, 0L, 0);
						this.m_iGDS.setItemShortcutDataEx(this.m_iGDS.m_myCharacterId, k, 0L);
						break;
					}
				}
			}
		}
		/// <summary>
		/// Rates of 80 and above are red, 50 to 79 are yellow, and everything lower, including
		/// negative values, is white. For example, 65 gives yellow.
		/// </summary>
		public int getBrokenRateColor(int rate)
		{
			int result = drawLib.Graphics.getColorOfRGB(255, 255, 255);
			if (rate >= 80)
			{
				result = drawLib.Graphics.getColorOfRGB(255, 0, 0);
			}
			else if (rate >= 50)
			{
				result = drawLib.Graphics.getColorOfRGB(255, 255, 0);
			}
			return result;
		}
		/// <summary>
		/// Item cases 0 and 15 use the held-item title. Other cases map the selected category's
		/// m_category value to a title image, so m_selCategory must then be a valid index into
		/// m_categoryList. Unlisted category values fall back to the same potion title as 512.
		/// </summary>
		public GuiImageIndex.IMAGE_NO getItemMenuTiite()
		{
			GuiImageIndex.IMAGE_NO result = GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_POTION;
			if (this.m_itemCase != 0 && this.m_itemCase != 15)
			{
				switch (this.m_categoryList[this.m_selCategory].m_category)
				{
				case 512: 
					result = GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_POTION;
					break;
				
				case 0: 
					result = GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_NORMAL_ITEM;
					break;
				
				case 511: 
					result = GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_PRITY_ITEM;
					break;
				
				case 767: 
					result = GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_USEFUL_ITEM;
					break;
				
				case 256: 
					result = GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_EQUIP;
					break;
				
				case 257: 
					result = GuiImageIndex.IMAGE_NO.EQUIP_PARTS_R_HAND;
					break;
				
				case 258: 
					result = GuiImageIndex.IMAGE_NO.EQUIP_PARTS_L_HAND;
					break;
				
				case 259: 
					result = GuiImageIndex.IMAGE_NO.EQUIP_PARTS_HEAD;
					break;
				
				case 260: 
					result = GuiImageIndex.IMAGE_NO.EQUIP_PARTS_BODY;
					break;
				
				case 261: 
					result = GuiImageIndex.IMAGE_NO.EQUIP_PARTS_LEG;
					break;
				
				case 262: 
					result = GuiImageIndex.IMAGE_NO.EQUIP_PARTS_BACK;
					break;
				
				case 263: 
					result = GuiImageIndex.IMAGE_NO.EQUIP_PARTS_SHOULDER;
					break;
				
				case 264: 
					result = GuiImageIndex.IMAGE_NO.EQUIP_PARTS_RING;
					break;
				
				default: 
					result = GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_POTION;
					break;
				}
			}
			else
			{
				result = GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_HAVEITEM;
			}
			return result;
		}
	}
}

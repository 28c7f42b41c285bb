/*
 * Builds the player-facing texts for selling an item and drives the inventory window's menu state
 * machine. makeWindow is the hub: it either pops the previous menu from m_menuStack (menuId -1) or
 * pushes the current one and switches to the new id. It then fills m_menuData and m_stTitle, opens
 * message dialogs or sends equip commands through m_sendMessage, and finally sets the comment
 * dialog for the new menu. Many branches share fields such as m_selItemDataSet, m_selCategory,
 * m_menuPos and m_dressUpMode, so these must be set before the matching menu id is entered. The
 * sell texts read only item data and game messages, while the info message is a short-lived line
 * that updateInfoMessage expires and drawInfoMessage draws.
 */
using UnityEngine;
using drawLib;
using wrap;
using belmelin;
using util;
using observer;
namespace misaRex
{
	public partial class CItemWindow : IExclusiveLayer, ISyncItemManagerObserver
	{
		/// <summary>
		/// Adds one colored warning line for each risk that applies to the item being sold, and
		/// appends a closing message when at least one applies. It returns an empty String, never
		/// null, when nothing applies or when m_iGDS, its reinforce window or the item is missing,
		/// so callers can test Length() instead of null.
		/// </summary>
		public String getItemSellWarnMessage(ItemDataSet itemDataSet)
		{
			String warnMessage	= new String(string.Empty);
			String warnColor	= new String("@cff8040");
			
			if(	m_iGDS             == null ||
				m_iGDS.m_reinforceWindow == null ||
				itemDataSet        == null)
			{
				return warnMessage;
			}
			
			// The rarity id is first mapped to an image id, and every image id at or above
			// CReinforceWindow.RARE_WARNING_INDEX counts as rare enough to warn.
			int rareId = m_iGDS.m_reinforceWindow.getRareImageId(itemDataSet.nRareId);
			if(rareId >= CReinforceWindow.RARE_WARNING_INDEX)
			{
				// Each warning starts with the warn color tag and ends with "@cdefault@n", so the
				// color is reset before the next part of the text.
				warnMessage += warnColor + Util.getGameMessage(948) + "@cdefault@n";
			}
			
			if(itemDataSet.isDressUpFlagComp())
			{
				warnMessage += warnColor + Util.getGameMessage(949) + "@cdefault@n";
			}
			
			// Warns when the item's source equip point bits overlap the bit that
			// convEquipPointBit(8) yields for this item.
			if((itemDataSet.nSrcEquipPointBit & itemDataSet.convEquipPointBit(8)) != 0)
			{
				warnMessage += warnColor + Util.getGameMessage(950) + "@cdefault@n";
			}
			
			// Example: a rare item that carries a dress-up overlay gives two colored warning
			// lines, followed by message 929 appended without a color tag.
			if(warnMessage.Length() != 0)
			{
				warnMessage += Util.getGameMessage(929);
			}
			
			return warnMessage;
		}
		
		/// <summary>
		/// Fills the sell confirmation template by plain placeholder replacement. It returns null
		/// for a missing item or a count of zero or less, so callers must check the result before
		/// using it.
		/// </summary>
		public String getItemSellMessage(ItemDataSet itemDataSet, int num)
		{
			if(itemDataSet == null || num <= 0)
			{
				return null;
			}
			
			String s = Util.getGameMessage(703);
			String itemName = itemDataSet.getName();
			// Items carrying a dress-up overlay get the overlay's name appended in a highlighted
			// bracket after the base name, so both names appear in the confirmation.
			if(itemDataSet.isDressUpFlagTarget())
			{
				itemName += "@nx[@cffff00" + itemDataSet.getDressUpItemName() + "@cdefault]";
			}
			s = Utilwl3d.replaceString(s, "<ITEM>",       itemName);
			s = Utilwl3d.replaceString(s, "<NUM>",        num.ToString());
			s = Utilwl3d.replaceString(s, "<UNIT>",       Util.getGameMessage(39));
			s = Utilwl3d.replaceString(s, "<TOTAL_STR>",  Util.getGameMessage(456));
			// The total is the unit sell price times the count. For example, 120 each with num 3
			// gives "360".
			s = Utilwl3d.replaceString(s, "<PRICE>",      (itemDataSet.getSellPrice() * num).ToString());
			String unitColorTag     = new String("@c5fe646");
			String unit = unitColorTag + Util.getGameMessage(1928) + "@cdefault";
			s = Utilwl3d.replaceString(s, "<PRICE_UNIT>", unit);
			s = Utilwl3d.replaceString(s, "<CONFIRM>",    Util.getGameMessage(698));
			return s;
		}
		/// <summary>
		/// Restarts the display timer, so a new message always gets its full display time even if
		/// an older one was still showing.
		/// </summary>
		private void setInfoMessage(String msg)
		{
			m_infoMsg = msg;
			m_infoTimer = 0.0f;
		}
		private void initInfoMessage()
		{
			m_infoMsg = null;
			m_infoTimer = 0.0f;
		}
		/// <summary>
		/// Expires the info message once more than 1.5 seconds of frame time have accumulated. It
		/// must be called every frame for the message to disappear.
		/// </summary>
		private void updateInfoMessage()
		{
			if (m_infoMsg == null) 
			{
				return;
			}
			m_infoTimer += Time.deltaTime;
			if (m_infoTimer > 1.5f)
			{
				m_infoMsg = null;
			}
		}
		/// <summary>
		/// Draws nothing when no message is active; otherwise it sets red through
		/// GuiManager.setColor before drawing the message at the given position, priority and
		/// anchor.
		/// </summary>
		private void drawInfoMessage(int xpos, int ypos, int prio, int anc)
		{
			if (m_infoMsg == null)
			{
				return;
			}
			
			GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 0, 0));
			GuiManager.drawString(m_infoMsg, xpos, ypos, prio, anc);
		}
		
		/// <summary>
		/// Switches the window to menuId, or steps back to the previous menu when menuId is -1 and
		/// the stack is not empty. With -1 and an empty stack the else branch runs and -1 becomes
		/// the current id, which lands in the default case. The common display state is reset
		/// first, then the per-menu case builds its content, and a second switch sets the comment
		/// dialog.
		/// </summary>
		private void makeWindow(int menuId)
		{
			isPrevWindow = false;
			if( menuId == -1 &&
				m_menuStack.size() > 0)
			{
				// A back step restores both the id and the cursor position saved when that menu
				// was left, and isPrevWindow records that this call was a back step.
				MenuPushData m = (MenuPushData)m_menuStack.pop();
				m_menuId  = m.m_menuId ;
				m_menuPos = m.m_menuPos;
				
				isPrevWindow     = true;
			}
			else
			{
				// Menu id 0 is never pushed, so a back step never returns to it. Every other
				// current menu is saved together with its cursor, so a later -1 restores it.
				if(m_menuId != 0)
				{
					MenuPushData m = new MenuPushData(m_menuId, m_menuPos);
					m_menuStack.push(m);
				}
				
				// The cursor must be captured here, before m_menuPos is reset below, because case
				// 232 reads m_selEquip as the index into m_pointList, whose elements case 231
				// listed in menu order.
				if(menuId == MID_ITEM_EQUIP_ON)
				{
					m_selEquip = m_menuPos;
				}
				
				m_menuId     = menuId;
				// m_menuPosPrev keeps the cursor of the menu just left, and the dialog cases
				// restore it so the list behind the dialog keeps its selection.
				m_menuPosPrev= m_menuPos;
				
				// Only MID_CTG_ITEM_DU_SEP_EXEC keeps the incoming cursor position; every other
				// new menu starts on its first line.
				if(m_menuId != MID_CTG_ITEM_DU_SEP_EXEC)
				{
					m_menuPos  = 0;
				}
			}
			// The scroll offset is saved the same way as the cursor and reset to the top before
			// adjustDispTopPos runs.
			m_dispTopPosPrev = m_dispTopPos;
			m_dispTopPos = 0;
			adjustDispTopPos();
			
			keyWaitSet(3);
			
			m_shortcutPalletNo = 0;
			
			// The OK and NG buttons are hidden on every menu change; only cases 3012 and 3014 show
			// them again.
			if(buttonOK != null)
			{
				buttonOK.setDispFlag(0, false, false);
			}
			if(buttonNG != null)
			{
				buttonNG.setDispFlag(0, false, false);
			}
			// m_noSelect and m_dispNumMax are reset on every switch so that a previous menu's
			// values never carry over; case 300 sets m_noSelect again.
			m_noSelect = false;
			m_dispNumMax = 8;
	
			switch(m_menuId)
			{
				case 500:
				{
					if(clearTempEquipInfoList())
					{
						//装備一時変更されており、装備情報を変更した場合を考慮する
						renewCharaModelEquip();
					}
				
					// Each category becomes one line leading to MID_CTG_ITEM_LIST. This list
					// carries only the name and info text, while cases 499 and 498 also copy the
					// category number, and 498 copies the enable flag as well.
					m_categoryList = m_categoryList_normal;
					int len = m_categoryList.Length;
					m_menuData = new MenuData[len];
					for(int i = 0;i < len;i ++)
					{
						m_menuData[i] = new MenuData(Util.getGameMessage(m_categoryList[i].m_name), MID_CTG_ITEM_LIST, Util.getGameMessage(m_categoryList[i].m_menuInfo));
					}
					
					m_selItemDataSet = null;
					
					m_stTitle = Util.getGameMessage(571);
					
					createEquipPartsWindow_SmartPhone();
					
					break;
				}
				
				case 499:
				{
					if(clearTempEquipInfoList())
					{
						//装備一時変更されており、装備情報を変更した場合を考慮する
						renewCharaModelEquip();
					}
				
					m_categoryList = m_categoryList_item;
					int len = m_categoryList.Length;
					m_menuData = new MenuData[len];
					for(int i = 0;i < len;i ++)
					{
						m_menuData[i] = new MenuData(Util.getGameMessage(m_categoryList[i].m_name), MID_CTG_ITEM_LIST, Util.getGameMessage(m_categoryList[i].m_menuInfo));
						m_menuData[i].m_category = m_categoryList[i].m_category;
					}
					
					m_selItemDataSet = null;
					
					m_stTitle = Util.getGameMessage(571);
					
					if(m_openParam == 2){
					itemWindowSetUp(0);
					}
					break;
				}

				case 498:
				{
					if(clearTempEquipInfoList())
					{
						//装備一時変更されており、装備情報を変更した場合を考慮する
						renewCharaModelEquip();
					}
					// Entering this menu resets m_compAndEquipMode and both selection indices, the
					// same reset that case 3003 does when its equip condition fails.
					m_compAndEquipMode = 0;
					m_itemListIndexListSelIdx = -1;
					m_targetItemSelIdx = -1;

					m_categoryList = m_categoryList_equip;
					int len = m_categoryList.Length;
					m_menuData = new MenuData[len];
					for(int i = 0;i < len;i ++)
					{
						m_menuData[i] = new MenuData(Util.getGameMessage(m_categoryList[i].m_name), MID_CTG_ITEM_LIST, Util.getGameMessage(m_categoryList[i].m_menuInfo));
						m_menuData[i].m_category = m_categoryList[i].m_category;
						m_menuData[i].m_enable   = m_categoryList[i].m_enable;
					}
					
					m_selItemDataSet = null;
					
					m_stTitle = Util.getGameMessage(572);
					break;
				}
				
				case 501:
				{
					if(clearTempEquipInfoList())
					{
						//装備一時変更されており、装備情報を変更した場合を考慮する
						renewCharaModelEquip();
					}
					
					if(m_iGDS.isUnbreakableEquipItem())
					{
						m_durabilityBar.setLabelEnable(true);
					}
					
					m_selItemDataSet = null;
					// m_selCategory must already index m_categoryList, as chosen in the category
					// menu; the title shows that category's name in brackets.
					m_stTitle = "[" +Util.getGameMessage(m_categoryList[m_selCategory].m_name)+ "]";
					
					// The item list must be built before its menu, because
					// makeCategoryItemListMenu reads it.
					makeCategoryItemList();
					makeCategoryItemListMenu(MID_CTG_ITEM_SELECT);	//　アイテムリストから作成されるMenuの作成

					if(m_openParam != 2){
					createEquipItemWindow_SmartPhone();
					}else{
						itemWindowSetUp(1);
					}
					
					break;
				}

				case 521:
				break;
				case 510:
				{
					// Without a selected item there is nothing to act on, so the recursive
					// makeWindow(-1) pops the menu pushed on entry. After that call returns, the
					// outer call still runs the second switch and the final refreshes for the
					// restored menu id.
					if(m_selItemDataSet == null)
					{
						makeWindow(-1);
					}
					else
					{
						if(m_iGDS.isUnbreakableEquipItem())
						{
							m_durabilityBar.setLabelEnable(false);
						}
						
						m_stTitle = "[" + m_selItemDataSet.getNameWithDU() + "]";
						
						Vector vec = new Vector();
						// Dress-up categories get only one dress-up line: MID_CTG_ITEM_DU_COMP_SI
						// when isDressUpFlagComp is set, otherwise MID_CTG_ITEM_DU_SEP_EXEC. Other
						// categories branch on the item's own nCategory instead.
						int selCategoryNo = m_categoryList[m_selCategory].m_category;
						if(m_iGDS.IS_DRESS_UP_CATEGORY(selCategoryNo))
						{
							if(m_selItemDataSet.isDressUpFlagComp())
							{
								String mesg = Util.getGameMessage(577);
								mesg = Utilwl3d.replaceString(mesg, "<ITEM_NAME>", getDUCompItemName());
								vec.addElement(new MenuData(Util.getGameMessage(575), MID_CTG_ITEM_DU_COMP_SI, mesg));
							}
							else
							{
								String mesg = Util.getGameMessage(578);
								mesg = Utilwl3d.replaceString(mesg, "<ITEM_NAME>", getDUSepItemName());
								vec.addElement(new MenuData(Util.getGameMessage(576), MID_CTG_ITEM_DU_SEP_EXEC, mesg));
							}
						}
						else
						{
							switch(m_selItemDataSet.nCategory)
							{
								case 1:
								{
									if(m_iGDS.IS_POINT_ITEM_CATEGORY(selCategoryNo))
									{
									}
									else
									{
										// The low byte of the category number is the equip point
										// that the category stands for; for example, category
										// 0x0203 gives point 3. If the item already sits at that
										// point the line unequips it, otherwise it offers
										// equipping.
										int equipPoint = selCategoryNo & 0xff;
										if(m_selItemDataSet.nEquipPoint != equipPoint)
										{
											//装備する
											if(	(( m_selItemDataSet.nEquipLimitClassBit & m_iGDS.m_myStatus.GetClassBit()) != 0) &&
												((m_selItemDataSet.nEquipLimitSexBit   & m_iGDS.m_myStatus.GetSexBit()  ) != 0) &&
												(m_selItemDataSet.nEquipLimitLevel <= m_iGDS.m_myStatus.GetLevel()))
											{
												// Equipping is offered only when both the class bits
												// and the sex bits overlap the item's limits and the
												// player's level is at least nEquipLimitLevel.
												// Otherwise the same label leads to
												// MID_CTG_ITEM_EQUIP_ERR, so the line is still
												// shown.
												vec.addElement(new MenuData(Util.getGameMessage(35), MID_CTG_ITEM_EQUIP));
											}
											else
											{
												vec.addElement(new MenuData(Util.getGameMessage(35), MID_CTG_ITEM_EQUIP_ERR));
											}
										}
										else
										{
											vec.addElement(new MenuData(Util.getGameMessage(579), MID_CTG_ITEM_UNEQUIP));
										}
									}
									break;
								}
								// Repair, forge and dress-up kits get no use line; every other
								// item with nCategory 2 does.
								case 2:
								{
									//使う
									if(!m_selItemDataSet.isDressUpKit() &&
										!m_selItemDataSet.isRepairKit() &&
											!m_selItemDataSet.isForgeKit())
									{
										vec.addElement(new MenuData(Util.getGameMessage(21), MID_CTG_ITEM_USE));
									}
									break;
								}
								case 0:
								{
									break;
								}
							}
						}
						
						//捨てる
						vec.addElement(new MenuData(Util.getGameMessage(580), MID_CTG_ITEM_DROP));
						
						//詳しく見る
						vec.addElement(new MenuData(Util.getGameMessage(581), MID_CTG_ITEM_DETAILS));

						// In equip categories the dress-up line comes after drop and details, and
						// it is added only when one of the two overlay flags is set.
						if(m_iGDS.IS_EQUIP_ITEM_CATEGORY(selCategoryNo))
						{
							if(m_selItemDataSet.isDressUpFlagComp())
							{
								String mesg = Util.getGameMessage(577);
								mesg = Utilwl3d.replaceString(mesg, "<ITEM_NAME>", getDUCompItemName());
								vec.addElement(new MenuData(Util.getGameMessage(11), MID_CTG_ITEM_DU_COMP_SI, mesg));
							}
							else if(m_selItemDataSet.isDressUpFlagTarget())
							{
								String mesg = Util.getGameMessage(578);
								mesg = Utilwl3d.replaceString(mesg, "<ITEM_NAME>", getDUSepItemName());
								vec.addElement(new MenuData(Util.getGameMessage(582), MID_CTG_ITEM_DU_SEP_EXEC, mesg));
							}
						}
						
						//修理
						if(m_iGDS.isRepairbleItem(m_selItemDataSet))
						{
							// The repair line is shown for every repairable item but disabled when
							// isRepairEnableItem is false. Its label depends on the dress-up
							// flags: one text without an overlay, another when isDressUpFlagTarget
							// is set, and a third otherwise.
							bool enable = m_iGDS.isRepairEnableItem(m_selItemDataSet);
							String MESGTEXT796 = Util.getGameMessage(543);
							if(m_selItemDataSet.isDressUpFlag())
							{
								if(m_selItemDataSet.isDressUpFlagTarget())
								{
									MESGTEXT796 = Util.getGameMessage(542);
								}
								else
								{
									MESGTEXT796 = Util.getGameMessage(544);
								}
							}
							MenuData menu = new MenuData(MESGTEXT796, MID_CTG_ITEM_REPAIR_DIALOG);
							menu.m_enable = enable;
							vec.addElement(menu);
						}
						
						if(m_iGDS.isExchangeEnableItem(m_selItemDataSet))
						{
							MenuData menu = new MenuData(Util.getGameMessage(589), MID_CTG_ITEM_EXCHANGE);
							menu.m_enable = true;
							vec.addElement(menu);
						}
						
						// The last line always has id -1, so choosing it steps back to the
						// previous menu.
						vec.addElement(new MenuData(Util.getGameMessage(583), -1));		//戻る
						
						// The order of the Vector is the on-screen order of the lines.
						m_menuData = new MenuData[vec.size()];
						for(int i = 0;i < vec.size();i ++)
						{
							m_menuData[i] = (MenuData)vec.elementAt(i);
						}
						
						createEquipConfirmWindow_SmartPhone();
					}
					break;
				}
				
				case 514:
				{
					// Selling opens a dialog over the list, so the list's cursor and scroll are
					// put back.
					m_menuPos = m_menuPosPrev;
					m_dispTopPos = m_dispTopPosPrev;
					
					ItemDataSet itemDataSet = m_selItemDataSet;
					// A stack is multiplied out to its total count; for example, stack 5 times
					// item num 2 allows choosing 1 to 10, starting at 1, with m_deleteItemNum left
					// at 0 while that dialog is open. A single piece goes straight to the warning
					// or the confirmation with a count of 1.
					if(itemDataSet != null && itemDataSet.getStackCnt() * itemDataSet.getItemNum() > 1)
					{
						//重ねられているので、数を変更できるようにする
						int selectNumMin		= 1;
						int selectNumDefault	= 1;
						int selectNumMax		= itemDataSet.getStackCnt() * itemDataSet.getItemNum();
						m_numSelectDialog.open(selectNumMin, selectNumDefault, selectNumMax, UI_NumSelectDialog.VALUE_TYPE.NUM_ITEM, itemDataSet.getItemId());
						
						m_deleteItemNum = 0;
					}
					else
					{
						m_deleteItemNum = 1;
						if(checkRareItem(m_selItemDataSet))
						{
							openItemSellWarn();
						}
						else
						{
							openItemSellConfirm();
						}
					}
					
					break;
				}
				
				case 511:
				case 512:
				case 513:
				case 515:
				case 517:
				case 700:
				{
					// All these ids show a message in m_msInfoDialog, and the list underneath
					// keeps its cursor and scroll.
					m_menuPos = m_menuPosPrev;
					m_dispTopPos = m_dispTopPosPrev;
					
					m_msInfoDialog.Clear(13);
					dialogPosSet(m_msInfoDialog);
					m_msInfoDialog.SetCustomSelect(true);
					m_msInfoDialog.SetSelectIndex(0);
					
					// With no selected item the name stays empty and the title is unchanged; only
					// case 513 puts the name into its text.
					String itemName = new String(string.Empty);
					if(m_selItemDataSet != null)
					{
						itemName = m_selItemDataSet.getNameWithDU();
						
						m_stTitle = "[" + m_selItemDataSet.getNameWithDU() + "]";
					}
					
					switch(m_menuId)
					{
						case 511:
						{
							m_msInfoDialog.SetString(Util.getGameMessage(584));
							break;
						}
						case 515:
						{
							m_msInfoDialog.SetString(Util.getGameMessage(585));
							m_msInfoDialog.SetButtonNum(1);
							m_msInfoDialog.SetButtonText(0, Util.getGameMessage(CItemWindow.ITEMSCREEN_CASE_BOOSTLISTSHORT));
							break;
						}
						case 512:
						{
							m_msInfoDialog.SetString(Util.getGameMessage(586));
							break;
						}
						case 513:
						{
							String mesg = Util.getGameMessage(587);
							mesg = Utilwl3d.replaceString(mesg, "<ITEM_NAME>", itemName);
							m_msInfoDialog.SetString(mesg);
							
							break;
						}
						case 517:
						{
							m_msInfoDialog.SetSize(ITEMSUB_DIALOG_Y, 120);
							String mesg = Util.getGameMessage(143);
							mesg = Utilwl3d.replaceString(mesg, new String("<ITEM_NAME_COMP>"), Util.getGameMessage(2));
							mesg = Utilwl3d.replaceString(mesg, new String("<ITEM_NAME_SEP>"), Util.getGameMessage(3));
							m_msInfoDialog.SetString(mesg);
							m_msInfoDialog.SetDefaultYesNoButton();
							break;
						}
						case 700:
						{
							// Case 700 sets its own position, size and two buttons with nothing
							// preselected, and sets m_exchangeMode to 1.
							m_msInfoDialog.SetXY(20, 45);
							m_msInfoDialog.SetSize(200, 150);
							String mesg = Util.getGameMessage(144);
							mesg = Utilwl3d.replaceString(mesg, new String("<ITEM_NAME>"), m_selItemDataSet.getName());
							m_msInfoDialog.SetString(mesg);
							m_msInfoDialog.SetCenteringMode(true);
							m_msInfoDialog.SetButtonNum(2);
							m_msInfoDialog.SetSelectIndex(-1);
							m_msInfoDialog.SetButtonText(0, Util.getGameMessage(589));
							m_msInfoDialog.SetButtonText(1, Util.getGameMessage(590));
							m_exchangeMode = 1;
							break;
						}
						default:
						{
							break;
						}
					}
					
					// After the text and buttons are set, every dialog in this group is sized,
					// centered and opened the same way.
					m_msInfoDialog.SetCalcSize((String)null, 0, 0);
					m_msInfoDialog.setCenterPos();
					m_msInfoDialog.Open();
				
				break;
				}
				
				case 3004:
				case 516:
				{
					if(m_iGDS.isUnbreakableEquipItem())
					{
						m_durabilityBar.setLabelEnable(false);
					}
				
					// Only the details are refreshed here; the second switch below fills the
					// comment text.
					refreshItemDetails();
					
					break;
				}
				
				case 230:
				{
					m_menuData = null;
					
					// The yes/no equip menu appears only when m_selItemIdx resolves to an item;
					// otherwise m_menuData stays null.
					ItemDataSet itemDataSet = getItemDataSet(m_selItemIdx);
					
					if(itemDataSet != null)
					{
						MenuData[] equipYesNoMenu = {new MenuData(Util.getGameMessage(591), MID_ITEM_EQUIP_POINT),
													 new MenuData(Util.getGameMessage(592), MID_ITEM_EQUIP_OFF)};
						m_menuData = equipYesNoMenu;
						
						m_stTitle = itemDataSet.getNameWithDU();
					}
					
					break;
				}
				
				case 231:
				{
					m_menuData = null;
					ItemDataSet itemDataSet = getItemDataSet(m_selItemIdx);
					
					// Each equip point bit of the item becomes one line, in the order of
					// m_pointList. An item with no points gets a single line with id -1, which
					// steps back.
					m_pointList = itemDataSet.getEquipPointBitList();
					
					int pointListLen = m_pointList.size();
					
					if(pointListLen > 0)
					{
						m_menuData = new MenuData[pointListLen];
						for(int i = 0;i < pointListLen;i ++)
						{
							wrap.Integer pointInt = (wrap.Integer) m_pointList.elementAt(i);
							m_menuData[i] = new MenuData(itemDataSet.getEquipPointBitName(pointInt.intValue()), MID_ITEM_EQUIP_ON);
						}
					}
					else
					{
						m_menuData    = new MenuData[1];
						m_menuData[0] = new MenuData(Util.getGameMessage(37), -1);
					}
					
					m_stTitle = Util.getGameMessage(573);
					
					break;
				}
				
				case 232:
				{
					//装着させる
					ItemDataSet dataSet = getItemDataSet(m_selItemIdx);
					if(dataSet != null)
					{
						wrap.Integer pointInt = (wrap.Integer) m_pointList.elementAt(m_selEquip);
						// The list holds bit values, and convEquipPoint turns the chosen bit back
						// into the point value sent with the command.
						int pointValue = dataSet.convEquipPoint(pointInt.intValue());

						// The request number is recorded only after clientItemCommandNotify
						// succeeds. On failure the break skips closeLayerIntactMode, so the window
						// stays open on this menu.
						int reqNo = m_iGDS.generateItemCommandReqNo();
						if(!m_sendMessage.clientItemCommandNotify(0, dataSet.lItemId, pointValue, 0, reqNo))
						{
							break;
						}
						
						m_iGDS.setSendedItemCommandReqNo(reqNo);
					}
					
					closeLayerIntactMode(false);
					
					break;
				}
				
				case 233:
				{
					//取り外させる
					ItemDataSet dataSet = getItemDataSet(m_selItemIdx);
					if(dataSet != null)
					{
						int reqNo = m_iGDS.generateItemCommandReqNo();
						// Unequipping sends point 0 for the same item and handles the request
						// number the same way as the equip case.
						if(!m_sendMessage.clientItemCommandNotify(0, dataSet.lItemId, 0, 0, reqNo))
						{
							break;
						}
						
						m_iGDS.setSendedItemCommandReqNo(reqNo);
					}
					
					closeLayerIntactMode(false);
					
					break;
				}
				
				case 600:
				{
					break;
				}
				
				case 0:
				{
					// Menu id 0 closes the window instead of building a menu.
					closeLayerIntactMode(false);
					break;
				}
				
				case 300:
				{
					m_menuData = null;
					//装着品表示
					if(m_iGDS.m_itemList != null)
					{
						Vector equipInfoVec = new Vector();
						for(int i = 0;i < m_iGDS.m_itemList.Length;i ++)
						{
							ItemDataSet itemDataSet = m_iGDS.m_itemList[i];
							if(itemDataSet == null)
							{
								continue;
							}
							
							if(itemDataSet.nEquipPoint == 0)
							{
								continue;
							}
							
							equipInfoVec.addElement(itemDataSet);
						}
						
						if(equipInfoVec.size() > 0)
						{
							m_menuData = new MenuData[equipInfoVec.size()];
							for(int i = 0;i < equipInfoVec.size();i ++)
							{
								ItemDataSet itemDataSet = (ItemDataSet)equipInfoVec.elementAt(i);
								m_menuData[i] = new MenuData(itemDataSet.getEquipPointBitName(itemDataSet.convEquipPointBit(itemDataSet.nEquipPoint)) + ":" + itemDataSet.getNameWithDU(), -1, new String(string.Empty));
							}
						}
						else
						{
							m_menuData = new MenuData[1];
							m_menuData[0] = new MenuData(Util.getGameMessage(37), -1);
						}
					}
					
					m_stTitle = Util.getGameMessage(593);
					
					m_noSelect = true;
					break;
				}

				case 3013:
				{
					if(m_iGDS.isUnbreakableEquipItem())
					{
						m_durabilityBar.setLabelEnable(true);
					}
				
					m_stTitle = "[" +Util.getGameMessage(m_categoryList[m_selCategory].m_name)+ "]";
					
					makeCategoryItemList();
					makeCategoryItemListMenu(MID_CTG_ITEM_SELECT);	//　アイテムリストから作成されるMenuの作成
					itemWindowSetUp(1);
					break;
				}

				case 3010:
				{
					if(m_iGDS.isPayMember())
					{
						m_durabilityBar.setLabelEnable(true);
					}

					makeCategoryItemList();
					makeCategoryItemListMenu(MID_CTG_ITEM_SELECT);	//　アイテムリストから作成されるMenuの作成
					itemWindowSetUp(1);
					break;
				}
				
				case 3011:
				{
					if(m_iGDS.isPayMember())
					{
						m_durabilityBar.setLabelEnable(true);
					}
					
					makeCategoryDressUpCompItemList();
					makeCategoryItemListMenu(MID_CTG_DU_COMP_ITEM_SELECT);	//　アイテムリストから作成されるMenuの作成
					itemWindowSetUp(5);
					break;
				}

				case 3012:
				{
					// Cases 3012 and 3014 are the only ones that show the OK and NG buttons hidden
					// earlier; they build no menu lines and set m_itemCase to 9.
					if(buttonOK != null)
					{
						buttonOK.setDispFlag(0, true, false);
					}
					if(buttonNG != null)
					{
						buttonNG.setDispFlag(0, true, false);
					}
					m_menuData = null;
					m_itemCase = 9;
					break;
				}
				
				case 3014:
				{
					if(buttonOK != null)
					{
						buttonOK.setDispFlag(0, true, false);
					}
					if(buttonNG != null)
					{
						buttonNG.setDispFlag(0, true, false);
					}
					m_menuData = null;
					m_itemCase = 9;
					break;
				}				

				case 3000://変化飾付け
				{
					if(m_iGDS.isPayMember())
					{
						m_durabilityBar.setLabelEnable(true);
					}
				
					makeCategoryDressUpCompItemList();
					makeCategoryItemListMenu(MID_CTG_DU_COMP_ITEM_SELECT);	//　アイテムリストから作成されるMenuの作成
					break;
				}
				
				case 3001://変化飾付け確認
				{
					m_stDressUpOKMessage = new String();
					
					// Three outcomes are checked in order. Having no kits while isFuseFree is
					// false leads to the shop message (m_dressUpMode 7). A used slot count at or
					// above the maximum leads to a one-button notice (mode 5). Otherwise the
					// confirmation opens (mode 2).
					if(m_iGDS.isFuseFree() == false && 0 >= m_iGDS.getItemDressUpSepKitCountTotal())
					{
						//キットが足りず、変化飾できない
						String mesg = makeGotoShopMessage(false);
						
						m_msInfoDialog.Clear(1);
						m_msInfoDialog.SetXY(36, 80);
						m_msInfoDialog.SetSize(ITEMSUB_DIALOG_Y, 126);
						m_msInfoDialog.SetCustomSelect(true);
						m_msInfoDialog.SetSelectIndex(1);
						m_msInfoDialog.SetString(mesg);
						m_msInfoDialog.Open();
						m_dressUpMode = 7;
					}
					else if(m_iGDS.getItemUsedSlotNum() >= m_iGDS.getItemSlotMax())
					{
						//アイテムスロットがいっぱい
						m_msInfoDialog.Clear(1);
						m_msInfoDialog.SetXY(36, 80);
						m_msInfoDialog.SetSize(ITEMSUB_DIALOG_Y, 78);
						m_msInfoDialog.SetCustomSelect(true);
						m_msInfoDialog.SetButtonNum(1);
						m_msInfoDialog.SetButtonText(0, Util.getGameMessage(20));
						m_msInfoDialog.SetSelectIndex(0);
						m_msInfoDialog.SetString(Util.getGameMessage(594));
						m_msInfoDialog.Open();
						m_dressUpMode = 5;
					}
					else
					{
						String mesg = new String();
						if(m_selItemDataSet != null)
						{
							if(m_iGDS.isFuseFree()){
								mesg = Util.getGameMessage(596);
							}else{
							mesg = Util.getGameMessage(595);
							}
							mesg = Utilwl3d.replaceString(mesg, "<ITEM_NAME>",            m_selItemDataSet.getName());
							mesg = Utilwl3d.replaceString(mesg, "<DRESSUP_ITEM_NAME>",    m_selItemDataSet.getDressUpItemName());
							mesg = Utilwl3d.replaceString(mesg, "<DRESSUP_SEP_ITEM_NAME>",getDUSepItemName());
							
							// m_stDressUpOKMessage is filled here together with the confirmation
							// text; without a selected item both stay empty.
							m_stDressUpOKMessage = Util.getGameMessage(597);
							m_stDressUpOKMessage = Utilwl3d.replaceString(m_stDressUpOKMessage, "<ITEM_NAME>",         m_selItemDataSet.getName());
							m_stDressUpOKMessage = Utilwl3d.replaceString(m_stDressUpOKMessage, "<DRESSUP_ITEM_NAME>", m_selItemDataSet.getDressUpItemName());
						}
						
						m_msInfoDialog.Clear(1);
						m_msInfoDialog.SetXY(36, 80);
						m_msInfoDialog.SetSize(ITEMSUB_DIALOG_Y, 138);
						m_msInfoDialog.SetCustomSelect(true);
						m_msInfoDialog.SetSelectIndex(1);
						m_msInfoDialog.SetString(mesg);
						m_msInfoDialog.Open();
						m_dressUpMode = 2;
					}
					break;
				}

				case 3002:
				{
					m_menuData = new MenuData[3];
				
					int cntMenu = 0;
					m_menuData[cntMenu ++] = new MenuData(Util.getGameMessage(11), MID_CTG_DU_COMP_ITEM_SELECT_EXEC);
					m_menuData[cntMenu ++] = new MenuData(Util.getGameMessage(581), MID_CTG_DU_COMP_ITEM_DETAILS);
					m_menuData[cntMenu ++] = new MenuData(Util.getGameMessage(583), -1);
					
					break;
				}
				
				case 3003://変化飾付け確認
				{
					m_stDressUpOKMessage = new String();
					
					// Follows the same order as case 3001, but it checks the other kit count and
					// has no slot check. The shop message sets m_dressUpMode to 6 and the
					// confirmation sets it to 1.
					if(m_iGDS.isFuseFree() == false && 0 >= m_iGDS.getItemDressUpCompKitCountTotal())
					{
						//キットが足りず、変化飾できない
						String mesg = makeGotoShopMessage(true);
						
						m_msInfoDialog.Clear(1);
						m_msInfoDialog.SetXY(36, 80);
						m_msInfoDialog.SetSize(ITEMSUB_DIALOG_Y, 126);
						m_msInfoDialog.SetCustomSelect(true);
						m_msInfoDialog.SetSelectIndex(1);
						m_msInfoDialog.SetString(mesg);
						m_msInfoDialog.Open();
						m_dressUpMode = 6;
					}
					else
					{
						String mesg = new String();
						if(m_selItemDataSet != null && m_selItemDataSetDressUpComp != null)
						{
							if(m_iGDS.isFuseFree()){
								mesg = Util.getGameMessage(599);
							}else{
							mesg = Util.getGameMessage(598);
							}
							mesg = Utilwl3d.replaceString(mesg, "<ITEM_NAME>",            m_selItemDataSet.getName());
							mesg = Utilwl3d.replaceString(mesg, "<DRESSUP_ITEM_NAME>",    m_selItemDataSetDressUpComp.getName());
							mesg = Utilwl3d.replaceString(mesg, "<DRESSUP_COMP_ITEM_NAME>",getDUCompItemName());
							
							// Text 601 is used only when m_compAndEquipMode is 1 and the player
							// meets the class, sex and level limits of
							// m_selItemDataSetDressUpComp. Otherwise another text is used, and the
							// mode and both selection indices are reset.
							if(m_compAndEquipMode == 1
								&& (m_selItemDataSetDressUpComp.nEquipLimitClassBit & m_iGDS.m_myStatus.GetClassBit()) != 0
								&& (m_selItemDataSetDressUpComp.nEquipLimitSexBit	& m_iGDS.m_myStatus.GetSexBit()) != 0
								&& (m_selItemDataSetDressUpComp.nEquipLimitLevel <= m_iGDS.m_myStatus.GetLevel()))
							{
								m_stDressUpOKMessage = Util.getGameMessage(601);
							}
							else
							{
								m_stDressUpOKMessage = Util.getGameMessage(MID_CTG_ITEM_REPAIR_DIALOG);
								m_compAndEquipMode = 0;
								m_itemListIndexListSelIdx = -1;
								m_targetItemSelIdx = -1;

							}
							m_stDressUpOKMessage = Utilwl3d.replaceString(m_stDressUpOKMessage, "<ITEM_NAME>",         m_selItemDataSet.getName());
							m_stDressUpOKMessage = Utilwl3d.replaceString(m_stDressUpOKMessage, "<DRESSUP_ITEM_NAME>", m_selItemDataSetDressUpComp.getName());
						}
						
						m_msInfoDialog.Clear(1);
						m_msInfoDialog.SetXY(36, 80);
						m_msInfoDialog.SetSize(ITEMSUB_DIALOG_Y, 100);
						m_msInfoDialog.SetCustomSelect(true);
						m_msInfoDialog.SetSelectIndex(1);
						m_msInfoDialog.SetString(mesg);
						m_msInfoDialog.Open();
						m_dressUpMode = 1;
					}
					break;
				}
				
				case 518:
				case 519:
				case 520:
				{
					m_msInfoDialog.Clear(13);
					m_msInfoDialog.SetCustomSelect(true);
					m_msInfoDialog.SetButtonNum(1);
					m_msInfoDialog.SetButtonText(0, Util.getGameMessage(20));
					m_msInfoDialog.SetSelectIndex(0);
					switch(m_menuId)
					{
						case 518:
						{
							// replaceAccountBuffSizeLimit fills a placeholder in message 875
							// before the text is shown.
							m_msInfoDialog.SetString(m_iGDS.replaceAccountBuffSizeLimit(
														Util.getGameMessage(875)));
							break;
						}
						
						case 519:
						{
							m_msInfoDialog.SetString(Util.getGameMessage(876));
							break;
						}
						
						case 520:
						{
							m_msInfoDialog.SetString(Util.getGameMessage(877));
							break;
						}
						default:
						{
							break;
						}
					}
					
					m_msInfoDialog.SetCalcSize((String)null, 0, 0);
					m_msInfoDialog.setCenterPos();
					m_msInfoDialog.Open();
					break;

				}

				case 3015:
				case 3016:
				case 3017:
				case 3018:
				case 4000:
				case 4100:
				{
					// These ids share one builder that branches on the id itself.
					compMenuListSet(m_menuId);
					break;
				}

				case 3019:
				case 3020:
				{
					break;
				}

				case 3030:
				{
					// The boost list is built before itemWindowSetUp lays out the window for it.
					makeBoostItemList();
					itemWindowSetUp(ITEMSCREEN_CASE_BOOSTLIST);
					break;
				}
				
				default:
				{
					// Ids not handled above get no menu lines and a fixed title.
					m_menuData = null;
					m_stTitle = Util.getGameMessage(16);
					break;
				}
				
			}

			// This switch runs after the content is built, so it sees the final m_menuId,
			// including one restored by a back step, and decides what the comment dialog shows.
			switch(m_menuId)
			{
				case 3004:
				case 516:
				{
					// The details comment comes from the selected item or from the dress-up item,
					// depending on which of the two ids is current; with no item the comment
					// dialog closes.
					ItemDataSet itemDataSet = (m_menuId == MID_CTG_ITEM_DETAILS) ? m_selItemDataSet : m_selItemDataSetDressUpComp;
					if(itemDataSet != null)
					{
						m_msCommentDialog.Clear(1);
						m_msCommentDialog.SetNoDrawWaitMarkMode(true);//カーソルを出さない
						m_msCommentDialog.SetString(itemDataSet.getComment(3));
						m_msCommentDialog.Open();
						m_msCommentDialog.SetStringMove(false);
					}
					else
					{
						m_msCommentDialog.Close();
					}
					break;
				}
				
				case 3000:
				case 3002:
				case 3003:
				{
					m_msCommentDialog.Clear(1);
					m_msCommentDialog.SetNoDrawWaitMarkMode(true);//カーソルを出さない
					m_msCommentDialog.Open();
					m_msCommentDialog.SetStringMove(false);
					
					String comment = new String();
					
					// The comment uses message 602 when the item list is empty, and message 603
					// with the item name when kits remain or isFuseFree is set. Otherwise it shows
					// the shop comment, and if kits remain but nothing is selected the comment
					// stays empty.
					if(0 >= m_categoryItemList.size())
					{
						comment = Util.getGameMessage(602);
					}
					else if(m_iGDS.isFuseFree() || 0 < m_iGDS.getItemDressUpCompKitCountTotal())
					{
						if(m_selItemDataSet != null)
						{
							comment = Util.getGameMessage(603);
							comment = Utilwl3d.replaceString(comment, "<ITEM_NAME>", m_selItemDataSet.getName());
						}
					}
					else
					{
						comment = makeShopComment(true);
					}
					
					m_msCommentDialog.SetString(comment);
					break;
				}
				
				// Ids 600 and 700 leave the comment dialog as it was, while every id not listed
				// here closes it.
				case 600:
				{
					break;
				}
				
				case 700:
				{
					break;
				}
				
				default:
				{
					m_msCommentDialog.Close();
					break;
				}
			}
			
			// Both refreshes run on every menu change, after all the state above is settled.
			refreshDressUpKitDialog();
			onMenuChanged();
		}
	}
}

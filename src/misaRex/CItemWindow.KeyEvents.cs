/*
 * Handles the item window's per-frame input and draws its small status panels for money, slots,
 * elemental power and kit count. keyEventProceed passes input through a fixed order of layers: the
 * opening animation, the open flag, pending communication, the info dialog, the number-select
 * dialog, item dialogs, the shared confirmation dialogs, and then the screen chosen by m_openParam
 * and m_menuId. Confirmations send item, dress-up, exchange or boost commands through
 * m_sendMessage, and item commands record their request number in m_iGDS only after a successful
 * send. Its result is usually m_bOpenFlag, but several finished actions return false directly. The
 * m_dressUpMode and m_compAndEquipMode fields carry state from the frame that opens a dialog to
 * the frame that reads its answer.
 */
namespace misaRex
{
	using System;
	using Mathf = UnityEngine.Mathf;
	using Rect = UnityEngine.Rect;
	using MonoBehaviour = UnityEngine.MonoBehaviour;
	using SystemInfo = UnityEngine.SystemInfo;

	using Vector = global::wrap.Vector;


	using observer;

	public partial class CItemWindow : IExclusiveLayer, ISyncItemManagerObserver
	{
		// 手持ち数,個数表示 用 type定義
		private void numFrameDraw(int type,int posx,int posy)
		{
			// 手持ち状況表示(共通)
			GuiImageIndex.IMAGE_NO imageNo;

			// All five values are read on every call, whatever the type, because the switch below
			// picks only which of them to draw.
			int have_money = this.m_iGDS.m_myStatus.GetMoney();					// 所持金
			int have_slot = this.m_iGDS.getItemUsedSlotNum();					// アイテム所持数
			int sell_slot = this.m_iGDS.getItemSlotMax();						// アイテム販売数
			int ep = this.m_iGDS.m_myStatus.GetElementalPower();				// ElementalPower

			int have_compKit = this.m_iGDS.getItemDressUpCompKitCountTotal();	// 合成キット(パンツ)

			switch (type)
			{
				// Type 0 draws the money plate with the amount right-aligned 12 pixels inside its
				// right edge. Type values outside 0 to 3 draw nothing.
				case 0:
					GuiManager.drawImage(GuiImageIndex.IMAGE_NO.SHOP_HAVERONDO, posx, posy, 0, GuiManager.ANC_RT);
					GuiManager.drawNum(have_money, GuiImageIndex.IMAGE_NO.NUM_PLATE_0, posx - 12, posy + 4,1,GuiManager.ANC_RT);
					break;
				case 1:
					GuiManager.drawImage(GuiImageIndex.IMAGE_NO.ITEM_HAVE_ITEM, posx, posy, 0, GuiManager.ANC_RT);
					// Draws used and maximum slots around a slash 40 pixels left of posx. For posx
					// 300 the slash is at x 260, the used count is right-anchored at 250 and the
					// maximum is left-anchored at 264, all offset vertically by
					// ITEMSCREEN_CASE_BOOSTLIST.
					GuiManager.drawImage(GuiImageIndex.IMAGE_NO.NUM_PLATE_SLASH, posx-40, posy + ITEMSCREEN_CASE_BOOSTLIST, 1, GuiManager.ANC_CC);
					GuiManager.drawNum(have_slot,GuiImageIndex.IMAGE_NO.NUM_PLATE_0, posx-40-10, posy + ITEMSCREEN_CASE_BOOSTLIST, 1, GuiManager.ANC_RC);
					GuiManager.drawNum(sell_slot,GuiImageIndex.IMAGE_NO.NUM_PLATE_0, posx-40+4, posy + ITEMSCREEN_CASE_BOOSTLIST, 1, GuiManager.ANC_LC);
					break;
				case 2:
					GuiManager.drawImage(GuiImageIndex.IMAGE_NO.SHOP_ELEMENTAL_POWER, posx, posy, 0, GuiManager.ANC_RT);
					GuiManager.drawNum(ep,GuiImageIndex.IMAGE_NO.NUM_PLATE_0,posx-12,posy+6,1,GuiManager.ANC_RT);
					break;
				case 3:
					// The kit count is drawn as text, such as "x3" for a total of 3, in white and
					// right-anchored 160 pixels to the right of the image's position.
					wrap.String str = new wrap.String("x" + have_compKit);
					GuiManager.drawImage(GuiImageIndex.IMAGE_NO.COMBINE_TUBO, posx, posy, 0);
					GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 255, 255));
					GuiManager.drawString(str, posx + 160, posy + 6, 1, GuiManager.ANC_RT);
					break;
			}
		}

		// イグジットの終了(ゲームの強制ログアウト)
		public void exit()
		{
			// Closes the layer through closeLayerIntactMode, passing false.
			closeLayerIntactMode(false);
		}

		/// <summary>
		/// Returns true when the input is consumed while the window must stay as it is (animation,
		/// communication, an open dialog). Returns false on several paths that end the window's
		/// current action. Otherwise it returns m_bOpenFlag.
		/// </summary>
		public bool keyEventProceed(global::util.MultiKeyInput mkeyInp)
		{
			// 開放アニメーション
			if (this.baseMenuWindowAnimPlay())
			{
				// While the opening animation plays, all input is swallowed so no menu reacts
				// before the window is in place.
				return true;
			}

			if (!this.m_bOpenFlag)
			{
				return false;
			}

			// 通信処理中
			if (this.isItemConnectFlg())
			{
				// While an item command is in flight, input is consumed and ignored, so a second
				// command cannot be issued before the reply arrives.
				return true;
			}

			if (this.m_categoryList == null)
			{
				// Without a category list no menu can be resolved, so the window logs the problem
				// and reports false.
				belmelin.Utilwl3d.log(4, "[CItemWindow::keyEventProceed] m_categoryList = NULL");
				return false;
			}

			// 効果説明・CS専用時
			if (m_itemCase == 1)
			{
				// Only for item case 1: an open info dialog takes all input. The frame it closes
				// also clears m_tutorialFlag, and true is still returned for that frame.
				if (this.m_infoDialog != null && this.m_infoDialog.IsOpen())
				{
					this.m_infoDialog.KeyInput(mkeyInp);
					if(!this.m_infoDialog.IsOpen())
					{
						this.m_tutorialFlag = false;
					}
					return true;
				}
			}

			dradeVik.DrawObjectManager doManager;
			dradeVik.DrawObjectManagerObject drawObject;

			// 数値入力
			if (m_numSelectDialog.isOpen())
			{
				// The dialog reads input itself. While it stays open the frame ends here, and its
				// result is only acted on in the frame where it closes.
				m_numSelectDialog.keyInput();
				if (m_numSelectDialog.isOpen())
				{
					return true;
				}
				switch (m_menuId)
				{
					case MID_CTG_ITEM_DROP:
						// A result of 1 stores the chosen quantity for the later delete command,
						// then opens a rare-item warning or the normal confirmation. Any other
						// result backs out, to the category menu when opened with param 2, or
						// through makeWindow(-1) otherwise.
						if (m_numSelectDialog.getResult() == 1)
						{
							// dropItem.
							this.m_deleteItemNum = m_numSelectDialog.getNowValue();

							if (this.checkRareItem(this.m_selItemDataSet))
							{
								openItemSellWarn();
							}
							else
							{
								openItemSellConfirm();
							}
						}
						else if (this.m_openParam == 2)
						{
							this.m_menuId = MID_CATEGORY_ITEM;
						}
						else
						{
							this.makeWindow(-1);
						}
						return true;
				} // switch
			}

			// 画面の更新
			if (this.itemDialogPlay(mkeyInp))
			{
				// When itemDialogPlay reports that it handled the frame, nothing below runs.
				return true;
			}

			// With open param 1 or 8, every menu except item drop only forwards input to the info
			// panel's 3D character on menus 500, 510 and 521, then ends the frame. Item drop falls
			// through so its confirmation dialogs below still work.
			if (this.m_openParam == 1 || this.m_openParam == 8)
			{
				if (this.m_menuId != MID_CTG_ITEM_DROP)
				{
					switch (this.m_menuId)
					{
						case 500:
						case 510:
						case 521:
							if (this.m_itemInfoPanel != null && this.m_itemInfoPanel.getUICharacter3D() != null)
							{
								this.m_itemInfoPanel.getUICharacter3D().keyEventProceed(mkeyInp);
							}
							break;
					}
					return this.m_bOpenFlag;
				}
			}
			else if (m_openParam == 5)
			{
				// With open param 5, menus 3019 and 3020 forward input to the info panel's 3D
				// character but then continue to the dialog and screen handling below.
				switch (this.m_menuId)
				{
					// 買い戻しもどき
					case 3019:
					case 3020:
						if (this.m_itemInfoPanel != null && this.m_itemInfoPanel.getUICharacter3D() != null)
						{
							this.m_itemInfoPanel.getUICharacter3D().keyEventProceed(mkeyInp);
						}
						break;
				}
			}
			// -----------------------------------
			// 重複する確認ウィンドウの処理の統合 ここから
			// -----------------------------------
			// 削除処理
			if (this.m_msSellWarnDialog.IsOpen())
			{
				// Closing the sell warning with index 0 moves on to the normal confirmation. Any
				// other choice backs out the same way a cancelled number dialog does. True is
				// returned for every frame the warning was open.
				this.m_msSellWarnDialog.KeyInput(mkeyInp);
				if (!this.m_msSellWarnDialog.IsOpen())
				{
					if (this.m_msSellWarnDialog.GetSelectIndex() == 0)
					{
						openItemSellConfirm();
					}
					else if (this.m_openParam == 2)
					{
						this.m_menuId = MID_CATEGORY_ITEM;
					}
					else
					{
						this.makeWindow(-1);
					}
				}
				return true;
			}

			if (this.m_msInfoDialog.IsOpen())
			{
				// The answer is handled only in the frame the dialog closes, and index 0 is the
				// confirming choice. While it stays open, control drops to the final return
				// m_bOpenFlag without any screen handling.
				this.m_msInfoDialog.KeyInput(mkeyInp);
				if (!this.m_msInfoDialog.IsOpen())
				{
					if (this.m_msInfoDialog.GetSelectIndex() == 0)
					{
						switch (this.m_menuId)
						{
							case MID_CTG_ITEM_EQUIP:
							case MID_CTG_ITEM_UNEQUIP:
								// Mode 1 marks an equip-then-combine flow. A dress-up combination
								// sent later moves it to 2, and the menu-stack exit path resets it
								// to 0.
								this.m_compAndEquipMode = 1;
								if (this.m_selItemDataSet != null && this.m_selItemDataSet.isDressUpFlagComp())
								{
									this.makeWindow(MID_CTG_ITEM_EQUIP_DU);
									break;
								}
								if (this.m_selItemDataSet != null)
								{
									// Equip sends the low byte of the selected category and
									// unequip sends 0. For example, category 0x0103 gives 3.
									int equip = this.m_menuId == MID_CTG_ITEM_EQUIP ? this.m_categoryList[this.m_selCategory].m_category & 0xff : 0;
									int sendIndex = this.m_iGDS.generateItemCommandReqNo();
									// If the send fails, the method returns before recording the
									// request number or leaving the menu, so the user stays on the
									// same screen.
									if (!this.m_sendMessage.clientItemCommandNotify((int) pb.Command.CLIENTITEMCOMMANDNOTIFY_COMMAND_ID_STATUS_INFO,
																					this.m_selItemDataSet.lItemId, equip, 0, sendIndex))
									{
										return this.m_bOpenFlag;
									}
									this.m_iGDS.setSendedItemCommandReqNo(sendIndex);
								}

								// post process
								this.returnCategoryWindow(true);
								this.makeWindow(-1);
								break;
							// ダブ
							case MID_CTG_ITEM_EQUIP_DU:
								this.returnCategoryWindow(true);
								this.makeWindow(MID_CTG_ITEM_DU_COMP_SI);
								break;
							case MID_CTG_ITEM_DROP:
								if (this.m_selItemDataSet != null)
								{
									int sell_num = this.m_deleteItemNum;
									int sendIndex = this.m_iGDS.generateItemCommandReqNo();
									// Deletes m_deleteItemNum items, the value stored when the
									// number dialog closed. False is returned whether or not an
									// item was selected.
									if (!this.m_sendMessage.clientItemCommandNotify((int) pb.Command.CLIENTITEMCOMMANDNOTIFY_COMMAND_ID_DELETE, this.m_selItemDataSet.lItemId, sell_num, 0, sendIndex))
									{
										return this.m_bOpenFlag;
									}
									this.m_iGDS.setSendedItemCommandReqNo(sendIndex);
								}
								return false;
							case MID_CTG_ITEM_USE:
								if (this.m_selItemDataSet != null)
								{
									// Use is refused with false before any account checks when the
									// item's use limit fails.
									if (!this.m_iGDS.checkUseItemLimit(this.m_selItemDataSet))
									{
										return false;
									}
									// Codes 1, 2 and 3 open an error window instead of using the
									// item. Those same menu ids are handled further down by
									// returning to the category window once their dialog is
									// confirmed.
									switch (this.m_iGDS.checkUseAccountItem(this.m_selItemDataSet))
									{
										case 1:
											makeWindow(MID_CTG_ITEM_USE_ERROR_SIZE);
											return this.m_bOpenFlag;
										case 2:
											makeWindow(MID_CTG_ITEM_USE_ERROR_BUFF_LINE);
											return this.m_bOpenFlag;
										// リミットオーバー
										case 3:
											this.makeWindow(520);
											return this.m_bOpenFlag;
									}

									int targetType = this.m_selItemDataSet.getUseTargetType();
									int subType = this.m_selItemDataSet.getUseSubTargetType();

									// サブターゲットタイプあり
									if (targetType == 3)
									{
										// self
										// ターゲット判定いれる
										// クライアントアイテムコマンド通知 (使用, ターゲット情報付き)
										int sendIndex = this.m_iGDS.generateItemCommandReqNo();
										if (this.m_sendMessage.clientItemCommandNotify((int) (pb.Command.CLIENTITEMCOMMANDNOTIFY_COMMAND_ID_USE), this.m_selItemDataSet.lItemId, this.m_iGDS.m_nowTargetGroup, this.m_iGDS.m_nowTargetId, sendIndex))
										{
											this.m_iGDS.setSendedItemCommandReqNo(sendIndex);
										}
									}
									else if (subType != 0)
									{
										// 選択対象のインスタンスを取り出す
										doManager = (dradeVik.DrawObjectManager)this.m_im.getInstance(INSTANCEID.DRAWOBJECT_MANAGER);
										// A sub-target type needs a selected draw object. With
										// none selected, or with a monster locked by someone else
										// (which posts a message), the method returns false
										// without sending.
										drawObject = doManager.getSelect();
										if (drawObject == null)
										{
											return false;
										}

										if (drawObject.isMonsterLockedState())
										{
											this.m_iGDS.addMonsterOtherLockedMessage(drawObject.m_name);
											return false;
										}

										if (drawObject != null)
										{
											this.m_iGDS.lookAtTarget(drawObject, false);
										}
										// クライアントアイテムコマンド通知 (使用, ターゲット情報付き)
										int sendIndex = this.m_iGDS.generateItemCommandReqNo();
										if (this.m_sendMessage.clientItemCommandNotify((int) pb.Command.CLIENTITEMCOMMANDNOTIFY_COMMAND_ID_USE, this.m_selItemDataSet.lItemId, this.m_iGDS.m_nowTargetGroup, this.m_iGDS.m_nowTargetId, sendIndex))
										{
											this.m_iGDS.setSendedItemCommandReqNo(sendIndex);
										}
									}
									// サブターゲットタイプなし
									else
									{
										// With no sub-target type, a non-zero target group means a
										// target still has to be chosen. The window therefore ends
										// through its closing animation with end type 1 instead of
										// sending now. A zero group returns false with nothing
										// sent.
										int targetGroup = GameDataSet.makeObjectGroupViewIdFromSkillTargetType(targetType);
										int aliveFlg = GameDataSet.makeCheckAliveFromSkillTargetType(targetType);
										// グループ指定がある場合はターゲットを必要とするので何もしない
										if (targetGroup != 0)
										{
											this.m_baseWindowEndType = 1;
											this.baseMenuWindowAnimEnd();
											return this.m_bOpenFlag;
										}
									}
								}
								return false;
							case MID_CTG_ITEM_EQUIP_ERR:
								this.makeWindow(-1);
								break;
							case MID_CTG_DU_COMP_ITEM_SELECT_EXEC:
							case MID_CTG_ITEM_DU_SEP_EXEC:
								// m_dressUpMode holds what the closed dialog was asking. 1 means
								// combine two items, 2 means separate one, 4 means show the
								// result, 5 means abort, and 6 or 7 mean buy the missing combine
								// or separate kit.
								switch (this.m_dressUpMode)
								{
									// 組み合わせ処理
									case 1:
										// Combining needs both the base item and the partner item.
										// If either is missing, the window is rebuilt with
										// makeWindow(-1) and no command is sent.
										if (this.m_selItemDataSet == null || this.m_selItemDataSetDressUpComp == null)
										{
											this.makeWindow(-1);
											break;
										}
										this.m_sendMessage.clientItemDressUpCommandNotify(ITEM_DRESS_UP_COMMAND_ID_COMP, this.m_selItemDataSet.lItemId, this.m_selItemDataSetDressUpComp.lItemId);
										if (this.m_compAndEquipMode == 1) this.m_compAndEquipMode = 2;
										this.waitDressUpCommandResult();
										break;
									// 分離処理
									case 2:
										if (this.m_selItemDataSet == null)
										{
											this.makeWindow(-1);
											break;
										}
										this.m_sendMessage.clientItemDressUpCommandNotify(ITEM_DRESS_UP_COMMAND_ID_SEP, this.m_selItemDataSet.lItemId, 0);
										this.waitDressUpCommandResult();
										break;
									// 結果表示
									case 4:
										this.returnCategoryWindow(true);
										break;
									// 処理中止(材料なし)
									case 5:
										this.makeWindow(-1);
										break;
									// 組み合わせ材料の購入
									case 6:
									// 分離材料の購入
									case 7:
										int payCategory;
										int payWindowId;
										// Mode 6 opens the vendor at category 2 for combine
										// materials, and mode 7 opens it at category 3 for
										// separation materials. Intact mode is set before the
										// vendor opens, and false is returned.
										if (this.m_dressUpMode == 6)
										{
											payCategory = 2;
											payWindowId = 900001;
										}
										else
										{
											payCategory = 3;
											payWindowId = 900002;
										}
										this.setIntactMode(true);
										this.m_iGDS.openPayItemVendorWindowEx(0, payCategory, 4, payWindowId);
										return false;
								}
								break;
							case MID_CTG_ITEM_USE_ERROR_SIZE:
							case MID_CTG_ITEM_USE_ERROR_BUFF_LINE:
							case 520:
								// The three use-error windows opened above lead back to the
								// category window once acknowledged.
								this.returnCategoryWindow(true);
								break;
							case MID_CTG_ITEM_EXCHANGE:
								// Mode 1 sends the exchange and waits for its result. Mode 2 only
								// closes the dialog, and mode 3 rebuilds the window with
								// makeWindow(-1).
								switch (this.m_exchangeMode)
								{
									case 1:
										this.m_sendMessage.clientItemExchangeNotify(this.m_selItemDataSet.lItemId);
										this.waitExchangeCommandResult();
										break;
									case 2:
										// 交換交換不可能ダイアログを終了
										break;
									case 3:
										this.makeWindow(-1);
										break;
								}
								break;
							// 分離ボタンの場合は処理を止めるがカテゴリはそのままで返る
							case MID_CTG_DU_SEP_ITEM_CONFIRM_SP:
								// Mode 7 was set when no separation kit was owned, so confirming
								// opens the vendor for separation materials. Any other mode resets
								// the simple window's return work and closes the layer.
								if (this.m_dressUpMode == 7)
								{
									int payCategory;
									int payWindowId;
									if (this.m_dressUpMode == 6)
									{
										payCategory = 2;
										payWindowId = 900001;
									}
									else
									{
										payCategory = 3;
										payWindowId = 900002;
									}
									this.setIntactMode(true);
									this.m_iGDS.openPayItemVendorWindowEx(0, payCategory, 4, payWindowId);
								}
								else
								{
									this.m_iGDS.m_itemSimpleWindow.resetReturnWork();
									this.closeLayer();
								}
								break;
							// 組み合わせボタンの場合は処理を止めるがカテゴリはそのままで返る
							case MID_CTG_DU_COMP_ITEM_CONFIRM_SP:
								// Mode 6 was set when no combine kit was owned, so confirming
								// opens the vendor at category 2. Any other mode resets the simple
								// window's return work and closes the layer.
								if (this.m_dressUpMode == 6)
								{
									int payCategory;
									int payWindowId;
									if (this.m_dressUpMode == 6)
									{
										payCategory = 2;
										payWindowId = 900001;
									}
									else
									{
										payCategory = 3;
										payWindowId = 900002;
									}
									this.setIntactMode(true);
									this.m_iGDS.openPayItemVendorWindowEx(0, payCategory, 4, payWindowId);
								}
								else
								{
									this.m_iGDS.m_itemSimpleWindow.resetReturnWork();
									this.closeLayer();
								}
								break;
							case MID_CTG_BOOST_ITEM_SELECT:
								if (this.m_selectItemCheckBox != null)
								{
									Vector idList = new Vector();
									// Only checkboxes that are both checked and enabled contribute
									// their item ids. All ids go out in one notify with the
									// current target, and the layer closes even when no checkbox
									// array exists.
									for (int i = 0; i < this.m_selectItemCheckBox.Length; i++)
									{
										if (!this.m_selectItemCheckBox[i].m_check || this.m_selectItemCheckBox[i].disable)
										{
											continue;
										}
                                        idList.addElement(this.m_selectItemCheckBox[i].m_itemDataSet.lItemId);
                                    }
									this.m_sendMessage.clientBoostItemUsedAtOnceNotify(
									this.m_iGDS.m_nowTargetGroup,
										this.m_iGDS.m_nowTargetId,
										idList);
								}
								this.closeLayer();
								break;
						}
					}
					else
					{
						// These cases run when the dialog closes with a choice other than index 0.
						switch (this.m_menuId)
						{
							// 確認画面No.
							case 517:
								// Confirmation 517 still sends the status-info command with the
								// category's low byte. As with the index-0 path, a failed send
								// returns before leaving the menu.
								if (this.m_selItemDataSet != null)
								{
									int equip = this.m_categoryList[this.m_selCategory].m_category & 0xff;
									int sendIndex = this.m_iGDS.generateItemCommandReqNo();
									if (!this.m_sendMessage.clientItemCommandNotify((int) pb.Command.CLIENTITEMCOMMANDNOTIFY_COMMAND_ID_STATUS_INFO, this.m_selItemDataSet.lItemId, equip, 0, sendIndex))
									{
										return this.m_bOpenFlag;
									}
									this.m_iGDS.setSendedItemCommandReqNo(sendIndex);
								}
								this.returnCategoryWindow(true);
								this.makeWindow(-1);
								break;
							// Menus 3012, 3014 and 3030 take no action, so the current window is
							// left as it is.
							case 3012:
							case 3014:
								break;
							case 3030:
								break;
							default:
								// Any other menu backs out, to the category menu under open param
								// 2, or through makeWindow(-1) otherwise.
								if (this.m_openParam == 2)
								{
									this.m_menuId = MID_CATEGORY_ITEM;
								}
								else
								{
									this.makeWindow(-1);
								}
								break;
						}
					}
				}
			}
			else
			{
				// The equip screen and the dress-up screen below share one pattern. When button
				// 12's hitCheck reports 4, the window closes and opens the item vendor. Otherwise
				// the screen's own handler runs. Close button 1 returns to the item category with
				// the slide position reset, and close button 0 closes the window without returning
				// to the menu.
				if (this.m_menuId == MID_CATEGORY_EQUIP2)
				{
					if (this.m_menuData != null)
					{
                        if(this.m_itemButton[12].hitCheck() == 4)
                        {
                            this.closeLayer();
							this.m_iGDS.openItemVendorWindow();
							return true;
                        }

                        this.procEquip2();
                    }

					if (this.m_itemClose[1].pushCheck())
					{
						this.m_SlidePos.posSet(this.m_itemCase, 0);
						this.makeWindow(MID_CATEGORY_ITEM);
					}
					else if (this.m_itemClose[0].pushCheck())
					{
						this.m_isReturnMenu = false;
						this.m_bOpenFlag = false;
					}
					return this.m_bOpenFlag;
				}
				// ダブ
				else if (this.m_menuId == MID_CATEGORY_DRESSUP)
				{
					if (this.m_menuData != null)
					{
                        if(this.m_itemButton[12].hitCheck() == 4)
                        {
                            this.closeLayer();
							this.m_iGDS.openItemVendorWindow();
							return true;
                        }

						this.procDressUp();
					}

					if (this.m_itemClose[1].pushCheck())
					{
						this.m_SlidePos.posSet(this.m_itemCase, 0);
						this.makeWindow(MID_CATEGORY_ITEM);
					}
					else if (this.m_itemClose[0].pushCheck())
					{
						this.m_isReturnMenu = false;
						this.m_bOpenFlag = false;
					}
					return this.m_bOpenFlag;
				}

				if (this.m_openParam == 2)
				{
					// Under open param 2, these list screens depend on itemTouchPlay. When it
					// reports false, so does this method.
					if (this.m_menuId == MID_CTG_ITEM_LIST || this.m_menuId == MID_CATEGORY_ITEM || this.m_menuId == MID_CTG_BOOST_ITEM_SELECT)
					{
						if (this.m_menuData != null && !this.itemTouchPlay(mkeyInp))
						{
							return false;
						}
					}
				}
				else if (this.m_openParam == 6)
				{
					// Open param 6 is the standalone separation flow. Close button 0 leaves it
					// entirely after resetting the simple window's return work.
					if (this.m_itemClose[0].pushCheck())
					{
						this.m_isReturnMenu = false;
						this.m_iGDS.m_itemSimpleWindow.resetReturnWork();
						return false;
					}
					if (m_menuId == MID_CTG_DU_SEP_ITEM_SELECT_SP)
					{
						if (this.m_itemClose[1].pushCheck())
						{
							// In item case 4 the back button only steps back to case 1. From any
							// other case it leaves with m_isReturnMenu set.
							if (this.m_itemCase != 4)
							{
								this.m_isReturnMenu = true;
								return false;
							}
							else
							{
								this.m_itemCase = 1;
							}
						}

						if (this.m_menuData != null)
						{
							this.itemTouchPlay(mkeyInp);
						}
					}
					else if (m_menuId == MID_CTG_DU_SEP_ITEM_CONFIRM_SP)
					{
						this.confirmButtonPlay(mkeyInp);
						if (this.m_itemClose[1].pushCheck())
						{
							// Back from item case 8 moves to case 9. Otherwise, when the screen
							// was reached with a selected item number (not -1), the item window is
							// reopened with 2; without one, makeWindow(-1) is called.
							if (this.m_itemCase == 8)
							{
								this.m_itemCase = 9;
							}
							else
							{
								if (this.m_itemScreenSelectItemNum != -1)
								{
									this.closeLayer();
									this.m_iGDS.openItemWindow(2);
								}
								else
								{
									this.makeWindow(-1);
								}
								return this.m_bOpenFlag;
							}
						}

						if (this.buttonOK.isSelected())
						{
							this.buttonOK.reset();
							if (this.m_selItemDataSetDressUpCompSP1 == null)
							{
								this.makeWindow(-1);
								return this.m_bOpenFlag;
							}
							// Separation goes ahead when fusing is free or at least one separation
							// kit is owned. The success message is prepared before the command is
							// sent.
							if (this.m_iGDS.isFuseFree() || 0 < this.m_iGDS.getItemDressUpSepKitCountTotal())
							{
								this.m_stDressUpOKMessage = belmelin.Utilwl3d.replaceString(util.Util.getGameMessage(884), "<ITEM_NAME1>", this.m_selItemDataSetDressUpCompSP1.getName());
								this.m_stDressUpOKMessage = belmelin.Utilwl3d.replaceString(this.m_stDressUpOKMessage, "<ITEM_NAME2>", this.m_selItemDataSetDressUpCompSP1.getDressUpItemName());
								this.m_sendMessage.clientItemDressUpCommandNotify(ITEM_DRESS_UP_COMMAND_ID_SEP, this.m_selItemDataSetDressUpCompSP1.lItemId, 0);
								this.waitDressUpCommandResult();
							}
							else
							{
								// With no kit and every slot used (for example 40 of 40), only a
								// one-button notice is shown and mode 5 makes its confirmation
								// abort. With free slots, a go-to-shop prompt defaults to index 1,
								// and mode 7 makes index 0 open the vendor.
								if (this.m_iGDS.getItemUsedSlotNum() >= this.m_iGDS.getItemSlotMax())
								{
									this.m_msInfoDialog.Clear(global::GuiSmallDialog.InfoParam.SYSTEM);
									this.m_msInfoDialog.SetXY(36, 80);
									this.m_msInfoDialog.SetSize(ITEMSUB_DIALOG_Y, 78);
									this.m_msInfoDialog.SetCustomSelect(true);
									this.m_msInfoDialog.SetButtonNum(1);
									this.m_msInfoDialog.SetButtonText(0, util.Util.getGameMessage(885));
									this.m_msInfoDialog.SetSelectIndex(0);
									wrap.String str = util.Util.getGameMessage(886);
									this.m_msInfoDialog.SetString(str);
									this.m_msInfoDialog.SetCalcSize(str, 0, 0);
									this.m_msInfoDialog.SetScreenCenterPos_Default(0, 0);
									this.m_msInfoDialog.Open();
									this.m_dressUpMode = 5;
								}
								else
								{
									wrap.String str = this.makeGotoShopMessage(false);

									this.m_msInfoDialog.Clear(global::GuiSmallDialog.InfoParam.SYSTEM);
									this.dialogPosSet(this.m_msInfoDialog, 320, 260);
									this.m_msInfoDialog.SetCustomSelect(true);
									this.m_msInfoDialog.SetSelectIndex(1);
									this.m_msInfoDialog.SetString(str);
									this.m_msInfoDialog.Open();
									this.m_dressUpMode = 7;
								}
							}
						}

						if (this.buttonNG.isSelected())
						{
							// Cancel behaves like the back button: it reopens the item window when
							// a selected item number exists, and otherwise resets the button and
							// calls makeWindow(-1).
							if (this.m_itemScreenSelectItemNum != -1)
							{
								this.closeLayer();
								this.m_iGDS.openItemWindow(2);
								return this.m_bOpenFlag;
							}
							else
							{
								this.buttonNG.reset();
								this.makeWindow(-1);
							}
						}
					}
				}
				else if (this.m_openParam == 5)
				{
					// Open param 5 is the standalone combination flow and follows the same exit
					// rules as the separation flow above.
					if (this.m_itemClose[0].pushCheck())
					{
						this.m_isReturnMenu = false;
						this.m_iGDS.m_itemSimpleWindow.resetReturnWork();
						return false;
					}
					if (this.m_menuId == MID_CTG_DU_COMP_ITEM_SELECT_SP)
					{
						if (this.m_itemClose[1].pushCheck())
						{
							if (this.m_itemCase != 4)
							{
								this.m_isReturnMenu = true;
								return false;
							}
							else
							{
								this.m_itemCase = 1;
							}
						}
						if (this.m_menuData != null)
						{
							this.itemTouchPlay(mkeyInp);
						}
					}
					else if (this.m_menuId == MID_CTG_DU_COMP_ITEM_SELECT2_SP)
					{
						if (this.m_itemClose[1].pushCheck())
						{
							// In item case 6 the back button steps back to case 5. Otherwise it
							// leaves the second selection screen through makeWindow(-1).
							if (this.m_itemCase != 6)
							{
								this.makeWindow(-1);
								return this.m_bOpenFlag;
							}
							else
							{
								this.m_itemCase = 5;
							}
						}
						if (this.m_menuData != null)
						{
							this.itemTouchPlay(mkeyInp);
						}
					}
					else if (this.m_menuId == MID_CTG_DU_COMP_ITEM_CONFIRM_SP)
					{
						this.confirmButtonPlay(mkeyInp);
						// 下パン選択ボタン
						if (this.m_itemButton[5].hitCheck() == 4)
						{
							// The lower slot button opens the category list when nothing is chosen
							// yet. If an item is already chosen, it jumps straight to the list of
							// that item's category.
							if (this.m_selItemDataSetDressUpCompSP1 == null)
							{
								this.makeWindow(MID_CTG_DU_COMP_ITEM_CATEGORY_B);
							}
							else
							{
								this.m_compCategory = this.compItemCategoryGet(this.m_selItemDataSetDressUpCompSP1);
								this.makeWindow(MID_CTG_DU_COMP_ITEM_LIST_B);
							}
							return this.m_bOpenFlag;
						}
						// 上パン選択ボタン
						else if (this.m_itemButton[6].hitCheck() == 4)
						{
							if (this.m_selItemDataSetDressUpCompSP2 == null)
							{
								this.makeWindow(MID_CTG_DU_COMP_ITEM_CATEGORY_M);
							}
							else
							{
								this.m_compCategory = this.compItemCategoryGet(this.m_selItemDataSetDressUpCompSP2);
								this.makeWindow(MID_CTG_DU_COMP_ITEM_LIST_M);
							}
							return this.m_bOpenFlag;
						}
						// キャンセルボタン
						else if (this.m_itemClose[1].pushCheck())
						{
							if (this.m_itemScreenSelectItemNum != -1)
							{
								this.closeLayer();
								this.m_iGDS.openItemWindow(2);
								return true;
							}
							else
							{
								this.m_isReturnMenu = true;
								return false;
							}
						}
						// OKボタン(パンツ合成処理実行)
						else if (this.m_selItemDataSetDressUpCompSP1 != null && this.m_selItemDataSetDressUpCompSP2 != null && buttonOK.isSelected())
						{
							this.buttonOK.reset();
							if (this.m_iGDS.isFuseFree() || 0 < this.m_iGDS.getItemDressUpCompKitCountTotal())
							{
								this.m_sendMessage.clientItemDressUpCommandNotify(ITEM_DRESS_UP_COMMAND_ID_COMP, this.m_selItemDataSetDressUpCompSP1.lItemId, this.m_selItemDataSetDressUpCompSP2.lItemId);
								if (this.m_compAndEquipMode == 1) this.m_compAndEquipMode = 2;
								this.m_stDressUpOKMessage = belmelin.Utilwl3d.replaceString(util.Util.getGameMessage(887), "<ITEM_NAME1>", this.m_selItemDataSetDressUpCompSP1.getName());
								this.m_stDressUpOKMessage = belmelin.Utilwl3d.replaceString(this.m_stDressUpOKMessage, "<ITEM_NAME2>", m_selItemDataSetDressUpCompSP2.getName());
								this.waitDressUpCommandResult();
							}
							else
							{
								wrap.String str = this.makeGotoShopMessage(true);
								this.m_msInfoDialog.Clear(global::GuiSmallDialog.InfoParam.SYSTEM);
								this.m_msInfoDialog.SetCustomSelect(true);
								this.m_msInfoDialog.SetSelectIndex(1);
								this.m_msInfoDialog.SetString(str);
								this.m_msInfoDialog.SetCenteringMode(true);
								this.m_msInfoDialog.SetCalcSize(null, 0, 0);
								this.m_msInfoDialog.setCenterPos();
								this.m_msInfoDialog.Open();
								this.m_dressUpMode = 6;
							}
						}
						// キャンセルボタン
						if (this.buttonNG.isSelected())
						{
							this.buttonNG.reset();
							// Cancel takes two steps when slots are filled. The first press clears
							// both selections, and a press with both slots empty leaves the screen
							// the same way the back button does.
							if (this.m_selItemDataSetDressUpCompSP1 == null && this.m_selItemDataSetDressUpCompSP2 == null)
							{
								if (this.m_itemScreenSelectItemNum != -1)
								{
									this.closeLayer();
									this.m_iGDS.openItemWindow(2);
									return true;
								}
								else
								{
									this.m_isReturnMenu = true;
									return false;
								}
							}
							else
							{
								this.m_selItemDataSetDressUpCompSP1 = null;
								this.m_selItemDataSetDressUpCompSP2 = null;
							}
						}
					}
					// 上下・・カテゴリ画面
					// 下パン * 上パン * アイテムリスト * 上下アイテムリスト *
					else if (
						this.m_menuId == MID_CTG_DU_COMP_ITEM_CATEGORY_B
						|| this.m_menuId == MID_CTG_DU_COMP_ITEM_CATEGORY_M
						|| this.m_menuId == MID_CTG_DU_COMP_ITEM_LIST_B
						|| this.m_menuId == MID_CTG_DU_COMP_ITEM_LIST_M
						)
					{
						if (this.m_menuData != null)
						{
							// Category and list screens delegate to compPlay for the current menu.
							// Back resets the slide position and calls makeWindow(-1).
							this.compPlay(this.m_menuId);
						}
						if (this.m_itemClose[1].pushCheck())
						{
							this.m_SlidePos.posSet(this.m_itemCase, 0);
							this.makeWindow(-1);
						}
						return this.m_bOpenFlag;
					}
					// 上下・・効果説明画面
					else if (this.m_menuId == MID_CTG_DU_COMP_ITEM_INFO_B
						  || this.m_menuId == MID_CTG_DU_COMP_ITEM_INFO_M
						  )
					{
						if (this.m_categoryItemList != null)
						{
							// The info screens delegate to compInfoPlay only when a category item
							// list exists.
							this.compInfoPlay(this.m_menuId);
						}
						if (this.m_itemClose[1].pushCheck())
						{
							this.makeWindow(-1);
						}
						return this.m_bOpenFlag;
					}
				} else
				{
					// A non-empty menu stack means a submenu is showing. Soft key 2 exits, and
					// also clears the equip-combine state when the current row leads to combine
					// selection. Soft key 1 calls makeWindow(-1).
					if (this.m_menuStack.size() > 0)
					{
						if (this.m_iGDS.checkAndSet_SoftKey2(mkeyInp, 2))
						{
							if(this.m_compAndEquipMode != 0 && this.m_menuData[this.m_menuPos].m_execId == MID_CTG_DU_COMP_ITEM_SELECT)
							{
							    this.m_compAndEquipMode = 0;
							    this.m_itemListIndexListSelIdx = -1;
							    this.m_targetItemSelIdx = -1;
							}
							this.m_isReturnMenu = false;
							return false;
						}
						if (this.m_iGDS.checkAndSet_SoftKey1(mkeyInp, 1))
						{
							this.makeWindow(-1);
							return this.m_bOpenFlag;
						}
					}
					else
					{
						// At the top level, soft key 1 exits. Under open param 3, soft key 2 sends
						// an action command and sets m_isOpenSS.
						if (this.m_iGDS.checkAndSet_SoftKey1(mkeyInp, 2))
						{
							this.m_isReturnMenu = false;
							return false;
						}
						if (this.m_openParam == 3 && this.m_iGDS.checkAndSet_SoftKey2(mkeyInp, 34))
						{
							this.m_sendMessage.clientActionCommandNotify(this.m_iGDS.m_myPos, this.m_iGDS.getJumpCounter(), 537920256, 0, 0, new wrap.String("ss from equip") );
							this.m_isOpenSS = true;
							return this.m_bOpenFlag;
						}
					}
					if (this.m_menuData != null)
					{
						if (m_dispMenu)
						{
							// Key 20 triggers an enabled row. Delivery-box rows and category 1024
							// open other windows. For other rows, the item index is stored for
							// selection rows before the row's exec id is acted on.
							if (mkeyInp.oneCheckKey(20) && this.m_menuData[this.m_menuPos].m_enable)
							{
								if (this.m_menuData[this.m_menuPos].m_category == DELIVERYBOX_CATEGORY)
								{
									this.m_iGDS.openDeliveryBoxWindow();
								}
								else if (this.m_menuData[this.m_menuPos].m_category == 1024)
								{
									this.setIntactMode(true);
									this.m_iGDS.openRepairWindowFromItemWindow();
								}
								else
								{
									var execId = this.m_menuData[this.m_menuPos].m_execId;
									if (execId == MID_CTG_ITEM_SELECT)
									{
										this.m_itemListIndexListSelIdx = this.m_iGDS.indexOfItemDataSet(this.m_menuData[this.m_menuPos].m_lItemId);
									}
									else if (execId == MID_CTG_DU_COMP_ITEM_SELECT)
									{
										this.m_targetItemSelIdx = this.m_iGDS.indexOfItemDataSet(this.m_menuData[this.m_menuPos].m_lItemId);
									}

									// The repair exec id opens the repair window on the selected
									// item, and only if one is selected. Every other exec id
									// builds its window.
									if (execId == MID_CTG_ITEM_REPAIR_DIALOG) // refresh処理(リペア)
									{
										if (this.m_selItemDataSet != null)
										{
											this.setIntactMode(true);
											this.m_iGDS.openRepairWindowFromItemWindow();
											this.m_iGDS.selectRepairWindowItem(this.m_selItemDataSet);
										}
									}
									else
									{
										this.makeWindow(execId);              // Window 生成
									}
								}
							}
							else if (mkeyInp.repeatCheckKey(0))
							{
								// With nothing selected, moving starts from the last visible row.
								// For example, with top 4, 5 visible rows and 9 entries, the
								// position becomes 8, then 9, which wraps to 0, or stays at 8 on
								// the details menu, where the ends clamp instead of wrapping.
								if (this.m_noSelect)
								{
									this.m_menuPos = this.m_dispTopPos + this.m_dispNumMax - 1;
									if (this.m_menuPos >= this.m_menuData.Length) this.m_menuPos = m_menuData.Length - 1;
								}
								if (++this.m_menuPos >= this.m_menuData.Length)
								{
									if (this.m_menuId == MID_CTG_ITEM_DETAILS)
									{
										this.m_menuPos = this.m_menuData.Length - 1;
									}
									else
									{
										this.m_menuPos = 0;
									}
								}
								this.adjustDispTopPos();
								this.onMenuChanged();
							}
							else if (mkeyInp.repeatCheckKey(3))
							{
								// Key 3 moves the other way, starting from the top visible row
								// when nothing is selected. Below 0 it wraps to the last entry,
								// except on the details menu, which stops at 0.
								if (this.m_noSelect)
								{
									this.m_menuPos = this.m_dispTopPos;
								}
								if (--this.m_menuPos < 0)
								{
									if (this.m_menuId == MID_CTG_ITEM_DETAILS)
									{
										this.m_menuPos = 0;
									}
									else
									{
										this.m_menuPos = this.m_menuData.Length - 1;
									}
								}
								this.adjustDispTopPos();
								this.onMenuChanged();
							}
						}
						// Under open param 3, key 10 toggles the menu. Camera control runs every
						// frame, even while the menu is hidden.
						if (this.m_openParam == 3)
						{
							if (mkeyInp.oneCheckKey(10))
							{
								this.m_dispMenu = !this.m_dispMenu;
							}
							this.m_iGDS.cameraRoundControl(mkeyInp);
						}
					}
				}
			}
			// This point is reached when no earlier branch returned, including frames where the
			// info dialog is still open.
			return this.m_bOpenFlag;
		}
	} // class
} // ns

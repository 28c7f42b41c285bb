/*
 * Handles the decide buttons, left/right item slides and the maximum selectable quantity for the
 * item list dialog. Each frame, keyTouchDecido routes input to whichever dialog is open before
 * polling the decide buttons: sell warning, confirmation, quantity limit, then quantity selection.
 * It returns -1 while nothing is confirmed. getNumSelectMaxCnt derives the quantity limit per list
 * mode from slot counts and stack limits. For delivery and storage transfers, it also trial-checks
 * the candidate by marking the row's checkbox and then clearing it. Slides move m_listPos with
 * wraparound and refresh the try-on equipment shown on the character model.
 */
using misaRex;
using eko3DEngine;
using util;
using belmelin;
using wrap;

namespace drawLib
{
	// アイテム一覧・アイテム入出庫ウィンドウ
	public partial class UI_ItemListDialog
	{
		/// <summary>
		/// 購入・売却・配送の可能数の取得
		/// </summary>
		/// <returns></returns>
        int getNumSelectMaxCnt()
        {
            int defaultNum = 1;
			
			if (isDeliveryMode()) {
				// 取り出し
				ItemDataSet tI = getSelItemData();
				// In mode 5 the row at m_listPos is used instead of the current selection data.
				if(m_nListMode == 5)//共有倉庫から取り出し
					tI = getSelectItem(m_listPos);
				if (tI == null)
				{
					return 0;
				}
				// Total units available; for example, 3 items with a stack count of 10 give 30.
				defaultNum = tI.getItemNum() * tI.getStackCnt();
				bool bStackItem	= (tI.getMaxStackCnt() > 1);
                if (bStackItem)
				{
					// スタック可能
					if (defaultNum > tI.getMaxStackCnt())	defaultNum = tI.getMaxStackCnt();
					// 個数チェック
					int	nHaveSameItemNum = getHaveStackItemNum(tI.nItemSrcId);	// 所持数(スタック数)
					// A negative held count falls back to a free-slot check instead of the
					// per-stack room check. With no free player slot, nothing can be taken out.
					if(nHaveSameItemNum<0)
					{
						if (m_iGDS.m_itemList == null)
						{
							defaultNum = 0;
						}
						else
						{ 
							if (m_iGDS.getItemSlotMax() - m_iGDS.getItemUsedSlotNum() <= 0) {
								// 所持品エラー
								defaultNum = 0;
							}

							if (tI.nStackCnt > 1) { // スタック数
								// 容量に応じた限界値を計算
								defaultNum /= tI.nStackCnt;
							}
						}
					}
					else
					{
						// Room left in the player's existing stack: a max of 99 with 80 held
						// allows 19. With nStackCnt 10, the integer division then gives 1.
						int nLimitNum = tI.getMaxStackCnt() - nHaveSameItemNum;
						if (defaultNum > nLimitNum) {
							defaultNum = nLimitNum;
						}
						if (tI.nStackCnt > 1) { // スタック数
							// 容量に応じた限界値を計算
							defaultNum /= tI.nStackCnt;
						}
					}
                }
				else
				{
					if (m_iGDS.m_itemList == null)
					{
						defaultNum = 0;
					}
					else
					{
						// Non-stackable items take one slot each, so the count is capped at the
						// player's free slots.
						int n = m_iGDS.getItemSlotMax() - m_iGDS.getItemUsedSlotNum();
						if (defaultNum > n) {
							defaultNum = n;
						}
					}
				}

				// Trial check. The row is marked with the candidate count (as the stack count for
				// stackable items, as the item count otherwise), checkReceipt runs, and the mark
				// is cleared again so no selection is left behind.
				if (m_nListMode == 5 && defaultNum > 0)//取り出す場合はcheckReceiptで限界値を算出
				{
					if(bStackItem)
						changeSellCheckBox(m_listPos, true, defaultNum, 1, bStackItem);
					else
						changeSellCheckBox(m_listPos, true, 1, defaultNum, bStackItem);

					int cnt = 0;
					int err = checkReceipt(ref cnt);
					changeSellCheckBox(m_listPos, false, 0, 0, false);
					if (err != 0) {
						// On -2, the second checkReceipt call reads the total limit into cnt,
						// falling back to 0 if it also fails. On -4 the limit becomes the player's
						// stack count divided per stack, on -3 it is 0, and any other error yields
						// -1.
						if (err == -2) { // 品数オーバー
							if (checkReceipt(ref cnt) != 0) cnt = 0;	//総売却数限界値取得
							defaultNum = cnt;
						} else if (err == -4) { // スタック数オーバー
							// 所持スタック数
							defaultNum = countPlayerStackCnt(tI.getItemSrcId());
							// スタック数に応じた取り出し可能値を計算
							if (tI.nStackCnt > 1) { // スタック数
								defaultNum /= tI.nStackCnt;
							}
						} else if (err == -3) { // 空き無しエラー
							defaultNum = 0;
						} else if (err == -5) { // スタックのある引換券の特例
							defaultNum = -1;
						} else { // エラー
							defaultNum = -1;
						}
					}
				}
			} else if (m_nListMode == 9) { // プレゼント
				// Mode 9 (present) offers up to the selected stack count.
				defaultNum = getSelItemData().getStackCnt();
			} else if (m_nListMode == 11) { // 鑑定
				bool bStackItem	= (getSelItemData().getMaxStackCnt() > 1);
				// Mode 11: stackable items offer their stack count, others their item count.
				if (bStackItem)
				{
					// スタック可能
					defaultNum = getSelItemData().getStackCnt();
				}
				else
				{
					// スタック不可
					defaultNum = getSelItemData().getItemNum();
				}
			} else if (m_nListMode == 7 || m_nListMode == UI_ItemListDialog.LIST_MODE_SHARED_STORAGE_IN || m_nListMode == UI_ItemListDialog.LIST_MODE_STORAGE_FOR_DRESSUP_IN) { // 倉庫入庫、共有倉庫入庫
				ItemDataSet data = getSelItemData();
				if (isBulkMode()) {
					data = getSelectItem(m_listPos);
				}

				if (data == null) {
					return 0;
				}

				// Starts from the free destination slots. For stackable items this is replaced by
				// the stack count. Non-stackable items are capped by their item count: 4 free
				// slots with 6 items gives 4.
				defaultNum = getStorageItemSlotMax() - getStorageItemUsedSlotNum();

				bool bStackItem	= (data.getMaxStackCnt() > 1);
				if (bStackItem) {
					// スタック可能
					defaultNum = data.getStackCnt();
					changeSellCheckBox(m_listPos, true, defaultNum, 1, bStackItem);
				} else {
					// スタック不可
					if (defaultNum == 0) {
						// With no free storage slot the result is 0, and the trial check is not
						// run.
						return defaultNum;
					}

					if (defaultNum > data.getItemNum()) {
						defaultNum = data.getItemNum();
					}
					changeSellCheckBox(m_listPos, true, 1, defaultNum, bStackItem);
				}

				// Same trial pattern as the mode 5 branch, but via checkStorageIn. Here -1 means
				// the count is over, -3 means the stack is over and -2 means capacity, so the
				// codes differ from checkReceipt's.
				int cnt = 0;
				int err = checkStorageIn(ref cnt);
				changeSellCheckBox(m_listPos, false, 0, 0, false);

				// エラー判定
				if (err != 0) {
					if (err == -1) { // 個数オーバー
						// The second call fetches the total addable count; if it also fails, the
						// result is 0.
						if (checkStorageIn(ref cnt) != 0) { // 総追加限界値取得
							cnt = 0;
						}
						defaultNum = cnt;
					} else if (err == -3) { // スタック数オーバー
						// 所持スタック数
						defaultNum = countStorageStackCnt(data.getItemSrcId());
					} else if (err == -2) { // 容量不足
						defaultNum = 0;
					} else { // エラー
						defaultNum = -1;
					}
				}
			} else if (m_nListMode == 6 || m_nListMode == UI_ItemListDialog.LIST_MODE_SHARED_STORAGE_OUT || m_nListMode == 16) { // 倉庫出庫、共有倉庫出庫
				ItemDataSet data = getSelItemData();
				if (isBulkMode()) {
					data = getSelectItem(m_listPos);
				}

				if (data == null) {
					return 0;
				}

				// Mirror of the storage-in branch: measured against the player's free slots and
				// checked with checkStorageOut, with the same error mapping.
				defaultNum = getPlayerItemSlotMax() - getPlayerItemUsedSlotNum();

				bool bStackItem	= (data.getMaxStackCnt() > 1);
				if (bStackItem) {
					// スタック可能
					defaultNum = data.getStackCnt();
					changeSellCheckBox(m_listPos, true, defaultNum, 1, bStackItem);
				} else {
					// スタック不可
					if (defaultNum == 0) {
						return defaultNum;
					}

					if (defaultNum > data.getItemNum()) {
						defaultNum = data.getItemNum();
					}
					changeSellCheckBox(m_listPos, true, 1, defaultNum, bStackItem);
				}

				int cnt = 0;
				int err = checkStorageOut(ref cnt);
				changeSellCheckBox(m_listPos, false, 0, 0, false);

				// エラー判定
				if (err != 0) {
					if (err == -1) { // 個数オーバー
						if (checkStorageOut(ref cnt) != 0) { // 総追加限界値取得
							cnt = 0;
						}
						defaultNum = cnt;
					} else if (err == -3) { // スタック数オーバー
						// 所持スタック数
						defaultNum = countPlayerStackCnt(data.getItemSrcId());
					} else if (err == -2) { // 容量不足
						defaultNum = 0;
					} else { // エラー
						defaultNum = -1;
					}
				}
			}
			else if (isBuyListMode()) {
				// 購入
				defaultNum = getSelItemData().getMaxStackCnt();
				// Purchases start from the maximum stack size, then are limited by held stock or
				// free slots.
				if (getSelItemData().getMaxStackCnt() > 1) {
					// スタック可能
					if(defaultNum>getSelItemData().getMaxStackCnt())	defaultNum = getSelItemData().getMaxStackCnt();
					// 個数チェック
					int	nHaveSameItemNum = getHaveStackItemNum(getSelItemData().nItemSrcId);	// 所持数(スタック数)
					// For a negative held count, the full stack is allowed only when the player
					// has a free slot. Otherwise the limit is the room left in the held stack: a
					// max of 99 with 95 held gives 4.
					if(nHaveSameItemNum<0)
					{
						if (m_iGDS.m_itemList == null) {
							defaultNum = 0;
						} else {
							if (m_iGDS.getItemSlotMax() - m_iGDS.getItemUsedSlotNum() <= 0) {
								// 所持品エラー
								defaultNum = 0;
							}
						}
					}
					else
					{
						int nLimitNum = getSelItemData().getMaxStackCnt() - nHaveSameItemNum;
						if(defaultNum>nLimitNum)	defaultNum = nLimitNum;
					}
				} else {
					// スタック不可
					if (m_iGDS.m_itemList == null) {
						defaultNum = 0;
					} else {
						// Non-stackable purchases are limited to free slots, one per item.
						defaultNum = m_iGDS.getItemSlotMax() - m_iGDS.getItemUsedSlotNum();
					}
				}

				if(10 == m_nListMode)//スタック数１あたりになおす
				{
					// Converts to per-stack units by integer division: 99 with a stack count of 5
					// gives 19.
					defaultNum = defaultNum / getSelItemData().getStackCnt();
				}
			}
			else {
				// 売却
				defaultNum = getSelItemData().getMaxStackCnt();
			}

			// Whatever branch ran above, sell list modes end up offering stack count × item
			// number, for example 10 × 3 = 30.
			if (isListModeSell()) {
				defaultNum = getSelItemData().getStackCnt() * getSelItemData().getItemNum();
			}

            return defaultNum;
        }

        /***************************************/
        // 選択用の機能をここに実装 ----------------
        // 決定ボタンの動作
        public int keyTouchDecido(MultiKeyInput mkeyInput)
        {
            // Dialogs are handled from the top down. Each open dialog consumes the frame by
            // returning -1, so the buttons below never react while a dialog is up.
            if ((m_itemSellWarnDialog != null) && m_itemSellWarnDialog.IsOpen())
            {
                m_itemSellWarnDialog.KeyInput(mkeyInput);

                // Choice 0 of the warning continues to the normal sell confirmation, opened as
                // dialog kind 2. The item dialog branch below handles that dialog from the next
                // frame.
                if (!m_itemSellWarnDialog.IsOpen() && (m_itemSellWarnDialog.GetSelectIndex() == 0))
                {
                    if ((m_iGDS != null) && (m_iGDS.m_ItemWindow != null))
                    {
                        String message = m_iGDS.m_ItemWindow.getItemSellMessage(getSelItemData(), m_selectNum);

                        if ((message != null) && (message.Length() > 0))
                        {
                            itemDialogOpen(2, message);
                        }
                    }
                }

                return -1;
            }

            if (m_itemDialog != null && m_itemDialog.IsOpen())
            {
                m_itemDialog.KeyInput(mkeyInput);//購入

                if (!m_itemDialog.IsOpen())
                {
                    // Choice 0 confirms: m_selectPos becomes 1 and m_selectNumDialog is returned.
                    // Any other choice ends input with -1.
                    if (m_itemDialog.GetSelectIndex() == 0)
                    {
                        m_selectPos = 1;
                        return m_selectNumDialog;
                    }
                    else
                        return -1;	//キャンセルで入力が終わったものとする
                }

                return -1;
            }

            // 左右スライド
            if (m_itemPhase != 1 && m_itemPhase != 2 && m_itemPhase != 3 && m_itemPhase != 4)
                keyRLslideTouch();

            // 数制限ダイアログの動作
            if (limitDialogPlay(mkeyInput))
            {
                return -1;
            }

            // 数量選択ダイアログの動作
            if (m_numSelectDialog.isOpen())
            {
                m_numSelectDialog.keyInput();
                if (!m_numSelectDialog.isOpen())
                {
                    // Result 1 is OK: the chosen value becomes m_selectNum. buttonDecisionPlay
                    // then either decides at once, which returns m_selectNumDialog, or opens a
                    // confirmation and leaves -1.
                    if (m_numSelectDialog.getResult() == 1)
                    {
                        // OKボタンならば
                        m_selectNum = m_numSelectDialog.getNowValue();
                        if (buttonDecisionPlay(2))//OKならもう一度確認
                        {
                            return m_selectNumDialog;
                        }
                    }

                    return -1;
                }
            }

            // Seven decide buttons are polled. If an earlier button opens the quantity dialog in
            // this loop, the remaining buttons are skipped for this frame without calling
            // hitCheck.
            for (int i = 0; i < 7; i++)
            {
                if (m_numSelectDialog.isOpen())
                    continue;
                int touchPos = m_buttonDecide[i].hitCheck();

                // 4 has the same value as TouchRect.HIT_RELEASE, a release inside the button.
                if (touchPos == 4)
                { // キーが押された
                    if (m_itemPhase == 0)
                    {
                        // In phase 0 only button 2 acts. The breaks inside it leave the switch,
                        // not the for loop.
                        switch (i)  //押したボタン
                        {
                            case 2:
                                // Delivery beyond the limit shows an error instead of proceeding.
                                // Message 1509, with the item name and max stack, is used when the
                                // player already holds that stackable item; otherwise 1508 is
                                // used.
                                if (isDeliveryMode() && itemLimitDeliCheck())
                                {
                                    if (getSelectItem().getMaxStackCnt() > 1 && getHaveStackItemNum(getSelectItem().getItemSrcId()) > 0)//持ち物にあったら
                                    {
                                        String message = Util.getGameMessage(1509); // 配送品上限エラー
                                        message = Utilwl3d.replaceString(message, "<ITEM>", getSelectItem().getName());
                                        message = Utilwl3d.replaceString(message, "<MAX>", "" + getSelectItem().getMaxStackCnt());
                                        limitDialogSet(message);
                                    }
                                    else //持ち物になかったら
                                    {
                                        String message = Util.getGameMessage(1508); // 配送品上限エラー
                                        limitDialogSet(message);
                                    }
                                }
                                else
                                {
                                    m_selectNum = 1;

                                    // Mode 12 decides at once with quantity 1, without any
                                    // confirmation dialog.
                                    if (m_nListMode == 12)
                                    {
                                        setDecide(true, 0);
                                        m_bActiveFlag = false;
                                        return m_selectNumDialog;
                                    }
                                    else if (m_nListMode == 9)
                                    {
                                        // Modes 9 and 11 open the quantity dialog only when more
                                        // than one can be chosen. Otherwise they fall through to
                                        // buttonDecisionPlay with quantity 1.
                                        if (isStackSet())
                                        {
                                            if (getSelItemData().getStackCnt() > 1 ||
                                                (isDeliveryMode() && getSelItemData().getItemNum() > 1))
                                            {
                                                m_numSelectDialog.open(
                                                    1, 1, getNumSelectMaxCnt(), UI_NumSelectDialog.VALUE_TYPE.NUM_ITEM, getSelItemData().getItemId());
                                                break;
                                            }
                                        }
                                    }
                                    else if (m_nListMode == 11)
                                    {
                                        if (isStackSet())
                                        {
                                            if (getSelItemData().getStackCnt() > 1 ||
                                                getSelItemData().getItemNum() > 1)
                                            {
                                                m_numSelectDialog.open(
                                                    1, 1, getNumSelectMaxCnt(), UI_NumSelectDialog.VALUE_TYPE.NUM_ITEM, getSelItemData().getItemId());
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (isBuyListMode())
                                        {
                                            int cnt = getNumSelectMaxCnt();
                                            // A zero maximum means there is no room. Error 488,
                                            // naming the item and its max stack, is shown when the
                                            // player already holds that stackable item; otherwise
                                            // 487 is shown. Buy modes never reach
                                            // buttonDecisionPlay from here.
                                            if (cnt == 0)
                                            {
                                                if (getSelectItem().getMaxStackCnt() > 1 && getHaveStackItemNum(getSelectItem().getItemSrcId()) > 0)
                                                {
                                                    // 所持数上限
                                                    String message = Util.getGameMessage(488); // 所持品上限エラー
                                                    message = Utilwl3d.replaceString(message, "<ITEM>", getSelectItem().getName());
                                                    message = Utilwl3d.replaceString(message, "<MAX>", "" + getSelectItem().getMaxStackCnt());
                                                    openErrDialog(message);
                                                }
                                                else
                                                {
                                                    openErrDialog(Util.getGameMessage(487)); // 所持品上限
                                                }
                                            }
                                            else
                                            {
                                                m_numSelectDialog.open(1, 1, cnt, UI_NumSelectDialog.VALUE_TYPE.NUM_ITEM, 0L);
                                            }
                                            break;
                                        }

                                        // Mode 13 does nothing on decide.
                                        if (m_nListMode == 13)
                                        {
                                            break;
                                        }

                                        // In mode 2, equipped items (on this or another class),
                                        // dress-up targets and locked items are refused with an
                                        // info message, checked in that order.
                                        if (m_nListMode == 2 && getSelectItem() != null)
                                        {
                                            if (getSelectItem().getEquipPoint() != 0 || getSelectItem().isOtherClassEquiped())
                                            {
                                                setInfoMessage(getSelectItem().getItemId(), Util.getGameMessage(933));
                                                break;
                                            }
                                        }

                                        if (m_nListMode == 2 && getSelectItem() != null && getSelectItem().isDressUpFlagTarget())
                                        {
                                            setInfoMessage(getSelectItem().getItemId(), Util.getGameMessage(932));
                                            break;
                                        }

                                        if (m_nListMode == 2 && getSelectItem() != null && getSelectItem().nLockState != 0)
                                        {
                                            setInfoMessage(getSelectItem().getItemId(), Util.getGameMessage(946));
                                            break;
                                        }

                                        // Items that can hold more than one open the quantity
                                        // dialog with the computed maximum. Others go straight to
                                        // buttonDecisionPlay with quantity 1.
                                        if (isStackSet())
                                        {
                                            if (getSelItemData().getMaxStackCnt() > 1 || getSelItemData().getItemNum() > 1) {
                                                if (m_itemPhase == 0)
                                                {
                                                    int cnt = getNumSelectMaxCnt();
                                                    m_numSelectDialog.open(1, 1, cnt, UI_NumSelectDialog.VALUE_TYPE.NUM_ITEM, getSelItemData().getItemId());
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // True only for flows that decide without a confirmation;
                                    // m_selectNumDialog is then returned at once.
                                    if (buttonDecisionPlay(2))//確認ダイアログ
                                        return m_selectNumDialog;
                                }
                                break;
                        }
                    }
                    else
                    {
                        switch (i)  //押したボタン
                        {
                            // Outside phase 0, button 3 returns its own index 3 with m_selectPos
                            // set to 1, and button 4 resets the phase to 0.
                            case 3:
                                m_selectPos = 1;
                                return i;
                            case 4:
                                m_itemPhase = 0;
                                break;
                        }
                    }
                }
            }

            return -1;
        }

        // アイテムリストの送りボタンの機能
        public void keyRLslideTouch()
        {
            // No sliding while the quantity or limit dialog is open, and none unless there is more
            // than one item.
            if (m_numSelectDialog.isOpen() || m_limitDialog.IsOpen())
                return;
            if (m_listDataNum > 1)
            {
                m_rlSlide.playRL(true); // スクロール開始処理

                float nMove;
                if ((nMove = m_rlSlide.moveGet()) != 0)
                {
                    // Flicks of 105 virtual-screen units or less in either direction are ignored.
                    // A rightward (positive) flick goes to the previous item, through slide 2 or
                    // keyTouchLeftScene.
                    if (nMove > 105f)
                    {
                        // 情報パネル操作中はスライドしない
                        if (m_itemInfoPanel == null || !m_itemInfoPanel.isPushing())
                        {
							// With window animation enabled, the window slide animation starts
							// instead of the selection changing directly.
							if(m_enableWindowAnimeSlide)
							{
	                            m_baseMenuWindow.setSlide(2);
	                            baseMenuWindowAnimPlay();
							}
							else 
							{
	                            keyTouchLeftScene();
							}
                        }
                    }
                    else if (nMove < -105f)
                    {
                        // 情報パネル操作中はスライドしない
                        if (m_itemInfoPanel == null || !m_itemInfoPanel.isPushing())
                        {
							if(m_enableWindowAnimeSlide)
							{
		                        m_baseMenuWindow.setSlide(1);
		                        baseMenuWindowAnimPlay();
							}
							else 
							{
		                        keyTouchRightScene();
							}
                        }
                    }
                    // Reset every time a nonzero move is read, so one flick triggers at most one
                    // slide, even when the info panel blocks it.
                    m_rlSlide.moveReset(); // スクロール終了処理
                }

                // The arrow buttons slide regardless of the info panel. The right arrow uses slide
                // 1, the same as a leftward flick.
                if (m_listSlider.touchArrowR())
                {
						if(m_enableWindowAnimeSlide)
						{
	                        m_baseMenuWindow.setSlide(1);
	                        baseMenuWindowAnimPlay();
						}
						else 
						{
		                    keyTouchRightScene();
						}
                }
                if (m_listSlider.touchArrowL())
                {
						if(m_enableWindowAnimeSlide)
						{
	                        m_baseMenuWindow.setSlide(2);
	                        baseMenuWindowAnimPlay();
						}
						else 
						{
		                    keyTouchLeftScene();
						}
                }
            }
        }

        // 決定系ボタンの動作
        private bool buttonDecisionPlay(int num)
        {
            // Returns true only when the caller should return m_selectNumDialog without a
            // confirmation, which happens in mode 11 and in mode 10 purchases. Every other path
            // opens a dialog and returns false.
            if (m_nListMode == 9)
            {
                String message = Util.getGameMessage(699);
                String itemName = getSelItemData().getName();
				bool bView = true;
                // Rings with a nonzero broken rate get the word from message 920 and the rate
                // appended to their name, for example " … 30%".
                if (getSelItemData().isRing() && (getSelItemData().nBrokenRate > 0))
                {//リングの場合
                    if(bView)//「指輪 00　％」
                        itemName += " " + Util.getGameMessage(920) + " " + getSelItemData().nBrokenRate + "%";
                    else//「00　％」
                        itemName += " " + getSelItemData().nBrokenRate + "%";
                }
                message = Utilwl3d.replaceString(message, "<NAME>", itemName);
                message = Utilwl3d.replaceString(message, "<NUM>", "" + m_selectNum);
                itemDialogOpen(num, message); // プレゼントしますか？
            }
            else if (m_nListMode == 11)
            {
                // Each call advances the phase. 0→1 stops if the item is equipped, 1→2 stops if it
                // is a dress-up target, and otherwise phase 4 is reached and the choice is
                // decided. An unequipped ordinary item goes 0→1→2→4 in a single call.
                if (m_itemPhase == 0)
                {
                    m_itemPhase = 1;
                    if (getSelItemData().getEquipPoint() != 0 )
                        return true;
                }
                if (m_itemPhase == 1)
                {
                    m_itemPhase = 2;
                   if( getSelItemData().isDressUpFlagTarget())
                        return true;
                }
                m_itemPhase = 4;
                setDecide(true, 0);
                m_bActiveFlag = false;
                return true;
            }
            else if (isBuyListMode())
            {
                // Mode 10 decides immediately and stores num in m_selectNumDialog for
                // keyTouchDecido to return.
                if (m_nListMode == 10)
                {
                    m_selectPos = 1;
                    m_selectNumDialog = num;
                    return true;
                }

                String message = Util.getGameMessage(703);
                String menuMessage = getSelItemData().getName();
                if (getSelItemData().isDressUpFlagTarget())
                {
                    // Dress-up targets show their dress-up name on a new line in a separate color,
                    // using the game's @nx and @c markup.
                    menuMessage += "@nx[@cffff00" + getSelItemData().getDressUpItemName() + "@cdefault]";
                }

                message = Utilwl3d.replaceString(message, "<ITEM>", menuMessage);
                message = Utilwl3d.replaceString(message, "<NUM>", "" + m_selectNum);
                message = Utilwl3d.replaceString(message, "<UNIT>", Util.getGameMessage(39));
                message = Utilwl3d.replaceString(message, "<TOTAL_STR>", Util.getGameMessage(41));
                // The total is unit price times quantity, for example 120 × 3 = 360.
                message = Utilwl3d.replaceString(message, "<PRICE>", "" + getSelItemData().getBuyPrice() * m_selectNum);
                // The unit text is wrapped in the color code from shopGetPriceUnitColor and reset
                // with @cdefault afterwards.
                String strPriceUnit = new String("@c") + convertColorCode(shopGetPriceUnitColor(getSelItemData())) + shopGetPriceUnit(getSelItemData()) + "@cdefault";
                message = Utilwl3d.replaceString(message, "<PRICE_UNIT>", strPriceUnit);
                message = Utilwl3d.replaceString(message, "<CONFIRM>", Util.getGameMessage(696)); // 購入用の「を購入\n" + "しますか？」を生成

                itemDialogOpen(num, message); // 購入しますか？
            }
            else if (isDeliveryMode())
            {
				// Marks the row with its full stack and item counts, runs checkReceipt and clears
				// the mark again; the row then becomes the selection data.
				changeSellCheckBox(m_listPos, true, getSelectItem(m_listPos).getStackCnt(), getSelectItem(m_listPos).getItemNum(),
													(getSelectItem(m_listPos).getMaxStackCnt() > 1));
				int cnt = 0;
                int err = checkReceipt(ref cnt);
                changeSellCheckBox(m_listPos, false, 0, 0, false);
                setSelItemData(getSelectItem(m_listPos), m_listPos);
				String message;
                // Mode 4 names the single item and its quantity. Other delivery modes report the
                // count from countRecepitNum. Both then switch to display mode 5.
                if (m_nListMode == 4)
				{
					message = Util.getGameMessage(472); //リクエストアイテム追加
					message = Utilwl3d.replaceString(message, "<ITEM>", getSelectItem(m_listPos).getName());
					message = Utilwl3d.replaceString(message, "<NUM>", "" + m_selectNum);
					message = Utilwl3d.replaceString(message, "<COLOR>", "@c00ffff");
                }
				else
				{
					int listCount = countRecepitNum();
                    message = Util.getGameMessage(473); // リクエスト
					message = Utilwl3d.replaceString(message, "<NUM>", "" + listCount);
					message = Utilwl3d.replaceString(message, "<COLOR>", "@c00ffff");
                }

                openBulkDeliDialog(message);
                changeDispMode(5);
            }
            else if (m_iGDS.m_ItemWindow.checkRareItem(getSelItemData()))
            {
                // Rare items open the sell warning first. Its choice 0 later opens the normal sell
                // confirmation at the top of keyTouchDecido.
                openItemSellWarn(getSelItemData());
            }
            else
            {
                String message = Util.getGameMessage(703);
                String menuMessage = getSelItemData().getName();
                if (getSelItemData().isDressUpFlagTarget())
                {
                    menuMessage += "@nx[@cffff00" + getSelItemData().getDressUpItemName() + "@cdefault]";
                }

                message = Utilwl3d.replaceString(message, "<ITEM>", menuMessage);
                message = Utilwl3d.replaceString(message, "<NUM>", "" + m_selectNum);
                message = Utilwl3d.replaceString(message, "<UNIT>", Util.getGameMessage(39));
                message = Utilwl3d.replaceString(message, "<TOTAL_STR>", Util.getGameMessage(456));
                // The sell total uses the sell price, for example 50 × 4 = 200.
                message = Utilwl3d.replaceString(message, "<PRICE>", "" + getSelItemData().getSellPrice() * m_selectNum);
                String strPriceUnit = new String("@c") + convertColorCode(shopGetPriceUnitColor(getSelItemData())) + shopGetPriceUnit(getSelItemData()) + "@cdefault";
                message = Utilwl3d.replaceString(message, "<PRICE_UNIT>", strPriceUnit);
                message = Utilwl3d.replaceString(message, "<CONFIRM>", Util.getGameMessage(698));

                itemDialogOpen(num, message); // 売却しますか？
            }

            return false;
        }

        // 右スライド
        public void keyTouchRightScene()
        {
            switch (m_nListMode)
            {
				case 1:
				case 2:
				case 4:
				case 8:
				case 10:
				case 12:
				case 13:
                    // These modes step m_listPos forward and wrap: with 5 items, position 4 moves
                    // to 0.
                    m_listPos++;
                    if (m_listPos > m_listDataNum - 1)
                    {
                        m_listPos = 0;
                    }
                    setSelItemData(getSelectItem(m_listPos), m_listPos);
                    // 装備試着
                    if (getSelItemData().getCategory() == 1)
                    {
                        bool bMySex = ((getSelItemData().getEquipLimitSexBit() & m_iGDS.m_myStatus.GetSexBit()) != 0);

                        if (bMySex)
                        {
                            if (makeTempEquipInfoList(getSelItemData()))
                            {
                                renewCharaModelEquip(m_tempEquipInfo, m_tempEquipInfoCount);
                            }
                        }
                        else
                        {
                            if (clearTempEquipInfoList())
                            {
                                renewCharaModelEquip();
                            }
                        }
                    }
                    break;
				case 3:
				case 5:
				case 6:
				case 7:
				case LIST_MODE_SHARED_STORAGE_OUT://共有倉庫から取り出し
				case LIST_MODE_SHARED_STORAGE_IN://共有倉庫へ入庫
				case 16:
				case LIST_MODE_STORAGE_FOR_DRESSUP_IN://キャラ見た目装備倉庫へ入庫
                    // Storage-style modes step the item info flag instead, with the same wrap, and
                    // copy the result into m_listPos.
                    int checkData = getItemInfoFlag() + 1;
                    if (checkData > m_listDataNum - 1)
                    {
                        checkData = 0;
                    }
                    setItemInfoFlag(checkData);
                    m_listPos = checkData;
                    break;

				case 9:
				case 11:
                    // Modes 9 and 11 skip ahead to the next presentable item. The try-on update
                    // matches the modes above.
                    m_listPos = presentSlideNext(true);
                    setSelItemData(getSelectItem(m_listPos), m_listPos);
                    // 装備試着
                    if (getSelItemData().getCategory() == 1)
                    {
                        bool bMySex = ((getSelItemData().getEquipLimitSexBit() & m_iGDS.m_myStatus.GetSexBit()) != 0);
                        
                        if (bMySex)
                        {
                            if (makeTempEquipInfoList(getSelItemData()))
                            {
                                renewCharaModelEquip(m_tempEquipInfo, m_tempEquipInfoCount);
                            }
                        }
                        else
                        {
                            if (clearTempEquipInfoList())
                            {
                                renewCharaModelEquip();
                            }
                        }
                    }
                    break;
            }
        }

        // 左スライド
        public void keyTouchLeftScene()
        {
            switch (m_nListMode)
            {
				case 1:
				case 2:
				case 4:
				case 8:
				case 10:
				case 12:
				case 13:
                    // Steps back with wrap: position 0 moves to m_listDataNum - 1.
                    m_listPos--;
                    if (m_listPos < 0)
                    {
                        m_listPos = m_listDataNum - 1;
                    }
                    setSelItemData(getSelectItem(m_listPos), m_listPos);
                    // 装備試着
                    if (getSelItemData().getCategory() == 1)
                    {
                        bool bMySex = ((getSelItemData().getEquipLimitSexBit() & m_iGDS.m_myStatus.GetSexBit()) != 0);
                        
                        if (bMySex)
                        {
                            if (makeTempEquipInfoList(getSelItemData()))
                            {
                                renewCharaModelEquip(m_tempEquipInfo, m_tempEquipInfoCount);
                            }
                        }
                        else
                        {
                            if (clearTempEquipInfoList())
                            {
                                renewCharaModelEquip();
                            }
                        }
                    }
                    break;
				case 3:
				case 5:
				case 6:
				case 7:
				case LIST_MODE_SHARED_STORAGE_OUT:
				case LIST_MODE_SHARED_STORAGE_IN:
				case 16:
				case LIST_MODE_STORAGE_FOR_DRESSUP_IN:
                    // Mirror of the right slide for the storage-style modes; -1 wraps to the last
                    // index.
                    int checkData = getItemInfoFlag() - 1;
                    if (checkData < 0)
                    {
                        checkData = m_listDataNum - 1;
                    }
                    setItemInfoFlag(checkData);
                    m_listPos = checkData;
                    break;
				case 9:
				case 11:
                    // presentSlideNext(false) searches leftward for a presentable item.
                    m_listPos = presentSlideNext(false);
                    setSelItemData(getSelectItem(m_listPos), m_listPos);
                    // 装備試着
                    if (getSelItemData().getCategory() == 1)
                    {
                        bool bMySex = ((getSelItemData().getEquipLimitSexBit() & m_iGDS.m_myStatus.GetSexBit()) != 0);
                        
                        if (bMySex)
                        {
                            if (makeTempEquipInfoList(getSelItemData()))
                            {
                                renewCharaModelEquip(m_tempEquipInfo, m_tempEquipInfoCount);
                            }
                        }
                        else
                        {
                            if (clearTempEquipInfoList())
                            {
                                renewCharaModelEquip();
                            }
                        }
                    }
                    break;
            }
        }

        // プレゼント可能なアイテムを右か左にスライド最大リスト数はさわらずスライド
        public int presentSlideNext(bool checkdir)
        {
            // Wraps over the slider's object count rather than m_listDataNum.
            int maxNum = m_listSlider.objectNum();
            // Visits each of the other maxNum - 1 positions once. With maxNum 5 and m_listPos 3,
            // the rightward search checks 4, 0, 1, 2 and the leftward search checks 2, 1, 0, 4.
            for (int i = m_listPos + 1; i < maxNum + m_listPos; i++)
            {
                int targetNum;
                if (checkdir)//右
                {
                    targetNum = (i) % maxNum;
                }
                else//左
                {
                    targetNum = (m_listPos + (m_listPos - i));
                    if (targetNum < 0)
                    {
                        targetNum = maxNum + targetNum;
                    }
                }

                ItemDataSet checkData = getSelectItem(targetNum);
                if (checkData != null)
                {
                    if (checkData.isPresentable())
                    {
                        return targetNum;
                    }
                }
            }
            // If no other position holds a presentable item, or the list has one entry, the
            // current position is kept.
            return m_listPos;
        }
    }
}

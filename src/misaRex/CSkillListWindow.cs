/*
 * Runs a modal menu layer that lists the skills of the player's current class, driven each frame
 * by proceed, keyEventProceed and draw. openLayer builds the base window and close buttons.
 * proceed then moves from INIT, which asks the job change window for the skill and job lists, to
 * WAIT, which polls for them. From WAIT it goes to MAIN with a scrolling list, or to ERROR after a
 * timeout or a failed job ID check. The fetched data lives in the job change window held by
 * GameDataSet, which also draws the rows. A separate list of newly learned skill IDs lasts until
 * closeLayer clears it.
 */
namespace misaRex
{

	using Object = UnityEngine.Object;

	public class CSkillListWindow : IExclusiveLayer
	{
		/// <summary>
		/// INIT sends the requests, WAIT polls for replies, MAIN shows the list, ERROR shows a
		/// one-button dialog and waits for it, and EXIT stops processing after a failed request.
		/// </summary>
		public enum MODE
		{
			INIT
			, WAIT
			, MAIN
			, EXIT
			, ERROR
		}


		private GameDataSet m_iGDS = null;


		/// <summary>
		/// Milliseconds, compared with the current time minus m_timer, which setMode stamps on
		/// entering WAIT, so waiting gives up 30 seconds after the requests.
		/// </summary>
		private static readonly int TIMEOUT = 30000;
		/// <summary>
		/// Indexes into m_closeButton; the back slot is filled only when the layer opens without a
		/// skill to jump to.
		/// </summary>
		private static readonly int BUTTON_CLOSE = 0;
		private static readonly int BUTTON_BACK = 1;

		private MODE m_mode;
		private long m_timer = 0;

		private drawLib.CBaseMenuWindow m_baseMenuWindow = null;
		private bool m_openLayerFlag = false;


		public drawLib.CloseButton[] m_closeButton = new drawLib.CloseButton[2];


		/// <summary>
		/// Set to true only when the back button closes the layer, and exposed through
		/// isReturnMenu.
		/// </summary>
		private bool m_isReturnMenu = false;


		private drawLib.ListSlide m_listSlider = null;
		private drawLib.UI_MessageDialog m_infoDialog = null;


		/// <summary>
		/// -1 means no skill to highlight; otherwise the openLayer parameter, which is mapped to a
		/// class-list ID in WAIT by getConvertSkillId.
		/// </summary>
		private int m_newSkillId = -1;
		/// <summary>
		/// Holds the int skill IDs given to addNewSkillId; it is emptied only by resetNewSkillList,
		/// which closeLayer calls after saving shortcuts.
		/// </summary>
		private wrap.Vector m_newSkillList = new wrap.Vector();
		/// <summary>
		/// While this is non-null, keyEventProceed swallows all input; proceed destroys its
		/// GameObject and closes the layer once IsClose is true.
		/// </summary>
		private SimpleModalDialog m_errDialog = null;
		private bool m_newSkillListUpdate = false;

		public CSkillListWindow()
		{
			this.initialize();
			this.resetNewSkillList();
		}

		/// <summary>
		/// Clears references and resets the mode, but does not close the base window, buttons or
		/// dialogs; closeLayer does that.
		/// </summary>
		public void initialize()
		{
			m_baseMenuWindow = null;

			m_openLayerFlag = false;
			m_iGDS = null;
			m_mode = MODE.INIT;
		}

		public void cleanup()
		{
			this.initialize();
		}

		public int getType()
		{
			return 59;
		}

		public wrap.String getTypeName()
		{
			return (new wrap.String("SkillListWindow"));
		}


		public bool isOpenLayer()
		{
			return m_openLayerFlag;
		}

		/// <summary>
		/// Returns false and changes nothing if the layer is already open or the game data set or
		/// its job change window is missing; param is a skill ID to jump to, or -1.
		/// </summary>
		public bool openLayer(int param)
		{
			if (m_openLayerFlag == true)
			{
				return false;
			}
			m_iGDS = (GameDataSet)(InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET));
			if ((m_iGDS == null) || (m_iGDS.m_jobChangeWindow == null))
			{
				return false;
			}

			m_newSkillId = param;

			// The base window is created once and reused; its animation option is read only at
			// creation.
			if (m_baseMenuWindow == null)
			{
				GameOptionDataSet godat = (GameOptionDataSet)(InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET));

				m_baseMenuWindow = new drawLib.CBaseMenuWindow(godat.isAnimation());
			}

			m_baseMenuWindow.init();

			// 見たい画像(スキル一覧)
			m_baseMenuWindow.setTitle(GuiImageIndex.IMAGE_NO.SUBWIN_TITLE_SKILL_VIEW); 

			m_baseMenuWindow.setOpen();

			if (m_closeButton[BUTTON_CLOSE] == null)
			{ 
				m_closeButton[BUTTON_CLOSE] = new drawLib.CloseButton();
			}

			// 現在しか見てないので、戻る終了ボタンを右上に配置する。
			m_closeButton[BUTTON_CLOSE].setupRight(m_baseMenuWindow.getBaseObject(), 382, 1);

			// With no target skill, a back button is placed on the left, and in skill tree mode a
			// modal dialog is added under UI Root; proceed closes this layer once that dialog
			// closes. With a target skill, any leftover back button is deleted so only the close
			// button remains.
			if (m_newSkillId == -1)
			{
				if ((m_iGDS.isEnableSkillTree() == true) 
					&& (m_iGDS.m_myStatus.isSaModeSkillTree(m_iGDS.m_myClass) == true))
				{
					UnityEngine.GameObject rootObj = UnityEngine.GameObject.Find("UI Root");
					UnityEngine.GameObject obj = NGUITools.AddChild(
							rootObj, 
							UnityEngine.Resources.Load("prefabs/ekoNGUI/SimpleModalDialog") as UnityEngine.GameObject
							);
					
					m_errDialog = obj.GetComponent<SimpleModalDialog>();

					GameOptionDataSet a_godSet = (GameOptionDataSet)(InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET));
					m_errDialog.OpenDialog(
							"モーダルダイアログのテスト。\n"
								+ "スキルツリーモードでこのメニューを選んだ時、"
								+ "ここに表示されているスキルは従来スタイル時に修得するスキルである旨を表記する。"
								+ "また、ボタンを押すとこのスキルリストウインドウ共々クローズする。",
							a_godSet.isAnimation()
							);
				}
				if (m_closeButton[BUTTON_BACK] == null)
				{ 
					m_closeButton[BUTTON_BACK] = new drawLib.CloseButton();
				}
				m_closeButton[BUTTON_BACK].setup(m_baseMenuWindow.getBaseObject(), -4, 1);
			}
			else if (m_closeButton[BUTTON_BACK] != null)
			{
				m_closeButton[BUTTON_BACK] = (drawLib.Delete.delete_CloseButton(m_closeButton[BUTTON_BACK]));
				m_closeButton[BUTTON_BACK] = null;
			}

			m_isReturnMenu = false;
			m_openLayerFlag = true;
			// The mode is reset to INIT so the next proceed sends fresh requests.
			this.setMode(MODE.INIT);

			return m_openLayerFlag;
		}

		/// <summary>
		/// Relies on m_iGDS set by a successful openLayer. Destroys the job change window's
		/// contents and sets reload on it, and saves shortcuts only when new skills were recorded.
		/// </summary>
		public void closeLayer()
		{
			if (m_baseMenuWindow != null)
			{
				m_baseMenuWindow.setClose();
				m_baseMenuWindow = null;
			}

			if (m_infoDialog != null)
			{
				m_infoDialog.Close();
				m_infoDialog = null;
			}

			for (int i = 0; i < 2; i++)
			{
				m_closeButton[i] = (drawLib.Delete.delete_CloseButton(m_closeButton[i]));
				m_closeButton[i] = null;
			}

			m_listSlider = (drawLib.Delete.delete_ListSlide(m_listSlider));

			m_iGDS.m_jobChangeWindow.destroy();
			m_iGDS.m_jobChangeWindow.setReload(true);
			if ((m_newSkillList != null) && (m_newSkillList.size() > 0))
			{
				if (m_iGDS.m_MainUI.m_shortcutManager2 != null)
				{
					m_iGDS.m_MainUI.m_shortcutManager2.save(true);
				}
			}
			this.resetNewSkillList();

			m_openLayerFlag = false;

			if (m_iGDS.tutorialSkillFlag == true)
			{
				m_iGDS.m_gameMenu.m_menuNavi.registerSkillButtonNavi();
			}
		}

		public void exitLayer()
		{
		}

		/// <summary>
		/// Input priority is the error dialog, then the base window while it animates, then the
		/// info dialog, then the list, then the close buttons; true means the input was consumed.
		/// </summary>
		public bool keyEventProceed(util.MultiKeyInput mkeyInp)
		{
			if (m_openLayerFlag == false)
			{
				return false;
			}

			if(m_errDialog != null)
			{
				return true;
			}

			m_baseMenuWindow.keyEventProceed();
			if (m_baseMenuWindow.isActive() == false)
			{
				return true;
			}

			if ((m_infoDialog != null) && (m_infoDialog.IsOpen() == true))
			{
				m_infoDialog.KeyInput(mkeyInp);
				// The error dialog has a single button at index 0, so choosing it closes the whole
				// layer.
				if (m_infoDialog.IsOpen() == false)
				{
					int res = m_infoDialog.GetSelectIndex();
					if (res == 0)
					{
						this.closeLayer();
						return true;
					}
				}
				return true;
			}

			switch (m_mode)
			{
				case MODE.INIT:
				case MODE.EXIT:
				{
					return true;
				}

				case MODE.MAIN:
				{
					// touchCheck returns -1 when no row was touched, and then playUD handles the
					// up/down scrolling; otherwise the row index picks the skill whose exposition
					// is shown.
					int i = m_listSlider.touchCheck();
					if (i == -1)
					{
						m_listSlider.playUD();
					}
					else
					{
						if (m_iGDS.m_jobChangeWindow != null)
						{
							m_iGDS.m_jobChangeWindow.setSkillExposition(i);
						}
					}
				}
				break;

				default:
				{
				}
				break;
			}

			// The buttons are checked even after a list touch in the same frame; the close button
			// leaves m_isReturnMenu false and the back button sets it true.
			if (m_closeButton[BUTTON_CLOSE].pushCheck() == true)
			{ // 終了ボタンかバッグボタンかを判定
				m_isReturnMenu = false;
				this.closeLayer();
				return true;
			}
			else if (((m_closeButton[BUTTON_BACK] != null))
				&&(m_closeButton[BUTTON_BACK].pushCheck() == true))

			{ 
				// 終了ボタンかバッグボタンかを判定
				m_isReturnMenu = true;
				this.closeLayer();
				return true;
			}

			return m_openLayerFlag;
		}

		public bool proceed(float flameTime)
		{
			// This check comes before the open-flag test so the modal dialog is still cleaned up
			// once it closes.
			if (m_errDialog != null && m_errDialog.IsClose)
			{
				Object.Destroy(m_errDialog.gameObject);
				m_errDialog = null;
				closeLayer();
			}

			if (m_openLayerFlag == false)
			{
				return false;
			}
			m_baseMenuWindow.proceed();

			if (m_baseMenuWindow.isActive() == false)
			{
				return true;
			}

			CJobChangeWindow jobChangeWindow = m_iGDS.m_jobChangeWindow;
			if (jobChangeWindow == null)
			{
				closeLayer();
				setMode(MODE.EXIT);
				return true;
			}

			switch (m_mode)
			{
				case MODE.INIT:
				{
					gameMainParts.CDrawPopEmotion drawPopEmotionPopWindow = (gameMainParts.CDrawPopEmotion)(InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_DRAWPOPEMOTION));
					int clientEmotionStatus = drawPopEmotionPopWindow.getEmotionOne(1, m_iGDS.m_myCharacterId);
					// When getEmotionOne returns 29, the mode stays INIT and the requests are
					// retried on the next frame.
					if (29 == clientEmotionStatus)
					{
						break;
					}

					// A refused request closes the layer at once and moves to EXIT.
					if (jobChangeWindow.requestSkillList(m_iGDS.m_myStatus.GetClassID()) == false)
					{
						closeLayer();
						setMode(MODE.EXIT);
						return true;
					}

					jobChangeWindow.requestJobList();

					// The waiting dialog locks user control and has no selectable buttons.
					m_infoDialog = new drawLib.UI_MessageDialog();
					m_infoDialog.Clear(13);
					m_infoDialog.SetCenteringMode(true);
					m_infoDialog.SetCustomSelect(false);
					m_infoDialog.SetNoDrawWaitMarkMode(true);
					m_infoDialog.SetStringMoveMode(false);
					m_infoDialog.SetLockUserCtr(true);
					m_infoDialog.SetString(util.Util.getGameMessage(959));
					m_infoDialog.SetCalcSize(null, 0, 0);
					m_infoDialog.setCenterPos();
					m_infoDialog.Open();
					this.setMode(MODE.WAIT);
				}
				break;

				case MODE.WAIT:
				{
					wrap.Hashtable sktManager = jobChangeWindow.getSkillList();

					// The skill table is keyed by the class ID as a decimal string, for example
					// class 12 becomes "12".
					string skillId = string.Empty + m_iGDS.m_myStatus.GetClassID();

					wrap.Vector sktVector = null;
					if (sktManager.containsKey(skillId) == true)
					{
						sktVector = (wrap.Vector)sktManager.get(skillId);
					}

					wrap.Vector jobVector = jobChangeWindow.getJobList();
					bool 転職不正 = false;

					// Both lists must be non-empty before the job ID is checked; until then WAIT
					// keeps polling until the timeout. A failed check sets 転職不正, so the error
					// dialog appears in the same frame.
					if ((sktVector != null) && (sktVector.size() > 0) && (jobVector != null) && (jobVector.size() > 0))
					{
						if (jobChangeWindow.checkJobId() == true)
						{
							m_infoDialog.Close();
							m_newSkillId = getConvertSkillId(m_newSkillId);

							int iconSize_width = GuiImage.getW(GuiImageIndex.IMAGE_NO.ICON_OTHER_BASE2);
							int itemBack_width = GuiImage.getW(GuiImageIndex.IMAGE_NO.SHOP_ITEM_BACKGROUND);
							// Centers the row inside the 380-wide area; for example, a background
							// 300 wide and an icon 60 wide give (380 - 240) / 2 = 70.
							int ofsX = (380 - (itemBack_width - iconSize_width)) / 2;
							int ofsY = 152;
							int space = 0;

							m_listSlider = new drawLib.ListSlide();

							int sliderY = 520;

							m_listSlider.areaSet(-15, 0, 380, sliderY, 252, 68);
							m_listSlider.clickSet(ofsX, ofsY);
							m_listSlider.spaceSet(space);
							m_listSlider.setupType(m_baseMenuWindow.getBaseObject(), sktVector.size(), 4, 0);
							m_listSlider.subRectSet(0, -70, -4, 0, 0);
							m_listSlider.subRectSet(1, 0, 0, 0, 0);
							m_listSlider.buttonSetPosAdd(0, 0, 86);
							m_listSlider.buttonSetPosAdd(1, 0, -10);

							int m_newSkillIndex = getListSliderStartPos(m_newSkillId);
							m_listSlider.dispSet(4, m_newSkillIndex);

							if (m_newSkillId != -1)
							{
								jobChangeWindow.setSkillExposition(m_newSkillIndex);
							}
							else
							{
								// The cast to wrap.String selects that overload of
								// setSkillExposition and clears the exposition.
								jobChangeWindow.setSkillExposition((wrap.String)null);
							}
							this.setMode(MODE.MAIN);
							break;
						}
						else
						{
							 転職不正 = true;

							belmelin.Utilwl3d.log(3, "Job ID Error!");
						}
					}

					// The dialog is rebuilt in place with one button. In ERROR, proceed does
					// nothing more, and keyEventProceed closes the layer when the button is
					// chosen.
					if ( 転職不正 || (wrap.JavaSystem.currentTimeMillisStatic() - m_timer > TIMEOUT)){
						m_infoDialog.Close();
						m_infoDialog.Clear(13);
						m_infoDialog.SetCustomSelect(true);
						m_infoDialog.SetButtonNum(1);
						m_infoDialog.SetButtonText(0, util.Util.getGameMessage(978));
						m_infoDialog.SetSelectIndex(0);
						m_infoDialog.SetString(util.Util.getGameMessage(979));
						m_infoDialog.SetCalcSize(null, 0, 0);
						m_infoDialog.setCenterPos();
						m_infoDialog.Open();
						this.setMode(MODE.ERROR);
					}
				}
				break;

				case MODE.MAIN:
				{
					jobChangeWindow.updateAnimScale();
				}
				break;
			}
			return m_openLayerFlag;
		}

		public void draw(drawLib.Graphics g)
		{
			if ((g == null) || (m_openLayerFlag == false))
			{
				return;
			}

			// Everything is drawn between push and pop of the GUI settings on the base object. The
			// close buttons get 20 more priority so they sit above the list, and the dialog is
			// drawn last.
			GuiManPushData push = GuiManager.pushSetting("drawLib", 3700, m_baseMenuWindow.getBaseObject());
			m_baseMenuWindow.draw();

			switch (m_mode)
			{
				case MODE.MAIN:
				{
					CJobChangeWindow m_jobChangeWindow = m_iGDS.m_jobChangeWindow;
					if (m_jobChangeWindow != null)
					{
						m_jobChangeWindow.drawSkillList(g, m_listSlider, m_newSkillId);

						m_listSlider.drawArrowUD(0, 0, 30);
					}
				}
				break;

					default:
					{
					}
					break;
			}

			GuiManager.addBasePriority(20);
			for (int i = 0; i < 2; i++)
			{
				if (m_closeButton[i] != null)
				{
					m_closeButton[i].draw(i);
				}
			}

			if ((m_infoDialog != null) && (m_infoDialog.IsOpen() == true))
			{
				m_infoDialog.Draw(g, false, belmelin.Utilwl3d.DISPLAY_COFS_X, belmelin.Utilwl3d.DISPLAY_COFS_Y);
			}

			GuiManager.popSetting(push);
		}

		public bool isReturnMenu()
		{
			return m_isReturnMenu;
		}

		public void rotateSetting()
		{
			if (m_baseMenuWindow != null)
			{
				m_baseMenuWindow.setWindowPosition();
			}
		}

		/// <summary>
		/// A linear search of the class list that returns the row index of skillId. It returns 0
		/// for -1 or when the ID is not found, so the list starts at the top; an ID at row 5
		/// returns 5.
		/// </summary>
		private int getListSliderStartPos(int skillId)
		{
			int ret = 0;

			if (skillId == -1)
			{
				return ret;
			}

			wrap.Hashtable sktManager = m_iGDS.m_jobChangeWindow.getSkillList();

			string id = string.Empty + m_iGDS.m_myStatus.GetClassID();
			wrap.Vector wkHash = null;
			if (sktManager.containsKey(id) == true)
			{
				wkHash = (wrap.Vector)sktManager.get(id);
			}

			if ((wkHash != null) && (wkHash.size() > 0))
			{
				for (int i = 0; i < wkHash.size(); i++)
				{
					CJobChangeWindow.SkillListDataSet sklList = (CJobChangeWindow.SkillListDataSet)wkHash.elementAt(i);
					if (sklList.m_id == skillId)
					{
						ret = i;
						break;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Maps an ID through its name: it finds the name in the skill view list, then returns the
		/// first class-list entry with that name. It returns the input unchanged when it is -1, the
		/// name is not found, or no entry matches.
		/// </summary>
		private int getConvertSkillId(int skillId)
		{
			int ret = skillId;
			if (skillId == -1)
			{
				return ret;
			}

			wrap.String name = null;
			for (int i = 0; i < m_iGDS.getSkillListViewNum(); i++)
			{
				SkillDataSet skl = m_iGDS.getSkillViewList()[i];
				if (skl == null)
				{
					continue;
				}
				if (skl.m_id == skillId)
				{
					name = skl.m_name;
					break;
				}
			}

			if (name == null)
			{
				return ret;
			}

			wrap.Hashtable sktManager = m_iGDS.m_jobChangeWindow.getSkillList();

			string id = string.Empty + m_iGDS.m_myStatus.GetClassID();
			wrap.Vector wkHash = null;
			if (sktManager.containsKey(id) == true)
			{
				wkHash = (wrap.Vector)sktManager.get(id);
			}

			if ((wkHash != null) && (wkHash.size() > 0))
			{
				for (int i = 0; i < wkHash.size(); i++)
				{
					CJobChangeWindow.SkillListDataSet sklList = (CJobChangeWindow.SkillListDataSet)wkHash.elementAt(i);
					if (sklList.m_name.equals(name))
					{
						ret = sklList.m_id;
						break;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Only WAIT has a side effect, stamping m_timer for the timeout; any mode is then stored.
		/// </summary>
		private void setMode(MODE mode)
		{
			switch (mode)
			{
				case MODE.INIT:
				{
				}
				break;

				case MODE.WAIT:
				{
					m_timer = wrap.JavaSystem.currentTimeMillisStatic();
				}
				break;

				case MODE.MAIN:
				{
				}
				break;
			}
			m_mode = mode;
		}

		public void resetNewSkillList()
		{
			m_newSkillList.removeAllElements();
			m_newSkillListUpdate = false;
		}

		/// <summary>
		/// Duplicates are kept; each call adds one entry.
		/// </summary>
		public void addNewSkillId(int skillId)
		{
			m_newSkillList.Add(skillId);
			m_newSkillListUpdate = true;
		}

		/// <summary>
		/// Every stored ID is converted through getConvertSkillId on each call, so the comparison
		/// uses class-list IDs.
		/// </summary>
		public bool isNewSkill(int skillId)
		{
			for (int i = 0; i < m_newSkillList.size(); i++)
			{
				int newSkillId = getConvertSkillId((int)m_newSkillList.elementAt(i));
				if (newSkillId == skillId)
				{
					return true;
				}
			}
			return false;
		}
	}

}

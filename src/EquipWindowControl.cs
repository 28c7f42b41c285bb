/*
 * Runs the equipment window as a three-step flow of panels: Top shows the current equipment,
 * Select lists candidates for a slot, and Info compares two items. setMode is the single switch
 * that shows one panel, hides the others and refreshes the title. The Top, Select and Info click
 * handlers move forward through the panels, and OnClickBack moves back one step. initialize must
 * run first: it creates the dialog and character render child prefabs once and resets to Top. When
 * the window is opened from the item sheet, it jumps straight to Info for the selected item, and
 * leaving Info then returns to the item window.
 */
using UnityEngine;
using misaRex;

public class EquipWindowControl : MonoBehaviour
{
	public enum Mode
	{
		Top,
		Select,
		Info,
	};
	
	enum Scene
	{
		Normal,
		Communication,
		Dialog,
	};
	
	// ------------ メンバ変数定義 ------------------
	// ウィンドウ情報更新
	[SerializeField] EquipTopControl m_equipTopControl;
	[SerializeField] EquipSelectControl m_equipSelectControl;
	[SerializeField] EquipInfoControl m_equipInfoControl;
	[SerializeField] GameObject m_windowObj;
	
	// キャラレンダー
	[SerializeField] GameObject m_charaRenderPrefab;
	// ダイアログ
	[SerializeField] GameObject m_dialogPrefab;
	GameObject m_dialogObj = null;
	DialogWindow m_dialogWindow = null;
	// キャラレンダー
	GameObject m_charaRenderObj = null;
	CharaRenderWindow m_charaRenderWindow = null;

	/// <summary>
	/// Holds the panel that is currently shown. It is written only at the end of setMode, so
	/// setMode can still compare against the previous mode when it starts.
	/// </summary>
	public Mode m_mode = Mode.Top;
	
	Scene m_scene = Scene.Normal;

	//ウルト玉シートからの呼び出し人見分け
	bool m_openFromItem = false;

	// ウィンドウアニメ
	[SerializeField] WindowAnimation m_windowAnimation;

	// タイトル表示
	[SerializeField] UISprite m_titleSprite;
	[SerializeField] UILabel m_titleLabel;
	
	[SerializeField] CommonHelpWindowControl m_helpWindowControl;
	
	// ------------ メンバメソッド定義 ---------------
	void Update ()
	{
		// Only the Dialog scene has work to do, and TapHelpButton is what enters it. Once the help
		// window reports it has closed, the window is deactivated and the scene returns to Normal,
		// so this check stops running.
		switch(m_scene)
		{
		case Scene.Normal:
			break;
		case Scene.Dialog:
			// ヘルプダイアログ判定
			if(m_helpWindowControl != null && 
			   m_helpWindowControl.gameObject.activeSelf && 
			   m_helpWindowControl.IsClose)
			{
				m_helpWindowControl.gameObject.SetActive(false);
				m_scene = Scene.Normal;
			}
			break;
		}
	}
	
	/// <summary>
	/// Releases the character render window and destroys the dialog object. m_dialogObj is nulled
	/// so that a later initialize creates a fresh dialog.
	/// </summary>
	public void release()
	{
		// 子まで削除
		if(m_charaRenderWindow != null)
		{
			m_charaRenderWindow.release();
		}
		// ダイアログ
		if(m_dialogObj != null)
		{
			GameObject.Destroy(m_dialogObj);
			m_dialogObj = null;
		}
	}

	public void initialize(bool openFromItem)
	{
		m_helpWindowControl.gameObject.SetActive(false);
		
		//从道具界面调用判定
		m_openFromItem = openFromItem;
		
		// ダイアログ
		if(m_dialogObj == null)
		{
			m_dialogObj = WLUITools.OpenPrefab(gameObject, m_dialogPrefab, true, true, 100);
			if(m_dialogObj != null)
			{
				m_dialogWindow = m_dialogObj.GetComponent<DialogWindow>();
			}
			else
			{
				belmelin.Utilwl3d.log(misaRex.LOGLEVEL.ERROR, m_dialogPrefab.name + " load error!");
			}
		}
		// キャラレンダー
		if(m_charaRenderObj == null)
		{
			m_charaRenderObj = WLUITools.OpenPrefab(gameObject, m_charaRenderPrefab, true, true, 80);
			if(m_charaRenderObj != null)
			{
				m_charaRenderWindow = m_charaRenderObj.GetComponent<CharaRenderWindow>();
				m_charaRenderWindow.initialize(0.0f);
				m_charaRenderWindow.gameObject.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
				m_charaRenderWindow.setPostion(m_windowObj, 438, 168);
				// The character model stays hidden until setMode enters Info, which is the only
				// mode that turns it on.
				charaRenderWindow.dispEnable = false;
			}
			else
			{
				belmelin.Utilwl3d.log(misaRex.LOGLEVEL.ERROR, m_charaRenderPrefab.name + " load error!");
			}
		}

		// The window always resets to Top first. The item-sheet jump runs after that, so it builds
		// on a freshly initialised Top panel.
		setMode(Mode.Top, true);
		
		if(m_openFromItem == true)
		{
			setOpenFromItem();
		}

	}
	
	public DialogWindow dialogWindow
	{
		get  { return m_dialogWindow; }
	}

	public CharaRenderWindow charaRenderWindow
	{
		get  { return m_charaRenderWindow; }
	}
	
	public void setWindowTitle(bool isDressUp)
	{
		if(isDressUp == true)
		{
			m_titleSprite.spriteName = "SUBWIN_TITLE_GREEN";
			m_titleLabel.text = util.Util.getGameMessage(2564).ToString();
		}
		else
		{
			m_titleSprite.spriteName = "SUBWIN_TITLE";
			m_titleLabel.text = util.Util.getGameMessage(2563).ToString();
		}
	}
	
	private void setMode(Mode mode, bool isReset)
	{
		// m_mode still holds the previous mode here. The job icon scroll view is therefore
		// disabled only when actually leaving Top, not when re-entering it.
		if(m_mode == Mode.Top && m_mode != mode)
		{
			m_equipTopControl.DisableJobIconScrollView();
		}
		switch(mode)
		{
		case Mode.Top:
			m_equipTopControl.disp = true;
			if(isReset == true)
			{
				m_equipTopControl.initialize();
			}
			else
			{
				// When isReset is false, the Top panel re-applies its own current sub-mode instead
				// of reinitialising. This keeps the job and tab the player was on.
				m_equipTopControl.setMode(m_equipTopControl.getMode(), true);
			}
			m_equipSelectControl.gameObject.SetActive(false);
			m_equipInfoControl.gameObject.SetActive(false);
			break;
		case Mode.Select:
			m_equipSelectControl.gameObject.SetActive(true);
			if(isReset == true)
			{
				m_equipSelectControl.initialize();
			}
			charaRenderWindow.dispEnable = false;
			m_equipTopControl.disp = false;
			m_equipInfoControl.gameObject.SetActive(false);
			break;
		case Mode.Info:
			m_equipInfoControl.gameObject.SetActive(true);
			charaRenderWindow.dispEnable = true;
			m_equipTopControl.disp = false;
			m_equipSelectControl.gameObject.SetActive(false);
			break;
		}
		// The title follows the Top panel's dress-up state in every mode, even while Top itself is
		// hidden.
		setWindowTitle(m_equipTopControl.isDressUp);
		m_mode = mode;
	}
	
	//从道具界面调用
	//从道具界面调用 选中装备的hint信息
	void setOpenFromItem()
	{
		GameDataSet gameData = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		//选中装备不存在时
		if(gameData.m_ItemWindow.selEquipItemData == null)
		{
			return;
		}
		//选中装备的slotIdx越界时
		if(gameData.m_ItemWindow.selEquipPartIdx >= gameData.ITEM_EQUIP_SLOT_TBL.Length
		   || gameData.m_ItemWindow.selEquipPartIdx < 0 )
		{
			return;
		}
		//装备类型
		int type = gameData.ITEM_EQUIP_SLOT_TBL[gameData.m_ItemWindow.selEquipPartIdx];
		//当前选中的job
		int classCode = gameData.m_myStatus.GetClassID();
		//是否幻装
		bool isDressUp = gameData.m_ItemWindow.selEquipItemData.isDressUpFlagComp();
		
		//选中装备对应部位的当前装备
		ItemDataSet[] itemDataSetList = m_equipTopControl.getEquipList(gameData.getClassBit(classCode),isDressUp);
		
		ItemDataSet baseItemDataSet = itemDataSetList[gameData.m_ItemWindow.selEquipPartIdx];
		//选中装备
		ItemDataSet changeItemDataSet = gameData.m_ItemWindow.selEquipItemData;
		//若选中装备与对应部位的装备相同的话，比较对象置位null
		//同样与换装对比
		if(baseItemDataSet != null && baseItemDataSet.getItemId() == changeItemDataSet.getItemId())
		{
			changeItemDataSet = null;
		}
		
		//刷新界面
		setMode(Mode.Select, true);
		m_equipSelectControl.makeList(classCode, type, baseItemDataSet, isDressUp);
		
		setMode(Mode.Info, true);
		m_equipInfoControl.makeInfo(classCode, type, baseItemDataSet, changeItemDataSet, isDressUp);
	}


	public void OnClickChangeMode()
	{
		GameDataSet gameData = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		gameData.m_ItemWindow.ChangeEquipMode(8);

	}
	
	public void OnClickBack()
	{
		GameDataSet gameData = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

		// Back steps one level. From Info it goes to Select, from Select to Top, and from Top it
		// closes the item window with m_isReturnMenu set to true.
		switch(m_mode)
		{
		case Mode.Top:
			gameData.m_ItemWindow.m_isReturnMenu = true;
			gameData.m_ItemWindow.closeLayer();
			break;
		case Mode.Select:
			setMode(Mode.Top, false);
			break;
		case Mode.Info:
			//从道具转移，回到道具界面，不执行计划
			if(m_openFromItem == true)
			{
				gameData.m_ItemWindow.closeLayer();
				gameData.openItemWindow(2);
			}
			else
			{
				setMode(Mode.Select, false);
			}
			break;
		}
	}
	
	/// <summary>
	/// Unlike Back from Top, this closes with m_isReturnMenu set to false and resets the simple
	/// item window's return work.
	/// </summary>
	public void OnClickClose()
	{
		GameDataSet gameData = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		gameData.m_ItemWindow.m_isReturnMenu = false;
		gameData.m_itemSimpleWindow.resetReturnWork();
		gameData.m_ItemWindow.closeLayer();
		m_openFromItem = false;
	}
	
	public void OnClickTop(int slot, ItemDataSet itemDataSet)
	{
		setMode(Mode.Select, true);
		m_equipSelectControl.makeList(m_equipTopControl.getSelectJob(), slot, itemDataSet, m_equipTopControl.isDressUp);
	}
	
	public void OnClickSelect(int slot, ItemDataSet baseItem, ItemDataSet changeItem)
	{
		setMode(Mode.Info, true);
		m_equipInfoControl.makeInfo(m_equipTopControl.getSelectJob(), slot, baseItem, changeItem, m_equipTopControl.isDressUp);
	}
	
	public void OnCloseInfo()
	{
		GameDataSet gameData = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		
		//从道具转移，回到道具界面，不执行计划
		if(m_openFromItem == true)
		{
			gameData.m_ItemWindow.closeLayer();
			gameData.openItemWindow(2);
		}
		else
		{
			setMode(Mode.Top, false);
		}
	}
	
	/// <summary>
	/// Item command results and list sync notices are forwarded only to the Info panel.
	/// </summary>
	public void recvItemCommandResult(int itemCommand, CItemWindow.ItemCommandResult result)
	{
		m_equipInfoControl.recvItemCommandResult(itemCommand, result);
	}
	
	public void syncItemListNotify()
	{
		m_equipInfoControl.syncItemListNotify();
	}

	//ヘルプ画面を開く
	public void TapHelpButton()
	{
		if(m_helpWindowControl != null)
		{
			m_helpWindowControl.gameObject.SetActive(true);
			// The scene is switched to Dialog only after the help window opens, so Update starts
			// polling for its close.
			m_helpWindowControl.Open(util.Util.getGameMessage(2667).ToString(),
			                       	 util.Util.getGameMessage(2583).ToString(),
			                       	 util.Util.getGameMessage(2584).ToString(),
			                         CommonHelpWindowControl.Transition.VScale, true);
			m_scene = Scene.Dialog;
		}
	}
}

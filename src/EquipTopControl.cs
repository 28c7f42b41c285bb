/*
 * Drives an equipment top screen that shows a player's gear in one of two modes, base equipment or
 * dress-up. makeList takes the selected job from the job list and fills m_equipList through
 * UpdateEquipList and getEquipList, which place owned equip items into the slots of
 * ITEM_EQUIP_SLOT_TBL. It then rebuilds one EquipItem clone per slot under m_grid, adds up each
 * shown item's effects in m_equipParamList and turns them into labels. OnClickItem reads m_jobId
 * and m_equipList, so makeList must run first. The dress-up slot (coordinate set) list is built on
 * first open, then highlighted and renamed, and changes are sent through SendMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Transform = UnityEngine.Transform;
using wrap;
using misaRex;
using util;

/// <summary>
/// Works as a part of either the base equipment window or the dress-up window; Awake decides which
/// by checking which window reference is assigned, and most methods then use only that window.
/// </summary>
public class EquipTopControl : MonoBehaviour
{
	/// <summary>
	/// Loaded only the first time the dress-up slot list opens with no children, in
	/// TapDressupSlotButton.
	/// </summary>
	private const string DRESSUP_SLOT_ITEM_PREFAB = "prefabs/ekoNGUI/Equip/DressupSlotItem";			///<一覧表示用アイテム
	/// <summary>
	/// Loaded on every makeList; if the load fails, the effect list stays empty but the grids are
	/// still repositioned.
	/// </summary>
	private const string EQUIP_PARAM_LIST_ITEM_PREFAB = "prefabs/ekoNGUI/Equip/EffectName";				///<装備効果表示用アイテム

	[SerializeField]
	private EquipWindowControl m_equipWindowControl;
	[SerializeField]
	private EquipDressupWindowControl m_equipDressupWindowControl;
	[SerializeField]
	private EquipJobListControl m_equipJobListControl;
	[SerializeField]
	private UIGrid m_grid;
	[SerializeField]
	private EquipItem m_itemMaster;
	[SerializeField]
	private UILabel[] m_statusLabel = new UILabel[3];
	[SerializeField]
	private GameObject m_statusObj;
	[SerializeField]
	private GameObject m_equipListObj;
	[SerializeField]
	private UILabel m_msgLabel;
	[SerializeField]
	private UISprite m_reinforceIcon;
	[SerializeField]
	private UILabel m_reinforceLabel;
	[SerializeField]
	private UILabel m_elementalChargeLabel;
	[SerializeField]
	private TweenRotation m_tweenRotation;

	/// <summary>
	/// Serialized default; Awake switches it to DressUpEquip when only the dress-up window is
	/// wired.
	/// </summary>
	[SerializeField]
	private Mode m_mode = Mode.BaseEquip;						///<装備モード
	[SerializeField]
	private UILabel m_currentSlotName;						///<現在のコーデ名
	[SerializeField]
	private GameObject m_effectListWindow;					///<装備効果リストウィンドウ
	[SerializeField]
	private GameObject m_effectListWindowBase;				///<装備効果リストウィンドウのアクティブ用
	[SerializeField]
	private UIToggle m_toggleSwitch;						///<装備効果ウィンドウの切り替えボタン
	[SerializeField]
	private UILabel m_toggleSwitchLabel;					///<装備効果ウィンドウの切り替えボタンラベル
	[SerializeField]
	private GameObject m_dressupSlotListWindowBase;			///<ドレスアップスロットリストウィンドウ(base)
	[SerializeField]
	private GameObject m_dressupSlotListWindow;				///<ドレスアップスロットリストウィンドウ
	[SerializeField]
	private GameObject m_dressupSlotListWindowTransition;	///<ドレスアップスロットリストウィンドウ(tween)
	[SerializeField]
	private Transform m_rootDressupSlotItem;				///<ドレスアップスロットリストルート

	[SerializeField]
	private UIScrollView m_equipParamListView;				///<装備効果一覧スクロールビュー
	[SerializeField]
	private Transform m_rootEquipParamList;					///<装備効果一覧ルート

	/// <summary>
	/// Slot index of the last tapped item, stored by OnClickItem and exposed through
	/// SelectedAttachIndex.
	/// </summary>
	private int m_index;
	/// <summary>
	/// -1 means no job has been read yet; OnClickItem ignores taps while it holds -1, and makeList
	/// overwrites it from the job list.
	/// </summary>
	private int m_jobId = -1;
	/// <summary>
	/// One entry per ITEM_EQUIP_SLOT_TBL slot, null where nothing is equipped; refilled by
	/// UpdateEquipList.
	/// </summary>
	private misaRex.ItemDataSet[] m_equipList;

	/// <summary>
	/// Keyed by effect type so that equal types from several items add up in AddEquipParam; cleared
	/// at the start of each makeList.
	/// </summary>
	public Dictionary<int, misaRex.ItemDataSet.DispEquipEffectParam> m_equipParamList = new Dictionary<int, misaRex.ItemDataSet.DispEquipEffectParam>();	///< EquipParamListのリスト

	///< 外部アクセス用
	public Transform RootDressupSlotItem { get { return m_rootDressupSlotItem; } }

	public enum Mode {
		BaseEquip,
		DressUpEquip
	}

	public int SelectedAttachIndex
	{
		get { return m_index; }
	}

	public int JobId
	{
		get { return m_jobId; }
	}

    void Awake()
    {
		// The master item is only a template for Instantiate in makeList, so it is hidden and
		// resetItem skips it.
		m_itemMaster.gameObject.SetActive(false);

		m_jobId = -1;
		// ドレスアップ装備画面の部品ならドレスアップの装備を見せる (装備画面の部品は通常の装備)
		if (m_equipWindowControl == null && m_equipDressupWindowControl != null)
		{
			m_mode = Mode.DressUpEquip;
		}
	}

	/// <summary>
	/// The job list is initialized first because makeList, called through setMode, reads its
	/// selected job.
	/// </summary>
	public void initialize()
	{
		m_equipJobListControl.initialize();		
		setMode(m_mode);
	}

	public bool disp
	{
		set
		{
			// Only an actual change from hidden to shown sets the touch-disable wait, so repeated
			// sets of true do not restart it.
			if (gameObject.activeSelf != value)
			{
				gameObject.SetActive(value);
				if(value){
					// 表示時にタッチ無効の待ちを設定する
					m_equipJobListControl.setTouchDisableWait();
				}
			}
		}
	}

	public bool isDressUp
	{
		get { return m_mode == Mode.DressUpEquip;}
	}

	public Mode getMode()
	{
		return m_mode;
	}

	public int getSelectJob()
	{
		return m_jobId;
	}

	private void resetItem(){
		// Unity destroys objects at the end of the frame, so each clone is unparented first;
		// otherwise the m_grid.Reposition later in makeList would still lay out the dying items.
		foreach (Transform item in m_grid.GetChildList())
		{
			if(item.gameObject != m_itemMaster.gameObject){
				item.parent = null;
				UnityEngine.Object.DestroyObject(item.gameObject);				
			}
		}
	}

	/// <summary>
	/// 装備モードをセットする
	/// </summary>
	/// <param name="mode"></param>
	/// <param name="updateStatus">ステータスとキャラクタ画像の更新</param>
	public void setMode(Mode mode, bool updateStatus = true)
	{
		// 装備モード
		m_mode = mode;

		// 装備リストの作成
		makeList(mode);

		// OnClickSwitching passes false, so switching modes only rebuilds the list and leaves the
		// status and character image as they are.
		if (updateStatus)
		{
			GameDataSet gameDataSet = (GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);

			// パラメータの計算
			setStatus(gameDataSet.m_myStatus);

			// キャラクタ画像の表示
			setCharaRender();
		}

	}

	public void OnClickSwitching()
	{
		if (isDressUp)
		{
			setMode(Mode.BaseEquip, false);
		}
		else
		{
			setMode(Mode.DressUpEquip, false);
		}
	}

	/// <summary>
	/// 装備リストを作成する
	/// </summary>
	public void makeList(Mode mode)
	{
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);

		// 装備を一覧を表示
		m_jobId = m_equipJobListControl.getSelectJob();

		// 装備導線を開く
		bool isJobChange = gameDataSet.m_myStatus.isJobChange(m_jobId);

		// When the selected job cannot equip (isJobChange is false), the list is hidden and the
		// message label is shown instead, but the slots are still built below.
		m_equipListObj.SetActive(isJobChange);
		m_msgLabel.gameObject.SetActive(!isJobChange);

		if (m_mode == Mode.BaseEquip)
		{
			m_equipWindowControl.charaRenderWindow.dispEnable = isJobChange;
		}else{
			m_equipDressupWindowControl.charaRenderWindow.dispEnable = isJobChange;

			EnableDressupSlotListWindow(isJobChange);
		}

		// 装備リストを取得
		UpdateEquipList();

		// アイテムのリセット
		resetItem();

		// For a slot table of N entries, base mode for the player's current class shows all N
		// slots; dress-up mode, or any other job, shows N-1 and drops the last slot.
		var length = m_equipList.Length;

		// ドレスアップ時または現在の職業以外では最後のスロットを表示しない
		if ((mode == Mode.DressUpEquip) || gameDataSet.m_myStatus.GetClassID() != m_jobId)
		{
			length -= 1;
		}

		// 装備効果リストのリセット
		m_equipParamList.Clear();
		NGUITools.DestroyChildren(m_rootEquipParamList);

		///アイテムの作成
		for (int i = 0; i < length; i++)
		{
			// スロット画像
			string slotPath = GuiImage.getItemIconSpriteName((int)gameDataSet.m_ItemWindow.imgNoBodyList[i]);

			// 装備品
			misaRex.ItemDataSet equip = null;
			string imagePath = string.Empty;
			float durarion = -1;
			string dressUpImagePath = string.Empty;
			float dressUpDurarion = -1;
			// Empty slots still get an EquipItem, with empty image paths and durations of -1.
			if(m_equipList[i] != null){

				equip = m_equipList[i];

				if (equip != null)
				{
					// 装備効果リストの作成
					AddEquipParam(equip);

					// A base image is shown for dress-up targets and ordinary items; a pure
					// dress-up item has no base image.
					if(equip.isDressUpFlagTarget() || !equip.isDressUpFlag()){
						imagePath = equip.getName().ToString();
					}

					// A target shows its linked dress-up item's name in dress-up mode, while a
					// dress-up item shows its own name.
					if (equip.isDressUpFlagTarget())
					{
						dressUpImagePath = equip.getDressUpItemName().ToString();
					}
					else if (equip.isDressUpFlag())
					{
						dressUpImagePath = equip.getName().ToString();
					}

					// The gauge is computed only for a real item whose maximum durability is
					// nonzero, which keeps the division below from dividing by zero.
					if (equip.getItemId() != -1 && equip.getDurability() >= -2 && equip.getDurabilityMax() != 0)
					{
						float per = 100.0f;
						float temp = 100.0f;

						// Pay members see forge experience progress instead of durability. For
						// others, a negative durability leaves temp at 100, a full gauge. Example:
						// durability 30 of 60 gives per 50 and durarion 0.5.
						if (!equip.isDressUpFlagComp())
						{
							if (gameDataSet.isPayMember() == true)
							{
								temp = (100 * equip.getForgeExpProgress()) / 100;
							}
							else if (equip.getDurability() >= 0)
							{
								per = (equip.getDurability() * 100) / equip.getDurabilityMax();
								temp = (100.0f * per) / 100.0f;
							}

							// Converts a percentage to a 0..1 fraction; durarion stays -1 when
							// this branch is skipped.
							durarion = ((temp == 0) ? 0.0f : (temp / 100.0f));
						}

						if (equip.isDressUpFlag())
						{
							per = 100.0f;
							int durability2 = equip.getDurability2();
							int durabilityMax2 = equip.getDurabilityMax2();
							if(durabilityMax2 <= 0) {	// ドレスアップの耐久度が0の場合は、通常の耐久度を表示
								durability2 = equip.getDurability();
								durabilityMax2 = equip.getDurabilityMax();
							}
							// A negative durability leaves per at 100. Example: durability2 15 of
							// max2 60 gives per 25 and dressUpDurarion 0.25.
							if (durability2 >= 0)
							{
								per = (durability2 * 100) / durabilityMax2;
							}
							temp = (100.0f * per) / 100.0f;

							dressUpDurarion = ((temp == 0) ? 0.0f : (temp / 100.0f));
						}
					}
				}
			}

			// Setting the parent keeps world-space values, so scale, rotation and position are
			// reset to put the clone at the grid origin before m_grid.Reposition lays it out.
			EquipItem pfItem = (EquipItem)Instantiate(m_itemMaster);
			pfItem.gameObject.transform.parent = m_grid.transform;
			pfItem.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			pfItem.gameObject.transform.rotation = new Quaternion(0,0,0,1);
			pfItem.gameObject.transform.position = new Vector3(0,0,0);
			pfItem.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			pfItem.gameObject.SetActive(true);

			if (mode == Mode.BaseEquip)
			{
				// The last argument turns on a new-item mark when the slot has new arms in base
				// (non-dress-up) mode.
				pfItem.setBaseEquip(
					i,
					imagePath,
					slotPath,
					durarion,
					gameDataSet.GetNewArmsList(gameDataSet.ITEM_EQUIP_SLOT_TBL[i], false).Count > 0);

					// 指輪破壊率表示
					if (equip != null && equip.isRing())
					{
						// Rings show a broken-rate text, colored by the item window's color for
						// that rate.
						string disp = Util.getGameMessage(920) + ":";
						disp += "" + equip.nBrokenRate + "%";
						int brColor = gameDataSet.m_ItemWindow.getBrokenRateColor(equip.nBrokenRate);
						pfItem.setMessage(disp, brColor);
					}
					else {
						pfItem.setMessage(string.Empty);
					}
			}
			else {
					pfItem.setDressUpEquip(
					i,
					dressUpImagePath,
					slotPath,
					dressUpDurarion,
					gameDataSet.GetNewArmsList(gameDataSet.ITEM_EQUIP_SLOT_TBL[i], true).Count > 0);
					pfItem.setMessage(string.Empty);

					GameOptionDataSet gameOption = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);
					// A thumbnail icon is shown only when the option is on and the item is itself
					// a dress-up item; otherwise the add icon is hidden.
					if (equip != null && (gameOption.isThumbnail() && equip.isDressUpFlag()))
					{
						pfItem.setThumbnailIcon(equip, (mode == Mode.DressUpEquip));
					}
					else
					{
						pfItem.SetAddItemIcon(false);
					}
			}
		}

		// 装備効果リストの作成
		GameObject equipParamPrefab = UnityEngine.Resources.Load(EQUIP_PARAM_LIST_ITEM_PREFAB) as GameObject;
		if (equipParamPrefab != null)
		{
			// Each effect type yields up to two labels, one for the fixed value and one for the
			// rate, or a single name-only label when both are zero.
			foreach (KeyValuePair<int, misaRex.ItemDataSet.DispEquipEffectParam> entry in m_equipParamList)
			{
				// 固定値
				if (entry.Value.m_value != 0)
				{
					var itemObject = NGUITools.AddChild(m_rootEquipParamList.gameObject, equipParamPrefab);
					var itemCommand = entry.Value.m_effName.ToString();
					// A positive value gets the positive NGUI color tag and a "+"; a negative
					// value gets the negative tag, and its minus sign comes from the number.
					// Example: 5 gives "+5" and -3 gives "-3".
					itemCommand += (entry.Value.m_value > 0 ? "[44ccff]+" : (entry.Value.m_value < 0 ? "[ff4444]" : string.Empty)) + entry.Value.m_value;
					itemObject.GetComponent<UILabel>().text = itemCommand;
					// Linking the label to the scroll view lets a drag that starts on a label
					// scroll the list.
					itemObject.GetComponent<UIDragScrollView>().scrollView = m_equipParamListView;
				}
				// 割合
				if (entry.Value.m_rate != 0)
				{
					var itemObject = NGUITools.AddChild(m_rootEquipParamList.gameObject, equipParamPrefab);
					var itemCommand = entry.Value.m_effName.ToString();
					itemCommand += (entry.Value.m_rate > 0 ? "[44ccff]+" : (entry.Value.m_rate < 0 ? "[ff4444]" : string.Empty)) + entry.Value.m_rate + "%";
					itemObject.GetComponent<UILabel>().text = itemCommand;
					itemObject.GetComponent<UIDragScrollView>().scrollView = m_equipParamListView;
				}
				// 効果名のみ
				if (entry.Value.m_value == 0 && entry.Value.m_rate == 0)
				{
					var itemObject = NGUITools.AddChild(m_rootEquipParamList.gameObject, equipParamPrefab);
					var itemCommand = entry.Value.m_effName.ToString();
					itemObject.GetComponent<UILabel>().text = itemCommand;
					itemObject.GetComponent<UIDragScrollView>().scrollView = m_equipParamListView;
				}
			}
		}
		m_equipParamListView.UpdatePosition();

		// Both grids are repositioned after all children are added, so the new labels and slots
		// are laid out together.
		m_rootEquipParamList.gameObject.GetComponent<UIGrid>().Reposition();
		m_grid.Reposition();

		// 表記切り替え
		if (mode == Mode.BaseEquip)
		{
			// The reinforce button switches between forge in base mode and charge in dress-up
			// mode.
			m_reinforceIcon.spriteName = "MENU_ICON_FORGE";

			m_reinforceLabel.text = Util.getGameMessage(2567).ToString();
		}
		else {
			m_reinforceIcon.spriteName = "MENU_ICON_CHARGE";

			m_reinforceLabel.text = Util.getGameMessage(2568).ToString();
			m_elementalChargeLabel.text = KanaConv.ConvertToZenkaku(Util.getGameMessage(715)).ToString();
		}

		// ステータス再表示
		dispStatus = (m_jobId == gameDataSet.m_myStatus.GetClassID());
	}

	public void UpdateEquipList()
	{
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);

		// The list comes from the class bit of m_jobId and the current mode.
		m_equipList = getEquipList(gameDataSet.getClassBit(m_jobId), isDressUp);
	}

	public misaRex.ItemDataSet[] getEquipList(int classBit, bool isDressUp)
	{
		wrap.Vector equipList = new wrap.Vector();
		equipList.removeAllElements();

		// 装備数を調べる
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		misaRex.ItemDataSet[] src = gameDataSet.mergeDressUpLinkItemDataSet(gameDataSet.m_itemList);

		if (src != null && src.Length != 0)
		{
			foreach (misaRex.ItemDataSet item in src)
			{
				if(item == null || !item.isCategoryEquip()){
					continue;
				}

				// Dress-up mode keeps targets and dress-up items; base mode keeps targets and
				// ordinary items, so a dress-up target shows in both modes.
				if (item.isEquipedClass(classBit))
				{
						// ドレスアップチェック
					if(isDressUp ){
						if(item.isDressUpFlagTarget() || item.isDressUpFlag())
						{
							equipList.addElement(item);
						}
					}else{
						if(item.isDressUpFlagTarget() || !item.isDressUpFlag())
						{
							equipList.addElement(item);
						}
					}
				}
			}
		}

		// 一時スロットを作成
		misaRex.ItemDataSet[] resultList = new misaRex.ItemDataSet[gameDataSet.ITEM_EQUIP_SLOT_TBL.Length];

		// 装備品を装備スロットにあてはめる
		for (int i = 0; i < gameDataSet.ITEM_EQUIP_SLOT_TBL.Length; i++)
		{
			resultList[i] = null;

			// The first item whose first equip point maps to the slot fills it; later items for
			// the same slot are ignored.
			for (int j = 0; j < equipList.Count; j++)
			{
				misaRex.ItemDataSet item = (misaRex.ItemDataSet)equipList.elementAt(j);

				if (item == null)
				{
					continue;
				}

					// 装備場所
				wrap.Vector v = item.getEquipPointBitList();
				// Items without an equip point are never placed in a slot.
				if(v == null || v.Count == 0){
					continue;
				}
				int equipPoint = ((wrap.Integer)v.elementAt(0)).intValue();
				if (item.convEquipPoint(equipPoint) == gameDataSet.ITEM_EQUIP_SLOT_TBL[i])
				{
					resultList[i] = item;
					break;
				}
			}
		}

		return resultList;
	}

	public bool dispStatus
	{
		set {
			m_statusObj.SetActive(value);
		}
	}

	public void setStatus(misaRex.PlayerDataSet playerDataSet)
	{
		// 攻撃力・防御力・元素力の計算
		m_statusLabel[0].text = playerDataSet.GetAttackPoint().ToString();
		// An attack or defense label turns green when its bonus part is above zero.
		m_statusLabel[0].color = (playerDataSet.GetAttackPointPs() > 0) ? Color.green : Color.white;
		m_statusLabel[1].text = playerDataSet.GetDefensePoint().ToString();
		m_statusLabel[1].color = (playerDataSet.GetDefensePointPs() > 0) ? Color.green : Color.white;
		m_statusLabel[2].text = playerDataSet.GetElementalPower().ToString();
	}

	public void setCharaRender()
	{
		if (m_mode == Mode.BaseEquip)
		{
			m_equipWindowControl.charaRenderWindow.dispEnable = true;
			m_equipWindowControl.charaRenderWindow.setViewModel(m_jobId);
		}else{
			m_equipDressupWindowControl.charaRenderWindow.dispEnable = true;
			m_equipDressupWindowControl.charaRenderWindow.setViewModel(m_jobId);
		}
	}

	public void changeJob(int jobId) { changeJob(jobId, false); }
	/// <summary>
	/// force rebuilds even when jobId equals the current job.
	/// </summary>
	public void changeJob(int jobId, bool force)
	{
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);

		// 同じ職業の場合は何もしない(forceが立っている場合は更新する)
		if (m_jobId == jobId && force == false)
		{
			return;
		}

		// 選んだ職のコーデ情報を表示する
		if (m_equipDressupWindowControl != null)
		{
			// The dress-up slot list highlight, the shown name and the window's slot id all follow
			// the link set stored for jobId.
			SetDressupSlotListFlash(gameDataSet.m_myStatus.m_jobLinkSetId[jobId]);		// 対応コーデを光らせる
			SetDressupSlotCurrentName(gameDataSet.m_myStatus.m_jobLinkSetId[jobId]);	// コーデ名の表示
			m_equipDressupWindowControl.m_dressupSlotId = gameDataSet.m_myStatus.m_jobLinkSetId[jobId];	// 職業のコーデを設定

		}

		// 装備リストを作成
		makeList(m_mode);

		// キャラクタ画像の表示
		if (gameDataSet.m_myStatus.isJobChange(jobId))
		{
			setCharaRender();
		}else{
			if (m_mode == Mode.BaseEquip)
			{
				m_equipWindowControl.charaRenderWindow.dispEnable = false;
			}else{
				m_equipDressupWindowControl.charaRenderWindow.dispEnable = false;
			}
		}
	}

	/// <summary>
	/// index addresses both ITEM_EQUIP_SLOT_TBL and m_equipList, so makeList must have filled the
	/// list before a tap.
	/// </summary>
	public void OnClickItem(int index)
	{
		// 装備枠のINDEXを保存しておく
		m_index = index;

		GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

		// 装備ウィンドウを開く
		if (m_jobId != -1)
		{
			if (m_mode == Mode.BaseEquip)
			{
				m_equipWindowControl.OnClickTop(
					gameDataSet.ITEM_EQUIP_SLOT_TBL[index],
					m_equipList[index]);
			}else{
				m_equipDressupWindowControl.OnClickTop(
					gameDataSet.ITEM_EQUIP_SLOT_TBL[index],
					m_equipList[index]);
			}

			// The dress-up flag passed here follows the current mode.
			gameDataSet.SetUpdateArmsTimeStampFlag(gameDataSet.ITEM_EQUIP_SLOT_TBL[index], isDressUp);
		}

	}

	public void OnClickReinforce()
	{
		GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

		// 帰還時にメニューに戻るフラグ
		gameDataSet.m_ItemWindow.m_isReturnMenu = false;
		gameDataSet.m_itemSimpleWindow.resetReturnWork();

		// ウインドウを閉じる
		gameDataSet.m_ItemWindow.clearIntactMode();
		gameDataSet.m_ItemWindow.closeLayer();
		gameDataSet.clearBackupSelectEquipIndex_PlayerStatusWindow();

		// 鍛冶ウインドウを表示する
		if (isDressUp)
		{
			// Dress-up mode opens the dress-up reinforce window; base mode opens the normal one.
			gameDataSet.openDressUpReinforceWindow(CDressUpReinforceWindow.Param.ForgingMaterialFromEquip);
		}
		else
		{
			gameDataSet.openReinforceWindow(CReinforceWindow.Param.ForgingMaterialFromEquip);
		}
	}

	public void OnClickCharge()
	{
		GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

		// 帰還時にメニューに戻るフラグ
		gameDataSet.m_ItemWindow.m_isReturnMenu = false;
		gameDataSet.m_itemSimpleWindow.resetReturnWork();

		// ウインドウを閉じる
		gameDataSet.m_ItemWindow.clearIntactMode();
		gameDataSet.m_ItemWindow.closeLayer();
		gameDataSet.clearBackupSelectEquipIndex_PlayerStatusWindow();

		// 充電ウインドウを表示する
		gameDataSet.openRepairWindow(6);
	}

	public void switchingAnimFinish()
	{
		m_tweenRotation.ResetToBeginning();
	}

	// 現在のコーデ名をセット
	public void SetCurrentSlotName(string s)
	{
		m_currentSlotName.text = s;
	}

	// 装備効果ウインドウの更新
	public void SwitchEffectListWindow()
	{
		// The toggle value both shows the effect window and chooses the button text; the grid is
		// repositioned only when it opens.
		m_effectListWindow.SetActive(m_toggleSwitch.value);
		if (m_toggleSwitch.value)
		{
			m_toggleSwitchLabel.text = Util.getGameMessage(2578).ToString();	// OPEN
			m_rootEquipParamList.gameObject.GetComponent<UIGrid>().Reposition();
		}
		else
		{
			m_toggleSwitchLabel.text = Util.getGameMessage(2577).ToString();	// CLOSE
		}
	}

	// ドレスアップスロットリストウィンドウの表示設定
	public void EnableDressupSlotListWindow(bool f)
	{
		// The slot list base and the effect list base are always shown or hidden together.
		m_dressupSlotListWindowBase.SetActive(f);
		m_effectListWindowBase.SetActive(f);
	}

	// ドレスアップスロットリストウィンドウの表示
	public void TapDressupSlotButton()
	{
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);

		// 表示
		m_dressupSlotListWindow.SetActive(true);

		// アニメーション
		m_dressupSlotListWindowTransition.transform.localScale = new Vector3(1f, 0.1f, 1f);
		TweenAlpha.Begin(m_dressupSlotListWindowTransition, 0f, 0.1f);
		// リストの作成
		if (m_rootDressupSlotItem.childCount == 0)
		{
			GameObject slotItemPrefab = UnityEngine.Resources.Load(DRESSUP_SLOT_ITEM_PREFAB) as GameObject;
			foreach (KeyValuePair<int, string> entry in gameDataSet.m_dressupSlotNameList)
			{
				// アイテムの作成
				var itemObject = NGUITools.AddChild(m_rootDressupSlotItem.gameObject, slotItemPrefab);
				var itemScript = itemObject.GetComponent<EquipDressupSlotItem>();
				if (itemScript != null)
				{
					string name = entry.Value;
					if (name.Length == 0)
					{
						// An empty registered name falls back to "Set " plus the key, as in
						// SetDressupSlotCurrentName.
						name = "Set " + entry.Key;
					}
					itemScript.SetParam(entry.Key, name, false, this, m_equipDressupWindowControl);		// 名前設定

					// 先頭に0をつける
					GameObject o = itemScript.gameObject;
					// Key 3 gives suffix "03" and key 12 gives "12", so name order matches number
					// order for keys up to 99.
					o.name = o.name + (entry.Key < 10 ? "0" : string.Empty) + entry.Key;
				}
			}
		}

		// 対応するスロットを光らせる
		SetDressupSlotListFlash(gameDataSet.m_myStatus.m_jobLinkSetId[getSelectJob()]);	// 対応コーデを光らせる

		// アニメーションする
		TweenScale.Begin(m_dressupSlotListWindowTransition,  0.1f, Vector3.one);
		TweenAlpha.Begin(m_dressupSlotListWindowTransition,  0.1f, 1f);
	}

	// ドレスアップスロットリストウィンドウの非表示
	public void TapCloseDressupSlotButton()
	{
		m_dressupSlotListWindow.SetActive(false);

	}

	// ドレスアップスロットの名前リストの更新
	public void ChangeNameDressupSlot(int id, string name)
	{
		// スロット名変更完了通知を送信
		misaRex.SendMessage sendMsg = (misaRex.SendMessage)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.SENDMESSAGE);
		// Sends the rename result, updates the shown name and then shows the communication icon.
		sendMsg.clientDressUpLinkSetNameCheangeResult(id, new wrap.String(name));

		// スロットの名前変更
		SetDressupSlotCurrentName(id, name);

		// 通信アイコン表示
		m_equipDressupWindowControl.ShowCommunication(EquipDressupWindowControl.SendType.ChangeSlotName);
	}

	// 変更指示
	public void TapChangeDressupSlotButton(int id)
	{
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);

		// 現在のコーデと異なる場合は、変更を送る
		if (id != gameDataSet.m_myStatus.m_jobLinkSetId[getSelectJob()])
		{
			// スロット変更要求を送信
			misaRex.SendMessage sendMsg = (misaRex.SendMessage)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.SENDMESSAGE);
			sendMsg.clientJobLinkSetCheangeRequest(getSelectJob(), id);


			// 今のスロットにする
			SetDressupSlotCurrentName(id);

			// 通信アイコン表示
			m_equipDressupWindowControl.ShowCommunication(EquipDressupWindowControl.SendType.ChangeSlot);
		}

		// ウインドウを閉じる
		TapCloseDressupSlotButton();

	}

	// 対応するスロットを光らせる
	public void SetDressupSlotListFlash(int linkSetId)
	{
		// リストの作成
		foreach (Transform o in m_rootDressupSlotItem)
		{
			// Exactly the child whose m_id matches linkSetId flashes, and all others are turned
			// off.
			EquipDressupSlotItem s = o.gameObject.GetComponent<EquipDressupSlotItem>();
			if (s != null)
			{
				s.SetFlash((s.m_id == linkSetId));
			}
		}
	}

	// 現在のコーデ名の表示
	public void SetDressupSlotCurrentName(int linkSetId)
	{
		SetDressupSlotCurrentName(linkSetId, null);
	}
	/// <summary>
	/// A given name is shown only when linkSetId is the player's current link set; otherwise the
	/// registered name is used. An unknown id or an empty name becomes "Set " plus the id, so id 4
	/// not in the list shows "Set 4".
	/// </summary>
	public void SetDressupSlotCurrentName(int linkSetId, string name)
	{
		GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		string dispName = string.Empty;
		if (gameDataSet.m_dressupSlotNameList.ContainsKey(linkSetId))
		{
			if (name != null && name.Length > 0 && linkSetId == gameDataSet.m_myStatus.GetLinkSetId())
			{
				// 現在のコーデは引数の名前を表示する
				dispName = name;
				SetCurrentSlotName(dispName);
			}
			else
			{
				// 登録済みの名前を表示する
				dispName = gameDataSet.m_dressupSlotNameList[linkSetId];
			}
		}


		if (dispName.Length == 0)
		{
			dispName = "Set " + linkSetId;
		}
		SetCurrentSlotName(dispName);
	}

	/// <summary>
	/// In the dress-up window, adds the effects of other dress-up box items that are in the current
	/// slot's link set and take the same equip slot. Otherwise adds the weapon damage and armor
	/// defense as effect types 0 and 1. It then merges everything into m_equipParamList by type.
	/// </summary>
	private void AddEquipParam(misaRex.ItemDataSet it)
	{
		// it(今表示してるもの)と連携じゃない、リンクセットは、内容に含める
		List<misaRex.ItemDataSet.DispEquipEffectParam> equipParamList = new List<misaRex.ItemDataSet.DispEquipEffectParam>(it.m_dispEquipEffectParam);
		if (m_equipDressupWindowControl != null)
		{
			var otherItems = m_equipDressupWindowControl.GetDressupBoxItemList();
			// The -1 applies on both sides, so only equality of the converted points matters.
			int iとequipBitId = it.convEquipPoint(it.getSrcEquipPointBit()) - 1;	// 末尾スロットは2個入ってるので(getSrcEquipPointBitで取れない為、こっち)
			foreach (misaRex.ItemDataSet o in otherItems)
			{
				int oとequipBitId = o.convEquipPoint(o.getSrcEquipPointBit()) - 1;	// 末尾スロットは2個入ってるので(getSrcEquipPointBitで取れない為、こっち)
				// 同じアイテムは入らない
				if (o.getItemId() != it.getItemId())
				{
					// リンクセットに入ってる
					if (o.findSubLinkSetId(m_equipDressupWindowControl.m_dressupSlotId))
					{
						// 防具は同じslot同士
						if (iとequipBitId ==  oとequipBitId)
						{
							// 装備効果に加えるものを追加する
							equipParamList.AddRange(o.m_dispEquipEffectParam);
						}
					}
				}
			}
		}
		else
		{
			int wParam	= it.getEquipWeaponDmg();
			int dParam	= it.getEquipArmorDef();

			if(wParam != 0)
			{
				// Type 0 merges with any item effect of the same type in the loop below.
				equipParamList.Add(new misaRex.ItemDataSet.DispEquipEffectParam(
										0,
										new wrap.String("攻撃力"),
										wParam,
										0
									));
			}

			if(dParam != 0)
			{
				equipParamList.Add(new misaRex.ItemDataSet.DispEquipEffectParam(
										1,
										new wrap.String("防御力"),
										dParam,
										0
									));
			}
		}

		if (equipParamList.Count == 0)
		{
			return;
		}

		// 装備効果リストに登録
		foreach (misaRex.ItemDataSet.DispEquipEffectParam o in equipParamList)
		{
			// すでに同じタイプの効果が登録されていればマージする
			if (m_equipParamList.ContainsKey(o.m_type))
			{
				// Example: two items with type 3 and values 5 and 2 produce one entry with value
				// 7.
				m_equipParamList[o.m_type].m_value		+= o.m_value;
				m_equipParamList[o.m_type].m_rate		+= o.m_rate;
			}
			// されていなければそのまま放り込む
			else
			{
				// A fresh copy is stored, so the merges above change only this dictionary's
				// entries and not the items' own effect parameters.
				m_equipParamList.Add(o.m_type, new misaRex.ItemDataSet.DispEquipEffectParam(o.m_type, o.m_effName, o.m_value, o.m_rate));
			}
		}
	}

	public void DisableJobIconScrollView()
	{
		// The job list reference is checked for null before use.
		if (m_equipJobListControl != null)
		{
			m_equipJobListControl.DisableScrollView();
		}
	}

	public void OnClickDBox()
	{
		m_equipDressupWindowControl.OnClickDBox();
	}
}

/*
 * Drives a scrolling list for picking equipment for one slot, either in normal equip mode or in
 * dress-up mode. makeList stores the job, slot, current item and mode, shows the current ("base")
 * item, filters the global item list into m_listData, then rebuilds a pooled set of row objects.
 * Rows are filled on demand by OnUpdateItem through their ItemIndex, and clicks go back through
 * OnClickItem to whichever window control is assigned. Update rebuilds the rows whenever the
 * stored count changes. It also pumps scrollbar updates for a few frames after each rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipSelectControl : MonoBehaviour
{
	[SerializeField]
	private EquipWindowControl	m_equipWindowControl;
	[SerializeField]
	private EquipDressupWindowControl	m_equipDressupWindowControl;
	[SerializeField]
	private EquipTopControl	m_equipTopControl;
	[SerializeField]
	private EquipLinkSetEditControl	m_equipLinkSetEditControl;
	[SerializeField]
	private		GameObject		m_baseEquipObj;
	[SerializeField]
	private		GameObject		m_baseNoneEquipObj;
	[SerializeField]
	private		UISprite		m_baseNoneEquipSprite;
	[SerializeField]
	private		EquipThumbnail	m_baseEquipThumbnail;
	[SerializeField]
	private		UIButton		m_baseButton;
	[SerializeField]
	private		UILabel			m_name;
	[SerializeField]
	private		GameObject		m_equipMark;
	[SerializeField]
	private		UISlider		m_expSlider;
	[SerializeField]
	private		UISlider		m_elementalSlider;
	[SerializeField]
	private		UILabel[]		m_status = new UILabel[3];
	[SerializeField]
	private		GameObject	m_statusObj;
	[SerializeField]
	private		WLUIVrScrollView m_vrScrollView;
	[SerializeField]
	private		WLUIVrWrapContent m_vrWrapContent;
	[SerializeField]
	private		GameObject	m_grid;
	[SerializeField]
	private		GameObject	m_itemPrefab;
	[SerializeField]
	private		UILabel	m_costLabel;
	[SerializeField]
	private UILabel				m_totalCostLabel;

	/// <summary>
	/// Selects dress-up mode for names, gauges, filtering and cost display. It is set by makeList
	/// before any display code reads it.
	/// </summary>
	private bool m_dressUpFlag = false;	

	private int m_jobId = 0;
	private int m_slot = 0;
	private misaRex.ItemDataSet m_baseItemDataSet = null;
	/// <summary>
	/// m_itemNum and m_lastItemNum are both set to the list count at the end of ResetContents, and
	/// both are zeroed by reset. Update rebuilds the rows only while the two differ.
	/// </summary>
	private int m_itemNum = 0;
	private int m_lastItemNum = 0;
	/// <summary>
	/// Frames left in which Update still calls UpdateScrollbars. ResetContents sets it to 2.
	/// </summary>
	private int m_updateCount = 0;

	/**
	 * リスト
	 */
	private	wrap.Vector	m_listData = new wrap.Vector();
	
	/**
	 * 選択中のデータのインデックス
	 */
	private int	m_selectIndex = 0;
	
	void Awake(){
		initialize();
	}
	void Update(){
		// Rebuilding here handles a count that changed without ResetContents being called.
		if( m_lastItemNum != m_itemNum ){
			ResetContents();
		}else{
			// m_updateCount分は
			if(m_updateCount > 0){
				m_updateCount--;
				// ドラッグ操作によって選択されたアイテムの中心合わせを行うために、更新コールをしなければならない
				m_vrScrollView.UpdateScrollbars(true);
			}
		}
	}
	
	/**
	 * 初期化処理.
	 */
	public void initialize(){
		// Runs from Awake, so every field starts from a known state before makeList is first
		// called.
		m_dressUpFlag = false;
		m_jobId = 0;
		m_slot = 0;
		m_selectIndex = 0;
		m_baseItemDataSet = null;
		release();
	}

	/**
	 * 解放.
	 */
	public void release(){
		m_listData.removeAllElements();
	}
	
	/**
	 * リスト作成.
	 */
	public void makeList(int jobId, int slot, misaRex.ItemDataSet itemDataSet, bool dressUpFlag){
		// The mode and base item must be stored first, because setBaseItem, setListItem and the
		// row updates all read these fields.
		m_dressUpFlag = dressUpFlag;
		
		m_jobId = jobId;
		m_slot = slot;
		m_baseItemDataSet = itemDataSet;
		
		// ベース
		setBaseItem();

		// リスト
		setListItem();

		// リセットコンテンツ
		ResetContents();
	}

	public void setBaseItem()
	{
		// A null name covers both a null base item and an item that the current mode does not
		// treat as equipped, and either case shows the empty-slot placeholder.
		string	itemName = getName(m_baseItemDataSet);
		// -1 is the "no gauge" sentinel. It stays -1 when there is no base item, or when getExp
		// rejects the item.
		float	exp = -1.0f;

		if (itemName == null)
		{
			m_baseEquipObj.SetActive(false);
			m_baseNoneEquipObj.SetActive(true);
			m_baseNoneEquipSprite.spriteName = m_dressUpFlag ? "MENU_ICON_SMARTITEM" : "MENU_ICON_EQUIP";
			m_baseEquipThumbnail.gameObject.SetActive(false);
			m_baseButton.isEnabled = false;
		}
		else
		{
			m_baseEquipObj.SetActive(true);
			m_baseNoneEquipObj.SetActive(false);
			m_baseButton.isEnabled = true;

			m_name.text = itemName;
			m_baseEquipThumbnail.gameObject.SetActive(true);
			m_baseEquipThumbnail.setIcon( m_baseItemDataSet, m_dressUpFlag );
			exp = getExp(m_baseItemDataSet);
		}

		// The same value feeds the exp slider in normal mode and the elemental slider in dress-up
		// mode, and only one of the two is ever visible.
		if (exp == -1.0f)
		{
			m_expSlider.transform.parent.gameObject.SetActive(false);
			m_elementalSlider.transform.parent.gameObject.SetActive(false);
		}
		else if (!m_dressUpFlag)
		{
			m_expSlider.transform.parent.gameObject.SetActive(true);
			m_expSlider.value = exp;
			m_elementalSlider.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			m_elementalSlider.transform.parent.gameObject.SetActive(true);
			m_elementalSlider.value = exp;
			m_expSlider.transform.parent.gameObject.SetActive(false);
		}


		// In dress-up mode the three combat stats are replaced by cost text. Without a base item,
		// neither the stats nor the cost is shown.
		if (m_baseItemDataSet == null || m_dressUpFlag)
		{
			m_statusObj.SetActive(false);

			// コスト表示を入れる
			// 作業ダイアログの場合
			if( m_baseItemDataSet != null && m_dressUpFlag ){	// 作業最大値量とベースアイテムのコストの差分で計算
				misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
				m_costLabel.text = "Cost " + gameData.m_dressUpReinforceWindow.getReinforceSettingSubCost(m_baseItemDataSet);
			}				
			if (m_totalCostLabel != null)
			{
				// Shows the link set editor's running total against its capacity, for example
				// "Total Cost  12/30".
				m_totalCostLabel.text = "Total Cost  " + m_equipLinkSetEditControl.TotalCost + "/" + m_equipLinkSetEditControl.CostCapacity;
			}
		}
		else
		{
			if (m_totalCostLabel != null)
				m_totalCostLabel.transform.parent.gameObject.SetActive(false);

			m_statusObj.SetActive(true);
			m_status[0].text = m_baseItemDataSet.getEquipWeaponDmg().ToString();
			m_status[1].text = m_baseItemDataSet.getEquipArmorDef().ToString();
			m_status[2].text = m_baseItemDataSet.getEquipWeaponDelay().ToString();
		}
	}

	public string getName(misaRex.ItemDataSet itemDataSet)
	{
		string	itemName = null;

		if (itemDataSet != null)
		{
			// In normal mode an item has a name if it is the dress-up target, or if it has no
			// dress-up flag. In dress-up mode a target uses its dress-up item name, and a flagged
			// item uses its own name. Every other case returns null.
			if (!m_dressUpFlag)
			{
				// 作業中のアイテム or 作業中でないアイテム
				if (itemDataSet.isDressUpFlagTarget() || !itemDataSet.isDressUpFlag())
				{
					itemName = itemDataSet.getName().ToString();
				}
			}
			else if (m_dressUpFlag)
			{
				// 作業中のアイテム
				if (itemDataSet.isDressUpFlagTarget())
				{
					itemName = itemDataSet.getDressUpItemName().ToString();
				}
				// 作業結果になっていないアイテム
				else if (itemDataSet.isDressUpFlag())
				{
					itemName = itemDataSet.getName().ToString();
				}
			}
		}

		return itemName;
	}

	/// <summary>
	/// Returns a fill ratio, where 1.0 means full. It returns -1 when the item id is -1, when
	/// durability is below -2, or when max durability is 0. In normal mode it also returns -1 for
	/// items where isDressUpFlagComp is true. In dress-up mode it returns -1 for unflagged items.
	/// </summary>
	public float getExp(misaRex.ItemDataSet itemDataSet)
	{
		misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		float	exp = -1.0f;

		if (itemDataSet.getItemId() != -1 && itemDataSet.getDurability() >= -2 && itemDataSet.getDurabilityMax() != 0)
		{
			float	durability = 100;
			float	elementalDurability = 100;
			if (!m_dressUpFlag)
			{
				if (!itemDataSet.isDressUpFlagComp())
				{
					// Pay members see forge progress scaled by 100/100. Other players see the
					// durability percentage, and a negative durability keeps the default of 100.
					if ( gameData.isPayMember() ){
						elementalDurability = (100 * itemDataSet.getForgeExpProgress()) / 100;
					}else{
						if (itemDataSet.getDurability() >= 0)
						{
							durability = ( itemDataSet.getDurability() * 100) / itemDataSet.getDurabilityMax();
							elementalDurability = (100f * durability) / 100f;
						}
					}
					exp = elementalDurability == 0 ? 0 : (float)elementalDurability / (float)100;
				}
			}
			else if (itemDataSet.isDressUpFlag())
			{
				durability = 100;
				
				// The secondary durability pair is used when its max is above 0. Otherwise the
				// code falls back to the primary pair, whose max was already checked to be
				// non-zero.
				int	nowDurability = itemDataSet.getDurability2();
				int max = itemDataSet.getDurabilityMax2();
				if( max <= 0 ){
					nowDurability = itemDataSet.getDurability();	
					max = itemDataSet.getDurabilityMax();
				}

				if (nowDurability >= 0)
				{
					// The result is an integer percentage, so 7 out of 9 gives 77, which becomes
					// 0.77.
					durability = ( nowDurability * 100) / max;
				}
				elementalDurability = (100f * durability) / 100f;
				exp = elementalDurability == 0 ? 0 : (float)elementalDurability / (float)100;
			}
		}

		return exp;
	}

	public void reset()
	{
		m_listData.removeAllElements();
		if (m_vrWrapContent != null)
		{
			// Row objects are destroyed along with the data, so no row can keep an index into the
			// cleared list.
			m_vrWrapContent.DestroyAllChild();
		}
		m_itemNum = 0;
		m_lastItemNum = 0;
	}

	/**
	 * リストアイテムセット.
	 */
	private void setListItem(){
		// 生成されたアイテムをクリアする
		reset();
		
		// キャラ装備可能リスト作成
		misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		// The loop runs over the merged list, while the guard below checks the raw m_itemList. The
		// loop also runs backwards, so rows appear in reverse merged order.
		misaRex.ItemDataSet[] itemDataSetList = gameData.mergeDressUpLinkItemDataSet(gameData.m_itemList);
		if (gameData.m_itemList != null && gameData.m_itemList.Length > 0)
		{
			for (int i = itemDataSetList.Length - 1; i >= 0; --i)
			{
				var itemData = itemDataSetList[i];
				if (itemData == null)
					continue;

				// Items with the base item's id and dress-up targets are never offered.
				if (m_baseItemDataSet != null && itemData.getItemId() == m_baseItemDataSet.getItemId())
					continue;			// 同じアイテムからの装備変更はできないためスルー

				if (itemData.isDressUpFlagTarget())
					continue;

				// The equip point bits must equal the slot's single bit exactly, so an item with
				// extra bits set is left out.
				if (itemData.getSrcEquipPointBit() == (1 << m_slot))
				{
					if (!m_dressUpFlag)
					{
						// 作業中のアイテム or 作業中でないアイテム
						if (itemData.isDressUpFlagTarget() || !itemData.isDressUpFlag())
						{
							m_listData.addElement(itemData);
						}
					}
					else if (itemData.isDressUpFlagTarget() || itemData.isDressUpFlag())
					{
						bool	isEquiped = false;

						// In dress-up mode, an item is hidden if the dress-up window's current
						// slot id appears in either its main link list or its sub link list.
						if (itemData.nDressUpLinkMainList != null && itemData.nDressUpLinkMainList.Length > 0)
						{
							List<int>	mainList = new List<int>(itemData.nDressUpLinkMainList);
							if (mainList.Contains(m_equipDressupWindowControl.m_dressupSlotId))
							{
								isEquiped = true;
							}
						}
						if (itemData.nDressUpLinkSubList != null && itemData.nDressUpLinkSubList.Length > 0)
						{
							List<int>	subList = new List<int>(itemData.nDressUpLinkSubList);
							if (subList.Contains(m_equipDressupWindowControl.m_dressupSlotId))
							{
								isEquiped = true;
							}
						}
						if (!isEquiped)
						{
							m_listData.addElement(itemData);
						}
					}
				}
			}
		}
	}
	
	private string GetEquipStatusString(misaRex.ItemDataSet itemData)
	{
		if (itemData == null)
		{
			return null;
		}

		// 武器以外は表示しない
		if (itemData.getCategory() != 1 || itemData.isDressUpFlag())
		{
			return null;
		}

		wrap.String equipString = util.Util.getGameMessage(500);
		wrap.String lackLevelString = util.Util.getGameMessage(501);
		wrap.String clothString = util.Util.getGameMessage(502);
		wrap.String resultString = equipString;

		string resultColor = "[00ff00]";

		misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		// 装備できないパターンを洗い出す
		if((itemData.getEquipLimitClassBit() & gameData.getClassBit( m_jobId ) ) == 0 || (itemData.getEquipLimitSexBit() & gameData.m_myStatus.GetSexBit()) == 0)
		{
			resultString = clothString;
			resultColor = "[ff0000]";
		}
		else if( itemData.getEquipLimitLevel() > gameData.m_myStatus.GetJobLevel( m_jobId ))
		{
			resultString = lackLevelString;
		}
		// The result is wrapped in NGUI colour tags, with "[-]" closing the colour.
		return resultColor + resultString.ToString() + "[-]";
	}

	/// <summary>
	/// Works like setListItem but walks forward and only adds items in dress-up mode. It also skips
	/// items that share a source id with the link set editor's selected item.
	/// </summary>
	private void setListItemSubLink()
	{
		// 生成されたアイテムをクリアする
		reset();
		
		// キャラ装備可能リスト作成
		misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		misaRex.ItemDataSet[] equipmentItemDataSet = gameData.mergeDressUpLinkItemDataSet(gameData.m_itemList);
		if (gameData.m_itemList != null && gameData.m_itemList.Length > 0)
		{
			for (int cnt = 0; cnt < equipmentItemDataSet.Length; cnt++)
			{
				misaRex.ItemDataSet	itemData = equipmentItemDataSet[cnt];
				if (itemData == null)
					continue;

				if (m_baseItemDataSet != null && itemData.getItemId() == m_baseItemDataSet.getItemId())
					continue;			// 同じアイテムからの装備変更はできないためスルー

				if (itemData.isDressUpFlagTarget())
					continue;

				// 自分は除外
				if (itemData.getItemSrcId() == m_equipLinkSetEditControl.m_selectedItemDataSet.getItemSrcId())
					continue;

				if (itemData.getSrcEquipPointBit() == (1 << m_slot))
				{
					if (m_dressUpFlag)
					{
						if (itemData.isDressUpFlagTarget() || itemData.isDressUpFlag())
						{
							m_listData.addElement(itemData);
						}
					}
				}
			}
		}
	}

	/**
	 * リストの表示を作り直す.
	 */
	void ResetContents()
	{
		m_itemNum = m_listData.Count;
		m_vrWrapContent.DestroyAllChild();
		
		// Each row is 80 units tall. The row layout, the pooling count and the wrap content's
		// itemSize all depend on this value.
		int iitemHeight = 80;
		
		float cliphight = m_vrScrollView.panel.baseClipRegion.w;
		// With a 400-high clip and 10 items, 800 > 400 allows scrolling, and (400+79)/80 = 5, plus
		// 2 spare rows, gives 7 pooled rows. With 3 items, 240 fits in 400, so 5 rows are computed
		// and then clamped to 3.
		bool canMove = ( (m_itemNum*iitemHeight) >cliphight )? true : false;
		int showItemNum = (int)( cliphight / iitemHeight);
		if( canMove ){
			showItemNum = (int)( (cliphight + iitemHeight - 1) / iitemHeight ) + 2;
		}

		if(showItemNum >= m_itemNum){
			showItemNum = m_itemNum;
		}
		// The clip and position are reset before rows are placed, so a new list always starts at
		// the top.
		m_vrScrollView.panel.clipOffset = new Vector2( 0.0f , 0.0f );				// 位置は０に戻す
		m_vrScrollView.gameObject.transform.localPosition = new Vector3( 0.0f , 0.0f , 0.0f  );			// 位置は０に戻す
		m_vrScrollView.disableDragMove = !canMove;
		m_vrScrollView.ResetPosition();
		
		int	y = 0;
		// Rows are drawn 10 depth levels above this object.
		int depth = WLUITools.GetDepth(gameObject) + 10;
		for(int i=0; i<showItemNum; ++i){
			GameObject itemObj = WLUITools.OpenPrefab(m_grid, m_itemPrefab, false, true, 1);
			itemObj.transform.localPosition = new Vector3( 0.0f , (float)y , 0.0f );
			WLUITools.SetDepth(itemObj, depth);
			itemObj.name = "item " + i;
			
			WLUIVrItem item = itemObj.GetComponent< WLUIVrItem >();
			if( item != null ){
				item.ItemIndex = i;
				// NGUI's EventDelegate binds the method by its name string, so renaming
				// OnUpdateItem or OnClickItem, or changing their single GameObject parameter,
				// silently breaks the binding. The first parameter carries the row object.
				EventDelegate eventDelegate = new EventDelegate(this,  "OnUpdateItem" );
				EventDelegate.Parameter	parameter = eventDelegate.parameters[ 0 ];
				parameter.obj = itemObj;
				item.onUpdateItem.Add(eventDelegate);
				EventDelegate eventDelegate2 = new EventDelegate(this,  "OnClickItem" );
				EventDelegate.Parameter	parameter2 = eventDelegate2.parameters[ 0 ];
				parameter2.obj = itemObj;
				item.onClickItem.Add(eventDelegate2);
			}

			// Fills each row once now. After this, the wrap content calls OnUpdateItem when a row
			// is recycled to another index.
			OnUpdateItem( itemObj );	//ここで初回だけの表示	
			y -= iitemHeight;
		}
		
		m_vrWrapContent.itemSize = iitemHeight;
		m_vrWrapContent.ItemNum = m_itemNum;
		// For an empty list maxIndex becomes -1.
		m_vrWrapContent.maxIndex = m_itemNum - 1;
		m_vrWrapContent.minIndex = 0;
		m_vrWrapContent.ItemTopIndex = 0;	//現在一番上のindex
		m_vrWrapContent.ResetScrollBounds();
		m_vrWrapContent.SortBasedOnScrollMovement();
		m_vrScrollView.UpdateScrollbars(true);			// scrollviewのupdate ほかもここで更新下見たい
		
		m_vrScrollView.ResetScrollbars( canMove );		// Anchorへのリセット描写に変更
		m_lastItemNum = m_itemNum;
		m_updateCount = 2;	// 画面上に表示されている分はすべて更新コールしなければならない
	}

	private void OnUpdateItem( GameObject obj )
	{
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		
		WLUIVrItem item = obj.GetComponent< WLUIVrItem >();
		VrEquipItem content = obj.GetComponent< VrEquipItem >();
		// The row's ItemIndex, which the wrap content sets, is the index into m_listData, so it
		// must stay below the list count.
		misaRex.ItemDataSet itemData = (misaRex.ItemDataSet)m_listData.elementAt( item.ItemIndex );
		if(itemData == null || content == null){
			return;
		}

		bool checkLimit = itemData.checkEquipLimit(gameDataSet.m_myStatus.GetJobLevel(m_jobId), gameDataSet.m_myStatus.GetSexBit(), gameDataSet.getClassBit(m_jobId));

		// 他の装備と同じ職の装備可能装備かどうか
		bool	isEquippedClass = false;
		bool	isTabooEquippedClass = false;		// 装備禁止
		// A non-zero equipped-class bit means the item is marked for some class. The taboo flag is
		// set when that marking does not include this job's class.
		if (itemData.getEquipedClassBit() != 0)
		{
			isEquippedClass = itemData.isEquipedClass(gameDataSet.getClassBit(m_jobId));
			if (!isEquippedClass)
			{
				isTabooEquippedClass = true;
			}
		}

		// ボタン
		content.setItemName(getName(itemData), isEquippedClass, isTabooEquippedClass, checkLimit, gameDataSet.IsNewArms(itemData, m_dressUpFlag) );
		content.setExp(getExp(itemData), m_dressUpFlag);

		string statusString = GetEquipStatusString( itemData );
		if (statusString == null)
		{
			statusString = string.Empty;
		}
		content.SetCanEquipString( statusString );

		// 作業中のアイテムもしくは作業中でないアイテム
		if (itemData == null || m_dressUpFlag )
		{
			if (itemData == null)
			{
				content.dispStatus = false;
			}
			else
			{
				// 作業ダイアログ or セーフティダイアログの場合
				if( itemData != null ){	// 作業最大値量とベースアイテムのコストの差分で計算
					content.SetCost( gameDataSet.m_dressUpReinforceWindow.getReinforceSettingSubCost(itemData) );
				}
			}
		}
		else
		{
			content.setStatus(itemData.getEquipWeaponDmg(), itemData.getEquipArmorDef(), itemData.getEquipWeaponDelay());
			
			// Gains are shown only against a base item that has no dress-up flag. For example,
			// damage 50 against a base of 40 shows +10, and other cases show zero gains.
			if (m_baseItemDataSet != null && !m_baseItemDataSet.isDressUpFlag() && !m_dressUpFlag)
			{
				content.setIncrease(itemData.getEquipWeaponDmg() - m_baseItemDataSet.getEquipWeaponDmg(),
							itemData.getEquipArmorDef() - m_baseItemDataSet.getEquipArmorDef(),
							itemData.getEquipWeaponDelay() - m_baseItemDataSet.getEquipWeaponDelay());
			}
			else
			{
				content.setIncrease(0, 0, 0);
			}
		}
		content.setThumbnailIcon(itemData, m_dressUpFlag);

	}

	public int getListNum()
	{
		return m_listData == null ? 0 : m_listData.Count;
	}

	private void OnClickItem( GameObject obj )
	{
		WLUIVrItem item = obj.GetComponent< WLUIVrItem >();
		
		misaRex.ItemDataSet	itemDataSet = (misaRex.ItemDataSet)m_listData.elementAt( item.ItemIndex );
		if (itemDataSet != null)
		{
			// The clicked index is kept, so setNextItem can step from it.
			m_selectIndex = item.ItemIndex;
			
			// The equip window takes priority. The dress-up window gets its link mode cleared
			// before the selection is forwarded.
			if (m_equipWindowControl != null)
			{
				m_equipWindowControl.OnClickSelect(m_slot, m_baseItemDataSet, itemDataSet);
			}
			else if(m_equipDressupWindowControl != null)
			{
				m_equipDressupWindowControl.m_setLinkMode = false;
				m_equipDressupWindowControl.OnClickSelect(m_slot, m_baseItemDataSet, itemDataSet);
			}
		}
	}
	
	/// <summary>
	/// Forwards the base item with a null selection.
	/// </summary>
	public void OnClickBaseItem()
	{
		if (m_baseItemDataSet != null)
		{
			if (m_equipWindowControl != null)
			{
				m_equipWindowControl.OnClickSelect(m_slot, m_baseItemDataSet, null);
			}
			else if(m_equipDressupWindowControl != null)
			{
				m_equipDressupWindowControl.m_setLinkMode = false;
				m_equipDressupWindowControl.OnClickSelect(m_slot, m_baseItemDataSet, null);
			}
		}
	}
	
	/**
	 * ベースアイテムを取得する.
	 */
	public misaRex.ItemDataSet getBaseItemDataSet(){
		return m_baseItemDataSet;
	}
	
	/**
	 * 次の装備を取得する.
	 */
	public misaRex.ItemDataSet setNextItem(int addIndex){
		misaRex.ItemDataSet	itemDataSet = null;
		if (m_listData == null || m_listData.Count == 0)
		{
			return itemDataSet;
		}
		
		int	nextIndex = m_selectIndex + addIndex;
		if( nextIndex < 0 ){
			nextIndex = m_listData.Count-1;
		}else if( nextIndex >= m_listData.Count ){
			nextIndex = 0;
		}
		
		itemDataSet = (misaRex.ItemDataSet)m_listData.elementAt(nextIndex);
		m_selectIndex = nextIndex;
		
		return itemDataSet;
	}
}

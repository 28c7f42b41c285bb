/*
 * Builds a preview character model inside a UI panel, keeps it animating each frame, and offers a
 * zoom button that cycles the panel through three sizes. Each setViewModel overload takes its
 * appearance data from one source: the local status, another player's data, or the local status
 * with a job id. It rebuilds the shared m_playerCharacter from that data, fills m_tempEquipInfo
 * with equipment entries, attaches them and poses the model. It then hands the model to
 * m_charaViewRender, which stays disabled during the rebuild. Update then advances the model while
 * the window is active. initialize resets zoom and state, release destroys the model, and the
 * zoomLevel setter resizes and re-anchors the view through updatePostion.
 */
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using eko3DEngine;
using wrap;
using System;

public class CharaRenderWindow : MonoBehaviour
{
	[SerializeField]
	private UISprite			m_backgroundSprite;
	[SerializeField]
	private CharaViewRender		m_charaViewRender;
	[SerializeField]
	private UIWidget			m_zoomWidget;
	[SerializeField]
	private UIWidget			m_charaViewWidget;
	
	/// <summary>
	/// Created by whichever setViewModel runs first and reused by later calls; while it is null,
	/// Update does nothing.
	/// </summary>
	private EKOPlayerCharacter m_playerCharacter;
	/// <summary>
	/// Backing value for zoomLevel, 0, 1 or 2; only the zoomLevel setter writes it, so the widget
	/// sizes stay in step with it.
	/// </summary>
	private int m_zoomLevel;

	/// <summary>
	/// These three are set together by makeTempEquipInfoList and cleared together by
	/// clearTempEquipInfoList; m_tempEquipInfo is also replaced by the other two setViewModel
	/// overloads.
	/// </summary>
	private misaRex.ItemDataSet m_tempEquipItem = null;
	private misaRex.ItemDataSet[] m_tempEquipItemList = null;
	private EKOPlayerCharacter.EquipItemInfo[] m_tempEquipInfo = null;

	void Awake ()
	{
	}

	/// <summary>
	/// Repeats the weapon check and setActionForm call from setViewModel, then advances the model
	/// by the game's one-frame speed with 100 and the current time.
	/// </summary>
	void Update()
	{
		if( dispEnable == false ) return;

		if( m_playerCharacter == null ) return;

		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		// At most one of staff and arrow is true, because type 13 is only queried when type 10 is
		// not found.
		bool staff = m_playerCharacter.findWeaponType(10);
		bool arrow = false;
		if (!staff)
		{
			arrow = m_playerCharacter.findWeaponType(13);
		}
		m_playerCharacter.setActionForm(false, false, true, false, false, false, false, staff, false, arrow);
		m_playerCharacter.proceed(gameDataSet.m_oneFlameSpeed, 100, wrap.JavaSystem.currentTimeMillisStatic(), true);
		// Mirrors OnClickZoom: when RotateScreenNormal() is true, level 1 is not kept and is
		// pushed to 2.
		if( m_zoomLevel == 1 && miveVan.ResolutionSetting.RotateScreenNormal() ){
			zoomLevel = 2;
		}
	}

	/// <summary>
	/// Resets to zoom level 0 (a 150x240 view), hides the window and clears the temp equipment
	/// data; a defaultDistance of 0 or less keeps the renderer's current distance.
	/// </summary>
	public void initialize(float defaultDistance = 0)
	{
		zoomLevel = 0;
		if( defaultDistance > 0 ){
			m_charaViewRender.m_defaultDistance = defaultDistance;
		}
		// This only nulls the reference; destroying an existing model is done by release, so call
		// it first if one exists.
		m_playerCharacter = null;
		dispEnable = false;
		clearTempEquipInfoList();
	}
	/// <summary>
	/// The null check makes a second call harmless, and the next setViewModel then creates a fresh
	/// EKOPlayerCharacter.
	/// </summary>
	public void release()
	{
		if( m_playerCharacter != null )
		{
			m_playerCharacter.destroy();
			m_playerCharacter = null;
		}
	}

	/// <summary>
	/// Visibility is the GameObject's own active flag, so hiding the window also stops Unity from
	/// calling Update.
	/// </summary>
	public bool dispEnable
	{
		set{ gameObject.SetActive(value);}
		get{ return gameObject.activeSelf; }
	}

	/// <summary>
	/// Uses the local player's appearance; equipment is attached only when makeTempEquipInfoList
	/// accepts itemDataSet (non-null and category 1), otherwise the model is shown without any.
	/// </summary>
	public void setViewModel(misaRex.ItemDataSet itemDataSet){
		// The renderer is switched off during the rebuild and only switched on again after
		// AttachModel, so it does not draw the model while it is being rebuilt.
		m_charaViewRender.enabled = false;
		if (m_playerCharacter == null)
		{
			m_playerCharacter = new EKOPlayerCharacter();
			m_playerCharacter.setSaveCache(true);
		}
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		int sex = gameDataSet.m_myStatus.GetSexIndex();
		int face = gameDataSet.m_myStatus.GetFace();
		int haireType = gameDataSet.m_myStatus.GetHairType();
		int hairColor = gameDataSet.m_myStatus.GetHairColor();
		int classId = gameDataSet.m_myStatus.GetClassID();
		
		m_playerCharacter.setAsync(true);
		m_playerCharacter.setAsyncNoWait(true);
		m_playerCharacter.create();
		
		int modelId = 0;
		// Sex index 0 selects model 50000; any other index selects 50001.
		if (sex == 0) modelId = 50000; else modelId = 50001;
		gameDataSet.createHumanModel(m_playerCharacter, modelId, null, misaRex.GameDataSet.isUseHiResoMode(), new wrap.String("CItemSimpleWindow"), 1.0f, 1.0f);
		
		m_playerCharacter.setFace(face);
		m_playerCharacter.setHair(haireType, hairColor);
		
		// The base texture comes from the class id and is passed for both texture arguments.
		int texid = misaRex.GameDataSet.getClassTextureNo(classId);
		m_playerCharacter.setBaseTexture(texid, texid);
		
		// Null entries in the table are skipped, so only filled slots become attachments.
		if( makeTempEquipInfoList(itemDataSet) ){
			foreach (EKOPlayerCharacter.EquipItemInfo info in m_tempEquipInfo)
			{
				if (info != null)
				{
					m_playerCharacter.setAttachItem(info.m_attachId, info.m_modelId, info.m_texId, info.m_weaponType, info.m_equipType, info.m_label);
				}
			}
		}
		bool staff = m_playerCharacter.findWeaponType(10);
		bool arrow = false;
		if (!staff)
		{
			arrow = m_playerCharacter.findWeaponType(13);
		}
		m_playerCharacter.setActionForm(false, false, true, false, false, false, false, staff, false, arrow);
		
		// Unlike Update, this single step uses a fixed 65536.0f speed and 500 instead of
		// m_oneFlameSpeed and 100.
		m_playerCharacter.proceed(65536.0f, 500, wrap.JavaSystem.currentTimeMillisStatic(), true);
		
		zalbeRo.LinkModel linkModel = m_playerCharacter.findLinkModel();
		if (linkModel != null)
		{
			// getScale() is divided by 100 before it is passed to attachParticle.
			float scale = m_playerCharacter.getScale()/100;
			linkModel.attachParticle(scale);
		}
		m_charaViewRender.AttachModel(m_playerCharacter);

		m_charaViewRender.enabled = true;
	}
	/// <summary>
	/// Same build sequence as the item overload, with appearance taken from playerDataSet. When its
	/// character id matches the local player, equipment comes from the local item list merged with
	/// dress-up links; otherwise it comes from playerDataSet.itemEquip with the fourth
	/// makeEquipInfo flag set to true.
	/// </summary>
	public void setViewModel(misaRex.PlayerDataSet playerDataSet)
	{
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		m_charaViewRender.enabled = false;
		if (m_playerCharacter == null)
		{
			m_playerCharacter = new EKOPlayerCharacter();
			m_playerCharacter.setSaveCache(true);
		}
		int sex = playerDataSet.GetSexIndex();
		int face = playerDataSet.GetFace();
		int haireType = playerDataSet.GetHairType();
		int hairColor = playerDataSet.GetHairColor();
		int classId = playerDataSet.GetClassID();
		
		m_playerCharacter.setAsync(true);
		m_playerCharacter.setAsyncNoWait(true);
		m_playerCharacter.create();
		
		int modelId = 0;
		if (sex == 0) modelId = 50000; else modelId = 50001;
		gameDataSet.createHumanModel(m_playerCharacter, modelId, null, misaRex.GameDataSet.isUseHiResoMode(), new wrap.String("CItemSimpleWindow"), 1.0f, 1.0f);
		
		m_playerCharacter.setFace(face);
		m_playerCharacter.setHair(haireType, hairColor);
		
		int texid = misaRex.GameDataSet.getClassTextureNo(classId);
		m_playerCharacter.setBaseTexture(texid, texid);
		
		// A new table is created on each call, replacing the one from makeTempEquipInfoList;
		// m_tempEquipItem and m_tempEquipItemList keep their earlier values.
		m_tempEquipInfo = EKOPlayerCharacter.createEquipItemInfoTable();
		if (playerDataSet.GetCharacterID() == gameDataSet.m_myStatus.GetCharacterID())
		{
			misaRex.ItemDataSet[] mergeList = gameDataSet.mergeDressUpLinkItemDataSet(gameDataSet.m_itemList);
			gameDataSet.makeEquipInfo(m_tempEquipInfo, mergeList, playerDataSet, false, false, true);
		}
		else
		{
			gameDataSet.makeEquipInfo(m_tempEquipInfo, playerDataSet.itemEquip, playerDataSet, true, false, false);
		}
		
		if (m_tempEquipInfo != null)
		{
			foreach (EKOPlayerCharacter.EquipItemInfo info in m_tempEquipInfo)
			{
				if (info != null)
				{
					m_playerCharacter.setAttachItem(info.m_attachId, info.m_modelId, info.m_texId, info.m_weaponType, info.m_equipType, info.m_label);
				}
			}
		}
		bool staff = m_playerCharacter.findWeaponType(10);
		bool arrow = false;
		if (!staff)
		{
			arrow = m_playerCharacter.findWeaponType(13);
		}
		m_playerCharacter.setActionForm(false, false, true, false, false, false, false, staff, false, arrow);
		
		m_playerCharacter.proceed(65536.0f, 500, wrap.JavaSystem.currentTimeMillisStatic(), true);
		
		zalbeRo.LinkModel linkModel = m_playerCharacter.findLinkModel();
		if (linkModel != null)
		{
			float scale = m_playerCharacter.getScale()/100;
			linkModel.attachParticle(scale);
		}
		m_charaViewRender.AttachModel(m_playerCharacter);
		
		m_charaViewRender.enabled = true;
	}
	/// <summary>
	/// Appearance comes from the local status, but equipment is chosen for jobId by this class's
	/// makeEquipInfo, with itemDataSet as an optional item swapped in.
	/// </summary>
	public void setViewModel(int jobId,misaRex.ItemDataSet itemDataSet=null)
	{
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		m_charaViewRender.enabled = false;
		if (m_playerCharacter == null)
		{
			m_playerCharacter = new EKOPlayerCharacter();
			m_playerCharacter.setSaveCache(true);
		}
		int sex = gameDataSet.m_myStatus.GetSexIndex();
		int face = gameDataSet.m_myStatus.GetFace();
		int haireType = gameDataSet.m_myStatus.GetHairType();
		int hairColor = gameDataSet.m_myStatus.GetHairColor();
		int classId = gameDataSet.m_myStatus.GetClassID();

		m_playerCharacter.setAsync(true);
		m_playerCharacter.setAsyncNoWait(true);
		m_playerCharacter.create();
		
		int modelId = 0;
		if (sex == 0) modelId = 50000; else modelId = 50001;
		gameDataSet.createHumanModel(m_playerCharacter, modelId, null, misaRex.GameDataSet.isUseHiResoMode(), new wrap.String("CItemSimpleWindow"), 1.0f, 1.0f);
		
		m_playerCharacter.setFace(face);
		m_playerCharacter.setHair(haireType, hairColor);
		
		int texid = misaRex.GameDataSet.getClassTextureNo(classId);
		m_playerCharacter.setBaseTexture(texid, texid);
		
		m_tempEquipInfo = EKOPlayerCharacter.createEquipItemInfoTable();
		// The returned count is not used; the loop below relies on unfilled slots being null.
		makeEquipInfo(m_tempEquipInfo, jobId, itemDataSet, false, false, true);
		
		if (m_tempEquipInfo != null)
		{
			foreach (EKOPlayerCharacter.EquipItemInfo info in m_tempEquipInfo)
			{
				if (info != null)
				{
					m_playerCharacter.setAttachItem(info.m_attachId, info.m_modelId, info.m_texId, info.m_weaponType, info.m_equipType, info.m_label);
				}
			}
		}
		bool staff = m_playerCharacter.findWeaponType(10);
		bool arrow = false;
		if (!staff)
		{
			arrow = m_playerCharacter.findWeaponType(13);
		}
		m_playerCharacter.setActionForm(false, false, true, false, false, false, false, staff, false, arrow);
		
		m_playerCharacter.proceed(65536.0f, 500, wrap.JavaSystem.currentTimeMillisStatic(), true);
		
		zalbeRo.LinkModel linkModel = m_playerCharacter.findLinkModel();
		if (linkModel != null)
		{
			float scale = m_playerCharacter.getScale()/100;
			linkModel.attachParticle(scale);
		}
		m_charaViewRender.AttachModel(m_playerCharacter);
		
		m_charaViewRender.enabled = true;
	}
	/// <summary>
	/// キャラクターモデル用に装備情報を作る
	/// wrap.Card.CardDataInfo.makeEquipInfoを移植
	/// </summary>
	/// <param name="result">返却用装備情報</param>
	/// <param name="jobId">装備品を作る職業</param>
	/// <param name="changeItem">差し替える装備品</param>
	/// <param name="checkDisableAttachId">アタッチポイントがNoneまたは10以降の場合は付けない</param>
	/// <param name="useEquipBit">EquipBitを使用して装備情報の設定を行う</param>
	/// <param name="checkCategory">装備品以外を着けようとした際に弾く 現在はrequestAvatarCreateで使用</param>
	/// <returns>装備数</returns>
	public int makeEquipInfo(EKOPlayerCharacter.EquipItemInfo[] result, int jobId, misaRex.ItemDataSet changeItem, bool checkDisableAttachId, bool useEquipBit, bool checkCategory)
	{

		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		// One bit per job, for example jobId 3 gives 1 << 3 = 8, and isEquipedClass tests items
		// against this mask.
		int classMaskBit = (int)(1 << jobId);
		int findNum = 0;
		
		//装備品優先度のリスト.
		misaRex.ItemDataSet[] equipedItemSet	= new misaRex.ItemDataSet[9];
		// Each holds the result index of the entry with attach id 0, 1, 2 or 3 respectively, or -1
		// if there is none; the additional dress-up pass uses them to blank paired entries.
		int tmpAttachLeft = -1;
		int tmpAttachRight = -1;
		int tmpAttachRing = -1;
		int tmpAttachTrinket = -1;
		
		// Candidates always come from the local item list, whatever jobId is; the category and
		// class-mask checks below filter them.
		misaRex.ItemDataSet[] mergedItemList	= gameDataSet.mergeDressUpLinkItemDataSet(gameDataSet.m_itemList);
		//装備リストから情報を収集する.
		if (mergedItemList != null)
		{
			for( int i = 0; i < mergedItemList.Length; i++ )
			{
				misaRex.ItemDataSet addItem = mergedItemList[i];
				if (addItem == null)
				{
					continue;
				}
				
				//装備品カテゴリでない場合は弾く(現在はrequestAvatarCreateで使用)
				if (checkCategory && addItem.isCategoryEquip() == false)
				{
					continue;
				}

				if (!addItem.isEquipedClass(classMaskBit))
				{
					continue;
				}

				int equipPoint = 0;
				// Only the first entry of the equip-point bit list picks the slot; an item with no
				// bits keeps equipPoint 0 and is skipped.
				wrap.Vector equipBitList = addItem.getEquipPointBitList();
				if (equipBitList != null && equipBitList.Count != 0)
				{
					int bitCheck = ((wrap.Integer)equipBitList.elementAt(0)).intValue();
					equipPoint = addItem.convEquipPoint(bitCheck);
				}
				//装備点をチェック.
				if (equipPoint != 0)
				{
					// Points above 100 fold down by 100, so 105 and 5 share slot 5; a point of 100
					// stays 100 and, like any index of 9 or more, is dropped.
					int index = equipPoint;
					if (index > 100)
					{
						index -= 100;
					}
					
					//インデックス出力.
					if (index >= equipedItemSet.Length)
					{
						continue;
					}
					
					//アタッチ有効性チェック.
					int workAttachId = addItem.getAttachId();
					// With checkDisableAttachId set, items whose attach id is -1 or 10 and above
					// are excluded.
					if (checkDisableAttachId == true && (workAttachId == -1 || 10 <= workAttachId))
					{
						continue;
					}
					
					//X[x]を弾く.
					if (equipedItemSet[index] == null)
					{
						// The first item fills an empty slot, and later items replace it unless
						// the holder reports isDressUpFlagComp(); a dress-up item therefore keeps
						// its slot, while among other items the last one in the list wins.
						equipedItemSet[index] = addItem;
					}
					else if (!equipedItemSet[index].isDressUpFlagComp())
					{
						equipedItemSet[index] = addItem;
					}
				}
			}
		
			// The swap item is only considered when the merged list exists and skips the category
			// and class checks. It takes its slot from getSrcEquipPointBit, folded the same way,
			// and replaces the holder unless the holder is a dress-up item and the swap item is
			// not.
			if (changeItem != null)
			{
				int fitItemPointCh = changeItem.convEquipPoint(changeItem.getSrcEquipPointBit());
				if (fitItemPointCh != 0)
				{
					int indexFit = fitItemPointCh;
					if (indexFit > 100)
					{
						indexFit -= 100;
					}

					if (indexFit < equipedItemSet.Length)
					{
						int workAttachId = changeItem.getAttachId();
						// The same attach-id rule as in the loop above, written as the condition
						// for keeping the item.
						if (checkDisableAttachId == false || ((workAttachId != -1) && (workAttachId < 10)))
						{
							if (equipedItemSet[indexFit] == null)
							{
								equipedItemSet[indexFit] = changeItem;
							}
							else if (!equipedItemSet[indexFit].isDressUpFlagComp() || changeItem.isDressUpFlagComp())
							{
								equipedItemSet[indexFit] = changeItem;
							}
						}
					}
					
				}
			}

			//装備品リストから作成
			for (int i = 1; i < 9; i++)
			{
				// Slot 0 is not read; filled slots are copied to result from index 0 upward in
				// slot order, so result must already be allocated.
				misaRex.ItemDataSet workItemData = equipedItemSet[i];
				if (workItemData == null)
				{
					continue;
				}
				
				int attachId = workItemData.getAttachId();
				
				//ここで作成する
				result[findNum] = EKOPlayerCharacter.createEquipItemInfo();
				result[findNum].m_attachId = attachId;
				result[findNum].m_modelId = workItemData.getEquipDispModelId();
				result[findNum].m_texId = workItemData.getEquipDispTextureId();
				result[findNum].m_weaponType = workItemData.getWeaponType();
				result[findNum].m_label = workItemData.getNameWithDU();
				result[findNum].m_equipType = workItemData.getEquipType();
				
				//左手右手リング
				if (attachId == 0)
				{
					tmpAttachRight = findNum;
				}
				else if (attachId == 1)
				{
					tmpAttachLeft = findNum;
				}
				else if (attachId == 2)
				{
					tmpAttachRing = findNum;
				}
				else if (attachId == 3)
				{
					tmpAttachTrinket = findNum;
				}
				findNum++;
				// Stops as soon as result is full, which also keeps the additional pass below from
				// running.
				if( result.Length <= findNum ) break;
			}
		}
		// Additional dress-up entries apply only when result has room, the status exists, and its
		// class id equals jobId; for other jobs only the item list counts.
		if( result.Length > findNum && gameDataSet.m_myStatus != null && gameDataSet.m_myStatus.GetClassID() == jobId )
		{
			int cnt = gameDataSet.m_myStatus.GetAdditionalDressUpInfoListSize();
			for (int i = 0; i < cnt; i++)
			{
				misaRex.AdditionalDressUpInfo.Data data = gameDataSet.m_myStatus.GetAdditionalDressUpInfoDataFromIndex(i);
				
				int attachId = data.m_attachId;
				
				//アタッチ有効性チェック.
				
				if (checkDisableAttachId == true && (attachId == -1 || 10 <= attachId))
				{
					continue;
				}

				// Looks for an existing entry with the same attach id to overwrite; if none is
				// found, j ends at findNum, the next free index.
				int j = 0;
				for (; j < findNum; j++)
				{
					if (result[j].m_attachId == attachId) break;
				}
				// An additional entry on the swap item's attach id is skipped, so the swapped-in
				// item stays as built.
				if( changeItem != null && attachId == changeItem.getAttachId() ) continue;
				if( result[j] == null ) result[j] = EKOPlayerCharacter.createEquipItemInfo();
				
				//ここで作成する
				result[j].m_attachId = attachId;
				result[j].m_modelId = data.m_modelId;
				result[j].m_texId = data.m_textureId;
				result[j].m_weaponType = data.m_weaponType;
				// Additional entries get the fixed label "AdditionalDU" instead of an item name.
				result[j].m_label = new wrap.String("AdditionalDU");
				
				//左手右手リング
				if (attachId == 0)
				{
					// Each additional entry blanks a paired entry while keeping it in result.
					// Attach 0 blanks tmpAttachTrinket, 1 blanks tmpAttachRing, 2 blanks
					// tmpAttachRight and 3 blanks tmpAttachLeft, by setting model and texture to
					// -1 and weapon type to -2.
					if( 0 <= tmpAttachTrinket )
					{
						result[tmpAttachTrinket].m_modelId = -1;
						result[tmpAttachTrinket].m_texId = -1;
						result[tmpAttachTrinket].m_weaponType = -2;
					}
					tmpAttachRight = j;
				}
				else if (attachId == 1)
				{
					if( 0 <= tmpAttachRing )
					{
						result[tmpAttachRing].m_modelId = -1;
						result[tmpAttachRing].m_texId = -1;
						result[tmpAttachRing].m_weaponType = -2;
					}
					tmpAttachLeft = j;
				}
				else if (attachId == 2)
				{
					if( 0 <= tmpAttachRight )
					{
						result[tmpAttachRight].m_modelId = -1;
						result[tmpAttachRight].m_texId = -1;
						result[tmpAttachRight].m_weaponType = -2;
					}
					tmpAttachTrinket = j;
				}
				else if (attachId == 3)
				{
					if( 0 <= tmpAttachLeft )
					{
						result[tmpAttachLeft].m_modelId = -1;
						result[tmpAttachLeft].m_texId = -1;
						result[tmpAttachLeft].m_weaponType = -2;
					}
					tmpAttachRing = j;
				}
				// The count grows only when a new entry was appended; overwriting an existing
				// attach id leaves it unchanged.
				if( j >= findNum )
				{
					findNum++;
					if( result.Length <= findNum ) break;
				}
			}
		}
		// Entries of result at or past the returned count are not written by this call.
		return findNum;
	}

	/// <summary>
	/// Anchors the zoom widget as a 50x50 box to the parent's top-left corner, with ypos measured
	/// downward. For example, xpos 10 and ypos 20 give left 10, right 60, top -20 and bottom -70.
	/// </summary>
	public void setPostion(GameObject parent,int xpos,int ypos)
	{
		int size_x = 50;
		int size_y = 50;
		ypos *= (-1);
		m_zoomWidget.leftAnchor.target = parent.transform;
		m_zoomWidget.rightAnchor.target = parent.transform;
		m_zoomWidget.topAnchor.target = parent.transform;
		m_zoomWidget.bottomAnchor.target = parent.transform;
		m_zoomWidget.leftAnchor.relative = 0f;
		m_zoomWidget.leftAnchor.absolute = xpos;
		m_zoomWidget.rightAnchor.relative = 0f;
		m_zoomWidget.rightAnchor.absolute = size_x + xpos;
		m_zoomWidget.bottomAnchor.relative = 1f;
		m_zoomWidget.bottomAnchor.absolute = -size_y + ypos;
		m_zoomWidget.topAnchor.relative = 1f;
		m_zoomWidget.topAnchor.absolute = ypos;
		m_zoomWidget.ResetAnchors();
		m_zoomWidget.UpdateAnchors();
	}

	/// <summary>
	/// Does nothing while the zoom button is hidden. At levels 0 and 2 the background runs left and
	/// down from a point 20 right of and 10 above centre; at 150x240 that gives left -130, right
	/// 20, bottom -230 and top 10. At level 1 it starts 50 to the right of centre.
	/// </summary>
	private void updatePostion()
	{
		int pixelW = m_backgroundSprite.width;
		int pixelH = m_backgroundSprite.height;

		if (m_zoomWidget.gameObject.activeSelf == false)
		{
			return;
		}

		m_backgroundSprite.leftAnchor.relative		= 0.5f;
		m_backgroundSprite.rightAnchor.relative		= 0.5f;
		m_backgroundSprite.bottomAnchor.relative	= 0.5f;
		m_backgroundSprite.topAnchor.relative		= 0.5f;
		if( m_zoomLevel == 0 || m_zoomLevel == 2 ){
			m_backgroundSprite.leftAnchor.absolute		= -(pixelW - 20);
			m_backgroundSprite.rightAnchor.absolute		=  (20);
			m_backgroundSprite.bottomAnchor.absolute	= -(pixelH - 10);
			m_backgroundSprite.topAnchor.absolute		=  10;
		}else
		if( m_zoomLevel == 1 )
		{
			m_backgroundSprite.leftAnchor.absolute		=  50;
			m_backgroundSprite.rightAnchor.absolute		= (pixelW + 50);
			m_backgroundSprite.bottomAnchor.absolute	= -(pixelH);
			m_backgroundSprite.topAnchor.absolute		=  0;
		}
		m_backgroundSprite.ResetAnchors();
		m_backgroundSprite.UpdateAnchors();
	}

	/// <summary>
	/// When the zoom button is active, layout is handed to the private overload, which uses the new
	/// background size together with the zoom level; otherwise the background is centred on the
	/// window.
	/// </summary>
	public void updatePostion(Vector3 pos, int width, int height)
	{
		gameObject.transform.localPosition = pos;
		m_backgroundSprite.width = width;
		m_backgroundSprite.height = height;
		if (m_zoomWidget.gameObject.activeSelf == true)
		{
			updatePostion();
			return;
		}

		m_backgroundSprite.leftAnchor.relative = 0.5f;
		m_backgroundSprite.rightAnchor.relative = 0.5f;
		m_backgroundSprite.bottomAnchor.relative = 0.5f;
		m_backgroundSprite.topAnchor.relative = 0.5f;
		// Halving by shift drops an odd pixel: a width of 201 gives -100 to 100.
		m_backgroundSprite.leftAnchor.absolute = -(width >> 1);
		m_backgroundSprite.rightAnchor.absolute = (width >> 1);
		m_backgroundSprite.bottomAnchor.absolute = -(height >> 1);
		m_backgroundSprite.topAnchor.absolute = (height >> 1);
		m_backgroundSprite.ResetAnchors();
		m_backgroundSprite.UpdateAnchors();

		// Only the sizes and absolute offsets of the view widget are set here; its anchors are not
		// reset or updated as the background's are.
		m_charaViewWidget.width = width;
		m_charaViewWidget.height = height;
		m_charaViewWidget.leftAnchor.absolute = 0;
		m_charaViewWidget.rightAnchor.absolute = 0;
		m_charaViewWidget.bottomAnchor.absolute = 0;
		m_charaViewWidget.topAnchor.absolute = 0;
	}

	/// <summary>
	/// Level 1 gives a 220x320 view and level 2 gives 390x380; any other value gives 150x240. The
	/// offsets are zero, so the background matches the view, and the button shows the zoom-down
	/// sprite only at level 2.
	/// </summary>
	private int zoomLevel
	{
		set
		{
			int offset_x = 0;
			int offset_y = 0;
			int pixel_w = 150;
			int pixel_h = 240;
			if (value == 1)
			{
				pixel_w = 220;
				pixel_h = 320;

			}
			else if (value == 2)
			{
				pixel_w = 390;
				pixel_h = 380;
			}

			m_charaViewWidget.width = pixel_w;
			m_charaViewWidget.height = pixel_h;
			m_backgroundSprite.width = pixel_w + offset_x;
			m_backgroundSprite.height = pixel_h + offset_y;
			m_zoomLevel = value;
			UISprite compSpr = m_zoomWidget.gameObject.GetComponent<UISprite>();
			UIButton compBtn = m_zoomWidget.gameObject.GetComponent<UIButton>();
			string name = (value == 2) ? "BUTTON_LUPE_ZOOM_DOWN" : "BUTTON_LUPE_ZOOM_UP";
			compSpr.spriteName = name;
		    compBtn.normalSprite = name;

			updatePostion();
		}
	}

	/// <summary>
	/// Cycles 0→1→2→0; when RotateScreenNormal() is true, 0 goes straight to 2.
	/// </summary>
	public void OnClickZoom()
	{
		int setLv = m_zoomLevel + 1;

		if( setLv == 1 && miveVan.ResolutionSetting.RotateScreenNormal() ){
			setLv = 2;
		}else
		if( setLv > 2 ) {
			setLv = 0;
		}
		
		zoomLevel = setLv;
	}

	//一時装備データ削除
	private bool clearTempEquipInfoList()
	{
		// Reports whether a table existed before clearing; no caller here uses the result.
		bool ret = (m_tempEquipInfo != null);
		m_tempEquipItem = null;
		m_tempEquipItemList = null;
		m_tempEquipInfo = null;
		return ret;
	}
	//一時装備データ作成
	//itemDataSet装備していることにして、アイテム装備箇所ポップアップの良し悪し判断
	private bool makeTempEquipInfoList(misaRex.ItemDataSet itemDataSet)
	{
		misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		// Clearing first means a false return always leaves all three temp fields null.
		clearTempEquipInfoList();

		if( itemDataSet == null || itemDataSet.getCategory() != 1 ){
			return false;
		}
		m_tempEquipItem = itemDataSet;
		// The display list is built with the item placed in it, and that list, not the raw item
		// list, feeds gameDataSet.makeEquipInfo.
		m_tempEquipItemList = gameDataSet.makeDispEquipInfoItemList(gameDataSet.m_itemList, m_tempEquipItem, false);
		m_tempEquipInfo = EKOPlayerCharacter.createEquipItemInfoTable();
		gameDataSet.makeEquipInfo(m_tempEquipInfo, m_tempEquipItemList, gameDataSet.m_myStatus, false, true, true);
		return true;
	}
}

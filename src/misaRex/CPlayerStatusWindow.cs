/*
 * Drives the status screen for one character from open to close. openLayer works out whether the
 * target is the player, registers for the status and comment replies, and sends the status
 * request. For the player it fills every page at once from GameDataSet.m_myStatus; for another
 * character, setupPages waits until recvPcStatus has parsed the reply. setupEquip maps equipment
 * into the fixed slot order of EQUIP_SLOT_TBL, which OnClickEquip, showEquipInfo and
 * findEquipIndex all index into. closeLayer tears down the prefab and then uses the return-button
 * flags and onReturnDelegate to decide where control goes next.
 */
using UnityEngine;
using util;
using drawLib;
using observer;

namespace misaRex
{
	/// <summary>
	/// ステータス画面の排他ウィンドウ (GameDataSet.m_PlayerStatusWindow、GameDataSet.openPlayerStatusWindow で開く)。
	/// openLayer(キャラクターID、0 なら自分) でプレハブ (PlayerStatusWindowControl) を UI Root の下に出し、
	/// そのキャラクターのステータスを要求する (clientGetPcStatusNotify8)。自分のときは GameDataSet.m_myStatus をすぐ表示して
	/// 毎フレーム HP・MP を更新し (m_AutoUpdateOK)、受信からはポテンシャルとアバター画像のURLだけを使う。
	/// 他人のときは受信したステータスで表示する。ページ (ステータス1・2、装備、ポテンシャル、プロフィール) はフッターで切り替える。
	/// 受信 (ビッグエンディアン):
	///   SV_GET_PCSTATUS_RESULT8: int32 結果 (0: 成功), int32 キャラクターID, string 名前, string ID名, string 称号,
	///     string ひとこと, string アバター画像のURL, int8 職業, int8 性別, int8 顔, int8 髪型, int8 髪色,
	///     int32 モデルID, int32 モデルスケール, int16 レベル, int32 経験値, int32 次のレベルまで,
	///     int16 スキルランク, int32 スキル経験値, int32 次のランクまで, int32 HP, int32 最大HP, int32 MP, int32 最大MP,
	///     int32 攻撃, int32 攻撃(パッシブ), int32 守備, int32 守備(パッシブ), int32 魔力, int32 回避,
	///     int32 筋力x10, int32 筋力(パッシブ), int32 体力x10, int32 体力(パッシブ), int32 俊敏性x10, int32 俊敏性(パッシブ),
	///     int32 知能x10, int32 知能(パッシブ), int32 器用さx10, int32 器用さ(パッシブ), int32 精神力x10, int32 精神力(パッシブ),
	///     int32 ガード, int32 命中, int32 回復, int32 物理クリティカル, int32 魔法クリティカル, int32 詠唱速度,
	///     int32 耐性 致命傷, 睡眠, スタン, 毒, 沈黙, バインド, スネア, 物理, 魔法, 火, 風, 水, 地, 聖, 闇 (各 int32),
	///     int32 防御効果, int32 物理クリティカルダメージ 最小, 最大, int32 魔法クリティカルダメージ 最小, 最大,
	///     int32 ガード効果 最小, 最大,
	///     int8 装備数, 装備数分 {int32 部位 (ITEM_EQUIP_SLOT_*), string 名前, string ドレスアップ名, int32 アイテム元ID,
	///       int32 装着位置, int32 モデルID, int32 テクスチャID, int32 武器種別, int32 装備種別},
	///     int16 ポテンシャル数, ポテンシャル数分 {int32 系統ID, int32 アイコン番号, string 名前, string 説明}
	///   SV_UPDATE_PLAYER_COMMENT_RESULT: int32 結果 (FailedReason、NONE で成功)
	/// 「戻る」で閉じたときは onReturnDelegate (呼び出し元の画面へ戻る) を呼び、無ければ自分のステータスならメニューへ戻る。
	/// </summary>
	public class CPlayerStatusWindow : PROTOCOL_ID, IExclusiveLayer, IRecvMessageObserver
	{
		public delegate void OnReturnDelegate();

		public const int AUTO_UPDATE_OK = 0;	// 自分のステータス: 毎フレーム更新する
		public const int AUTO_UPDATE_NG = -1;	// 他人のステータス: 受信したものを出すだけ

		private const string PREFAB_PLAYER_STATUS_WINDOW = "prefabs/ekoNGUI/PlayerStatus/PlayerStatusWindow";

		// 装備ページの並び (PlayerStatusEquipControl のアイコンの順: 右手、左手、胴、脚、頭、背中、肩、指輪)
		private static readonly int[] EQUIP_SLOT_TBL = {
			GameDataSet.ITEM_EQUIP_SLOT_RIGHTHAND, GameDataSet.ITEM_EQUIP_SLOT_LEFTHAND, GameDataSet.ITEM_EQUIP_SLOT_BODY,
			GameDataSet.ITEM_EQUIP_SLOT_LEG, GameDataSet.ITEM_EQUIP_SLOT_HEAD, GameDataSet.ITEM_EQUIP_SLOT_BACK,
			GameDataSet.ITEM_EQUIP_SLOT_SHOULDER, GameDataSet.ITEM_EQUIP_SLOT_RING,
		};

		public OnReturnDelegate	onReturnDelegate = null;	// 「戻る」で閉じたときに呼ぶ (呼んだら外す)
		public bool				m_CButtonFlg = false;		// 「戻る」(Cボタン) での終了
		public bool				m_returnBtnClicked = false;	// 「戻る」ボタンからの終了
		public string			m_inputPlayerComment = string.Empty;	// 編集中のひとこと
		/// <summary>
		/// Any value other than AUTO_UPDATE_NG turns on the per-frame HP and MP refresh in proceed.
		/// </summary>
		public int				m_AutoUpdateOK = AUTO_UPDATE_NG;	// AUTO_UPDATE_*

		private GameDataSet					m_iGDS = null;
		private bool						m_openLayerFlag = false;
		private bool						m_isReturnMenu = false;
		private GameObject					m_windowObj = null;
		private PlayerStatusWindowControl	m_control = null;
		private int							m_characterId;
		private bool						m_isMyStatus;
		private PlayerDataSet				m_dataSet = null;		// 表示するステータス (他人は受信まで null)
		/// <summary>
		/// Starts empty so setupPages can pass it before any reply arrives. recvPcStatus replaces
		/// it.
		/// </summary>
		private PlayerDataSet.PotentialSkillData[] m_potentialList = new PlayerDataSet.PotentialSkillData[0];
		private wrap.String					m_avatarUrl = new wrap.String();
		/// <summary>
		/// Index i holds the main item for slot EQUIP_SLOT_TBL[i], or null when nothing is equipped
		/// there.
		/// </summary>
		private ItemDataSet[]				m_equipItems = new ItemDataSet[EQUIP_SLOT_TBL.Length];	// 装備ページの並び
		private string[]					m_equipDressNames = new string[EQUIP_SLOT_TBL.Length];
		/// <summary>
		/// Stays -1 until an item is opened. showEquipInfo indexes with it, so it is set only to a
		/// slot that holds an item.
		/// </summary>
		private int							m_equipInfoIndex = -1;	// 装備情報に出している装備

		public int getType()
		{
			return GameDataSet.CTRLMODE_ST_WINDOW;
		}

		public wrap.String getTypeName()
		{
			return new wrap.String("PlayerStatusWindow");
		}

		public bool isOpenLayer()
		{
			return m_openLayerFlag;
		}

		/// <summary>param: キャラクターID (0 なら自分)</summary>
		public bool openLayer(int param)
		{
			if (m_openLayerFlag)
			{
				return false;
			}
			InstanceManager im = InstanceManager.getInstance();
			m_iGDS = (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
			GameObject prefab = (GameObject)Resources.Load(PREFAB_PLAYER_STATUS_WINDOW);
			if (m_iGDS == null || prefab == null)
			{
				return false;
			}
			m_windowObj = WLUITools.OpenPrefab(null, prefab, false, false, 100);
			m_control = m_windowObj.GetComponent<PlayerStatusWindowControl>();
			m_control.initialize();

			// A param equal to the player's own ID is treated like 0, so both open the player's
			// own status.
			m_isMyStatus = (param == 0 || param == m_iGDS.m_myCharacterId);
			m_characterId = m_isMyStatus ? m_iGDS.m_myCharacterId : param;
			m_AutoUpdateOK = m_isMyStatus ? AUTO_UPDATE_OK : AUTO_UPDATE_NG;
			m_CButtonFlg = false;
			m_returnBtnClicked = false;
			m_isReturnMenu = false;
			// Per-open state is reset here because the same object is reused for every open.
			m_potentialList = new PlayerDataSet.PotentialSkillData[0];
			m_avatarUrl = new wrap.String();
			m_equipInfoIndex = -1;
			m_dataSet = null;
			m_openLayerFlag = true;

			RecvMessage rm = (RecvMessage)im.getInstance(INSTANCEID.RECV_MESSAGE);
			if (rm != null)
			{
				rm.addRecvProcMap(SV_GET_PCSTATUS_RESULT8, this, GameDataSet.GAMEMODE.MAIN, "CPlayerStatusWindow");
				rm.addRecvProcMap(SV_UPDATE_PLAYER_COMMENT_RESULT, this, GameDataSet.GAMEMODE.MAIN, "CPlayerStatusWindow");
			}
			SendMessage sendMessage = (SendMessage)im.getInstance(INSTANCEID.SENDMESSAGE);
			if (sendMessage != null)
			{
				// The request is sent for the player too. Its reply then only refreshes the
				// potentials and the avatar URL.
				sendMessage.clientGetPcStatusNotify8(m_characterId);
			}
			if (m_isMyStatus)
			{
				// The player's own data is shown at once, without waiting for the server reply.
				m_dataSet = m_iGDS.m_myStatus;
				setupPages();
			}
			return true;
		}

		// ステータスが揃ったので全ページを作り、ステータス1を出す
		private void setupPages()
		{
			// The capability panels are initialised before any setStatus call on them.
			m_control.playerStatusCapability.initialize(true);
			m_control.playerStatusCapability2.initialize(true);
			m_control.loadCharaRenderPrefab(m_dataSet);
			m_control.playerStatusHeader.setHeader(m_dataSet);
			m_control.playerStatusCapability.setStatus(m_dataSet);
			m_control.playerStatusCapability2.setStatus(m_dataSet);
			setupEquip();
			m_control.playerStatusPotentialControl.addItem(m_potentialList);
			m_control.playerStatusProfile.setPlayerStatus(m_dataSet, m_isMyStatus);
			// Going through setPlayerComment makes m_inputPlayerComment start equal to the shown
			// text, so for the player checkUpdateComment begins false.
			setPlayerComment(m_dataSet.GetPlayerComment().ToString());
			PlayerStatusFooterIcon.Status enable = PlayerStatusFooterIcon.Status.Enable;
			m_control.playerStatusFooter.setFooter(enable, enable, enable, enable, enable);
			// Opens on the Status1 page. OnCleckFooter returns early unless m_dataSet is set,
			// which both callers do before this.
			OnCleckFooter(PlayerStatusFooterIcon.FooterIndex.Status1);
		}

		// 装備ページ: 部位ごとの装備 (自分はバッグの装備中のもの、他人は受信した装備) の名前とドレスアップ名
		private void setupEquip()
		{
			// For the player, bag items merged with their dress-up links; for others, the
			// equipment from the reply.
			ItemDataSet[] list = m_isMyStatus ? m_iGDS.mergeDressUpLinkItemDataSet(m_iGDS.m_itemList) : m_dataSet.itemEquip;
			for (int i = 0; i < EQUIP_SLOT_TBL.Length; i++)
			{
				int slot = EQUIP_SLOT_TBL[i];
				ItemDataSet main = null;
				ItemDataSet dress = null;
				if (list != null)
				{
					foreach (ItemDataSet ids in list)
					{
						if (ids == null)
						{
							continue;
						}
						// An item on slot + ITEM_EQUIP_SLOT_DR_OFFSET is the dress-up for that
						// slot. When several items match, the last one in the list wins.
						if (ids.getEquipPoint() == slot)
						{
							main = ids;
						}
						else if (ids.getEquipPoint() == slot + GameDataSet.ITEM_EQUIP_SLOT_DR_OFFSET)
						{
							dress = ids;
						}
					}
				}
				string dressName = string.Empty;
				// A separate dress-up item's name takes priority over the dress-up name stored on
				// the main item.
				if (dress != null)
				{
					dressName = dress.getName().ToString();
				}
				else if (main != null && main.getDressUpItemName() != null)
				{
					dressName = main.getDressUpItemName().ToString();
				}
				m_equipItems[i] = main;
				m_equipDressNames[i] = dressName;
				// Empty slots show an empty name but still get the click handler, which
				// OnClickEquip then ignores.
				m_control.playerStatusEquipControl.setEquip(i, (main != null) ? main.getName().ToString() : string.Empty, dressName, OnClickEquip);
			}
		}

		// 装備ページの装備を押した: その装備の情報を出す
		private void OnClickEquip(int index)
		{
			// Clicks on empty or out-of-range slots do nothing, so m_equipInfoIndex only ever
			// points at an item.
			if (index < 0 || index >= m_equipItems.Length || m_equipItems[index] == null)
			{
				return;
			}
			m_equipInfoIndex = index;
			showEquipInfo();
			m_control.setModeEquipInfo();
		}

		// 装備情報: 名前、アイコン、鍛錬の進み、属性値、効果、説明。左右のフリックで装備している隣の部位へ
		private void showEquipInfo()
		{
			ItemDataSet ids = m_equipItems[m_equipInfoIndex];
			PlayerStatusEquipInfo info = m_control.playerStatusEquipInfo;
			info.setName(ids.getName().ToString(), m_equipDressNames[m_equipInfoIndex]);
			info.equipIconSprite = GuiImage.getItemIconSpriteName((int)DrawItemUtility.getItemIconNo(m_iGDS, ids, false, false));
			int forge = ids.getForgeExpProgress();
			// Progress is read as a percentage: 45 gives a bar of 0.45, values past 100 clamp to
			// 1, and the invalid marker gives -1.
			info.expSliderBar = (forge == GameDataSet.FORGE_EXP_PROGRESS_INVALID) ? -1.0f : Mathf.Clamp01(forge / 100.0f);
			// Elemental power uses the same scale, or -1 when it is not to be displayed.
			info.elementalSliderBar = ids.isDispElementalPower() ? Mathf.Clamp01(ids.getDispElementalPower() / 100.0f) : -1.0f;
			info.info = ids.getEquipEffectStr().ToString();
			info.comment = ids.getComment(0).ToString();
			// Neighbours skip empty slots. With items only in slots 0, 3 and 7, opening slot 3
			// gives left 0 and right 7.
			int left = findEquipIndex(m_equipInfoIndex, -1);
			int right = findEquipIndex(m_equipInfoIndex, 1);
			// A null action is passed for any side that has no equipped neighbour.
			info.setFlick((left >= 0) ? (System.Action)(() => moveEquipInfo(left)) : null,
						  (right >= 0) ? (System.Action)(() => moveEquipInfo(right)) : null);
		}

		// from から dir の向きで、装備のある次の番号 (無ければ -1)
		private int findEquipIndex(int from, int dir)
		{
			// The loop stops at either end of the table and returns -1 there.
			for (int i = from + dir; i >= 0 && i < m_equipItems.Length; i += dir)
			{
				if (m_equipItems[i] != null)
				{
					return i;
				}
			}
			return -1;
		}

		private void moveEquipInfo(int index)
		{
			m_equipInfoIndex = index;
			showEquipInfo();
		}

		/// <summary>フッターのタブ (とステータス画面の「戻る」) でページを切り替える</summary>
		public void OnCleckFooter(PlayerStatusFooterIcon.FooterIndex index)
		{
			// Ignored until the status data exists, so tabs do nothing while another character's
			// reply is pending.
			if (!m_openLayerFlag || m_dataSet == null)
			{
				return;
			}
			switch (index)
			{
			case PlayerStatusFooterIcon.FooterIndex.Status1:
				m_control.setModeStatus();
				break;
			case PlayerStatusFooterIcon.FooterIndex.Status2:
				m_control.setModeCapability2();
				break;
			case PlayerStatusFooterIcon.FooterIndex.Equip:
				m_control.setModeEquip();
				break;
			case PlayerStatusFooterIcon.FooterIndex.Potential:
				m_control.setModePotential();
				break;
			case PlayerStatusFooterIcon.FooterIndex.Profile:
				// The profile page also needs the sex index, the character ID and the avatar URL,
				// which the other pages do not use.
				m_control.setModeProfile(m_dataSet.GetSexIndex(), m_characterId, m_avatarUrl);
				break;
			}
			// The chosen tab is marked as selected after the page switch.
			m_control.playerStatusFooter.updateStatus((int)index, PlayerStatusFooterIcon.Status.Select);
		}

		/// <summary>プロフィールのアプローチ (パーティ勧誘、贈り物、交換、フレンド申請) を押した</summary>
		public void OnClickApproach(PlayerStatusApproachItem.ApproachId approachId)
		{
			// Approaches apply only to another character's status.
			if (!m_openLayerFlag || m_isMyStatus)
			{
				return;
			}
			string failed = Util.getGameMessage((int)MessageStrId.CMN_MSG_FAILED).ToString();
			if (approachId == PlayerStatusApproachItem.ApproachId.Present)
			{
				// 贈り物の画面へ (この画面は閉じる)
				if (m_iGDS.m_presentWindow == null)
				{
					m_control.openApproachErrorDialog(failed);
					return;
				}
				// The present flow swaps exclusive layers, passing the character ID as the
				// parameter, instead of sending a request from here.
				m_iGDS.changeExclusiveLayer(m_iGDS.m_presentWindow, GameDataSet.CTRLMODE_PRESENT_WINDOW, true, m_characterId);
				return;
			}
			SendMessage sendMessage = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
			bool sent = false;
			switch (approachId)
			{
			case PlayerStatusApproachItem.ApproachId.Party:
				sent = sendMessage.clientPartyInviteRequest(m_characterId);
				break;
			case PlayerStatusApproachItem.ApproachId.Trade:
				sent = sendMessage.clientTradeRequest(m_characterId);
				break;
			case PlayerStatusApproachItem.ApproachId.Friend:
				sent = sendMessage.clientFriendInviteRequest(m_characterId);
				break;
			default:
				return;
			}
			// A failed send keeps the screen open and shows the common failure message.
			if (!sent)
			{
				m_control.openApproachErrorDialog(failed);
				return;
			}
			// 申し込んだので閉じる (相手の返事はゲーム画面に届く)
			closeLayer();
		}

		/// <summary>ひとことを (編集中の内容として) 設定し、プロフィールに出す</summary>
		public void setPlayerComment(string comment)
		{
			// Null is stored as an empty string, so checkUpdateComment always compares two
			// strings.
			m_inputPlayerComment = comment ?? string.Empty;
			if (m_control != null)
			{
				m_control.playerStatusProfile.setMessage(m_inputPlayerComment);
			}
		}

		/// <summary>ひとことを編集して、まだ送っていないか (自分のステータスのとき)</summary>
		public bool checkUpdateComment()
		{
			if (!m_isMyStatus || m_iGDS == null)
			{
				return false;
			}
			// True when the edit differs from the comment saved in m_myStatus. recvMessage updates
			// that saved comment only after the server reports success.
			return m_inputPlayerComment != m_iGDS.m_myStatus.GetPlayerComment().ToString();
		}

		public void closeLayer()
		{
			if (!m_openLayerFlag)
			{
				return;
			}
			// The flag drops first, so calling closeLayer again during teardown returns at once.
			m_openLayerFlag = false;
			if (m_control != null)
			{
				m_control.release();
			}
			if (m_windowObj != null)
			{
				Object.Destroy(m_windowObj);
			}
			m_control = null;
			m_windowObj = null;
			m_dataSet = null;

			// The delegate is taken and cleared before the checks, so it runs at most once and is
			// dropped even when the close did not come from the return button.
			OnReturnDelegate returnDelegate = onReturnDelegate;
			onReturnDelegate = null;
			if (m_returnBtnClicked)
			{
				if (returnDelegate != null)
				{
					// 呼び出し元の画面へ戻る
					returnDelegate();
				}
				else
				{
					// Without a delegate, isReturnMenu then reports whether the close came from
					// the C button.
					m_isReturnMenu = m_CButtonFlg;
				}
			}
		}

		public void exitLayer()
		{
		}

		public bool keyEventProceed(MultiKeyInput mkeyInput)
		{
			return m_openLayerFlag;
		}

		public bool proceed(float oneFrameSpeed)
		{
			if (!m_openLayerFlag)
			{
				return false;
			}
			if (m_windowObj == null)
			{
				// The prefab was destroyed from outside, so the layer closes and reports itself
				// closed this frame.
				closeLayer();
				return false;
			}
			// 自分のステータスは今の HP・MP を出し続ける
			if (m_AutoUpdateOK != AUTO_UPDATE_NG && m_dataSet != null)
			{
				// Reads m_myStatus directly, so HP and MP changes during play show up every frame.
				m_control.playerStatusCapability.updateStatus(m_iGDS.m_myStatus);
			}
			return m_openLayerFlag;
		}

		public bool isReturnMenu()
		{
			return m_isReturnMenu;
		}

		public void draw(Graphics g)
		{
		}

		public void rotateSetting()
		{
			// Rotation is passed on only after the pages have been set up.
			if (m_openLayerFlag && m_dataSet != null)
			{
				m_control.rotateSetting();
			}
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			// Replies that arrive after the layer has closed are dropped.
			if (!m_openLayerFlag)
			{
				return;
			}
			switch (protocolType)
			{
			case SV_GET_PCSTATUS_RESULT8:
				recvPcStatus(binAdp);
				break;
			case SV_UPDATE_PLAYER_COMMENT_RESULT:
				{
					// Two adapters over the same buffer let this code read the result code while
					// the control reads the message from offset 0.
					byte[] data = binAdp.getBuff();
					BinaryAdapter result = new BinaryAdapter(data, 0, data.Length);
					if (result.readInt32() == (int)FailedReason.NONE)
					{
						// Only a success result commits the edited text to m_myStatus. On failure
						// the edit stays pending for checkUpdateComment.
						m_iGDS.m_myStatus.m_playerComment = new wrap.String(m_inputPlayerComment);
					}
					m_control.recvUpdatePlayerCommentResult(new BinaryAdapter(data, 0, data.Length));
				}
				break;
			}
		}

		private void recvPcStatus(BinaryAdapter ba)
		{
			int result = ba.readInt32();
			int characterId = ba.readInt32();
			// A reply whose character ID differs from the one requested is ignored.
			if (characterId != m_characterId)
			{
				return;
			}
			// On failure the error dialog opens and no page is built, so another character's
			// screen stays without data.
			if (result != 0)
			{
				m_control.openApproachErrorDialog(Util.getGameMessage((int)MessageStrId.CMN_MSG_FAILED).ToString());
				return;
			}
			PlayerDataSet p = new PlayerDataSet();
			p.m_characterId = characterId;
			p.m_name = ba.readString();
			p.m_nameId = ba.readString();
			p.m_designationName = ba.readString();
			p.m_playerComment = ba.readString();
			// The avatar URL is kept for the profile page, and it is used for the player's own
			// status as well.
			m_avatarUrl = ba.readString();
			p.m_classId = ba.readInt8();
			p.m_sex = ba.readInt8();
			p.m_face = ba.readInt8();
			p.m_hairType = ba.readInt8();
			p.m_hairColor = ba.readInt8();
			p.m_modelId = ba.readInt32();
			p.m_modelScale = ba.readInt32();
			p.m_level = ba.readInt16();
			p.nNowExp = ba.readInt32();
			p.nNextLevel = ba.readInt32();
			p.m_skillLevel = ba.readInt16();
			p.nNowSkillExp = ba.readInt32();
			p.nNextSkillLevel = ba.readInt32();
			p.m_hp = ba.readInt32();
			p.m_maxHp = ba.readInt32();
			p.m_mp = ba.readInt32();
			p.m_maxMp = ba.readInt32();
			p.m_atk = ba.readInt32();
			p.m_atkPs = ba.readInt32();
			p.m_def = ba.readInt32();
			p.m_defPs = ba.readInt32();
			p.m_matk = ba.readInt32();
			p.m_avoid = ba.readInt32();
			p.nStrPoint = ba.readInt32();
			p.m_strPs = ba.readInt32();
			p.nVitPoint = ba.readInt32();
			p.m_vitPs = ba.readInt32();
			p.nAgiPoint = ba.readInt32();
			p.m_agiPs = ba.readInt32();
			p.nIntPoint = ba.readInt32();
			p.m_intPs = ba.readInt32();
			p.nDexPoint = ba.readInt32();
			p.m_dexPs = ba.readInt32();
			p.nMndPoint = ba.readInt32();
			p.m_mndPs = ba.readInt32();
			p.m_guard = ba.readInt32();
			p.m_hit = ba.readInt32();
			p.m_heal = ba.readInt32();
			p.m_pcrit = ba.readInt32();
			p.m_mcrit = ba.readInt32();
			p.m_castingSpeed = ba.readInt32();
			p.m_rstCritical = ba.readInt32();
			p.m_rstSleep = ba.readInt32();
			p.m_rstStun = ba.readInt32();
			p.m_rstPoison = ba.readInt32();
			p.m_rstSilence = ba.readInt32();
			p.m_rstRoot = ba.readInt32();
			p.m_rstSnare = ba.readInt32();
			p.m_rstPhysical = ba.readInt32();
			p.m_rstMagic = ba.readInt32();
			p.m_rstFire = ba.readInt32();
			p.m_rstWind = ba.readInt32();
			p.m_rstWater = ba.readInt32();
			p.m_rstEarth = ba.readInt32();
			p.m_rstHoly = ba.readInt32();
			p.m_rstDark = ba.readInt32();
			p.m_defEffect = ba.readInt32();
			p.m_pcritDmgRateMin = ba.readInt32();
			p.m_pcritDmgRateMax = ba.readInt32();
			p.m_mcritDmgRateMin = ba.readInt32();
			p.m_mcritDmgRateMax = ba.readInt32();
			p.m_guardEffectMin = ba.readInt32();
			p.m_guardEffectMax = ba.readInt32();
			int equipNum = ba.readInt8();
			p.itemEquip = new ItemDataSet[equipNum];
			for (int i = 0; i < equipNum; i++)
			{
				ItemDataSet e = new ItemDataSet();
				e.nCategory = GameDataSet.ITEM_CATEGORY_EQUIP;
				e.nEquipPoint = ba.readInt32();
				e.setName(ba.readString());
				e.stDressUpItemName = ba.readString();
				e.nItemSrcId = ba.readInt32();
				e.nAttachId = ba.readInt32();
				e.nEquipDispModelId = ba.readInt32();
				e.nEquipDispTextureId = ba.readInt32();
				e.nWeaponType = ba.readInt32();
				e.nEquipType = ba.readInt32();
				// The slot bit is derived from the equip point read above, so it must be computed
				// after that field.
				e.nSrcEquipPointBit = e.convEquipPointBit(e.nEquipPoint);
				p.itemEquip[i] = e;
			}
			int potentialNum = ba.readInt16();
			PlayerDataSet.PotentialSkillData[] potentials = new PlayerDataSet.PotentialSkillData[potentialNum];
			for (int i = 0; i < potentialNum; i++)
			{
				PlayerDataSet.PotentialSkillData d = new PlayerDataSet.PotentialSkillData();
				d.m_lineId = ba.readInt32();
				d.m_iconId = ba.readInt32();
				d.m_skillName = ba.readString();
				d.m_skillExposition = ba.readString();
				potentials[i] = d;
			}
			// Potentials are replaced on every accepted reply, including the player's own.
			m_potentialList = potentials;

			// For the player, m_dataSet was already set in openLayer, so the parsed PlayerDataSet
			// is discarded and only the potentials and avatar URL take effect.
			if (m_dataSet == null)
			{
				// 他人のステータスが届いた
				m_dataSet = p;
				setupPages();
			}
			else
			{
				// 自分のステータスは表示済み: ポテンシャルだけ入れ直す
				m_control.playerStatusPotentialControl.addItem(m_potentialList);
			}
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			recvMessage(protocolType, new BinaryAdapter(data, 0, dataLength));
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}
	}
}

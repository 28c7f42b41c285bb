using System;
using TJL;
using belmelin;
using ralleBex;

using String = wrap.String;

namespace misaRex
{
	/// <summary>
	/// サーバへの要求の送信。1要求1メソッドで、ITJL (INSTANCEID.TJL) にプロトコルIDと項目を書く。
	/// 各メソッドの上のコメントが本体の項目順。型の書き方:
	///   int = int32、int8 = 1バイト、long = int32 上位 + int32 下位、bool = int8 (0/1)、
	///   float = int32 (IEEE754 のビット)、String = int32 長さ + UTF-8 + 0 終端 (長さは 0 終端を含む)、
	///   list = int32 個数 + 要素。すべてビッグエンディアン。
	/// 戻り値: 送信キューに積めたら true (未接続なら false)。
	/// </summary>
	public class SendMessage : PROTOCOL_ID
	{
		// ---- アイテム一覧、職業、ガシャ、パーティ募集 ----

		// CL_ITEMLIST_REQUEST: int itemListType (SyncItemManager.ItemListType)
		public bool clientItemListRequest(int itemListType)
		{
			if (!begin(CL_ITEMLIST_REQUEST)) return false;
			m_tjl.writeInt32(itemListType);
			return end();
		}

		// CL_JOB_CHANGE_LIST_REQUEST: (本体なし)
		public bool clientJobChangeListRequest()
		{
			if (!begin(CL_JOB_CHANGE_LIST_REQUEST)) return false;
			return end();
		}

		// CL_JOB_SKILL_LIST_REQUEST: int classId
		public bool clientJobSkillListRequest(int classId)
		{
			if (!begin(CL_JOB_SKILL_LIST_REQUEST)) return false;
			m_tjl.writeInt32(classId);
			return end();
		}

		// CL_ITEM_GACHA_INFO_REQUEST: int gachaType, String gachaId (空: その種類の既定のガシャ)
		public bool clientItemGachaInfoRequest(int gachaType, String gachaId)
		{
			if (!begin(CL_ITEM_GACHA_INFO_REQUEST)) return false;
			m_tjl.writeInt32(gachaType);
			m_tjl.writeString32(gachaId);
			return end();
		}

		// CL_ACCOUNT_POINT_REQUEST: (本体なし: アカウントポイントを求める)
		public bool clientAccountPointRequest()
		{
			if (!begin(CL_ACCOUNT_POINT_REQUEST)) return false;
			return end();
		}

		// CL_GACHA_POINT_REQUEST: (本体なし: ガチャポイントを求める)
		public bool clientGachaPointRequest()
		{
			if (!begin(CL_GACHA_POINT_REQUEST)) return false;
			return end();
		}

		// CL_ITEM_GACHA_LIST_REQUEST: (本体なし)
		public bool clientItemGachaListRequest()
		{
			if (!begin(CL_ITEM_GACHA_LIST_REQUEST)) return false;
			return end();
		}

		// CL_ITEM_GACHA_PLAY_REQUEST: int gachaType, String gachaId, int playMode (ItemGachaManager.PlayMode), int playCount
		public bool clientItemGachaPlayRequest(int gachaType, String gachaId, int playMode, int playCount)
		{
			if (!begin(CL_ITEM_GACHA_PLAY_REQUEST)) return false;
			m_tjl.writeInt32(gachaType);
			m_tjl.writeString32(gachaId);
			m_tjl.writeInt32(playMode);
			m_tjl.writeInt32(playCount);
			return end();
		}

		// CL_ITEM_GACHA_PLAY_RESPONSE_ANSWER: (本体なし: プレイ結果を受け取った)
		public bool clientItemGachaPlayResponseAnswer()
		{
			if (!begin(CL_ITEM_GACHA_PLAY_RESPONSE_ANSWER)) return false;
			return end();
		}

		// CL_ITEM_GACHA_BONUS_GET_ITEM_REQUEST: int gachaType, String gachaId, String gachaItemId
		public bool clientItemGachaBonusGetItemRequest(int gachaType, String gachaId, String gachaItemId)
		{
			if (!begin(CL_ITEM_GACHA_BONUS_GET_ITEM_REQUEST)) return false;
			m_tjl.writeInt32(gachaType);
			m_tjl.writeString32(gachaId);
			m_tjl.writeString32(gachaItemId);
			return end();
		}

		// CL_ITEM_GACHA_BONUS_GET_ITEM_RESPONSE_ANSWER: (本体なし: 交換結果を受け取った)
		public bool clientItemGachaBonusGetItemResponseAnswer()
		{
			if (!begin(CL_ITEM_GACHA_BONUS_GET_ITEM_RESPONSE_ANSWER)) return false;
			return end();
		}

		// CL_ITEM_GACHA_BADGE_INFO_REQUEST: (本体なし)
		public bool clientItemGachaBadgeInfoRequest()
		{
			if (!begin(CL_ITEM_GACHA_BADGE_INFO_REQUEST)) return false;
			return end();
		}

		// CL_PARTY_RECRUIT_LIST_REQUEST: bool byName, String recruitName, int recruitType, int zoneId, int questId,
		//   int towerId, int lvMin, int lvMax, int conditionFlags
		public bool clientPartyRecruitListRequest(bool byName, String recruitName, int recruitType, int zoneId, int questId,
				int towerId, int lvMin, int lvMax, int conditionFlags)
		{
			if (!begin(CL_PARTY_RECRUIT_LIST_REQUEST)) return false;
			m_tjl.writeInt8(byName ? 1 : 0);
			m_tjl.writeString32(recruitName);
			m_tjl.writeInt32(recruitType);
			m_tjl.writeInt32(zoneId);
			m_tjl.writeInt32(questId);
			m_tjl.writeInt32(towerId);
			m_tjl.writeInt32(lvMin);
			m_tjl.writeInt32(lvMax);
			m_tjl.writeInt32(conditionFlags);
			return end();
		}

		// CL_PARTY_RECRUIT_CONDITION_DATA_REQUEST: (本体なし)
		public bool clientPartyRecruitConditionDataRequest()
		{
			if (!begin(CL_PARTY_RECRUIT_CONDITION_DATA_REQUEST)) return false;
			return end();
		}

		// CL_PARTY_RECRUIT_COUNT_MAP_REQUEST: int recruitType
		public bool clientPartyRecruitCountMapRequest(int recruitType)
		{
			if (!begin(CL_PARTY_RECRUIT_COUNT_MAP_REQUEST)) return false;
			m_tjl.writeInt32(recruitType);
			return end();
		}

		// CL_PARTY_RECRUIT_INFO_REQUEST: int recruitId
		public bool clientPartyRecruitInfoRequest(int recruitId)
		{
			if (!begin(CL_PARTY_RECRUIT_INFO_REQUEST)) return false;
			m_tjl.writeInt32(recruitId);
			return end();
		}

		// CL_PARTY_RECRUIT_START_REQUEST: int recruitType, int zoneId, int questId, int towerId, int lvMin, int lvMax,
		//   int conditionFlags, String recruitName, String comment, String password
		public bool clientPartyRecruitStartRequest(int recruitType, int zoneId, int questId, int towerId, int lvMin, int lvMax,
				int conditionFlags, String recruitName, String comment, String password)
		{
			if (!begin(CL_PARTY_RECRUIT_START_REQUEST)) return false;
			writeRecruitEdit(recruitType, zoneId, questId, towerId, lvMin, lvMax, conditionFlags, recruitName, comment, password);
			return end();
		}

		// CL_PARTY_RECRUIT_EDIT_REQUEST: 項目は CL_PARTY_RECRUIT_START_REQUEST と同じ
		public bool clientPartyRecruitEditRequest(int recruitType, int zoneId, int questId, int towerId, int lvMin, int lvMax,
				int conditionFlags, String recruitName, String comment, String password)
		{
			if (!begin(CL_PARTY_RECRUIT_EDIT_REQUEST)) return false;
			writeRecruitEdit(recruitType, zoneId, questId, towerId, lvMin, lvMax, conditionFlags, recruitName, comment, password);
			return end();
		}

		private void writeRecruitEdit(int recruitType, int zoneId, int questId, int towerId, int lvMin, int lvMax,
				int conditionFlags, String recruitName, String comment, String password)
		{
			m_tjl.writeInt32(recruitType);
			m_tjl.writeInt32(zoneId);
			m_tjl.writeInt32(questId);
			m_tjl.writeInt32(towerId);
			m_tjl.writeInt32(lvMin);
			m_tjl.writeInt32(lvMax);
			m_tjl.writeInt32(conditionFlags);
			m_tjl.writeString32(recruitName);
			m_tjl.writeString32(comment);
			m_tjl.writeString32(password);
		}

		// CL_PARTY_RECRUIT_STOP_REQUEST: (本体なし)
		public bool clientPartyRecruitStopRequest()
		{
			if (!begin(CL_PARTY_RECRUIT_STOP_REQUEST)) return false;
			return end();
		}

		// CL_PARTY_RECRUIT_LEAVE_REQUEST: (本体なし)
		public bool clientPartyRecruitLeaveRequest()
		{
			if (!begin(CL_PARTY_RECRUIT_LEAVE_REQUEST)) return false;
			return end();
		}

		// CL_PARTY_RECRUIT_JOIN_REQUEST: int recruitId, String password
		public bool clientPartyRecruitJoinRequest(int recruitId, String password)
		{
			if (!begin(CL_PARTY_RECRUIT_JOIN_REQUEST)) return false;
			m_tjl.writeInt32(recruitId);
			m_tjl.writeString32(password);
			return end();
		}

		// CL_PARTY_RECRUIT_AUTO_JOIN_REQUEST: int recruitType, int questId
		public bool clientPartyRecruitAutoJoinRequest(int recruitType, int questId)
		{
			if (!begin(CL_PARTY_RECRUIT_AUTO_JOIN_REQUEST)) return false;
			m_tjl.writeInt32(recruitType);
			m_tjl.writeInt32(questId);
			return end();
		}

		// CL_PARTY_RECRUIT_MEMBER_READY_REQUEST: (本体なし)
		public bool clientPartyRecruitMemberReadyRequest()
		{
			if (!begin(CL_PARTY_RECRUIT_MEMBER_READY_REQUEST)) return false;
			return end();
		}

		// CL_PARTY_RECRUIT_OWNER_READY_REQUEST: (本体なし)
		public bool clientPartyRecruitOwnerReadyRequest()
		{
			if (!begin(CL_PARTY_RECRUIT_OWNER_READY_REQUEST)) return false;
			return end();
		}

		// ---- ここまで ----

		/// <summary>clientItemCommandNotify のコマンド (残りは pb.Command)</summary>
		public enum ITEM_COMMAND_TYPE
		{
			EQUIP = 0,	// 装備・解除 (param1: 装備箇所 0 は解除, param2: ジョブ)
			LINK = 4,	// ドレスアップリンク
		}

		/// <summary>ステータス振り分け要求のコマンド</summary>
		public enum StatAllocationCommandId
		{
			ADD_POINT = 1,
			BULK_ADD_POINT = 2,
		}

		// 申し込み系のコマンド
		private const int ACTION_COMMAND_PARTY = 1048576;
		private const int PARTY_COMMAND_INVITE = 1;
		private const int TRADE_COMMAND_REQUEST = 1;
		private const int TRADE_COMMAND_REFUSE = 2;
		private const int FRIEND_COMMAND_INVITE = 1;

		// スキルツリー要求のコマンド
		private const int SKILL_TREE_COMMAND_BULK_UNLOCK = 1;

		/// <summary>スキルツリーで解放するスキル 1つ</summary>
		public class SkillTreeUnlockSkillData
		{
			public int m_skillId;
			public int m_level;

			public SkillTreeUnlockSkillData(int skillId, int level)
			{
				m_skillId = skillId;
				m_level = level;
			}
		}

		/// <summary>ステータス 1つへの振り分け</summary>
		public class StatAllocationData
		{
			public PlayerDataSet.StatusId m_statusId;
			public int m_addPoint;		// 加えるポイント
			public int m_totalPoint;	// 加えた後の値

			public StatAllocationData(PlayerDataSet.StatusId statusId, int addPoint, int totalPoint)
			{
				m_statusId = statusId;
				m_addPoint = addPoint;
				m_totalPoint = totalPoint;
			}
		}

		/// <summary>ドレスアップリンクの 1箇所 (主装備と従装備)</summary>
		public class LinkSetItem
		{
			public int m_equipIndex;						// 装備箇所 (0から)
			public long m_mainItemId;						// 主装備 (0: 解除)
			public long m_appearanceItemId;
			public int m_specialSkillId;
			public wrap.Vector m_subItemList = new wrap.Vector();	// 従装備のアイテムID (long)
		}

		private ITJL m_tjl;

		public SendMessage()
		{
		}

		private bool begin(int protocolId)
		{
			m_tjl = (ITJL)InstanceManager.getInstance().getInstance(INSTANCEID.TJL);
			if (!m_tjl.writeBegin())
			{
				Utilwl3d.log(3, "SendMessage: not connected, protocolId=" + protocolId);
				return false;
			}
			m_tjl.writeInt32(protocolId);
			return true;
		}

		private void writeLong(long v)
		{
			m_tjl.writeInt32((int)(v >> 32));
			m_tjl.writeInt32((int)v);
		}

		private void writePos(Vector3D pos)
		{
			m_tjl.writeInt32(BitConverter.SingleToInt32Bits((float)pos.getX()));
			m_tjl.writeInt32(BitConverter.SingleToInt32Bits((float)pos.getY()));
			m_tjl.writeInt32(BitConverter.SingleToInt32Bits((float)pos.getZ()));
		}

		private bool end()
		{
			return m_tjl.writeEnd();
		}

		// CL_ZONE_CHANGE_REQUEST_RESULT_OK: int zoneId (ゾーン移動要求への了解)
		public bool clientZoneChangeRequestResultOk(int zoneId)
		{
			if (!begin(CL_ZONE_CHANGE_REQUEST_RESULT_OK)) return false;
			m_tjl.writeInt32(zoneId);
			return end();
		}

		// CL_GET_PCSTATUS_NOTIFY8: int characterId
		public bool clientGetPcStatusNotify8(int characterId)
		{
			if (!begin(CL_GET_PCSTATUS_NOTIFY8)) return false;
			m_tjl.writeInt32(characterId);
			return end();
		}

		// CL_MY_PLSTATUS_REQUEST5: 本体なし (自キャラのステータスとスキル一覧を求める)
		public bool clientMyPlStatusRequest5()
		{
			if (!begin(CL_MY_PLSTATUS_REQUEST5)) return false;
			return end();
		}

		// CL_PASSIVE_SKILL_LIST_REQUEST: 本体なし
		public bool clientPassiveSkillListRequest()
		{
			if (!begin(CL_PASSIVE_SKILL_LIST_REQUEST)) return false;
			return end();
		}

		// CL_SUCCESSION_SKILLLIST_REQUEST: 本体なし
		public bool clientSuccessionSkillListRequest()
		{
			if (!begin(CL_SUCCESSION_SKILLLIST_REQUEST)) return false;
			return end();
		}

		// CL_SUCCESSION_SKILL_COMMAND_NOTIFY: int skillId (今の職業に付ける・外す)
		public bool clientSuccessionSkillCommandNotify(int skillId)
		{
			if (!begin(CL_SUCCESSION_SKILL_COMMAND_NOTIFY)) return false;
			m_tjl.writeInt32(skillId);
			return end();
		}

		// CL_PARTY_MATCHING_AREA_LIST_REQUEST: 本体なし
		public bool clientPartyMatchingAreaListRequest()
		{
			if (!begin(CL_PARTY_MATCHING_AREA_LIST_REQUEST)) return false;
			return end();
		}

		// CL_PARTY_MATCHING_JOIN_REQUEST: int type, int contentId
		public bool clientPartyMatchingJoinRequest(int type, int contentId)
		{
			if (!begin(CL_PARTY_MATCHING_JOIN_REQUEST)) return false;
			m_tjl.writeInt32(type);
			m_tjl.writeInt32(contentId);
			return end();
		}

		// CL_PARTY_MATCHING_WITHDRAW_REQUEST: 本体なし
		public bool clientPartyMatchingWithdrawRequest()
		{
			if (!begin(CL_PARTY_MATCHING_WITHDRAW_REQUEST)) return false;
			return end();
		}

		// パーティーへの誘い: CL_ACTION_COMMAND_NOTIFY のパーティーコマンド (1048576)、param1 = 1 (誘う), param2 = 相手のキャラクターID
		public bool clientPartyInviteRequest(int characterId)
		{
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			return clientActionCommandNotify(gds.m_myPos, gds.getJumpCounter(), ACTION_COMMAND_PARTY, PARTY_COMMAND_INVITE, characterId, new String(string.Empty));
		}

		// CL_TRADE_COMMAND_NOTIFY2: int command (1: 申し込み), int characterId
		public bool clientTradeRequest(int characterId)
		{
			if (!begin(CL_TRADE_COMMAND_NOTIFY2)) return false;
			m_tjl.writeInt32(TRADE_COMMAND_REQUEST);
			m_tjl.writeInt32(characterId);
			return end();
		}

		// CL_TRADE_COMMAND_NOTIFY2: int command (2: 断る), int tradeId (届いた申し込みの交換ID)
		public bool clientTradeRefuse(int tradeId)
		{
			if (!begin(CL_TRADE_COMMAND_NOTIFY2)) return false;
			m_tjl.writeInt32(TRADE_COMMAND_REFUSE);
			m_tjl.writeInt32(tradeId);
			return end();
		}

		// CL_CHAT_MESSAGE_REQUEST: String message (自由文チャットの1行)
		public bool clientChatMessageRequest(String message)
		{
			if (!begin(CL_CHAT_MESSAGE_REQUEST)) return false;
			m_tjl.writeString32(message);
			return end();
		}

		// CL_FRIEND_COMMAND_NOTIFY: int command (1: 申請), int characterId
		public bool clientFriendInviteRequest(int characterId)
		{
			if (!begin(CL_FRIEND_COMMAND_NOTIFY)) return false;
			m_tjl.writeInt32(FRIEND_COMMAND_INVITE);
			m_tjl.writeInt32(characterId);
			return end();
		}

		// CL_CHARACTER_LIST_REQUEST2: bool challengeMap
		public bool clientCharacterListRequest2(bool challengeMap)
		{
			if (!begin(CL_CHARACTER_LIST_REQUEST2)) return false;
			m_tjl.writeInt8(challengeMap ? 1 : 0);
			return end();
		}

		// CL_ACCOUNT_ACTION_NOTIFY: int type, int characterId, String name, int param2, int param3, int param4,
		//   String paramS1, String memo
		public bool clientAccountActionNotify(int type, int characterId, String name, int param2, int param3, int param4, String paramS1, String memo)
		{
			if (!begin(CL_ACCOUNT_ACTION_NOTIFY)) return false;
			m_tjl.writeInt32(type);
			m_tjl.writeInt32(characterId);
			m_tjl.writeString32(name);
			m_tjl.writeInt32(param2);
			m_tjl.writeInt32(param3);
			m_tjl.writeInt32(param4);
			m_tjl.writeString32(paramS1);
			m_tjl.writeString32(memo);
			return end();
		}

		// CL_ACTION_COMMAND_NOTIFY: float x, y, z, int jumpCounter, int commandId, int param1, int param2,
		//   String text, int param3, int param4
		// (この形は param3 = param4 = -1)
		public bool clientActionCommandNotify(Vector3D pos, int jumpCounter, int commandId, int param1, int param2, String text)
		{
			return clientActionCommandNotify(pos, jumpCounter, commandId, param1, param2, text, -1, -1);
		}

		public bool clientActionCommandNotify(Vector3D pos, int jumpCounter, int commandId, int param1, int param2, String text, int param3, int param4)
		{
			if (!begin(CL_ACTION_COMMAND_NOTIFY)) return false;
			writePos(pos);
			m_tjl.writeInt32(jumpCounter);
			m_tjl.writeInt32(commandId);
			m_tjl.writeInt32(param1);
			m_tjl.writeInt32(param2);
			m_tjl.writeString32(text);
			m_tjl.writeInt32(param3);
			m_tjl.writeInt32(param4);
			return end();
		}

		// 同じ CL_ACTION_COMMAND_NOTIFY (text は空文字列)。クライアント側では何もしない設定変更などの通知
		public bool clientActionCommandNotifyNetOnly(Vector3D pos, int jumpCounter, int commandId, int param1, int param2, int param3, int param4)
		{
			return clientActionCommandNotify(pos, jumpCounter, commandId, param1, param2, new String(string.Empty), param3, param4);
		}

		// CL_PARTY_INVITE_RESULT: int result (0: 承諾, 1: 拒否)
		public bool clientPartyInviteResult(int result)
		{
			if (!begin(CL_PARTY_INVITE_RESULT)) return false;
			m_tjl.writeInt32(result);
			return end();
		}

		// CL_ITEM_COMMAND_NOTIFY: int commandId, long itemId, int param1, int param2, int reqNo
		public bool clientItemCommandNotify(int commandId, long itemId, int param1, int param2, int reqNo)
		{
			if (!begin(CL_ITEM_COMMAND_NOTIFY)) return false;
			m_tjl.writeInt32(commandId);
			writeLong(itemId);
			m_tjl.writeInt32(param1);
			m_tjl.writeInt32(param2);
			m_tjl.writeInt32(reqNo);
			return end();
		}

		// CL_ITEM_DRESS_UP_COMMAND_NOTIFY: int commandId, long itemId, long materialItemId (分離では 0)
		public bool clientItemDressUpCommandNotify(int commandId, long itemId, long materialItemId)
		{
			if (!begin(CL_ITEM_DRESS_UP_COMMAND_NOTIFY)) return false;
			m_tjl.writeInt32(commandId);
			writeLong(itemId);
			writeLong(materialItemId);
			return end();
		}

		// CL_ITEM_EXCHANGE_NOTIFY: long itemId
		public bool clientItemExchangeNotify(long itemId)
		{
			if (!begin(CL_ITEM_EXCHANGE_NOTIFY)) return false;
			writeLong(itemId);
			return end();
		}

		// CL_BOOSTITEM_USED_AT_ONCE_LIST_REQUEST: int targetGroup, int targetId, list of long itemId
		public bool clientBoostItemUsedAtOnceNotify(int targetGroup, int targetId, wrap.Vector itemIdList)
		{
			if (!begin(CL_BOOSTITEM_USED_AT_ONCE_LIST_REQUEST)) return false;
			m_tjl.writeInt32(targetGroup);
			m_tjl.writeInt32(targetId);
			m_tjl.writeInt32(itemIdList.size());
			for (int i = 0; i < itemIdList.size(); i++)
			{
				writeLong(Convert.ToInt64(itemIdList.elementAt(i)));
			}
			return end();
		}

		// CL_BULK_ITEM_COMMAND_NOTIFY: int command (ClientBulkItemCommand), list of { long itemId, int num }
		public bool clientBulkItemCommandNotify(uint command, long[] itemIdList, int[] numList)
		{
			if (!begin(CL_BULK_ITEM_COMMAND_NOTIFY)) return false;
			m_tjl.writeInt32((int)command);
			m_tjl.writeInt32(itemIdList.Length);
			for (int i = 0; i < itemIdList.Length; i++)
			{
				writeLong(itemIdList[i]);
				m_tjl.writeInt32(numList[i]);
			}
			return end();
		}

		// CL_VENDOR_COMMAND_NOTIFY: int command (CItemListWindow.VENDOR_COMMAND_*), int itemSrcId (課金アイテムの一覧: 商品カテゴリ), int num
		public bool clientVendorCommandNotify(int command, int itemSrcId, int num)
		{
			if (!begin(CL_VENDOR_COMMAND_NOTIFY)) return false;
			m_tjl.writeInt32(command);
			m_tjl.writeInt32(itemSrcId);
			m_tjl.writeInt32(num);
			return end();
		}

		// CL_DELIVERY_ITEM_COMMAND_REQUEST: int command (CItemListWindow.DELIVERY_COMMAND_*), long itemId, int num,
		//   int characterId (贈る相手)
		public bool clientDeliveryItemCommandRequest(int command, long itemId, int num, int characterId)
		{
			if (!begin(CL_DELIVERY_ITEM_COMMAND_REQUEST)) return false;
			m_tjl.writeInt32(command);
			writeLong(itemId);
			m_tjl.writeInt32(num);
			m_tjl.writeInt32(characterId);
			return end();
		}

		// CL_DRESSUP_LINK_COMMAND_REQUEST: int linkSetId, int equipIndex, long mainItemId, long appearanceItemId,
		//   int specialSkillId, list of long subItemId
		public bool clientDressUpLinkCommandRequest(int linkSetId, LinkSetItem item)
		{
			if (!begin(CL_DRESSUP_LINK_COMMAND_REQUEST)) return false;
			m_tjl.writeInt32(linkSetId);
			m_tjl.writeInt32(item.m_equipIndex);
			writeLong(item.m_mainItemId);
			writeLong(item.m_appearanceItemId);
			m_tjl.writeInt32(item.m_specialSkillId);
			m_tjl.writeInt32(item.m_subItemList.size());
			for (int i = 0; i < item.m_subItemList.size(); i++)
			{
				writeLong(Convert.ToInt64(item.m_subItemList.elementAt(i)));
			}
			return end();
		}

		// CL_DRESSUP_LINK_SET_NAME_CHANGE_REQUEST: int linkSetId, String name
		public bool clientDressUpLinkSetNameCheangeResult(int linkSetId, String name)
		{
			if (!begin(CL_DRESSUP_LINK_SET_NAME_CHANGE_REQUEST)) return false;
			m_tjl.writeInt32(linkSetId);
			m_tjl.writeString32(name);
			return end();
		}

		// CL_JOB_LINK_SET_CHANGE_REQUEST: int jobId, int linkSetId
		public bool clientJobLinkSetCheangeRequest(int jobId, int linkSetId)
		{
			if (!begin(CL_JOB_LINK_SET_CHANGE_REQUEST)) return false;
			m_tjl.writeInt32(jobId);
			m_tjl.writeInt32(linkSetId);
			return end();
		}

		// CL_GACHA_TUTORIAL_STATUS_RESPONSE: int state (GachaTutorialStatus.State)
		public bool clientGachaTutorilStatusResponse(GachaTutorialStatus.State state)
		{
			if (!begin(CL_GACHA_TUTORIAL_STATUS_RESPONSE)) return false;
			m_tjl.writeInt32((int)state);
			return end();
		}

		// CL_GACHA_IMAGE_HASH_REQUEST: String imagePath, String hash
		public bool gachaImageHashRequest(String imagePath, String hash)
		{
			if (!begin(CL_GACHA_IMAGE_HASH_REQUEST)) return false;
			m_tjl.writeString32(imagePath);
			m_tjl.writeString32(hash);
			return end();
		}

		// CL_ACHIEVEMENT_REWARD_REQUEST: int achievementId
		public bool clientAchievementRewardRequest(int achievementId)
		{
			if (!begin(CL_ACHIEVEMENT_REWARD_REQUEST)) return false;
			m_tjl.writeInt32(achievementId);
			return end();
		}

		// CL_ACHIEVEMENT_ACCEPT_REWARD_REQUEST: (本体なし)
		public bool clientAchievementAcceptRewardRequest()
		{
			if (!begin(CL_ACHIEVEMENT_ACCEPT_REWARD_REQUEST)) return false;
			return end();
		}

		// CL_SKILL_TREE_INFO_REQUEST: int reqNo
		public bool clientSkillTreeInfoRequest(int reqNo)
		{
			if (!begin(CL_SKILL_TREE_INFO_REQUEST)) return false;
			m_tjl.writeInt32(reqNo);
			return end();
		}

		// CL_SKILL_TREE_COMMAND_REQUEST: int reqNo, int command (1: 一括解放), int classId,
		//   list of { int skillId, int level }
		public bool clientSkillTreeCommandRequest_BulkUnlock(int reqNo, int classId, SkillTreeUnlockSkillData[] unlockList)
		{
			if (!begin(CL_SKILL_TREE_COMMAND_REQUEST)) return false;
			m_tjl.writeInt32(reqNo);
			m_tjl.writeInt32(SKILL_TREE_COMMAND_BULK_UNLOCK);
			m_tjl.writeInt32(classId);
			m_tjl.writeInt32(unlockList.Length);
			for (int i = 0; i < unlockList.Length; i++)
			{
				m_tjl.writeInt32(unlockList[i].m_skillId);
				m_tjl.writeInt32(unlockList[i].m_level);
			}
			return end();
		}

		// CL_STAT_ALLOCATION_COMMAND_REQUEST: int reqNo, int command (StatAllocationCommandId),
		//   list of { int statusId, int addPoint, int totalPoint } (ADD_POINT は 1個)
		public bool clientStatAllocationCommandRequest_AddPoint(int reqNo, PlayerDataSet.StatusId statusId, int addPoint, int totalPoint)
		{
			StatAllocationData[] list = { new StatAllocationData(statusId, addPoint, totalPoint) };
			return statAllocationCommandRequest(reqNo, StatAllocationCommandId.ADD_POINT, list);
		}

		public bool clientStatAllocationCommandRequest_BulkAddPoint(int reqNo, StatAllocationData[] list)
		{
			return statAllocationCommandRequest(reqNo, StatAllocationCommandId.BULK_ADD_POINT, list);
		}

		private bool statAllocationCommandRequest(int reqNo, StatAllocationCommandId command, StatAllocationData[] list)
		{
			if (!begin(CL_STAT_ALLOCATION_COMMAND_REQUEST)) return false;
			m_tjl.writeInt32(reqNo);
			m_tjl.writeInt32((int)command);
			m_tjl.writeInt32(list.Length);
			for (int i = 0; i < list.Length; i++)
			{
				m_tjl.writeInt32((int)list[i].m_statusId);
				m_tjl.writeInt32(list[i].m_addPoint);
				m_tjl.writeInt32(list[i].m_totalPoint);
			}
			return end();
		}

		// CL_WORLD_EVENT_PARTICIPATION_NOTIFY: (本体なし: 場所を選ばずに参加)
		public bool clientWorldEventParticipationNotify()
		{
			if (!begin(CL_WORLD_EVENT_PARTICIPATION_NOTIFY)) return false;
			return end();
		}

		// CL_WORLD_EVENT_PARTICIPATION_NOTIFY: int id (選んだ防衛戦の場所)
		public bool clientWorldEventParticipationNotify(int id)
		{
			if (!begin(CL_WORLD_EVENT_PARTICIPATION_NOTIFY)) return false;
			m_tjl.writeInt32(id);
			return end();
		}

		// CV_UPDATE_PLAYER_COMMENT_REQUEST: String comment
		public bool sendUpdatePlayerCommentRequest(String comment)
		{
			if (!begin(CV_UPDATE_PLAYER_COMMENT_REQUEST)) return false;
			m_tjl.writeString32(comment);
			return end();
		}

		// ---- キャラクター選択 (ModeCharaSel2、CCharaMakeWindow) ----

		// CL_CHARACTER_CREATE_REQUEST: String name, int sex, int classId, int face, int hairType, int hairColor,
		//   bool challengeMap
		public bool clientCharacterCreateRequest(String name, int sex, int classId, int face, int hairType, int hairColor, bool challengeMap)
		{
			if (!begin(CL_CHARACTER_CREATE_REQUEST)) return false;
			m_tjl.writeString32(name);
			m_tjl.writeInt32(sex);
			m_tjl.writeInt32(classId);
			m_tjl.writeInt32(face);
			m_tjl.writeInt32(hairType);
			m_tjl.writeInt32(hairColor);
			m_tjl.writeInt8(challengeMap ? 1 : 0);
			return end();
		}

		// CL_CHARACTER_DELETE_REQUEST: int characterId
		public bool clientCharacterDeleteRequest(int characterId)
		{
			if (!begin(CL_CHARACTER_DELETE_REQUEST)) return false;
			m_tjl.writeInt32(characterId);
			return end();
		}

		// CL_CHARACTER_SELECT_REQUEST: int characterId, bool challengeMap
		public bool clientCharacterSelectRequest(int characterId, bool challengeMap)
		{
			if (!begin(CL_CHARACTER_SELECT_REQUEST)) return false;
			m_tjl.writeInt32(characterId);
			m_tjl.writeInt8(challengeMap ? 1 : 0);
			return end();
		}

		// CL_CHARACTER_CHANGE_NAME_REQUEST: int characterId, String name
		public bool clientCharacterChangeNameRequest(int characterId, String name)
		{
			if (!begin(CL_CHARACTER_CHANGE_NAME_REQUEST)) return false;
			m_tjl.writeInt32(characterId);
			m_tjl.writeString32(name);
			return end();
		}

		// ---- 冒険の書、マップ、称号 ----

		// CL_ADVENTURE_NOTE_QUEST_INFO_REQUEST: (本体なし)
		public bool clientAdventureNoteQuestInfoRequest()
		{
			if (!begin(CL_ADVENTURE_NOTE_QUEST_INFO_REQUEST)) return false;
			return end();
		}

		// CL_OPEN_ADVENTURE_NOTE_QUEST_DETAILS_REQUEST: int questId
		public bool clientOpenAdventureNoteQuestDetailsRequest(int questId)
		{
			if (!begin(CL_OPEN_ADVENTURE_NOTE_QUEST_DETAILS_REQUEST)) return false;
			m_tjl.writeInt32(questId);
			return end();
		}

		// CL_ONMAP_READY_NOTIFY: (本体なし: ゾーンに入り終えた)
		public bool clientOnmapReadyNotify()
		{
			if (!begin(CL_ONMAP_READY_NOTIFY)) return false;
			return end();
		}

		// CL_DRAWOBJECTMANAGER_RENEWREQUEST5: 本体なし (自キャラの周りの描画オブジェクトを求める)
		public bool clientDrawObjectManagerRenewRequest5()
		{
			if (!begin(CL_DRAWOBJECTMANAGER_RENEWREQUEST5)) return false;
			return end();
		}

		// CL_AREA_WARP_WITH_ROND_REQUEST: int areaWarpId (ロンドを払ってワープ)
		public bool clientAreaWarpWithRondRequest(int areaWarpId)
		{
			if (!begin(CL_AREA_WARP_WITH_ROND_REQUEST)) return false;
			m_tjl.writeInt32(areaWarpId);
			return end();
		}

		// CL_MY_DESIGNATION_LIST_REQUEST: (本体なし)
		public bool clientMyDesignationListRequest()
		{
			if (!begin(CL_MY_DESIGNATION_LIST_REQUEST)) return false;
			return end();
		}

		// CL_DESIGNATION_CHANGE_REQUEST: int id x 3 (前・中・後の部品、0: なし)
		public bool clientDesignationChangeRequest(int[] ids)
		{
			if (!begin(CL_DESIGNATION_CHANGE_REQUEST)) return false;
			for (int i = 0; i < ids.Length; i++)
			{
				m_tjl.writeInt32(ids[i]);
			}
			return end();
		}
	}
}

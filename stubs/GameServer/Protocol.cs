// Stands in for the game server: the message ids it reads and writes (values copied from src/misaRex/PROTOCOL_ID.cs).
namespace ServerStandIn
{
	public static class Protocol
	{
		// log-in and connection
		public const int CL_LOGIN_REQUEST = 65539;
		public const int SV_LOGIN_REQUEST_RESULT_OK = 65552;
		public const int SV_LOGOUT_REQUEST_ONREASON = 65542;
		public const int CL_HEARTBEAT_NOTIFY = 65568;
		public const int SV_HEARTBEAT_RESPONSE = 65569;
		public const int CL_ACCOUNT_ACTION_NOTIFY = 65596;

		// characters
		public const int CL_CHARACTER_LIST_REQUEST2 = 65594;
		public const int SV_CHARACTER_LIST_NOTIFY2 = 65595;
		public const int CL_CHARACTER_CREATE_REQUEST = 65586;
		public const int SV_CHARACTER_CREATE_RESULT = 65587;
		public const int CL_CHARACTER_DELETE_REQUEST = 65588;
		public const int SV_CHARACTER_DELETE_RESULT = 65589;
		public const int CL_CHARACTER_SELECT_REQUEST = 65590;
		public const int SV_CHARACTER_SELECT_RESULT = 65591;
		public const int CL_CHARACTER_CHANGE_NAME_REQUEST = 65592;
		public const int SV_CHARACTER_CHANGE_NAME_RESULT = 65593;

		// chat and trade requests
		public const int CL_CHAT_MESSAGE_REQUEST = 131586;
		public const int SV_CHAT_MESSAGE_NOTIFY = 131585;
		public const int CL_TRADE_COMMAND_NOTIFY2 = 152336;
		public const int SV_TRADE_COMMAND_NOTIFY2 = 152344;

		// zone entry
		public const int SV_ZONE_CHANGE_REQUEST = 65543;
		public const int CL_ZONE_CHANGE_REQUEST_RESULT_OK = 65544;
		public const int SV_ZONE_IN_NOTIFY = 131076;

		// in game: my status and skills, action commands
		public const int CL_MY_PLSTATUS_REQUEST5 = 134897;
		public const int SV_MY_PLSTATUS_NOTIFY5 = 134898;
		public const int SV_SKILLLIST_NOTIFY3 = 134791;
		public const int CL_ACTION_COMMAND_NOTIFY = 131840;

		// items
		public const int CL_ITEMLIST_REQUEST = 134689;
		public const int CL_ITEM_COMMAND_NOTIFY = 134704;
		public const int CL_BULK_ITEM_COMMAND_NOTIFY = 1179648;
		public const int SV_SYNC_ITEMDATA_LIST_NOTIFY = 851969;
		public const int SV_SYNC_ITEMDATA_OPERATION_NOTIFY = 851970;

		// jobs
		public const int CL_JOB_CHANGE_LIST_REQUEST = 172033;
		public const int SV_JOB_CHANGE_LIST_RESULT = 172034;
		public const int CL_JOB_SKILL_LIST_REQUEST = 172037;
		public const int SV_JOB_SKILL_LIST_RESULT = 172038;

		// gacha
		public const int CL_ITEM_GACHA_INFO_REQUEST = 1114113;
		public const int SV_ITEM_GACHA_INFO_REQUEST_ANSWER = 1114114;
		public const int CL_ITEM_GACHA_LIST_REQUEST = 1114116;
		public const int SV_ITEM_GACHA_LIST_REQUEST_ANSWER = 1114117;
		public const int CL_ITEM_GACHA_PLAY_REQUEST = 1114129;
		public const int SV_ITEM_GACHA_PLAY_REQUEST_ANSWER = 1114130;
		public const int SV_ITEM_GACHA_PLAY_RESPONSE = 1114131;
		public const int CL_ITEM_GACHA_PLAY_RESPONSE_ANSWER = 1114132;
		public const int CL_ITEM_GACHA_BONUS_GET_ITEM_REQUEST = 1114145;
		public const int SV_ITEM_GACHA_BONUS_GET_ITEM_REQUEST_ANSWER = 1114146;
		public const int SV_ITEM_GACHA_BONUS_GET_ITEM_RESPONSE = 1114147;
		public const int CL_ITEM_GACHA_BONUS_GET_ITEM_RESPONSE_ANSWER = 1114148;
		public const int SV_ITEM_GACHA_BADGE_INFO_NOTIFY = 1114151;
		public const int CL_ITEM_GACHA_BADGE_INFO_REQUEST = 1114152;
		public const int CL_GACHA_TUTORIAL_STATUS_RESPONSE = 1118209;
		public const int SV_GACHA_TUTORIAL_STATUS_NOTIFY = 1118208;
		public const int SV_ACCOUNT_POINT_NOTIFY = 204800;
		public const int CL_ACCOUNT_POINT_REQUEST = 204801;
		public const int SV_ACCOUNT_POINT_REQUEST_NOTIFY = 204802;
		public const int CL_GACHA_IMAGE_HASH_REQUEST = 140032;

		// skill tree, achievements, profile comment
		public const int CL_SKILL_TREE_INFO_REQUEST = 1507330;
		public const int SV_SKILL_TREE_INFO_NOTIFY = 1507331;
		public const int SV_SKILL_TREE_DATA_NOTIFY = 1507329;
		public const int CL_SKILL_TREE_COMMAND_REQUEST = 1507332;
		public const int SV_SKILL_TREE_COMMAND_RESULT = 1507333;
		public const int SV_CHARACTER_TUTORIAL_STATUS_LIST_NOTIFY = 1769472;
		public const int CL_STAT_ALLOCATION_COMMAND_REQUEST = 1572864;
		public const int SV_STAT_ALLOCATION_COMMAND_RESULT = 1572865;
		public const int CL_GET_PCSTATUS_NOTIFY8 = 1642499;
		public const int SV_GET_PCSTATUS_RESULT8 = 1642500;
		public const int CL_PASSIVE_SKILL_LIST_REQUEST = 1835008;
		public const int SV_PASSIVE_SKILL_LIST_NOTIFY = 1835009;
		public const int CL_SUCCESSION_SKILLLIST_REQUEST = 134786;
		public const int SV_SUCCESSION_SKILLLIST_RESULT = 134787;
		public const int CL_SUCCESSION_SKILL_COMMAND_NOTIFY = 134788;
		public const int CL_ACHIEVEMENT_REWARD_REQUEST = 1376258;
		public const int SV_ACHIEVEMENT_REWARD_RESULT = 1376259;
		public const int SV_ACHIEVEMENT_LIST_NOTIFY = 1376256;
		public const int CL_ACHIEVEMENT_ACCEPT_REWARD_REQUEST = 1376260;
		public const int CV_UPDATE_PLAYER_COMMENT_REQUEST = 1646592;
		public const int SV_UPDATE_PLAYER_COMMENT_RESULT = 1646593;

		// party recruits
		public const int CL_PARTY_RECRUIT_LIST_REQUEST = 1310720;
		public const int SV_PARTY_RECRUIT_LIST_REQUEST_ANSWER = 1310721;
		public const int CL_PARTY_RECRUIT_INFO_REQUEST = 1310736;
		public const int SV_PARTY_RECRUIT_INFO_REQUEST_ANSWER = 1310737;
		public const int SV_PARTY_RECRUIT_INFO_NOTIFY = 1310738;
		public const int CL_PARTY_RECRUIT_JOIN_REQUEST = 1310752;
		public const int SV_PARTY_RECRUIT_JOIN_REQUEST_ANSWER = 1310753;
		public const int CL_PARTY_RECRUIT_AUTO_JOIN_REQUEST = 1310768;
		public const int SV_PARTY_RECRUIT_AUTO_JOIN_REQUEST_ANSWER = 1310769;
		public const int CL_PARTY_RECRUIT_START_REQUEST = 1310800;
		public const int SV_PARTY_RECRUIT_START_REQUEST_ANSWER = 1310801;
		public const int CL_PARTY_RECRUIT_STOP_REQUEST = 1310803;
		public const int SV_PARTY_RECRUIT_STOP_REQUEST_ANSWER = 1310804;
		public const int CL_PARTY_RECRUIT_EDIT_REQUEST = 1310816;
		public const int SV_PARTY_RECRUIT_EDIT_REQUEST_ANSWER = 1310817;
		public const int CL_PARTY_RECRUIT_MEMBER_READY_REQUEST = 1310832;
		public const int SV_PARTY_RECRUIT_MEMBER_READY_REQUEST_ANSWER = 1310833;
		public const int SV_PARTY_RECRUIT_WARP_START_NOTIFY = 1310848;
		public const int CL_PARTY_RECRUIT_CONDITION_DATA_REQUEST = 1310864;
		public const int SV_PARTY_RECRUIT_CONDITION_DATA_NOTIFY = 1310865;
		public const int SV_PARTY_RECRUIT_LEAVE_NOTIFY = 1310880;
		public const int CL_PARTY_RECRUIT_LEAVE_REQUEST = 1310881;
		public const int SV_PARTY_RECRUIT_LEAVE_REQUEST_ANSWER = 1310882;
		public const int CL_PARTY_RECRUIT_OWNER_READY_REQUEST = 1310896;
		public const int SV_PARTY_RECRUIT_OWNER_READY_REQUEST_ANSWER = 1310897;
		public const int CL_PARTY_RECRUIT_COUNT_MAP_REQUEST = 1310912;
		public const int SV_PARTY_RECRUIT_COUNT_MAP_RESPONSE = 1310913;

		// party, friends, finder
		public const int SV_PARTY_STATUS_NOTIFY6 = 134910;
		public const int SV_PARTY_INVITE_REQUEST = 168192;
		public const int CL_PARTY_INVITE_RESULT = 168208;
		public const int SV_FRIENDLIST2_NOTIFY = 134777;
		public const int CL_PARTY_MATCHING_AREA_LIST_REQUEST = 168449;
		public const int SV_PARTY_MATCHING_AREA_LIST_RESULT = 168450;
		public const int CL_PARTY_MATCHING_JOIN_REQUEST = 168451;
		public const int SV_PARTY_MATCHING_JOIN_RESULT = 168452;
		public const int CL_PARTY_MATCHING_WITHDRAW_REQUEST = 168453;
		public const int SV_PARTY_MATCHING_WITHDRAW_RESULT = 168454;
		public const int SV_PARTY_MATCHING_STATUS_NOTIFY = 168455;
		// the adventure note, maps, titles, the defensive war, what the map shows
		public const int CL_ADVENTURE_NOTE_QUEST_INFO_REQUEST = 135040;
		public const int SV_ADVENTURE_NOTE_QUEST_INFO_RESULT = 135041;
		public const int SV_QUEST_ROADMAP_NOTIFY = 167984;
		public const int CL_OPEN_ADVENTURE_NOTE_QUEST_DETAILS_REQUEST = 135045;
		public const int SV_OPEN_ADVENTURE_NOTE_QUEST_DETAILS = 135043;
		public const int SV_TRACKING_QUEST_NAVI_PATH_NOTIFY = 167970;
		public const int CL_ONMAP_READY_NOTIFY = 131083;
		public const int CLIENT_POSITION_NOTIFY = 131088;
		public const int SV_AREA_WARP_MENU_DATA_NOTIFY = 983041;
		public const int CL_AREA_WARP_WITH_ROND_REQUEST = 983042;
		public const int CL_MY_DESIGNATION_LIST_REQUEST = 917505;
		public const int SV_YOUR_DESIGNATION_LIST_NOTIFY = 917506;
		public const int CL_DESIGNATION_CHANGE_REQUEST = 917507;
		public const int SV_DESIGNATION_CHANGE_RESULT_NOTIFY = 917508;
		public const int CL_WORLD_EVENT_PARTICIPATION_NOTIFY = 786436;
		public const int SV_WORLD_EVENT_INFORMATION_NOTIFY = 790530;
		public const int SV_TREASURE_BOX_INFO_NOTIFY = 458753;
		// the draw objects around my character, a friend invite
		public const int CL_DRAWOBJECTMANAGER_RENEWREQUEST5 = 268435721;
		public const int SV_DRAWOBJECTMANAGER_RENEWRESULT5 = 268435722;
		public const int CL_FRIEND_COMMAND_NOTIFY = 134772;
	}
}

/*
 * Message IDs for the party recruitment screens, numbered one after another from 10200 through
 * 10217 in alphabetical order of their names.
 */
namespace misaRex
{
	// パーティー募集のメッセージID (Util.getGameMessage に渡す)
	public static class GAMEMESSAGEID
	{
		public const int EKOPARTY_CHANGE_TYPE_MSGBOX				= 10200;
		public const int EKOPARTY_CONDITION_BTN_REGISTER			= 10201;
		public const int EKOPARTY_CONDITION_BTN_UPDATE				= 10202;
		public const int EKOPARTY_CONDITION_NO_COMMENT_LABEL		= 10203;
		public const int EKOPARTY_CONDITION_NO_NAME_LABEL			= 10204;
		public const int EKOPARTY_CONDITION_NO_PASSWORD_LABEL		= 10205;
		public const int EKOPARTY_CONDITION_TITLE_EDIT				= 10206;
		public const int EKOPARTY_CONDITION_TITLE_INPUT				= 10207;
		public const int EKOPARTY_EDIT_TO_RECIGI					= 10208;
		public const int EKOPARTY_NO_BATTLE_TOWER					= 10209;
		public const int EKOPARTY_NO_EVENT							= 10210;
		/// <summary>
		/// The apply and update messages are each followed by their _BTN_F and _BTN_T variants at
		/// the next two IDs: 10212 and 10213, then 10216 and 10217.
		/// </summary>
		public const int EKOPARTY_RECREGI_APPLY						= 10211;
		public const int EKOPARTY_RECREGI_APPLY_BTN_F				= 10212;
		public const int EKOPARTY_RECREGI_APPLY_BTN_T				= 10213;
		public const int EKOPARTY_RECREGI_SUCCESS_BTN				= 10214;
		public const int EKOPARTY_RECREGI_UPDATE					= 10215;
		public const int EKOPARTY_RECREGI_UPDATE_BTN_F				= 10216;
		public const int EKOPARTY_RECREGI_UPDATE_BTN_T				= 10217;
	}
}

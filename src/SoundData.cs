//サウンドファイル名テーブル
public class SoundData
{
	//起動時
	public const int MUSIC_DISCONNECT = 0;
	/// <summary>
	/// Both share the value 0 with MUSIC_GAMEMAIN_NORMAL, so anything keyed by number cannot tell
	/// these three apart.
	/// </summary>
	public const int MUSIC_ERRMESSAGE = 0;
	/// <summary>
	/// MUSIC_BOOTUP and MUSIC_TITLE are both 1, so the same slot serves both.
	/// </summary>
	public const int MUSIC_BOOTUP = 1;
	//タイトルロゴ
	public const int MUSIC_TITLE = 1;
	//キャラクタ選択画面
	public const int MUSIC_CHARASEL = 2;
	//通常プレイ時BGM
	public const int MUSIC_GAMEMAIN_NORMAL = 0;
	//戦闘BGM
	public const int MUSIC_GAMEMAIN_ONBATTLE1 = 3;

	//通常のエクストラ
	public const int MUSIC_GAMEMAIN_EX_BATTLE = 6;
	//ジングル2種
	public const int MUSIC_GAMEMAIN_SE_JINGLE1 = 7;
	/// <summary>
	/// Values are not assigned in declaration order; a new constant must be checked against every
	/// other value here.
	/// </summary>
	public const int MUSIC_GAMEMAIN_SE_JINGLE2 = 8;
	/// <summary>
	/// ONBATTLE7 takes 9 while ONBATTLE2, 3 and 8 come later with 4, 5 and 10.
	/// </summary>
	public const int MUSIC_GAMEMAIN_ONBATTLE7 = 9;

	//秋津BGM
	public const int MUSIC_GAMEMAIN_ONBATTLE_AKITSU1 = 11;
	public const int MUSIC_GAMEMAIN_ONBATTLE_AKITSU2 = 12;
	//バトルBGM
	public const int MUSIC_GAMEMAIN_ONBATTLE2 = 4;
	/// <summary>
	/// Together the constants cover every value from 0 to 19 with no gap. m_musicTable also has 20
	/// entries.
	/// </summary>
	public const int MUSIC_GAMEMAIN_ONBATTLE3 = 5;
	public const int MUSIC_GAMEMAIN_ONBATTLE8 = 10;

	public const int MUSIC_GAMEMAIN_ONBATTLE_AKITSU3 = 13;
	public const int MUSIC_GAMEMAIN_FIELD_AKITSU1 = 14;
	public const int MUSIC_GAMEMAIN_FIELD_AKITSU2 = 15;
	public const int MUSIC_GAMEMAIN_ONBATTLE9 = 16;

	public const int MUSIC_GAMEMAIN_ONBATTLE_AKITSU4 = 17;

	public const int MUSIC_GAMEMAIN_ONBATTLE5 = 18;
	public const int MUSIC_GAMEMAIN_ONBATTLE6 = 19;
	//バトルBGMネットから上書き
	public static string[] m_musicTable = {
		"SN000010",
			"ME000030",
			"ME000010",

			//戦闘
			"BA000010",
			"BA000020",
			"BA000030",
			"",

			//ジングル
			"SJ000010",
			"SJ000020",
			"BA000070",
			"BA000080",
			"BA000300",
			"BA000310",
			"BA000320",
			"SN000300",
			"SN000310",
			"BA000330",
			"BA000340",
			"BA000050",
			"BA000060",
	};

	/// <summary>
	/// 10 is also MUSIC_GAMEMAIN_ONBATTLE8, and 11 is MUSIC_GAMEMAIN_ONBATTLE_AKITSU1.
	/// </summary>
	public const int COMMAND_DIRECT_NO_BATTLE_BGM = 10;
	public const int BEGIN_COMMAND_DIRECT_BATTLE_BGM = 11;
	/// <summary>
	/// Only the array reference is readonly; its entries can still be written. It has SE000010,
	/// which m_musicTable lacks, and has neither ME000030 nor the empty entry.
	/// </summary>
	public static readonly string[] CommonSounds = new string[] {
			"BA000010",
			"BA000020",
			"BA000030",

			"ME000010",

			"SE000010",

			"SJ000010",
			"SJ000020",

			"SN000010",
			"BA000070",
			"BA000080",
			"BA000300",
			"BA000310",
			"BA000320",
			"SN000300",
			"SN000310",
			"BA000330",
			"BA000340",
			"BA000050",
			"BA000060",
		};
	/// <summary>
	/// Holds 12 battle track numbers. Their positions differ from their values; for example, index
	/// 3 holds 18. Field tracks 14 and 15 and the jingles are left out.
	/// </summary>
	public static int[] m_directBattleBgmTable = {

			MUSIC_GAMEMAIN_ONBATTLE1,
			MUSIC_GAMEMAIN_ONBATTLE2,
			MUSIC_GAMEMAIN_ONBATTLE3,
			MUSIC_GAMEMAIN_ONBATTLE5,
			MUSIC_GAMEMAIN_ONBATTLE6,

			MUSIC_GAMEMAIN_ONBATTLE7,
			MUSIC_GAMEMAIN_ONBATTLE8,
			MUSIC_GAMEMAIN_ONBATTLE_AKITSU1,
			MUSIC_GAMEMAIN_ONBATTLE_AKITSU2,
			MUSIC_GAMEMAIN_ONBATTLE_AKITSU3,
			MUSIC_GAMEMAIN_ONBATTLE9,
			MUSIC_GAMEMAIN_ONBATTLE_AKITSU4
	};

}

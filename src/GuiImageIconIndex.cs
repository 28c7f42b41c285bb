/*
 * Holds three static integer tables that map interface identifiers to image and text numbers. It
 * has no lookup logic of its own, so every search, bounds check and reading of columns happens in
 * the code that uses the tables. Each table is a jagged array whose inner arrays are fixed-width
 * rows: two columns for menu buttons, four for image rectangles and three for emotion icons. The
 * tables share no state with each other. They need no setup beyond the static field initializers,
 * which the runtime runs before the class is first used.
 */
using UnityEngine;

/// <summary>
/// Declares only static fields and no methods, so callers read the tables directly through the
/// class name.
/// </summary>
public class GuiImageIconIndex
{
    
    /// <summary>
    /// Each row is {menu button identifier, icon image number}. Rows are not sorted by identifier:
    /// 0x00080011 and 0x00080015 come before 0x00080005. A lookup therefore has to scan every row
    /// rather than use a binary search. Image numbers repeat, with 57 shared by many rows and 20079
    /// by three, so the mapping runs only from identifier to image and cannot be reversed to a
    /// single row. readonly fixes only the outer array reference, and a write to any inner element
    /// changes the value every reader sees.
    /// </summary>
    public static readonly int[][] MENUICON_INFO_TABLE = {
        new int[]{0x00080003, 20016},//ICON_WARMENUBTN_FORT},
        new int[]{0x00080011, 450000},//ICON_WARMENUBTN_FREMEDAL},
        new int[]{0x00080012, 450001},//ICON_WARMENUBTN_FRECREDIT},
        new int[]{0x00080015, 20059},//ICON_WARMENUBTN_CACHET},
        new int[]{0x00080005, 57},//ICON_WARMENUBTN_ARROW},
        new int[]{0x00120000, 20002},//ICON_WARMENUBTN_MAINMENU},
        new int[]{0x00120001, 57},//ICON_WARMENUBTN_MAINMENUA},
        new int[]{0x00010100, 20003},//ICON_WARMENUBTN_FRIEND},
        new int[]{0x00100200, 20018},//ICON_WARMENUBTN_QUESTOR},
        new int[]{0x00100000, 20001},//ICON_WARMENUBTN_WAR},
        new int[]{0x00030301, 20021},//ICON_WARMENUBTN_SKILLEDIT},
        new int[]{0x00030102, 20022},//ICON_WARMENUBTN_WEAPONEDIT},
        new int[]{0x00030103, 57},//ICON_WARMENUBTN_WEAPONEDITA},
        new int[]{0x00030200, 20020},//ICON_WARMENUBTN_WAREDIT},
        new int[]{0x00030300, 20057},//ICON_WARMENUBTN_STATUSEDIT},
        new int[]{0x00030310, 57},//ICON_WARMENUBTN_STATUSEDITA},
        new int[]{0x00030500, 20004},//ICON_WARMENUBTN_SHOP},
        new int[]{0x00030503, 20005},//ICON_WARMENUBTN_SHOP1},
        new int[]{0x00030504, 20028},//ICON_WARMENUBTN_SHOP2},
        new int[]{0x00030505, 20029},//ICON_WARMENUBTN_SHOP3},
        new int[]{0x00030507, 20030},//ICON_WARMENUBTN_SHOP4},
        new int[]{0x00030508, 57},//ICON_WARMENUBTN_SHOPA},
        new int[]{0x00030510, 20004},//ICON_WARMENUBTN_SHOPB},
        new int[]{0x00030501, 20006},//ICON_WARMENUBTN_SHOP5},
        new int[]{0x00050500, 20025},//ICON_WARMENUBTN_HELP},
        new int[]{0x00130000, 20012},//ICON_WARMENUBTN_CHEAT},
        new int[]{0x00130001, 20047},//ICON_WARMENUBTN_CHEAT1},
        new int[]{0x00130003, 57},//ICON_WARMENUBTN_CHEATA},
        new int[]{0x00140000, 20050},//ICON_WARMENUBTN_OTHER},
        new int[]{0x00140001, 20050},//ICON_WARMENUBTN_OTHER0},
        new int[]{0x00140004, 20078},//ICON_WARMENUBTN_OTHER2},
        new int[]{0x00140005, 20040},//ICON_WARMENUBTN_OTHER3},
        new int[]{0x00140002, 20049},//ICON_WARMENUBTN_OTHER1},
        new int[]{0x00140003, 57},//ICON_WARMENUBTN_OTHERA},
        new int[]{0x00150000, 20071},//ICON_WARMENUBTN_RECHARGE},
        new int[]{0x00150001, 20084},//ICON_WARMENUBTN_RECHARGE1},
        new int[]{0x00150004, 20085},//ICON_WARMENUBTN_RECHARGE4},
        new int[]{0x00150002, 20083},//ICON_WARMENUBTN_RECHARGE2},
        new int[]{0x00150003, 57},//ICON_WARMENUBTN_RECHARGEA},
        new int[]{0x00090000, 20007},//ICON_WARMENUBTN_ILLUST},
        new int[]{0x00090001, 20031},//ICON_WARMENUBTN_ILLUST1},
        new int[]{0x00090002, 20032},//ICON_WARMENUBTN_ILLUST2},
        new int[]{0x00090100, 20070},//ICON_WARMENUBTN_ILLUST3},
        new int[]{0x00090004, 57},//ICON_WARMENUBTN_ILLUSTA},
        new int[]{0x00030400, 20008},//ICON_WARMENUBTN_ILLUSTEDIT},
        new int[]{0x00030401, 20033},//ICON_WARMENUBTN_ILLUSTEDIT1},
        new int[]{0x00030402, 20034},//ICON_WARMENUBTN_ILLUSTEDIT2},
        new int[]{0x00030403, 20076},//ICON_WARMENUBTN_ILLUSTEDIT3},
        new int[]{0x00030404, 57},//ICON_WARMENUBTN_ILLUSTEDITA},
        new int[]{0x00030405, 20048},//ICON_WARMENUBTN_ILLUSTEDIT4},
        new int[]{0x00030406, 20082},//ICON_WARMENUBTN_ILLUSTEDIT5},
        new int[]{0x00030502, 20000},//ICON_WARMENUBTN_GACHA},
        new int[]{0x00030C00, 20035},//ICON_WARMENUBTN_GACHA1},
        new int[]{0x00030D00, 20036},//ICON_WARMENUBTN_GACHA2},
        new int[]{0x00030E00, 20075},//ICON_WARMENUBTN_GACHA3},
        new int[]{0x00030E80, 20066},//ICON_WARMENUBTN_GACHA5},
        new int[]{0x00030F00, 57},//ICON_WARMENUBTN_GACHAA},
        new int[]{0x00030000, 20009},//ICON_WARMENUBTN_FORMATION},
        new int[]{0x00030B00, 20037},//ICON_WARMENUBTN_FORMATION1},
        new int[]{0x00030600, 20038},//ICON_WARMENUBTN_FORMATION2},
        new int[]{0x00030800, 20039},//ICON_WARMENUBTN_FORMATION3},
        new int[]{0x00040002, 20040},//ICON_WARMENUBTN_GUILD},
        new int[]{0x00040003, 20041},//ICON_WARMENUBTN_GUILD1},
        new int[]{0x00040004, 20042},//ICON_WARMENUBTN_GUILD2},
        new int[]{0x00040005, 57},//ICON_WARMENUBTN_GUILDA},
        new int[]{0x00030001, 57},//ICON_WARMENUBTN_FORMATIONA},
        new int[]{0x00170000, 20079},//ICON_WARMENUBTN_SERIALIZE},
        new int[]{0x00050000, 20010},//ICON_WARMENUBTN_TOWNVIEW},
        new int[]{0x00070000, 20043},//ICON_WARMENUBTN_TOWNVIEW1},
        new int[]{0x00060100, 20045},//ICON_WARMENUBTN_TOWNVIEW3},
        new int[]{0x00061000, 20046},//ICON_WARMENUBTN_TOWNVIEW4},
        new int[]{0x00061001, 57},//ICON_WARMENUBTN_TOWNVIEWA},
        new int[]{0x00060000, 20066},//ICON_WARMENUBTN_TOWNVIEW2},
        new int[]{0x00050002, 20011},//ICON_WARMENUBTN_FIELD},
        new int[]{0x00051000, 20058},//ICON_WARMENUBTN_FIELD2},
        new int[]{0x00055000, 57},//ICON_WARMENUBTN_FIELDA},
        new int[]{0x00160000, 20079},//ICON_WARMENUBTN_DIFFSERIALIZE},
        new int[]{0x00160001, 20079},//ICON_WARMENUBTN_DIFFSERIALIZE1},
        new int[]{0x00160002, 20082},//ICON_WARMENUBTN_DIFFSERIALIZE2},
        new int[]{0x00160011, 20081},//ICON_WARMENUBTN_DIFFSERIALIZE3},
        new int[]{0x00160021, 20080},//ICON_WARMENUBTN_DIFFSERIALIZE4},
        new int[]{0x00160050, 57},//ICON_WARMENUBTN_DIFFSERIALIZEA},
        new int[]{0x00020000, 20051},//ICON_WARMENUBTN_HOME},
        new int[]{0x10002604, 20047},//ICON_WARMENUBTN_DEBUG
    };


    /// <summary>
    /// Rows carry no key column, so a row can only be picked by its position, and inserting or
    /// removing a row shifts every later index. Reading each row as x, y, width, height fits the
    /// first five rows. For example, 1 + 84 = 85 and the next row starts at 87, then 87 + 72 = 159
    /// and the next starts at 161, leaving a two-pixel gap each time. The later rows do not follow
    /// that left-to-right order.
    /// </summary>
    public static readonly int[][] IMAGE_INFO_TABLE2 = {
        new int[]{1, 84, 84, 84},
        new int[]{87, 84, 72, 38},
        new int[]{161, 84, 70, 70},
        new int[]{233, 84, 58, 30},
        new int[]{293, 84, 26, 26},
        new int[]{938, 44, 60, 70},
        new int[]{876, 44, 60, 70},
        new int[]{938, 0, 60, 42},
        new int[]{926, 0, 10, 10},
        new int[]{727, 0, 70, 70},
        new int[]{799, 0, 70, 70},
        new int[]{511, 0, 70, 70},
        new int[]{583, 0, 70, 70},
        new int[]{432, 0, 78, 78},
    };

    /// <summary>
    /// Each row is {emotion identifier, image number, text number}. The third column rises by
    /// exactly one per row, from 420000 to 420029, but the first two columns do not follow row
    /// order: row 0 holds 262184 and 50067, while row 3 holds 262161 and 50050. Identifiers jump
    /// from 262169 to 262176 while the image numbers go straight from 50058 to 50059. No fixed
    /// offset turns an identifier into its image number, so this table is the only link between
    /// them. Keep all three values of a row together when editing.
    /// </summary>
    public static readonly int[][] EMOTIONICON_INFO_TABLE = {
        new int[]{262184, 50067, 420000}, //eEmotionIcon_GoodMiats,
        new int[]{262185, 50068, 420001}, //eEmotionIcon_BadMiats,
        new int[]{262186, 50069, 420002}, //eEmotionIcon_YesMiats,
        new int[]{262161, 50050, 420003}, //eEmotionIcon_Trouble,
        new int[]{262162, 50051, 420004}, //eEmotionIcon_Question,
        new int[]{262163, 50052, 420005}, //eEmotionIcon_Thank,
        new int[]{262164, 50053, 420006}, //eEmotionIcon_Fiction,
        new int[]{262165, 50054, 420007}, //eEmotionIcon_Good,
        new int[]{262166, 50055, 420008}, //eEmotionIcon_Auf,
        new int[]{262167, 50056, 420009}, //eEmotionIcon_Sob,
        new int[]{262168, 50057, 420010}, //eEmotionIcon_Emphasize,
        new int[]{262169, 50058, 420011}, //eEmotionIcon_Happy,
        new int[]{262176, 50059, 420012}, //eEmotionIcon_DanceOhHandSome,
        new int[]{262177, 50060, 420013}, //eEmotionIcon_BrowYourDarling,
        new int[]{262178, 50061, 420014}, //eEmotionIcon_RawrCute,
        new int[]{262179, 50062, 420015}, //eEmotionIcon_LoveOneChest,
        new int[]{262180, 50063, 420016}, //eEmotionIcon_MissLove,
        new int[]{262181, 50064, 420017}, //eEmotionIcon_HurryHurry,
        new int[]{262182, 50065, 420018}, //eEmotionIcon_PuffPuff,
        new int[]{262183, 50066, 420019}, //eEmotionIcon_Critters,
        new int[]{262187, 50070, 420020}, //eEmotionIcon_T_boneSteak,
        new int[]{262188, 50071, 420021}, //eEmotionIcon_WealtheFirst,
        new int[]{262189, 50072, 420022}, //eEmotionIcon_Dog,
        new int[]{262190, 50073, 420023}, //eEmotionIcon_Cat3,
        new int[]{262191, 50074, 420024}, //eEmotionIcon_Cat2,
        new int[]{262192, 50075, 420025}, //eEmotionIcon_Cat1,
        new int[]{262193, 50076, 420026}, //eEmotionIcon_HiMeow,
        new int[]{262194, 50077, 420027}, //eEmotionIcon_Pudding,
        new int[]{262195, 50078, 420028}, //eEmotionIcon_Yawn,
        new int[]{262196, 50079, 420029}, //eEmotionIcon_Mood,
    };
}

/*
 * Gives every interface picture a number and a rectangle on a texture sheet. The IMAGE_NO enum
 * numbers the pictures densely from 0 up to IMAGE_MAX. Marker members (SUB1_START, SUB2_START,
 * CHARABG_START, APPFOOTER_START, SUB3_START) repeat the value of the member after them, which
 * splits that dense run into groups without using a number. From 20000 on, the enum opens widely
 * spaced blocks for icon families, each closed by a _MAX or _END member. IMAGE_INFO_TABLE holds
 * one {x, y, width, height} row per dense member in the same order, so a member's int value is the
 * index of its row, and adding, removing or moving a dense member needs the same change at the
 * same place in the table or every later picture is cut from the wrong rectangle.
 */
using UnityEngine;

/// <summary>
/// Only static data lives here: a nested enum and one static readonly field, with no instance
/// members, so nothing needs constructing. The readonly modifier fixes only the outer array
/// reference. The inner int[] rows stay writable, so an assignment such as IMAGE_INFO_TABLE[i][2] =
/// 0 changes the width that every later reader of that row sees for the rest of the run.
/// </summary>
public class GuiImageIndex {
#region enum define
	/// <summary>
	/// An int enum with no explicit base type. A member without an initializer takes the previous
	/// value plus one, and that is what keeps the dense run in step with the table rows. Several
	/// members share a value on purpose: MAIN_START and MAIN_MAP_FRAME, each *_START and the member
	/// after it, MENU_ICON_FINDER and MENU_ICON_FINDER_MATCHING, BUFF_ICON_MAX and BUFF_ICON_MORE.
	/// For a shared value, Enum.ToString and Enum.GetName may return either name, and
	/// Enum.GetValues lists the value twice, so logs or name lookups must not depend on which name
	/// comes back.
	/// </summary>
	public enum IMAGE_NO {
		/// <summary>
		/// Set to 0 explicitly so the first picture lands on row 0. MAIN_MAP_FRAME repeats this
		/// value instead of following it, so MAIN_START has no row of its own and
		/// MAIN_CHAT_SHORT_TAB_A is 1, not 2. Example: MAIN_MAP_FRAME is 0, so it reads row 0,
		/// {346, 0, 126, 128}, a 126 by 128 picture whose top-left corner is at 346, 0.
		/// </summary>
		MAIN_START			= 0,
		MAIN_MAP_FRAME		= IMAGE_NO.MAIN_START,
		/// <summary>
		/// The three short tabs and the three full tabs share x positions 638, 722 and 804 and
		/// widths 84, 82 and 84. The full tabs sit at y 126 and are 30 high; the short ones sit at
		/// y 158 and are 26 high. Both trios keep the order A, P, N, so MAIN_CHAT_TAB_P is
		/// MAIN_CHAT_SHORT_TAB_P + 3, and the switch only changes y and height.
		/// </summary>
		MAIN_CHAT_SHORT_TAB_A	,
		MAIN_CHAT_SHORT_TAB_P	,
		MAIN_CHAT_SHORT_TAB_N	,
		MAIN_CHAT_TAB_A	,
		MAIN_CHAT_TAB_P	,
		MAIN_CHAT_TAB_N	,
		/// <summary>
		/// Six buttons stacked in one 86 by 24 column at x 930, with y stepping by 26 (0, 26, 52,
		/// 78, 104, 130). The plain three come first and the selected three repeat their order, so
		/// any X_SEL equals X + 3. Example: MAIN_CHAT_LOG is at y 26 and MAIN_CHAT_LOG_SEL at y
		/// 104, which is 26 + 3 × 26.
		/// </summary>
		MAIN_CHAT_INPUT	,
		MAIN_CHAT_LOG	,	
		MAIN_CHAT_CLOSE	,	
		MAIN_CHAT_INPUT_SEL	,
		MAIN_CHAT_LOG_SEL	,
		MAIN_CHAT_CLOSE_SEL	,
		/// <summary>
		/// The scroll thumb and its selected form are both 20 by 34, at x 930 and y 162 and 198,
		/// under the button column above. SCROLL_ARROW is a separate 22 by 90 strip at 842, 328.
		/// </summary>
		MAIN_CHAT_SCROLL	,
		MAIN_CHAT_SCROLL_SEL	,
		MAIN_CHAT_SCROLL_ARROW	,
		/// <summary>
		/// Edge strips for the chat area. LEFT and RIGHT are 6 wide and 104 tall, side by side at x
		/// 474 and 480. UP and DOWN are 440 wide and 6 tall, at y 112 and 118. That width equals
		/// the 440 of MAIN_CHAT_TALK_AREA at 488, 0, so a horizontal line runs exactly the length
		/// of the talk area.
		/// </summary>
		MAIN_CHAT_LINE_LEFT,
		MAIN_CHAT_LINE_RIGHT,
		MAIN_CHAT_LINE_UP,
		MAIN_CHAT_LINE_DOWN,
		MAIN_CHAT_TALK_AREA	,
		MAIN_CHAT_FRAME_LEFT_D,
		MAIN_CHAT_FRAME_RIGHT_D,
		MAIN_CHAT_FRAME_RIGHT_U,	
		/// <summary>
		/// Arrows keep the order left, right, up, down, and the _SEL forms repeat it, so
		/// MAIN_ARROW_X_SEL = MAIN_ARROW_X + 4. Left and right are tall 30 by 54 pieces. Up and
		/// down are wide 54 by 32 pieces, and 54 by 30 for their selected forms, so swapping an up
		/// or down arrow for its selected form changes the drawn height by 2 when the row size is
		/// used.
		/// </summary>
		MAIN_ARROW_LEFT	,
		MAIN_ARROW_RIGHT,
		MAIN_ARROW_UP	,
		MAIN_ARROW_DOWN,
		MAIN_ARROW_LEFT_SEL,
		MAIN_ARROW_RIGHT_SEL,
		MAIN_ARROW_UP_SEL,
		MAIN_ARROW_DOWN_SEL,
		/// <summary>
		/// Only digits 1 and 2 exist here, each 46 square, at x 502 and 550 on y 472, a 48-pixel
		/// step. Shortcut n therefore maps to MAIN_SHORTCUT_NUM_1 + n - 1, not to an offset from a
		/// zero digit.
		/// </summary>
		MAIN_SHORTCUT_NUM_1	,
		MAIN_SHORTCUT_NUM_2	,
		MENU_LINE_UP	,
		MENU_MARK_RIGHT	,
		MENU_MARK_LEFT	,
		MENU_BACKGROUND	,
		/// <summary>
		/// Frame and selected frame sit side by side, each 88 by 84, at x 0 and 88 on y 160. The
		/// selected form is the next member.
		/// </summary>
		MENU_SHORTCUT_FRAME	,
		MENU_SHORTCUT_FRAME_SEL	,
		MENU_SHORTCUT_BASE	,
		MENU_TEST_FRAME	,
		/// <summary>
		/// SUBWIN_FRAME is 380 by 520 at 0, 402, so its bottom edge is at y 922. SUBWIN_FRAME_GRA
		/// starts at 0, 922, directly below it, and is 372 by 100, ending at y 1022.
		/// </summary>
		SUBWIN_FRAME	,	
		SUBWIN_FRAME_FRAME2	,	
		SUBWIN_FRAME_PARTS	,	
		SUBWIN_FRAME_GRA	,	
		SUBWIN_FRAME_LINE_UP	,
		SUBWIN_FRAME_PLANE		,
		SUBWIN_MARK_LEFT	,
		SUBWIN_MARK_RIGHT	,
		SUBWIN_MARK_DOWN_LEFT	,	
		SUBWIN_MARK_DOWN_RIGHT	,
		/// <summary>
		/// SUBWIN_TITLE is a 180 by 54 plate, larger than the 142 by 42 captions listed after it.
		/// The back and close buttons are 69 by 58, stacked at x 382 with a 60-pixel step (536,
		/// 596, 656, 716). BACK and CLOSE come before their _SEL forms, so X_SEL = X + 2.
		/// </summary>
		SUBWIN_TITLE	,
		SUBWIN_BACK	,
		SUBWIN_CLOSE	,
		SUBWIN_BACK_SEL	,
		SUBWIN_CLOSE_SEL	,
		SUBWIN_MENU_BACK	,
		SUBWIN_MENU_BAR	,
		/// <summary>
		/// Every caption from here to SUBWIN_TITLE_BOOST is 142 by 42, laid in two columns at x 462
		/// and 606 with a 44-pixel vertical step from y 602. Enum order does not follow sheet
		/// order. SUBWIN_TITLE_PROFILE, listed after LISTDELETE, sits at 606, 690, between
		/// JOBCHANGE (646) and SELL (734). A caption's position therefore cannot be worked out from
		/// its enum offset; only its own row gives it.
		/// </summary>
		SUBWIN_TITLE_ITEMSHOP	,
		SUBWIN_TITLE_ITEMBUY	,
		SUBWIN_TITLE_POTION	,
		SUBWIN_TITLE_THROWAWAY	,
		SUBWIN_TITLE_SKILL	,
		SUBWIN_TITLE_EQUIP	,
		SUBWIN_TITLE_CHRSTATUS	,
		SUBWIN_TITLE_JOBCHANGE,
		SUBWIN_TITLE_SELL	,
		SUBWIN_TITLE_SELL2	,
		SUBWIN_TITLE_FRIENDLIST	,
		SUBWIN_TITLE_LISTDELETE	,
		SUBWIN_TITLE_PROFILE	,
		SUBWIN_TITLE_ITEM_EFF	,
		SUBWIN_TITLE_NORMAL_EFF	,
		SUBWIN_TITLE_SKILL_VIEW	,	
		SUBWIN_TITLE_BOOST	,		
		/// <summary>
		/// HAVENUM and HAVERONDO are both 130 by 30, side by side at x 346 and 478 on y 354.
		/// ELEMENTAL_POWER is 164 by 30 and ITEM_BACKGROUND is 256 by 30, all using the same
		/// 30-pixel height.
		/// </summary>
		SHOP_HAVENUM	,		
		SHOP_HAVERONDO	,	
		SHOP_ELEMENTAL_POWER ,	
		SHOP_ITEM_BACKGROUND,
		/// <summary>
		/// The up and down pieces are 120 by 36, at x 380 and y 386 and 470, which leaves 84 pixels
		/// between them. The 120 by 52 SHOP2_BUY_NUM plate sits beside that gap at 502, 388.
		/// </summary>
		SHOP2_BUY_NUM_UP,
		SHOP2_BUY_NUM_DOWN	,
		SHOP2_BUY_NUM	,
		/// <summary>
		/// Each frame edge is made of three pieces laid end to end. The upper set runs 638 (90
		/// wide), 728 (158 wide), 886 (90 wide) and ends at 976, so the pieces cover one unbroken
		/// 338-pixel strip at y 472. The lower set does the same from 502 to 592 to 750, ending at
		/// 840 on y 444. Each trio is ordered left, center, right, so _CENTER and _RIGHT are _LEFT
		/// + 1 and + 2.
		/// </summary>
		SHOP2_FRAME_LEFT_U	,
		SHOP2_FRAME_CENTER_U	,
		SHOP2_FRAME_RIGHT_U	,
		SHOP2_FRAME_LEFT_D	,
		SHOP2_FRAME_CENTER_D	,
		SHOP2_FRAME_RIGHT_D	,
		SHOP2_MARK_CENTER_D	,
		SHOP3_MARK_CENTER_U	,
		/// <summary>
		/// SELL2_PRICE is a 178 by 30 label. The three sell buttons are 74 square, at x 750, 826
		/// and 902 on y 836, a 76-pixel step, ordered disable, enable, selected.
		/// </summary>
		SELL2_PRICE	,
		SELL2_SELL_DISABLE,	
		SELL2_SELL_ENABLE	,	
		SELL2_SELL_SEL	,
		ITEM_SHORTCUT_REGIST	,
		ITEM_SHORTCUT_REGISTSEL	,
		ITEM_SHORTCUT_REGIST_A1	,
		ITEM_SHORTCUT_REGIST_A2	,
		/// <summary>
		/// The two base buttons are 70 by 62, at 628 and 700 on y 322. Their selected forms sit far
		/// away, at x 380 and y 776 and 840. ITEM_1BUTTON_SEL is ITEM_1BUTTON_BASE + 2 in the enum,
		/// but the rows share no coordinate, so each state must be read from its own row.
		/// </summary>
		ITEM_1BUTTON_BASE	,
		ITEM_2BUTTON_BASE	,
		ITEM_1BUTTON_SEL	,
		ITEM_2BUTTON_SEL	,
		ITEM_THROWAWAY	,
		ITEM_THROWAWAY_SEL	,
		ITEM_WL_POINT	,
		ITEM_HAVE_ITEM	,
		/// <summary>
		/// Level digits sit in one row at y 992, each 24 by 32, with x = 778 + 24 × d. Because the
		/// ten members are consecutive, digit d is NUM_LEVEL_0 + d. Example: 7 gives 778 + 168 =
		/// 946, which matches its row. The digits end at y 992 + 32 = 1024.
		/// </summary>
		NUM_LEVEL_0	,
		NUM_LEVEL_1	,	
		NUM_LEVEL_2	,
		NUM_LEVEL_3	,
		NUM_LEVEL_4	,
		NUM_LEVEL_5	,
		NUM_LEVEL_6	,
		NUM_LEVEL_7	,
		NUM_LEVEL_8	,
		NUM_LEVEL_9	,
		/// <summary>
		/// Plate digits are 14 by 18 at y 1002, with x = 622 + 14 × d, so 9 sits at 748.
		/// NUM_PLATE_SLASH is NUM_PLATE_0 + 10 and sits at 762, the x that d = 10 would give.
		/// NUM_PLATE_MUL uses the same x but y 984, one cell above the slash.
		/// </summary>
		NUM_PLATE_0	,
		NUM_PLATE_1	,
		NUM_PLATE_2	,
		NUM_PLATE_3	,
		NUM_PLATE_4	,
		NUM_PLATE_5	,
		NUM_PLATE_6	,
		NUM_PLATE_7	,
		NUM_PLATE_8	,
		NUM_PLATE_9	,
		NUM_PLATE_SLASH	,
		NUM_PLATE_MUL	,
		/// <summary>
		/// Purchase digits are 18 by 22 at y 1000, with x = 440 + 18 × d. Example: 9 gives 602. The
		/// member for digit d is NUM_ITEM_BUY_0 + d.
		/// </summary>
		NUM_ITEM_BUY_0	,
		NUM_ITEM_BUY_1	,
		NUM_ITEM_BUY_2	,
		NUM_ITEM_BUY_3	,
		NUM_ITEM_BUY_4	,
		NUM_ITEM_BUY_5	,
		NUM_ITEM_BUY_6	,
		NUM_ITEM_BUY_7	,
		NUM_ITEM_BUY_8	,
		NUM_ITEM_BUY_9	,
		/// <summary>
		/// Quick-button digits are 18 by 22 at y 970, with x = 778 + 18 × d, so 9 sits at 940.
		/// NUM_MARK_MUL and NUM_MARK_PLUS, further down the enum, use the same size and y at 960
		/// and 980, just after this run.
		/// </summary>
		NUM_QUICK_BTN_0	,
		NUM_QUICK_BTN_1	,
		NUM_QUICK_BTN_2	,
		NUM_QUICK_BTN_3	,
		NUM_QUICK_BTN_4	,
		NUM_QUICK_BTN_5	,
		NUM_QUICK_BTN_6	,
		NUM_QUICK_BTN_7	,
		NUM_QUICK_BTN_8	,
		NUM_QUICK_BTN_9	,
		/// <summary>
		/// The top and bottom lines are 264 by 10, at 756 with y 526 and 538. The side lines are 4
		/// by 154, at 452 and 458. COMMON_FRAME itself is 262 by 168 at 756, 550, directly below
		/// the bottom line.
		/// </summary>
		COMMON_FRAME_LINE_UP	,
		COMMON_FRAME_LINE_DOWN,
		COMMON_FRAME_LINE_LEFT,
		COMMON_FRAME_LINE_RIGHT,
		COMMON_FRAME	,
		/// <summary>
		/// The four corner marks are 18 square and share one 2 by 2 block, with x 598 and 618 and y
		/// 472 and 492.
		/// </summary>
		COMMON_MARK_CENTER_UP	,
		COMMON_MARK_LEFT_UP	,	
		COMMON_MARK_RIGHT_UP	,
		COMMON_MARK_LEFT_DOWN	,
		COMMON_MARK_RIGHT_DOWN	,	
		/// <summary>
		/// LEFT, CENTER and RIGHT tile one strip at y 520, 24 high. LEFT runs from 484 (78 wide),
		/// CENTER from 562 (14 wide) and RIGHT from 576 (78 wide), ending at 654. The enum lists
		/// them as left, right, center, so the sheet order left, center, right is not the member
		/// order.
		/// </summary>
		COMMON_MARK_LEFT	,
		COMMON_MARK_RIGHT	,
		COMMON_MARK_CENTER	,
		/// <summary>
		/// All four are 106 by 56. YES is at x 756 and NO at 864; the plain pair is at y 720 and
		/// the selected pair at 778. Both pairs are ordered YES, NO, so X_SEL = X + 2.
		/// </summary>
		COMMON_YES	,
		COMMON_NO	,
		COMMON_YES_SEL	,
		COMMON_NO_SEL	,
		/// <summary>
		/// These thirteen pieces fill a grid with columns at x 660, 682 and 704. The frame uses
		/// rows at y 500 (LU, UP, RU) and 522 (LEFT, BASE, RIGHT). The plate uses rows at 540 (LU,
		/// UP, RU) and 558 (LEFT, INNER, RIGHT), plus DOWN alone at 682, 576. The enum order does
		/// not walk the grid; for example, SUBWIN_FRAME_UP, the top middle piece, is listed last.
		/// </summary>
		SUBWIN_FRAME_LU	,	
		SUBWIN_FRAME_RU	,
		SUBWIN_FRAME_BASE	,
		SUBWIN_FRAME_RIGHT	,
		SUBWIN_PLATE_DOWN	,
		SUBWIN_PLATE_INNER,
		SUBWIN_PLATE_UP	,
		SUBWIN_PLATE_LEFT	,
		SUBWIN_PLATE_RIGHT,
		SUBWIN_PLATE_RU	,
		SUBWIN_PLATE_LU	,
		SUBWIN_FRAME_LEFT,	
		SUBWIN_FRAME_UP	,
		CHARACTOE_SEARCH_LVJOB_DECO_L,
		CHARACTOE_SEARCH_LVJOB_DECO_R,
		/// <summary>
		/// The bar and its rectangle are the same 248 by 78 size, the first at 474, 0 and the
		/// second at 0, 0. They differ only in where they are cut from.
		/// </summary>
		PLAYER_STATUS_BAR,
		PLAYER_STATUS_BAR_RECT	,
		/// <summary>
		/// SHIFT, ALL, MONSTER, PARTY and ASSIST are 49 square on y 315, with x stepping by 51 (0,
		/// 51, 102, 153, 204). ASSIST, although listed after SELECT and CANCEL, continues that
		/// step. SELECT is 56 square and CANCEL 25 square, both on y 248.
		/// </summary>
		BUTTON_TARGET_SHIFT	,
		BUTTON_TARGET_ALL	,
		BUTTON_TARGET_MONSTER,
		BUTTON_TARGET_PARTY	,	
		BUTTON_TARGET_SELECT,
		BUTTON_TARGET_CANCEL,
		BUTTON_TARGET_ASSIST,
		EQUIP_MINIICON		,
		EQUIP_OTHER_MINIICON,
		/// <summary>
		/// The box buttons come in three sizes: 74 by 74, 108 by 74 (EQUIP_BUTTON_CHANGE and
		/// BOX_BUTTON_USE_SEL) and 106 by 56 (decision and cancel). A caller that uses the row size
		/// gets a different footprint for each.
		/// </summary>
		BOX_BUTTON_BUY_SEL	,	
		BOX_BUTTON_BUY		,
		EQUIP_BUTTON_CHANGE	,
		BOX_BUTTON_USE_SEL,
		BOX_BUTTON_DECISION_SEL,
		BOX_BUTTON_CANCEL_SEL,	
		NUM_BUTTON_FRAME	,	
		NUM_BUTTON_MINUS_SEL,
		NUM_BUTTON_PLUS_SEL	,	
		MENU_HIERARCHY_ICON	,
		/// <summary>
		/// Info digits are 14 by 20 at y 95, with x = 862 + 16 × d, leaving a 2-pixel gap between
		/// cells. Example: 9 gives 1006, whose right edge is 1020. The member for digit d is
		/// LEVEL_INFO_NUM_0 + d.
		/// </summary>
		LEVEL_INFO_NUM_0	,
		LEVEL_INFO_NUM_1	,
		LEVEL_INFO_NUM_2	,
		LEVEL_INFO_NUM_3	,
		LEVEL_INFO_NUM_4	,
		LEVEL_INFO_NUM_5	,
		LEVEL_INFO_NUM_6	,
		LEVEL_INFO_NUM_7	,
		LEVEL_INFO_NUM_8	,
		LEVEL_INFO_NUM_9	,
		/// <summary>
		/// Both states are 96 by 67 on y 246. OFF is listed first but sits at x 98, while ON sits
		/// at x 0.
		/// </summary>
		BUTTON_AUTORUN_OFF,
		BUTTON_AUTORUN_ON	,
		/// <summary>
		/// The three pieces tile SUBWIN_FRAME_LINE_UP exactly. 388 + 120 = 508, 508 + 146 = 654 and
		/// 654 + 120 = 774, which equals that line's 388 + 386. A line of any width can therefore
		/// repeat CU between fixed LU and RU ends.
		/// </summary>
		SUBWIN_FRAME_LINE_LU,
		SUBWIN_FRAME_LINE_CU,
		SUBWIN_FRAME_LINE_RU,
		/// <summary>
		/// These cut SUBWIN_FRAME_PLANE, {388, 214, 380, 76}, which ends at x 768. L takes 388 to
		/// 412 and R takes 738 to 768, its two ends. C takes the 72-pixel middle strip from 412 to
		/// 484, all 76 high.
		/// </summary>
		SUBWIN_FRAME2_LINE_L,
		SUBWIN_FRAME2_LINE_C,
		SUBWIN_FRAME2_LINE_R,
		TARGET_CIRCLE,	
		ITEM_WL_POINT_IPHONE,
		MAP_COLLECT_MOSTER	,
		MAP_COLLECT_SEAL	,
		LOAD_EVENT_CLOSE	,
		EQUIP_BUTTON_REMOVE	,
		/// <summary>
		/// Both marks are 18 by 22 on y 970, the same cell as the quick-button digits, so they can
		/// sit in the same run of figures.
		/// </summary>
		NUM_MARK_MUL		,	
		NUM_MARK_PLUS		,
		/// <summary>
		/// The two masks are 32 square, stacked at x 724 with y 0 and 33.
		/// </summary>
		MINIMAP_MASK_CLOUD	,
		MINIMAP_MASK_DARKMIST,	
		WINDOW_BACKGRAND_BLACK,
		WINDOW_BACKGRAND_BROWN,	
		/// <summary>
		/// Four of the five markers are 32 by 24 in one column at x 990, with y 768, 794, 820 and
		/// 846. TYPE300 is 42 square at 980, 872. The enum puts TYPE400 after TYPE300, but its row
		/// at y 846 falls between TYPE210 and TYPE300.
		/// </summary>
		DIALOG_TYPE100	,
		DIALOG_TYPE200	,
		DIALOG_TYPE210	,
		DIALOG_TYPE300	,
		DIALOG_TYPE400	,
		ICON_TENT,
		ICON_ENCOUNT,
		ICON_SKILL_STATUS	,
		BUTTON_BOOK			,
		BUTTON_ITEM_SHOP	,
		MENU_TITLE_DEGREE,
		WORLD_MAP_MINI	,
		/// <summary>
		/// All six slider pieces are 24 high on y 103. The base pieces are 4 wide at 496 (L), 502
		/// (C) and 508 (R). The fill pieces are L 1 wide at 517, C 4 wide at 520 and R 1 wide at
		/// 526. The enum lists R, C, L, the reverse of their left-to-right order on the sheet.
		/// </summary>
		SLIDER_BAR_BASE_R	,
		SLIDER_BAR_BASE_C	,
		SLIDER_BAR_BASE_L	,
		SLIDER_BAR_R		,
		SLIDER_BAR_C		,
		SLIDER_BAR_L		,
		SLIDER_BUTTON		,
		SLIDER_TEXT_MAX	,
		SLIDER_TEXT_MIN	,
		/// <summary>
		/// The accept marks are 19 square, stacked at 254 with y 274 and 296, OFF above ON. The
		/// index and level buttons are 93 by 24 at x 351 and 449 on y 149.
		/// </summary>
		BOOK_ACCEPT_MARK_OFF	,
		BOOK_ACCEPT_MARK_ON		,
		BOOK_BUTTON_FILTER		,
		BOOK_BUTTON_INDEX		,
		BOOK_BUTTON_LEVEL		,
		/// <summary>
		/// These four pieces sit in one 23-high strip on y 85 with 2-pixel gaps: TYPE from 635 (34
		/// wide), LEFT from 671 (12), RIGHT from 685 (12) and PERCENT from 699 (20).
		/// </summary>
		BOOK_LABEL_TYPE			,
		BOOK_NUM_LEFT			,
		BOOK_NUM_RIGHT			,
		BOOK_NUM_PERCENT		,
		BOOK_LABEL_COMPLETE		,
		BOOK_LABEL_LEVEL		,
		/// <summary>
		/// Book level digits are 14 by 17 at y 130, with x = 351 + 16 × d, so 9 sits at 495.
		/// BOOK_LABEL_LEVEL, 18 by 17 at 511, 130, is where d = 10 would fall.
		/// </summary>
		BOOK_LV_NUM_0		,
		BOOK_LV_NUM_1		,
		BOOK_LV_NUM_2		,
		BOOK_LV_NUM_3		,
		BOOK_LV_NUM_4		,
		BOOK_LV_NUM_5		,
		BOOK_LV_NUM_6		,
		BOOK_LV_NUM_7		,
		BOOK_LV_NUM_8		,
		BOOK_LV_NUM_9		,
		/// <summary>
		/// Book digits are 14 by 17 at y 85, with x = 474 + 16 × d. Example: 9 gives 618. The
		/// member for digit d is BOOK_NUM_0 + d.
		/// </summary>
		BOOK_NUM_0		,
		BOOK_NUM_1		,
		BOOK_NUM_2		,
		BOOK_NUM_3		,
		BOOK_NUM_4		,
		BOOK_NUM_5		,
		BOOK_NUM_6		,
		BOOK_NUM_7		,
		BOOK_NUM_8		,
		BOOK_NUM_9		,
		BOOK_LABEL_INDEX		,
		/// <summary>
		/// Both captions use the common 142 by 42 size, stacked at x 201 with y 875 and 831.
		/// </summary>
		SUBWIN_TITLE_FORGING	,
		SUBWIN_TITLE_FORGING_LIMIT	,
		FORGING_WIN_BASE	,
		FORGING_WIN_EXP		,
		FORGING_WIN_MATERIA	,
		FORGING_WIN_ROND	,
		FORGING_WIN_LEVEL	,
		FORGING_STR_LEVEL	,
		FORGING_STR_EXP		,
		FORGING_BAR_EXP		,
		FORGING_CURSOR		,	
		/// <summary>
		/// The large stat labels are 31 high at x 292, with y 650, 683 and 716 (a 33 step); SPEED
		/// is 65 wide and the others 51. The small _2 labels are 34 by 21 at x 292 and y 581, 604
		/// and 627. STRONG, LIMIT and MAX, listed after FORGING_WIN_SUCCESS, use those same three y
		/// values at x 328.
		/// </summary>
		FORGING_STR_ATTACK	,
		FORGING_STR_DEFENSE	,
		FORGING_STR_SPEED	,
		FORGING_WIN_STATUS	,
		FORGING_STR_ATTACK2	,
		FORGING_STR_DEFENSE2	,
		FORGING_STR_SPEED2	,
		FORGING_WIN_LIMIT_STATUS	,
		FORGING_BUTTON_CANCEL	,	
		FORGING_WIN_SUCCESS		,
		
		FORGING_STR_STRONG	,
		FORGING_STR_LIMIT	,
		FORGING_STR_MAX	,
		
		FORGING_FONTIMAGE_FAILURE,
		FORGING_FONTIMAGE_SUCCESS,
		/// <summary>
		/// MENU_NAVI_TRACKING_ARROW2 is the last member before SUB1_START. A member added anywhere
		/// above SUB1_START raises SUB1_START and every later dense value by one, so its row must
		/// go in the table before the EQUIP_BASE row.
		/// </summary>
		BUTTON_CATEGORY,
		MENU_NAVI_TRACKING_ARROW2,

		/// <summary>
		/// A group boundary with no picture of its own. It takes the value after
		/// MENU_NAVI_TRACKING_ARROW2, and EQUIP_BASE repeats it, so it has no table row. The first
		/// group is the half-open range from MAIN_START up to, but not including, SUB1_START. At
		/// the boundary the rows restart near the origin (EQUIP_BASE is {0, 0, 448, 520}).
		/// </summary>
		SUB1_START , /* 上記はsub1ロードのためまでは入れないでください。*/
		EQUIP_BASE = SUB1_START,
		EQUIP_BAR_FREE_ITEM,
		EQUIP_BAR_SMART_ITEM,
		/// <summary>
		/// The seven slot plates are 82 by 50 in two columns with a 52 step. HEAD (356), SHOULDER
		/// (304) and BACK (252) are at x 534. RIGHT_HAND (408), LEFT_HAND (356), BODY (304) and LEG
		/// (252) are at x 450. The y values fall as the enum goes on, so the enum order is the
		/// reverse of the top-down sheet order.
		/// </summary>
		EQUIP_HEAD,
		EQUIP_SHOULDER,
		EQUIP_BACK,
		EQUIP_RIGHT_HAND,
		EQUIP_LEFT_HAND,
		EQUIP_BODY,
		EQUIP_LEG,
		EQUIP_PARTS_MARK_LEFT,
		EQUIP_PARTS_MARK_RIGHT,
		EQUIP_ELEMENTAL_POWER,
		EQUIP_AVOID_PER,
		EQUIP_CRITICAL,
		EQUIP_ATTACK_SPEED,
		EQUIP_DEFENCE,
		EQUIP_ATTACK,
		EQUIP_MARK_LEFT,
		EQUIP_MARK_RIGHT,
		/// <summary>
		/// ROTATE_RIGHT is at 810 and ROTATE_LEFT at 746, both 62 by 38 on y 120. Their selected
		/// forms, EQUIP_ROTATE_RIGHT_SEL and EQUIP_ROTATE_LEFT_SEL, are far later in the enum,
		/// after SUB2_START, so no fixed offset links a rotate button to its selected form.
		/// </summary>
		EQUIP_ROTATE_RIGHT,
		EQUIP_ROTATE_LEFT,
		EQUIP_DETAIL,
		/// <summary>
		/// Plain arrows are 54 by 30 at x 818; selected arrows are 54 by 32 at x 762. Each selected
		/// form directly follows its plain one, so X_SEL = X + 1.
		/// </summary>
		EQUIP_ARROW_DOWN,
		EQUIP_ARROW_DOWN_SEL,
		EQUIP_ARROW_UP,
		EQUIP_ARROW_UP_SEL,		
		/// <summary>
		/// The corner marks (LD, RD, LU, RU) are 28 by 54, the centre marks (CD, CU) are 64 by 16,
		/// and the small S* marks are 12 by 16. SR and SL are 28 by 194 side strips at 984 and 952,
		/// starting at y 798 and reaching y 992.
		/// </summary>
		EQUIP_CHR_FRAME_MARK_LD,
		EQUIP_CHR_FRAME_MARK_CD,
		EQUIP_CHR_FRAME_MARK_RD,
		EQUIP_CHR_FRAME_MARK_SLD,
		EQUIP_CHR_FRAME_MARK_SRD,
		EQUIP_CHR_FRAME_MARK_LU,
		EQUIP_CHR_FRAME_MARK_CU,
		EQUIP_CHR_FRAME_MARK_RU,
		EQUIP_CHR_FRAME_MARK_SLU,
		EQUIP_CHR_FRAME_MARK_SRU,
		EQUIP_CHR_FRAME_MARK_SR,
		EQUIP_CHR_FRAME_MARK_SL,
		CHARA_MARK_METER,
		CHARA_MARK_EXPLAIN	,
		/// <summary>
		/// The maximum-value digits are 20 by 26 in two rows of five. x = 874 + 22 × (d mod 5) and
		/// y = 56 + 28 × (d div 5). Example: 7 gives 874 + 44 = 918 and y 84, which matches its
		/// row. The member is STATUS_0MAX + d.
		/// </summary>
		STATUS_0MAX	,	
		STATUS_1MAX	,	
		STATUS_2MAX	,	
		STATUS_3MAX	,	
		STATUS_4MAX	,	
		STATUS_5MAX	,	
		STATUS_6MAX	,	
		STATUS_7MAX	,	
		STATUS_8MAX	,	
		STATUS_9MAX	,	
		/// <summary>
		/// The same two-by-five grid as the MAX digits, 56 pixels higher: y = 28 × (d div 5).
		/// STATUS_d equals STATUS_dMAX + 10 because the ten MAX digits come first. STATUS_SLASH, at
		/// 984, 0, continues the top row at the x that a sixth cell would take.
		/// </summary>
		STATUS_0	,	
		STATUS_1	,	
		STATUS_2	,	
		STATUS_3	,	
		STATUS_4	,	
		STATUS_5	,	
		STATUS_6	,	
		STATUS_7	,	
		STATUS_8	,	
		STATUS_9	,	
		STATUS_SLASH,	
		STATUS_MAN,	
		STATUS_WOMAN,
		/// <summary>
		/// The stat labels are 26 high in two columns, x 712 (HP, MP, EXP, LEVEL, CLASS) and x 634
		/// (INTELLECT to DEFENCE), with a 28 step. Their y values do not rise with enum order; for
		/// example, STROUNG_ARMS at 292 is above STRENGTH at 320 though listed after it. Widths
		/// vary from 56 to 112, so each label must take its own row size.
		/// </summary>
		STATUS_HP	,
		STATUS_MP	,
		STATUS_INTELLECT	,
		STATUS_SPLIT	,
		STATUS_SPEED	,
		STATUS_DEXTEROUS	,
		STATUS_STRENGTH	,	
		STATUS_STROUNG_ARMS,
		STATUS_DEFENCE	,
		STATUS_ATTACK	,
		STATUS_EXP	,
		STATUS_LEVEL	,	
		STATUS_CLASS	,	
		SKILL_ABILITY_UP	,
		SKILL_TRANSFERRING	,
		SKILL_TRANSFERED	,
		SKILL_BASE			,
		SKILL_TRANSFERED_GRAY		,
		JOBCHANGE_BASE,
		/// <summary>
		/// These 27 captions are 142 by 42 in three columns at x 0, 144 and 288, each running y 598
		/// to 950 in 44 steps. Nine captions share a column. HUKIDASI (774) is listed before HELP
		/// (730), so even inside a column the enum order is not the sheet order.
		/// </summary>
		SUBWIN_TITLE_TRANSFER	,
		SUBWIN_TITLE_SKILL_LIST	,
		SUBWIN_TITLE_BEHAVIOR	,
		SUBWIN_TITLE_HUKIDASI	,
		SUBWIN_TITLE_HELP	,
		SUBWIN_TITLE_OTHER	,
		SUBWIN_TITLE_FIXCHAT	,
		SUBWIN_TITLE_BOOKLIST	,
		SUBWIN_TITLE_QUEST	,
		SUBWIN_TITLE_COMBINE	,
		SUBWIN_TITLE_RELEASE	,
		SUBWIN_TITLE_ITEMBOX	,
		SUBWIN_TITLE_ALLDISP	,
		SUBWIN_TITLE_PARTY_INFO	,
		SUBWIN_TITLE_PARTY_EDIT	,
		SUBWIN_TITLE_PARTY_FIX	,
		SUBWIN_TITLE_STRIKE	,
		SUBWIN_TITLE_LEAVE	,
		SUBWIN_TITLE_HAVEITEM	,
		SUBWIN_TITLE_ADVENTURE	,
		SUBWIN_TITLE_DETAIL_ITEM,
		SUBWIN_TITLE_DELIVERYBOX,
		SUBWIN_TITLE_DETAIL	,
		SUBWIN_TITLE_SCENARIO	,
		SUBWIN_TITLE_TRAINING	,
		SUBWIN_TITLE_ELEMENTAL,
		SUBWIN_TITLE_PLAYDIARY	,
		/// <summary>
		/// Six more captions stack at x 804 from y 656, and four at x 432 from y 716, all 142 by 42
		/// with a 44 step.
		/// </summary>
		SUBWIN_TITLE_CHARSEARCH	,
		SUBWIN_TITLE_SEARCHCOND	,
		SUBWIN_TITLE_SEARCHSET	,
		SUBWIN_TITLE_SETTINGS	,
		SUBWIN_TITLE_JOB	,
		SUBWIN_TITLE_OPTION	,
		SUBWIN_TITLE_ITEMSHOP_N	,
		SUBWIN_TITLE_CHAT	,
		SUBWIN_TITLE_SITE	,
		SUBWIN_TITLE_COIN_TRADE	,
		
		ITEM_RECEIVE_BOX,
		/// <summary>
		/// The receive button and its selected form are 120 by 56, stacked at 874 with y 120 and
		/// 178. The selected form is the next member.
		/// </summary>
		ITEM_RECEIVE_BUTTON,
		ITEM_RECEIVE_BUTTON_SEL,
		
		COMBINE_ITEM_FRAME,
		COMBINE_MARK_X,
		COMBINE_RELEASE_MARK_X,
		COMBINE_RELEASE_TUBO,
		COMBINE_TUBO,
		
		COMBINE_SHOP,
		COMBINE_SHOP_SEL,
		
		OTHER_PAGE_NUM,
		
		/// <summary>
		/// The two checkbox trios list their states in different orders (NO_SEL, DISABLE, SELECT
		/// against NO_SEL2, SELECT2, DISABLE2), so a state cannot be reached by one shared offset.
		/// All six are 44 square.
		/// </summary>
		CHECKBOX_NO_SEL,
		CHECKBOX_DISABLE,
		CHECKBOX_SELECT,		
		
		CHECKBOX_NO_SEL2,
		CHECKBOX_SELECT2,
		CHECKBOX_DISABLE2,	
		
		/// <summary>
		/// TRAINING_HAMMER begins a run of 168 by 30 labels on y 994 at x 0, 170, 340 and 510, a
		/// 170 step. The run continues through ELEMENTAL_CHARGE_HAMMER, DETAIL_ITEM_BOX_NUM and
		/// DETAIL_ITEM_RECEIVE despite the blank lines between them.
		/// </summary>
		TRAINING_MARK_X,
		TRAINING_HAMMER,
		
		ELEMENTAL_CHARGE_HAMMER,
		DETAIL_ITEM_BOX_NUM,
		
		DETAIL_ITEM_RECEIVE,
		DETAIL_DRAGON_COIN,
		
		/// <summary>
		/// Each button below has three states, but the state order differs between trios. TRAINING,
		/// DEPOSIT and PICK run enable, disable, selected, while CHARGE runs selected, disable,
		/// enable. A state must therefore be picked by name, not by a fixed offset from the first
		/// member.
		/// </summary>
		BUTTON_TRAINING_ENABLE,
		BUTTON_TRAINING_DISABLE,
		BUTTON_TRAINING_SEL,
		
		BUTTON_CHARGE_SEL,
		BUTTON_CHARGE_DISABLE,
		BUTTON_CHARGE_ENABLE,
		
		BUTTON_DEPOSIT_ENABLE,
		BUTTON_DEPOSIT_DISABLE,
		BUTTON_DEPOSIT_SEL,
		
		BUTTON_PICK_ENABLE,
		BUTTON_PICK_DISABLE,
		BUTTON_PICK_SEL,
		
		/// <summary>
		/// DETAIL, GIVEUP and DECIDE are 106 by 56 at x 432, 540 and 648, a 108 step. Plain forms
		/// sit on y 802 and selected forms on y 860. In each pair the selected form is the next
		/// member.
		/// </summary>
		BUTTON_DETAIL,
		BUTTON_DETAIL_SEL,
		
		BUTTON_GIVEUP,
		BUTTON_GIVEUP_SEL,
		
		BUTTON_DECIDE,
		BUTTON_DECIDE_SEL,
		
		BUTTON_DELETE_ENABLE,
		BUTTON_DELETE_DISABLE,
		BUTTON_DELETE_SEL,
		BUTTON_DELETE_BLUE_SEL,
		
		BOX_BUTTON_SEND_SEL,
		
		BOX_BUTTON_ADD,
		BUTTON_VIRTUAL_PAD		,
		BUTTON_VITUAL_PAD_STICK	,
		MARK_STOP				,	
		
		/// <summary>
		/// The pieces join into the full button. LEFT at 736 is 18 wide, CENTER at 754 is 70 wide
		/// and RIGHT at 824 is 18 wide, so 736 + 18 + 70 + 18 = 842. COMMON_BUTTON {736, 920, 106,
		/// 56} covers exactly that span, which lets a button be drawn whole at 106 wide or
		/// stretched by widening only the centre.
		/// </summary>
		COMMON_BUTTON_CENTER	,
		COMMON_BUTTON_RIGHT	,
		COMMON_BUTTON_LEFT	,
		/// <summary>
		/// The selected set repeats the same 18, 70, 18 split from 844: LEFT 844, CENTER 862, RIGHT
		/// 932, ending at 950. COMMON_BUTTON_SEL {844, 920, 106, 56} is the three joined.
		/// </summary>
		COMMON_BUTTON_CENTER_SEL	,
		COMMON_BUTTON_RIGHT_SEL	,
		COMMON_BUTTON_LEFT_SEL	,
		COMMON_BUTTON	,
		COMMON_BUTTON_SEL	,
		/// <summary>
		/// The gray set repeats the split from 336 on y 454: LEFT 336, CENTER 354, RIGHT 424,
		/// ending at 442. COMMON_BUTTON_GRAY spans the same 336 to 442.
		/// </summary>
		COMMON_BUTTON_CENTER_GRAY	,
		COMMON_BUTTON_RIGHT_GRAY	,
		COMMON_BUTTON_LEFT_GRAY	,
		COMMON_BUTTON_GRAY	,
		
		/// <summary>
		/// The orange pieces use the same 18, 70, 18 split: the _SEL set at 888, 906 and 976 on y
		/// 494, and the gray set at the same x on y 552. ORANGE_BUTTON {888, 494, 106, 56} covers
		/// the same rectangle as the three _SEL pieces joined, and ORANGE_BUTTON_GRAY covers the
		/// gray three.
		/// </summary>
		ORANGE_BUTTON_CENTER_SEL	,
		ORANGE_BUTTON_RIGHT_SEL	,
		ORANGE_BUTTON_LEFT_SEL	,
		ORANGE_BUTTON	,
		ORANGE_BUTTON_CENTER_GRAY	,
		ORANGE_BUTTON_RIGHT_GRAY	,
		ORANGE_BUTTON_LEFT_GRAY	,
		ORANGE_BUTTON_GRAY	,
		
		MARK_LINE	,
		ENEMY_HP_FRAME,
		
		EQUIP_SPEED,
		/// <summary>
		/// The three checkbox states are 70 square at x 576, 648 and 720 on y 828, a 72 step.
		/// </summary>
		CHECKBOX_CHECK,
		CHECKBOX_ON ,
		CHECKBOX_OFF ,
		STATUS_SKILL_LV, 
		STATUS_SKILL_EXP, 
		
		CHECKBOX_MARK_OFF,
		SUBWIN_TITLE_GUILDLIST	,
		/// <summary>
		/// These six captions are 142 by 42, stacked at x 24 from y 168 to 388 in 44 steps.
		/// </summary>
		CHRMAKE_CHARA_SELECT,
		CHRMAKE_CHARA_MAKE,
		SUBWIN_TITLE_USEFUL_ITEM	,
		SUBWIN_TITLE_PRITY_ITEM	,
		SUBWIN_TITLE_NORMAL_ITEM	,
		SUBWIN_TITLE_LOG, 

		WAR_POP_MSG1,
		WAR_POP_MSG2,
		WAR_POP_MOON,
		/// <summary>
		/// The four message pieces sit in one 32-high strip on y 420 with 2-pixel gaps: A from 236
		/// (62 wide), B from 300 (68), C from 370 (72) and D from 444 (100), ending at 544.
		/// </summary>
		WAR_POP_MSG_A,
		WAR_POP_MSG_B,
		WAR_POP_MSG_C,
		WAR_POP_MSG_D,
		/// <summary>
		/// The banner and its light version are both 376 by 74, stacked at 168 with y 268 and 344,
		/// so they can be drawn over each other at the same place.
		/// </summary>
		WAR_BATTLE_START,
		WAR_BATTLE_START_LIGHT, 
		NEW_SKILL_MARK,
		
		BUTTON_LUPE_ZOOM_UP, 
		BUTTON_LUPE_ZOOM_DOWN, 
		
		/// <summary>
		/// The second group boundary. It takes the value after BUTTON_LUPE_ZOOM_DOWN and
		/// STATUS_SUBWIN_FRAME repeats it, so it has no row. The second group is the range from
		/// SUB1_START up to, but not including, SUB2_START. Rows restart at the origin here with
		/// STATUS_SUBWIN_FRAME {0, 0, 380, 520}.
		/// </summary>
		SUB2_START , /* 上記はsub2ロードのためまでは入れないでください。*/
		STATUS_SUBWIN_FRAME = SUB2_START,
		/// <summary>
		/// The five 74-square buttons after BUTTON_RECIEVE share x 926 with a 76 step: SETTEINGS at
		/// 570, SEARCH 646, NAME 722, RELEASE 874 and DETAIL2 950. Enum order and sheet order
		/// differ. BUTTON_RECIEVE itself is 120 by 56.
		/// </summary>
		BUTTON_RECIEVE		,
		BUTTON_NAME			,
		BUTTON_RELEASE		,
		BUTTON_DETAIL2		,
		BUTTON_SEARCH		,
		BUTTON_SETTEINGS	,
		
		PLAYDIARY_BASE,
		PLAYDIARY_OTHERPLAYER,
		
		OPTION_BASE02	,
		OPTION_BASE02_SEL	,
		OPTION_VOLUME_LEFT,
		
		/// <summary>
		/// The display-count buttons are 52 square on y 557, with x = 28 + 54 × k. Here k is the
		/// position in the sequence 6, 8, 12, 16, 24, 32, not the number in the name. Example:
		/// CHRDISP_24 has k = 4, so x = 244.
		/// </summary>
		CHRDISP_6	,
		CHRDISP_8	,
		CHRDISP_12	,
		CHRDISP_16	,
		CHRDISP_24	,
		CHRDISP_32	,
		
		/// <summary>
		/// The selected forms use the same x values 54 pixels lower, at y 611, and repeat the plain
		/// order, so CHRDISP_n_SEL = CHRDISP_n + 6.
		/// </summary>
		CHRDISP_6_SEL	,
		CHRDISP_8_SEL	,
		CHRDISP_12_SEL	,
		CHRDISP_16_SEL	,
		CHRDISP_24_SEL	,
		CHRDISP_32_SEL	,
		
		TEXT_NEXT	,
		TEXT_END	,
		/// <summary>
		/// These three have the same 78, 14, 78 by 24 shape as COMMON_MARK_LEFT, CENTER and RIGHT,
		/// laid from 373 to 451 to 465 and ending at 543 on y 997.
		/// </summary>
		MARK_COMMON_LEFT02		,
		MARK_COMMON_CENTER02	,
		MARK_COMMON_RIGHT02		,
		
		MARK_SUBWIN_FRAME,
		PARTY_STATUS	,
		EQUIP_SUBWIN_LINE_UP,
		EQUIP_FRAME_PLATE,
		/// <summary>
		/// The side strips are 10 by 590, at x 1002 and 1014, running from y 433 down to 1023.
		/// </summary>
		EQUIP_FRAME_LEFT	,	
		EQUIP_FRAME_RIGHT	,
		
		/// <summary>
		/// The three decide states are 74 square at x 850, with y 722, 798 and 874 (a 76 step),
		/// ordered normal, selected, disabled.
		/// </summary>
		EQUIP_BUTTON_DECIDE,
		EQUIP_BUTTON_DECIDE_SEL	,
		EQUIP_BUTTON_DECIDE_DIS,
		
		/// <summary>
		/// EXP_BAR, BURST_BAR and BURST2_BAR are all 392 by 6 at x 352, on y 613, 623 and 633.
		/// BURST2_BAR is listed last but belongs with the other two. HP and MP are 134 by 7 at 354,
		/// on y 562 and 578.
		/// </summary>
		MAIN_STATUS_BAR		,
		MAIN_STATUS_EXP_BAR	,
		MAIN_STATUS_BURST_BAR	,
		MAIN_STATUS_MENU_AREA	,
		MAIN_STATUS_MAX	,	
		MAIN_STATUS_EXP	,	
		MAIN_STATUS_BURST	,
		MAIN_STATUS_HP	,
		MAIN_STATUS_MP	,
		MAIN_STATUS_BURST2_BAR,
		
		MENU_FRAME_EXP_RIGHT	,
		MENU_FRAME_EXP_LEFT,

		/// <summary>
		/// The nineteen frames are 26 by 36 on y 310, with x = 28 + 28 × n, so frame n is
		/// BURST_MARK_ANIM_00 + n. Example: frame 18 sits at 28 + 504 = 532. Stepping past frame 18
		/// leaves the run and reaches ITEM_SHOP_DROP.
		/// </summary>
		BURST_MARK_ANIM_00,
		BURST_MARK_ANIM_01,
		BURST_MARK_ANIM_02,
		BURST_MARK_ANIM_03,
		BURST_MARK_ANIM_04,
		BURST_MARK_ANIM_05,
		BURST_MARK_ANIM_06,
		BURST_MARK_ANIM_07,
		BURST_MARK_ANIM_08,
		BURST_MARK_ANIM_09,
		BURST_MARK_ANIM_10,
		BURST_MARK_ANIM_11,
		BURST_MARK_ANIM_12,
		BURST_MARK_ANIM_13,
		BURST_MARK_ANIM_14,
		BURST_MARK_ANIM_15,
		BURST_MARK_ANIM_16,
		BURST_MARK_ANIM_17,
		BURST_MARK_ANIM_18,
		ITEM_SHOP_DROP,

		CHRMAKE_BTN_CANCEL_SEL, 
		
		TITLE_TOUCH_SCREEN,
		TITLE_NEXT,
		TITLE_WL_LOGO	,
		
		/// <summary>
		/// These selected rotate buttons are 62 by 38 like the plain ones, with RIGHT_SEL at 750
		/// and LEFT_SEL at 686 on y 728. The CHRMAKE pair after them are 76 by 52, the same size as
		/// CHRMAKE_ROT_LEFT and CHRMAKE_ROT_RIGHT.
		/// </summary>
		EQUIP_ROTATE_RIGHT_SEL,
		EQUIP_ROTATE_LEFT_SEL,
		
		CHRMAKE_ROTATE_LEFT_SEL,
		CHRMAKE_ROTATE_RIGHT_SEL,
		
		BOOK_ELUCIDATION	,
		BOOK_GET,

		
		EFFECT_BOSS_APPEARANCE_ANIME,
		
		/// <summary>
		/// The status-bar pictures come in two sets of equal length and equal order: these 40
		/// members, and the _S set after the blank line. For any name X in this set, X_S = X + 40.
		/// Example: PHONE_INFO_NUM_3_S is PHONE_INFO_NUM_3 + 40.
		/// </summary>
		PHONE_INFO_3G, 
		PHONE_INFO_WIFI, 
		PHONE_INFO_BT_0, 
		PHONE_INFO_BT_C, 
		/// <summary>
		/// Signal levels 1 to 4 are 24 by 20 at 278, 304, 330 and 356 on y 939. Level 0 comes
		/// fifth, at 382. In the enum, level n for n from 1 to 4 is PHONE_INFO_3G_1 + n - 1, and
		/// PHONE_INFO_3G_0 is PHONE_INFO_3G_1 + 4.
		/// </summary>
		PHONE_INFO_3G_1, 
		PHONE_INFO_3G_2, 
		PHONE_INFO_3G_3, 	
		PHONE_INFO_3G_4, 	
		PHONE_INFO_3G_0,
		/// <summary>
		/// The digits are 16 by 20 on y 961, with x = 2 + 18 × d, so 9 sits at 164. The colon after
		/// them is only 8 wide, at 185.
		/// </summary>
		PHONE_INFO_NUM_0,
		PHONE_INFO_NUM_1,
		PHONE_INFO_NUM_2,
		PHONE_INFO_NUM_3,
		PHONE_INFO_NUM_4,
		PHONE_INFO_NUM_5,
		PHONE_INFO_NUM_6,
		PHONE_INFO_NUM_7,
		PHONE_INFO_NUM_8,
		PHONE_INFO_NUM_9,
		PHONE_INFO_COLON,
		/// <summary>
		/// The second signal set follows the same pattern as the first. Levels 1 to 4 are 26 by 20
		/// at 200, 228, 256 and 284, a 28 step, and level 0 comes fifth, at 312.
		/// </summary>
		PHONE_INFO_WF_1 ,
		PHONE_INFO_WF_2 , 
		PHONE_INFO_WF_3 ,		
		PHONE_INFO_WF_4 ,	
		PHONE_INFO_WF_0 ,
		/// <summary>
		/// Each battery colour is a single pixel column, 1 by 13, at x 90, 122 and 154 on y 943.
		/// </summary>
		PHONE_INFO_BAT_RED , 
		PHONE_INFO_BAT_GREEN , 
		PHONE_INFO_BAT_YELLOW , 
		/// <summary>
		/// The small digits are 10 by 13 on y 985, with x = 2 + 12 × d. The colon and percent
		/// continue the run as positions 10 and 11, at 122 and 134. PHONE_INFO_SML_COLON is
		/// therefore PHONE_INFO_NUM_SML_0 + 10 in both the enum and the x step.
		/// </summary>
		PHONE_INFO_NUM_SML_0 , 
		PHONE_INFO_NUM_SML_1 , 
		PHONE_INFO_NUM_SML_2 , 
		PHONE_INFO_NUM_SML_3 , 
		PHONE_INFO_NUM_SML_4 , 
		PHONE_INFO_NUM_SML_5 , 
		PHONE_INFO_NUM_SML_6 , 
		PHONE_INFO_NUM_SML_7 , 
		PHONE_INFO_NUM_SML_8 , 
		PHONE_INFO_NUM_SML_9 , 
		PHONE_INFO_SML_COLON , 
		PHONE_INFO_SML_PERCENT , 
		
		/// <summary>
		/// The smaller set mirrors the order above, member for member. The first four are 20 by 16
		/// (BT_0_S 26 and BT_C_S 9 wide) on y 946, at 412, 434, 456 and 576.
		/// </summary>
		PHONE_INFO_3G_S, 
		PHONE_INFO_WIFI_S, 
		PHONE_INFO_BT_0_S, 
		PHONE_INFO_BT_C_S, 
		/// <summary>
		/// Signal levels 1 to 4 are 20 by 16 at 596, 618, 640 and 662, a 22 step. Level 0 comes
		/// fifth, at 684, the same order as the larger set.
		/// </summary>
		PHONE_INFO_3G_1_S, 
		PHONE_INFO_3G_2_S, 
		PHONE_INFO_3G_3_S, 	
		PHONE_INFO_3G_4_S, 	
		PHONE_INFO_3G_0_S,
		/// <summary>
		/// The digits are 12 by 15 on y 964, with x = 412 + 14 × d, so 9 sits at 538. The colon is
		/// 6 wide, at 555.
		/// </summary>
		PHONE_INFO_NUM_0_S,
		PHONE_INFO_NUM_1_S,
		PHONE_INFO_NUM_2_S,
		PHONE_INFO_NUM_3_S,
		PHONE_INFO_NUM_4_S,
		PHONE_INFO_NUM_5_S,
		PHONE_INFO_NUM_6_S,
		PHONE_INFO_NUM_7_S,
		PHONE_INFO_NUM_8_S,
		PHONE_INFO_NUM_9_S,
		PHONE_INFO_COLON_S,
		PHONE_INFO_WF_1_S,
		PHONE_INFO_WF_2_S, 
		PHONE_INFO_WF_3_S,		
		PHONE_INFO_WF_4_S,	
		PHONE_INFO_WF_0_S,
		PHONE_INFO_BAT_RED_S, 
		PHONE_INFO_BAT_GREEN_S, 
		PHONE_INFO_BAT_YELLOW_S, 
		/// <summary>
		/// The small digits are 8 by 11 on y 982, with x = 412 + 10 × d. The colon and percent
		/// continue at 512 and 522, positions 10 and 11, as in the larger set.
		/// </summary>
		PHONE_INFO_NUM_SML_0_S,
		PHONE_INFO_NUM_SML_1_S,
		PHONE_INFO_NUM_SML_2_S,
		PHONE_INFO_NUM_SML_3_S,
		PHONE_INFO_NUM_SML_4_S,
		PHONE_INFO_NUM_SML_5_S,
		PHONE_INFO_NUM_SML_6_S,
		PHONE_INFO_NUM_SML_7_S,
		PHONE_INFO_NUM_SML_8_S,
		PHONE_INFO_NUM_SML_9_S,
		PHONE_INFO_SML_COLON_S,
		PHONE_INFO_SML_PERCENT_S,
		
		MAINMENU_BUTTON,
		MAINMENU_SHORTCUT_ON, 
		MAINMENU_SHORTCUT_ON_SEL, 
		
		/// <summary>
		/// The three bar pieces are 13 high on y 690: LEFT 54 wide at 428, CENTER 12 wide at 485
		/// and RIGHT 46 wide at 500, with 3-pixel gaps between them. MAINUI_WIDTH_SKILL_BAR_LEFT
		/// and MAINUI_WIDTH_BOSS_BAR_LEFT, further down, are 54 by 13 left pieces on the same y, at
		/// 548 and 605.
		/// </summary>
		MAINUI_WIDTH_BAR_LEFT,
		MAINUI_WIDTH_BAR_CENTER,
		MAINUI_WIDTH_BAR_RIGHT,
		/// <summary>
		/// The colour fills are all 6 high at x 352. The WIDTH fills are 396 long on y 641, 649 and
		/// 657; the HEIGHT fills are 280 long on y 589, 597 and 605. Both run horizontally, and
		/// each set keeps the order G, R, Y.
		/// </summary>
		MAINUI_WIDTH_COL_BAR_G,
		MAINUI_WIDTH_COL_BAR_R,
		MAINUI_WIDTH_COL_BAR_Y,
		MAINUI_HEIGHT_COL_BAR_G,
		MAINUI_HEIGHT_COL_BAR_R,
		MAINUI_HEIGHT_COL_BAR_Y,
		
		BOX_BUTTON_RECEIVE_SEL, 

		BUTTON_TRACKING_ON,
		BUTTON_TRACKING_OFF,
		TARGET_SELECT_CURSOR,
		BUTTON_TARGET_SELECT_PARTY,
		MAINUI_WIDTH_SKILL_BAR_LEFT,

		/// <summary>
		/// The burst labels are 69 by 20 and the party labels 47 by 14, all on y 1002 at x 0, 71,
		/// 142 and 191, each B before its R.
		/// </summary>
		BURST_TEXT_B,
		BURST_TEXT_R,
		BURST_PARTY_EFFECT,
		BURST_PARTY_TEXT_B,
		BURST_PARTY_TEXT_R,
		
		MAINUI_WIDTH_BOSS_BAR_LEFT,
		BOSS_PARTY_ICON,
		
		/// <summary>
		/// The horizontal lines are 408 by 8 (DOWN at y 237 and UP at 227). The vertical lines are
		/// 8 by 250 (RIGHT at 1016 and LEFT at 1006, from y 0). The base is 396 by 118.
		/// </summary>
		TITLE_FRAME_BASE,
		TITLE_FRAME_LINE_DOWN,
		TITLE_FRAME_LINE_UP,
		TITLE_FRAME_LINE_RIGHT,
		TITLE_FRAME_LINE_LEFT,
		TITMENU_CORP_LOGO,

		/// <summary>
		/// BACK and NEXT are 110 by 62 at 802 and 914 on y 370. The two diary buttons that follow
		/// use the same size at 30 and 142 on y 108.
		/// </summary>
		CHRMAKE_BACK	,
		CHRMAKE_NEXT,
		
		BUTTON_DIARY_PLAY_JORNAL,
		BUTTON_DIARY_CHARASEL,
		
		CHRMAKE_DELETE,
		CHRMAKE_DELETE_SEL,
		
		/// <summary>
		/// The frame lines are 12 thick. The horizontal ones are 468 long at 28 with y 0 and 14.
		/// The vertical ones are 726 long at x 0 and 14 from y 0. The base is 456 by 140 at 28, 28,
		/// just inside both.
		/// </summary>
		CHRMAKE_FRAME_BASE,
		CHRMAKE_FRAME_LINE_UP,
		CHRMAKE_FRAME_LINE_DOWN,
		CHRMAKE_FRAME_LINE_LEFT,
		CHRMAKE_FRAME_LINE_RIGHT,
		
		CHRMAKE_ROT_LEFT,
		CHRMAKE_ROT_RIGHT,
		
		CHRMAKE_FRAME_SCL_LEFT,
		CHRMAKE_FRAME_SCL_RIGHT,

		CHRMAKE_FRAME_SCL_LU,
		CHRMAKE_FRAME_SCL_RU,
		CHRMAKE_FRAME_SCL_LD,
		CHRMAKE_FRAME_SCL_RD,

		/// <summary>
		/// The six marks form a top row and a bottom row. The corner pieces are 36 by 74, at 572
		/// and 610 with y 0 and 76. The centre pieces are 82 by 22, at 870 with y 264 and 288.
		/// </summary>
		CHRMAKE_FRAME_MARK2_LU,
		CHRMAKE_FRAME_MARK2_CU,
		CHRMAKE_FRAME_MARK2_RU,
		CHRMAKE_FRAME_MARK2_LD,
		CHRMAKE_FRAME_MARK2_CD,
		CHRMAKE_FRAME_MARK2_RD,
		
		CHRMAKE_INDEX_BASE,
		CHRMAKE_INDEX_BASE_SEL,
		CHRMAKE_INDEX_MARK_L,
		CHRMAKE_INDEX_MARK_R,

		/// <summary>
		/// MYPAGE and SETTING start a family of 75 by 60 icons on y 366 with a 77 step.
		/// GAME_LINK_ICON is at 184, MYPAGE 261, SETTING 338, ICON_GAMECENTER 415 and
		/// BTN_INFORMATION 492. They are spread through the enum in a different order from the
		/// sheet.
		/// </summary>
		TITLE_ICON_MYPAGE,
		TITLE_ICON_SETTING,
		/// <summary>
		/// The three large buttons are 226 by 68 on y 430, at 28, 256 and 484, a 228 step.
		/// BTN_RECOMMEND_APP has the same size at 28, 681.
		/// </summary>
		BTN_GAMESTART,
		BTN_CHARA_CREATE,
		BTN_CHARA_RELOAD,
		BTN_RECOMMEND_APP,
		BTN_DATA_TRANSFER,
		BTN_CHANGE_TO_DRAGONTOWER,
		BTN_CHANGE_TO_ADVENTURE,
		BTN_DELETE,
		BTN_SERVER_SELECT,
		BTN_INFORMATION,
		
		/// <summary>
		/// The four decorative corners are 18 square and fill a 2 by 2 block, with x 608 and 628
		/// and y 152 and 172.
		/// </summary>
		FRAME_DECO_LU,
		FRAME_DECO_RU,
		FRAME_DECO_LD,
		FRAME_DECO_RD,

		ICON_GAMECENTER,
		ACCESS_PCT_BAR,
		
		PLAY_DIARY_TITLE,
		PLAY_DIARY_CHARASEL,
		PAD_RECOMMENDETION_ICON,
		GAME_LINK_ICON,
		SERVER_ACCESS_ICON_LIGHT,
		SERVER_ACCESS_ICON_HEAVY,
		SERVER_OPTIMUS_BASE,
		SERVER_OPTIMUS_ICON,
		CHARASEL_NAME_BASE_BLACK,
		CHARASEL_NAME_BASE_RED,
		CHARASEL_SERVER_NAME_BASE,
		/// <summary>
		/// The nine frame pieces are 12 square on a 14-pixel grid from 932, 128. The names give the
		/// row (T, C, B) and then the column (L, C, R), so piece (r, c) is
		/// CHARASEL_SERVER_NAME_FRAME_TL + 3r + c, at x 932 + 14c and y 128 + 14r. Example: BC is r
		/// 2, c 1, giving 946, 156.
		/// </summary>
		CHARASEL_SERVER_NAME_FRAME_TL,
		CHARASEL_SERVER_NAME_FRAME_TC,
		CHARASEL_SERVER_NAME_FRAME_TR,
		CHARASEL_SERVER_NAME_FRAME_CL,
		CHARASEL_SERVER_NAME_FRAME_CC,
		CHARASEL_SERVER_NAME_FRAME_CR,
		CHARASEL_SERVER_NAME_FRAME_BL,
		CHARASEL_SERVER_NAME_FRAME_BC,
		CHARASEL_SERVER_NAME_FRAME_BR,
		CHARASEL_AREA_NAME_BASE,
		
		/// <summary>
		/// The step numbers are 18 by 20 on y 0. Blue n is at 648 + 20(n - 1), so blue 7 is at 768.
		/// Yellow n is at 788 + 20(n - 1), which is 140 pixels to the right of blue n. In the enum,
		/// YELLOW_n = BLUE_n + 7.
		/// </summary>
		CHARAMAKE_BUTTON_BASE,
		CHARAMAKE_TITLE_BASE,
		CHARAMAKE_STEP_BASE,
		CHARAMAKE_STEP_NUMBER_BLUE_1,
		CHARAMAKE_STEP_NUMBER_BLUE_2,
		CHARAMAKE_STEP_NUMBER_BLUE_3,
		CHARAMAKE_STEP_NUMBER_BLUE_4,
		CHARAMAKE_STEP_NUMBER_BLUE_5,
		CHARAMAKE_STEP_NUMBER_BLUE_6,
		CHARAMAKE_STEP_NUMBER_BLUE_7,
		CHARAMAKE_STEP_NUMBER_YELLOW_1,
		CHARAMAKE_STEP_NUMBER_YELLOW_2,
		CHARAMAKE_STEP_NUMBER_YELLOW_3,
		CHARAMAKE_STEP_NUMBER_YELLOW_4,
		CHARAMAKE_STEP_NUMBER_YELLOW_5,
		CHARAMAKE_STEP_NUMBER_YELLOW_6,
		CHARAMAKE_STEP_NUMBER_YELLOW_7,
		BASE_EXP_BAR,
		/// <summary>
		/// The letters are 24 high on y 58. S, T, A, SMALL_U and SMALL_S are 14 wide with a 16 step
		/// from 92. U and P are 16 wide, at 172 and 190.
		/// </summary>
		STATUS_UP_S,
		STATUS_UP_T,
		STATUS_UP_A,
		STATUS_UP_SMALL_U,
		STATUS_UP_SMALL_S,
		STATUS_UP_U,
		STATUS_UP_P,
		STATUS_UP_EFFECT1,
		STATUS_UP_EFFECT2,
		STATUS_UP_EFFECT3,
		/// <summary>
		/// The gauge pieces are 18 high on y 84. LEFT is at 86 (18 wide), CENTER at 104 (5 wide)
		/// and RIGHT at 109 (18 wide), joining without gaps to end at 127. Any gauge length comes
		/// from repeating or widening the 5-pixel centre. NEXT (42 wide) and CURSOR (18) follow on
		/// the same line.
		/// </summary>
		STATUS_UP_BAR_LEFT,
		STATUS_UP_BAR_CENTER,
		STATUS_UP_BAR_RIGHT,
		STATUS_UP_NEXT,
		STATUS_UP_CURSOR,
		BASE_EXP_BAR2,
		SUBWIN_TITLE_TRADE,
		
		AU_GUIDANCE_BUTTON,
		AU_GUIDANCE_MARK,
		EQUIP_PARTS_RING,
		/// <summary>
		/// All three pieces are 16 by 74 on y 108. The enum lists them right, center, left, while
		/// the sheet holds LEFT at 412, CENTER at 428 and RIGHT at 444.
		/// </summary>
		SHORTCUT_INFO_RIGHT	,
		SHORTCUT_INFO_CENTER,
		SHORTCUT_INFO_LEFT	,
		SUBWIN_TITLE_POTENTIAL,
		
		/// <summary>
		/// A boundary marker that sits inside the second group. It takes the value after
		/// SUBWIN_TITLE_POTENTIAL, and CHARA_STATUS_BG1 repeats it, so it has no row and does not
		/// end any group.
		/// </summary>
		CHARABG_START,
		CHARA_STATUS_BG1 = CHARABG_START,
		CHARA_STATUS_BG2,
		/// <summary>
		/// The large buttons are 136 by 148 on a grid with x 339, 477, 615 and 753 (a 138 step) and
		/// y 1 and 151. Each selected form sits below its plain form: ACTION 339, 1 and ACTION_SEL
		/// 477, 1 are the exception, side by side. MAIN_SKILL_BURST is a small 32 square at 339,
		/// 151.
		/// </summary>
		MAIN_AUTOSKILL,
		MAIN_ELEM_BURST1,
		MAIN_ELEM_BURST2,
		MAIN_SKILL_BURST,
		MAIN_AUTOSKILL_SEL,
		MAIN_ELEM_BURST_SEL,
		MAIN_ACTION,
		MAIN_ACTION_SEL,
		
		
		
		// カスタムチャット
		CHAT_BUTTON_ALL_SEL,
		/// <summary>
		/// The chat buttons are 120 by 56 in one column at x 891 with a 58 step: ALL_SEL at 1, ALL
		/// 59, PARTY_SEL 117, PARTY 175 and PARTY_NG 233. Each selected form sits above its plain
		/// one.
		/// </summary>
		CHAT_BUTTON_ALL,
		CHAT_BUTTON_PARTY_SEL,
		CHAT_BUTTON_PARTY,
		CHAT_BUTTON_PARTY_NG,
		
		// スナップ画面
		SNAPSHOT_FRAME_LU,
		SNAPSHOT_FRAME_RU,
		SNAPSHOT_FRAME_LEFT,
		SNAPSHOT_FRAME_RIGHT,
		SNAPSHOT_FRAME_LD,
		SNAPSHOT_FRAME_DOWN_URL,
		SNAPSHOT_FRAME_RD,
		SNAPSHOT_FRAME_CU,
		SNAPSHOT_FRAME_CD,
		SNAPSHOT_LOGO,
		
		//クエスト用新規追加画像
		FINGER_ICON,
		TUTORIAL_IMAGE_00,
		REGIST_ITEM,
		REGIST_MONSTER,
		COMPLETE_MONSTER,
		EFFECT_QUEST_TARGET,
		EFFECT_QUEST_CLEAR,
		TOUCH_CIRCLE,
		
		CHATMODE_TEXT,
		CHATMODE_BASE_U,
		CHATMODE_BASE_CENTER,
		CHATMODE_BASE_D,
		/// <summary>
		/// The front scroll pieces are 24 wide at x 177: top 11 high at 580, middle 77 at 593 and
		/// bottom 11 at 672, with 2-pixel gaps. The back pieces (BU, BC, BD) repeat this at 249
		/// with 10 wide and 6, 27 and 6 high. A bar of any length keeps the caps fixed and
		/// stretches the middle.
		/// </summary>
		CHATMODE_SCROLL_FU,
		CHATMODE_SCROLL_FC,
		CHATMODE_SCROLL_FD,
		CHATMODE_SCROLL_BU,
		CHATMODE_SCROLL_BC,
		CHATMODE_SCROLL_BD,
		CHATMODE_NEWS,
		CHATMODE_CLOSE,
		CHATMODE_CURSOR_U,
		CHATMODE_CURSOR_D,
		CHATMODE_EMOTION,
		CHATMODE_FIXED,
		CHATMODE_FILTER_MARKR,
		CHATMODE_FILTER_MARKL,
		/// <summary>
		/// The filter states are 66 square at 177, 245 and 313 on y 512, a 68 step, ordered ON,
		/// OFF, NG.
		/// </summary>
		CHATMODE_FILTER_ON,
		CHATMODE_FILTER_OFF,
		CHATMODE_FILTER_NG,
		CHATMODE_SEND_BASE,
		CHATMODE_DELETE,
		CHATMODE_SEND_ICON_S,
		CHATMODE_SEND_ICON,
		CHATMODE_MSG_NEAR,
		CHATMODE_MSG_ALL,
		CHATMODE_MSG_PT,
		
		STATUS_DEGREE_WINDOW,
		STATUS_DEGREE_NAME,
		
		MENU_LOCK_ICON,
		MENU_NAVI_CURSOR, 
		MAIN_SKILL_ICON,
		
		/// <summary>
		/// The invite and pep-up buttons are 178 square on y 512, at 0, 180, 360 and 540. The
		/// greeting buttons are 154 square on y 692, at 0, 156 and 312. GREETING_NEXT_DISABLE is
		/// 155 by 126 at 468.
		/// </summary>
		INVITE_AND_NEXT_NORMAL,
		INVITE_AND_NEXT_PUSH,
		PEPUP_AND_NEXT_NORMAL,
		PEPUP_AND_NEXT_PUSH,
		
		GREETING_NEXT_NORMAL,
		GREETING_NEXT_LIGHT,
		GREETING_NEXT_PUSH,
		GREETING_NEXT_DISABLE,

		LETTER,
		GREETING_NICKNAME_BOARD,
		GREETING_BOARD,
		INVITE_BOARD,
		COMMENT_BOARD,
		KIRA_KIRA,
		AVATAR_FRAME,
		THUMBNAIL_NOIMAGE,
		
		BUTTON_JOB_CHANGE,
		BUTTON_DELIVERY_USE,
		ICON_DELIVERY_MARK,
		
		TITLE_ICON_DATA,
		MAIN_ITEM_ICON, 
		
		THUMBNAIL_EQUIP,
		
		BOSS_WIN_FONT_IMAGE00,
		BOSS_WIN_FONT_IMAGE01,
		BOSS_WIN_FONT_IMAGE02,
		BOSS_WIN_FONT_IMAGE03,
		BOSS_WIN_FONT_IMAGE04,
		BOSS_WIN_FONT_IMAGE05,
		
		CHRMAKE_ARROW_UP,
		CHRMAKE_ARROW_UP_SEL,
		CHRMAKE_ARROW_DOWN,
		CHRMAKE_ARROW_DOWN_SEL,
		
		EQUIP_FRAME,
		
		/// <summary>
		/// The account button is three pieces with 2-pixel gaps: LEFT 24 wide at 0, CENTER 6 wide
		/// at 26 and RIGHT 24 wide at 34, all 50 high on y 94. The pushed pieces repeat this 60
		/// pixels to the right (60, 86, 94). In the enum, X_PUSH = X + 3.
		/// </summary>
		BTN_CREATE_ACCOUNT_LEFT,
		BTN_CREATE_ACCOUNT_CENTER,
		BTN_CREATE_ACCOUNT_RIGHT,
		BTN_CREATE_ACCOUNT_LEFT_PUSH,
		BTN_CREATE_ACCOUNT_CENTER_PUSH,
		BTN_CREATE_ACCOUNT_RIGHT_PUSH,
		BTN_BOL_MARK,
		BTN_BOL_MARK_PUSH,
		
		/// <summary>
		/// The nine frame pieces are 18 square on a 20-pixel grid from 164, 86. They are listed
		/// column by column (all LEFT pieces, then CENTER, then RIGHT), so piece (row r, column c)
		/// is AGREEMENT_FRAME_LEFT_TOP + 3c + r. This is the transpose of the row-by-row order used
		/// by the CHARASEL frame.
		/// </summary>
		AGREEMENT_FRAME_LEFT_TOP,
		AGREEMENT_FRAME_LEFT_CENTER,
		AGREEMENT_FRAME_LEFT_BOTTOM,
		AGREEMENT_FRAME_CENTER_TOP,
		AGREEMENT_FRAME_CENTER,
		AGREEMENT_FRAME_CENTER_BOTTOM,
		AGREEMENT_FRAME_RIGHT_TOP,
		AGREEMENT_FRAME_RIGHT_CENTER,
		AGREEMENT_FRAME_RIGHT_BOTTOM,
		
		BTN_FORGET_ID,
		BTN_FORGET_ID_PUSH,
		
		/// <summary>
		/// The channel digits are 30 by 36 on y 225, with x = 32 × d, so 9 sits at 288. The member
		/// for digit d is SHORTCUT_CH_NUM_0 + d.
		/// </summary>
		SHORTCUT_CH_BUTTON,
		SHORTCUT_CH_NUM_0,
		SHORTCUT_CH_NUM_1,
		SHORTCUT_CH_NUM_2,
		SHORTCUT_CH_NUM_3,
		SHORTCUT_CH_NUM_4,
		SHORTCUT_CH_NUM_5,
		SHORTCUT_CH_NUM_6,
		SHORTCUT_CH_NUM_7,
		SHORTCUT_CH_NUM_8,
		SHORTCUT_CH_NUM_9,
		
		BASE_WORLD_MAP,
		WORLD_MAP_MARK_ON,
		WORLD_MAP_MARK_OFF,
		WORLD_MAP_INFO_BUTTON,
		WORLD_MAP_PLAYER_MARK,
		
		
		QUEST_WARP_RECEIVE,
		QUEST_WARP_COMPLETE,
		QUEST_WARP_INVALID,
		QUEST_NAVI_ICON,
		
		/// <summary>
		/// A boundary marker inside the second group. APPFOOTER_BG repeats its value, so it has no
		/// row. The footer background is a 16 by 96 strip. The nine tabs that follow are 80 square
		/// on y 0, with x = 82 × k for k from 0 (ERROR) to 8 (EVENT at 656).
		/// </summary>
		APPFOOTER_START,
		APPFOOTER_BG = APPFOOTER_START,
		APPFOOTER_ERROR,
		APPFOOTER_ADV,
		APPFOOTER_FRIEND,
		APPFOOTER_SHOP,
		APPFOOTER_GACHA,
		APPFOOTER_COLLECTION,
		APPFOOTER_ETC,
		APPFOOTER_CONNECT,
		APPFOOTER_EVENT,
		
		/// <summary>
		/// The pushed tabs repeat the plain order one row down, at y 82, with the same x values.
		/// Since the plain run holds nine members, X_PUSHED = X + 9.
		/// </summary>
		APPFOOTER_ERROR_PUSHED,
		APPFOOTER_ADV_PUSHED,
		APPFOOTER_FRIEND_PUSHED,
		APPFOOTER_SHOP_PUSHED,
		APPFOOTER_GACHA_PUSHED,
		APPFOOTER_COLLECTION_PUSHED,
		APPFOOTER_ETC_PUSHED,
		APPFOOTER_CONNECT_PUSHED,
		APPFOOTER_EVENT_PUSHED,
		
		/// <summary>
		/// The inactive tabs repeat the order again, two rows down at y 164, so X_INV = X + 18.
		/// </summary>
		APPFOOTER_ERROR_INV,
		APPFOOTER_ADV_INV,
		APPFOOTER_FRIEND_INV,
		APPFOOTER_SHOP_INV,
		APPFOOTER_GACHA_INV,
		APPFOOTER_COLLECTION_INV,
		APPFOOTER_ETC_INV,
		APPFOOTER_CONNECT_INV,
		APPFOOTER_EVENT_INV,
		
		/* Sub3ロード部分 */
		SUB3_START,
		/// <summary>
		/// The SUB3_START marker just above takes the value after APPFOOTER_EVENT_INV, and
		/// BOSS_POP_MSG1 repeats it. The third group runs from here up to IMAGE_MAX, and its rows
		/// restart at the origin, {0, 0, 376, 132}, as EQUIP_BASE's and STATUS_SUBWIN_FRAME's do at
		/// the earlier boundaries.
		/// </summary>
		BOSS_POP_MSG1 = SUB3_START,
		BOSS_POP_MSG2,
		BOSS_POP_WARNING,
		BOSS_BATTLE_START,
		BOSS_BATTLE_START_LIGHT,
		BOSS_DECORATION_LINE,
		BOSS_RESULT_WIN,
		BOSS_RESULT_LOSE,
		BOSS_RESULT_DRAW,
		BOSS_BATTLE_MARK,
		BOSS_TIMER_WINDOW,
		/// <summary>
		/// The white timer digits are 16 by 18 on y 0, with x = 560 + 18 × d, so 9 sits at 722. The
		/// colon, 8 wide at 740, is at the x that d = 10 would give.
		/// </summary>
		BOSS_WHITE_NUM_0,
		BOSS_WHITE_NUM_1,
		BOSS_WHITE_NUM_2,
		BOSS_WHITE_NUM_3,
		BOSS_WHITE_NUM_4,
		BOSS_WHITE_NUM_5,
		BOSS_WHITE_NUM_6,
		BOSS_WHITE_NUM_7,
		BOSS_WHITE_NUM_8,
		BOSS_WHITE_NUM_9,
		BOSS_WHITE_COLON,
		/// <summary>
		/// The red digits use the same x values one row down, at y 20. Since the white run is ten
		/// digits plus a colon, BOSS_RED_NUM_d = BOSS_WHITE_NUM_d + 11.
		/// </summary>
		BOSS_RED_NUM_0, 
		BOSS_RED_NUM_1, 
		BOSS_RED_NUM_2, 
		BOSS_RED_NUM_3, 
		BOSS_RED_NUM_4, 
		BOSS_RED_NUM_5, 
		BOSS_RED_NUM_6, 
		BOSS_RED_NUM_7, 
		BOSS_RED_NUM_8, 
		BOSS_RED_NUM_9, 
		BOSS_RED_COLON,
		/// <summary>
		/// The five message pieces sit on y 64, 32 high, with 2-pixel gaps. A is at 560 (84 wide),
		/// B at 646 (30), C at 678 (42), D at 722 (58) and E at 782 (50), ending at 832.
		/// </summary>
		BOSS_POP_MSG_A,
		BOSS_POP_MSG_B,
		BOSS_POP_MSG_C,
		BOSS_POP_MSG_D,
		BOSS_POP_MSG_E,
		BOSS_POP_IMG,
		BOSS_DROP_BASE_IMG,
		BOSS_DROP_GET_ROND,
		BOSS_DROP_GET_EXP,
		BOSS_DROP_GET_ITEM,
		BOSS_DROP_ROND,
		BOSS_DROP_EXP,
		/// <summary>
		/// The drop digits are 24 by 26 on y 250, with x = 756 + 26 × d. Example: 9 gives 990,
		/// whose right edge is 1014. DISCIPLINE_PERCENT_SMALL, just after, has the same 24 by 26
		/// size one row down, at 938, 278.
		/// </summary>
		BOSS_DROP_NUM_0, 
		BOSS_DROP_NUM_1, 
		BOSS_DROP_NUM_2, 
		BOSS_DROP_NUM_3, 
		BOSS_DROP_NUM_4, 
		BOSS_DROP_NUM_5, 
		BOSS_DROP_NUM_6, 
		BOSS_DROP_NUM_7, 
		BOSS_DROP_NUM_8, 
		BOSS_DROP_NUM_9,
		DISCIPLINE_PERCENT_SMALL,
		/// <summary>
		/// Same 124 by 46 size as BOSS_TIMER_WINDOW, so the two windows are interchangeable in
		/// layout.
		/// </summary>
		WAR_TIMER_WINDOW, 
		
		BUTTON_DIVINE,
		BUTTON_BOOK_RESET,
		
		/// <summary>
		/// The chat icons are 110 by 48. TELL, GL, NEAR and ALL sit on y 776 at 0, 112, 224 and
		/// 336, a 112 step, though ALL is listed first. PARTY is at 478, 718. The two log icons are
		/// 48 square at 692 and 742 on y 146.
		/// </summary>
		ALL_CHAT_ICON,
		PARTY_CHAT_ICON,
		CHANGE_CHAT_ICON,
		CHANGE_LOG_ICON,
		CHANGE_LOG_ICON_SEL,
		
		TELL_CHAT_ICON,
		GL_CHAT_ICON,
		NEAR_CHAT_ICON,
		
		BUTTON_NORMAL_HAMMER,
		BUTTON_SILVER_HAMMER,
		BUTTON_GOLDEN_HAMMER,
		BUTTON_GOLDEN_HAMMER_BUY,
		
		EFFECT_LEVEL_UP,
		ITEM_NAME_WINDOW,
		BAR_BASE_WINDOW,
		BAR_LEVEL_UP_COLOR,
		
		FONT_IMAGE_TOUCH_SCREEN,
		
		/// <summary>
		/// The training digits are 36 by 48 on y 608, with x = 274 + 38 × d, so 9 sits at 616.
		/// DISCIPLINE_PERCENT_BIG, at 654, is at the x that d = 10 would give.
		/// </summary>
		DISCIPLINE_NUM_0,
		DISCIPLINE_NUM_1,
		DISCIPLINE_NUM_2,
		DISCIPLINE_NUM_3,
		DISCIPLINE_NUM_4,
		DISCIPLINE_NUM_5,
		DISCIPLINE_NUM_6,
		DISCIPLINE_NUM_7,
		DISCIPLINE_NUM_8,
		DISCIPLINE_NUM_9,
		
		DISCIPLINE_PERCENT_BIG,
		
		FONT_IMAGE_GREAT_SUCCESS,
		FONT_IMAGE_SUCCESS,
		FONT_IMAGE_FAILURE,
		MYTHRIL_STONE,
		
		/// <summary>
		/// The three arrows are 28 by 40 on y 208, at 932, 962 and 992, a 30 step.
		/// </summary>
		LEVEL_UP_ARROW_1,
		LEVEL_UP_ARROW_2,
		LEVEL_UP_ARROW_3,
		
		SHORTCUT_REGISTER_BASE_WINDOW,
		/// <summary>
		/// Only slots 1 to 8 exist. Each is 36 square on y 542, at 706 + 38 × (n - 1), so slot 8 is
		/// at 972. Slot n is SHORTCUT_NUM_1 + n - 1.
		/// </summary>
		SHORTCUT_NUM_1,
		SHORTCUT_NUM_2,
		SHORTCUT_NUM_3,
		SHORTCUT_NUM_4,
		SHORTCUT_NUM_5,
		SHORTCUT_NUM_6,
		SHORTCUT_NUM_7,
		SHORTCUT_NUM_8,
		SHORTCUT_SELECT_WINDOW,
		SHORTCUT_SELECT_BUTTON,
		SHORTCUT_REGISTER_BASE,
		SHORTCUT_FONT_REGISTER,
		SHORTCUT_FONT_REGISTER_SEL,
		/// <summary>
		/// The register numbers follow the same pattern as SHORTCUT_NUM, 36 square with a 38 step,
		/// but on y 718 from x 174, so slot 8 is at 440.
		/// </summary>
		SHORTCUT_REGISTER_NUM_1,
		SHORTCUT_REGISTER_NUM_2,
		SHORTCUT_REGISTER_NUM_3,
		SHORTCUT_REGISTER_NUM_4,
		SHORTCUT_REGISTER_NUM_5,
		SHORTCUT_REGISTER_NUM_6,
		SHORTCUT_REGISTER_NUM_7,
		SHORTCUT_REGISTER_NUM_8,
		SHORTCUT_CURSOR,
		SHORTCUT_CURSOR_UP,
		SHORTCUT_CURSOR_DOWN,
		SHORTCUT_DRAG_CURSOR,
		SHORTCUT_DRAG_BASE,
		SHORTCUT_MARK_BATU,
		
		SHORTCUT_CH_REGISTER_BASE,
		/// <summary>
		/// The channel register digits are 30 by 36 on y 344, with x = 378 + 32 × d. That is the
		/// same cell size and step as SHORTCUT_CH_NUM, so the two digit sets line up the same way.
		/// </summary>
		SHORTCUT_CH_REGISTER_NUM_0,
		SHORTCUT_CH_REGISTER_NUM_1,
		SHORTCUT_CH_REGISTER_NUM_2,
		SHORTCUT_CH_REGISTER_NUM_3,
		SHORTCUT_CH_REGISTER_NUM_4,
		SHORTCUT_CH_REGISTER_NUM_5,
		SHORTCUT_CH_REGISTER_NUM_6,
		SHORTCUT_CH_REGISTER_NUM_7,
		SHORTCUT_CH_REGISTER_NUM_8,
		SHORTCUT_CH_REGISTER_NUM_9,
		
		/// <summary>
		/// These digits are 22 by 24 on y 306, with x = 692 + 24 × d, so 9 sits at 908.
		/// SHORTCUT_REGISTER_HYPHEN has the same cell size, at 756, 280.
		/// </summary>
		SHORTCUT_REGIST_NUM_0,
		SHORTCUT_REGIST_NUM_1,
		SHORTCUT_REGIST_NUM_2,
		SHORTCUT_REGIST_NUM_3,
		SHORTCUT_REGIST_NUM_4,
		SHORTCUT_REGIST_NUM_5,
		SHORTCUT_REGIST_NUM_6,
		SHORTCUT_REGIST_NUM_7,
		SHORTCUT_REGIST_NUM_8,
		SHORTCUT_REGIST_NUM_9,
		SHORTCUT_REGISTER_HYPHEN,
		
		/// <summary>
		/// The five casting bars are 120 by 5 at x 378, with y = 382 + 7 × n, so bar 4 is at 410.
		/// Bar n is SKILL_CASTING_BAR_0 + n.
		/// </summary>
		SKILL_CASTING_BAR_0,
		SKILL_CASTING_BAR_1,
		SKILL_CASTING_BAR_2,
		SKILL_CASTING_BAR_3,
		SKILL_CASTING_BAR_4,
		
		BUTTON_COMP,
		BUTTON_COMP_RELEASE,
		
		/// <summary>
		/// The blue log frame is a 3 by 3 set of 12-pixel squares on a 15-pixel grid from 236, 952.
		/// It is listed row by row (LT, CT, RT, then L, C, R, then LB, CB, RB), so piece (r, c) is
		/// LOG_FRAME_BLUE_LT + 3r + c.
		/// </summary>
		LOG_FRAME_BLUE_LT,
		LOG_FRAME_BLUE_CT,
		LOG_FRAME_BLUE_RT,
		LOG_FRAME_BLUE_L,
		LOG_FRAME_BLUE_C,
		LOG_FRAME_BLUE_R,
		LOG_FRAME_BLUE_LB,
		LOG_FRAME_BLUE_CB,
		LOG_FRAME_BLUE_RB,
		
		/// <summary>
		/// The red frame uses the same row-by-row order with larger 38-pixel squares on a 40-pixel
		/// grid from 0, 902.
		/// </summary>
		LOG_FRAME_RED_LT,
		LOG_FRAME_RED_CT,
		LOG_FRAME_RED_RT,
		LOG_FRAME_RED_L,
		LOG_FRAME_RED_C,
		LOG_FRAME_RED_R,
		LOG_FRAME_RED_LB,
		LOG_FRAME_RED_CB,
		LOG_FRAME_RED_RB,
		
		/// <summary>
		/// The menu frame has the blue frame's layout and size, 44 pixels to the right, with
		/// columns at 280, 295 and 310.
		/// </summary>
		LOG_MENU_FRAME_LT,
		LOG_MENU_FRAME_CT,
		LOG_MENU_FRAME_RT,
		LOG_MENU_FRAME_L,
		LOG_MENU_FRAME_C,
		LOG_MENU_FRAME_R,
		LOG_MENU_FRAME_LB,
		LOG_MENU_FRAME_CB,
		LOG_MENU_FRAME_RB,
		
		/// <summary>
		/// The red balloon columns are 16, 4 and 32 wide at x 120, 138 and 144. Its rows are 24, 4
		/// and 24 high at y 952, 978 and 984. The 4-pixel centre row and column are the parts that
		/// stretch, and the wider right column holds the balloon's pointer side.
		/// </summary>
		BALLOON_RED_LT,
		BALLOON_RED_CT,
		BALLOON_RED_RT,
		BALLOON_RED_L,
		BALLOON_RED_C,
		BALLOON_RED_R,
		BALLOON_RED_LB,
		BALLOON_RED_CB,
		BALLOON_RED_RB,
		
		/// <summary>
		/// The blue balloon mirrors the red one: its wide 32 column is on the left, at 178,
		/// followed by 4 at 212 and 16 at 218, on the same three rows.
		/// </summary>
		BALLOON_BLUE_LT,
		BALLOON_BLUE_CT,
		BALLOON_BLUE_RT,
		BALLOON_BLUE_L,
		BALLOON_BLUE_C,
		BALLOON_BLUE_R,
		BALLOON_BLUE_LB,
		BALLOON_BLUE_CB,
		BALLOON_BLUE_RB,
		
		/// <summary>
		/// The scrollbar is 24 wide at x 320: top cap 18 high at 902, a 4-high middle at 922 and
		/// bottom cap 18 high at 928, with 2-pixel gaps.
		/// </summary>
		LOG_SCROLLBAR_T,
		LOG_SCROLLBAR_C,
		LOG_SCROLLBAR_B,  
		
		/// <summary>
		/// The four log buttons are 48 square on y 902, at 120, 170, 220 and 270. CLOSE, CLOSE_SEL,
		/// CONFIG and CONFIG_SEL are ordered so that each X_SEL is X + 1.
		/// </summary>
		BUTTON_LOG_CLOSE,
		BUTTON_LOG_CLOSE_SEL,
		BUTTON_LOG_CONFIG,
		BUTTON_LOG_CONFIG_SEL,
		
		// タイトル画像
		LOG_TITLE_LINE_L,
		/// <summary>
		/// LOG_TITLE_LINE_L, listed just above, is 120 by 2 at 120, 1018. C is 4 wide at 241 and R
		/// is 120 wide at 246, so a title rule of any length stretches the 4-pixel centre between
		/// the two fixed ends.
		/// </summary>
		LOG_TITLE_LINE_C,
		LOG_TITLE_LINE_R,

		// メニュー画像
		LOG_MENU_LINE_L,
		/// <summary>
		/// The menu rule repeats the title rule's pattern at half length on y 1012: L (listed
		/// above) 60 wide at 120, C 4 wide at 181 and R 60 wide at 186.
		/// </summary>
		LOG_MENU_LINE_C,
		LOG_MENU_LINE_R,
		
		// ボタン
		BUTTON_FIXEDCHAT,
		BUTTON_EMOTION,
		
		BASE_ITEM_ICON,
		
		/// <summary>
		/// These minimap markers are tiny. The party, player and NPC dots are 8 square on y 770
		/// with a 10 step from 558. ENEMY and TARGET are 6 square on y 780. QUEST_TARGET is 12
		/// square, and the two arrows are 9 by 11.
		/// </summary>
		MINIMAP_ICON_PARTY,
		MINIMAP_ICON_ENEMY,
		MINIMAP_ICON_TARGET,
		MINIMAP_ICON_PLAYER,
		MINIMAP_ICON_NPC_QUEST,
		MINIMAP_ICON_NPC_SHOP,
		MINIMAP_ICON_NPC_OTHER,
		MINIMAP_ICON_QUEST_TARGET,
		MINIMAP_ICON_ARROW1,
		MINIMAP_ICON_ARROW2,
		/// <summary>
		/// The six place icons are 20 square on y 514, at 506, 528, 550, 572, 594 and 616, a 22
		/// step.
		/// </summary>
		MINIMAP_ICON_SHOP,
		MINIMAP_ICON_EQUIP,
		MINIMAP_ICON_ITEM,
		MINIMAP_ICON_TELEPORT,
		MINIMAP_ICON_ARMOUR,
		MINIMAP_ICON_WEAPON,
		CURRENT_EQUIP_FRAME,
		ITEM_EXP_BAR,
		ITEM_EP_BAR,
		/// <summary>
		/// Both frames start at 346, 902 and are 66 high. FRAME2 is 88 wide, so it is the left 88
		/// pixels of the 138-wide ITEM_PARAM_FRAME rather than a separate picture.
		/// </summary>
		ITEM_PARAM_FRAME,
		ITEM_PARAM_FRAME2,
		
		/// <summary>
		/// The seven slot labels are 142 by 42 with a 144 step. R_HAND, L_HAND and BODY are on y
		/// 926 from x 486; LEG, HEAD, BACK and SHOULDER are on y 970 from x 342.
		/// </summary>
		EQUIP_PARTS_R_HAND,
		EQUIP_PARTS_L_HAND,
		EQUIP_PARTS_BODY,
		EQUIP_PARTS_LEG,
		EQUIP_PARTS_HEAD,
		EQUIP_PARTS_BACK,
		EQUIP_PARTS_SHOULDER,
		
		ICON_PARAM_UP,
		ICON_PARAM_DOWN,
		
		ICON_SEARCH_HOPE_PARTY,
		ICON_SEARCH_HOPE_FRIEND,
		ICON_SEARCH_HOPE_BEGINNER,
		ICON_SEARCH_TYPE_GM,
		
		SHORTCUT_ANIM_ZOOM_ICON1,
		SHORTCUT_ANIM_ICON1,
		SHORTCUT_ANIM_ZOOM_ICON2,
		SHORTCUT_ANIM_ICON2,
		SHORTCUT_ANIM_ICON3,	
		SHORTCUT_ANIM_ICON4,
		
		/// <summary>
		/// The white balloon has 12-square corners at x 700 and 747 and y 346 and 393. Its edges
		/// and centre are only 1 pixel thick (TC 1 by 12, CL 12 by 1, CC 1 by 1), so every
		/// stretched part repeats a single pixel. BF, BF_B, RF and RF_R are the bottom and right
		/// pointer pieces.
		/// </summary>
		BALLOON_WHITE_TL,
		BALLOON_WHITE_TC,
		BALLOON_WHITE_TR,
		BALLOON_WHITE_CL,
		BALLOON_WHITE_CC,
		BALLOON_WHITE_CR,
		BALLOON_WHITE_BL,
		BALLOON_WHITE_BC,
		BALLOON_WHITE_BR,
		BALLOON_WHITE_BF,
		BALLOON_WHITE_BF_B,
		BALLOON_WHITE_RF,
		BALLOON_WHITE_RF_R,
		
		/// <summary>
		/// MINIMAP_ICON_PROTECTED is the last member with a row. Its 16 square at 592, 811 is the
		/// final entry of IMAGE_INFO_TABLE.
		/// </summary>
		MINIMAP_ICON_BOSS,
		MINIMAP_ICON_BASE,
		MINIMAP_ICON_PROTECTED,
		
		/// <summary>
		/// IMAGE_MAX is one past MINIMAP_ICON_PROTECTED. Since the dense values start at 0 and
		/// markers take no numbers, it equals the number of rows IMAGE_INFO_TABLE holds, and
		/// comparing IMAGE_INFO_TABLE.Length with (int)IMAGE_MAX tells whether both lists have the
		/// same count. IMAGE_MAX and every member after it have no row, and indexing the table with
		/// them throws IndexOutOfRangeException.
		/// </summary>
		IMAGE_MAX,
		
		/// <summary>
		/// The numbering jumps to 20000 here, leaving every value between IMAGE_MAX and 20000
		/// unused. ITEM_ICON_START, MENU_ICON_START and MENU_ICON_JOB all equal 20000, so the menu
		/// icon block begins at the same number that opens the whole icon span, which ITEM_ICON_MAX
		/// closes much further down.
		/// </summary>
		ITEM_ICON_START = 20000,
		MENU_ICON_START = ITEM_ICON_START,
		MENU_ICON_JOB = MENU_ICON_START,
		MENU_ICON_SEARCH_PARTY,
		MENU_ICON_EMOTION,
		MENU_ICON_PARTY,
		MENU_ICON_ITEM,
		MENU_ICON_SHOP,
		MENU_ICON_EQUIP,
		MENU_ICON_FRIEND,
		MENU_ICON_CHARACTER,
		MENU_ICON_ADVENTURE,
		MENU_ICON_OTHER,
		MENU_ICON_GAMEEND,
		MENU_ICON_COMP_DECOMP,
		MENU_ICON_FORGE_CHARGE,
		MENU_ICON_PARTY_WANTED,
		MENU_ICON_PARTY_DETAIL,
		MENU_ICON_COMMENT,
		MENU_ICON_PAERT_MATCHING,
		MENU_ICON_PARTY_FIXTALK,
		MENU_ICON_PARTY_WARP_OK,
		MENU_ICON_PARTY_WINDOW,
		MENU_ICON_PARTY_LEAVE,
		MENU_ICON_PARTY_KILL,
		MENU_ICON_POTION,
		MENU_ICON_NORMALITEM,
		MENU_ICON_SMARTITEM,
		MENU_ICON_USEFULITEM,
		MENU_ICON_ITEM_RECIEVE,
		MENU_ICON_ITEMSHOP,
		MENU_ICON_ELNISHOPURL,
		MENU_ICON_WLPOINTURL,
		MENU_ICON_FRIENDLIST,
		MENU_ICON_REGISTFRIEND,
		MENU_ICON_STATUS,
		MENU_ICON_MAGIC_EFFECT,
		MENU_ICON_JOBCHANGE,
		MENU_ICON_TRANS_SKILL,
		MENU_ICON_ADV_NOTE1,
		MENU_ICON_BOOK,
		MENU_ICON_QUEST,
		MENU_ICON_DRESSUP_FORGE,
		MENU_ICON_SEARCH,
		MENU_ICON_EDIT_MESSAGE,
		MENU_ICON_SNAPSHOT,
		MENU_ICON_QUEST_WARP,
		MENU_ICON_HELP,
		MENU_ICON_OPTION,
		MENU_ICON_COMPOSITION,
		MENU_ICON_STAT_ALLOCATION,
		MENU_ICON_CHARGE,
		MENU_ICON_FORGE,
		MENU_ICON_GMMODE,
		ICON_PARTY_REQUEST,
		ICON_BATTLE_FINISH,
		MENU_ICON_RESERVED_3C,
		MENU_ICON_ITEM_BROKEN,
		MENU_ICON_GACHA,
		MENU_ICON_AUTOPARTY,
		/// <summary>
		/// MENU_ICON_END is 20058 and is followed by 27 more members. It does not bound the block;
		/// MENU_ICON_MAX, at 20086, does.
		/// </summary>
		MENU_ICON_END,
		MENU_ICON_LOG,
		MENU_ICON_CONSUPP,
		MENU_ICON_ICONCLOSE,
		/// <summary>
		/// Unlike the SUB*_START markers, CHATMODE_START is not repeated by the next member. It
		/// takes its own value, 20062, and ICON_QUEST_NAVI follows at 20063.
		/// </summary>
		CHATMODE_START,
		ICON_QUEST_NAVI,
		MENU_ICON_RAIDBOSS,
		MENU_ICON_RAIDBOSS_RELIEF,
		MENU_TSTORE,
		ICON_RAIDBOSS_PARTY_REQUEST,
		MENU_ICON_MP_SEL,
		MENU_ICON_BOOST,
		MENU_ICON_GUILDLIST,
		MENU_ICON_DRAGONTOWER,
		MENU_ICON_DEFENSIVE_WAR01,
		MENU_ICON_DEFENSIVE_WAR02,
		MENU_ICON_TRACKING_QUEST,
		MENU_ICON_SKILL_LIST,
		MENU_ICON_DEGREE,
		MENU_ICON_TRADE,
		MENU_ICON_FORGING_LIMIT,
		MENU_ICON_MISSION,
		MENU_ICON_SPECIAL_GACHA,
		MENU_ICON_DRESSUP_GACHA,
		MENU_ICON_PASSIVE_EFFECT,
		MENU_ICON_FINDER,
		/// <summary>
		/// MENU_ICON_FINDER_MATCHING repeats MENU_ICON_FINDER (20083), so MENU_ICON_WARP_TOWER is
		/// 20084, not 20085, and the two finder names cannot be told apart at run time.
		/// </summary>
		MENU_ICON_FINDER_MATCHING = MENU_ICON_FINDER,
		MENU_ICON_WARP_TOWER,
		MENU_ICON_EXIT_TOWER,
		MENU_ICON_MAX,
		
		/// <summary>
		/// The skill icon block starts at 210000. The named members run from GUARD1 (offset 0) to
		/// SPEED_DOWN (offset 34), so SKILL_ICON_35 lands on offset 35. From there on, the number
		/// in a name equals its offset: SKILL_ICON_n is 210000 + n. SKILL_ICON_372 is 210372, and
		/// SKILL_ICON_MAX is 210373.
		/// </summary>
		SKILL_ICON_START = 210000,
		SKILL_ICON_GUARD1 = SKILL_ICON_START,
		SKILL_ICON_GUARD2,
		SKILL_ICON_GUARD3,
		SKILL_ICON_STR,
		SKILL_ICON_ATK,
		SKILL_ICON_HP_GUARD,
		SKILL_ICON_HP_REGENE,
		SKILL_ICON_HPUP,
		SKILL_ICON_MPUP,
		SKILL_ICON_DEAD,
		SKILL_ICON_DEFUP_WIND,
		SKILL_ICON_DEFUP_WATER,
		SKILL_ICON_DEFUP_EARTH,
		SKILL_ICON_DEFUP_FIRE,
		SKILL_ICON_REFLESH_MIX,
		SKILL_ICON_MP,
		SKILL_ICON_MAX_HP_UP,
		SKILL_ICON_MAXHPATK_DOWN,
		SKILL_ICON_SHILD_ATTACK,
		SKILL_ICON_DEFUP_ATKDOWN,
		SKILL_ICON_ATKUP_DOWN,
		SKILL_ICON_ATKDOWN_UP,
		SKILL_ICON_JOBCHG_ATK,
		SKILL_ICON_JOBCHG_MATK,
		SKILL_ICON_JOBCHG_MREF,
		SKILL_ICON_JOBCHG_DOWN,
		SKILL_ICON_JOBCHG_DOWN2,
		SKILL_ICON_JOBCHG_UP,
		SKILL_ICON_JOBCHG_UP2,
		SKILL_ICON_HIT_UP,
		SKILL_ICON_HIT_DOWN,
		SKILL_ICON_AVOID_UP,
		SKILL_ICON_AVOID_DOWN,
		SKILL_ICON_SPEED_UP,
		SKILL_ICON_SPEED_DOWN,
		SKILL_ICON_35,
		SKILL_ICON_36,
		SKILL_ICON_37,
		SKILL_ICON_38,
		SKILL_ICON_39,
		SKILL_ICON_40,
		SKILL_ICON_41,
		SKILL_ICON_42,
		SKILL_ICON_43,
		SKILL_ICON_44,
		SKILL_ICON_45,
		SKILL_ICON_46,
		SKILL_ICON_47,
		SKILL_ICON_48,
		SKILL_ICON_49,
		SKILL_ICON_50,
		SKILL_ICON_51,
		SKILL_ICON_52,
		SKILL_ICON_53,
		SKILL_ICON_54,
		SKILL_ICON_55,
		SKILL_ICON_56,
		SKILL_ICON_57,
		SKILL_ICON_58,
		SKILL_ICON_59,
		SKILL_ICON_60,
		SKILL_ICON_61,
		SKILL_ICON_62,
		SKILL_ICON_63,
		SKILL_ICON_64,
		SKILL_ICON_65,
		SKILL_ICON_66,
		SKILL_ICON_67,
		SKILL_ICON_68,
		SKILL_ICON_69,
		SKILL_ICON_70,
		SKILL_ICON_71,
		SKILL_ICON_72,
		SKILL_ICON_73,
		SKILL_ICON_74,
		SKILL_ICON_75,
		SKILL_ICON_76,
		SKILL_ICON_77,
		SKILL_ICON_78,
		SKILL_ICON_79,
		SKILL_ICON_80,
		SKILL_ICON_81,
		SKILL_ICON_82,
		SKILL_ICON_83,
		SKILL_ICON_84,
		SKILL_ICON_85,
		SKILL_ICON_86,
		SKILL_ICON_87,
		SKILL_ICON_88,
		SKILL_ICON_89,
		SKILL_ICON_90,
		SKILL_ICON_91,
		SKILL_ICON_92,
		SKILL_ICON_93,
		SKILL_ICON_94,
		SKILL_ICON_95,
		SKILL_ICON_96,
		SKILL_ICON_97,
		SKILL_ICON_98,
		SKILL_ICON_99,
		SKILL_ICON_100,
		SKILL_ICON_101,
		SKILL_ICON_102,
		SKILL_ICON_103,
		SKILL_ICON_104,
		SKILL_ICON_105,
		SKILL_ICON_106,
		SKILL_ICON_107,
		SKILL_ICON_108,
		SKILL_ICON_109,
		SKILL_ICON_110,
		SKILL_ICON_111,
		SKILL_ICON_112,
		SKILL_ICON_113,
		SKILL_ICON_114,
		SKILL_ICON_115,
		SKILL_ICON_116,
		SKILL_ICON_117,
		SKILL_ICON_118,
		SKILL_ICON_119,
		SKILL_ICON_120,
		SKILL_ICON_121,
		SKILL_ICON_122,
		SKILL_ICON_123,
		SKILL_ICON_124,
		SKILL_ICON_125,
		SKILL_ICON_126,
		SKILL_ICON_127,
		SKILL_ICON_128,
		SKILL_ICON_129,
		SKILL_ICON_130,
		SKILL_ICON_131,
		SKILL_ICON_132,
		SKILL_ICON_133,
		SKILL_ICON_134,
		SKILL_ICON_135,
		SKILL_ICON_136,
		SKILL_ICON_137,
		SKILL_ICON_138,
		SKILL_ICON_139,
		SKILL_ICON_140,
		SKILL_ICON_141,
		SKILL_ICON_142,
		SKILL_ICON_143,
		SKILL_ICON_144,
		SKILL_ICON_145,
		SKILL_ICON_146,
		SKILL_ICON_147,
		SKILL_ICON_148,
		SKILL_ICON_149,
		SKILL_ICON_150,
		SKILL_ICON_151,
		SKILL_ICON_152,
		SKILL_ICON_153,
		SKILL_ICON_154,
		SKILL_ICON_155,
		SKILL_ICON_156,
		SKILL_ICON_157,
		SKILL_ICON_158,
		SKILL_ICON_159,
		SKILL_ICON_160,
		SKILL_ICON_161,
		SKILL_ICON_162,
		SKILL_ICON_163,
		SKILL_ICON_164,
		SKILL_ICON_165,
		SKILL_ICON_166,
		SKILL_ICON_167,
		SKILL_ICON_168,
		SKILL_ICON_169,
		SKILL_ICON_170,
		SKILL_ICON_171,
		SKILL_ICON_172,
		SKILL_ICON_173,
		SKILL_ICON_174,
		SKILL_ICON_175,
		SKILL_ICON_176,
		SKILL_ICON_177,
		SKILL_ICON_178,
		SKILL_ICON_179,
		SKILL_ICON_180,
		SKILL_ICON_181,
		SKILL_ICON_182,
		SKILL_ICON_183,
		SKILL_ICON_184,
		SKILL_ICON_185,
		SKILL_ICON_186,
		SKILL_ICON_187,
		SKILL_ICON_188,
		SKILL_ICON_189,
		SKILL_ICON_190,
		SKILL_ICON_191,
		SKILL_ICON_192,
		SKILL_ICON_193,
		SKILL_ICON_194,
		SKILL_ICON_195,
		SKILL_ICON_196,
		SKILL_ICON_197,
		SKILL_ICON_198,
		SKILL_ICON_199,
		SKILL_ICON_200,
		SKILL_ICON_201,
		SKILL_ICON_202,
		SKILL_ICON_203,
		SKILL_ICON_204,
		SKILL_ICON_205,
		SKILL_ICON_206,
		SKILL_ICON_207,
		SKILL_ICON_208,
		SKILL_ICON_209,
		SKILL_ICON_210,
		SKILL_ICON_211,
		SKILL_ICON_212,
		SKILL_ICON_213,
		SKILL_ICON_214,
		SKILL_ICON_215,
		SKILL_ICON_216,
		SKILL_ICON_217,
		SKILL_ICON_218,
		SKILL_ICON_219,
		SKILL_ICON_220,
		SKILL_ICON_221,
		SKILL_ICON_222,
		SKILL_ICON_223,
		SKILL_ICON_224,
		SKILL_ICON_225,
		SKILL_ICON_226,
		SKILL_ICON_227,
		SKILL_ICON_228,
		SKILL_ICON_229,
		SKILL_ICON_230,
		SKILL_ICON_231,
		SKILL_ICON_232,
		SKILL_ICON_233,
		SKILL_ICON_234,
		SKILL_ICON_235,
		SKILL_ICON_236,
		SKILL_ICON_237,
		SKILL_ICON_238,
		SKILL_ICON_239,
		SKILL_ICON_240,
		SKILL_ICON_241,
		SKILL_ICON_242,
		SKILL_ICON_243,
		SKILL_ICON_244,
		SKILL_ICON_245,
		SKILL_ICON_246,
		SKILL_ICON_247,
		SKILL_ICON_248,
		SKILL_ICON_249,
		SKILL_ICON_250,
		SKILL_ICON_251,
		SKILL_ICON_252,
		SKILL_ICON_253,
		SKILL_ICON_254,
		SKILL_ICON_255,
		SKILL_ICON_256,
		SKILL_ICON_257,
		SKILL_ICON_258,
		SKILL_ICON_259,
		SKILL_ICON_260,
		SKILL_ICON_261,
		SKILL_ICON_262,
		SKILL_ICON_263,
		SKILL_ICON_264,
		SKILL_ICON_265,
		SKILL_ICON_266,
		SKILL_ICON_267,
		SKILL_ICON_268,
		SKILL_ICON_269,
		SKILL_ICON_270,
		SKILL_ICON_271,
		SKILL_ICON_272,
		SKILL_ICON_273,
		SKILL_ICON_274,
		SKILL_ICON_275,
		SKILL_ICON_276,
		SKILL_ICON_277,
		SKILL_ICON_278,
		SKILL_ICON_279,
		SKILL_ICON_280,
		SKILL_ICON_281,
		SKILL_ICON_282,
		SKILL_ICON_283,
		SKILL_ICON_284,
		SKILL_ICON_285,
		SKILL_ICON_286,
		SKILL_ICON_287,
		SKILL_ICON_288,
		SKILL_ICON_289,
		SKILL_ICON_290,
		SKILL_ICON_291,
		SKILL_ICON_292,
		SKILL_ICON_293,
		SKILL_ICON_294,
		SKILL_ICON_295,
		SKILL_ICON_296,
		SKILL_ICON_297,
		SKILL_ICON_298,
		SKILL_ICON_299,
		SKILL_ICON_300,
		SKILL_ICON_301,
		SKILL_ICON_302,
		SKILL_ICON_303,
		SKILL_ICON_304,
		SKILL_ICON_305,
		SKILL_ICON_306,
		SKILL_ICON_307,
		SKILL_ICON_308,
		SKILL_ICON_309,
		SKILL_ICON_310,
		SKILL_ICON_311,
		SKILL_ICON_312,
		SKILL_ICON_313,
		SKILL_ICON_314,
		SKILL_ICON_315,
		SKILL_ICON_316,
		SKILL_ICON_317,
		SKILL_ICON_318,
		SKILL_ICON_319,
		SKILL_ICON_320,
		SKILL_ICON_321,
		SKILL_ICON_322,
		SKILL_ICON_323,
		SKILL_ICON_324,
		SKILL_ICON_325,
		SKILL_ICON_326,
		SKILL_ICON_327,
		SKILL_ICON_328,
		SKILL_ICON_329,
		SKILL_ICON_330,
		SKILL_ICON_331,
		SKILL_ICON_332,
		SKILL_ICON_333,
		SKILL_ICON_334,
		SKILL_ICON_335,
		SKILL_ICON_336,
		SKILL_ICON_337,
		SKILL_ICON_338,
		SKILL_ICON_339,
		SKILL_ICON_340,
		SKILL_ICON_341,
		SKILL_ICON_342,
		SKILL_ICON_343,
		SKILL_ICON_344,
		SKILL_ICON_345,
		SKILL_ICON_346,
		SKILL_ICON_347,
		SKILL_ICON_348,
		SKILL_ICON_349,
		SKILL_ICON_350,
		SKILL_ICON_351,
		SKILL_ICON_352,
		SKILL_ICON_353,
		SKILL_ICON_354,
		SKILL_ICON_355,
		SKILL_ICON_356,
		SKILL_ICON_357,
		SKILL_ICON_358,
		SKILL_ICON_359,
		SKILL_ICON_360,
		SKILL_ICON_361,
		SKILL_ICON_362,
		SKILL_ICON_363,
		SKILL_ICON_364,
		SKILL_ICON_365,
		SKILL_ICON_366,
		SKILL_ICON_367,
		SKILL_ICON_368,
		SKILL_ICON_369,
		SKILL_ICON_370,
		SKILL_ICON_371,
		SKILL_ICON_372,
		SKILL_ICON_MAX,
		
		/// <summary>
		/// The body slots run from 220000 (RIGHT_ARM) to 220007 (RING), and BODY_ICON_MAX is
		/// 220008.
		/// </summary>
		BODY_ICON_START = 220000,
		BODY_ICON_RIGHT_ARM = BODY_ICON_START,
		BODY_ICON_LEFT_ARM,
		BODY_ICON_WAIST,
		BODY_ICON_LEG,
		BODY_ICON_HEAD,
		BODY_ICON_BACK,
		BODY_ICON_SHOULDER,
		BODY_ICON_RING,
		BODY_ICON_MAX,
		
		/// <summary>
		/// The block runs from 230000 (EXCLAMATION1) to 230011 (DAILY). CHATMODE_MAIN, PT, ALL and
		/// SYSTEM follow as 230012 to 230015, inside this block despite their prefix, so
		/// ADV_ICON_MAX is 230016.
		/// </summary>
		ADV_ICON_START = 230000,
		ADV_ICON_EXCLAMATION1 = ADV_ICON_START,
		ADV_ICON_EXCLAMATION2,
		ADV_ICON_QUESTION1,
		ADV_ICON_QUESTION2,
		ADV_ICON_ACCEPT,
		ADV_ICON_NOTE,
		ADV_ICON_BOOK,
		ADV_ICON_QUEST,
		ADV_ICON_IMPORTANT,
		ADV_ICON_REPEAT,
		ADV_ICON_EVENT,
		ADV_ICON_DAILY,
		CHATMODE_MAIN,
		CHATMODE_PT,
		CHATMODE_ALL,
		CHATMODE_SYSTEM,
		ADV_ICON_MAX,
		
		/// <summary>
		/// The job icons run from 240000 (FIGHTER) to 240015 (NINJA), and JOB_ICON_MAX is 240016.
		/// Job k, counted from 0 in this order, is JOB_ICON_START + k.
		/// </summary>
		JOB_ICON_START = 240000,
		JOB_ICON_FIGHTER = JOB_ICON_START,
		JOB_ICON_WIZARD,
		JOB_ICON_CLERIC,
		JOB_ICON_ENCHANTER,
		JOB_ICON_SHEAF,
		JOB_ICON_GUARDIAN,
		JOB_ICON_ASSASIN,
		JOB_ICON_BISHOP,
		JOB_ICON_WARLOCK,
		JOB_ICON_MAGICNIGHT,
		JOB_ICON_MONK,
		JOB_ICON_DRAGBUSTER,
		JOB_ICON_DRAGLANCER,
		JOB_ICON_DRAGSAVER,
		JOB_ICON_SAMURAI,
		JOB_ICON_NINJA,
		JOB_ICON_MAX,
		
		/// <summary>
		/// BOOK_ICON_nn is 250000 + nn - 1, so BOOK_ICON_20 is 250019. The _OFF set repeats the
		/// order from 250020, so BOOK_ICON_nn_OFF = BOOK_ICON_nn + 20. BOOK_ICON_MAX is 250040.
		/// </summary>
		BOOK_ICON_START = 250000,
		BOOK_ICON_01 = BOOK_ICON_START,
		BOOK_ICON_02,
		BOOK_ICON_03,
		BOOK_ICON_04,
		BOOK_ICON_05,
		BOOK_ICON_06,
		BOOK_ICON_07,
		BOOK_ICON_08,
		BOOK_ICON_09,
		BOOK_ICON_10,
		BOOK_ICON_11,
		BOOK_ICON_12,
		BOOK_ICON_13,
		BOOK_ICON_14,
		BOOK_ICON_15,
		BOOK_ICON_16,
		BOOK_ICON_17,
		BOOK_ICON_18,
		BOOK_ICON_19,
		BOOK_ICON_20,
		BOOK_ICON_01_OFF,
		BOOK_ICON_02_OFF,
		BOOK_ICON_03_OFF,
		BOOK_ICON_04_OFF,
		BOOK_ICON_05_OFF,
		BOOK_ICON_06_OFF,
		BOOK_ICON_07_OFF,
		BOOK_ICON_08_OFF,
		BOOK_ICON_09_OFF,
		BOOK_ICON_10_OFF,
		BOOK_ICON_11_OFF,
		BOOK_ICON_12_OFF,
		BOOK_ICON_13_OFF,
		BOOK_ICON_14_OFF,
		BOOK_ICON_15_OFF,
		BOOK_ICON_16_OFF,
		BOOK_ICON_17_OFF,
		BOOK_ICON_18_OFF,
		BOOK_ICON_19_OFF,
		BOOK_ICON_20_OFF,
		BOOK_ICON_MAX,
		
		/// <summary>
		/// The buff block has the same member order as the skill block, 50000 higher, so
		/// BUFF_ICON_X = SKILL_ICON_X + 50000. As there, BUFF_ICON_n is 260000 + n from 35 up to
		/// 372.
		/// </summary>
		BUFF_ICON_START = 260000,
		BUFF_ICON_GUARD1 = BUFF_ICON_START,
		BUFF_ICON_GUARD2,
		BUFF_ICON_GUARD3,
		BUFF_ICON_STR,
		BUFF_ICON_ATK,
		BUFF_ICON_HP_GUARD,
		BUFF_ICON_HP_REGENE,
		BUFF_ICON_HPUP,
		BUFF_ICON_MPUP,
		BUFF_ICON_DEAD,
		BUFF_ICON_DEFUP_WIND,
		BUFF_ICON_DEFUP_WATER,
		BUFF_ICON_DEFUP_EARTH,
		BUFF_ICON_DEFUP_FIRE,
		BUFF_ICON_REFLESH_MIX,
		BUFF_ICON_MP,
		BUFF_ICON_MAX_HP_UP,
		BUFF_ICON_MAXHPATK_DOWN,
		BUFF_ICON_SHILD_ATTACK,
		BUFF_ICON_DEFUP_ATKDOWN,
		BUFF_ICON_ATKUP_DOWN,
		BUFF_ICON_ATKDOWN_UP,
		BUFF_ICON_JOBCHG_ATK,
		BUFF_ICON_JOBCHG_MATK,
		BUFF_ICON_JOBCHG_MREF,
		BUFF_ICON_JOBCHG_DOWN,
		BUFF_ICON_JOBCHG_DOWN2,
		BUFF_ICON_JOBCHG_UP,
		BUFF_ICON_JOBCHG_UP2,
		BUFF_ICON_HIT_UP,
		BUFF_ICON_HIT_DOWN,
		BUFF_ICON_AVOID_UP,
		BUFF_ICON_AVOID_DOWN,
		BUFF_ICON_SPEED_UP,
		BUFF_ICON_SPEED_DOWN,
		BUFF_ICON_35,
		BUFF_ICON_36,
		BUFF_ICON_37,
		BUFF_ICON_38,
		BUFF_ICON_39,
		BUFF_ICON_40,
		BUFF_ICON_41,
		BUFF_ICON_42,
		BUFF_ICON_43,
		BUFF_ICON_44,
		BUFF_ICON_45,
		BUFF_ICON_46,
		BUFF_ICON_47,
		BUFF_ICON_48,
		BUFF_ICON_49,
		BUFF_ICON_50,
		BUFF_ICON_51,
		BUFF_ICON_52,
		BUFF_ICON_53,
		BUFF_ICON_54,
		BUFF_ICON_55,
		BUFF_ICON_56,
		BUFF_ICON_57,
		BUFF_ICON_58,
		BUFF_ICON_59,
		BUFF_ICON_60,
		BUFF_ICON_61,
		BUFF_ICON_62,
		BUFF_ICON_63,
		BUFF_ICON_64,
		BUFF_ICON_65,
		BUFF_ICON_66,
		BUFF_ICON_67,
		BUFF_ICON_68,
		BUFF_ICON_69,
		BUFF_ICON_70,
		BUFF_ICON_71,
		BUFF_ICON_72,
		BUFF_ICON_73,
		BUFF_ICON_74,
		BUFF_ICON_75,
		BUFF_ICON_76,
		BUFF_ICON_77,
		BUFF_ICON_78,
		BUFF_ICON_79,
		BUFF_ICON_80,
		BUFF_ICON_81,
		BUFF_ICON_82,
		BUFF_ICON_83,
		BUFF_ICON_84,
		BUFF_ICON_85,
		BUFF_ICON_86,
		BUFF_ICON_87,
		BUFF_ICON_88,
		BUFF_ICON_89,
		BUFF_ICON_90,
		BUFF_ICON_91,
		BUFF_ICON_92,
		BUFF_ICON_93,
		BUFF_ICON_94,
		BUFF_ICON_95,
		BUFF_ICON_96,
		BUFF_ICON_97,
		BUFF_ICON_98,
		BUFF_ICON_99,
		BUFF_ICON_100,
		BUFF_ICON_101,
		BUFF_ICON_102,
		BUFF_ICON_103,
		BUFF_ICON_104,
		BUFF_ICON_105,
		BUFF_ICON_106,
		BUFF_ICON_107,
		BUFF_ICON_108,
		BUFF_ICON_109,
		BUFF_ICON_110,
		BUFF_ICON_111,
		BUFF_ICON_112,
		BUFF_ICON_113,
		BUFF_ICON_114,
		BUFF_ICON_115,
		BUFF_ICON_116,
		BUFF_ICON_117,
		BUFF_ICON_118,
		BUFF_ICON_119,
		BUFF_ICON_120,
		BUFF_ICON_121,
		BUFF_ICON_122,
		BUFF_ICON_123,
		BUFF_ICON_124,
		BUFF_ICON_125,
		BUFF_ICON_126,
		BUFF_ICON_127,
		BUFF_ICON_128,
		BUFF_ICON_129,
		BUFF_ICON_130,
		BUFF_ICON_131,
		BUFF_ICON_132,
		BUFF_ICON_133,
		BUFF_ICON_134,
		BUFF_ICON_135,
		BUFF_ICON_136,
		BUFF_ICON_137,
		BUFF_ICON_138,
		BUFF_ICON_139,
		BUFF_ICON_140,
		BUFF_ICON_141,
		BUFF_ICON_142,
		BUFF_ICON_143,
		BUFF_ICON_144,
		BUFF_ICON_145,
		BUFF_ICON_146,
		BUFF_ICON_147,
		BUFF_ICON_148,
		BUFF_ICON_149,
		BUFF_ICON_150,
		BUFF_ICON_151,
		BUFF_ICON_152,
		BUFF_ICON_153,
		BUFF_ICON_154,
		BUFF_ICON_155,
		BUFF_ICON_156,
		BUFF_ICON_157,
		BUFF_ICON_158,
		BUFF_ICON_159,
		BUFF_ICON_160,
		BUFF_ICON_161,
		BUFF_ICON_162,
		BUFF_ICON_163,
		BUFF_ICON_164,
		BUFF_ICON_165,
		BUFF_ICON_166,
		BUFF_ICON_167,
		BUFF_ICON_168,
		BUFF_ICON_169,
		BUFF_ICON_170,
		BUFF_ICON_171,
		BUFF_ICON_172,
		BUFF_ICON_173,
		BUFF_ICON_174,
		BUFF_ICON_175,
		BUFF_ICON_176,
		BUFF_ICON_177,
		BUFF_ICON_178,
		BUFF_ICON_179,
		BUFF_ICON_180,
		BUFF_ICON_181,
		BUFF_ICON_182,
		BUFF_ICON_183,
		BUFF_ICON_184,
		BUFF_ICON_185,
		BUFF_ICON_186,
		BUFF_ICON_187,
		BUFF_ICON_188,
		BUFF_ICON_189,
		BUFF_ICON_190,
		BUFF_ICON_191,
		BUFF_ICON_192,
		BUFF_ICON_193,
		BUFF_ICON_194,
		BUFF_ICON_195,
		BUFF_ICON_196,
		BUFF_ICON_197,
		BUFF_ICON_198,
		BUFF_ICON_199,
		BUFF_ICON_200,
		BUFF_ICON_201,
		BUFF_ICON_202,
		BUFF_ICON_203,
		BUFF_ICON_204,
		BUFF_ICON_205,
		BUFF_ICON_206,
		BUFF_ICON_207,
		BUFF_ICON_208,
		BUFF_ICON_209,
		BUFF_ICON_210,
		BUFF_ICON_211,
		BUFF_ICON_212,
		BUFF_ICON_213,
		BUFF_ICON_214,
		BUFF_ICON_215,
		BUFF_ICON_216,
		BUFF_ICON_217,
		BUFF_ICON_218,
		BUFF_ICON_219,
		BUFF_ICON_220,
		BUFF_ICON_221,
		BUFF_ICON_222,
		BUFF_ICON_223,
		BUFF_ICON_224,
		BUFF_ICON_225,
		BUFF_ICON_226,
		BUFF_ICON_227,
		BUFF_ICON_228,
		BUFF_ICON_229,
		BUFF_ICON_230,
		BUFF_ICON_231,
		BUFF_ICON_232,
		BUFF_ICON_233,
		BUFF_ICON_234,
		BUFF_ICON_235,
		BUFF_ICON_236,
		BUFF_ICON_237,
		BUFF_ICON_238,
		BUFF_ICON_239,
		BUFF_ICON_240,
		BUFF_ICON_241,
		BUFF_ICON_242,
		BUFF_ICON_243,
		BUFF_ICON_244,
		BUFF_ICON_245,
		BUFF_ICON_246,
		BUFF_ICON_247,
		BUFF_ICON_248,
		BUFF_ICON_249,
		BUFF_ICON_250,
		BUFF_ICON_251,
		BUFF_ICON_252,
		BUFF_ICON_253,
		BUFF_ICON_254,
		BUFF_ICON_255,
		BUFF_ICON_256,
		BUFF_ICON_257,
		BUFF_ICON_258,
		BUFF_ICON_259,
		BUFF_ICON_260,
		BUFF_ICON_261,
		BUFF_ICON_262,
		BUFF_ICON_263,
		BUFF_ICON_264,
		BUFF_ICON_265,
		BUFF_ICON_266,
		BUFF_ICON_267,
		BUFF_ICON_268,
		BUFF_ICON_269,
		BUFF_ICON_270,
		BUFF_ICON_271,
		BUFF_ICON_272,
		BUFF_ICON_273,
		BUFF_ICON_274,
		BUFF_ICON_275,
		BUFF_ICON_276,
		BUFF_ICON_277,
		BUFF_ICON_278,
		BUFF_ICON_279,
		BUFF_ICON_280,
		BUFF_ICON_281,
		BUFF_ICON_282,
		BUFF_ICON_283,
		BUFF_ICON_284,
		BUFF_ICON_285,
		BUFF_ICON_286,
		BUFF_ICON_287,
		BUFF_ICON_288,
		BUFF_ICON_289,
		BUFF_ICON_290,
		BUFF_ICON_291,
		BUFF_ICON_292,
		BUFF_ICON_293,
		BUFF_ICON_294,
		BUFF_ICON_295,
		BUFF_ICON_296,
		BUFF_ICON_297,
		BUFF_ICON_298,
		BUFF_ICON_299,
		BUFF_ICON_300,
		BUFF_ICON_301,
		BUFF_ICON_302,
		BUFF_ICON_303,
		BUFF_ICON_304,
		BUFF_ICON_305,
		BUFF_ICON_306,
		BUFF_ICON_307,
		BUFF_ICON_308,
		BUFF_ICON_309,
		BUFF_ICON_310,
		BUFF_ICON_311,
		BUFF_ICON_312,
		BUFF_ICON_313,
		BUFF_ICON_314,
		BUFF_ICON_315,
		BUFF_ICON_316,
		BUFF_ICON_317,
		BUFF_ICON_318,
		BUFF_ICON_319,
		BUFF_ICON_320,
		BUFF_ICON_321,
		BUFF_ICON_322,
		BUFF_ICON_323,
		BUFF_ICON_324,
		BUFF_ICON_325,
		BUFF_ICON_326,
		BUFF_ICON_327,
		BUFF_ICON_328,
		BUFF_ICON_329,
		BUFF_ICON_330,
		BUFF_ICON_331,
		BUFF_ICON_332,
		BUFF_ICON_333,
		BUFF_ICON_334,
		BUFF_ICON_335,
		BUFF_ICON_336,
		BUFF_ICON_337,
		BUFF_ICON_338,
		BUFF_ICON_339,
		BUFF_ICON_340,
		BUFF_ICON_341,
		BUFF_ICON_342,
		BUFF_ICON_343,
		BUFF_ICON_344,
		BUFF_ICON_345,
		BUFF_ICON_346,
		BUFF_ICON_347,
		BUFF_ICON_348,
		BUFF_ICON_349,
		BUFF_ICON_350,
		BUFF_ICON_351,
		BUFF_ICON_352,
		BUFF_ICON_353,
		BUFF_ICON_354,
		BUFF_ICON_355,
		BUFF_ICON_356,
		BUFF_ICON_357,
		BUFF_ICON_358,
		BUFF_ICON_359,
		BUFF_ICON_360,
		BUFF_ICON_361,
		BUFF_ICON_362,
		BUFF_ICON_363,
		BUFF_ICON_364,
		BUFF_ICON_365,
		BUFF_ICON_366,
		BUFF_ICON_367,
		BUFF_ICON_368,
		BUFF_ICON_369,
		BUFF_ICON_370,
		BUFF_ICON_371,
		BUFF_ICON_372,
		BUFF_ICON_MAX,
		/// <summary>
		/// BUFF_ICON_MORE repeats BUFF_ICON_MAX (260373). ICON_OTHER_START sets its own value, so
		/// nothing follows it in this block.
		/// </summary>
		BUFF_ICON_MORE = BUFF_ICON_MAX,
		
		/// <summary>
		/// The block runs from 270000 (BASE1) to 270013 (BOOK_CHEST), and ICON_OTHER_MAX is 270014.
		/// </summary>
		ICON_OTHER_START = 270000,
		ICON_OTHER_BASE1 = ICON_OTHER_START,
		ICON_OTHER_BASE1_COVER,
		ICON_OTHER_BASE2,
		ICON_OTHER_BASE2_COVER,
		ICON_OTHER_PRIZE,
		ICON_OTHER_BASE_BLACK,
		ICON_OTHER_BASE_BROWN,
		ICON_OTHER_BASE_NOIMAGE,
		ICON_OTHER_TRADE_MARK,
		ICON_OTHER_ICON_BOOK,
		ICON_OTHER_BOOK_COMPLETE,
		ICON_OTHER_BASE_UNLOCK,
		ICON_OTHER_BASE_COMPLETE,
		ICON_OTHER_BOOK_CHEST,
		ICON_OTHER_MAX,
		
		/// <summary>
		/// The named item pictures run from 280000 (WEAPON_SWORD) to 280039 (WEAPON_WAND_LEFT).
		/// </summary>
		ITEM_ICON_IMAGE_START = 280000,
		ITEM_ICON_WEAPON_SWORD = ITEM_ICON_IMAGE_START,
		ITEM_ICON_WEAPON_KUKURI,
		ITEM_ICON_WEAPON_DAGGER,
		ITEM_ICON_WEAPON_MACE,
		ITEM_ICON_WEAPON_STAFF,
		ITEM_ICON_WEAPON_HALBERD,
		ITEM_ICON_WEAPON_LANCE,
		ITEM_ICON_SHIELD_SMALL,
		ITEM_ICON_SHIELD_LARGE,
		ITEM_ICON_WEAPON_CLAW,
		ITEM_ICON_WEAPON_WAND,
		ITEM_ICON_WEAPON_BIBLE,
		ITEM_ICON_WEAPON_RAPIER,
		ITEM_ICON_WEAPON_GLOVES,
		ITEM_ICON_WEAPON_MAGIC_GUN,
		ITEM_ICON_ARMOR_HEAD,
		ITEM_ICON_ARMOR_BODY,
		ITEM_ICON_ARMOR_LEG,
		ITEM_ICON_ARMOR_SHOULDER,
		ITEM_ICON_ARMOR_BACK,
		ITEM_ICON_ARMOR_ARTIFACT,
		ITEM_ICON_TUBO_COMBINE,
		ITEM_ICON_TUBO_SEP,
		ITEM_ICON_GOLDEN_HAMMER,
		ITEM_ICON_SILVER_HAMMER,
		ITEM_ICON_CHAGE_HAMMER,
		ITEM_ICON_DRAGON_COIN,
		ITEM_ICON_GOLD_COIN_SMALL,
		ITEM_ICON_GOLD_COIN_LARGE,
		ITEM_ICON_SILVER_COIN_SMALL,
		ITEM_ICON_SILVER_COIN_LARGE,
		ITEM_ICON_GOLD_BULLION,
		ITEM_ICON_ELEMENTAL_CRYSTAL_SMALL,
		ITEM_ICON_ELEMENTAL_CRYSTAL_LARGE,
		ITEM_ICON_DUEL_COIN,
		ITEM_ICON_FIGHT_COIN,
		ITEM_ICON_ARMOR_BANGLE,
		ITEM_ICON_WEAPON_DAGGER_LEFT,
		ITEM_ICON_WEAPON_STAFF_LEFT,
		ITEM_ICON_WEAPON_WAND_LEFT,
		/// <summary>
		/// START2 to START10 are bases spaced 10000 apart, from 290000 to 370000. No members follow
		/// any of them except the last, so each names only a starting number. ITEM_ICON_IMAGE_MAX,
		/// right after START10, is 370001, not the end of the named run at 280039.
		/// </summary>
		ITEM_ICON_IMAGE_START2 = 290000,
		ITEM_ICON_IMAGE_START3 = 300000,
		ITEM_ICON_IMAGE_START4 = 310000,
		ITEM_ICON_IMAGE_START5 = 320000,
		ITEM_ICON_IMAGE_START6 = 330000,
		ITEM_ICON_IMAGE_START7 = 340000,
		ITEM_ICON_IMAGE_START8 = 350000,
		ITEM_ICON_IMAGE_START9 = 360000,
		ITEM_ICON_IMAGE_START10 = 370000,
		ITEM_ICON_IMAGE_MAX,
		
		/// <summary>
		/// The rarity marks run from 380000 (N) to 380010 (EX), each letter followed by its 2 form,
		/// and ITEM_RARE_MARK_MAX is 380011.
		/// </summary>
		ITEM_RARE_MARK_START = 380000,
		ITEM_RARE_MARK_N = ITEM_RARE_MARK_START,
		ITEM_RARE_MARK_N2,
		ITEM_RARE_MARK_M,
		ITEM_RARE_MARK_M2,
		ITEM_RARE_MARK_R,
		ITEM_RARE_MARK_R2,
		ITEM_RARE_MARK_SR,
		ITEM_RARE_MARK_SR2,
		ITEM_RARE_MARK_E,
		ITEM_RARE_MARK_E2,
		ITEM_RARE_MARK_EX,
		ITEM_RARE_MARK_MAX,
		
		/// <summary>
		/// FOOTER_BADGE_NUM_d is 390000 + d. ALERT to FEVER follow as 390010 to 390016.
		/// </summary>
		FOOTER_BADGE_START = 390000,
		FOOTER_BADGE_NUM_0 = FOOTER_BADGE_START,
		FOOTER_BADGE_NUM_1,
		FOOTER_BADGE_NUM_2,
		FOOTER_BADGE_NUM_3,
		FOOTER_BADGE_NUM_4,
		FOOTER_BADGE_NUM_5,
		FOOTER_BADGE_NUM_6,
		FOOTER_BADGE_NUM_7,
		FOOTER_BADGE_NUM_8,
		FOOTER_BADGE_NUM_9,
		FOOTER_BADGE_ALERT,
		FOOTER_BADGE_BASE1,
		FOOTER_BADGE_BASE2,
		FOOTER_BADGE_NEW,
		FOOTER_BADGE_EVENT,
		FOOTER_BADGE_UPDATE,
		FOOTER_BADGE_FEVER,
		/// <summary>
		/// ITEM_ICON_MAX is 390017. Together with ITEM_ICON_START at 20000, it encloses every block
		/// from the menu icons through the footer badges, so a range test on those two is true for
		/// all of them at once.
		/// </summary>
		ITEM_ICON_MAX,
		
		/// <summary>
		/// LANGUAFE_ICON_START, MENU_NAME_START and MENU_NAME_JOB all equal 400000. The block mixes
		/// prefixes: RED_NAME_PARTY_WANTED is 400014, inside this range rather than the 410000
		/// block. MENU_NAME_END is 400060.
		/// </summary>
		LANGUAFE_ICON_START = 400000,
		MENU_NAME_START = LANGUAFE_ICON_START,
		MENU_NAME_JOB = MENU_NAME_START,
		MENU_NAME_SEARCH_PARTY,
		MENU_NAME_EMOTION,
		MENU_NAME_PARTY,
		MENU_NAME_ITEM,
		MENU_NAME_SHOP,
		MENU_NAME_EQUIP,
		MENU_NAME_FRIEND,
		MENU_NAME_CHARACTER,
		MENU_NAME_SKILLTREE,
		MENU_NAME_OTHER,
		MENU_NAME_GAMEEND,
		MENU_NAME_FORGE_CHARGE,
		MENU_NAME_COMP_DECOMP,
		RED_NAME_PARTY_WANTED,
		RED_NAME_PARTY_DETAIL,
		MENU_NAME_COMMENT,
		RED_NAME_PARTY_MATCHING,
		MENU_NAME_PARTY_FIXTALK,
		RED_NAME_PARTY_WARP_OK,
		MENU_NAME_PARTY_WINDOW,
		MENU_NAME_PARTY_LEAVE,
		MENU_NAME_PARTY_KILL,
		MENU_NAME_POTION,
		MENU_NAME_NORMALITEM,
		MENU_NAME_SMARTITEM,
		MENU_NAME_USEFULITEM,
		MENU_NAME_ITEM_RECIEVE,
		MENU_NAME_ITEMSHOP,
		MENU_NAME_ELNISHOPURL,
		MENU_NAME_WLPOINTURL,
		MENU_NAME_FRIENDLIST,
		MENU_NAME_REGISTFRIEND,
		MENU_NAME_STATUS,
		MENU_NAME_MAGIC_EFFECT,
		MENU_NAME_JOBCHANGE,
		MENU_NAME_TRANS_SKILL,
		MENU_NAME_ADV_NOTE1,
		MENU_NAME_BOOK,
		MENU_NAME_QUEST,
		MENU_NAME_SEARCH_PLAYER,
		MENU_NAME_SEARCH,
		MENU_NAME_EDIT_MESSAGE,
		MENU_NAME_SNAPSHOT,
		MENU_NAME_GOTO_SITE,
		MENU_NAME_HELP,
		MENU_NAME_OPTION,
		MENU_NAME_COMPOSITION,
		MENU_NAME_STAT_ALLOCATION,
		MENU_NAME_CHARGE,
		MENU_NAME_FORGE,
		MENU_NAME_GM,
		MENU_NAME_INFO,
		MENU_NAME_AUTOPARTY,
		MENU_NAME_GUILD,
		MENU_NAME_DRAGONTOWER,
		MENU_NAME_SKILL_LIST,
		MENU_NAME_DEGREE,
		MENU_NAME_TRADE,
		MENU_NAME_FORGING_LIMIT,
		MENU_NAME_END,
		
		/// <summary>
		/// The block runs from 410000 (RED_NAME_SHOP) to RED_NAME_END at 410030. It also holds
		/// several MENU_NAME_ members, such as MENU_NAME_LOTTERY_GACHA at 410020, so a range test
		/// from MENU_NAME_START to MENU_NAME_END does not include them.
		/// </summary>
		RED_NAME_START = 410000,
		RED_NAME_SHOP = RED_NAME_START,
		RED_NAME_PARTY,
		RED_NAME_CHAT,
		RED_NAME_EMOTION,
		RED_NAME_ADV_NOTE1,
		RED_NAME_BOOK,
		RED_NAME_BALTEEND,
		RED_NAME_GACHA,
		RED_NAME_GUIDE,
		RED_NAME_PHOTO,
		RED_NAME_AUTOPARTY,
		RED_NAME_DELIVERYBOX,
		RED_NAME_CONFIRMSUPPORT,
		RED_NAME_SKILL,
		RED_NAME_RAIDBOSS,
		RED_NAME_RAIDBOSS_RELIEF,
		RED_NAME_DEFENSIVE_WAR01,
		RED_NAME_DEFENSIVE_WAR02,
		RED_NAME_TRACKING_QUEST,
		RED_NAME_DEGREE,
		MENU_NAME_LOTTERY_GACHA,
		MENU_NAME_PASSIVE_EFFECT,
		MENU_NAME_SPECIRAL_GACHA,
		MENU_NAME_DRESSUP_GACHA,
		RED_NAME_FINDER,
		RED_NAME_FINDER_MATCHING,
		RED_NAME_QUEST_WARP,
		MENU_NAME_WARP_TOWER,
		MENU_NAME_FINDER,
		MENU_NAME_EXIT_TOWER,
		RED_NAME_END,
		/// <summary>
		/// LANGUAFE_ICON_MAX is 410031, one past RED_NAME_END. It is the upper bound for both name
		/// blocks together, from 400000.
		/// </summary>
		LANGUAFE_ICON_MAX,
		
		/// <summary>
		/// The emotion icons run from 420000 (SIT) to 420029 (MOTION_SPIN), and EMOTION_ICON_END is
		/// 420030.
		/// </summary>
		EMOTION_ICON_START = 420000,
		EMOTION_ICON_SIT = EMOTION_ICON_START,
		EMOTION_ICON_BOW,
		EMOTION_ICON_WAVE,
		EMOTION_ICON_EXCLAMATION,
		EMOTION_ICON_QUESTION,
		EMOTION_ICON_NOTE,
		EMOTION_ICON_HEART,
		EMOTION_ICON_SWEAT,
		EMOTION_ICON_ANGER,
		EMOTION_ICON_EUREKA,
		EMOTION_ICON_MUTE,
		EMOTION_ICON_THANKS,
		EMOTION_ICON_SORRY,
		EMOTION_ICON_GOOD,
		EMOTION_ICON_HELP,
		EMOTION_ICON_SIGH,
		EMOTION_ICON_X,
		EMOTION_ICON_O,
		EMOTION_ICON_LOWHP,
		EMOTION_ICON_LOWMP,
		EMOTION_ICON_MOTION_OPEN,
		EMOTION_ICON_MOTION_FURY,
		EMOTION_ICON_MOTION_KNIGHT,
		EMOTION_ICON_MOTION_PUZZLE,
		EMOTION_ICON_MOTION_SALUTE,
		EMOTION_ICON_MOTION_BOAST,
		EMOTION_ICON_MOTION_NOOB,
		EMOTION_ICON_MOTION_CLAP,
		EMOTION_ICON_MOTION_CHEER,
		EMOTION_ICON_MOTION_SPIN,
		EMOTION_ICON_END,
		
		/// <summary>
		/// IMAGE_NONE is 430000, IMAGE_USE_THUMBNAIL 430001 and TEST_NEED_SWAP 430002. No closing
		/// member follows them before the next explicit value.
		/// </summary>
		NOSUBSTANCE_START = 430000,
		IMAGE_NONE = NOSUBSTANCE_START,
		IMAGE_USE_THUMBNAIL,
		TEST_NEED_SWAP,
		
		/// <summary>
		/// The two chat icons are 450000 and 450001.
		/// </summary>
		MENU_ICON_PT_START = 450000,
		MENU_ICON_FIXCHAT_PT = MENU_ICON_PT_START,
		MENU_ICON_FREECHAT_PT,
		
		/// <summary>
		/// MAINMENU_WINDOW is 460000, SHORTCUT_PURPLE 460001 and MESSAGE_WINDOW 460002.
		/// </summary>
		MAINMENU_WINDOW = 460000,
		SHORTCUT_PURPLE,
		MESSAGE_WINDOW,
		/// <summary>
		/// NOSUBSTANCE_MAX is 460003. A range test from NOSUBSTANCE_START (430000) to
		/// NOSUBSTANCE_MAX therefore also covers the 450000 and 460000 members.
		/// </summary>
		NOSUBSTANCE_MAX,

		// 一覧表に行のない画像 (コードが名前で使う)
		ITEM_ADD = 470000,
		FOOTER_BADGE_GACHA_9,
		FOOTER_BADGE_GACHA_10PLUS,
		DEATH_MARK_UP,
		DEATH_MARK_DOWN,
	}
	//<-- 一覧表修正時はここを修正する
	
	public static readonly int[][] IMAGE_INFO_TABLE = new int[][]
	{
	/*MAIN_MAP_FRAME*/					new int[]{346,0,126,128},
	/*MAIN_CHAT_SHORT_TAB_A*/			new int[]{638,158,84,26},
	/*MAIN_CHAT_SHORT_TAB_P*/			new int[]{722,158,82,26},
	/*MAIN_CHAT_SHORT_TAB_N*/			new int[]{804,158,84,26},
	/*MAIN_CHAT_TAB_A*/					new int[]{638,126,84,30},
	/*MAIN_CHAT_TAB_P*/					new int[]{722,126,82,30},
	/*MAIN_CHAT_TAB_N*/					new int[]{804,126,84,30},
	/*MAIN_CHAT_INPUT*/					new int[]{930,0,86,24},
	/*MAIN_CHAT_LOG*/					new int[]{930,26,86,24},
	/*MAIN_CHAT_CLOSE*/					new int[]{930,52,86,24},
	/*MAIN_CHAT_INPUT_SEL*/				new int[]{930,78,86,24},
	/*MAIN_CHAT_LOG_SEL*/				new int[]{930,104,86,24},
	/*MAIN_CHAT_CLOSE_SEL*/				new int[]{930,130,86,24},
	/*MAIN_CHAT_SCROLL*/				new int[]{930,162,20,34},
	/*MAIN_CHAT_SCROLL_SEL*/			new int[]{930,198,20,34},
	/*MAIN_CHAT_SCROLL_ARROW*/			new int[]{842,328,22,90},
	/*MAIN_CHAT_LINE_LEFT*/				new int[]{474,0,6,104},
	/*MAIN_CHAT_LINE_RIGHT*/			new int[]{480,0,6,104},	
	/*MAIN_CHAT_LINE_UP*/				new int[]{488,112,440,6},
	/*MAIN_CHAT_LINE_DOWN*/				new int[]{488,118,440,6},
	/*MAIN_CHAT_TALK_AREA*/				new int[]{488,0,440,92},
	/*MAIN_CHAT_FRAME_LEFT_D*/			new int[]{788,328,52,40},
	/*MAIN_CHAT_FRAME_RIGHT_D*/			new int[]{788,370,52,40},
	/*MAIN_CHAT_FRAME_RIGHT_U*/			new int[]{866,210,52,40},
	/*MAIN_ARROW_LEFT*/					new int[]{228,192,30,54},
	/*MAIN_ARROW_RIGHT*/				new int[]{260,192,30,54},
	/*MAIN_ARROW_UP*/					new int[]{234,158,54,32},
	/*MAIN_ARROW_DOWN*/					new int[]{178,158,54,32},
	/*MAIN_ARROW_LEFT_SEL*/				new int[]{952,218,30,54},
	/*MAIN_ARROW_RIGHT_SEL*/			new int[]{982,218,30,54},
	/*MAIN_ARROW_UP_SEL*/				new int[]{952,156,54,30},
	/*MAIN_ARROW_DOWN_SEL*/				new int[]{952,187,54,30},
	/*MAIN_SHORTCUT_NUM_1*/				new int[]{502,472,46,46},
	/*MAIN_SHORTCUT_NUM_2*/				new int[]{550,472,46,46},
	/*MENU_LINE_UP*/					new int[]{310,184,480,8},
	/*MENU_MARK_RIGHT*/					new int[]{202,194,24,40},
	/*MENU_MARK_LEFT*/					new int[]{176,194,24,40},
	/*MENU_BACKGROUND*/					new int[]{290,194,96,90},
	/*MENU_SHORTCUT_FRAME*/				new int[]{0,160,88,84},
	/*MENU_SHORTCUT_FRAME_SEL*/			new int[]{88,160,88,84},
	/*MENU_SHORTCUT_BASE*/				new int[]{204,68,92,80},
	/*MENU_TEST_FRAME*/					new int[]{0,0,0,0},
	/*SUBWIN_FRAME*/					new int[]{0,402,380,520},
	/*SUBWIN_FRAME_FRAME2*/				new int[]{0,0,98,98},
	/*SUBWIN_FRAME_PARTS*/				new int[]{980,426,42,42},
	/*SUBWIN_FRAME_GRA*/				new int[]{0,922,372,100},
	/*SUBWIN_FRAME_LINE_UP*/			new int[]{388,194,386,20},
	/*SUBWIN_FRAME_PLANE*/				new int[]{388,214,380,76},
	/*SUBWIN_MARK_LEFT*/				new int[]{770,240,38,34},
	/*SUBWIN_MARK_RIGHT*/				new int[]{810,240,38,34},
	/*SUBWIN_MARK_DOWN_LEFT*/			new int[]{770,276,20,20},
	/*SUBWIN_MARK_DOWN_RIGHT*/			new int[]{792,276,20,20},
	/*SUBWIN_TITLE*/					new int[]{454,548,180,54},
	/*SUBWIN_BACK*/						new int[]{382,536,69,58},
	/*SUBWIN_CLOSE*/					new int[]{382,596,69,58},
	/*SUBWIN_BACK_SEL*/					new int[]{382,656,69,58},
	/*SUBWIN_CLOSE_SEL*/				new int[]{382,716,69,58},
	/*SUBWIN_MENU_BACK*/				new int[]{866,148,84,84},
	/*SUBWIN_MENU_BAR*/					new int[]{454,604,8,90},
	/*SUBWIN_TITLE_ITEMSHOP*/			new int[]{462,602,142,42},
	/*SUBWIN_TITLE_ITEMBUY*/			new int[]{462,646,142,42},
	/*SUBWIN_TITLE_POTION*/				new int[]{462,690,142,42},
	/*SUBWIN_TITLE_THROWAWAY*/			new int[]{462,734,142,42},
	/*SUBWIN_TITLE_SKILL*/				new int[]{462,778,142,42},
	/*SUBWIN_TITLE_EQUIP*/				new int[]{462,822,142,42},
	/*SUBWIN_TITLE_CHRSTATUS*/			new int[]{606,602,142,42},
	/*SUBWIN_TITLE_JOBCHANGE*/			new int[]{606,646,142,42},
	/*SUBWIN_TITLE_SELL*/				new int[]{606,734,142,42},
	/*SUBWIN_TITLE_SELL2*/				new int[]{606,778,142,42},
	/*SUBWIN_TITLE_FRIENDLIST*/			new int[]{606,822,142,42},
	/*SUBWIN_TITLE_LISTDELETE*/			new int[]{606,865,142,42},
	/*SUBWIN_TITLE_PROFILE*/			new int[]{606,690,142,42},
	/*SUBWIN_TITLE_ITEM_EFF*/			new int[]{462,866,142,42},
	/*SUBWIN_TITLE_NORMAL_EFF*/			new int[]{462,910,142,42},
	/*SUBWIN_TITLE_SKILL_VIEW*/			new int[]{462,954,142,42},
	/*SUBWIN_TITLE_BOOST*/				new int[]{606,954,142,42},
	/*SHOP_HAVENUM*/					new int[]{346,354,130,30},
	/*SHOP_HAVERONDO*/					new int[]{478,354,130,30},
	/*SHOP_ELEMENTAL_POWER*/			new int[]{602,290,164,30},
	/*SHOP_ITEM_BACKGROUND*/			new int[]{344,292,256,30},
	/*SHOP2_BUY_NUM_UP*/				new int[]{380,386,120,36},
	/*SHOP2_BUY_NUM_DOWN*/				new int[]{380,470,120,36},
	/*SHOP2_BUY_NUM*/					new int[]{502,388,120,52},
	/*SHOP2_FRAME_LEFT_U*/				new int[]{638,472,90,26},
	/*SHOP2_FRAME_CENTER_U*/			new int[]{728,472,158,26},
	/*SHOP2_FRAME_RIGHT_U*/				new int[]{886,472,90,26},
	/*SHOP2_FRAME_LEFT_D*/				new int[]{502,444,90,26},
	/*SHOP2_FRAME_CENTER_D*/			new int[]{592,444,158,26},
	/*SHOP2_FRAME_RIGHT_D*/				new int[]{750,444,90,26},
	/*SHOP2_MARK_CENTER_D*/				new int[]{842,438,44,32},
	/*SHOP3_MARK_CENTER_U*/				new int[]{978,466,44,32},
	/*SELL2_PRICE*/						new int[]{606,912,178,30},
	/*SELL2_SELL_DISABLE*/				new int[]{750,836,74,74},
	/*SELL2_SELL_ENABLE*/				new int[]{826,836,74,74},
	/*SELL2_SELL_SEL*/					new int[]{902,836,74,74},
	/*ITEM_SHORTCUT_REGIST*/			new int[]{280,288,56,56},
	/*ITEM_SHORTCUT_REGISTSEL*/			new int[]{280,346,56,56},
	/*ITEM_SHORTCUT_REGIST_A1*/			new int[]{382,906,56,56},
	/*ITEM_SHORTCUT_REGIST_A2*/			new int[]{382,964,56,56},
	/*ITEM_1BUTTON_BASE*/				new int[]{628,322,70,62},
	/*ITEM_2BUTTON_BASE*/				new int[]{700,322,70,62},
	/*ITEM_1BUTTON_SEL*/				new int[]{380,776,70,62},
	/*ITEM_2BUTTON_SEL*/				new int[]{380,840,70,62},
	/*ITEM_THROWAWAY*/					new int[]{774,194,44,44},
	/*ITEM_THROWAWAY_SEL*/				new int[]{820,194,44,44},
	/*ITEM_WL_POINT*/					new int[]{346,322,148,30},
	/*ITEM_HAVE_ITEM*/					new int[]{496,322,130,30},
	/*NUM_LEVEL_0*/						new int[]{778,992,24,32},
	/*NUM_LEVEL_1*/						new int[]{802,992,24,32},
	/*NUM_LEVEL_2*/						new int[]{826,992,24,32},
	/*NUM_LEVEL_3*/						new int[]{850,992,24,32},
	/*NUM_LEVEL_4*/						new int[]{874,992,24,32},
	/*NUM_LEVEL_5*/						new int[]{898,992,24,32},
	/*NUM_LEVEL_6*/						new int[]{922,992,24,32},
	/*NUM_LEVEL_7*/						new int[]{946,992,24,32},
	/*NUM_LEVEL_8*/						new int[]{970,992,24,32},
	/*NUM_LEVEL_9*/						new int[]{994,992,24,32},
	/*NUM_PLATE_0*/						new int[]{622,1002,14,18},
	/*NUM_PLATE_1*/						new int[]{636,1002,14,18},
	/*NUM_PLATE_2*/						new int[]{650,1002,14,18},
	/*NUM_PLATE_3*/						new int[]{664,1002,14,18},
	/*NUM_PLATE_4*/						new int[]{678,1002,14,18},
	/*NUM_PLATE_5*/						new int[]{692,1002,14,18},
	/*NUM_PLATE_6*/						new int[]{706,1002,14,18},
	/*NUM_PLATE_7*/						new int[]{720,1002,14,18},
	/*NUM_PLATE_8*/						new int[]{734,1002,14,18},
	/*NUM_PLATE_9*/						new int[]{748,1002,14,18},
	/*NUM_PLATE_SLASH*/					new int[]{762,1002,14,18},
	/*NUM_PLATE_MUL*/					new int[]{762,984,14,18},
	/*NUM_ITEM_BUY_0*/					new int[]{440,1000,18,22},
	/*NUM_ITEM_BUY_1*/					new int[]{458,1000,18,22},
	/*NUM_ITEM_BUY_2*/					new int[]{476,1000,18,22},
	/*NUM_ITEM_BUY_3*/					new int[]{494,1000,18,22},
	/*NUM_ITEM_BUY_4*/					new int[]{512,1000,18,22},
	/*NUM_ITEM_BUY_5*/					new int[]{530,1000,18,22},
	/*NUM_ITEM_BUY_6*/					new int[]{548,1000,18,22},
	/*NUM_ITEM_BUY_7*/					new int[]{566,1000,18,22},
	/*NUM_ITEM_BUY_8*/					new int[]{584,1000,18,22},
	/*NUM_ITEM_BUY_9*/					new int[]{602,1000,18,22},
	/*NUM_QUICK_BTN_0*/					new int[]{778,970,18,22},
	/*NUM_QUICK_BTN_1*/					new int[]{796,970,18,22},
	/*NUM_QUICK_BTN_2*/					new int[]{814,970,18,22},
	/*NUM_QUICK_BTN_3*/					new int[]{832,970,18,22},
	/*NUM_QUICK_BTN_4*/					new int[]{850,970,18,22},
	/*NUM_QUICK_BTN_5*/					new int[]{868,970,18,22},
	/*NUM_QUICK_BTN_6*/					new int[]{886,970,18,22},
	/*NUM_QUICK_BTN_7*/					new int[]{904,970,18,22},
	/*NUM_QUICK_BTN_8*/					new int[]{922,970,18,22},
	/*NUM_QUICK_BTN_9*/					new int[]{940,970,18,22},
	/*COMMON_FRAME_LINE_UP*/			new int[]{756,526,264,10},
	/*COMMON_FRAME_LINE_DOWN*/			new int[]{756,538,264,10},
	/*COMMON_FRAME_LINE_LEFT*/			new int[]{452,696,4,154},
	/*COMMON_FRAME_LINE_RIGHT*/			new int[]{458,696,4,154},
	/*COMMON_FRAME*/					new int[]{756,550,262,168},
	/*COMMON_MARK_CENTER_UP*/			new int[]{868,509,144,16},
	/*COMMON_MARK_LEFT_UP*/				new int[]{598,492,18,18},
	/*COMMON_MARK_RIGHT_UP*/			new int[]{618,492,18,18},
	/*COMMON_MARK_LEFT_DOWN*/			new int[]{598,472,18,18},
	/*COMMON_MARK_RIGHT_DOWN*/			new int[]{618,472,18,18},
	/*COMMON_MARK_LEFT*/				new int[]{484,520,78,24},
	/*COMMON_MARK_RIGHT*/				new int[]{576,520,78,24},
	/*COMMON_MARK_CENTER*/				new int[]{562,520,14,24},
	/*COMMON_YES*/						new int[]{756,720,106,56},
	/*COMMON_NO*/						new int[]{864,720,106,56},
	/*COMMON_YES_SEL*/					new int[]{756,778,106,56},
	/*COMMON_NO_SEL*/					new int[]{864,778,106,56},
	/*SUBWIN_FRAME_LU*/					new int[]{660,500,18,20},
	/*SUBWIN_FRAME_RU*/					new int[]{704,500,18,20},
	/*SUBWIN_FRAME_BASE*/				new int[]{682,522,20,16},
	/*SUBWIN_FRAME_RIGHT*/				new int[]{704,522,20,16},
	/*SUBWIN_PLATE_DOWN*/				new int[]{682,576,20,20},
	/*SUBWIN_PLATE_INNER*/				new int[]{682,558,20,16},
	/*SUBWIN_PLATE_UP*/					new int[]{682,540,20,16},
	/*SUBWIN_PLATE_LEFT*/				new int[]{660,558,20,16},
	/*SUBWIN_PLATE_RIGHT*/				new int[]{704,558,20,16},
	/*SUBWIN_PLATE_RU*/					new int[]{704,540,20,16},
	/*SUBWIN_PLATE_LU*/					new int[]{660,540,20,16},
	/*SUBWIN_FRAME_LEFT*/				new int[]{660,522,20,16},
	/*SUBWIN_FRAME_UP*/					new int[]{682,500,18,20},
	/*CHARACTOE_SEARCH_LVJOB_DECO_L*/	new int[]{636,579,15,21},
	/*CHARACTOE_SEARCH_LVJOB_DECO_R*/	new int[]{653,579,15,21},
	/*PLAYER_STATUS_BAR*/				new int[]{474,0,248,78},
	/*PLAYER_STATUS_BAR_RECT*/			new int[]{0,0,248,78},
	/*BUTTON_TARGET_SHIFT*/				new int[]{0,315,49,49},
	/*BUTTON_TARGET_ALL*/				new int[]{51,315,49,49},
	/*BUTTON_TARGET_MONSTER*/			new int[]{102,315,49,49},
	/*BUTTON_TARGET_PARTY*/				new int[]{153,315,49,49},
	/*BUTTON_TARGET_SELECT*/			new int[]{196,248,56,56},
	/*BUTTON_TARGET_CANCEL*/			new int[]{254,248,25,25},
	/*BUTTON_TARGET_ASSIST*/			new int[]{204,315,49,49},
	
	/*EQUIP_MINIICON*/					new int[]{814,276,29,27},
	/*EQUIP_OTHER_MINIICON*/			new int[]{845,276,29,27},
	/*BOX_BUTTON_BUY_SEL*/				new int[]{0,0,74,74},
	/*BOX_BUTTON_BUY*/					new int[]{0,76,74,74},
	/*EQUIP_BUTTON_CHANGE*/				new int[]{76,0,108,74},
	/*BOX_BUTTON_USE_SEL*/				new int[]{638,108,108,74},
	/*BOX_BUTTON_DECISION_SEL*/			new int[]{918,0,106,56},
	/*BOX_BUTTON_CANCEL_SEL*/			new int[]{186,0,106,56},
	/*NUM_BUTTON_FRAME*/				new int[]{828,0,64,64},
	/*NUM_BUTTON_MINUS_SEL*/			new int[]{298,0,45,15},
	/*NUM_BUTTON_PLUS_SEL*/				new int[]{298,36,45,45},
	/*MENU_HIERARCHY_ICON*/				new int[]{0,366,29,29},
	/*LEVEL_INFO_NUM_0*/				new int[]{862,95,14,20},
	/*LEVEL_INFO_NUM_1*/				new int[]{878,95,14,20},
	/*LEVEL_INFO_NUM_2*/				new int[]{894,95,14,20},
	/*LEVEL_INFO_NUM_3*/				new int[]{910,95,14,20},
	/*LEVEL_INFO_NUM_4*/				new int[]{926,95,14,20},
	/*LEVEL_INFO_NUM_5*/				new int[]{942,95,14,20},
	/*LEVEL_INFO_NUM_6*/				new int[]{958,95,14,20},
	/*LEVEL_INFO_NUM_7*/				new int[]{974,95,14,20},
	/*LEVEL_INFO_NUM_8*/				new int[]{990,95,14,20},
	/*LEVEL_INFO_NUM_9*/				new int[]{1006,95,14,20},
	/*BUTTON_AUTORUN_OFF*/				new int[]{98,246,96,67},
	/*BUTTON_AUTORUN_ON*/				new int[]{0,246,96,67},
	/*SUBWIN_FRAME_LINE_LU*/			new int[]{388,194,120,20},
	/*SUBWIN_FRAME_LINE_CU*/			new int[]{508,194,146,20},
	/*SUBWIN_FRAME_LINE_RU*/			new int[]{654,194,120,20},
	/*SUBWIN_FRAME2_LINE_L*/			new int[]{388,214,24,76},
	/*SUBWIN_FRAME2_LINE_C*/			new int[]{412,214,72,76},
	/*SUBWIN_FRAME2_LINE_R*/			new int[]{738,214,30,76},
	/*TARGET_CIRCLE*/					new int[]{31,366,59,25},
	/*ITEM_WL_POINT_IPHONE*/			new int[]{858,116,148,30},
	/*MAP_COLLECT_MOSTER*/				new int[]{94,366,19,24},
	/*MAP_COLLECT_SEAL*/				new int[]{115,366,24,24},
	/*LOAD_EVENT_CLOSE	*/				new int[]{972,720,46,46},
	/*EQUIP_BUTTON_REMOVE*/				new int[]{916,274,108,74},
	/*NUM_MARK_MUL		*/				new int[]{960,970,18,22},
	/*NUM_MARK_PLUS		*/				new int[]{980,970,18,22},
	/*MINIMAP_MASK_CLOUD*/				new int[]{724,0,32,32},
	/*MINIMAP_MASK_DARKMIST*/			new int[]{724,33,32,32},
	/*WINDOW_BACKGRAND_BLACK*/			new int[]{142,367,10,10},
	/*WINDOW_BACKGRAND_BROWN*/			new int[]{156,367,10,10},
	/*DIALOG_TYPE100*/					new int[]{990,768,32,24},
	/*DIALOG_TYPE200*/					new int[]{990,794,32,24},
	/*DIALOG_TYPE210*/					new int[]{990,820,32,24},
	/*DIALOG_TYPE300*/					new int[]{980,872,42,42},
	/*DIALOG_TYPE400*/					new int[]{990,846,32,24},
	/*ICON_TENT*/						new int[]{786,912,42,42},
	/*ICON_ENCOUNT*/					new int[]{758,0,64,64},
	/*ICON_SKILL_STATUS	*/				new int[]{1000,970,20,20},
	/*BUTTON_BOOK			*/			new int[]{76,76,108,74},
	/*BUTTON_ITEM_SHOP	*/				new int[]{950,350,74,74},
	/*MENU_TITLE_DEGREE	*/				new int[]{848,916,174,28},
	/*WORLD_MAP_MINI	*/				new int[]{772,305,126,128},
	/*SLIDER_BAR_BASE_R	*/				new int[]{508,103,4,24},
	/*SLIDER_BAR_BASE_C	*/				new int[]{502,103,4,24},
	/*SLIDER_BAR_BASE_L	*/				new int[]{496,103,4,24},
	/*SLIDER_BAR_R		*/				new int[]{526,103,1,24},
	/*SLIDER_BAR_C		*/				new int[]{520,103,4,24},
	/*SLIDER_BAR_L		*/				new int[]{517,103,1,24},
	/*SLIDER_BUTTON		*/				new int[]{570,103,54,54},
	/*SLIDER_TEXT_MAX	*/				new int[]{532,103,36,18},
	/*SLIDER_TEXT_MIN	*/				new int[]{532,123,36,18},
	/*BOOK_ACCEPT_MARK_OFF*/				new int[]{254,274,19,19},
	/*BOOK_ACCEPT_MARK_ON*/				new int[]{254,296,19,19},
	/*BOOK_BUTTON_FILTER*/				new int[]{298,130,51,51},
	/*BOOK_BUTTON_INDEX*/				new int[]{351,149,93,24},
	/*BOOK_BUTTON_LEVEL*/				new int[]{449,149,93,24},
	/*BOOK_LABEL_TYPE	*/				new int[]{635,85,34,23},
	/*BOOK_NUM_LEFT		*/				new int[]{671,85,12,23},
	/*BOOK_NUM_RIGHT	*/				new int[]{685,85,12,23},
	/*BOOK_NUM_PERCENT	*/				new int[]{699,85,20,23},
	/*BOOK_LABEL_COMPLETE*/				new int[]{570,160,41,23},
	/*BOOK_LABEL_LEVEL	*/				new int[]{511,130,18,17},
	/*BOOK_LV_NUM_0		*/				new int[]{351,130,14,17},
	/*BOOK_LV_NUM_1		*/				new int[]{367,130,14,17},
	/*BOOK_LV_NUM_2		*/				new int[]{383,130,14,17},
	/*BOOK_LV_NUM_3		*/				new int[]{399,130,14,17},
	/*BOOK_LV_NUM_4		*/				new int[]{415,130,14,17},
	/*BOOK_LV_NUM_5		*/				new int[]{431,130,14,17},
	/*BOOK_LV_NUM_6		*/				new int[]{447,130,14,17},
	/*BOOK_LV_NUM_7		*/				new int[]{463,130,14,17},
	/*BOOK_LV_NUM_8		*/				new int[]{479,130,14,17},
	/*BOOK_LV_NUM_9		*/				new int[]{495,130,14,17},
	/*BOOK_NUM_0		*/				new int[]{474,85,14,17},
	/*BOOK_NUM_1		*/				new int[]{490,85,14,17},
	/*BOOK_NUM_2		*/				new int[]{506,85,14,17},
	/*BOOK_NUM_3		*/				new int[]{522,85,14,17},
	/*BOOK_NUM_4		*/				new int[]{538,85,14,17},
	/*BOOK_NUM_5		*/				new int[]{554,85,14,17},
	/*BOOK_NUM_6		*/				new int[]{570,85,14,17},
	/*BOOK_NUM_7		*/				new int[]{586,85,14,17},
	/*BOOK_NUM_8		*/				new int[]{602,85,14,17},
	/*BOOK_NUM_9		*/				new int[]{618,85,14,17},
	/*BOOK_LABEL_INDEX	*/				new int[]{544,154,18,17},
	/*SUBWIN_TITLE_FORGING*/				new int[]{201,875,142,42},
	/*SUBWIN_TITLE_FORGING_LIMIT*/			new int[]{201,831,142,42},
	/*FORGING_WIN_BASE	*/				new int[]{0,404,454,98}, 
	/*FORGING_WIN_EXP	*/				new int[]{0,504,169,30},
	/*FORGING_WIN_MATERIA*/				new int[]{173,504,125,30},
	/*FORGING_WIN_ROND	*/				new int[]{0,536,296,30},
	/*FORGING_WIN_LEVEL	*/				new int[]{0,568,73,30}, 
	/*FORGING_STR_LEVEL	*/				new int[]{133,568,52,23}, 
	/*FORGING_STR_EXP	*/				new int[]{187,568,30,23}, 
	/*FORGING_BAR_EXP	*/				new int[]{219,568,69,15}, 
	/*FORGING_CURSOR	*/				new int[]{219,585,16,13}, 
	/*FORGING_STR_ATTACK*/				new int[]{292,650,51,31}, 
	/*FORGING_STR_DEFENSE*/				new int[]{292,683,51,31}, 
	/*FORGING_STR_SPEED	*/				new int[]{292,716,65,31}, 
	/*FORGING_WIN_STATUS*/				new int[]{201,803,124,26}, 
	/*FORGING_STR_ATTACK2*/				new int[]{292,581,34,21},
	/*FORGING_STR_DEFENSE2*/			new int[]{292,604,34,21},
	/*FORGING_STR_SPEED2*/				new int[]{292,627,34,21},
	/*FORGING_WIN_LIMIT_STATUS	*/		new int[]{0,842,124,65}, 
	/*FORGING_BUTTON_CANCEL	*/			new int[]{302,504,77,77}, 
	/*FORGING_WIN_SUCCESS	*/			new int[]{0,732,171,30},

	/*FORGING_STR_STRONG	*/			new int[]{328,581,48,21},
	/*FORGING_STR_LIMIT		*/			new int[]{328,604,48,21},
	/*FORGING_STR_MAX		*/			new int[]{328,627,48,21},
	
	/*FORGING_FONTIMAGE_FAILURE*/		new int[]{0,764,255,37},
	/*FORGING_FONTIMAGE_SUCCESS*/		new int[]{0,803,188,37},
	
	/*BUTTON_CATEGORY*/					new int[]{125,842,74,74},
	/*MENU_NAVI_TRACKING_ARROW2*/		new int[]{66,600,222,130},

	/*EQUIP_BASE	*/					new int[]{0,0,448,520},
	/*EQUIP_BAR_FREE_ITEM*/				new int[]{562,64,198,16},
	/*EQUIP_BAR_SMART_ITEM*/			new int[]{562,82,198,16}, 
	/*EQUIP_HEAD	*/					new int[]{534,356,82,50},
	/*EQUIP_SHOULDER*/					new int[]{534,304,82,50},
	/*EQUIP_BACK	*/					new int[]{534,252,82,50},	
	/*EQUIP_RIGHT_HAND*/				new int[]{450,408,82,50},
	/*EQUIP_LEFT_HAND*/					new int[]{450,356,82,50},
	/*EQUIP_BODY	*/					new int[]{450,304,82,50},
	/*EQUIP_LEG		*/					new int[]{450,252,82,50},
	/*EQUIP_PARTS_MARK_LEFT*/			new int[]{818,0,54,50},
	/*EQUIP_PARTS_MARK_RIGHT*/			new int[]{762,0,54,50},
	/*EQUIP_ELEMENTAL_POWER*/			new int[]{0,480,166,30},
	/*EQUIP_AVOID_PER*/					new int[]{168,480,166,30},
	/*EQUIP_CRITICAL*/					new int[]{594,0,166,30},
	/*EQUIP_ATTACK_SPEED*/				new int[]{594,32,166,30},
	/*EQUIP_DEFENCE	*/					new int[]{572,122,44,28},
	/*EQUIP_ATTACK*/					new int[]{572,152,44,28},
	/*EQUIP_MARK_LEFT*/					new int[]{668,122,28,28},
	/*EQUIP_MARK_RIGHT*/				new int[]{698,122,28,28},
	/*EQUIP_ROTATE_RIGHT*/				new int[]{810,120,62,38},
	/*EQUIP_ROTATE_LEFT*/				new int[]{746,120,62,38},
	/*EQUIP_DETAIL*/					new int[]{618,122,48,26},
	/*EQUIP_ARROW_DOWN*/				new int[]{818,84,54,30},
	/*EQUIP_ARROW_DOWN_SEL*/			new int[]{762,86,54,32},
	/*EQUIP_ARROW_UP*/					new int[]{818,52,54,30},
	/*EQUIP_ARROW_UP_SEL*/				new int[]{762,52,54,32},
	/*EQUIP_CHR_FRAME_MARK_LD*/			new int[]{618,152,28,54},
	/*EQUIP_CHR_FRAME_MARK_CD*/			new int[]{680,152,64,16},
	/*EQUIP_CHR_FRAME_MARK_RD*/			new int[]{650,152,28,54},
	/*EQUIP_CHR_FRAME_MARK_SLD*/		new int[]{694,188,12,16},
	/*EQUIP_CHR_FRAME_MARK_SRD*/		new int[]{680,188,12,16},
	/*EQUIP_CHR_FRAME_MARK_LU*/			new int[]{556,182,28,54},
	/*EQUIP_CHR_FRAME_MARK_CU*/			new int[]{680,170,64,16},
	/*EQUIP_CHR_FRAME_MARK_RU*/			new int[]{588,182,28,54},
	/*EQUIP_CHR_FRAME_MARK_SLU*/		new int[]{694,208,12,16},
	/*EQUIP_CHR_FRAME_MARK_SRU*/		new int[]{680,208,12,16},
	/*EQUIP_CHR_FRAME_MARK_SR*/			new int[]{984,798,28,194},
	/*EQUIP_CHR_FRAME_MARK_SL*/			new int[]{952,798,28,194},
	/*CHARA_MARK_METER*/				new int[]{534,468,216,22},
	/*CHARA_MARK_EXPLAIN*/				new int[]{0,522,354,74},
	/*STATUS_0MAX*/						new int[]{874,56,20,26},
	/*STATUS_1MAX*/						new int[]{896,56,20,26},
	/*STATUS_2MAX*/						new int[]{918,56,20,26},
	/*STATUS_3MAX*/						new int[]{940,56,20,26},
	/*STATUS_4MAX*/						new int[]{962,56,20,26},
	/*STATUS_5MAX*/						new int[]{874,84,20,26},
	/*STATUS_6MAX*/						new int[]{896,84,20,26},
	/*STATUS_7MAX*/						new int[]{918,84,20,26},
	/*STATUS_8MAX*/						new int[]{940,84,20,26},
	/*STATUS_9MAX*/						new int[]{962,84,20,26},
	/*STATUS_0*/						new int[]{874,0,20,26},
	/*STATUS_1*/						new int[]{896,0,20,26},
	/*STATUS_2*/						new int[]{918,0,20,26},
	/*STATUS_3*/						new int[]{940,0,20,26},
	/*STATUS_4*/						new int[]{962,0,20,26},
	/*STATUS_5*/						new int[]{874,28,20,26},
	/*STATUS_6*/						new int[]{896,28,20,26},
	/*STATUS_7*/						new int[]{918,28,20,26},
	/*STATUS_8*/						new int[]{940,28,20,26},
	/*STATUS_9*/						new int[]{962,28,20,26},
	/*STATUS_SLASH*/					new int[]{984,0,20,26},
	/*STATUS_MAN*/						new int[]{712,404,66,26},
	/*STATUS_WOMAN*/					new int[]{712,432,66,26},
	/*STATUS_HP	*/						new int[]{712,292,56,26},
	/*STATUS_MP	*/						new int[]{712,320,56,26},
	/*STATUS_INTELLECT*/				new int[]{634,404,68,26},
	/*STATUS_SPLIT*/					new int[]{634,432,68,26},
	/*STATUS_SPEED*/					new int[]{634,376,68,26},
	/*STATUS_DEXTEROUS*/				new int[]{634,348,68,26},
	/*STATUS_STRENGTH*/					new int[]{634,320,68,26},
	/*STATUS_STROUNG_ARMS*/				new int[]{634,292,68,26},
	/*STATUS_DEFENCE*/					new int[]{634,264,68,26},
	/*STATUS_ATTACK*/					new int[]{680,236,68,26},
	/*STATUS_EXP*/						new int[]{712,348,76,26},
	/*STATUS_LEVEL*/					new int[]{712,264,56,26},
	/*STATUS_CLASS*/					new int[]{712,376,112,26},
	/*SKILL_ABILITY_UP	*/				new int[]{552,408,80,28},
	/*SKILL_TRANSFERRING*/				new int[]{552,378,80,28},
	/*SKILL_TRANSFERED	*/				new int[]{552,438,80,28},
	/*SKILL_BASE		*/				new int[]{450,492,258,30},
	/*SKILL_TRANSFERED_GRAY*/			new int[]{770,244,80,28},
	/*JOBCHANGE_BASE	*/				new int[]{450,524,258,30},
	/*SUBWIN_TITLE_TRANSFER*/			new int[]{0,598,142,42},
	/*SUBWIN_TITLE_SKILL_LIST*/			new int[]{0,642,142,42},
	/*SUBWIN_TITLE_BEHAVIOR*/			new int[]{0,686,142,42},
	/*SUBWIN_TITLE_HUKIDASI*/			new int[]{0,774,142,42},
	/*SUBWIN_TITLE_HELP*/				new int[]{0,730,142,42},
	/*SUBWIN_TITLE_OTHER*/				new int[]{0,818,142,42},
	/*SUBWIN_TITLE_FIXCHAT*/			new int[]{0,862,142,42},
	/*SUBWIN_TITLE_BOOKLIST*/			new int[]{0,906,142,42},
	/*SUBWIN_TITLE_QUEST*/				new int[]{0,950,142,42},
	/*SUBWIN_TITLE_COMBINE*/			new int[]{144,598,142,42},
	/*SUBWIN_TITLE_RELEASE*/			new int[]{144,642,142,42},
	/*SUBWIN_TITLE_ITEMBOX*/			new int[]{144,686,142,42},
	/*SUBWIN_TITLE_ALLDISP*/			new int[]{144,730,142,42},
	/*SUBWIN_TITLE_PARTY_INFO*/			new int[]{144,774,142,42},
	/*SUBWIN_TITLE_PARTY_EDIT*/			new int[]{144,818,142,42},
	/*SUBWIN_TITLE_PARTY_FIX*/			new int[]{144,862,142,42},
	/*SUBWIN_TITLE_STRIKE*/				new int[]{144,906,142,42},
	/*SUBWIN_TITLE_LEAVE*/				new int[]{144,950,142,42},
	/*SUBWIN_TITLE_HAVEITEM*/			new int[]{288,598,142,42},
	/*SUBWIN_TITLE_ADVENTURE*/			new int[]{288,642,142,42},
	/*SUBWIN_TITLE_DETAIL_ITEM*/		new int[]{288,686,142,42},
	/*SUBWIN_TITLE_DELIVERYBOX*/		new int[]{288,730,142,42},
	/*SUBWIN_TITLE_DETAIL*/				new int[]{288,774,142,42},
	/*SUBWIN_TITLE_SCENARIO*/			new int[]{288,818,142,42},
	/*SUBWIN_TITLE_TRAINING	*/			new int[]{288,862,142,42},
	/*SUBWIN_TITLE_ELEMENTAL*/			new int[]{288,906,142,42},
	/*SUBWIN_TITLE_PLAYDIARY*/			new int[]{288,950,142,42},
	/*SUBWIN_TITLE_CHARSEARCH*/			new int[]{804,656,142,42},
	/*SUBWIN_TITLE_SEARCHCOND*/			new int[]{804,700,142,42},
	/*SUBWIN_TITLE_SEARCHSET*/			new int[]{804,744,142,42},
	/*SUBWIN_TITLE_SETTINGS*/			new int[]{804,788,142,42},
	/*SUBWIN_TITLE_JOB*/				new int[]{804,832,142,42},
	/*SUBWIN_TITLE_OPTION*/				new int[]{804,876,142,42},
	/*SUBWIN_TITLE_ITEMSHOP_N*/			new int[]{432,716,142,42},
	/*SUBWIN_TITLE_CHAT*/				new int[]{432,760,142,42},
	/*SUBWIN_TITLE_SITE*/				new int[]{432,804,142,42},
	/*SUBWIN_TITLE_COIN_TRADE*/			new int[]{432,848,142,42},
	/*ITEM_RECEIVE_BOX*/				new int[]{0,686,142,42},
	/*ITEM_RECEIVE_BUTTON*/				new int[]{874,120,120,56},
	/*ITEM_RECEIVE_BUTTON_SEL*/			new int[]{874,178,120,56},
	/*COMBINE_ITEM_FRAME*/				new int[]{432,556,352,86},
	/*COMBINE_MARK_X*/					new int[]{432,644,70,70},
	/*COMBINE_RELEASE_MARK_X*/			new int[]{504,644,70,70},
	/*COMBINE_RELEASE_TUBO*/			new int[]{576,644,174,34},
	/*COMBINE_TUBO*/					new int[]{576,680,174,34},

	/*COMBINE_SHOP*/					new int[]{518,716,84,84},
	/*COMBINE_SHOP_SEL*/				new int[]{432,716,84,84},
	
	/*OTHER_PAGE_NUM*/					new int[]{356,522,92,34},
	/*CHECKBOX_NO_SEL*/					new int[]{790,320,44,44}, 
	/*CHECKBOX_DISABLE*/				new int[]{756,690,44,44}, 
	/*CHECKBOX_SELECT*/					new int[]{826,366,44,44},		
	
	/*CHECKBOX_NO_SEL2*/				new int[]{770,274,44,44},
	/*CHECKBOX_SELECT2*/				new int[]{816,274,44,44},
	/*CHECKBOX_DISABLE2*/				new int[]{756,644,44,44},	
	
	/*TRAINING_MARK_X*/					new int[]{360,559,22,22},
	/*TRAINING_HAMMER*/					new int[]{0,994,168,30},
	
	/*ELEMENTAL_CHARGE_HAMMER*/			new int[]{170,994,168,30},
 	/*DETAIL_ITEM_BOX_NUM*/				new int[]{340,994,168,30},
	
	/*DETAIL_ITEM_RECEIVE*/				new int[]{510,994,168,30},
	/*DETAIL_DRAGON_COIN*/				new int[]{576,796,185,30},
	/*BUTTON_TRAINING_ENABLE*/			new int[]{874,188,74,74},
	/*BUTTON_TRAINING_DISABLE*/			new int[]{874,264,74,74},
	/*BUTTON_TRAINING_SEL*/				new int[]{950,264,74,74},
	
	/*BUTTON_CHARGE_SEL*/				new int[]{680,720,74,74},
	/*BUTTON_CHARGE_DISABLE*/			new int[]{604,720,74,74},
	/*BUTTON_CHARGE_ENABLE*/			new int[]{660,918,74,74},
	
	/*BUTTON_DEPOSIT_ENABLE*/			new int[]{432,918,77,74},
	/*BUTTON_DEPOSIT_DISABLE*/			new int[]{508,918,77,74},
	/*BUTTON_DEPOSIT_SEL*/				new int[]{584,918,77,74},
	
	/*BUTTON_PICK_ENABLE*/				new int[]{874,112,74,74},
	/*BUTTON_PICK_DISABLE*/				new int[]{950,112,74,74},
	/*BUTTON_PICK_SEL*/					new int[]{950,188,74,74},
	
	/*BUTTON_DETAIL*/					new int[]{432,802,106,56},
	/*BUTTON_DETAIL_SEL*/				new int[]{432,860,106,56},
	
	/*BUTTON_GIVEUP*/					new int[]{540,802,106,56},
	/*BUTTON_GIVEUP_SEL*/				new int[]{540,860,106,56},
	
	/*BUTTON_DECIDE*/					new int[]{648,802,106,56},
	/*BUTTON_DECIDE_SEL*/				new int[]{648,860,106,56},
	
	/*BUTTON_DELETE_ENABLE*/			new int[]{874,340,74,74},
	/*BUTTON_DELETE_DISABLE*/			new int[]{950,340,74,74},
	/*BUTTON_DELETE_SEL*/				new int[]{950,416,74,74},
	/*BUTTON_DELETE_BLUE_SEL*/			new int[]{950,720,74,74},
	/*BOX_BUTTON_SEND_SEL*/				new int[]{950,644,74,74},
	/*BOX_BUTTON_ADD*/					new int[]{546,260,74,74},
	/*BUTTON_VIRTUAL_PAD*/				new int[]{786,494,100,100},
	/*BUTTON_VITUAL_PAD_STICK*/			new int[]{876,417,71,71},
	/*MARK_STOP*/						new int[]{806,416,66,66},
	/*COMMON_BUTTON_CENTER*/			new int[]{754,920,70,56},
	/*COMMON_BUTTON_RIGHT*/				new int[]{824,920,18,56},
	/*COMMON_BUTTON_LEFT*/				new int[]{736,920,18,56},
	/*COMMON_BUTTON_CENTER_SEL*/		new int[]{862,920,70,56},
	/*COMMON_BUTTON_RIGHT_SEL*/			new int[]{932,920,18,56},
	/*COMMON_BUTTON_LEFT_SEL*/			new int[]{844,920,18,56},
	/*COMMON_BUTTON*/					new int[]{736,920,106,56},
	/*COMMON_BUTTON_SEL*/				new int[]{844,920,106,56},
	/*COMMON_BUTTON_CENTER_GRAY*/		new int[]{354,454,70,56},
	/*COMMON_BUTTON_RIGHT_GRAY*/		new int[]{424,454,18,56},
	/*COMMON_BUTTON_LEFT_GRAY*/			new int[]{336,454,18,56},
	/*COMMON_BUTTON_GRAY*/				new int[]{336,454,106,56},
	/*ORANGE_BUTTON_CENTER_SEL*/		new int[]{906,494,70,56},
	/*ORANGE_BUTTON_RIGHT_SEL*/			new int[]{976,494,18,56},
	/*ORANGE_BUTTON_LEFT_SEL*/			new int[]{888,494,18,56},
	/*ORANGE_BUTTON*/					new int[]{888,494,106,56},
	/*ORANGE_BUTTON_CENTER_GRAY*/		new int[]{906,552,70,56},
	/*ORANGE_BUTTON_RIGHT_GRAY*/		new int[]{976,552,18,56},
	/*ORANGE_BUTTON_LEFT_GRAY*/			new int[]{888,552,18,56},
	/*ORANGE_BUTTON_GRAY*/				new int[]{888,552,106,56},
	/*MARK_LINE*/						new int[]{680,994,304,8},
	/*ENEMY_HP_FRAME*/					new int[]{680,1004,108,18},
	/*EQUIP_SPEED*/ 					new int[]{618,122,44,28},
	/*CHECKBOX_CHECK*/					new int[]{576,828,70,70},
	/*CHECKBOX_ON*/						new int[]{648,828,70,70},
	/*CHECKBOX_OFF*/					new int[]{720,828,70,70},
	/*STATUS_SKILL_LV*/					new int[]{710,492,74,26},
	/*STATUS_SKILL_EXP*/				new int[]{710,520,74,26},
	/*CHECKBOX_MARK_OFF*/				new int[]{800,160,70,70},
	/*SUBWIN_TITLE_GUILDLIST*/			new int[]{804,612,142,42},
	/*CHRMAKE_CHARA_SELECT*/			new int[]{24,168,142,42},
	/*CHRMAKE_CHARA_MAKE*/				new int[]{24,212,142,42},
	/*SUBWIN_TITLE_USEFUL_ITEM*/		new int[]{24,256,142,42},
	/*SUBWIN_TITLE_PRITY_ITEM*/			new int[]{24,300,142,42},
	/*SUBWIN_TITLE_NORMAL_ITEM*/		new int[]{24,344,142,42},
	/*SUBWIN_TITLE_LOG*/				new int[]{24,388,142,42},
	/*WAR_POP_MSG1*/					new int[]{168,1,376,130},
	/*WAR_POP_MSG2*/					new int[]{168,134,376,132},
	/*WAR_POP_MOON*/					new int[]{0,1,166,164},
	/*WAR_POP_MSG_A*/					new int[]{236,420,62,32},
	/*WAR_POP_MSG_B*/					new int[]{300,420,68,32},
	/*WAR_POP_MSG_C*/					new int[]{370,420,72,32},
	/*WAR_POP_MSG_D*/					new int[]{444,420,100,32},
	/*WAR_BATTLE_START*/				new int[]{168,268,376,74},
	/*WAR_BATTLE_START_LIGHT*/			new int[]{168,344,376,74},
	/*NEW_SKILL_MARK*/					new int[]{24,432,92,46},
	/*BUTTON_LUPE_ZOOM_UP*/				new int[]{550,336,40,40},
	/*BUTTON_LUPE_ZOOM_DOWN*/			new int[]{592,336,40,40},

	/*STATUS_SUBWIN_FRAME*/				new int[]{0,0,380,520},
	/*BUTTON_RECIEVE*/					new int[]{880,512,120,56},
	/*BUTTON_NAME*/						new int[]{926,722,74,74},
	/*BUTTON_RELEASE*/					new int[]{926,874,74,74},
	/*BUTTON_DETAIL2*/					new int[]{926,950,74,74},
	/*BUTTON_SEARCH*/					new int[]{926,646,74,74},
	/*BUTTON_SETTEINGS*/				new int[]{926,570,74,74},

	/*PLAYDIARY_BASE*/					new int[]{466,816,318,62},
	/*PLAYDIARY_OTHERPLAYER*/			new int[]{466,880,318,62},
	/*OPTION_BASE02*/					new int[]{28,512,100,30},
	/*OPTION_BASE02_SEL*/				new int[]{130,512,100,30},
	/*OPTION_VOLUME_LEFT*/				new int[]{786,816,54,50},
	/*CHRDISP_6	*/						new int[]{28,557,52,52},
	/*CHRDISP_8	*/						new int[]{82,557,52,52},
	/*CHRDISP_12*/						new int[]{136,557,52,52},
	/*CHRDISP_16*/						new int[]{190,557,52,52},
	/*CHRDISP_24*/						new int[]{244,557,52,52},
	/*CHRDISP_32*/						new int[]{298,557,52,52},
	
	/*CHRDISP_6_SEL	*/					new int[]{28,611,52,52},
	/*CHRDISP_8_SEL	*/					new int[]{82,611,52,52},
	/*CHRDISP_12_SEL*/					new int[]{136,611,52,52},
	/*CHRDISP_16_SEL*/					new int[]{190,611,52,52},
	/*CHRDISP_24_SEL*/					new int[]{244,611,52,52},
	/*CHRDISP_32_SEL*/					new int[]{298,611,52,52},
	
	/*TEXT_NEXT	*/						new int[]{240,985,24,16},
	/*TEXT_END	*/						new int[]{240,1003,24,16},
	/*MARK_COMMON_LEFT02*/				new int[]{373,997,78,24},
	/*MARK_COMMON_CENTER02*/			new int[]{451,997,14,24},
	/*MARK_COMMON_RIGHT02*/				new int[]{465,997,78,24},
	
	/*MARK_SUBWIN_FRAME*/				new int[]{428,768,300,46},
	/*PARTY_STATUS*/					new int[]{545,990,84,31},
	/*EQUIP_SUBWIN_LINE_UP*/			new int[]{0,833,460,20},
	/*EQUIP_FRAME_PLATE*/				new int[]{0,855,464,80},
	/*EQUIP_FRAME_LEFT	*/				new int[]{1002,433,10,590},
	/*EQUIP_FRAME_RIGHT*/				new int[]{1014,433,10,590},
	
	/*EQUIP_BUTTON_DECIDE*/				new int[]{850,722,74,74},
	/*EQUIP_BUTTON_DECIDE_SEL*/			new int[]{850,798,74,74},
	/*EQUIP_BUTTON_DECIDE_DIS*/			new int[]{850,874,74,74},
	
	/*MAIN_STATUS_BAR*/					new int[]{400,704,352,89},
	/*MAIN_STATUS_EXP_BAR*/				new int[]{352,613,392,6},
	/*MAIN_STATUS_BURST_BAR*/			new int[]{352,623,392,6},
	/*MAIN_STATUS_MENU_AREA	*/			new int[]{400,642,480,36},
	/*MAIN_STATUS_MAX	*/				new int[]{870,1004,36,18},
	/*MAIN_STATUS_EXP	*/				new int[]{820,1004,48,18},
	/*MAIN_STATUS_BURST*/				new int[]{770,1004,48,16},
	/*MAIN_STATUS_HP	*/				new int[]{354,562,134,7},
	/*MAIN_STATUS_MP	*/				new int[]{354,578,134,7},
	/*MAIN_STATUS_BURST2_BAR*/			new int[]{352,633,392,6},
	
	/*MENU_FRAME_EXP_RIGHT*/			new int[]{64,934,62,40},
	/*MENU_FRAME_EXP_LEFT*/				new int[]{0,934,62,40},
	/*BURST_MARK_ANIM_00*/				new int[]{28,310,26,36},
	/*BURST_MARK_ANIM_01*/				new int[]{56,310,26,36},
	/*BURST_MARK_ANIM_02*/				new int[]{84,310,26,36},
	/*BURST_MARK_ANIM_03*/				new int[]{112,310,26,36},
	/*BURST_MARK_ANIM_04*/				new int[]{140,310,26,36},
	/*BURST_MARK_ANIM_05*/				new int[]{168,310,26,36},
	/*BURST_MARK_ANIM_06*/				new int[]{196,310,26,36},
	/*BURST_MARK_ANIM_07*/				new int[]{224,310,26,36},
	/*BURST_MARK_ANIM_08*/				new int[]{252,310,26,36},
	/*BURST_MARK_ANIM_09*/				new int[]{280,310,26,36},
	/*BURST_MARK_ANIM_10*/				new int[]{308,310,26,36},
	/*BURST_MARK_ANIM_11*/				new int[]{336,310,26,36},
	/*BURST_MARK_ANIM_12*/				new int[]{364,310,26,36},
	/*BURST_MARK_ANIM_13*/				new int[]{392,310,26,36},
	/*BURST_MARK_ANIM_14*/				new int[]{420,310,26,36},
	/*BURST_MARK_ANIM_15*/				new int[]{448,310,26,36},
	/*BURST_MARK_ANIM_16*/				new int[]{476,310,26,36},
	/*BURST_MARK_ANIM_17*/				new int[]{504,310,26,36},
	/*BURST_MARK_ANIM_18*/				new int[]{532,310,26,36},
	/*ITEM_SHOP_DROP*/					new int[]{428,736,256,30},
	/*CHRMAKE_BTN_CANCEL_SEL*/			new int[]{910,724,74,74},
	/*TITLE_TOUCH_SCREEN*/				new int[]{631,990,124,24},
	/*TITLE_NEXT*/						new int[]{786,920,46,24},
	/*TITLE_WL_LOGO*/					new int[]{348,794,240,56},
	
	/*EQUIP_ROTATE_RIGHT_SEL*/			new int[]{750,728,62,38},
	/*EQUIP_ROTATE_LEFT_SEL*/			new int[]{686,728,62,38},
	/*CHRMAKE_ROTATE_LEFT_SEL*/			new int[]{770,950,76,52},
	/*CHRMAKE_ROTATE_RIGHT_SEL*/		new int[]{848,950,76,52},
		
	/*BOOK_ELUCIDATION	*/				new int[]{603,512,275,34},
	/*BOOK_GET*/						new int[]{326,512,275,34},
	
	/*EFFECT_BOSS_APPEARANCE_ANIME*/	new int[]{28,190,363,34},
	/*PHONE_INFO_3G*/					new int[]{2,939,24,20},
	/*PHONE_INFO_WIFI*/					new int[]{28,939,24,20},	
	/*PHONE_INFO_BT_0*/					new int[]{54,939,30,20},
	/*PHONE_INFO_BT_C*/					new int[]{189,938,12,21},
	/*PHONE_INFO_3G_1*/					new int[]{278,939,24,20},
	/*PHONE_INFO_3G_2*/					new int[]{304,939,24,20},
	/*PHONE_INFO_3G_3*/					new int[]{330,939,24,20},
	/*PHONE_INFO_3G_4*/					new int[]{356,939,24,20},
    /*PHONE_INFO_3G_0*/					new int[]{382,939,24,20},
    /*PHONE_INFO_NUM_0*/				new int[]{2,961,16,20},
    /*PHONE_INFO_NUM_1*/				new int[]{20,961,16,20},
    /*PHONE_INFO_NUM_2*/				new int[]{38,961,16,20},
    /*PHONE_INFO_NUM_3*/				new int[]{56,961,16,20},
    /*PHONE_INFO_NUM_4*/				new int[]{74,961,16,20},
    /*PHONE_INFO_NUM_5*/				new int[]{92,961,16,20},
    /*PHONE_INFO_NUM_6*/				new int[]{110,961,16,20},
    /*PHONE_INFO_NUM_7*/				new int[]{128,961,16,20},
    /*PHONE_INFO_NUM_8*/				new int[]{146,961,16,20},
    /*PHONE_INFO_NUM_9*/				new int[]{164,961,16,20},
    /*PHONE_INFO_COLON*/				new int[]{185,961,8,20},
    /*PHONE_INFO_WF_1*/					new int[]{200,961,26,20},
    /*PHONE_INFO_WF_2*/					new int[]{228,961,26,20},
    /*PHONE_INFO_WF_3*/					new int[]{256,961,26,20},
	/*PHONE_INFO_WF_4*/					new int[]{284,961,26,20},
    /*PHONE_INFO_WF_0*/					new int[]{312,961,26,20},
    /*PHONE_INFO_BAT_RED*/				new int[]{90,943,1,13},
    /*PHONE_INFO_BAT_GREEN*/			new int[]{122,943,1,13},
    /*PHONE_INFO_BAT_YELLOW*/			new int[]{154,943,1,13},
    /*PHONE_INFO_NUM_SML_0*/			new int[]{2,985,10,13},
    /*PHONE_INFO_NUM_SML_1*/			new int[]{14,985,10,13},
    /*PHONE_INFO_NUM_SML_2*/			new int[]{26,985,10,13},
    /*PHONE_INFO_NUM_SML_3*/			new int[]{38,985,10,13},
    /*PHONE_INFO_NUM_SML_4*/			new int[]{50,985,10,13},
    /*PHONE_INFO_NUM_SML_5*/			new int[]{62,985,10,13},
    /*PHONE_INFO_NUM_SML_6*/			new int[]{74,985,10,13},
    /*PHONE_INFO_NUM_SML_7*/			new int[]{86,985,10,13},
	/*PHONE_INFO_NUM_SML_8*/			new int[]{98,985,10,13},
	/*PHONE_INFO_NUM_SML_9*/			new int[]{110,985,10,13},
	/*PHONE_INFO_SML_COLON*/			new int[]{122,985,10,13},
	/*PHONE_INFO_SML_PERCENT*/			new int[]{134,985,10,13},
	
	/*PHONE_INFO_3G_S*/					new int[]{412,946,20,16},
	/*PHONE_INFO_WIFI_S*/				new int[]{434,946,20,16},
	/*PHONE_INFO_BT_0_S*/				new int[]{456,946,26,16},
	/*PHONE_INFO_BT_C_S*/				new int[]{576,946,9,16},
	/*PHONE_INFO_3G_1_S*/				new int[]{596,946,20,16},
	/*PHONE_INFO_3G_2_S*/				new int[]{618,946,20,16},
	/*PHONE_INFO_3G_3_S*/				new int[]{640,946,20,16},
	/*PHONE_INFO_3G_4_S*/				new int[]{662,946,20,16},
	/*PHONE_INFO_3G_0_S*/				new int[]{684,946,20,16},
	/*PHONE_INFO_NUM_0_S*/				new int[]{412,964,12,15},
	/*PHONE_INFO_NUM_1_S*/				new int[]{426,964,12,15},
	/*PHONE_INFO_NUM_2_S*/				new int[]{440,964,12,15},
	/*PHONE_INFO_NUM_3_S*/				new int[]{454,964,12,15},
	/*PHONE_INFO_NUM_4_S*/				new int[]{468,964,12,15},
	/*PHONE_INFO_NUM_5_S*/				new int[]{482,964,12,15},
	/*PHONE_INFO_NUM_6_S*/				new int[]{496,964,12,15},
	/*PHONE_INFO_NUM_7_S*/				new int[]{510,964,12,15},
	/*PHONE_INFO_NUM_8_S*/				new int[]{524,964,12,15},
	/*PHONE_INFO_NUM_9_S*/				new int[]{538,964,12,15},
	/*PHONE_INFO_COLON_S*/				new int[]{555,964,6,15},
	/*PHONE_INFO_WF_1_S*/				new int[]{566,964,22,16},
	/*PHONE_INFO_WF_2_S*/				new int[]{590,964,22,16},
	/*PHONE_INFO_WF_3_S*/				new int[]{614,964,22,16},
	/*PHONE_INFO_WF_4_S*/				new int[]{638,964,22,16},
	/*PHONE_INFO_WF_0_S*/				new int[]{662,964,22,16},
	/*PHONE_INFO_BAT_RED_S*/			new int[]{487,950,1,9},
	/*PHONE_INFO_BAT_GREEN_S*/			new int[]{515,950,1,9},
	/*PHONE_INFO_BAT_YELLOW_S*/			new int[]{542,950,1,9},
	/*PHONE_INFO_NUM_SML_0_S*/			new int[]{412,982,8,11},
	/*PHONE_INFO_NUM_SML_1_S*/			new int[]{422,982,8,11},
	/*PHONE_INFO_NUM_SML_2_S*/			new int[]{432,982,8,11},
	/*PHONE_INFO_NUM_SML_3_S*/			new int[]{442,982,8,11},
	/*PHONE_INFO_NUM_SML_4_S*/			new int[]{452,982,8,11},
	/*PHONE_INFO_NUM_SML_5_S*/			new int[]{462,982,8,11},
	/*PHONE_INFO_NUM_SML_6_S*/			new int[]{472,982,8,11},
	/*PHONE_INFO_NUM_SML_7_S*/			new int[]{482,982,8,11},
	/*PHONE_INFO_NUM_SML_8_S*/			new int[]{492,982,8,11},
	/*PHONE_INFO_NUM_SML_9_S*/			new int[]{502,982,8,11},
	/*PHONE_INFO_SML_COLON_S*/			new int[]{512,982,8,11},
	/*PHONE_INFO_SML_PERCENT_S*/		new int[]{522,982,8,11},
	
	/*MAINMENU_BUTTON*/					new int[]{304,985,67,27},
	/*MAINMENU_SHORTCUT_ON*/			new int[]{684,548,64,57},
	/*MAINMENU_SHORTCUT_ON_SEL*/		new int[]{750,548,64,57},
	
	/*MAINUI_WIDTH_BAR_LEFT*/			new int[]{428,690,54,13},
	/*MAINUI_WIDTH_BAR_CENTER*/			new int[]{485,690,12,13},
	/*MAINUI_WIDTH_BAR_RIGHT*/			new int[]{500,690,46,13},
	/*MAINUI_WIDTH_COL_BAR_G*/			new int[]{352,641,396,6},
	/*MAINUI_WIDTH_COL_BAR_R*/			new int[]{352,649,396,6},
	/*MAINUI_WIDTH_COL_BAR_Y*/			new int[]{352,657,396,6},
	/*MAINUI_HEIGHT_COL_BAR_G*/			new int[]{352,589,280,6},
	/*MAINUI_HEIGHT_COL_BAR_R*/  		new int[]{352,597,280,6},
	/*MAINUI_HEIGHT_COL_BAR_Y*/			new int[]{352,605,280,6},
	
	/*BOX_BUTTON_RECEIVE_SEL*/			new int[]{926,798,74,74},

	/*BUTTON_TRACKING_ON*/ 				new int[]{816,570,108,74},
	/*BUTTON_TRACKING_OFF*/				new int[]{816,646,108,74},
	/*TARGET_SELECT_CURSOR*/			new int[]{626,705,22,22},
	/*BUTTON_TARGET_SELECT_PARTY*/ 		new int[]{428,705,196,29},
	/*MAINUI_WIDTH_SKILL_BAR_LEFT*/ 	new int[]{548,690,54,13},
	
	/*BURST_TEXT_B*/					new int[]{0,1002,69,20},
	/*BURST_TEXT_R*/					new int[]{71,1002,69,20},
	/*BURST_PARTY_EFFECT*/				new int[]{708,944,44,44},	
	/*BURST_PARTY_TEXT_B*/				new int[]{142,1002,47,14},
	/*BURST_PARTY_TEXT_R*/				new int[]{191,1002,47,14},	
	/*MAINUI_WIDTH_BOSS_BAR_LEFT*/		new int[]{605,690,54,13},
	
	/*BOSS_PARTY_ICON*/					new int[]{266,985,36,31},
	/*TITLE_FRAME_BASE*/				new int[]{512,190,396,118},
	/*TITLE_FRAME_LINE_DOWN*/			new int[]{28,237,408,8},
	/*TITLE_FRAME_LINE_UP*/				new int[]{28,227,408,8},
	/*TITLE_FRAME_LINE_RIGHT*/			new int[]{1016,0,8,250},
	/*TITLE_FRAME_LINE_LEFT*/			new int[]{1006,0,8,250},
	/*TITMENU_CORP_LOGO*/				new int[]{712,442,160,16},
	
	/*CHRMAKE_BACK	*/					new int[]{802,370,110,62},
	/*CHRMAKE_NEXT*/					new int[]{914,370,110,62},
	/*BUTTON_DIARY_PLAY_JORNAL*/		new int[]{30,108,110,62},
	/*BUTTON_DIARY_CHARASEL*/			new int[]{142,108,110,62},
	/*CHRMAKE_DELETE*/					new int[]{0,0,0,0},
	/*CHRMAKE_DELETE_SEL*/				new int[]{0,0,0,0},
	
	/*CHRMAKE_FRAME_BASE*/				new int[]{28,28,456,140},
	/*CHRMAKE_FRAME_LINE_UP*/			new int[]{28,0,468,12},
	/*CHRMAKE_FRAME_LINE_DOWN*/			new int[]{28,14,468,12},
	/*CHRMAKE_FRAME_LINE_LEFT*/			new int[]{0,0,12,726},
	/*CHRMAKE_FRAME_LINE_RIGHT*/		new int[]{14,0,12,726},
	
	/*CHRMAKE_ROT_LEFT*/			new int[]{28,366,76,52},
	/*CHRMAKE_ROT_RIGHT*/			new int[]{106,366,76,52},
	
	/*CHRMAKE_FRAME_SCL_LEFT*/		new int[]{498,1,36,152},
	/*CHRMAKE_FRAME_SCL_RIGHT*/		new int[]{534,1,36,152},
	
	/*CHRMAKE_FRAME_SCL_LU*/		new int[]{570,224,20,22},
	/*CHRMAKE_FRAME_SCL_RU*/		new int[]{548,224,20,22},
	/*CHRMAKE_FRAME_SCL_LD*/		new int[]{592,224,20,22},
	/*CHRMAKE_FRAME_SCL_RD*/		new int[]{614,224,20,22},
	
	/*CHRMAKE_FRAME_MARK2_LU*/		new int[]{572,0,36,74},
	/*CHRMAKE_FRAME_MARK2_CU*/		new int[]{870,264,82,22},
	/*CHRMAKE_FRAME_MARK2_RU*/		new int[]{610,0,36,74},
	/*CHRMAKE_FRAME_MARK2_LD*/		new int[]{572,76,36,74},
	/*CHRMAKE_FRAME_MARK2_CD*/		new int[]{870,288,82,22	},
	/*CHRMAKE_FRAME_MARK2_RD*/		new int[]{610,76,36,74},
	
	/*CHRMAKE_INDEX_BASE*/		new int[]{214,248,210,52},
	/*CHRMAKE_INDEX_BASE_SEL*/		new int[]{426,248,210,52},
	/*CHRMAKE_INDEX_MARK_L*/		new int[]{572,156,34,34},
	/*CHRMAKE_INDEX_MARK_R*/		new int[]{534,156,34,34},
	
	/*TITLE_ICON_MYPAGE*/			new int[]{261,366,75,60},
	/*TITLE_ICON_SETTING*/			new int[]{338,366,75,60},
	/*BTN_GAMESTART*/				new int[]{28,430,226,68},
	/*BTN_CHARA_CREATE*/			new int[]{256,430,226,68},
	/*BTN_CHARA_RELOAD*/			new int[]{484,430,226,68},
	/*BTN_RECOMMEND_APP*/			new int[]{28,681,226,68},
	/*BTN_DATA_TRANSFER*/			new int[]{734,358,64,64},
	/*BTN_CHANGE_TO_DRAGONTOWER*/	new int[]{630,358,50,70},
	/*BTN_CHANGE_TO_ADVENTURE*/		new int[]{682,358,50,70},
	/*BTN_DELETE*/					new int[]{570,366,50,50},
	/*BTN_SERVER_SELECT*/			new int[]{648,22,290,56},
	/*BTN_INFORMATION*/				new int[]{492,366,75,60},
	
	/*FRAME_DECO_LU*/				new int[]{608,152,18,18},
	/*FRAME_DECO_RU*/				new int[]{628,152,18,18},
	/*FRAME_DECO_LD*/				new int[]{608,172,18,18},
	/*FRAME_DECO_RD*/				new int[]{628,172,18,18},

	/*ICON_GAMECENTER*/				new int[]{415,366,75,60},
	/*ACCESS_PCT_BAR*/				new int[]{712,498,200,6},

	/*PLAY_DIARY_TITLE*/			new int[]{454,304,86,60},
	/*PLAY_DIARY_CHARASEL*/			new int[]{542,304,86,60},
	/*PAD_RECOMMENDETION_ICON*/		new int[]{638,320,180,36},
	
	/*GAME_LINK_ICON*/				new int[]{184,366,75,60},
	/*SERVER_ACCESS_ICON_LIGHT*/	new int[]{882,228,40,20},
	/*SERVER_ACCESS_ICON_HEAVY*/	new int[]{924,228,40,20},
	/*SERVER_OPTIMUS_BASE*/			new int[]{648,80,242,46},
	/*SERVER_OPTIMUS_ICON*/			new int[]{892,80,74,26},

	/*CHARASEL_NAME_BASE_BLACK*/	new int[]{648,128,282,48},
	/*CHARASEL_NAME_BASE_RED*/		new int[]{648,178,282,48},
	/*CHARASEL_SERVER_NAME_BASE*/	new int[]{640,228,240,34},
	/*CHARASEL_SERVER_NAME_FRAME_TL*/	new int[]{932,128,12,12},
	/*CHARASEL_SERVER_NAME_FRAME_TC*/	new int[]{946,128,12,12},
	/*CHARASEL_SERVER_NAME_FRAME_TR*/	new int[]{960,128,12,12},
	/*CHARASEL_SERVER_NAME_FRAME_CL*/	new int[]{932,142,12,12},
	/*CHARASEL_SERVER_NAME_FRAME_CC*/	new int[]{946,142,12,12},
	/*CHARASEL_SERVER_NAME_FRAME_CR*/	new int[]{960,142,12,12},
	/*CHARASEL_SERVER_NAME_FRAME_BL*/	new int[]{932,156,12,12},
	/*CHARASEL_SERVER_NAME_FRAME_BC*/	new int[]{946,156,12,12},
	/*CHARASEL_SERVER_NAME_FRAME_BR*/	new int[]{960,156,12,12},
	/*CHARASEL_AREA_NAME_BASE*/		new int[]{822,340,154,28},

	/*CHARAMAKE_BUTTON_BASE*/		new int[]{639,264,228,54},
	/*CHARAMAKE_TITLE_BASE*/		new int[]{998,0,4,48},
	/*CHARAMAKE_STEP_BASE*/			new int[]{30,310,374,42},
	/*CHARAMAKE_STEP_NUMBER_BLUE_1*/	new int[]{648,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_BLUE_2*/	new int[]{668,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_BLUE_3*/	new int[]{688,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_BLUE_4*/	new int[]{708,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_BLUE_5*/	new int[]{728,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_BLUE_6*/	new int[]{748,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_BLUE_7*/	new int[]{768,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_YELLOW_1*/	new int[]{788,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_YELLOW_2*/	new int[]{808,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_YELLOW_3*/	new int[]{828,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_YELLOW_4*/	new int[]{848,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_YELLOW_5*/	new int[]{868,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_YELLOW_6*/	new int[]{888,0,18,20},
	/*CHARAMAKE_STEP_NUMBER_YELLOW_7*/	new int[]{908,0,18,20},
	/*BASE_EXP_BAR*/				new int[]{28,28,330,13},
	/*STATUS_UP_S*/					new int[]{92,58,14,24},
	/*STATUS_UP_T*/					new int[]{108,58,14,24},
	/*STATUS_UP_A*/					new int[]{124,58,14,24},
	/*STATUS_UP_SMALL_U*/			new int[]{140,58,14,24},
	/*STATUS_UP_SMALL_S*/			new int[]{156,58,14,24},
	/*STATUS_UP_U*/					new int[]{172,58,16,24},
	/*STATUS_UP_P*/					new int[]{190,58,16,24},
	/*STATUS_UP_EFFECT1*/			new int[]{28,58,38,42},
	/*STATUS_UP_EFFECT2*/			new int[]{68,58,22,24},
	/*STATUS_UP_EFFECT3*/			new int[]{68,84,16,20},
	/*STATUS_UP_BAR_LEFT*/			new int[]{86,84,18,18},
	/*STATUS_UP_BAR_CENTER*/		new int[]{104,84,5,18},
	/*STATUS_UP_BAR_RIGHT*/			new int[]{109,84,18,18},
	/*STATUS_UP_NEXT*/				new int[]{129,84,42,18},
	/*STATUS_UP_CURSOR*/			new int[]{173,84,18,18},
	/*BASE_EXP_BAR2*/				new int[]{28,43,330,13},
	/*SUBWIN_TITLE_TRADE*/			new int[]{28,248,142,42},
	
	/*AU_GUIDANCE_BUTTON*/			new int[]{28,751,186,42},
	/*AU_GUIDANCE_MARK*/			new int[]{28,795,89,24},
	/*EQUIP_PARTS_RING*/			new int[]{256,681,142,42},
	/*SHORTCUT_INFO_RIGHT*/			new int[]{444,108,16,74},
	/*SHORTCUT_INFO_CENTER*/		new int[]{428,108,16,74},
	/*SHORTCUT_INFO_LEFT*/			new int[]{412,108,16,74},
	/*SUBWIN_TITLE_POTENTIAL*/		new int[]{256,725,142,42},
	/*CHARA_STATUS_BG1*/			new int[]{1,222,166,43},
	/*CHARA_STATUS_BG2*/			new int[]{171,222,166,43},
	/*MAIN_AUTOSKILL*/				new int[]{477,151,136,148},
	/*MAIN_ELEM_BURST1*/			new int[]{615,1,136,148},
	/*MAIN_ELEM_BURST2*/			new int[]{753,1,136,148},
	/*MAIN_SKILL_BURST*/			new int[]{339,151,32,32},
	/*MAIN_AUTOSKILL_SEL*/			new int[]{615,151,136,148},
	/*MAIN_ELEM_BURST_SEL*/			new int[]{753,151,136,148},
	/*MAIN_ACTION*/					new int[]{339,1,136,148},
	/*MAIN_ACTION_SEL*/				new int[]{477,1,136,148},
	
	/*CHAT_BUTTON_ALL_SEL*/			new int[]{891,1,120,56},
	/*CHAT_BUTTON_ALL*/				new int[]{891,59,120,56},
	/*CHAT_BUTTON_PARTY_SEL*/		new int[]{891,117,120,56},
	/*CHAT_BUTTON_PARTY*/			new int[]{891,175,120,56},
	/*CHAT_BUTTON_PARTY_NG*/		new int[]{891,233,120,56},
	
	/*SNAPSHOT_FRAME_LU*/			new int[]{1,267,154,122},
	/*SNAPSHOT_FRAME_RU*/			new int[]{157,267,154,122},
	/*SNAPSHOT_FRAME_LEFT*/			new int[]{313,267,39,154},
	/*SNAPSHOT_FRAME_RIGHT*/		new int[]{354,267,39,154},
	/*SNAPSHOT_FRAME_LD*/			new int[]{1,391,63,62},
	/*SNAPSHOT_FRAME_DOWN_URL*/		new int[]{112,413,134,40},
	/*SNAPSHOT_FRAME_RD*/			new int[]{248,391,63,62},
	/*SNAPSHOT_FRAME_CU*/			new int[]{1,455,172,40},
	/*SNAPSHOT_FRAME_CD*/			new int[]{175,455,110,40},
	/*SNAPSHOT_LOGO*/				new int[]{313,423,189,73},
	
	/*FINGER_ICON*/					new int[]{563,301,120,110},
	/*TUTORIAL_IMAGE_00*/			new int[]{843,741,180,88},
	/*REGIST_ITEM*/					new int[]{685,301,338,34},
	/*REGIST_MONSTER*/				new int[]{504,420,369,34},
	/*COMPLETE_MONSTER*/			new int[]{504,456,405,55},
	/*EFFECT_QUEST_TARGET*/			new int[]{685,337,338,34},
	/*EFFECT_QUEST_CLEAR*/			new int[]{685,373,230,34},
	/*TOUCH_CIRCLE*/				new int[]{959,446,66,66},
	
	/*CHATMODE_TEXT*/				new int[]{624,844,344,60},
	/*CHATMODE_BASE_U*/				new int[]{0,776,470,7},
	/*CHATMODE_BASE_CENTER*/		new int[]{0,785,470,88},
	/*CHATMODE_BASE_D*/				new int[]{0,875,470,124},
	/*CHATMODE_SCROLL_FU*/			new int[]{177,580,24,11},
	/*CHATMODE_SCROLL_FC*/			new int[]{177,593,24,77},
	/*CHATMODE_SCROLL_FD*/			new int[]{177,672,24,11},
	/*CHATMODE_SCROLL_BU*/			new int[]{249,660,10,6},
	/*CHATMODE_SCROLL_BC*/			new int[]{249,668,10,27},
	/*CHATMODE_SCROLL_BD*/			new int[]{249,697,10,6},
	/*CHATMODE_NEWS*/				new int[]{203,660,44,44},
	/*CHATMODE_CLOSE*/				new int[]{261,660,34,34},
	/*CHATMODE_CURSOR_U*/			new int[]{381,512,46,28},
	/*CHATMODE_CURSOR_D*/			new int[]{381,542,46,28},
	/*CHATMODE_EMOTION*/			new int[]{426,580,61,61},
	/*CHATMODE_FIXED*/				new int[]{363,580,61,61},
	/*CHATMODE_FILTER_MARKR*/		new int[]{456,554,25,21},
	/*CHATMODE_FILTER_MARKL*/		new int[]{429,554,25,21},
	/*CHATMODE_FILTER_ON*/			new int[]{177,512,66,66},
	/*CHATMODE_FILTER_OFF*/			new int[]{245,512,66,66},
	/*CHATMODE_FILTER_NG*/			new int[]{313,512,66,66},
	/*CHATMODE_SEND_BASE*/			new int[]{0,512,175,200},
	/*CHATMODE_DELETE*/				new int[]{429,512,62,40},
	/*CHATMODE_SEND_ICON_S*/		new int[]{203,580,78,78},
	/*CHATMODE_SEND_ICON*/			new int[]{283,580,78,78},
	/*CHATMODE_MSG_NEAR*/			new int[]{346,669,80,34},
	/*CHATMODE_MSG_ALL*/			new int[]{346,704,80,34},
	/*CHATMODE_MSG_PT*/				new int[]{346,740,80,34},
	
	/*STATUS_DEGREE_WINDOW*/		new int[]{702,919,199,61},
	/*STATUS_DEGREE_NAME*/			new int[]{954,1000,46,24},
	
	/*MENU_LOCK_ICON*/				new int[]{903,919,38,48},
	/*MENU_NAVI_CURSOR*/			new int[]{917,373,70,70},
	/*MAIN_SKILL_ICON*/				new int[]{873,513,74,74},
	
	/*INVITE_AND_NEXT_NORMAL*/		new int[]{0,512,178,178},
	/*INVITE_AND_NEXT_PUSH*/		new int[]{180,512,178,178},
	/*PEPUP_AND_NEXT_NORMAL*/		new int[]{360,512,178,178},
	/*PEPUP_AND_NEXT_PUSH*/			new int[]{540,512,178,178},
	/*GREETING_NEXT_NORMAL*/		new int[]{0,692,154,154},
	/*GREETING_NEXT_LIGHT*/			new int[]{156,692,154,154},
	/*GREETING_NEXT_PUSH*/			new int[]{312,692,154,154},
	/*GREETING_NEXT_DISABLE*/		new int[]{468,692,155,126},
	
	/*LETTER*/						new int[]{720,512,155,126},
	/*GREETING_NICKNAME_BOARD*/		new int[]{482,982,434,42},
	/*GREETING_BOARD*/				new int[]{0,977,480,47},
	/*INVITE_BOARD*/				new int[]{0,928,480,47},
	/*COMMENT_BOARD*/				new int[]{401,675,470,61},
	/*KIRA_KIRA*/					new int[]{918,976,34,48},
	/*AVATAR_FRAME*/				new int[]{751,513,120,160},
	/*THUMBNAIL_NOIMAGE*/			new int[]{458,301,60,70},
	
	
	/*BUTTON_JOB_CHANGE*/			new int[]{472,830,74,74},
	/*BUTTON_DELIVERY_USE*/			new int[]{482,906,108,74},
	/*ICON_DELIVERY_MARK*/			new int[]{943,919,48,48},
	
	/*TITLE_ICON_DATA*/				new int[]{951,951,72,72},
	/*MAIN_ITEM_ICON*/				new int[]{949,513,74,74},
	
	/*THUMBNAIL_EQUIP*/				new int[]{396,301,60,70},
	
	/*BOSS_WIN_FONT_IMAGE00*/		new int[]{509,513,240,63},
	/*BOSS_WIN_FONT_IMAGE01*/		new int[]{509,578,240,63},
	/*BOSS_WIN_FONT_IMAGE02*/		new int[]{401,738,186,47},
	/*BOSS_WIN_FONT_IMAGE03*/		new int[]{589,738,109,49},
	/*BOSS_WIN_FONT_IMAGE04*/		new int[]{700,738,109,49},
	/*BOSS_WIN_FONT_IMAGE05*/		new int[]{700,789,109,49},
	
	/*CHRMAKE_ARROW_UP*/			new int[]{397,151,78,56},
	/*CHRMAKE_ARROW_UP_SEL*/		new int[]{429,513,78,56},
	/*CHRMAKE_ARROW_DOWN*/			new int[]{397,209,78,56},
	/*CHRMAKE_ARROW_DOWN_SEL*/		new int[]{429,571,78,56},
	
	/*EQUIP_FRAME*/					new int[]{0,0,310,84},
	
	/*BTN_CREATE_ACCOUNT_LEFT*/		new int[]{0,94,24,50},
	/*BTN_CREATE_ACCOUNT_CENTER*/	new int[]{26,94,6,50},
	/*BTN_CREATE_ACCOUNT_RIGHT*/	new int[]{34,94,24,50},
	/*BTN_CREATE_ACCOUNT_LEFT_PUSH*/new int[]{60,94,24,50},
	/*BTN_CREATE_ACCOUNT_CENTER_PUSH*/new int[]{86,94,6,50},
	/*BTN_CREATE_ACCOUNT_RIGHT_PUSH*/new int[]{94,94,24,50},
	/*BTN_BOL_MARK*/				new int[]{134,86,28,28},
	/*BTN_BOL_MARK_PUSH*/			new int[]{134,116,28,28},
	
	/*AGREEMENT_FRAME_LEFT_TOP*/	new int[]{164,86,18,18},
	/*AGREEMENT_FRAME_LEFT_CENTER*/	new int[]{164,106,18,18},
	/*AGREEMENT_FRAME_LEFT_BOTTOM*/	new int[]{164,126,18,18},
	/*AGREEMENT_FRAME_CENTER_TOP*/	new int[]{184,86,18,18},
	/*AGREEMENT_FRAME_CENTER*/		new int[]{184,106,18,18},
	/*AGREEMENT_FRAME_CENTER_BOTTOM*/new int[]{184,126,18,18},
	/*AGREEMENT_FRAME_RIGHT_TOP*/	new int[]{204,86,18,18},
	/*AGREEMENT_FRAME_RIGHT_CENTER*/	new int[]{204,106,18,18},
	/*AGREEMENT_FRAME_RIGHT_BOTTOM*/new int[]{204,126,18,18},
	
	
	/*BTN_FORGET_ID*/		new int[]{0,146,224,36},
	/*BTN_FORGET_ID_PUSH*/	new int[]{0,184,224,36},
	
	/*SHORTCUT_CH_BUTTON*/	new int[]{548,830,74,74},
	/*SHORTCUT_CH_NUM_0*/	new int[]{0,225,30,36},
	/*SHORTCUT_CH_NUM_1*/	new int[]{32,225,30,36},
	
	/*SHORTCUT_CH_NUM_2*/	new int[]{64,225,30,36},
	/*SHORTCUT_CH_NUM_3*/	new int[]{96,225,30,36},
	/*SHORTCUT_CH_NUM_4*/	new int[]{128,225,30,36},
	
	/*SHORTCUT_CH_NUM_5*/	new int[]{160,225,30,36},
	/*SHORTCUT_CH_NUM_6*/	new int[]{192,225,30,36},
	/*SHORTCUT_CH_NUM_7*/	new int[]{224,225,30,36},
	
	/*SHORTCUT_CH_NUM_8*/	new int[]{256,225,30,36},
	/*SHORTCUT_CH_NUM_9*/	new int[]{288,225,30,36},
	
	/*BASE_WORLD_MAP*/		new int[]{0,512,356,400},
	/*WORLD_MAP_MARK_ON*/	new int[]{358,858,94,26},
	/*WORLD_MAP_MARK_OFF*/	new int[]{358,886,94,26},
	/*WORLD_MAP_INFO_BUTTON*/	new int[]{358,631,142,42},
	/*WORLD_MAP_PLAYER_MARK*/	new int[]{358,828,20,28},
	
	/*QUEST_WARP_RECEIVE*/		new int[]{873,589,74,74},
	/*QUEST_WARP_COMPLETE*/		new int[]{949,589,74,74},
	/*QUEST_WARP_INVALID*/		new int[]{873,665,74,74},
	/*QUEST_NAVI_ICON*/			new int[]{949,665,70,70},
	
	/*APPFOOTER_BG*/			new int[]{984,0,16,96},
	/*APPFOOTER_ERROR*/			new int[]{0,0,80,80},
	
	/*APPFOOTER_ADV*/			new int[]{82,0,80,80},
	/*APPFOOTER_FRIEND*/		new int[]{164,0,80,80},
	/*APPFOOTER_SHOP*/			new int[]{246,0,80,80},
	/*APPFOOTER_GACHA*/			new int[]{328,0,80,80},
	/*APPFOOTER_COLLECTION*/	new int[]{410,0,80,80},
	/*APPFOOTER_ETC*/			new int[]{492,0,80,80},
	/*APPFOOTER_CONNECT*/		new int[]{574,0,80,80},
	/*APPFOOTER_EVENT*/			new int[]{656,0,80,80},
	
	/*APPFOOTER_ERROR_PUSHED*/		new int[]{0,82,80,80},
	/*APPFOOTER_ADV_PUSHED*/		new int[]{82,82,80,80},
	/*APPFOOTER_FRIEND_PUSHED*/		new int[]{164,82,80,80},
	/*APPFOOTER_SHOP_PUSHED*/		new int[]{246,82,80,80},
	/*APPFOOTER_GACHA_PUSHED*/		new int[]{328,82,80,80},
	/*APPFOOTER_COLLECTION_PUSHED*/	new int[]{410,82,80,80},
	/*APPFOOTER_ETC_PUSHED*/		new int[]{492,82,80,80},
	/*APPFOOTER_CONNECT_PUSHED*/	new int[]{574,82,80,80},
	/*APPFOOTER_EVENT_PUSHED*/		new int[]{656,82,80,80},
	
	/*APPFOOTER_ERROR_INV*/			new int[]{0,164,80,80},
	/*APPFOOTER_ADV_INV*/			new int[]{82,164,80,80},
	/*APPFOOTER_FRIEND_INV*/		new int[]{164,164,80,80},
	/*APPFOOTER_SHOP_INV*/			new int[]{246,164,80,80},
	/*APPFOOTER_GACHA_INV*/			new int[]{328,164,80,80},
	/*APPFOOTER_COLLECTION_INV*/	new int[]{410,164,80,80},
	/*APPFOOTER_ETC_INV*/			new int[]{492,164,80,80},
	/*APPFOOTER_CONNECT_INV*/		new int[]{574,164,80,80},
	/*APPFOOTER_EVENT_INV*/			new int[]{656,164,80,80},
	
	//Sub3
	/*BOSS_POP_MSG1*/				new int[]{0,0,376,132},
	/*BOSS_POP_MSG2*/				new int[]{0,134,376,132},
	/*BOSS_POP_WARNING*/			new int[]{560,40,134,22},
	/*BOSS_BATTLE_START*/			new int[]{0,268,376,74},
	/*BOSS_BATTLE_START_LIGHT*/		new int[]{0,344,376,74},
	/*BOSS_DECORATION_LINE*/		new int[]{696,50,180,12},
	/*BOSS_RESULT_WIN*/				new int[]{424,16,90,37},
	/*BOSS_RESULT_LOSE*/			new int[]{378,76,180,74},
	/*BOSS_RESULT_DRAW*/			new int[]{378,152,180,74},
	/*BOSS_BATTLE_MARK*/			new int[]{378,228,166,114},
	/*BOSS_TIMER_WINDOW*/			new int[]{750,0,124,46},
	
	/*BOSS_WHITE_NUM_0*/			new int[]{560,0,16,18},
	/*BOSS_WHITE_NUM_1*/			new int[]{578,0,16,18},
	/*BOSS_WHITE_NUM_2*/			new int[]{596,0,16,18},
	/*BOSS_WHITE_NUM_3*/			new int[]{614,0,16,18},
	/*BOSS_WHITE_NUM_4*/			new int[]{632,0,16,18},
	/*BOSS_WHITE_NUM_5*/			new int[]{650,0,16,18},
	/*BOSS_WHITE_NUM_6*/			new int[]{668,0,16,18},
	/*BOSS_WHITE_NUM_7*/			new int[]{686,0,16,18},
	/*BOSS_WHITE_NUM_8*/			new int[]{704,0,16,18},
	/*BOSS_WHITE_NUM_9*/			new int[]{722,0,16,18},
	/*BOSS_WHITE_COLON*/			new int[]{740,0,8,18},
	/*BOSS_RED_NUM_0*/				new int[]{560,20,16,18},
	/*BOSS_RED_NUM_1*/				new int[]{578,20,16,18},
	/*BOSS_RED_NUM_2*/				new int[]{596,20,16,18},
	/*BOSS_RED_NUM_3*/				new int[]{614,20,16,18},
	/*BOSS_RED_NUM_4*/				new int[]{632,20,16,18},
	/*BOSS_RED_NUM_5*/				new int[]{650,20,16,18},
	/*BOSS_RED_NUM_6*/				new int[]{668,20,16,18},
	/*BOSS_RED_NUM_7*/				new int[]{686,20,16,18},
	/*BOSS_RED_NUM_8*/				new int[]{704,20,16,18},
	/*BOSS_RED_NUM_9*/				new int[]{722,20,16,18},
	/*BOSS_RED_COLON*/				new int[]{740,20,8,18},
	/*BOSS_POP_MSG_A*/				new int[]{560,64,84,32},
	/*BOSS_POP_MSG_B*/				new int[]{646,64,30,32},
	/*BOSS_POP_MSG_C*/				new int[]{678,64,42,32},
	/*BOSS_POP_MSG_D*/				new int[]{722,64,58,32},
	/*BOSS_POP_MSG_E*/				new int[]{782,64,50,32},
	/*BOSS_POP_IMG*/				new int[]{560,98,330,46},
	/*BOSS_DROP_BASE_IMG*/			new int[]{546,228,384,20},
	/*BOSS_DROP_GET_ROND*/			new int[]{546,250,144,26},
	/*BOSS_DROP_GET_EXP*/			new int[]{546,278,144,26},
	/*BOSS_DROP_GET_ITEM*/			new int[]{546,306,144,26},
	/*BOSS_DROP_ROND*/				new int[]{692,250,62,26},
	/*BOSS_DROP_EXP*/				new int[]{692,278,62,26},
	/*BOSS_DROP_NUM_0*/				new int[]{756,250,24,26},
	/*BOSS_DROP_NUM_1*/				new int[]{782,250,24,26},
	/*BOSS_DROP_NUM_2*/				new int[]{808,250,24,26},
	/*BOSS_DROP_NUM_3*/				new int[]{834,250,24,26},
	/*BOSS_DROP_NUM_4*/				new int[]{860,250,24,26},
	/*BOSS_DROP_NUM_5*/				new int[]{886,250,24,26},
	/*BOSS_DROP_NUM_6*/				new int[]{912,250,24,26},
	/*BOSS_DROP_NUM_7*/				new int[]{938,250,24,26},
	/*BOSS_DROP_NUM_8*/				new int[]{964,250,24,26},
	/*BOSS_DROP_NUM_9*/				new int[]{990,250,24,26},
	/*DISCIPLINE_PERCENT_SMALL*/	new int[]{938,278,24,26},
	/*WAR_TIMER_WINDOW*/			new int[]{320,514,124,46},
	
	/*BUTTON_DIVINE*/	new int[]{110,826,108,74},
	/*BUTTON_BOOK_RESET		*/	new int[]{330,826,108,74},
	
	/*ALL_CHAT_ICON*/	new int[]{336,776,110,48},
	/*PARTY_CHAT_ICON*/	new int[]{478,718,110,48},
	/*CHANGE_CHAT_ICON*/	new int[]{892,96,48,48},
	/*CHANGE_LOG_ICON*/	new int[]{692,146,48,48},
	/*CHANGE_LOG_ICON_SEL*/	new int[]{742,146,48,48},
	/*TELL_CHAT_ICON*/	new int[]{0,776,110,48},
	/*GL_CHAT_ICON*/	new int[]{112,776,110,48},
	/*NEAR_CHAT_ICON*/	new int[]{224,776,110,48},
	
	/*BUTTON_NORMAL_HAMMER*/		new int[]{0,420,318,92},
	/*BUTTON_SILVER_HAMMER*/	new int[]{320,420,318,92},
	/*BUTTON_GOLDEN_HAMMER*/	new int[]{0,514,318,92},
	/*BUTTON_GOLDEN_HAMMER_BUY*/	new int[]{692,556,234,78},
	
	/*EFFECT_LEVEL_UP*/	new int[]{0,608,272,48},
	/*ITEM_NAME_WINDOW*/	new int[]{640,420,384,38},
	/*BAR_BASE_WINDOW*/	new int[]{640,460,326,46},
	/*BAR_LEVEL_UP_COLOR*/	new int[]{669,518,267,22},
	
	/*FONT_IMAGE_TOUCH_SCREEN*/	new int[]{819,344,198,34},
	
	/*DISCIPLINE_NUM_0*/	new int[]{274,608,36,48},
	/*DISCIPLINE_NUM_1*/	new int[]{312,608,36,48},
	/*DISCIPLINE_NUM_2*/	new int[]{350,608,36,48},
	/*DISCIPLINE_NUM_3*/	new int[]{388,608,36,48},
	/*DISCIPLINE_NUM_4*/	new int[]{426,608,36,48},
	/*DISCIPLINE_NUM_5*/	new int[]{464,608,36,48},
	/*DISCIPLINE_NUM_6*/	new int[]{502,608,36,48},
	/*DISCIPLINE_NUM_7*/	new int[]{540,608,36,48},
	/*DISCIPLINE_NUM_8*/	new int[]{578,608,36,48},
	/*DISCIPLINE_NUM_9*/	new int[]{616,608,36,48},

	/*DISCIPLINE_PERCENT_BIG*/	new int[]{654,608,36,48},
	
	/*FONT_IMAGE_GREAT_SUCCESS*/	new int[]{0,658,218,58},
	/*FONT_IMAGE_SUCCESS*/	new int[]{220,658,180,58},
	/*FONT_IMAGE_FAILURE*/	new int[]{402,658,160,58},
	/*MYTHRIL_STONE*/	new int[]{878,0,86,86},
	
	/*LEVEL_UP_ARROW_1*/	new int[]{932,208,28,40},
	/*LEVEL_UP_ARROW_2*/	new int[]{962,208,28,40},
	/*LEVEL_UP_ARROW_3*/	new int[]{992,208,28,40},
	
	/*SHORTCUT_REGISTER_BASE_WINDOW*/	new int[]{570,538,68,68},
	/*SHORTCUT_NUM_1*/	new int[]{706,542,36,36},
	/*SHORTCUT_NUM_2*/	new int[]{744,542,36,36},
	/*SHORTCUT_NUM_3*/	new int[]{782,542,36,36},
	/*SHORTCUT_NUM_4*/	new int[]{820,542,36,36},
	/*SHORTCUT_NUM_5*/	new int[]{858,542,36,36},
	/*SHORTCUT_NUM_6*/	new int[]{896,542,36,36},
	/*SHORTCUT_NUM_7*/	new int[]{934,542,36,36},
	/*SHORTCUT_NUM_8*/	new int[]{972,542,36,36},
	/*SHORTCUT_SELECT_WINDOW*/	new int[]{642,678,382,146},
	/*SHORTCUT_SELECT_BUTTON*/	new int[]{510,538,58,58},
	/*SHORTCUT_REGISTER_BASE*/	new int[]{0,718,56,56},
	/*SHORTCUT_FONT_REGISTER*/	new int[]{58,718,56,56},
	/*SHORTCUT_FONT_REGISTER_SEL*/	new int[]{116,718,56,56},
	/*SHORTCUT_REGISTER_NUM_1*/	new int[]{174,718,36,36},
	/*SHORTCUT_REGISTER_NUM_2*/	new int[]{212,718,36,36},
	/*SHORTCUT_REGISTER_NUM_3*/	new int[]{250,718,36,36},
	/*SHORTCUT_REGISTER_NUM_4*/	new int[]{288,718,36,36},
	/*SHORTCUT_REGISTER_NUM_5*/	new int[]{326,718,36,36},
	/*SHORTCUT_REGISTER_NUM_6*/	new int[]{364,718,36,36},
	/*SHORTCUT_REGISTER_NUM_7*/	new int[]{402,718,36,36},
	/*SHORTCUT_REGISTER_NUM_8*/	new int[]{440,718,36,36},
	/*SHORTCUT_CURSOR*/	new int[]{446,514,42,42},
	/*SHORTCUT_CURSOR_UP*/	new int[]{560,146,64,64},
	/*SHORTCUT_CURSOR_DOWN*/	new int[]{626,146,64,64},
	/*SHORTCUT_DRAG_CURSOR*/	new int[]{819,380,36,36},
	/*SHORTCUT_DRAG_BASE*/	new int[]{0,826,350,132},
	/*SHORTCUT_MARK_BATU*/	new int[]{968,460,44,44},

	/*SHORTCUT_CH_REGISTER_BASE*/	new int[]{948,630,76,46},
	/*SHORTCUT_CH_REGISTER_NUM_0*/	new int[]{378,344,30,36},
	/*SHORTCUT_CH_REGISTER_NUM_1*/	new int[]{410,344,30,36},
	/*SHORTCUT_CH_REGISTER_NUM_2*/	new int[]{442,344,30,36},
	/*SHORTCUT_CH_REGISTER_NUM_3*/	new int[]{474,344,30,36},
	/*SHORTCUT_CH_REGISTER_NUM_4*/	new int[]{506,344,30,36},
	/*SHORTCUT_CH_REGISTER_NUM_5*/	new int[]{538,344,30,36},
	/*SHORTCUT_CH_REGISTER_NUM_6*/	new int[]{570,344,30,36},
	/*SHORTCUT_CH_REGISTER_NUM_7*/	new int[]{602,344,30,36},
	/*SHORTCUT_CH_REGISTER_NUM_8*/	new int[]{634,344,30,36},
	/*SHORTCUT_CH_REGISTER_NUM_9*/	new int[]{666,344,30,36},
	/*SHORTCUT_REGIST_NUM_0*/	new int[]{692,306,22,24},
	/*SHORTCUT_REGIST_NUM_1*/	new int[]{716,306,22,24},
	/*SHORTCUT_REGIST_NUM_2*/	new int[]{740,306,22,24},
	/*SHORTCUT_REGIST_NUM_3*/	new int[]{764,306,22,24},
	/*SHORTCUT_REGIST_NUM_4*/	new int[]{788,306,22,24},
	/*SHORTCUT_REGIST_NUM_5*/	new int[]{812,306,22,24},
	/*SHORTCUT_REGIST_NUM_6*/	new int[]{836,306,22,24},
	/*SHORTCUT_REGIST_NUM_7*/	new int[]{860,306,22,24},
	/*SHORTCUT_REGIST_NUM_8*/	new int[]{884,306,22,24},
	/*SHORTCUT_REGIST_NUM_9*/	new int[]{908,306,22,24},
	/*SHORTCUT_REGISTER_HYPHEN*/	new int[]{756,280,22,24},

	/*SKILL_CASTING_BAR_0*/	new int[]{378,382,120,5},
	/*SKILL_CASTING_BAR_1*/	new int[]{378,389,120,5},
	/*SKILL_CASTING_BAR_2*/	new int[]{378,396,120,5},
	/*SKILL_CASTING_BAR_3*/	new int[]{378,403,120,5},
	/*SKILL_CASTING_BAR_4*/	new int[]{378,410,120,5},
	
	/*BUTTON_COMP*/	new int[]{0,826,108,74},
	/*BUTTON_COMP_RELEASE*/	new int[]{220,826,108,74},
	
	/*LOG_FRAME_BLUE_LT*/	new int[]{236,952,12,12},
	/*LOG_FRAME_BLUE_CT*/	new int[]{251,952,12,12},
	/*LOG_FRAME_BLUE_RT*/	new int[]{266,952,12,12},
	/*LOG_FRAME_BLUE_L*/	new int[]{236,967,12,12},
	/*LOG_FRAME_BLUE_C*/	new int[]{251,967,12,12},
	/*LOG_FRAME_BLUE_R*/	new int[]{266,967,12,12},
	/*LOG_FRAME_BLUE_LB*/	new int[]{236,982,12,12},
	/*LOG_FRAME_BLUE_CB*/	new int[]{251,982,12,12},
	/*LOG_FRAME_BLUE_RB*/	new int[]{266,982,12,12},
	
	/*LOG_FRAME_RED_LT	*/	new int[]{0,902,38,38},
	/*LOG_FRAME_RED_CT	*/	new int[]{40,902,38,38},
	/*LOG_FRAME_RED_RT	*/	new int[]{80,902,38,38},
	/*LOG_FRAME_RED_L	*/	new int[]{0,942,38,38},
	/*LOG_FRAME_RED_C	*/	new int[]{40,942,38,38},
	/*LOG_FRAME_RED_R	*/	new int[]{80,942,38,38},
	/*LOG_FRAME_RED_LB	*/	new int[]{0,982,38,38},
	/*LOG_FRAME_RED_CB	*/	new int[]{40,982,38,38},
	/*LOG_FRAME_RED_RB	*/	new int[]{80,982,38,38},
	
	/*LOG_MENU_FRAME_LT*/	new int[]{280,952,12,12},
	/*LOG_MENU_FRAME_CT*/	new int[]{295,952,12,12},
	/*LOG_MENU_FRAME_RT*/	new int[]{310,952,12,12},
	/*LOG_MENU_FRAME_L	*/	new int[]{280,967,12,12},
	/*LOG_MENU_FRAME_C	*/	new int[]{295,967,12,12},
	/*LOG_MENU_FRAME_R	*/	new int[]{310,967,12,12},
	/*LOG_MENU_FRAME_LB	*/	new int[]{280,982,12,12},
	/*LOG_MENU_FRAME_CB	*/	new int[]{295,982,12,12},
	/*LOG_MENU_FRAME_RB	*/	new int[]{310,982,12,12},
	
	/*BALLOON_RED_LT*/		new int[]{120,952,16,24},
	/*BALLOON_RED_CT*/		new int[]{138,952,4,24},
	/*BALLOON_RED_RT*/		new int[]{144,952,32,24},
	/*BALLOON_RED_L	*/		new int[]{120,978,16,4},
	/*BALLOON_RED_C	*/		new int[]{138,978,4,4},
	/*BALLOON_RED_R	*/		new int[]{144,978,32,4},
	/*BALLOON_RED_LB*/		new int[]{120,984,16,24},
	/*BALLOON_RED_CB*/		new int[]{138,984,4,24},
	/*BALLOON_RED_RB*/		new int[]{144,984,32,24},
	
	/*BALLOON_BLUE_LT*/		new int[]{178,952,32,24},
	/*BALLOON_BLUE_CT*/		new int[]{212,952,4,24},
	/*BALLOON_BLUE_RT*/		new int[]{218,952,16,24},
	/*BALLOON_BLUE_L*/		new int[]{178,978,32,4},
	/*BALLOON_BLUE_C*/		new int[]{212,978,4,4},
	/*BALLOON_BLUE_R*/		new int[]{218,978,16,4},
	/*BALLOON_BLUE_LB*/		new int[]{178,984,32,24},
	/*BALLOON_BLUE_CB*/		new int[]{212,984,4,24},
	/*BALLOON_BLUE_RB*/		new int[]{218,984,16,24},
	
	/*LOG_SCROLLBAR_T*/		new int[]{320,902,24,18},
	/*LOG_SCROLLBAR_C*/		new int[]{320,922,24,4},
	/*LOG_SCROLLBAR_B*/		new int[]{320,928,24,18},
	
	/*BUTTON_LOG_CLOSE*/		new int[]{120,902,48,48},
	/*BUTTON_LOG_CLOSE_SEL*/	new int[]{170,902,48,48},
	/*BUTTON_LOG_CONFIG*/		new int[]{220,902,48,48},
	/*BUTTON_LOG_CONFIG_SEL*/	new int[]{270,902,48,48},
	
	/*LOG_TITLE_LINE_L*/	new int[]{120,1018,120,2},
	/*LOG_TITLE_LINE_C*/	new int[]{241,1018,4,2},
	/*LOG_TITLE_LINE_R*/	new int[]{246,1018,120,2},
	
	/*LOG_MENU_LINE_L*/		new int[]{120,1012,60,2},
	/*LOG_MENU_LINE_C*/		new int[]{181,1012,4,2},
	/*LOG_MENU_LINE_R*/		new int[]{186,1012,60,2},
	
	/*BUTTON_FIXEDCHAT*/	new int[]{792,146,62,48},
	/*BUTTON_EMOTION*/	new int[]{856,146,90,48},
	
	/*BASE_ITEM_ICON*/	new int[]{440,826,60,70},
	
	/*MINIMAP_ICON_PARTY*/	new int[]{558,770,8,8},
	/*MINIMAP_ICON_ENEMY*/	new int[]{558,780,6,6},
	/*MINIMAP_ICON_TARGET*/	new int[]{566,780,6,6},
	/*MINIMAP_ICON_PLAYER*/	new int[]{568,770,8,8},
	/*MINIMAP_ICON_NPC_QUEST*/	new int[]{578,770,8,8},
	/*MINIMAP_ICON_NPC_SHOP*/	new int[]{588,770,8,8},
	/*MINIMAP_ICON_NPC_OTHER*/	new int[]{598,770,8,8},
	/*MINIMAP_ICON_QUEST_TARGET*/new int[]{574,780,12,12},
	/*MINIMAP_ICON_ARROW1*/	new int[]{588,780,9,11},
	/*MINIMAP_ICON_ARROW2*/	new int[]{599,780,9,11},
	
	/*MINIMAP_ICON_SHOP*/	new int[]{506,514,20,20},
	/*MINIMAP_ICON_EQUIP*/	new int[]{528,514,20,20},
	/*MINIMAP_ICON_ITEM*/	new int[]{550,514,20,20},
	/*MINIMAP_ICON_TELEPORT*/	new int[]{572,514,20,20},
	/*MINIMAP_ICON_ARMOUR*/	new int[]{594,514,20,20},
	/*MINIMAP_ICON_WEAPON*/	new int[]{616,514,20,20},
	
	/*CURRENT_EQUIP_FRAME*/	new int[]{501,826,454,98},
	/*ITEM_EXP_BAR*/	new int[]{448,770,108,26},
	
	/*ITEM_EP_BAR*/	new int[]{448,798,108,26},
	
	/*ITEM_PARAM_FRAME*/	new int[]{346,902,138,66},
	/*ITEM_PARAM_FRAME2*/	new int[]{346,902,88,66},
	
	/*EQUIP_PARTS_R_HAND*/	new int[]{486,926,142,42},
	/*EQUIP_PARTS_L_HAND*/	new int[]{630,926,142,42},
	/*EQUIP_PARTS_BODY*/	new int[]{774,926,142,42},
	/*EQUIP_PARTS_LEG*/	new int[]{342,970,142,42},
	/*EQUIP_PARTS_HEAD*/	new int[]{486,970,142,42},
	/*EQUIP_PARTS_BACK*/	new int[]{630,970,142,42},
	/*EQUIP_PARTS_SHOULDER*/	new int[]{774,970,142,42},
	
	/*ICON_PARAM_UP*/	new int[]{326,949,14,16},
	/*ICON_PARAM_DOWN*/	new int[]{326,966,14,16},
	
	/*ICON_SEARCH_HOPE_PARTY*/	new int[]{398,562,24,24},
	/*ICON_SEARCH_HOPE_FRIEND*/	new int[]{424,562,24,24},
	/*ICON_SEARCH_HOPE_BEGINNER*/	new int[]{450,562,24,24},
	/*ICON_SEARCH_TYPE_GM*/	new int[]{476,562,24,24},
	
	/*SHORTCUT_ANIM_ZOOM_ICON1*/	new int[]{706,580,62,62},
	/*SHORTCUT_ANIM_ICON1*/	new int[]{770,580,54,54},
	/*SHORTCUT_ANIM_ZOOM_ICON2*/	new int[]{826,580,62,62},
	/*SHORTCUT_ANIM_ICON2*/	new int[]{890,580,54,54},
	/*SHORTCUT_ANIM_ICON3*/	new int[]{969,826,54,54},
	/*SHORTCUT_ANIM_ICON4*/	new int[]{969,882,54,54},
	
	/*BALLOON_WHITE_TL*/	new int[]{700,346,12,12},
	/*BALLOON_WHITE_TC*/	new int[]{720,346,1,12},
	/*BALLOON_WHITE_TR*/	new int[]{747,346,12,12},
	/*BALLOON_WHITE_CL*/	new int[]{700,366,12,1},
	/*BALLOON_WHITE_CC*/	new int[]{720,366,1,1},
	/*BALLOON_WHITE_CR*/	new int[]{747,366,12,1},
	/*BALLOON_WHITE_BL*/	new int[]{700,393,12,12},
	/*BALLOON_WHITE_BC*/	new int[]{720,393,1,12},
	/*BALLOON_WHITE_BR*/	new int[]{747,393,12,12},
	/*BALLOON_WHITE_BF*/	new int[]{726,393,12,12},
	/*BALLOON_WHITE_BF_B*/	new int[]{726,405,12,8},
	/*BALLOON_WHITE_RF*/	new int[]{747,371,12,12},
	/*BALLOON_WHITE_RF_R*/	new int[]{759,371,8,12},
	
	/*MINIMAP_ICON_BOSS*/	new int[]{558,794,16,16},
	/*MINIMAP_ICON_BASE*/	new int[]{592,794,16,16},
	/*MINIMAP_ICON_PROTECTED*/new int[]{592,811,16,16},
	};
	
#endregion
}

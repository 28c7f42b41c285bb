/*
 * Maps a GuiImageIndex.IMAGE_NO value to a pixel rectangle on a sheet image, and to the number of
 * the sheet that holds it. getX, getY, getW and getH split the value by its thousand-block. Most
 * icon families compute their cell from a fixed-pitch grid, other icons read IMAGE_INFO_TABLE2,
 * and anything else falls back to IMAGE_INFO_TABLE indexed by the raw value. X and Y add a
 * per-image offset from GuiManager.getImageUVOffset, while W and H do not. getXYWH bundles the
 * four values, getImageFileNo picks the sheet, and the last three methods look up sprite names
 * from index data.
 */
using System;
using miveVan;

public class GuiImage 
{
	/// <summary>
	/// Positions of x, y, width and height in each four-element row of the info tables and in the
	/// array getXYWH returns.
	/// </summary>
	public const int IMAGE_INFO_X = 0;
	public const int IMAGE_INFO_Y = 1;
	public const int IMAGE_INFO_W = 2;
	public const int IMAGE_INFO_H = 3;
	/// <summary>
	/// Pixel row where each family's block begins; families starting on overlapping rows, such as
	/// buff and skill icons, are kept apart by their 1024-pixel column start.
	/// </summary>
	public const int MENU_ICON_START_V	= 0;
	public const int BUFF_ICON_START_V	= 0;
	public const int BODY_ICON_START_V	= 432;
	public const int ADV_ICON_START_V	= 492;
	public const int JOB_ICON_START_V	= 552;
	public const int BOOK_ICON_START_V	= 612;
	public const int ICON_OTHER_START_V	= 729;
	public const int ITEM_RARE_MARK_START_V = 787;
	public const int FOOTER_BADGE_START_V = 845;
	public const int SKILL_ICON_START_V = 260;
	public const int ITEM_ICON_IMAGE_START_V = 898;
	
	
	/// <summary>
	/// Linear scan of [menu id, image number] pairs; the first matching menu id wins, and
	/// NOSUBSTANCE_START comes back when none matches.
	/// </summary>
	public static GuiImageIndex.IMAGE_NO getMenuIconID(int nMenuID)
	{
		int cnt = 0;
		for(cnt = 0;cnt < GuiImageIconIndex.MENUICON_INFO_TABLE.Length;cnt++)
		{
			if(GuiImageIconIndex.MENUICON_INFO_TABLE[cnt][0] == nMenuID)
			{
				return( (GuiImageIndex.IMAGE_NO)GuiImageIconIndex.MENUICON_INFO_TABLE[cnt][1] );
			}
		}
		return GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START;
	}
	/// <summary>
	/// Grid of 14 columns of 72-pixel cells with a 1-pixel inset; e.g. 20015 is offset 15, column
	/// 1, so u is 73, and getMenuIconV gives row 1, v 73. Values below 20000 give a negative
	/// offset, and C# remainder keeps that sign.
	/// </summary>
	public static int getMenuIconU(int nItemNo)
	{
		nItemNo = nItemNo -  20000;
		return (nItemNo % 14) * 72 + 1;
	}
	public static int getMenuIconV(int nItemNo)
	{
		nItemNo = nItemNo -  20000;
		return ((int)(nItemNo / 14)) * 72 + 1;
	}
	
	/// <summary>
	/// 70 leaves a 1-pixel gap on each side of the 72-pixel cell.
	/// </summary>
	public static int getMenuIconW(int nItemNo)
	{
		return 70;
	}
	public static int getMenuIconH(int nItemNo)
	{
		return 70;
	}
	
	/// <summary>
	/// 17 columns of 60-pixel cells starting 1024 pixels right; e.g. 210020 is offset 20, column 3,
	/// so u is 3*60+1+1024 = 1205, and v is 1*60+260+1 = 321.
	/// </summary>
	public static int getSkillIconU(int nItemNo)
	{
		nItemNo = nItemNo - 210000;
		return (nItemNo % 17) * 60 + 1 + 1024;
	}
	public static int getSkillIconV(int nItemNo)
	{
		nItemNo = nItemNo - 210000;
		return ((int)(nItemNo / 17)) * 60 + SKILL_ICON_START_V + 1;
	}
	
	public static int getSkillIconW(int nItemNo)
	{
		return 58;
	}
	public static int getSkillIconH(int nItemNo)
	{
		return 58;
	}
	
	/// <summary>
	/// Same 17-by-60 grid as skill icons but from column zero and row 432; the body, adventure and
	/// job blocks start 60 pixels apart, which leaves each room for one row of 17 before the next
	/// block's rows.
	/// </summary>
	public static int getBodyIconU(int nItemNo)
	{
		nItemNo = nItemNo - 220000;
		return (nItemNo % 17) * 60 + 1;
	}
	public static int getBodyIconV(int nItemNo)
	{
		nItemNo = nItemNo - 220000;
		return ((int)(nItemNo / 17)) * 60 + BODY_ICON_START_V + 1;
	}
	
	public static int getBodyIconW(int nItemNo)
	{
		return 58;
	}
	public static int getBodyIconH(int nItemNo)
	{
		return 58;
	}
	
	public static int getAdvIconU(int nItemNo)
	{
		nItemNo = nItemNo - 230000;
		return (nItemNo % 17) * 60 + 1;
	}
	public static int getAdvIconV(int nItemNo)
	{
		nItemNo = nItemNo - 230000;
		return ((int)(nItemNo / 17)) * 60 + ADV_ICON_START_V + 1;
	}
	
	public static int getAdvIconW(int nItemNo)
	{
		return 58;
	}
	public static int getAdvIconH(int nItemNo)
	{
		return 58;
	}
	
	public static int getJobIconU(int nItemNo)
	{
		nItemNo = nItemNo - 240000;
		return (nItemNo % 17) * 60 + 1;
	}
	public static int getJobIconV(int nItemNo)
	{
		nItemNo = nItemNo - 240000;
		return ((int)(nItemNo / 17)) * 60 + JOB_ICON_START_V + 1;
	}
	
	public static int getJobIconW(int nItemNo)
	{
		return 58;
	}
	public static int getJobIconH(int nItemNo)
	{
		return 58;
	}
	
	/// <summary>
	/// Book icons use a 58-pixel pitch holding 56-pixel images; e.g. 250018 is column 1, row 1,
	/// giving u 59 and v 58+612+1 = 671.
	/// </summary>
	public static int getBookIconU(int nItemNo)
	{
		nItemNo = nItemNo - 250000;
		return (nItemNo % 17) * 58 + 1;
	}
	public static int getBookIconV(int nItemNo)
	{
		nItemNo = nItemNo - 250000;
		return ((int)(nItemNo / 17)) * 58 + BOOK_ICON_START_V + 1;
	}
	
	public static int getBookIconW(int nItemNo)
	{
		return 56;
	}
	public static int getBookIconH(int nItemNo)
	{
		return 56;
	}
	
	/// <summary>
	/// Five values have hand-set positions; every other value is placed 34 pixels apart from u 232,
	/// e.g. 390003 gives 232+3*34 = 334.
	/// </summary>
	public static int getAppFooterBadgeU(int nItemNo)
	{
		int value = 0;
		switch(nItemNo)
		{
			case 390012:
				value = 640;
				break;
			case 390013:
				value = 684;
				break;
			case 390014:
				value = 734;
				break;
			case 390015:
				value = 796;
				break;
			case 390016:
				value = 866;
				break;
			default:
				int index = nItemNo - 390000;
				value = 232 + index * 34;
				break;
		}
		return value;
	}
	/// <summary>
	/// Every badge sits on the single row at FOOTER_BADGE_START_V.
	/// </summary>
	public static int getAppFooterBadgeV(int nItemNo)
	{
		return FOOTER_BADGE_START_V;
	}
	/// <summary>
	/// Widths pair with the hand-set positions in getAppFooterBadgeU; the default 32 fits the
	/// 34-pixel pitch with 2 pixels to spare.
	/// </summary>
	public static int getAppFooterBadgeW(int nItemNo)
	{
		int value = 0;
		switch(nItemNo)
		{
			case 390012:
				value = 42;
				break;
			case 390013:
				value = 48;
				break;
			case 390014:
				value = 60;
				break;
			case 390015:
				value = 68;
				break;
			case 390016:
				value = 70;
				break;
			default:
				value = 32;
				break;
		}
		return value;
	}
	public static int getAppFooterBadgeH(int nItemNo)
	{
		return 32;
	}
	
	/// <summary>
	/// Names sit in 10 columns of 98-by-30 cells holding 96-by-28 images; e.g. 400012 is column 2,
	/// row 1, giving u 197 and v 31.
	/// </summary>
	public static int getMenuNameU(int nItemNo)
	{
		nItemNo = nItemNo - 400000;
		return (nItemNo % 10) * 98 + 1;
	}
	public static int getMenuNameV(int nItemNo)
	{
		nItemNo = nItemNo - 400000;
		return ((int)(nItemNo / 10)) * 30 + 1;
	}
	public static int getMenuNameW(int nItemNo)
	{
		return 96;
	}
	public static int getMenuNameH(int nItemNo)
	{
		return 28;
	}
	
	/// <summary>
	/// Same grid as menu names, moved down 180 pixels, which is six name rows; e.g. 410013 gives u
	/// 295 and v 30+180+1 = 211.
	/// </summary>
	public static int getRedNameU(int nItemNo)
	{
		nItemNo = nItemNo - 410000;
		return (nItemNo % 10) * 98 + 1;
	}
	public static int getRedNameV(int nItemNo)
	{
		nItemNo = nItemNo - 410000;
		return ((int)(nItemNo / 10)) * 30 + 180 + 1;
	}
	public static int getRedNameW(int nItemNo)
	{
		return 96;
	}
	public static int getRedNameH(int nItemNo)
	{
		return 28;
	}
	
	/// <summary>
	/// 39 columns of 26-pixel cells starting 1024 pixels right; e.g. 260040 is column 1, row 1,
	/// giving u 1051 and v 27.
	/// </summary>
	public static int getBuffIconU(int nItemNo)
	{
		nItemNo = nItemNo - 260000;
		return ((int)(nItemNo % 39)) * 26 + 1 + 1024;
	}
	
	public static int getBuffIconV(int nItemNo)
	{
		nItemNo = nItemNo - 260000;
		return ((int)(nItemNo / 39)) * 26 + 1;
	}
	
	public static int getBuffIconW(int nItemNo)
	{
		return 24;
	}
	public static int getBuffIconH(int nItemNo)
	{
		return 24;
	}
	
	/// <summary>
	/// Both wrappers drop the success flag, so an image that getEmotionIconUV doesn't list yields
	/// 0.
	/// </summary>
	public static int getEmotionIconU(GuiImageIndex.IMAGE_NO nItemNo)
	{
		int u, v;
		getEmotionIconUV(nItemNo, out u, out v);
		return u;
	}
	public static int getEmotionIconV(GuiImageIndex.IMAGE_NO nItemNo)
	{
		int u, v;
		getEmotionIconUV(nItemNo, out u, out v);
		return v;
	}
	/// <summary>
	/// Each cell is the icon size plus 2 pixels, 66 by 53, and each case picks a column and row;
	/// e.g. EMOTION_ICON_BOW is column 3, row 3, so u is 198 and v is 159. Cases don't follow enum
	/// order, so place new entries by their cell. Unlisted values set both outputs to 0 and return
	/// false.
	/// </summary>
	public static bool getEmotionIconUV(GuiImageIndex.IMAGE_NO nItemNo, out int u, out int v)
	{
		int w = getEmotionIconW();
		int h = getEmotionIconH();
		switch(nItemNo) {
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_START:
			u = (w+2) * 2;
			v = (h+2) * 3;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_BOW:
			u = (w+2) * 3;
			v = (h+2) * 3;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_WAVE:
			u = (w+2) * 4;
			v = (h+2) * 3;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_EXCLAMATION:
			u = (w+2) * 0;
			v = (h+2) * 0;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_QUESTION:
			u = (w+2) * 1;
			v = (h+2) * 0;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_NOTE:
			u = (w+2) * 2;
			v = (h+2) * 0;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_HEART:
			u = (w+2) * 3;
			v = (h+2) * 0;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_SWEAT:
			u = (w+2) * 4;
			v = (h+2) * 0;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_ANGER:
			u = (w+2) * 5;
			v = (h+2) * 0;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_EUREKA:
			u = (w+2) * 0;
			v = (h+2) * 1;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MUTE:
			u = (w+2) * 1;
			v = (h+2) * 1;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_THANKS:
			u = (w+2) * 2;
			v = (h+2) * 1;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_SORRY:
			u = (w+2) * 3;
			v = (h+2) * 1;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_GOOD:
			u = (w+2) * 4;
			v = (h+2) * 1;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_HELP:
			u = (w+2) * 5;
			v = (h+2) * 1;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_SIGH:
			u = (w+2) * 0;
			v = (h+2) * 2;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_X:
			u = (w+2) * 2;
			v = (h+2) * 2;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_O:
			u = (w+2) * 1;
			v = (h+2) * 2;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_LOWHP:
			u = (w+2) * 3;
			v = (h+2) * 2;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_LOWMP:
			u = (w+2) * 4;
			v = (h+2) * 2;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MOTION_OPEN:
			u = (w+2) * 5;
			v = (h+2) * 3;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MOTION_FURY:
			u = (w+2) * 0;
			v = (h+2) * 4;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MOTION_KNIGHT:
			u = (w+2) * 1;
			v = (h+2) * 4;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MOTION_PUZZLE:
			u = (w+2) * 2;
			v = (h+2) * 4;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MOTION_SALUTE:
			u = (w+2) * 3;
			v = (h+2) * 4;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MOTION_BOAST:
			u = (w+2) * 4;
			v = (h+2) * 4;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MOTION_NOOB:
			u = (w+2) * 5;
			v = (h+2) * 4;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MOTION_CLAP:
			u = (w+2) * 0;
			v = (h+2) * 5;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MOTION_CHEER:
			u = (w+2) * 1;
			v = (h+2) * 5;
			break;
		case GuiImageIndex.IMAGE_NO.EMOTION_ICON_MOTION_SPIN:
			u = (w+2) * 2;
			v = (h+2) * 5;
			break;
		default:
			u = 0;
			v = 0;
			return false;
		}
		return true;
	}
	public static int getEmotionIconW()
	{
		return 64;
	}
	public static int getEmotionIconH()
	{
		return 51;
	}
	
	/// <summary>
	/// The menu id and nExceId must both match a row of the three-column table; the first such
	/// row's third column is returned, otherwise NOSUBSTANCE_START.
	/// </summary>
	public static GuiImageIndex.IMAGE_NO getEmotionIconID(int nMenuID, int nExceId)
	{
		int cnt = 0;
		
		//表情アニメーション
		for( cnt = 0;cnt < GuiImageIconIndex.EMOTIONICON_INFO_TABLE.Length;cnt++)
		{
			if(GuiImageIconIndex.EMOTIONICON_INFO_TABLE[cnt][0] == nMenuID && GuiImageIconIndex.EMOTIONICON_INFO_TABLE[cnt][1] == nExceId)
			{
				return( (GuiImageIndex.IMAGE_NO)GuiImageIconIndex.EMOTIONICON_INFO_TABLE[cnt][2] );
			}
		}
		
		return( GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START );
	}
	/// <summary>
	/// Item icons reuse the 14-by-72 menu grid, with rows starting at 898.
	/// </summary>
	public static int getItemIconU(int nItemNo)
	{
		nItemNo = nItemNo -  280000;
		return (nItemNo % 14) * 72 + 1;
	}
	
	public static int getItemIconV(int nItemNo)
	{
		nItemNo = nItemNo -  280000;
		int ret = ((int)(nItemNo / 14)) * 72 + ITEM_ICON_IMAGE_START_V + 1;
		// A v of 2048 or more becomes 899, the first row; with the 898 start this happens from row
		// 16 onward, offset 224 and up, since 16*72+899 = 2051.
		if(ret >= 2048)
		{
			ret = 899;
		}
		
		return ret;
	}
	
	public static int getItemIconW(int nItemNo)
	{
		return 70;
	}
	public static int getItemIconH(int nItemNo)
	{
		return 70;
	}
	
	/// <summary>
	/// Marks sit side by side in one row, 35 pixels each with no gap; e.g. 380002 gives u 71.
	/// </summary>
	public static int getItemRareMarkU(int nItemNo)
	{
		nItemNo = nItemNo -  380000;
		return nItemNo * 35 + 1;
	}
	
	public static int getItemRareMarkV(int nItemNo)
	{
		nItemNo = nItemNo -  380000;
		
		return ITEM_RARE_MARK_START_V;
	}
	
	public static int getItemRareMarkW(int nItemNo)
	{
		return 35;
	}
	public static int getItemRareMarkH(int nItemNo)
	{
		return 16;
	}
	
	/// <summary>
	/// Values of 430000 or more return 0 before the offset lookup.
	/// </summary>
	public static int getX(GuiImageIndex.IMAGE_NO num)
	{
		if((int)num >= 430000)	return 0;
		
		int offsetX;
		offsetX = (int)(GuiManager.getImageUVOffset(num).x);
		
		// The switch compares thousand-blocks, so every value in a start constant's block uses
		// that family's formula; C# rejects duplicate case labels, so each start constant needs a
		// block of its own.
		switch((int)((int)num / 1000))
		{
			case ((int)GuiImageIndex.IMAGE_NO.MENU_ICON_START / 1000):
				return getMenuIconU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.SKILL_ICON_START / 1000):
				return getSkillIconU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.BODY_ICON_START / 1000):
				return getBodyIconU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.ADV_ICON_START / 1000):
				return getAdvIconU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.JOB_ICON_START / 1000):
				return getJobIconU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.BOOK_ICON_START / 1000):
				return getBookIconU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.FOOTER_BADGE_START / 1000):
				return getAppFooterBadgeU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.BUFF_ICON_START / 1000):
				return getBuffIconU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.ICON_OTHER_START / 1000):
				// Other icons read x from IMAGE_INFO_TABLE2 at the distance from ICON_OTHER_START,
				// with no start column added.
				return GuiImageIconIndex.IMAGE_INFO_TABLE2[(int)num - (int)GuiImageIndex.IMAGE_NO.ICON_OTHER_START][0] + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_RARE_MARK_START / 1000):
				return getItemRareMarkU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.MENU_NAME_START / 1000):
				return getMenuNameU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.RED_NAME_START / 1000):
				return getRedNameU((int)num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.EMOTION_ICON_START / 1000):
				return getEmotionIconU(num) + offsetX;
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START2 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START3 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START4 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START5 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START6 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START7 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START8 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START9 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START10 / 1000):
				return getItemIconU((int)num) + offsetX;
		}
		
		int retX;
		// Values not matched above index IMAGE_INFO_TABLE with the raw value; an index outside the
		// table is caught and gives 0, without the offset.
		try{
			retX = GuiImageIndex.IMAGE_INFO_TABLE[(int)num][0] + offsetX;
		}catch(Exception){
			retX = 0;
		}
		
		return retX;
	}
	/// <summary>
	/// Mirrors getX case for case. A family added to any one of getX, getY, getW or getH must be
	/// added to all four; otherwise the missing method reads that family from IMAGE_INFO_TABLE.
	/// </summary>
	public static int getY(GuiImageIndex.IMAGE_NO num)
	{
		if((int)num >= 430000)	return 0;
		
		int offsetY;
		offsetY = (int)(GuiManager.getImageUVOffset(num).y);
		
		switch((int)((int)num / 1000))
		{
			case ((int)GuiImageIndex.IMAGE_NO.MENU_ICON_START / 1000):
				return getMenuIconV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.SKILL_ICON_START / 1000):
				return getSkillIconV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.BODY_ICON_START / 1000):
				return getBodyIconV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.ADV_ICON_START / 1000):
				return getAdvIconV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.JOB_ICON_START / 1000):
				return getJobIconV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.BOOK_ICON_START / 1000):
				return getBookIconV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.FOOTER_BADGE_START / 1000):
				return getAppFooterBadgeV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.BUFF_ICON_START / 1000):
				return getBuffIconV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.ICON_OTHER_START / 1000):
				// Unlike x, the table's y is relative to its block, so ICON_OTHER_START_V is
				// added.
				return GuiImageIconIndex.IMAGE_INFO_TABLE2[(int)num - (int)GuiImageIndex.IMAGE_NO.ICON_OTHER_START][1] + offsetY + ICON_OTHER_START_V;
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_RARE_MARK_START / 1000):
				return getItemRareMarkV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.MENU_NAME_START / 1000):
				return getMenuNameV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.RED_NAME_START / 1000):
				return getRedNameV((int)num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.EMOTION_ICON_START / 1000):
				return getEmotionIconV(num) + offsetY;
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START2 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START3 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START4 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START5 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START6 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START7 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START8 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START9 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START10 / 1000):
				return getItemIconV((int)num) + offsetY;
		}
		
		int retY;
		try{
			retY = GuiImageIndex.IMAGE_INFO_TABLE[(int)num][1] + offsetY;
		}catch(Exception){
			retY = 0;
		}
		
		return retY;
	}
	
	/// <summary>
	/// Width and height take no UV offset; only x and y do.
	/// </summary>
	public static int getW(GuiImageIndex.IMAGE_NO num)
	{
		if((int)num >= 430000)	return 0;
		
		switch((int)((int)num / 1000))
		{
			case ((int)GuiImageIndex.IMAGE_NO.MENU_ICON_START / 1000):
				return getMenuIconW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.SKILL_ICON_START / 1000):
				return getSkillIconW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.BODY_ICON_START / 1000):
				return getBodyIconW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.ADV_ICON_START / 1000):
				return getAdvIconW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.JOB_ICON_START / 1000):
				return getJobIconW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.BOOK_ICON_START / 1000):
				return getBookIconW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.FOOTER_BADGE_START / 1000):
				return getAppFooterBadgeW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.BUFF_ICON_START / 1000):
				return getBuffIconW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.ICON_OTHER_START / 1000):
				return GuiImageIconIndex.IMAGE_INFO_TABLE2[(int)num - (int)GuiImageIndex.IMAGE_NO.ICON_OTHER_START][2];
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_RARE_MARK_START / 1000):
				return getItemRareMarkW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.MENU_NAME_START / 1000):
				return getMenuNameW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.RED_NAME_START / 1000):
				return getRedNameW((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.EMOTION_ICON_START / 1000):
				return getEmotionIconW();
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START2 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START3 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START4 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START5 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START6 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START7 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START8 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START9 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START10 / 1000):
				return getItemIconW((int)num);
		}
		
		int retW;
		try{
			retW = GuiImageIndex.IMAGE_INFO_TABLE[(int)num][2];
		}catch(Exception){
			retW = 0;
		}
		
		return retW;
	}
	public static int getH(GuiImageIndex.IMAGE_NO num)
	{
		if((int)num >= 430000)	return 0;
		
		switch((int)((int)num / 1000))
		{
			case ((int)GuiImageIndex.IMAGE_NO.MENU_ICON_START / 1000):
				return getMenuIconH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.SKILL_ICON_START / 1000):
				return getSkillIconH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.BODY_ICON_START / 1000):
				return getBodyIconH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.ADV_ICON_START / 1000):
				return getAdvIconH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.JOB_ICON_START / 1000):
				return getJobIconH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.BOOK_ICON_START / 1000):
				return getBookIconH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.FOOTER_BADGE_START / 1000):
				return getAppFooterBadgeH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.BUFF_ICON_START / 1000):
				return getBuffIconH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.ICON_OTHER_START / 1000):
				return GuiImageIconIndex.IMAGE_INFO_TABLE2[(int)num - (int)GuiImageIndex.IMAGE_NO.ICON_OTHER_START][3];
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_RARE_MARK_START / 1000):
				return getItemRareMarkH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.MENU_NAME_START / 1000):
				return getMenuNameH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.RED_NAME_START / 1000):
				return getRedNameH((int)num);
			case ((int)GuiImageIndex.IMAGE_NO.EMOTION_ICON_START / 1000):
				return getEmotionIconH();
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START2 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START3 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START4 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START5 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START6 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START7 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START8 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START9 / 1000):
			case ((int)GuiImageIndex.IMAGE_NO.ITEM_ICON_IMAGE_START10 / 1000):
				return getItemIconH((int)num);
		}
		
		int retH;
		try{
			retH = GuiImageIndex.IMAGE_INFO_TABLE[(int)num][3];
		}catch(Exception){
			retH = 0;
		}
		
		return retH;
	}
	/// <summary>
	/// Order follows IMAGE_INFO_X through IMAGE_INFO_H, and values of 430000 or more give all
	/// zeros; getX and getY each fetch the offset separately.
	/// </summary>
	public static int[] getXYWH(GuiImageIndex.IMAGE_NO num)
	{
		int[] tmp = new int[4];
		
		if((int)num >= 430000)	return tmp;
		
		tmp[0] = getX(num);
		tmp[1] = getY(num);
		tmp[2] = getW(num);
		tmp[3] = getH(num);
		return tmp;
	}
	
	/// <summary>
	/// Checks run in order, so each bound only applies to values the earlier checks passed over.
	/// Values in gaps such as 390017 to 399999, 410031 to 419999 or 420030 to 429999 return -1.
	/// Negative values take the first branch.
	/// </summary>
	public static int getImageFileNo(GuiImageIndex.IMAGE_NO num)
	{
		if((int)num >= 430000)	return 0;
		
		if((int)num < 313){		//000 - 312
			return 4;	//text1.png
		}else if((int)num < 531){
			return 4;	//text1.png
		}else if((int)num < 833){
			return 0;	//bg.png
		}else if((int)num < 971){
			return 4;	//text1.png
		}else if((int)num < 999){
			return 5;	//window.png
		}else if((int)num < 20000){
			return 4;	//text1.png
		}else if(20000 <= (int)num && (int)num < 390017){		//20000 - 390016
			return 2;	//icons.png
		}else if(400000 <= (int)num && (int)num < 410031){
			return 3;	//text_icon.png
		}else if(420000 <= (int)num && (int)num < 420030){
			return 6;	//emotion.png
		}
		
		return -1;	//iconnull
	}
	
	//アイテムのアイコン用SpriteName取得
	private static IconSpriteNameMap m_itemIconSpriteNameMap = new IconSpriteNameMap(
			"ItemIcon/ItemIconIndex",	//アイコンIndexデータ.
			"ITEM_ICON_WEAPON_SWORD"	//アイコン空白Index.
	 	);
	/// <summary>
	/// The sprite maps are static fields, built when GuiImage is first used, so an exception in one
	/// of their constructors surfaces as a TypeInitializationException from that use and from every
	/// later one.
	/// </summary>
	public static string getItemIconSpriteName(int iconNo){
		return m_itemIconSpriteNameMap.getIconSpriteName(iconNo);
	}
	
	//エモーション用SpriteName取得
	private static IconSpriteNameMap m_emotionIconSpriteNameMap = new IconSpriteNameMap(
			"EmotionIcon/EmotionIconIndex",	//アイコンIndexデータ.
			"EMOTION_ICON_EXCLAMATION"		//アイコン空白Index.
	 	);
	public static string getEmotionIconSpriteName(int iconNo){
		return m_emotionIconSpriteNameMap.getIconSpriteName(iconNo);
	}
	
	//原住民言語用SpriteName取得
	private static IconSpriteNameMap m_languageIconSpriteNameMap = new IconSpriteNameMap(
			"LanguageIcon/UILanguageIconIndex",	//アイコンIndexデータ.
			"MENU_NAME_JOB"						//アイコン空白Index.
		);
	public static string getLanguageIconSpriteName(int iconNo){
		return m_languageIconSpriteNameMap.getIconSpriteName(iconNo);
	}
	
}

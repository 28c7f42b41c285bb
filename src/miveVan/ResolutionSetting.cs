/*
 * Derives the orientation only from Screen.width and Screen.height, so a square screen counts as
 * landscape. menuSpaceH is the portrait height beyond 960: a 1080x1920 screen gives 1137 - 960 =
 * 177, and landscape gives 0.
 */
using UnityEngine;

namespace miveVan
{
	/// <summary>
	/// 画面の向き。UnityEngine.Screen の縦横から決める (縦長なら Portrait)。
	/// </summary>
	public static class ResolutionSetting
	{
		public static ScreenOrientation sNowOrientation
		{
			get { return Screen.height > Screen.width ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft; }
		}

		// 縦画面 (本来の向き) か
		public static bool RotateScreenNormal()
		{
			ScreenOrientation o = sNowOrientation;
			return o == ScreenOrientation.Portrait || o == ScreenOrientation.PortraitUpsideDown;
		}

		// 縦画面で基準 (960) より縦に長い分、下のメニュー用に空く高さ
		public static int menuSpaceH()
		{
			return RotateScreenNormal() ? LayoutObject.VirtualScrHeight - LayoutObject.VIRTUAL_LONG : 0;
		}
	}
}

/*
 * Reports the current screen width and height from UnityEngine.Screen.
 */
namespace wrap
{
	/// <summary>画面の大きさ (Java版の Display)。UnityEngine.Screen から読む。</summary>
	public static class Display
	{
		public static int getWidth() { return UnityEngine.Screen.width; }
		public static int getHeight() { return UnityEngine.Screen.height; }
	}
}

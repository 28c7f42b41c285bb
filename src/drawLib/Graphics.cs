namespace drawLib
{
	/// <summary>
	/// 描画の代役: 描画先 (Java版の Graphics)。何も描かない。色は 0xAARRGGBB の int。
	/// </summary>
	public class Graphics
	{
		public static int getColorOfRGB(int r, int g, int b)
		{
			return getColorOfRGB(r, g, b, 255);
		}

		public static int getColorOfRGB(int r, int g, int b, int a)
		{
			return ((a & 0xff) << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff);
		}
	}
}

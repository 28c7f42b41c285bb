/// <summary>
/// 画面写真の保存。端末のアルバムへは端末側 (JavaNativeInterface.saveScreenShot) が保存する。
/// </summary>
public static class ScreenShot
{
	// path: RGBA の生データのファイル
	public static bool savePicture(string path, int width, int height)
	{
		return wrap.JavaNativeInterface.saveScreenShot(path, width, height);
	}
}

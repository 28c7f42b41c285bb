/*
 * Holds one texture loaded from Resources: loadImage replaces it, isLoaded and getImage read it,
 * and dispose drops it.
 */
namespace drawLib
{
	/// <summary>
	/// 描画の代役: Resources から読んだ画像を1枚持つ。
	/// </summary>
	public class ImageHolder
	{
		private wrap.Image m_image;

		// path は Resources 下のパス (拡張子は付いていてもよい)
		public bool loadImage(wrap.String path)
		{
			UnityEngine.Texture2D tex = UnityEngine.Resources.Load<UnityEngine.Texture2D>(util.ResourceManager.resourcePath(path.ToString()));
			// A failed load also clears any earlier image, so isLoaded then reports false.
			m_image = tex == null ? null : new wrap.Image(tex);
			return m_image != null;
		}

		public bool isLoaded() { return m_image != null; }
		public wrap.Image getImage() { return m_image; }
		public void dispose() { m_image = null; }
	}
}

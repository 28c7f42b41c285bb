/*
 * Wraps a texture as an image object without drawing anything itself. The sprite renderer is
 * created from the texture on first access and then reused.
 */
using UnityEngine;

namespace wrap
{
	/// <summary>
	/// 描画の代役: 画像 (Java版の Image)。テクスチャと、それを貼るスプライト用レンダラーを持つだけで何も描かない。
	/// </summary>
	public class Image
	{
		private Texture2D m_texture;
		private miveVan.LayoutRenderer_Sprite m_renderer;

		public Image(Texture2D texture)
		{
			m_texture = texture;
		}

		// PNG/JPEGのバイト列から作る。画像でなければ null
		public static Image createImage(byte[] data, String name)
		{
			// The 2x2 size is only a starting value: LoadImage replaces it with the decoded size,
			// or returns false for data it can't decode.
			Texture2D tex = new Texture2D(2, 2);
			if (!tex.LoadImage(data)) return null;
			tex.name = name == null ? "" : name.ToString();
			return new Image(tex);
		}

		public Texture2D native { get { return m_texture; } }

		public miveVan.LayoutRenderer_Sprite renderer
		{
			get
			{
				if (m_renderer == null) m_renderer = new miveVan.LayoutRenderer_Sprite(m_texture);
				return m_renderer;
			}
		}

		public int getWidth() { return m_texture == null ? 0 : m_texture.width; }
	}
}

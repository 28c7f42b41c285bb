/*
 * Carries an optional texture for a sprite and reports its pixel size. Each size is at least 1,
 * and 1x1 is used when there is no texture, so tex_w and tex_h are safe divisors.
 */
using UnityEngine;

namespace miveVan
{
	/// <summary>
	/// 描画の代役: スプライトを貼るテクスチャを持つだけ。テクスチャがなければ塗りつぶし用。
	/// </summary>
	public class LayoutRenderer_Sprite
	{
		private readonly Texture m_texture;

		public LayoutRenderer_Sprite(Texture texture)
		{
			m_texture = texture;
		}

		public Texture texture { get { return m_texture; } }
		public bool isTexture { get { return m_texture != null; } }
		public int tex_w { get { return m_texture == null ? 1 : Mathf.Max(1, m_texture.width); } }
		public int tex_h { get { return m_texture == null ? 1 : Mathf.Max(1, m_texture.height); } }
	}
}

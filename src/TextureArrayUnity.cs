/*
 * Keeps textures in one shared static instance; destroyAll destroys each listed texture with
 * Object.Destroy and then empties the list so it can be filled again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// モデル用に作ったテクスチャの置き場。共通の置き場 (getCommon) をキャラクター選択が丸ごと捨てる。
/// </summary>
public class TextureArrayUnity
{
	private static readonly TextureArrayUnity s_common = new TextureArrayUnity();
	private readonly List<Texture> m_textures = new List<Texture>();

	public static TextureArrayUnity getCommon() { return s_common; }

	public void destroyAll()
	{
		foreach (Texture tex in m_textures) Object.Destroy(tex);
		m_textures.Clear();
	}
}

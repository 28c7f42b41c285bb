/*
 * Static helpers that replace a material's shader according to tags in its lowercased name
 * ("_fake_metal", "_no_cutoff"), with a default shader otherwise.
 */
using UnityEngine;





public class ShaderUtil
{
	public static void ReplaceToCharacterAlpha(Material m)
	{
		if (m.name.ToLower().Contains("_fake_metal")) {
			m.shader = Shader.Find ("CharacterAlphaFakeMetal");
		}
		else if (m.name.ToLower().Contains("_no_cutoff")) {
			m.shader = Shader.Find ("CharacterAlpha_NoCutoff");
		}
		else {
			m.shader = Shader.Find ("CharacterAlpha");
		}
	}

	public static void ReplaceToGlowHiddenEKO(Material m)
	{
		// When a name has both tags, the no-cutoff check wins here, which is the reverse of the
		// order in ReplaceToCharacterAlpha.
		if (m.name.ToLower().Contains("_no_cutoff")) {
			m.shader = Shader.Find ("3y3net/GlowHiddenEKO_NoCutoff");
		}
		else if (m.name.ToLower ().Contains ("_fake_metal")) {
			m.shader = Shader.Find ("3y3net/GlowHiddenEKO_NoCutoff_Metal");
		}
		else {
			m.shader = Shader.Find ("3y3net/GlowHiddenEKO");
		}
	}
}

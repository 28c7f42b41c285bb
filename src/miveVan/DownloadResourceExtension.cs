/*
 * Declares the font effect choices and a callback for implementers that react when the screen
 * orientation changes.
 */
using UnityEngine;
using wrap;

namespace miveVan
{
	public enum FontEffect
	{
		None = 0,
		Shadow = 1,
		Outline = 2,
	}

	public interface IRotatedScreen
	{
		void Rotated( ScreenOrientation orientation );
	}
}

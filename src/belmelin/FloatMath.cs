/*
 * Wraps System.Math sine and arc cosine, casting each double result to float.
 */
using System;

namespace belmelin
{
	/// <summary>float版の三角関数 (ラジアン)。</summary>
	public static class FloatMath
	{
		public static float sin(float rad) { return (float)Math.Sin(rad); }
		public static float acos(float f) { return (float)Math.Acos(f); }
	}
}

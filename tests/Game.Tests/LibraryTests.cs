/*
 * Round-trips text through ALNERO.LZComp and checks points on a cubic Bezier curve from both
 * MathfUtils and BezierLine.
 */
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The library calls, through the first commit's code.</summary>
	public class LibraryTests
	{
		[Fact]
		public void LZCompEncodeThenDecodeGivesBackTheInput()
		{
			// The repeated phrase gives the encoder matches to reuse, so the packed output must
			// come out shorter.
			byte[] input = Encoding.UTF8.GetBytes("abracadabra abracadabra abracadabra, the quick brown fox jumps over the lazy dog");
			byte[] packed = new ALNERO.LZComp().encode(input);
			Assert.True(packed.Length < input.Length);
			Assert.Equal(input, new ALNERO.LZComp().decode(packed));
		}

		[Fact]
		public void BezierCurveRunsFromTheFirstPointToTheLast()
		{
			Vector2 a = new Vector2(0, 0), b = new Vector2(0, 1), c = new Vector2(1, 1), d = new Vector2(1, 0);
			Assert.Equal(a, MathfUtils.BezierCurve(a, b, c, d, 0f));
			Assert.Equal(d, MathfUtils.BezierCurve(a, b, c, d, 1f));
			// At t = 0.5 the weights are 1/8, 3/8, 3/8 and 1/8, so x = (0 + 0 + 3 + 1) / 8 = 0.5
			// and y = (0 + 3 + 3 + 0) / 8 = 0.75.
			Assert.Equal(new Vector2(0.5f, 0.75f), MathfUtils.BezierCurve(a, b, c, d, 0.5f));
			Assert.Equal(new Vector3(0.5f, 0.75f, 0f), BezierLine.GetPosition(0.5f, a, b, c, d));
		}
	}
}

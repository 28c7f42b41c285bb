using System;

namespace belmelin
{
	/// <summary>
	/// 4x4 行列 (行優先、列ベクトルに掛ける)。m[row*4+col]、平行移動は m[3], m[7], m[11]。
	/// </summary>
	public class Matrix
	{
		public readonly float[] m = new float[16];

		public Matrix() { setIdentity(); }

		public void setIdentity()
		{
			Array.Clear(m, 0, 16);
			m[0] = m[5] = m[10] = m[15] = 1f;
		}

		public void copyFrom(Matrix src) { Array.Copy(src.m, m, 16); }

		/// <summary>
		/// 回転部分を Z, X, Y の順 (度) で回す行列にする (R = Ry * Rx * Rz)。平行移動はそのまま。
		/// </summary>
		public void setRotationZXY(float x, float y, float z)
		{
			double d = Math.PI / 180.0;
			float sx = (float)Math.Sin(x * d), cx = (float)Math.Cos(x * d);
			float sy = (float)Math.Sin(y * d), cy = (float)Math.Cos(y * d);
			float sz = (float)Math.Sin(z * d), cz = (float)Math.Cos(z * d);
			m[0] = cy * cz + sy * sx * sz;	m[1] = -cy * sz + sy * sx * cz;	m[2] = sy * cx;
			m[4] = cx * sz;					m[5] = cx * cz;					m[6] = -sx;
			m[8] = -sy * cz + cy * sx * sz;	m[9] = sy * sz + cy * sx * cz;	m[10] = cy * cx;
		}

		public void setTranslation(float x, float y, float z) { m[3] = x; m[7] = y; m[11] = z; }
	}
}

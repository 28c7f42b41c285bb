/*
 * A mutable float 3D vector for game coordinates. Its arithmetic writes the result into this
 * instance through set, and conversion to Unity negates X.
 */
using System;

namespace belmelin
{
	/// <summary>
	/// ゲーム座標の3次元ベクトル (float)。Unity座標とはX軸が反転している。
	/// </summary>
	public class Vector3D
	{
		private float m_x, m_y, m_z;

		public Vector3D() { }
		public Vector3D(float x, float y, float z) { set(x, y, z); }
		public Vector3D(Vector3D v) { set(v); }

		public float getX() { return m_x; }
		public float getY() { return m_y; }
		public float getZ() { return m_z; }
		public void setX(float x) { m_x = x; }
		public void setY(float y) { m_y = y; }
		public void setZ(float z) { m_z = z; }

		public void set(float x, float y, float z) { m_x = x; m_y = y; m_z = z; }
		/// <summary>
		/// Reads v's fields before writing, so passing this instance itself is harmless.
		/// </summary>
		public void set(Vector3D v) { set(v.m_x, v.m_y, v.m_z); }

		// this = this + v
		public void add(Vector3D v) { set(m_x + v.m_x, m_y + v.m_y, m_z + v.m_z); }
		// this = a - b
		public void sub(Vector3D a, Vector3D b) { set(a.m_x - b.m_x, a.m_y - b.m_y, a.m_z - b.m_z); }
		public void scale(float s) { set(m_x * s, m_y * s, m_z * s); }

		public float dot(Vector3D v) { return m_x * v.m_x + m_y * v.m_y + m_z * v.m_z; }
		// this = a x b
		public void cross(Vector3D a, Vector3D b)
		{
			set(a.m_y * b.m_z - a.m_z * b.m_y, a.m_z * b.m_x - a.m_x * b.m_z, a.m_x * b.m_y - a.m_y * b.m_x);
		}

		/// <summary>
		/// The length is the square root of the vector's dot product with itself.
		/// </summary>
		public float getLength() { return (float)Math.Sqrt(dot(this)); }
		/// <summary>
		/// Ignores Y, giving the horizontal length: (3, 9, 4) gives 5.
		/// </summary>
		public float getLengthXZ() { return (float)Math.Sqrt(m_x * m_x + m_z * m_z); }
		public float getDistance(Vector3D v)
		{
			float dx = m_x - v.m_x, dy = m_y - v.m_y, dz = m_z - v.m_z;
			return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		// 長さ0のベクトルはそのまま
		public void normalize()
		{
			float len = getLength();
			// A zero-length vector is left unchanged instead of being divided by zero.
			if (len > 0f) scale(1f / len);
		}

		// Unity座標 (X反転)
		public UnityEngine.Vector3 getUnity() { return new UnityEngine.Vector3(-m_x, m_y, m_z); }
	}
}

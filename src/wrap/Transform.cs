namespace wrap
{
	/// <summary>
	/// 3Dの変換行列 (Java版の Transform)。belmelin.Matrix の行列を持つ。
	/// </summary>
	public class Transform : belmelin.Matrix
	{
		// 方向ベクトルの変換 (回転部分だけ掛ける): dst = R * src
		public void transVector(belmelin.Vector3D src, belmelin.Vector3D dst)
		{
			float x = src.getX(), y = src.getY(), z = src.getZ();
			dst.set(m[0] * x + m[1] * y + m[2] * z, m[4] * x + m[5] * y + m[6] * z, m[8] * x + m[9] * y + m[10] * z);
		}
	}
}

using UnityEngine;

namespace miveVan
{
	/// <summary>
	/// マウス (ポインタ) の入力。読むたびにポインタの位置と前回位置・移動量を更新する。Reset で追跡を捨てる。
	/// </summary>
	public static class InputUnity
	{
		private static PointInfo s_point;
		private static bool s_tracking;

		public static Vector3 MousePosition
		{
			get
			{
				Vector2 pos = Input.mousePosition;
				s_point.prevPosition = s_tracking ? s_point.position : pos;
				s_point.position = pos;
				s_point.deltaPosition = pos - s_point.prevPosition;
				s_tracking = true;
				return pos;
			}
		}

		public static void Reset()
		{
			s_point = new PointInfo();
			s_tracking = false;
		}
	}
}

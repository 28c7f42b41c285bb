using UnityEngine;

namespace miveVan
{
	/// <summary>
	/// マウス (ポインタ) の入力: ポインタの位置 (z は 0)。
	/// </summary>
	public static class InputUnity
	{
		public static Vector3 MousePosition
		{
			get { return (Vector2)Input.mousePosition; }
		}

		public static void Reset()
		{
		}
	}
}

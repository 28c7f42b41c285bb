/*
 * Defines rotation-mode constants and a bounding-volume interface that extends Shape. The
 * interface adds a settable center, an integer rotate mode and an effective radius that depends on
 * a given vector.
 */
namespace collision {
	using Transform = wrap.Transform;

	using Vector3D = belmelin.Vector3D;
	using Matrix = belmelin.Matrix;
	using Mesh = parser.Mesh;

	/// <summary>
	/// These are plain int constants, passed as int through getRotate and setRotate.
	/// </summary>
	public static class BoundingVolumeRotate {
		public const int ROTATE_NONE = 0;
		public const int ROTATE_X = 1;
		public const int ROTATE_Y = 2;
		public const int ROTATE_Z = 3;
		public const int ROTATE_XZ = 4;
		public const int ROTATE_YX = 5;
	} // class BoundingVolumeRotate 

	/// <summary>
	/// 衝突検出オブジェクトインタフェース
	/// </summary>
	public interface BoundingVolume : Shape {
		Vector3D getCenter(bool isTrans);

		void setCenter(Vector3D center);

		int getRotate();

		void setRotate(int rotate);

		float getEffectiveRadius(Vector3D vec);
	} // interface BoundingVolume : Shape
} // namespace collision

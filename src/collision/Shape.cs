namespace collision {
	using Transform = wrap.Transform;

	using Matrix = belmelin.Matrix;
	using Vector3D = belmelin.Vector3D;

	using Mesh = parser.Mesh;

	/// <summary>
	/// 形状タイプ取得モード
	/// </summary>
	public static class ShapeType {
		public const int TYPE_POINT = 1;            // 点

		public const int TYPE_LINE = 2;             // 線分

		public const int TYPE_RAY = 3;              // 半直線

		public const int TYPE_TRIANGLE = 4;         // 三角形

		public const int TYPE_PLANE = 5;            // 平面

		public const int TYPE_SPHERE = 6;           // 球

		public const int TYPE_BOX = 7;              // 箱

		public const int TYPE_CYLINDER = 8;         // 円柱

		public const int TYPE_CAPSULE = 9;          // カプセル

		public const int TYPE_AAB_BOX = 10;         // Axis Aligned Bounding 箱

		public const int TYPE_AAB_CYLINDER = 11;    // Axis Aligned Bounding 円柱

		public const int TYPE_AAB_CAPSULE = 12;     // Axis Aligned Bounding カプセル
	} // class ShapeType 

	/// <summary>
	/// 座標変換時のモード定義
	/// </summary>
	public static class ShapeTrans {
		public const int TRANS_SHAPE_WORLD = 1;		//!< 図形原点で作った図形→ワールド座標(スケール込み)
		public const int TRANS_SHAPE_WORLD_NOSCALE = 2;		//!< 図形原点で作った図形→ワールド座標(スケール抜き)
		public const int TRANS_BV_SHAPE = 4;		//!< BV中心で作った図形→図形原点で作った図形
		public const int TRANS_BV_WORLD = 5;		//!< BV中心で作った図形→ワールド座標(スケール込み)
		public const int TRANS_BV_WORLD_NOSCALE = 6;		//!< BV中心で作った図形→ワールド座標(スケール抜き)
	} // class ShapeTrans

	/// <summary>
	/// 図形インターフェース
	/// </summary>
	public interface Shape {
		float getScale();

		int getShapeType();

		Transform getTransform(int transType, Transform trans);

		void setTransform(Transform trans);

		void createMesh(int rgb, int mode, float v);

		void deleteMesh();

		Transform getMeshTransform(Transform meshTrans);

	} // interface Shape 

} // namespace collision

namespace collision {
	using Resource = parser.Resource;
	using Vector3D = belmelin.Vector3D;

	/// <summary>
	/// 衝突オブジェクトのコールバックパターンインターフェース
	/// </summary>
	public interface CollisionObserver {
		/// <summary>
		/// 衝突などを検出し 引数に入った 2 つの情報（座標）が登録される
		/// </summary>
		/// <param name="shape0"></param>
		/// <param name="shape1"></param>
		/// <param name="isInvolved"></param>
		/// <param name="point"></param>
		void onHit(Shape shape0, Shape shape1, bool isInvolved, Vector3D point);

		void onHit(Shape shape, Sphere sphere, float contactPos, Vector3D normal, float distance);
	} // interface CollisionObserver
} // namespace collision

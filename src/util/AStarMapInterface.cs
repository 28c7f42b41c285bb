namespace util
{
	//============================================================
	/// <summary>
	/// A-star用
	/// マップ情報提供するインターフェース
	/// </summary>
	public interface AStarMapInterface {
		/// <summary>移動経路探索等で使用する移動可能情報を取得する
		/// </summary>
		/// <param name="x">チェック対象位置X</param>
		/// <param name="z">同Z</param>
		/// <param name="dx">前回チェック位置X-位置X</param>
		/// <param name="dz">同Z</param>
		/// <returns>true:移動可能</returns>
		bool isMovable( int x, int z, int dx, int dz );

		int getMovable( int x, int z, int dx, int dz);

		/// <summary>指定位置のコストを返す</summary>
		/// <param name="x">チェック対象位置X</param>
		/// <param name="z">同Z</param>
		/// <returns>位置のコスト</returns>
		int getCost( int x, int z );
		
		
		/// <summary>移動方向ごとの移動可能情報を返す
		/// </summary>
		/// <param name="x">チェック対象位置X</param>
		/// <param name="z">同Z</param>
		/// <returns>方向ごとの移動可能情報</returns>
		int getMoveFlags( int x, int z );


		/// <summary>指定位置の地面傾斜
		/// </summary>
		/// <param name="x">チェック対象位置X</param>
		/// <param name="z">同Z</param>
		/// <returns>true:傾斜約45度以下</returns>
		bool isGround( int x, int z );
	}
}

using UnityEngine;

namespace miveVan
{
	public struct PointInfo
	{
		public bool isBegan;			// (calc) タッチ開始時点で押下されていたか

		public Vector2 prevPosition;  	// 再生時前回のタッチ位置
		public Vector2 position;		// タッチ位置
		public Vector2 calcPosition;	// 再生実行時の補正後のタッチ位置
		public Vector2 deltaPosition;	// 前回位置-今回位置分の移動量
		public Vector2 calcDeltaPos;	// (calc)deltaPosをcalcPosで調整したベクトル
		public TouchPhase phase;		// タッチの状態
		public Vector2 deltaPositionNative;	// (calc)直前のタッチ情報との移動量
		public int id;					// ポインタID
		public Vector2 startPosition;	// 移動を開始したときの座標

		public long downTime;			// 押し始めた時間(msec)
		public long upTime;				// 離した時間(msec) 未離の場合-1
		public long prevMoveTime;		// 直前の移動時間(msec)
		public long nowTime;			// 計算した今回の時間(msec)
		public long deltaTime;			// (calc)nowTime-prevMoveTime
		public long totalTime;			// 押し始めた時間-upまたは今回の時間
		public Vector2 totalMove;		// 離された位置-押し始めた位置(未離の場合、今回位置)
		public Vector2 calcTotalMove;	// (calc)totalMoveをcalcPosで調整したベクトル
		public KeyCode keyCode;
	}
}

/*
 * Turns NGUI press, drag, click and scroll callbacks into gesture messages sent to receiveObject.
 * OnPress and OnDrag record each touch by ID in m_touchDataList. Each frame, Update first has
 * EventHandler read that list to send slide, swipe, two-finger drag or pinch. ReleaseTouchData
 * then drops lifted touches and copies position into prevPosition, so the next frame's deltas
 * start from there. A tap or double tap clears the list outright, and the list is null rather than
 * empty when nothing is tracked.
 */
using UnityEngine;

// タッチイベント
[AddComponentMenu("WLUI/Interaction/Touch Event")]
public class WLTouchEvent : MonoBehaviour
{
	[System.Serializable]
	public class TouchData
	{
		/// <summary>
		/// Matched against UICamera.currentTouchID, so that later press and drag events find the
		/// same entry.
		/// </summary>
		public int		touchId = 0;
		public Vector2	position;
		public Vector2	prevPosition;
		public Vector2	startPosition;
		public bool		pressed = false;
		/// <summary>
		/// A lifted touch stays in the list for one more Update, so EventHandler can still report a
		/// swipe before ReleaseTouchData removes it.
		/// </summary>
		public bool		unpressed = false;
	}

	public TouchData[] m_touchDataList = null;

	public GameObject receiveObject = null;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// Gestures must be read before ReleaseTouchData overwrites prevPosition; in the other
		// order every delta would be zero.
		EventHandler();

		ReleaseTouchData();
	}

	// 押された
	void OnPress(bool pressed)
	{
		int touchId = UICamera.currentTouchID;
		if (pressed) {
			if (m_touchDataList == null) {
				// １本指
				m_touchDataList = new TouchData[1];
				TouchData data = new TouchData();
				data.touchId = touchId;
				data.position = UICamera.currentTouch.pos;
				data.startPosition = data.position;
				data.prevPosition = data.position;
				data.pressed = true;
				m_touchDataList[0] = data;
			}
			else {
				// ２本以上
				// 同じIDのデータを検索する
				bool found = false;
				for (int i = 0; i < m_touchDataList.Length; i++) {
					// A touch ID already in the list is pressed again in place, and any pending
					// release for it is cancelled.
					if (m_touchDataList[i].touchId == touchId) {
						m_touchDataList[i].position = UICamera.currentTouch.pos;
						m_touchDataList[i].pressed = true;
						m_touchDataList[i].unpressed = false;
						found = true;
						break;
					}
				}
				if (!found) {
					// 本数が減って、タッチＩＤが変わる時があるので、見つからなければ、追加する
					// サイズを１つ大きくしたものを作る
					TouchData[] tmp = new TouchData[m_touchDataList.Length + 1];
					// コピー
					for (int i = 0; i < m_touchDataList.Length; i++) {
						tmp[i] = m_touchDataList[i];
					}
					// タッチデータを追加
					TouchData data = new TouchData();
					data.touchId = touchId;
					data.position = UICamera.currentTouch.pos;
					data.startPosition = data.position;
					data.prevPosition = data.position;
					data.pressed = true;
					// The new touch starts with all three positions equal, so its first movement
					// delta is zero.
					tmp[m_touchDataList.Length] = data;
					// 入れ替える
					m_touchDataList = tmp;
				}
			}
		}
		else {
			// A release only flags the entry; removal is left to ReleaseTouchData in the next
			// Update.
			if (m_touchDataList != null) {
				for (int i = 0; i < m_touchDataList.Length; i++) {
					if (m_touchDataList[i].touchId == touchId) {
						m_touchDataList[i].position = UICamera.currentTouch.pos;
						m_touchDataList[i].unpressed = true;
						break;
					}
				}
			}
		}

		if (receiveObject != null) {
			receiveObject.SendMessage("OnTouchPress", pressed, SendMessageOptions.DontRequireReceiver);
		}
	}

	// 引っ張られている
	void OnDrag()
	{
		if (m_touchDataList != null) {
			int touchId = UICamera.currentTouchID;
			for (int i = 0; i < m_touchDataList.Length; i++) {
				if (m_touchDataList[i].touchId == touchId) {
					// prevPosition takes the old position so EventHandler sees this drag's
					// movement; when several drags arrive in one frame, only the last step
					// remains.
					m_touchDataList[i].prevPosition = m_touchDataList[i].position;
					m_touchDataList[i].position = UICamera.currentTouch.pos;
				}
			}
		}
	}
	
	// 不要なタッチ情報を削除する
	void ReleaseTouchData()
	{
		if (m_touchDataList == null) {
			return;
		}
		// 残りの個数をカウントして、prevPositionを更新する
		int left = m_touchDataList.Length;
		for (int i = 0; i < m_touchDataList.Length; i++) {
			if (m_touchDataList[i].unpressed) {
				left--;
			}
			// 前回位置を更新
			m_touchDataList[i].prevPosition = m_touchDataList[i].position;
		}
		// 残りの個数が間違っているとき
		if (left != m_touchDataList.Length) {
			if (left == 0) {
				// When every touch has been lifted, the list goes back to null rather than to an
				// empty array.
				m_touchDataList = null;
			}
			else {
				// For example, three entries with the middle one lifted yield a two-entry array
				// that keeps the first and third in order.
				TouchData[] tmp = new TouchData[left];
				// 残りを回す
				int j = 0;
				for (int i = 0; i < m_touchDataList.Length; i++) {
					if (!m_touchDataList[i].unpressed) {
						// 入る
						tmp[j] = m_touchDataList[i];
						j++;
					}
				}
				// 入れ替える
				m_touchDataList = tmp;
			}
		}
		// When NGUI reports no input sources, every remaining entry is flagged, so the next frame
		// removes it.
		if (UICamera.CountInputSources() == 0) {
			// 指を全部離した直後にはまだ、入力デバイス数が＋１なので０ではないが、ほっておけば影響はない
			if (m_touchDataList == null) {
				// もともと、シングルタッチだもん...
				return;
			}
			for (int i = 0; i < m_touchDataList.Length; i++) {
				if (!m_touchDataList[i].unpressed) {
					// これでマルチタッチでも離された状態になるはず
					m_touchDataList[i].unpressed = true; 
				}
			}
		}
	}

	// タップ
	void OnClick()
	{
		if (receiveObject != null) {
			receiveObject.SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
		}
		// Discards all tracked touches, so no slide or swipe follows from the tap.
		m_touchDataList = null;
	}

	// ダブルタップ
	void OnDoubleClick()
	{
		Debug.Log("OnDoubleClick");
		if (receiveObject != null) {
			receiveObject.SendMessage("OnDoubleTap", SendMessageOptions.DontRequireReceiver);
		}
		m_touchDataList = null;
	}

	// マウスホイール
	void OnScroll(float delta)
	{
		if (receiveObject != null) {
			// The wheel delta is scaled by 300 and sent as a pinch, so the receiver can handle
			// both wheel and pinch in one handler.
			receiveObject.SendMessage("OnPinch", delta * 300f, SendMessageOptions.DontRequireReceiver);
		}
	}

	// ピンチ、２本指ドラッグ、スワイプ、スライド
	void EventHandler()
	{
		if (m_touchDataList == null) {
			return;
		}

		// Only exactly one or two tracked touches produce gestures; three or more send nothing.
		if (m_touchDataList.Length == 2) {
			// ２本指
			Vector2 diff1 = m_touchDataList[0].position - m_touchDataList[0].prevPosition;
			Vector2 diff2 = m_touchDataList[1].position - m_touchDataList[1].prevPosition;
			// 指の移動方向が同じかどうか
			if (Vector2.Dot(diff1, diff2) > 0f) {
				// 方向が同じなら
				Vector2 vec;
				// ドラック
				vec = new Vector2();
				// On each axis the drag takes the larger movement in the first finger's direction:
				// diff1.x 3 with diff2.x 5 gives 5, and -3 with -5 gives -5.
				if (diff1.x > 0f) {
					vec.x = (diff1.x > diff2.x) ? diff1.x : diff2.x;
				}
				else {
					vec.x = (diff1.x < diff2.x) ? diff1.x : diff2.x;
				}
				if (diff1.y > 0f) {
					vec.y = (diff1.y > diff2.y) ? diff1.y : diff2.y;
				}
				else {
					vec.y = (diff1.y < diff2.y) ? diff1.y : diff2.y;
				}
				if (receiveObject != null) {
					receiveObject.SendMessage("OnDoubleFingerDrag", vec, SendMessageOptions.DontRequireReceiver);
				}
			}
			else {
				// 前回２点間距離
				float prevTouchDistance = (m_touchDataList[0].prevPosition - m_touchDataList[1].prevPosition).magnitude;
				// 今回２点間距離
				float currentTouchDistance = (m_touchDataList[0].position - m_touchDataList[1].position).magnitude;
				// ２点間距離の変化
				float distanceDelta = currentTouchDistance - prevTouchDistance;
				// A dot product of zero or less, including one finger standing still, counts as a
				// pinch; the value is the change in finger distance, positive when the fingers
				// spread.
				if (receiveObject != null) {
					receiveObject.SendMessage("OnPinch", distanceDelta, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else if (m_touchDataList.Length == 1) {
			// １本指
			Vector2 diff = m_touchDataList[0].position - m_touchDataList[0].prevPosition;
			if (receiveObject != null) {
				receiveObject.SendMessage("OnSlide", diff, SendMessageOptions.DontRequireReceiver);
			}
			if (m_touchDataList[0].unpressed) {
				// スワイプ
				Vector2 swipeDiff = m_touchDataList[0].position - m_touchDataList[0].prevPosition;
				if (receiveObject != null) {
					receiveObject.SendMessage("OnSwipe", swipeDiff, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}

/*
 * Runs inspector-configured event delegates when game-pad keys are pressed. Each frame it checks
 * every entry's key with util.MultiKeyInput.oneCheckKey, then tries that entry's targets in order
 * and stops at the first delegate whose Execute returns true. A target whose GameObject is set but
 * inactive is skipped, while a target with no GameObject is always tried.
 */
using UnityEngine;

public class GamePadEvent : MonoBehaviour
{
	/// <summary>
	/// Values are passed as ints to oneCheckKey; KEY_1 to KEY_9 continue from KEY_0 as 11 to 19.
	/// </summary>
	public enum KeyCode
	{
		None	= 0,
		SELECT	= 20,
		CLEAR	= 21,
		UP		= 3,
		DOWN	= 0,
		LEFT	= 1,
		RIGTHT	= 2,
		MENU	= 35,
		KEY_F	= 60,
		KEY_0	= 10,
		KEY_1,
		KEY_2,
		KEY_3,
		KEY_4,
		KEY_5,
		KEY_6,
		KEY_7,
		KEY_8,
		KEY_9,
	}

	[System.Serializable]
	private class TargetData
	{
		public GameObject	m_target;
		public EventDelegate	m_event;
	}

	[System.Serializable]
	private class EventData
	{
		public KeyCode		m_keyCode;
		public TargetData[]	m_targetList;
	}

	[SerializeField]
	private EventData[]		m_eventList;

	private util.MultiKeyInput	m_multiKeyInput = new util.MultiKeyInput();

	void Start()
	{
	}
	
	void Update()
	{
		// イベントデータがない場合は戻る.
		if( m_eventList == null ) {
			return;
		}

		// イベントリストの件数分ループ.
		foreach( EventData eventData in m_eventList ) {
			// イベント情報が存在しない場合はスキップ.
			if( eventData == null ) {
				continue;
			}

			// キーの入力情報取得.
			if( m_multiKeyInput.oneCheckKey((int)eventData.m_keyCode) ) {
				// ターゲットリストがない場合は処理をスキップ.
				if( eventData.m_targetList == null ) {
					continue;
				}

				// ターゲットリストの件数分ループ.
				foreach( TargetData targetData in eventData.m_targetList ) {
					// ターゲット情報がない場合はスキップ.
					if( targetData == null ) {
						continue;
					}

					// 対象オブジェクトが指定されていて、かつ、有効状態でない場合は処理をスキップ.
					if( targetData.m_target != null && !targetData.m_target.activeSelf ) {
						continue;
					}

					// 実行可能なイベントか確認.
					if( targetData.m_event == null ) {
						continue;
					}

					// 実行処理の成否判定.
					if( targetData.m_event.Execute() ) {
						// 実行成功したら終了.
						break;
					}
				}
			}
		}
	}
}

using System.Collections;
using UnityEngine;
using misaRex;

/// <summary>
/// ゲームループ。最初のシーンの "GameLoop" オブジェクトに付き、GameMain を作って毎フレーム動かす。
/// </summary>
public class GameLoop : MonoBehaviour
{
	/// <summary>コルーチンとして動かす処理 (startCoroutine に渡す)</summary>
	public delegate IEnumerator CoroutineFunc();

	/// <summary>起動時の背景 (ModeConnectAccount.start で消す)</summary>
	public GameObject m_startBackground;

	private static GameLoop s_instance;

	private GameMain m_gameMain;

	void Awake()
	{
		s_instance = this;
	}

	void Start()
	{
		m_gameMain = GameMain.getInstance();
		m_gameMain.initialize();
	}

	void Update()
	{
		// APP_EXIT でゲームループを終える
		if (!m_gameMain.proceed())
		{
			enabled = false;
			Application.Quit();
		}
	}

	/// <summary>MonoBehaviour を持たないクラスからコルーチンを動かす</summary>
	public static void startCoroutine(CoroutineFunc func)
	{
		s_instance.StartCoroutine(func());
	}
}

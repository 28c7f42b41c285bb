using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// モデルの GameObject に付くコンポーネント: モデルのパラメータと、再生中のモーションの状態を持つ
/// (アニメーションの描画は無い)。
/// </summary>
public class ModelBehaviour : MonoBehaviour
{
	/// <summary>
	/// モーションの長さ(ms)。アニメーションクリップはエンジンのアセットで読めないので一定とする。
	/// </summary>
	public const long MOTION_LENGTH = 2000L;

	/// <summary>
	/// キャラクターの環境光: 環境光を取るマップのコライダーを持つ
	/// </summary>
	public static class CharaAmbient
	{
		private static Collider s_mapCollider = null;

		public static void SetMapCollider(Collider mapCollider)
		{
			s_mapCollider = mapCollider;
		}
	}

	private List<object>	m_params = new List<object>();

	private int		m_motionId = -1;		// 再生中のモーション (-1:無し)
	private bool	m_motionLoop = false;
	private long	m_motionStartTime = 0L;	// モーション開始時刻(ms)
	private long	m_nowTime = 0L;			// モデルの現在時刻(ms)

	/// <summary>
	/// 型 T のパラメータを返す (無ければ null)
	/// </summary>
	public T GetParam<T>() where T : class
	{
		foreach (object p in m_params)
		{
			T t = p as T;
			if (t != null)
			{
				return t;
			}
		}
		return null;
	}

	public void SetParam(object param)
	{
		m_params.Add(param);
	}

	/// <summary>
	/// モーションを始める
	/// </summary>
	public void playMotion(int motionId, bool loop, long nowTime)
	{
		m_motionId = motionId;
		m_motionLoop = loop;
		m_motionStartTime = nowTime;
		m_nowTime = nowTime;
	}

	public int getMotionId()
	{
		return m_motionId;
	}

	/// <summary>
	/// モデルの時刻を進める
	/// </summary>
	public void setTime(long nowTime)
	{
		m_nowTime = nowTime;
	}

	/// <summary>
	/// ループしないモーションが最後まで再生されたか (モーションが無いときも true)
	/// </summary>
	public bool isAnimEnd()
	{
		if (m_motionId < 0)
		{
			return true;
		}
		if (m_motionLoop)
		{
			return false;
		}
		return (m_nowTime - m_motionStartTime) >= MOTION_LENGTH;
	}
}

using System.Collections.Generic;

/// <summary>
/// キャラクターのチュートリアルの進み具合 (SV_CHARACTER_TUTORIAL_STATUS_LIST_NOTIFY の内容)。
/// 種類ごとに状態を持ち、無いものは NONE。
/// </summary>
public class TutorialStatusData
{
	/// <summary>チュートリアルの種類</summary>
	public enum Type
	{
		SKILL_TREE		= 1,
		STAT_ALLOCATION	= 2,
	}

	/// <summary>チュートリアルの状態</summary>
	public enum State
	{
		NONE		= 0,	// まだ
		STARTED		= 1,	// 途中
		FINISHED	= 2,	// 終わった
	}

	private Dictionary<Type, State> m_stateList = new Dictionary<Type, State>();

	public State getState(Type type)
	{
		State state;
		return m_stateList.TryGetValue(type, out state) ? state : State.NONE;
	}

	public bool isFinished(Type type)
	{
		return getState(type) == State.FINISHED;
	}
}

/*
 * Maps each tutorial kind to its state, read from a list notify; kinds the notify did not include
 * read as NONE.
 */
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
		// Missing kinds default to NONE, so isFinished is false for them.
		return m_stateList.TryGetValue(type, out state) ? state : State.NONE;
	}

	public bool isFinished(Type type)
	{
		return getState(type) == State.FINISHED;
	}

	/// <summary>SV_CHARACTER_TUTORIAL_STATUS_LIST_NOTIFY: int8 件数, 件数分 {int8 種類, int8 状態}</summary>
	public static TutorialStatusData recvTutorialStatusListNotify(util.BinaryAdapter binAdp)
	{
		TutorialStatusData data = new TutorialStatusData();
		// A count of zero or less leaves the map empty.
		int num = binAdp.readInt8();
		for (int i = 0; i < num; i++)
		{
			Type type = (Type)binAdp.readInt8();
			// A repeated kind overwrites the earlier entry; values are cast without checking, so
			// unknown numbers are kept as they are.
			data.m_stateList[type] = (State)binAdp.readInt8();
		}
		return data;
	}
}

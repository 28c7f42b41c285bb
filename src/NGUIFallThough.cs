/*
 * Makes this object NGUI's fall-through receiver while enabled, so input not caught by other
 * widgets reaches it. It keeps the set of touch IDs that are currently pressed and forwards every
 * press and release to an optional delegate.
 */
using UnityEngine;
using System;
using miveVan;

using System.Collections.Generic;

//インスペクタ上で指定したオブジェクトに、
//入力イベントをパススルーするクラス
public class NGUIFallThough : MonoBehaviour
{
	public OnNGUIFallThroughPress m_onFallThoughPress;
	
	/// <summary>
	/// Used as a set keyed by touch ID: a repeated press for the same ID is ignored, and the set is
	/// emptied whenever the component is enabled or disabled.
	/// </summary>
	Dictionary<int,int> m_pressedList = new Dictionary<int, int>();
	
	public bool IsPressed
	{
		get
		{
			return ( 0 < m_pressedList.Count );
		}
	}
	
	public int PressedCount
	{
		get
		{
			return m_pressedList.Count;
		}
	}

	void OnEnable()
	{
		UICamera.fallThrough = this.gameObject;
        m_pressedList.Clear();
	}
	
	void OnDisable()
	{
		UICamera.fallThrough = null;
        m_pressedList.Clear();
	}

	void Start()
	{
	}

	void Update()
	{
	}
	
	// 入力イベント
	void OnPress(bool pressed)
	{
        int key = UICamera.currentTouchID;
		if ( pressed )
		{
			if ( !m_pressedList.ContainsKey( key ) )
			{
				m_pressedList.Add( key, 1);
			}
		}
		else
		{
			if ( m_pressedList.ContainsKey( key ) )
			{
				m_pressedList.Remove( key );
			}
		}
		
		if ( m_onFallThoughPress != null )
		{
			m_onFallThoughPress( pressed, UICamera.currentTouchID );
		}
	}

    /// <summary>
    /// OnPressを返します。
    /// デリゲートでよんでください
    /// </summary>
    /// <param name="press"></param>
    /// <param name="touchID"></param>
    public delegate void OnNGUIFallThroughPress(bool press, int touchID);
}

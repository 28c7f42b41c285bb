/*
 * Queues item-drop notices and shows them one at a time through a single ItemDropGetControl
 * instantiated from a Resources prefab. Init must run first to load the prefab. Add appends
 * entries, and proceed, called each frame, either waits for the running notice to end and hides it
 * or, once any treasure-box delay has passed, starts the oldest queued entry.
 */
using UnityEngine;
using System.Collections.Generic;
using drawLib;
using misaRex;
using mldUtil;
using util;

internal class ItemDropGetData
{
	public ItemDropGetData(string message,int rank,int extraEffect)
	{
		m_message = message;
		m_rank = rank;
		m_extraEffect = extraEffect;
	}
		
	public int m_rank;
	public int m_extraEffect;
	public string m_message = string.Empty;
}

//	メッセージ表示管理
public class ItemDropGetManager
{
	private const string prefabBasePath = "prefabs/ekoNGUI/ItemDropGet/Legacy";
	// レアリティの数に合わせること
	private const int MIN_ITEM_RANK = 0;
	/// <summary>
	/// Add rejects ranks outside this range, which matches the five-entry rank tables in
	/// ItemDropGetControl.
	/// </summary>
	private const int MAX_ITEM_RANK = 4;
		
	// 変数

	GameObject 	m_preafab;
	GameObject 	m_object;
	bool		m_playing;
	ItemDropGetControl  m_ctrl;
	List<ItemDropGetData> m_list = new List<ItemDropGetData>();
	/// <summary>
	/// Scaled time since the treasure-box delay was armed; proceed compares it with m_delay.
	/// </summary>
	float	m_timer;
	float	m_delay;
	string m_prefabPath = prefabBasePath+"/ItemDropGet";
	public void Init()
	{
		// Any previous instance is destroyed, so repeated Init calls leave a single notice object.
		if(m_object)
		{
			GameObject.Destroy(m_object);

			m_ctrl = null;
			m_object = null;
		}
		
		m_preafab = Resources.Load<GameObject>(m_prefabPath);
		m_object = GameObject.Instantiate(m_preafab) as GameObject;
		
		m_ctrl = m_object.GetComponent<ItemDropGetControl>();
		
		m_object.SetActive(false);
		m_timer = 0;
		m_delay = 0.0f;
	}
	
	//	時間経過
	public void proceed()
	{
		if(!m_ctrl)
		{
			return;
		}
		
		m_timer += Time.deltaTime;
		
		if(m_playing)
		{
			// When the control reports its end, Stop hides it; the next entry starts on the
			// following proceed call.
			if(!m_ctrl.IsPlaying())		// 終了してたら非表示にする
			{					
				m_playing = false;
				
				m_ctrl.Stop();
			}																
		}
		else
		{
			// 待ち時間
			if(m_delay > 0.0f)
			{
				// A delay of 2 seconds armed in Add lets the first entry start on the first
				// proceed after the timer passes 2.0.
				if(m_timer > m_delay)
				{
					m_delay = 0.0f;
				}
			}
			
			if(m_delay == 0.0f)
			{
				if(m_list.Count > 0)
				{
					// Recreates the object if it was destroyed elsewhere, reusing the prefab
					// loaded by Init.
					if(!m_object)
					{
						m_object = GameObject.Instantiate(m_preafab) as GameObject;
	
						m_ctrl = m_object.GetComponent<ItemDropGetControl>();
					}
					
					if(m_object && m_ctrl != null)
					{
						m_object.SetActive(true);
						
						m_ctrl.Play(m_list[0].m_message, m_list[0].m_rank, m_list[0].m_extraEffect);
						
						m_playing = true;
						// The entry is removed only after Play is called, so it stays queued while
						// the object or control is missing.
						m_list.RemoveAt(0);
					}
				}
			}
		}
	}
	//	先に追加されたものから表示

	public void Add(string message,int rank,bool withTreasureBox,int extraEffect)
	{
		if(rank < MIN_ITEM_RANK || rank > MAX_ITEM_RANK)
		{
			return;
		}

		// The delay is armed only when a treasure-box entry arrives on an empty queue; entries
		// added behind it do not restart the wait.
		if(m_list.Count == 0 && withTreasureBox)
		{
			m_timer = 0.0f;
			m_delay = 2.0f;
		}
		
		m_list.Add(new ItemDropGetData(message,rank,extraEffect));
	}

	public void clear()
	{
		m_list.Clear();
		
		if(m_ctrl)
		{
			m_ctrl.Stop();
		}
		
		m_timer = 0;
		m_delay = 0.0f;
		m_playing = false;
	}

	public void draw()
	{
	}
	
	public bool empty()
	{
		return (m_list.Count == 0);
	}
	
	public void disable()
	{
		if(m_ctrl)
		{
			m_ctrl.Stop();
		}
		m_playing = false;
	}

	public bool isPlaying()
	{
		return m_playing;
	}
};

/*
 * Shows two frame-rate figures on a label while the shared game data's m_showNetState flag is set:
 * the rate of the last frame, then the mean rate over up to the last 60 frames. Update records
 * every frame's delta in a 60-slot ring buffer whether or not the label is shown, so the average
 * is already filled when display is switched on.
 */
using UnityEngine;
using System;
using misaRex;
using miveVan;

/// <summary>
/// FPS表示クラス
/// </summary>
public class FpsState : MonoBehaviour
{
	[SerializeField]
	private UILabel m_label;


	private GameDataSet m_iGDS = null;
	private GameDataSet cachedGDS
	{
		get
		{
			if(m_iGDS == null)
			{
				m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			}
			return m_iGDS;
		}
	}

	private int m_idxR;
	private int m_idxW;
	private int m_count;
	private float[] m_buffers = new float[60];

	private void Awake()
	{
		if(m_label == null)
		{
			m_label = this.GetComponent<UILabel>();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		m_count = 0;
		m_idxR = 0;
		m_idxW = 0;
		GameDataSet gds = cachedGDS;
		if(gds != null)
		{
			WLUITools.SetEnabled(m_label, false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		addTime(Time.deltaTime);

		// gameDataSetで管理
		GameDataSet gds = cachedGDS;
		if(gds != null)
		{
			WLUITools.SetEnabled(m_label, gds.m_showNetState);
			if(gds.m_showNetState == true)
			{
				// 処理落ちとFPS値を表示
				float fps0 = calcFps();
				float fps1 = 1.0f / Time.deltaTime;
				string text0 = String.Format("{0,3:N2}  {1,3:N2}", fps1, fps0);
				WLUITools.SetLabel(m_label, text0);
			}
		}
	}

	private void addTime(float t)
	{
		m_buffers[m_idxW] = t;
		if(++m_idxW >= m_buffers.Length)
		{
			m_idxW = 0;
		}
		if(m_count < m_buffers.Length)
		{
			++m_count;
		}
		
		// When the write index catches up with the read index the buffer is full, so the read
		// index moves on one slot; calcFps sums m_count slots starting there and wraps to index 0.
		if(m_idxW == m_idxR)
		{
			++m_idxR;
			if(m_idxR >= m_buffers.Length)
			{
				m_idxR = 0;
			}
		}
	}

	private float calcFps()
	{
		int cnt =  0;
		float  sum =  0;
		
		for(int i = m_idxR; cnt < m_count && i < m_buffers.Length; ++i, ++cnt)
		{
			sum += m_buffers[i];
		}
		for(int i = 0; cnt < m_count && i < m_buffers.Length; ++i, ++cnt)
		{
			sum += m_buffers[i];
		}
		
		float ret = 0.0f;
		if(cnt == 0)
		{
			return ret;
		}
		
		ret = sum / cnt;
		// Example: 60 deltas of 0.02 s average 0.02, giving 50 fps; an average this close to zero
		// is reported as 1000 instead of being divided.
		if(ret < 0.0000001f)
		{
			return 1000.0f;
		}
		
		float f = 1.0f / ret;
		return f;
	}
}

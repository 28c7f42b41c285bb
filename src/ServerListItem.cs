/*
 * A server entry that shows a server's name, status text and a 0-to-1 slider. On click it passes
 * the id stored by setItem to OnClickCallback if one is set; before any setItem that id is empty.
 */
using System;
using UnityEngine;

public class ServerListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_name;

	[SerializeField]
	private UILabel m_condition;

	[SerializeField]
	private UISlider m_slider;

	private string m_serverId = string.Empty;

	public Action<string> OnClickCallback { get;set; }

	public void setItem(string serverId, string serverName, string condition, float percent)
	{
		this.m_name.text = serverName;
		this.m_condition.text = condition;
		this.m_slider.value = percent;
		this.m_serverId = serverId;
	}

	public void OnClickItem()
	{
		if (OnClickCallback != null)
		{
			OnClickCallback(this.m_serverId);
		}
	}
}

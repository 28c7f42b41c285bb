using UnityEngine;

/// <summary>
/// Plain field holder with no behavior; callers fill fields directly.
/// </summary>
public class GuiManPushData
{
	public string name;
	public int priority;
	public miveVan.LayoutObject parent;
	public int parentPriority;
	
	/// <summary>
	/// Leaves name and parent null, both priorities zero.
	/// </summary>
	public GuiManPushData()
	{
	}
}

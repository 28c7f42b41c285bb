/*
 * Moves this UI object to follow the mouse, taking the screen position as an offset from the
 * screen centre divided by the resolution scale; it deactivates itself in Start.
 */
using UnityEngine;
using miveVan;

public class MouseCursorPC : MonoBehaviour
{
	private WLResolutionSettings m_wlResoSettings;
	
	private void Awake()
	{
		m_wlResoSettings = WLUITools.FindResolutionSettings();
	}
	
	private void Start()
	{
		this.gameObject.SetActive(false);
	}
	
	private void Update()
	{
		Vector2 ret = (Vector2)InputUnity.MousePosition;
		float resScale = 1.0f / m_wlResoSettings.GetScale(WLResolutionSettings.ScaleType.RESO_SCALE);

		int x = (int)( (ret.x - Screen.width * 0.5f) * resScale );
		int y = (int)( (ret.y - Screen.height * 0.5f) * resScale );
		this.gameObject.transform.localPosition = new Vector3(x, y, 0.0f);
	}
}

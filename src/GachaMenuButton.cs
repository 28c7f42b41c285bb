/*
 * Enables or disables the UIButton and the GachaBadgeControl on this same object together,
 * skipping whichever is absent.
 */
using UnityEngine;

public class GachaMenuButton : MonoBehaviour
{
	public void setMenuEnable(bool enable)
	{
		UIButton uiButton = this.gameObject.GetComponent<UIButton>();
		if (uiButton != null)
		{
			uiButton.isEnabled = enable;
		}

		GachaBadgeControl gachaBadgeControl = this.gameObject.GetComponent<GachaBadgeControl>();
		if (gachaBadgeControl != null)
		{
			gachaBadgeControl.isEnabled = enable;
		}
	}
}

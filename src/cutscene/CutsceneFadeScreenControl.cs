/*
 * A full-screen NGUI overlay that, on Awake, moves under the scene's UIRoot, resets its local
 * transform, anchors its widget to the root and hides itself. Callers then show it with SetActive
 * and tint it with SetColor.
 */
namespace cutscene
{
	public class CutsceneFadeScreenControl : UnityEngine.MonoBehaviour
	{
		public const string preafab = "prefabs/ekoNGUI/Cutscene/FadeScreen";

		private void Awake()
		{
			// A UIRoot must exist when Awake runs; if none is found, the parent assignment throws.
			UIRoot uIRoot = UnityEngine.Object.FindObjectOfType(typeof(UIRoot)) as UIRoot;
			this.gameObject.transform.parent = uIRoot.transform;
			this.gameObject.transform.localPosition = UnityEngine.Vector3.zero;
			this.gameObject.transform.localRotation = UnityEngine.Quaternion.identity;
			this.gameObject.transform.localScale = UnityEngine.Vector3.one;
			UIWidget component = this.gameObject.GetComponent<UIWidget>();
			if (component != null)
			{
				component.SetAnchor(uIRoot.transform);
			}
			this.gameObject.SetActive(false);
		}

		public void SetActive(bool active)
		{
			this.gameObject.SetActive(active);
		}

		public void SetColor(UnityEngine.Color color)
		{
			UISprite component = this.GetComponent<UISprite>();
			if (component != null)
			{
				component.color = color;
			}
		}
	}
}

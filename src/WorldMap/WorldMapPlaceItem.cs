/*
 * Keeps a screen-space UI marker (icon plus name label) over a fixed point on the 3D world map.
 * SetParam first supplies the camera, map transform, UI root and area data, and sets the label's
 * text, color and button state. Update then reprojects the point every frame, scaling and fading
 * the marker by camera distance. HighlightLabel and the area-match flag keep the marker fully
 * opaque, and taps forward the area id to the map control.
 */
using UnityEngine;
using gameMainParts;
using WorldMap;

namespace WorldMap {
	/// <summary>
	/// ワールドマップ上に存在する配置アイテム
	/// </summary>
	public class WorldMapPlaceItem : MonoBehaviour {
		[SerializeField] private Transform m_transSelectScale;
		[SerializeField] private Transform m_worldMapTransform;
		[SerializeField] private Camera m_worldMapCamera;
		[SerializeField] private UISprite m_icon;
		[SerializeField] private UILabel m_nameLabel;
		[SerializeField] private UIWidget m_widget;
		
		[SerializeField] private float m_minScale = 0.5f;
		[SerializeField] private float m_maxScale = 1.5f;
		[SerializeField] private float m_defaultDistance = 400.0f;
		[SerializeField] private float m_scaleRate = 0.003f;
		[SerializeField] private string TELEPO_ENABLE = "worldmap_telepo";
		[SerializeField] private string TELEPO_DISABLE = "worldmap_telepo_lock";
		private const int LABEL_LOW_DEPTH = 102;
		private const int LABEL_HIGH_DEPTH = 108;
		private UIRoot m_uiRoot;
		private WorldMapControl m_mapControl;
		private bool m_isInit = false;

		public StageAdapter.WorldMapAreaData m_areaData;
		public Vector3 m_placePosition;
		private bool m_isSelected;
		public Transform IconTransform {
			get {
				return m_icon.transform;
			}
		}
		public Transform m_transScale {
			get {
				return m_transSelectScale;
			}
		}
		private bool m_same;

		void Start () {
			m_isInit = true;
		}

		void Update () {
			if (m_isInit) {
				//WorldMapの座標を足して画面位置を出し、カメラとのベクトルを取って位置を合わせる。
				Vector3 p = m_worldMapTransform.position + m_placePosition;
				Vector3 scpoint = m_worldMapCamera.WorldToScreenPoint(p);
				Vector3 campoint = p - m_worldMapCamera.transform.position;
				// A dot product under 0.45 means the point lies more than about 63 degrees off the
				// camera's forward axis or behind it, so the marker is collapsed to zero scale.
				if (Vector3.Dot(campoint.normalized, m_worldMapCamera.transform.forward) < 0.45f) {
					//画面外にある際は表示しない。
					transform.localScale = Vector3.zero;
				} else {
					// Converts screen pixels to UIRoot units: with manualHeight 720 on a
					// 1080-pixel screen, rate is about 0.667, so screen x 1500 on a 1920-wide
					// screen maps to (1500-960)*0.667 = 360.
					float rate = (float)m_uiRoot.manualHeight / (float)Screen.height;
					transform.localPosition = new Vector3((scpoint.x - Screen.width / 2) * rate, (scpoint.y - Screen.height / 2) * rate, 0.0f);
					
					// Distance uses the camera's own x, so only the y and z offsets count.
					float cdist = Vector3.Distance(m_worldMapCamera.transform.position, new Vector3(m_worldMapCamera.transform.position.x, p.y, p.z));
					// With the defaults, cdist 300 gives 1 + 100*0.003 = 1.3, and cdist 800 gives
					// -0.2, which is clamped to 0.5.
					var scale = Mathf.Clamp(1.0f + (m_defaultDistance - cdist) * m_scaleRate, m_minScale, m_maxScale);
					transform.localScale = Vector3.one * scale;
					
					// Unselected markers stay opaque up to distance 700 and fade linearly to zero
					// at 900; at 800, alpha is 0.5.
					m_widget.alpha = (m_isSelected || m_same) ? 1 : (1.0f - Mathf.Clamp01(Mathf.Clamp(cdist - 700, 0.0f, 3000.0f) / 200.0f));
				}
			}
			
		}
		
		public void SetParam(WorldMapControl mapControl, UIRoot root, StageAdapter.WorldMapAreaData area, Camera cam, Transform mapTrans, Color col, bool cost, bool same, bool opened) {
			m_areaData = area;
			m_mapControl = mapControl;
			m_uiRoot = root;
			m_worldMapCamera = cam;
			m_worldMapTransform = mapTrans;
			m_placePosition = new Vector3(area.m_xpos, area.m_ypos, area.m_zpos);
			m_icon.spriteName = TELEPO_ENABLE;
			m_icon.color = area.m_enable ? Color.white : Color.gray;
			m_nameLabel.text = opened ? area.m_name.ToString() : "？？？";
			m_nameLabel.color = col;
			m_same = same;
			// The same branch is checked first, so it wins over a failed cost or enable check.
			if (same) {
				m_nameLabel.gameObject.GetComponent<UIButton>().enabled = false;
				m_nameLabel.color = Color.green;
				m_transSelectScale.localScale = Vector3.one * 1.25f;//選択肢的なマークを使わないので、代わりに拡大しておく。
			} else if (!cost || !area.m_enable) {
				//お金・解禁状態が足りない時は選択できなくする。
				m_nameLabel.gameObject.GetComponent<UIButton>().enabled = false;
				m_nameLabel.color = Color.gray;
				m_transSelectScale.localScale = Vector3.one;
			}
			m_isInit = true;
		}
		
		public void EnableIcon(bool f) {
			m_icon.gameObject.SetActive(f);
		}

		public void TapPlaceItem() {
			m_mapControl.TapPlaceItem(m_areaData.m_id);
		}

		/// <summary>
		/// Overwrites the green or gray label color set in SetParam, and raises the label's draw
		/// depth while selected.
		/// </summary>
		public void HighlightLabel(bool f) {
			m_nameLabel.color = f ? Color.yellow : Color.white;
			m_nameLabel.depth = f ? LABEL_HIGH_DEPTH : LABEL_LOW_DEPTH;
			m_isSelected = f;
		}
	}
}

/*
 * Shows or hides a map-name widget depending on the player's distance, while Init stores the area
 * warp id and sets the label text.
 */
using UnityEngine;

public class NextMapNameBB : MonoBehaviour
{
	[SerializeField]
	private UIWidget m_baseWidget = null;
	[SerializeField]
	private UILabel m_labelMapName = null;
	public int m_areaWarpId;
	private misaRex.GameDataSet	m_iGDS = null;
	[SerializeField]
	private float	m_showRange = 1200.0f;

	private void SetupEko()
	{
		// The game data set is fetched lazily and retried every frame until it is non-null.
		if (m_iGDS == null) {
			m_iGDS = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance ().getInstance (misaRex.INSTANCEID.GAMEDATASET);
		}
	}
	// Use this for initialization
	void Start ()
	{
		SetupEko ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		SetupEko ();
		if (m_baseWidget != null && m_iGDS != null) {

			// The player position is rebuilt with its X sign flipped before the distance is taken.
			Vector3 playerPos = new Vector3 (-m_iGDS.m_myPos.getX (), m_iGDS.m_myPos.getY (), m_iGDS.m_myPos.getZ ());
			
			Vector3 relative = this.transform.position - playerPos;
			
			float distance = Mathf.Sqrt (relative.sqrMagnitude);
			
			// The range is inclusive, 1200 units by default, and the widget is only toggled when
			// its active state differs.
			if (distance <= m_showRange) {
				if (m_baseWidget.gameObject.activeSelf != true) {
					m_baseWidget.gameObject.SetActive (true);
				}
			} else {
				if (m_baseWidget.gameObject.activeSelf == true) {
					m_baseWidget.gameObject.SetActive (false);
				}
			}
		}
	}
	
	public void Init(int areaWarpId, string mapName)
	{
		m_areaWarpId = areaWarpId;

		if (m_labelMapName != null) {
			m_labelMapName.text = mapName;
		}
	}
}

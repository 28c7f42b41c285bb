/*
 * Bonus get-item request page that masks the horizontal and vertical background frames while
 * enabled and owns an optional magic circle effect. Enabling adds one display mask per frame, and
 * m_masked keeps the add and release paired. Disabling destroys the circle and releases the masks.
 * The owner is notified from Start on the first activation and from OnEnable on later ones.
 */
using UnityEngine;

public class DressUpGachaBonusGetItemRequestControl : DressUpGachaBaseControl {

	[SerializeField]
	private GachaBGFrameControl m_bgFrameH = null;
	[SerializeField]
	private GachaBGFrameControl m_bgFrameV = null;

	[SerializeField]
	private GameObject m_prefabMagicCircle = null;
	[SerializeField]
	private GachaMagicCircleControl.MagicCircleType m_magicCircleType = GachaMagicCircleControl.MagicCircleType.BONUS;
	
	/// <summary>
	/// Keeps OnEnable from notifying before Start, which sends the first notification itself.
	/// </summary>
	private bool m_started = false;
	private bool m_masked = false;
	private GameObject m_magicCircle = null;
	
    private void OnEnable()
    {
		if(!m_masked){
			if(null != m_bgFrameH){
				m_bgFrameH.AddDispMask();
			}
			if(null != m_bgFrameV){
				m_bgFrameV.AddDispMask();
			}
			m_masked = true;
		}

		if(m_started && null != m_owner){
			m_owner.SendMessage("OnEnableGachaBonusGetItemRequestControl", this, SendMessageOptions.DontRequireReceiver);
		}
    }
	private void OnDisable()
	{
		// The magic circle is not kept across a disable.
		DestroyMagicCircle();

		if(m_masked){
			if(null != m_bgFrameH){
				m_bgFrameH.ReleaseDispMask();
			}
			if(null != m_bgFrameV){
				m_bgFrameV.ReleaseDispMask();
			}
			m_masked = false;
		}
	}
	private void Start()
	{
		if(null != m_owner){
			m_owner.SendMessage("OnEnableGachaBonusGetItemRequestControl", this, SendMessageOptions.DontRequireReceiver);
		}
		m_started = true;
	}

	private void DestroyMagicCircle()
	{
		if(null != m_magicCircle){
			GameObject.Destroy(m_magicCircle);
			m_magicCircle = null;
		}
	}

	/// <summary>
	/// Replaces any existing circle by destroying the old one first. With no prefab assigned the
	/// call leaves no circle but still records the type.
	/// </summary>
	public void CreateMagicCircle(GachaMagicCircleControl.MagicCircleType magicCircleType)
	{
		m_magicCircleType = magicCircleType;

		DestroyMagicCircle();
		
		if(null == m_prefabMagicCircle){
			return;
		}
		m_magicCircle = WLUITools.OpenPrefab(null, m_prefabMagicCircle, false, false);
		
		GachaMagicCircleControl m_magicCircleControl = m_magicCircle.GetComponent<GachaMagicCircleControl>();
		if(null != m_magicCircleControl){
			m_magicCircleControl.Init(m_magicCircleType);
		}
	}
}

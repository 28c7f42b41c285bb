/*
 * Loads a banner image through the item gacha manager and shows it in a UITexture, with a loading
 * indicator. SetImagePath stores a path and raises m_reload. Each frame, Update cancels any
 * earlier request, issues the new one, then polls getImage until a texture arrives or the load
 * state leaves LOADING. The texture is then sized by setTexture and the owner gets
 * OnUpdateTexture. The owner is also messaged on enable, and a pending request is cancelled on
 * destroy.
 */
using UnityEngine;

//--------------------------------------------------------------
//
//	GachaBannerControl
//
//--------------------------------------------------------------
public class GachaBannerControl : MonoBehaviour
{
	public GameObject			m_owner;
	[SerializeField]
	private UISprite			m_loadingIndicator;
	[SerializeField]
	private UITexture			m_uiTexture;
	[SerializeField]
	private Texture				m_texture;
	public FilterMode			m_filterMode;
	/// <summary>
	/// True sizes the widget to the texture's pixels; false fits the texture inside the widget's
	/// starting size.
	/// </summary>
	public bool					m_snap = false;

	public string				m_typeName = string.Empty;

	public ralleBex.ItemGachaManager.GachaType m_gachaType = ralleBex.ItemGachaManager.GachaType.NONE;
	public string				m_gachaId = string.Empty;
	[SerializeField]
	private string				m_imagePath = string.Empty;
	/// <summary>
	/// Starts true, so the first Update after the manager is found begins a load.
	/// </summary>
	public bool					m_reload = true;
	private bool				m_loading = true;
	/// <summary>
	/// Non-empty while this component holds a request with the manager. It is cancelled and cleared
	/// on reload and on destroy.
	/// </summary>
	private string				m_requestedImagePath = string.Empty;

	/// <summary>
	/// The box that non-snapped textures are fitted into, taken from the widget's size in Start.
	/// </summary>
	private int					m_initTexW = 1;
	private int					m_initTexH = 1;

	//ekorpg
	private ralleBex.ItemGachaManager m_itemGachaMan;

	void SetupEko()
	{
		if (m_itemGachaMan != null) return;
		misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
		m_itemGachaMan = (ralleBex.ItemGachaManager)im.getInstance(misaRex.INSTANCEID.ITEMGACHA_MANAGER);
	}

	/// <summary>
	/// Sends this GameObject to the owner's OnSetupGachaType; OnSetGachaType below is the message
	/// receiver that stores a type sent back.
	/// </summary>
	private void setupGachaType()
	{
		if (m_owner != null)
		{
			m_owner.SendMessage("OnSetupGachaType", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnSetGachaType(ralleBex.ItemGachaManager.GachaType type)
	{
		m_gachaType = type;
	}

	void OnEnable()
	{
		setupGachaType();
		if (m_owner != null)
		{
			m_owner.SendMessage ("OnEnableGachaBannerControl", this, SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// The old texture is cleared at once so the previous banner does not stay visible; the actual
	/// load happens in Update.
	/// </summary>
	public void SetImagePath(string imagePath, ralleBex.ItemGachaManager.GachaType gachaType)
	{
		m_gachaType = gachaType;
		m_imagePath = imagePath;
		m_reload = true;
		if (m_uiTexture != null)
		{
			m_uiTexture.mainTexture = null;
		}
	}
	/// <summary>
	/// Non-snap fit example: the box is 400x200 and the texture 800x200, so scaleW is 2 and scaleH
	/// is 1. The wider scale wins, giving 400x100, which keeps the aspect ratio inside the box.
	/// </summary>
	private void setTexture(Texture texture)
	{
		m_texture = texture;
		if (m_uiTexture != null)
		{
			m_uiTexture.mainTexture = texture;
			if(m_snap)
			{
				m_uiTexture.width	= texture.width;
				m_uiTexture.height	= texture.height;
			}
			else
			{
				float	aspectTexUV = 1.0f;
				if(texture.width != 0 && texture.height != 0)
				{
					aspectTexUV = (float)texture.width / (float)texture.height;
				}
				float	scaleW = (float)texture.width  / (float)m_initTexW;
				float	scaleH = (float)texture.height / (float)m_initTexH;
				int		newW,newH;
				if(scaleW > scaleH)
				{
					newW = m_initTexW;
					newH = (int)((float)texture.height/scaleW);
				}
				else 
				{
					newW = (int)((float)texture.width/scaleH);
					newH = m_initTexH;
				}
				m_uiTexture.width	= newW;
				m_uiTexture.height	= newH;
			}
		}
	}

	void OnDestroy()
	{
		if (m_uiTexture != null)
		{
			m_uiTexture.mainTexture	= null;
		}
		if (m_texture != null)
		{
			m_texture = null;
		}
		// Cancels an outstanding request so the manager does not keep loading for a destroyed
		// banner.
		if(m_requestedImagePath.Length > 0)
		{
			if(m_itemGachaMan != null)
			{
				m_itemGachaMan.cancelImage(m_requestedImagePath);
			}
			m_requestedImagePath = string.Empty;
		}
		m_loading = false;
		m_reload = false;
	}

	// Use this for initialization
	void Start ()
	{
		// The size is read before the texture is cleared, so the inspector-set widget size becomes
		// the fit box.
		if (m_uiTexture != null)
		{
			m_initTexW = m_uiTexture.width;
			m_initTexH = m_uiTexture.height;
			m_uiTexture.mainTexture	= null;
		}
		// Asks the owner for a type only when none was set beforehand.
		if(m_gachaType == ralleBex.ItemGachaManager.GachaType.NONE)
		{
			setupGachaType();
		}
	}
	// Update is called once per frame
	void Update ()
	{
		SetupEko();
		if(m_itemGachaMan == null)
		{
			return;
		}
		// A reload drops the previous request first, so the next request uses the current
		// m_imagePath.
		if(m_reload)
		{
			if(m_requestedImagePath.Length > 0)
			{
				m_itemGachaMan.cancelImage(m_requestedImagePath);
				m_requestedImagePath = string.Empty;
			}
			m_reload  = false;
			m_loading = true;
		}

		if(m_loading)
		{
			WLUITools.SetObjActive(m_loadingIndicator, true);

			if(m_imagePath.Length == 0)
			{
				m_loading = false;
			}

			if(m_requestedImagePath.Length <= 0)
			{
				// If the request is refused, loading stops; the indicator is hidden on the next
				// frame by the else branch.
				if(! m_itemGachaMan.requestImage(m_imagePath, m_filterMode))
				{
					m_loading = false;
				}
				else
				{
					m_requestedImagePath = m_imagePath;
				}
			}
			// Polled every frame until the texture is ready.
			if(m_requestedImagePath.Length > 0)
			{
				Texture texture = m_itemGachaMan.getImage(m_requestedImagePath);
				if(texture != null)
				{
					setTexture(texture);
					WLUITools.SetObjActive(m_loadingIndicator, false);
					if (m_owner != null)
					{
						m_owner.SendMessage ("OnUpdateTexture", this, SendMessageOptions.DontRequireReceiver);
					}
					m_loading = false;
				}
				else
				{
					// With no texture and a state other than LOADING, polling stops. The path
					// stays recorded, so a later reload or destroy still cancels it.
					misaRex.GachaImageCache.LoadState loadState = m_itemGachaMan.getImageLoadState(m_requestedImagePath);
					if(loadState != misaRex.GachaImageCache.LoadState.LOADING)
					{
						m_loading = false;
					}
				}
			}
		}
		else
		{
			WLUITools.SetObjActive(m_loadingIndicator, false);
		}
	}
}

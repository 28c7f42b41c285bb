#define FASTER_MODE

using UnityEngine;

//! ロケールに合わせたスプライト
[AddComponentMenu("WLUI/Interaction/Locale Sprite")]
public class WLUILocaleSprite : MonoBehaviour
{
	[SerializeField] UISprite m_target;
	[SerializeField] UIAtlas m_masterAtlas;
	[SerializeField] string m_masterName;
	[SerializeField] UIAtlas m_slaveAtlas;
	[SerializeField] string m_slaveName;
	
	// 参照
	public UISprite sprite
	{
		get
		{
			if (m_target == null)
				m_target = gameObject.GetComponent<UISprite>();
			return m_target;
		}
	}

	public bool isMasterValid
	{
		get {
			return m_masterAtlas != null && !string.IsNullOrEmpty(m_masterName);
		}
	}

	public bool isSlaveValid
	{
		get {
			return m_slaveAtlas != null && !string.IsNullOrEmpty(m_slaveName);
		}
	}

	public Texture masterTexture
	{
		get {
			if( m_masterAtlas == null ) {
				return null;
			}
			
			return m_masterAtlas.texture;
		}
	}
	
	public Texture slaveTexture
	{
		get {
			if( m_slaveAtlas == null ) {
				return null;
			}
			
			return m_slaveAtlas.texture;
		}
	}

	// assetbundle用
	public UIAtlas masterAtlas
	{
		get {
			return m_masterAtlas;
		}
	}

	public string masterSpriteName
	{
		get {
			return m_masterName;
		}
	}

	public UIAtlas slaveAtlas
	{
		get {
			return m_slaveAtlas;
		}
	}

	public string slaveSpriteName
	{
		get {
			return m_slaveName;
		}
	}

#if FASTER_MODE
	void Update()
	{
		if( sprite != null ) {
			UIAtlas atlas;
			string name;
			if( WLUITools.IsMasterLocale() || string.IsNullOrEmpty(m_slaveName) ) {
				atlas = m_masterAtlas;
				name = m_masterName;
			} else {
				atlas = m_slaveAtlas;
				name = m_slaveName;
			}

			if( sprite.atlas != atlas ) {
				sprite.atlas = atlas;
			}

			if( sprite.spriteName != name ) {
				sprite.spriteName = name;
			}
		}
		
		enabled = false;
	}
#endif
}

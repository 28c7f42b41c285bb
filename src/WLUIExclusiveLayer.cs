/*
 * Holds a serialized layer ID and name behind public properties and has no behaviour of its own.
 * The enum defines only NO_ID as 0, which matches the default of m_layerId.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/WLUI Exclusive Layer")]
// 排他レイヤー
public class WLUIExclusiveLayer : MonoBehaviour
{
	public enum EXCLUSIVE_LAYER_ID
	{
		NO_ID = 0,
	}

	public int ExclusiveLayerId {
		get {
			return m_layerId;
		}
		set {
			m_layerId = value;
		}
	}

	public string ExlusiveLayerName {
		get {
			return m_layerName;
		}
		set {
			m_layerName = value;
		}
	}

	[SerializeField]
	private int m_layerId;

	[SerializeField]
	private string m_layerName = null;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}

/*
 * Stores an edit flag and two horizontal radii for a model, defaulting to 20 and 25, exposed as
 * plain read-write properties with no checks. Start and Update do nothing.
 */
using UnityEngine;

public class ModelSizeParam : MonoBehaviour
{
	[SerializeField]
	private bool		m_edit = false;
	public DrawObjectInfo	m_doi;
	[SerializeField]
	private float		m_modelRadiusXZ = 20.0f;
	[SerializeField]
	private float		m_modelEffectRadiusXZ = 25.0f;
	public bool	edit{
		get{
			return m_edit;
		}
		set{
			m_edit = value; 
		}
	}
	public float	modelRadiusXZ{
		get{ 
			return m_modelRadiusXZ;
		}
		set{ 
			m_modelRadiusXZ = value;
		}
	}
	public float	modelEffectRadiusXZ
	{
		get{ 
			return m_modelEffectRadiusXZ;
		}
		set{ 
			m_modelEffectRadiusXZ = value;
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}

using UnityEngine;

// ラベルの色変化

public class ItemDropGetLabelColor : MonoBehaviour
{
	UIWidget	m_widget;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!m_widget)
		{
			m_widget = GetComponent<UIWidget>();
		}
		
		if(m_widget)
		{
			m_widget.Invalidate(false);
		}
	}
}

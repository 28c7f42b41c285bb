/*
 * Loads a message-box prefab from Resources and places a copy under the "UI Root" object, with one
 * optional button and a message label. It reports completion through a done flag and an optional
 * callback. Show loads the prefab if needed and builds the box; SetParam and ShowKuruKuru act on
 * that box, so they need Show to have run first. Release destroys the box, and button clicks go to
 * OnClickButton.
 */
using UnityEngine;

public class MessageBox4
{
	public delegate void Callback();

	// フィールド
	// コールバック
    public Callback callback = null;
	// プレハブ
	private GameObject			m_prefab;
	// 実体
	private GameObject			m_gameobject;
	/// <summary>
	/// Stays false while a shown box waits for its button, and becomes true after a click or when
	/// the prefab could not be loaded.
	/// </summary>
	bool						m_isDone = false;

	public MessageBox4()
	{
	}

	public void Init()
    {
        try
        {
			m_prefab = (GameObject)Resources.Load("prefabs/ixsavioNGUI/MessageBox4");
		}catch ( System.Exception ) {
			m_prefab = null;
		}
    }


    public void Release()
	{
		try{
			if ( m_gameobject != null ) {
				Object.DestroyObject( m_gameobject );
			}
		}catch ( System.Exception ) {
		}
		m_gameobject = null;
	}

	public void Show( string btnText , string textMessage )
	{
		if ( m_prefab == null ) {
			Init();
		}
		// Init swallows load errors and leaves the prefab null, so marking done here lets callers
		// polling isDone move on without a box.
		if ( m_prefab == null ) {
			m_isDone = true;
			return;
		}
		m_isDone = false;
		
		GameObject root = GameObject.Find( "UI Root" );
		m_gameobject = (GameObject)Object.Instantiate( m_prefab );
		
		m_gameobject.transform.parent = root.transform;
		m_gameobject.transform.localScale = Vector3.one;
		m_gameobject.transform.localPosition = Vector3.zero;
		
		UIPanel panel = m_gameobject.transform.GetComponent<UIPanel>();
		
		if( panel != null ) {
			panel.leftAnchor.target = root.transform;
			panel.rightAnchor.target = root.transform;
			panel.topAnchor.target = root.transform;
			panel.bottomAnchor.target = root.transform;
			panel.ResetAnchors();
			panel.UpdateAnchors();
		}
		
		BoxCollider boxCollider = m_gameobject.GetComponent<BoxCollider>();
		if( boxCollider != null ) {
			int size_x = Screen.width;
			int size_y = Screen.height;
			if( size_x < size_y ) {
				size_x = size_y;
			}
			// The collider becomes a square on the larger screen side, so 1280x720 gives
			// 1280x1280x1, the same size in either orientation.
			boxCollider.size = new Vector3( (float)size_x, (float)size_x , 1.0f);
		}
		
		GameObject button0 = m_gameobject.transform.FindChild( "Button0" ).gameObject;
        // A null text hides the button and adds no click handler, so nothing in this class sets
        // m_isDone afterwards.
        if( btnText == null )
        {
            button0.SetActive(false);
        }
        else
		{
			GameObject label = m_gameobject.transform.FindChild( "Button0/Label" ).gameObject;
			OptionWindowControl.SetUILabelText( label, btnText );
			
			UIButton button = button0.GetComponent<UIButton>();
			button.onClick.Add (new EventDelegate( (EventDelegate.Callback)OnClickButton ));
		}
		
		GameObject message = m_gameobject.transform.FindChild( "Message" ).gameObject;
		OptionWindowControl.SetUILabelText( message, textMessage );
	}

	public void SetParam( string btnText , string textMessage )
	{
		GameObject button0 = m_gameobject.transform.FindChild( "Button0" ).gameObject;
        if( btnText == null )
        {
            button0.SetActive(false);
        }
        else
		{
            // Turned back on because an earlier call with null text may have hidden it.
            button0.SetActive(true);
            
			GameObject label = m_gameobject.transform.FindChild( "Button0/Label" ).gameObject;
			OptionWindowControl.SetUILabelText( label, btnText );
			
			UIButton button = button0.GetComponent<UIButton>();
			EventDelegate.Add( button.onClick, (EventDelegate.Callback)OnClickButton );
		}
		
		GameObject message = m_gameobject.transform.FindChild( "Message" ).gameObject;
		OptionWindowControl.SetUILabelText( message, textMessage );
	}

    // 主体の押下監視
    public void OnClickButton()
    {
        // The flag is set before the callback runs, so the callback already sees isDone return
        // true.
        m_isDone = true;
        if (callback != null)
        {
            callback();
        }
    }
    
	public bool isDone()
	{
		return m_isDone;
	}

	// くるくる
	public void ShowKuruKuru( bool f )
	{
		Transform t = m_gameobject.transform.FindChild( "KuruKuru" );
		// A prefab without a KuruKuru child is allowed, and the call then does nothing.
		if( t != null ) {
			t.gameObject.SetActive( f );
		}
	}
}

/*
 * Drives a footer icon bar kept in two copies: index 0 along the bottom for portrait and index 1
 * along the right for landscape. Both copies slide in and out together. setMoveAnim picks
 * STATUS_OPEN or STATUS_CLOSE and either jumps straight there or sets STATUS_MOVE; Update then
 * calls updateMoveAnim each frame until it reports the end, and the target becomes the status.
 * init resizes each base to its parent widget and respaces its grid; it reruns after every final
 * placement and for about a second after rotateSetting. The per-icon setters forward to the
 * FooterIconControl at the same index in both grids, and icon clicks come back through
 * OnClickIcon.
 */
using UnityEngine;
using System.Collections.Generic;


public class FooterControl : MonoBehaviour , FooterIconClickListener
{
	public const int STATUS_OPEN  = 0;
	public const int STATUS_CLOSE = 1;
	public const int STATUS_MOVE  = 2;
    /// <summary>
    /// Slide speed in local units per second, so an 82-unit footer travels in about 0.08 seconds.
    /// </summary>
    private const int ANIM_MOVE_SPEED = 1000;
    /// <summary>
    /// Seconds after which a slide that has not reached either end is forced to its target
    /// position.
    /// </summary>
    private const float ANIM_MOVE_TIMEOUT = 5.0f;

    private float m_moveAnimTimer = 0.0f;


    [HeaderAttribute( "[ Portrait=0 : Landscape=1 ]")]
	[SerializeField]
	private UISprite[] m_base = new UISprite[2];

	[SerializeField]
	private UIGrid[]   m_grid = new UIGrid[2];

	/// <summary>
	/// Holds STATUS_OPEN or STATUS_CLOSE at rest and STATUS_MOVE while sliding; it starts closed.
	/// </summary>
	private int m_status = STATUS_CLOSE;


    // Animation.
    private int m_moveAnimType = STATUS_CLOSE;

    /// <summary>
    /// The size of Footer Window. (Bottom: height, Right: width)
    /// </summary>
    private int m_windowSize = 82;


    private WLResolutionSettings m_wlResoSetting;

    private float m_resoTimer;


    void Awake()
    {
        m_wlResoSetting = WLUITools.FindResolutionSettings();

        // Negative means no re-layout is pending; rotateSetting sets it to 0 to start one.
        m_resoTimer = -1.0f;
        
        // Set Footer size.
        m_windowSize = m_base[0].height;
    }

    // Use this for initialization.
    void Start ()
    {
    }

	/// <summary>
	/// initialize.
	/// </summary>
	public void init()
	{
		for( int i=0; i<2; i++ )
		{
            // 再配置
            bool active = m_base[i].transform.parent.gameObject.activeSelf;

            // Switching the parent to the opposite state and back leaves it as it was, but runs
            // its disable and enable once.
            m_base[i].transform.parent.gameObject.SetActive(!active);
            m_base[i].transform.parent.gameObject.SetActive(active);


            // Set Footer size.
            UIWidget widget = m_base[i].transform.parent.gameObject.GetComponent<UIWidget>();
            m_base[i].width  = widget.width;
            m_base[i].height = widget.height;


			Transform objGrid = m_base[i].gameObject.transform.FindChild("Grid");
			UIGrid uiGrid = objGrid.gameObject.GetComponent<UIGrid>();
			if( i == 0 )
			{
                // The bottom grid spreads six cells across the width and the right grid six down
                // the height; a 600-wide base gives cells 100 wide.
                uiGrid.cellWidth = m_base[i].width / 6;
			}
			else
			{
                uiGrid.cellHeight = m_base[i].height / 6;
			}

            uiGrid.Reposition();
		}
	}

	/// <summary>
	/// status get.
	/// </summary>
	public int getStatus()
	{
		return m_status;
	}

	void Update()
	{
        // For one second after rotateSetting, init runs every frame. The frame that passes 1.0
        // still runs init once more before the timer is switched off.
        if (m_resoTimer >= 0f)
        {
            m_resoTimer += Time.deltaTime;
            if (m_resoTimer >= 1.0f)
            {
                m_resoTimer = -1f;
            }
            init();
        }


        if (m_status == STATUS_MOVE)
        {
            // When the slide finishes, the status settles on the target type.
            if ( updateMoveAnim() == false )
			{
				m_status = m_moveAnimType;
			}
        }
	}

    public void rotateSetting()
    {
        m_resoTimer = 0.0f;
    }

	/// <summary>
	/// update moveanim.
	/// </summary>
	public void setMoveAnim( int type, bool animFlag )
	{
		// Asking for the current target again does nothing, even while a slide is still under way.
		if( m_moveAnimType != type )
		{
			m_moveAnimType = type;

			m_moveAnimTimer = 0.0f;

			if( animFlag )
			{
				m_status = STATUS_MOVE;
			}
			else
			{
				m_status = type;
				setMovePosition( type );
			}
		}
	}

	/// <summary>
	/// update moveanim.
	/// </summary>
	public bool updateMoveAnim()
	{
		if( m_status != STATUS_MOVE )
		{
			return false;
		}

		// set position.
        float offset_pos = Time.deltaTime * ANIM_MOVE_SPEED;

		bool ret = true;
		for( int i=0; i<2; i++ )
		{
			float x   = 0;
			float y   = 0;
			float pos = offset_pos;
			if( i == 0 )
			{
				// The bottom bar moves down towards -m_windowSize when closing and up towards 0
				// when opening.
				if( m_moveAnimType == STATUS_CLOSE )
				{
					pos *= -1;
				}

				y = Mathf.Clamp( m_base[i].transform.localPosition.y + pos, -m_windowSize, 0 );
				// Reaching either clamp limit ends the slide, whichever way it was going.
				if( y == 0f || y == -m_windowSize )
				{
					ret = false;
				}
			}
			else
			{
				// The right bar moves left towards 0 when opening and right towards m_windowSize
				// when closing.
				if( m_moveAnimType == STATUS_OPEN )
				{
					pos *= -1;
				}

				x = Mathf.Clamp( m_base[i].transform.localPosition.x + pos, 0, m_windowSize );
				if( x == 0f || x == m_windowSize )
				{
					ret = false;
				}
			}
			// Only the animated axis is kept; the other coordinate is written as 0.
			m_base[i].transform.localPosition = new Vector3( x, y, 0 );
		}

        if( ret == true )
        {
            m_moveAnimTimer += Time.deltaTime;
            if( m_moveAnimTimer > ANIM_MOVE_TIMEOUT )
            {
                ret = false;
            }
        }

		if( ret == false )
		{
			// At the end, both bars snap to their exact target positions, which also reruns init.
			setMovePosition( m_moveAnimType );
		}
	
		return ret;
	}

	/// <summary>
	/// set position.
	/// </summary>
	private void setMovePosition( int type )
	{
		for( int i=0; i<2; i++ )
		{
			if( type == STATUS_OPEN )
			{
				m_base[i].transform.localPosition = Vector3.zero;
			}
			else
			{
				if( i == 0 )
				{
					// Bottom
                    m_base[i].transform.localPosition = new Vector3(0, -m_windowSize, 0);
				}
				else
				{
					// Right
                    m_base[i].transform.localPosition = new Vector3(m_windowSize, 0, 0);
				}
			}
		}

        // init, 毎回初期化する必要がある。
        // 画像指定しているため、プレハブ状態に戻ってしまう。
		init();
	}

	/// <summary>
	/// base display enabled.
	/// </summary>
	public void setDisp( bool flag )
	{
		for( int i=0; i<2; i++ )
		{
			// A missing base is skipped; the icon setters below do the same for a missing grid.
			if( m_base[i] == null )
			{
				continue;
			}

			if( m_base[i].gameObject.activeSelf != flag )
			{
				m_base[i].gameObject.SetActive( flag );
			}
		}
	}

	/// <summary>
	/// icon display.
	/// </summary>
	public void setDisp( int index, bool flag )
	{
		for( int i=0; i<2; i++ )
		{
			if( m_grid[i] == null )
			{
				continue;
			}

			List<Transform> list = m_grid[i].GetChildList();
			// index must lie within the grid's child list in both orientations. The same icon
			// changes in both copies so they stay in step.
			FooterIconControl control = list[ index ].gameObject.GetComponent<FooterIconControl>();
			control.setDisp( flag );
		}
	}

	/// <summary>
	/// icon enable.
	/// </summary>
	public void setEnable( int index, bool enable )
	{
		for( int i=0; i<2; i++ )
		{
			if( m_grid[i] == null )
			{
				continue;
			}

			List<Transform> list = m_grid[i].GetChildList();
			FooterIconControl control = list[ index ].gameObject.GetComponent<FooterIconControl>();
			control.setEnable( enable );
		}
	}

	/// <summary>
	/// icon display.
	/// </summary>
	public void setItem( int index, string spriteName, string text, int spacingX )
	{
		for( int i=0; i<2; i++ )
		{
			if( m_grid[i] == null )
			{
				continue;
			}

			List<Transform> list = m_grid[i].GetChildList();
			if( list == null )
			{
				continue;
			}
			FooterIconControl control = list[ index ].gameObject.GetComponent<FooterIconControl>();
			control.setItem( spriteName, text, spacingX );
			// Registering this footer as listener routes the icon's clicks to OnClickIcon here.
			control.listener = this;
		}
	}

	/// <summary>
	/// badge hidden.
	/// </summary>
	public void setBadgeHidden( int index )
	{
		for( int i=0; i<2; i++ )
		{
			if( m_grid[i] == null )
			{
				continue;
			}

			List<Transform> list = m_grid[i].GetChildList();
			if( list == null )
			{
				continue;
			}
			FooterIconControl control = list[ index ].gameObject.GetComponent<FooterIconControl>();
			control.setBadgeHidden();
		}
	}

	/// <summary>
	/// badge new.
	/// </summary>
	public void setBadgeNew( int index, bool flag )
	{
		for( int i=0; i<2; i++ )
		{
			if( m_grid[i] == null )
			{
				continue;
			}

			List<Transform> list = m_grid[i].GetChildList();
			if( list == null )
			{
				continue;
			}
			FooterIconControl control = list[ index ].gameObject.GetComponent<FooterIconControl>();
			control.setBadgeNew( flag );
		}
	}

	/// <summary>
	/// badge alert.
	/// </summary>
	public void setBadgeAlert( int index, bool flag )
	{
		for( int i=0; i<2; i++ )
		{
			if( m_grid[i] == null )
			{
				continue;
			}

			List<Transform> list = m_grid[i].GetChildList();
			if( list == null )
			{
				continue;
			}
			FooterIconControl control = list[ index ].gameObject.GetComponent<FooterIconControl>();
			control.setBadgeAlert( flag );
		}
	}

	/// <summary>
	/// badge event.
	/// </summary>
	public void setBadgeEvent( int index, bool flag )
	{
		for( int i=0; i<2; i++ )
		{
			if( m_grid[i] == null )
			{
				continue;
			}

			List<Transform> list = m_grid[i].GetChildList();
			if( list == null )
			{
				continue;
			}
			FooterIconControl control = list[ index ].gameObject.GetComponent<FooterIconControl>();
			control.setBadgeEvent( flag );
		}
	}

	/// <summary>
	/// badge fever.
	/// </summary>
	public void setBadgeFever( int index, bool flag )
	{
		for( int i=0; i<2; i++ )
		{
			if( m_grid[i] == null )
			{
				continue;
			}

			List<Transform> list = m_grid[i].GetChildList();
			if( list == null )
			{
				continue;
			}
			FooterIconControl control = list[ index ].gameObject.GetComponent<FooterIconControl>();
			control.setBadgeFever( flag );
		}
	}

	/// <summary>
	/// badge update.
	/// </summary>
	public void setBadgeUpdate( int index, bool flag )
	{
		for( int i=0; i<2; i++ )
		{
			if( m_grid[i] == null )
			{
				continue;
			}

			List<Transform> list = m_grid[i].GetChildList();
			if( list == null )
			{
				continue;
			}
			FooterIconControl control = list[ index ].gameObject.GetComponent<FooterIconControl>();
			control.setBadgeUpdate( flag );
		}
	}

	/// <summary>
	/// badge number.
	/// </summary>
	public void setBadgeNumber( int index, int num )
	{
		for( int i=0; i<2; i++ )
		{
			if( m_grid[i] == null )
			{
				continue;
			}

			List<Transform> list = m_grid[i].GetChildList();
			if( list == null )
			{
				continue;
			}
			FooterIconControl control = list[ index ].gameObject.GetComponent<FooterIconControl>();
			control.setBadgeNumber( num );
		}
	}

	/// <summary>
	/// footer icon tap.
	/// </summary>
	public void OnClickIcon( int index )
	{
		// Clicks are passed on by index to the app footer held by the GameMain instance.
		misaRex.GameMain gameMain = misaRex.GameMain.getInstance();
		gameMain.m_appFooter.OnClickIcon( index );
	}
}

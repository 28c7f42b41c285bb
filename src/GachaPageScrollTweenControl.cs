using UnityEngine;

public class GachaPageScrollTweenControl : MonoBehaviour
{
	[SerializeField] private WLUITweenSliderValue	m_sliderValueTween;	//slider

	[SerializeField] private TweenRotation		m_buttonRotation;	//buttonの回転

	public float m_turnValue = 0.0f;	//スライドアニメ途中で回転アニメをするポイント

	[SerializeField] private float m_pageSize = 0.0f;
	[SerializeField] private float m_pageMax  = 0.0f;

	/// <summary>
	/// Set at the end of Start so that OnEnable only repeats the setup on later re-enables; on the
	/// first enable, Start does it instead.
	/// </summary>
	private bool  m_started      = false;
	private bool  m_forward      = false;
	private float m_prevValue    = 0;
	/// <summary>
	/// True while a button rotation has been started; Update clears it once the slider value stops
	/// changing between frames.
	/// </summary>
	private bool  m_slidingWait  = false;

	private float m_trunValueOrg = 0.0f;	//元のターン値

	//---------------------------------------------------------------------------
	/*! @brief  コンポーネント有効		
	*/
	private void OnEnable()
	{
		if( m_started == true )
		{
			m_forward     = true;
			m_slidingWait = false;

			// Recomputed here so that a page size stored by SetPageSize since the last setup is
			// applied.
			this.CalcSlideParam();

			if( m_sliderValueTween != null ){ m_prevValue = m_sliderValueTween.value; }

			if( m_buttonRotation   != null ){ m_buttonRotation.transform.localRotation = Quaternion.identity; }
		}
	}

	//---------------------------------------------------------------------------
	/*! @brief  セットアップ		
	*/
	void Start ()
	{
		m_trunValueOrg = m_turnValue;

		m_forward     = true;
		m_slidingWait = false;

		this.CalcSlideParam();

		if( m_sliderValueTween != null ){ m_prevValue = m_sliderValueTween.value; }

		if( m_buttonRotation   != null ){ m_buttonRotation.transform.localRotation = Quaternion.identity; }

		m_started = true;
	}

	//---------------------------------------------------------------------------
	/*! @brief  更新		
	*/
	void Update ()
	{
		if( m_sliderValueTween != null )
		{
			//スライダー回転スライダー左スライダー右
			if( m_sliderValueTween.value <= m_turnValue )
			{
				m_forward = true;
			}
			else
			{
				m_forward = false;
			}

			//ボタン回転
			if( m_buttonRotation != null )
			{
				//回転アニメが終わったらスライド許可を出す
				if( m_slidingWait == true && m_sliderValueTween.value == m_prevValue )
				{
					// An unchanged slider value since the last frame counts as the slide having
					// settled.
					m_slidingWait = false;
				}

				//ターンポイントの左なら左回転
				if( m_forward == true )
				{
					// Rotates the button back toward zero once its z angle has reached the tween's
					// end angle, but only when no rotation is already pending.
					if( m_buttonRotation.transform.localRotation.eulerAngles.z >= m_buttonRotation.to.z && m_slidingWait == false )
					{
						m_buttonRotation.PlayReverse();
						m_slidingWait = true;
					}
				}
				else
				{
					// Requires exactly zero degrees, so the forward rotation starts only from the
					// rest angle.
					if( m_buttonRotation.transform.localRotation.eulerAngles.z == 0 && m_slidingWait == false )
					{
						m_buttonRotation.PlayForward();
						m_slidingWait = true;
					}
				}
			}

			m_prevValue = m_sliderValueTween.value;
		}
	}

	//---------------------------------------------------------------------------
	/*! @brief  クリック		
	*/
	public void OnClick( )
	{
		// A zero range would make the factor division undefined, so the click is ignored.
		float range = m_sliderValueTween.to - m_sliderValueTween.from;
		if( range == 0 )
		{
			return;
		}

		float now = m_sliderValueTween.value;
		// Maps the current value onto the tween's 0 to 1 factor so playback resumes from where the
		// slider is; for example, value 0.25 with range 0.5 gives factor 0.5.
		float	per = now / range;
			
		m_sliderValueTween.tweenFactor = per;

		if( m_forward == true )
		{
			m_sliderValueTween .PlayForward();
			if( m_buttonRotation != null )
			{
				m_buttonRotation.PlayForward();
				m_slidingWait = true;
			}
			m_forward = false;
		}
		else
		{
			m_sliderValueTween .PlayReverse();

			if( m_buttonRotation != null )
			{
				m_buttonRotation.PlayReverse();
				m_slidingWait = true;
			}

			m_forward = true;
		}
	}

	//---------------------------------------------------------------------------
	/*! @brief  ページサイズ設定		
	*/
	public void SetPageSize( float pageSize , float pageMax )
	{
		// Only stores the values; they take effect at the next CalcSlideParam, run from Start or
		// OnEnable.
		m_pageSize = pageSize;
		m_pageMax  = pageMax;
	}
	
	//---------------------------------------------------------------------------
	/*! @brief  アニメ用パラメータ計算
	*/
	private void CalcSlideParam()
	{
		//ページサイズ
		if( m_pageSize <= 0 || m_pageMax <= 0 )
		{
			return;
		}

		//0〜1は最後まで行くとストレッチがかかるのでストレッチ分を引いてあげつつ値を作る
		const float	stretch	  = 150.0f;
		float		to		  = ( m_pageSize + stretch ) / (float)m_pageMax;
		// Example: pageSize 350 and pageMax 1000 give to = 500 / 1000 = 0.5 and turnValue = 0.215.
		float		turnValue = to * 0.43f;
			
		if( m_sliderValueTween != null )
		{ 
			m_sliderValueTween.to = to; 
		}

		m_turnValue = turnValue;
	}
}

/*
 * Plays a one-shot jewel-get effect through a dedicated orthographic camera. Play only sets a
 * trigger; Update consumes it in idle mode 0 by showing the effect root, aiming a position tween
 * at the first shortcut button, and starting the animation. Mode 1 then counts 2.2 seconds of
 * frame time before hiding the root and going back to idle. SetPosition places the root by
 * converting NGUI coordinates into the camera's space, and without a camera Update keeps
 * everything hidden and drops pending triggers.
 */
using UnityEngine;

public class GachaJewelGetEffect : MonoBehaviour
{
	public Camera		m_effectCamera;
	public GameObject	m_effectBase0;
	public GameObject	m_effectBase1;
	public GameObject	m_effectBase2;
	public GameObject	m_effectStart;
	public GameObject	m_effectMove;
	public GameObject	m_effectHit;
	public GameObject	m_effectEndPoint;
	public TweenPosition	m_tweenBase1;
	public Animation	m_animationBase2;

	/// <summary>
	/// 0 is idle and 1 is playing.
	/// </summary>
	private int			m_mode;
	private float		m_timer;
	private bool		m_triggerStart;
	private Vector3		m_posFrom;
	private Vector3		m_posTo;

	void Start()
	{
		m_mode = (0);
		UpdateCamera();
	}
	
	void Update()
	{
		if( !m_effectCamera ) {
			m_effectBase0.SetActive(false);
			m_triggerStart = false;
			return;
		}
		
		UpdateCamera();

		switch( m_mode ) 
		{
		case 0:
			m_effectBase0.SetActive(false);

			if( m_triggerStart ) {
				m_mode = (1);
				m_timer = 0.0f;
				m_triggerStart = false;

				// エフェクトON
				m_effectBase0.SetActive(true);
				m_effectStart.SetActive(true);
				m_effectMove.SetActive(false);
				m_effectHit.SetActive(false);

				// 軌跡再生
				if( m_tweenBase1 ) {
					// The end point is the fallback target when the shortcut button is missing or
					// fully transparent.
					Vector3 dest = m_effectEndPoint.transform.localPosition;

					// 対象オブジェクトの取得.
					misaRex.InstanceManager instanceManager = misaRex.InstanceManager.getInstance();
					misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)instanceManager.getInstance(misaRex.INSTANCEID.GAMEDATASET);
					miveVan.SpriteObject spriteObject = gameDataSet.m_gameMenu.m_guiShortcutButton[0];

					// メッセージアイコンが登録されていない場合は回避処理.
					if( spriteObject != null && 0.0f < spriteObject.alpha ) {
						// 矩形情報の取得.
						Rect rc = spriteObject.getRect();

						// ワールド描画座標に変換.
						dest = LegacyToParticlePosiotion(m_effectCamera, rc, 0.0f);
					}

					// The target is made relative to the effect root and then to the end point's
					// own offset, so the tween moves the trail from its rest position toward the
					// button.
					dest -= m_effectBase0.transform.localPosition;
					m_tweenBase1.to = dest - m_effectEndPoint.transform.localPosition;
					m_tweenBase1.ResetToBeginning();
					m_tweenBase1.PlayForward();
				}

				// 演出再生
				if( m_animationBase2 ) {
					m_animationBase2.Play();
				}
			}			
			break;
		case 1:
			m_timer += Time.deltaTime;
			// The timer is reset only when playback starts, so each playback lasts just over 2.2
			// seconds of frame time.
			if( m_timer > 2.2f ) {
				m_mode = (0);
				m_effectBase0.SetActive(false);
			}
			break;
		}
	}

	private void UpdateCamera ()
	{
		if( m_effectCamera ) {
			// カメラ幅と画面幅の調整
			if( Screen.width > Screen.height ) {
				m_effectCamera.orthographicSize = 1.0f;
			} else {
				m_effectCamera.orthographicSize = (float)Screen.height / (float)Screen.width;
			}
		}
	}

	private Vector3 LegacyToParticlePosiotion(Camera cam, Rect rc, float z)
	{
		// Treats the centre of the rect as a screen pixel position and returns its world point
		// relative to the camera's position.
		Vector3 a = new Vector2();
		Vector3 c = new Vector2();
		Vector3 dest = new Vector2();

		a.x = rc.x + rc.width * 0.5f;
		a.y = rc.y + rc.height * 0.5f;
		a.z = z;

		c = cam.transform.position;
		c.z = z;

		dest = cam.ScreenToWorldPoint(a) - c;

		return dest;
	}

	private Vector3 NGUIToParticlePosiotion (Camera cam, Vector3 src)
	{
		Vector3 a = new Vector2();
		Vector3 c = new Vector2();
		Vector3 dest = new Vector2();

		WLResolutionSettings reso = WLUITools.FindResolutionSettings();
		// NGUI coordinates are centred on the screen and scaled by ResoScale; for example, x 100
		// with ResoScale 2 on a 1280-wide screen gives pixel 840.
		a.x = src.x * reso.ResoScale + Screen.width * 0.5f;
		a.y = src.y * reso.ResoScale + Screen.height * 0.5f;
		a.z = src.z;

		c = cam.transform.position;
		c.z = src.z;
		
		dest = cam.ScreenToWorldPoint(a) - c;
		
		return dest;
	}

	public void Play()
	{
		m_triggerStart = true;
	}

	public bool isPlaying()
	{
		bool flag;
		// A trigger that Update has not yet consumed already counts as playing.
		if( m_mode == 0 && !m_triggerStart ) {
			flag = false;
		} else {
			flag = true;
		}
		return flag;
	}
	



	public static GameObject Instantiate()
	{
		// Returns null when the prefab cannot be loaded; the inner Instantiate call takes an
		// argument, so it resolves to Unity's object-cloning method, not this one.
		GameObject obj = (GameObject)Resources.Load("prefabs/ekoNGUI/GachaJewelGetEffect/GachaJewelGetEffect");

		if( obj ) {
			GameObject getObj = (GameObject)Instantiate(obj);
			return getObj;
		}

		return null;
	}

	public void SetPosition (float x, float y)
	{
		// カメラの描画更新.
		UpdateCamera();

		// 描画座標の取得.
		Vector3 baseDestPos = new Vector3(x, y, m_effectBase0.transform.localPosition.z);

		// ワールド描画座標に変換.
		Vector3 destPos = NGUIToParticlePosiotion(m_effectCamera, baseDestPos);
		
		// アイテム獲得演出
		m_effectBase0.transform.localPosition = destPos;
	}
}

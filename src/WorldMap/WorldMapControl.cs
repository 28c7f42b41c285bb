/*
 * Runs a world-map screen. Start creates the map prefab, blanks the main camera's culling mask,
 * asks WorldMap3DObjectControl to load the player's area and builds place markers. Update then
 * steps a task state machine: Init waits for the load, Main takes pinch and swipe input, and
 * ChangeArea fades m_touchMask in, loads the next area, rebuilds the markers and fades out.
 * Tapping a marker moves the camera and attaches the warp button to it, and TapWarpButton passes
 * that place's area data to the StageAdapter before closing. m_task gates every input handler, and
 * Closing makes Update return at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Transform = UnityEngine.Transform;
using wrap;
using misaRex;
using gameMainParts;
using util;

namespace WorldMap
{
	/// <summary>
	/// ワールドマップUI制御
	/// </summary>
	public class WorldMapControl : MonoBehaviour
	{
		/// <summary>
		/// States read by Update. ProcPinch and ProcSwipe act on touches only while the state is
		/// Main, and Closing returns before either runs.
		/// </summary>
		public enum Task
		{
			Init,
			Introduction,
			Main,
			ChangeArea,
			HelpDialog,
			Error,
			ModalMessage,
			Closing,
		};

		/// <summary>
		/// Plain data holder for a place. The constructor sets every field except m_transScale.
		/// </summary>
		public class DummyPlace
		{
			public int m_areaId = 0;
			public bool m_hasTransStone = false;
			public int m_placeItemId = 0;
			public Vector3 m_position = Vector3.zero;
			public string m_name = "";
			public Transform m_transScale = null;
			public bool m_enable = false;

			public DummyPlace(bool enable, bool stone, int area, int id, Vector3 pos, string name)
			{
				m_enable = enable;
				m_hasTransStone = stone;
				m_areaId = area;
				m_placeItemId = id;
				m_position = pos;
				m_name = name;
			}
		}


		// 通常エリア表示場所ラベル
		[SerializeField]
		private UILabel[] m_infoLabel = new UILabel[2];

		// 通常エリア操作説明ラベル
		[SerializeField]
		private UILabel[] m_bottomInfo = new UILabel[2];

		// 背景拡大率
		[SerializeField]
		private float m_bgScale = 1.0f;
		
		/// <summary>
		/// Divisor for the pinch distance change in pixels. Fingers spreading by 80 px lower
		/// m_bgScale by 80 / 800 = 0.1.
		/// </summary>
		private const float ZOOM_SPEED = 800;
		public static float TWEEN_OPEN_TIME = 0.2f;
		public static float TWEEN_CLOSE_TIME = 0.1f;

		/// <summary>
		/// m_id of the selected place, which is the key in m_placeDic, or -1 when nothing is
		/// selected. TapWarpButton looks it up.
		/// </summary>
		private int m_currentIndex = -1;

		// リソース読み込みタイムアウト時間
		private float m_timeout = 10.0f;

		public bool IsClose { get { return m_isClose; } }


		// 通常エリアの地点リスト
		private Dictionary<int, WorldMapPlaceItem> m_placeDic = null;
		private WorldMapPlaceItem m_selectedPlaceItem = null;

		[SerializeField]
		private Transform			m_placeRoot = null;
		[SerializeField]
		private GameObject		m_placeItemPrefab = null;
		[SerializeField]
		private Camera			m_mapCamera = null;
		[SerializeField]
		private GameObject		m_mapObjectPrefab = null;
		[SerializeField]
		private GameObject		m_touchMask = null;
		[SerializeField]
		private GameObject		m_modalMask = null;
		[SerializeField]
		private GameObject		m_helpWindow = null;
		[SerializeField]
		private UILabel			m_helpLabel = null;
		[SerializeField]
		private UIWidget		    m_topMenuUI = null;
		[SerializeField]
		private GameObject		m_rayOrigin = null;
		[SerializeField]
		private GameObject		m_warpButton = null;
		[SerializeField]
		private GameObject		m_currentPlace = null;
		[SerializeField]
		private GameObject		m_questTarget = null;
		[SerializeField]
		private UILabel			m_localTitleLabel = null;
		[SerializeField]
		private GameObject		m_changeAreaButton = null;
		/// <summary>
		/// Area id to load during ChangeArea, set by TapChangeAreaButton.
		/// </summary>
		private int				m_nextArea = 1;
		/// <summary>
		/// Layer index of "NGUI". It is shifted into a bit mask (1 &lt;&lt; index) for the UI
		/// raycasts in ProcSwipe.
		/// </summary>
		private int				m_layerMaskNGUI = 0;
		private GameObject		m_mapObject = null;
		private UIRoot			m_uiRoot = null;
		/// <summary>
		/// Tween durations used by the help window. Start sets them to zero when the animation
		/// option is off, so the window opens and closes instantly.
		/// </summary>
		private float				m_tweenOpenTime = 0.0f;
		private float				m_tweenCloseTime = 0.0f;

		private GameOptionDataSet	m_iGODS = null;
		private GameDataSet		m_iGDS = null;
		private StageAdapter		m_sa = null;
		private WorldMap3DObjectControl m_worldMap3DObjectControl = null;

		private bool m_isPinched = false;
		/// <summary>
		/// Finger distance from the previous frame. Each pinch step scales by the change from this
		/// value, not from the distance when the pinch began.
		/// </summary>
		private float m_pinchDistanceInterval = 0;

		/// <summary>
		/// m_isSwipe becomes true once a touch begins on the map ground. m_isScroll becomes true
		/// once the drag passes 20 units, and dims the top menu.
		/// </summary>
		private bool m_isSwipe = false;
		private bool m_isScroll = false;
		private Vector3 m_pinchCenter = Vector3.zero;
		private Vector2 m_swipePosition = Vector2.zero;		// 現在のタッチポイント
		private Vector2 m_swipeStartPosition = Vector2.zero;	// タッチ開始位置

		private int m_cost = 0;
		/// <summary>
		/// Index into WorldMapAreaList of the area shown. TapChangeAreaButton advances it and wraps
		/// it around.
		/// </summary>
		private int m_currentAreaIndex = 0;
		/// <summary>
		/// Original parent of the warp button. InitMapdata moves the warp button, current-place
		/// marker and quest marker back here before destroying the old place items, so these
		/// markers are not destroyed along with the items they were attached to.
		/// </summary>
		private Transform m_defaultWarpButtonParent = null;
		/// <summary>
		/// Main camera culling mask saved in Start before it is zeroed. RestoreCameraMask puts it
		/// back.
		/// </summary>
		private int m_saveCameraMask = -1;
		private bool m_saveCameraBloom = false;
		private bool m_saveCameraSunshafts = false;

		private Task m_task = Task.Init;
		private Task m_taskOld = Task.Init;
		/// <summary>
		/// Sub-step of ChangeArea, running 0 to 2. It is reset to 0 when the area change starts and
		/// when it finishes.
		/// </summary>
		private int m_ctask = 0;

		private bool m_isClose = false;


		void Start()
		{
			m_sa = (StageAdapter)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER);
			m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

			m_layerMaskNGUI = LayerMask.NameToLayer("NGUI");

			m_mapObject = Instantiate(m_mapObjectPrefab) as GameObject;
			m_mapObject.transform.localPosition = Vector3.zero;
			m_mapObject.transform.localScale = Vector3.one;

			m_mapCamera = m_mapObject.GetComponentInChildren<Camera>();

			m_worldMap3DObjectControl = m_mapObject.GetComponent<WorldMap3DObjectControl>();

			m_defaultWarpButtonParent = m_warpButton.transform.parent;

			m_saveCameraMask = Camera.main.cullingMask;

			// 親のUIRootを取得
			GameObject uiRoot = GameObject.Find("UI Root");

			// Leaving at this point skips setting m_uiRoot. ProcSwipe checks for that null value,
			// and the Closing state stops Update.
			if (uiRoot == null||m_sa.WolrdMapPlayerInfo == null||m_sa.WorldMapAreaList == null) {
				// UIRootが見つからなかったのか、シーンをまたいだ時にここに来る模様なので
				// Close処理で戻りをつけておくしかなさそう・・・
				m_isClose = true;
				m_task = Task.Closing;
				Close();
				return;
			}
			m_uiRoot = uiRoot.GetComponent<UIRoot>();

			// ルンド ポイントの取得
			m_cost = m_sa.WarpCost;

			// A false return means the load could not start, so the screen closes straight away.
			if ( !m_worldMap3DObjectControl.StartLoadMapObject(m_sa.WolrdMapPlayerInfo.m_worldAreaId) )
			{
				TapCloseButton();
				return;
			}

			// A zero mask stops the main camera from drawing anything while the map camera
			// renders.
			Camera.main.cullingMask = 0;

			SetEnableCameraEffect( false );

			InitMapdata(m_sa.WolrdMapPlayerInfo.m_worldAreaId);

			// UIをアニメーションさせる
			m_iGODS = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);
			if(m_iGODS.isAnimation())
			{
				m_tweenOpenTime = TWEEN_OPEN_TIME;
				m_tweenCloseTime = TWEEN_CLOSE_TIME;
			}
			else
			{
				m_tweenOpenTime = 0.0f;
				m_tweenCloseTime = 0.0f;
			}

			// The area switch button is shown only when more than one area exists.
			m_changeAreaButton.SetActive(m_sa.WorldMapAreaList.Count > 1);

			UpdateFOV();
		}

		private void SetEnableCameraEffect( bool f )
		{
		}
		
		/// <summary>
		/// Runs one state step, then the gesture handlers. Those handlers check m_task themselves,
		/// so in non-Main states only the camera glide and FOV update in ProcSwipe take effect.
		/// </summary>
		void Update()
		{
			switch(m_task)
			{
			case Task.Init:		//..初込み
				// Polled every frame until the map is placed. CheckLoadMap closes the screen
				// itself when the load times out.
				if(CheckLoadMap())
				{
					m_task = Task.Introduction;
				}
				break;
				
			// Passes straight to Main on the next frame.
			case Task.Introduction:
				//..プロローグ
				m_task = Task.Main;
				break;
				
			case Task.Main:		//..メイン処理
				break;
				
			case Task.ChangeArea:
				// Step 0 waits for the fade started by TapChangeAreaButton to reach full opacity,
				// then starts the load. Step 1 waits for the load, rebuilds the markers and fades
				// out over 0.5 s. Step 2 hides the mask and returns to Main.
				switch(m_ctask)
				{
				case 0:
					if(m_touchMask.GetComponent<UISprite>().alpha >= 1.0f)
					{
						if ( !m_worldMap3DObjectControl.StartLoadMapObject(m_nextArea) )
						{
							TapCloseButton();
							return;
						}

						// CheckLoadMap counts this value down, so it must be refilled for each new
						// load.
						m_timeout = 10.0f;
						m_ctask = 1;
					}
					break;

				case 1:
					if(CheckLoadMap())
					{
						InitMapdata( m_nextArea );

						TweenAlpha.Begin(m_touchMask, 0.5f, 0.0f);

						m_ctask = 2;
					}
					break;

				case 2:
					if(m_touchMask.GetComponent<UISprite>().alpha <= 0)
					{
						m_touchMask.SetActive(false);

						m_task = Task.Main;
	
						m_ctask = 0;
					}
					break;
				}
				break;
				
			case Task.HelpDialog:
				break;
				
			case Task.ModalMessage:
				break;

			// The component stays enabled after closing, so this return is what stops further
			// input handling.
			case Task.Closing:
				// CloseしたがUpdateは動いている・・・ので
				return;
			}
			
			ProcPinch();
			ProcSwipe();
		}

		/// <summary>
		/// Returns true only once the loaded map object exists. It then parents the map under
		/// m_transMap with an identity local transform and tweens the camera Z to 1.25. m_bgScale
		/// is also set to 1.25, so pinching starts from the top of its clamp range.
		/// </summary>
		private bool CheckLoadMap()
		{
			// リソース読み込みタイムアウト
			if ( m_worldMap3DObjectControl.m_mapObject == null && m_timeout > 0 )
			{
				// Counts down by frame time, so 10 seconds is about 600 frames at 60 fps. Once it
				// reaches zero with no map, the next check closes the screen.
				m_timeout -= Time.deltaTime;
				return false;
			}

			if (m_worldMap3DObjectControl.m_mapObject == null)
			{
				TapCloseButton();
				return false;
			}
			
			m_worldMap3DObjectControl.m_mapObject.transform.SetParent(m_worldMap3DObjectControl.m_transMap);

			m_worldMap3DObjectControl.m_mapObject.transform.localPosition = Vector3.zero;
			m_worldMap3DObjectControl.m_mapObject.transform.localScale = Vector3.one;

			m_worldMap3DObjectControl.SetTweenCameraZ(0, 1.25f, 0.3f);
			m_bgScale = 1.25f;

			return true;
		}


		/// <summary>
		/// Rebuilds every place marker for one area. It sets the labels with the cost and money
		/// placeholders filled in, clears the dictionary and destroys the old children of
		/// m_placeRoot. It then creates one item per matching area data entry and points the camera
		/// at the player's current place.
		/// </summary>
		private void InitMapdata(int currentArea)
		{
			m_infoLabel[0].text = m_infoLabel[1].text = Util.getGameMessage(1850).ToString();
			m_bottomInfo[0].text = m_bottomInfo[1].text = Util.getGameMessage(1856).Replace("<USEROND>", "" + m_cost).Replace("<LEFTROND>", "" + m_iGDS.m_myStatus.GetMoney()).ToString();

			// ワープボタンの文言
			m_warpButton.GetComponentInChildren<UILabel>().text = Util.getGameMessage(1851).Replace("<USEROND>", "" + m_cost).ToString();

			if (m_placeDic == null)
				m_placeDic = new Dictionary<int, WorldMapPlaceItem>();
			m_placeDic.Clear();

			m_warpButton.SetActive(false);
			m_warpButton.transform.SetParent(m_defaultWarpButtonParent);
			m_currentPlace.transform.SetParent(m_defaultWarpButtonParent);
			m_currentPlace.SetActive(false);
			m_questTarget.transform.SetParent(m_defaultWarpButtonParent);
			m_questTarget.SetActive(false);

			foreach (Transform child in m_placeRoot)
			{
				Destroy(child.gameObject);
			}

			// If no list entry matches, m_currentAreaIndex keeps its previous value and the title
			// shows that area.
			for (int i = 0; i < m_sa.WorldMapAreaList.Count; i++)
			{
				if ( m_sa.WorldMapAreaList[i].m_areaId == currentArea )
				{
					m_currentAreaIndex = i;
					break;
				}
			}
			m_localTitleLabel.text = m_sa.WorldMapAreaList[m_currentAreaIndex].m_areaName;


			Vector m_areaDataList = new Vector();

			for ( int i = 0; i < m_sa.WorldMapAreaDataList.size(); i++ )
			{
				StageAdapter.WorldMapAreaData wmad = (StageAdapter.WorldMapAreaData)m_sa.WorldMapAreaDataList.elementAt(i);

				if ( wmad.m_worldAreaId == currentArea )
				{
					m_areaDataList.addElement(wmad);
				}
			}

			Vector3 pos = Vector3.zero;

			for (int i = 0; i < m_areaDataList.size(); i++)
			{
				StageAdapter.WorldMapAreaData wmad = (StageAdapter.WorldMapAreaData)m_areaDataList.elementAt(i);
				if (wmad.m_worldAreaId == currentArea)
				{
					GameObject prefab = NGUITools.AddChild(m_placeRoot.gameObject, m_placeItemPrefab);
					WorldMapPlaceItem wmpi = prefab.GetComponent<WorldMapPlaceItem>();

					if (wmpi == null)
					{
						continue;
					}

					// Marker colour is green for the current place, white when affordable and gray
					// otherwise. For example, cost 100 with money 80 gives gray and canWarp false.
					// The last SetParam argument is true for opened places and for the current
					// place.
					bool canWarp = m_cost <= m_iGDS.m_myStatus.GetMoney();
					bool samePlace = wmad.m_samePlace;
					Vector3 posWp = new Vector3((float)wmad.m_xpos, (float)wmad.m_ypos, (float)wmad.m_zpos);

					wmpi.SetParam(this, m_uiRoot, wmad, m_mapCamera, m_mapObject.transform, samePlace ? new Color(0.2f, 1.0f, 0.25f): (canWarp ? Color.white : Color.gray), canWarp, samePlace, (wmad.m_opened || samePlace));

					if (samePlace)
					{
						m_currentPlace.SetActive(true);
						m_currentPlace.transform.SetParent(prefab.transform);
						// The marker is raised by 18 when the place shows a transfer stone icon.
						m_currentPlace.transform.localPosition = new Vector3(-19, wmad.m_hasTransStone ? 18 : 0, 0);
						m_currentPlace.transform.localScale = Vector3.one;
						pos = new Vector3((float)wmad.m_xpos, (float)wmad.m_ypos, (float)wmad.m_zpos);
						wmpi.EnableIcon(wmad.m_hasTransStone);
					}
					else
					{
						// Places that are neither enabled nor have a stone are removed, so
						// GetPlaceData cannot find them.
						if (!wmad.m_enable && !wmad.m_hasTransStone)
						{
							Destroy(prefab);
							continue;
						}
					}

					// Dictionary.Add throws ArgumentException if two entries share an m_id.
					m_placeDic.Add(wmad.m_id, wmpi);

					// The quest marker follows the place whose id matches the tracked warp id, and
					// is shown at double scale.
					if (m_iGDS.m_myStatus.GetTrackingMenuAreaWarpId() == wmad.m_id)
					{
						m_questTarget.SetActive(true);
						m_questTarget.transform.SetParent(wmpi.IconTransform);
						m_questTarget.transform.localPosition = new Vector3(2, 0, 0);
						m_questTarget.transform.localScale = Vector3.one * 2;
					}
				}
			}

			// pos stays at the origin when no entry is the current place.
			m_worldMap3DObjectControl.SetCameraPos(pos);
			m_worldMap3DObjectControl.SetTweenCameraZ(0, 1.25f, 0.3f);
			m_bgScale = 1.25f;
		}

		/// <summary>
		/// Two-finger zoom in Main. When either touch begins, it records the baseline distance and
		/// cancels any swipe. On later frames, spreading the fingers lowers m_bgScale. For example,
		/// 200 to 280 px takes 1.25 to 1.15, and the value is clamped to 0.2 to 1.25. m_isPinched
		/// clears only when all fingers lift.
		/// </summary>
		private void ProcPinch() 
		{
			if (m_task == Task.Main)
			{
				if( Input.touchCount == 0 && m_isPinched)
				{
					m_isPinched = false;
				}
				else if( Input.touchCount == 2 )
				{				
					if( Input.touches[0].phase == TouchPhase.Began || Input.touches[1].phase == TouchPhase.Began )
					{
						m_pinchDistanceInterval = Vector2.Distance( Input.touches[0].position , Input.touches[1].position );
						
						m_isPinched = true;

						m_isSwipe = false;
					}
					else
					{
						var newDistance = Vector2.Distance( Input.touches[0].position , Input.touches[1].position );
						
						m_bgScale -= (newDistance - m_pinchDistanceInterval) / ZOOM_SPEED;
						m_bgScale = Mathf.Clamp(m_bgScale, 0.2f, 1.25f);
						m_worldMap3DObjectControl.SetCameraZ(m_bgScale);
						m_pinchDistanceInterval = newDistance;
					}
				}
			}
		}
		
		/// <summary>
		/// Handles the camera glide toward a target and one-finger input in Main. A UI ray from
		/// m_rayOrigin decides whether a touch belongs to a marker, and a map-camera ray turns
		/// drags into ground coordinates. It ends by updating the FOV.
		/// </summary>
		void ProcSwipe()
		{
			// VR対応　これはいろいろあるから設定が絶対入っていると信じよう・・・
			if ( m_uiRoot == null || m_sa.WolrdMapPlayerInfo == null )
			{
				return;
			}

			m_topMenuUI.alpha = m_isScroll ? 0.2f : 1;

			// マップのアップズーム(豊穣の祭壇クリック時)
			if(m_worldMap3DObjectControl.m_isCameraMove)
			{
				if(Vector3.Distance(m_worldMap3DObjectControl.m_moveTargetPos, m_worldMap3DObjectControl.m_transCamera.position) < 10)
				{
					m_worldMap3DObjectControl.m_isCameraMove = false;
				}
				// Moves the camera a fixed fraction (m_moveSpeedRate) of the remaining distance
				// each frame. The flag clears within 10 units, but this frame still applies its
				// step.
				m_worldMap3DObjectControl.m_transCamera.position = Vector3.Lerp(m_worldMap3DObjectControl.m_transCamera.position, m_worldMap3DObjectControl.m_moveTargetPos, m_worldMap3DObjectControl.m_moveSpeedRate);
			}

			if(m_task == Task.Main)
			{
				// VR用にUI表示するUIRootの解像度を計算
				float ratio = (float)m_uiRoot.manualHeight / (float)Screen.height;

				if( Input.touchCount == 0 && m_isSwipe )
				{
					m_isSwipe = false;
					m_isScroll = false;
				}
				else if( Input.touchCount == 1 )
				{
					if( Input.touches[0].phase == TouchPhase.Ended )
					{
						m_isSwipe = false;
						m_isScroll = false;
						
						// raycast
						RaycastHit hit = new RaycastHit();
						Vector3 forward = Vector3.down;
						m_rayOrigin.transform.localPosition = new Vector3((Input.touches[0].position.x - Screen.width/2) * ratio, (Input.touches[0].position.y- Screen.height/2) * ratio, -10);
						Vector3 f = new Vector3(0, 0, 1f);
						// Casts 100 units along +Z from the touch point against the NGUI layer. A
						// hit whose parent name contains "Scale" is a touch on a marker, so the
						// selection is left alone.
						if(Physics.Raycast(m_rayOrigin.transform.position, f, out hit, 100, 1 << m_layerMaskNGUI))
						{
							if(hit.collider.transform.parent.gameObject.name.Contains("Scale"))
							{
								return;
							}
						}
						// A release within 20 units of the start counts as a tap on empty map and
						// clears the selection. The units are world XZ when the touch began on the
						// ground, and screen pixels otherwise.
						var vec = m_swipeStartPosition - m_swipePosition;
						if(vec.magnitude < 20)
						{
							TapWindowFrame();
						}
					}
					else
					{
						if (Input.touches[0].phase == TouchPhase.Began)
						{
							m_swipePosition = m_swipeStartPosition = Input.touches[0].position;

							RaycastHit hit = new RaycastHit();
							Vector3 forward = Vector3.down;
							m_rayOrigin.transform.localPosition = new Vector3((m_swipePosition.x - Screen.width/2) * ratio, (m_swipePosition.y- Screen.height/2) * ratio, -10);
							Vector3 f = new Vector3(0, 0, 1f);
							Debug.DrawRay(m_rayOrigin.transform.position, f);
							if(Physics.Raycast(m_rayOrigin.transform.position, f, out hit, 100, 1 << m_layerMaskNGUI))
							{
								// A touch that lands on any other UI element returns here, so
								// buttons never start a drag.
								if(!hit.collider.transform.parent.gameObject.name.Contains("Scale"))
								{
									return;
								}
							}

							// 判定
							Ray ray = new Ray();
							RaycastHit hit2 = new RaycastHit();
							ray = m_worldMap3DObjectControl.Camera.ScreenPointToRay(m_swipeStartPosition);
							// Mask 2048 limits the ground ray to a single layer. A miss means no
							// drag begins.
							if( !Physics.Raycast( ray.origin, ray.direction, out hit2, float.PositiveInfinity, 2048 ) )
							{
								return;
							}

							m_worldMap3DObjectControl.sphere.transform.position = hit2.point;
							// The Vector3 built from (x, z) converts implicitly to Vector2(x, z).
							// From here on, swipe positions are ground-plane coordinates.
							m_swipeStartPosition = new Vector3( hit2.point.x, hit2.point.z );
							m_swipePosition = m_swipeStartPosition;

							m_isSwipe = true;
						}
						else if (m_isSwipe )
						{
							Ray ray = new Ray();
							RaycastHit hit = new RaycastHit();
							ray = m_worldMap3DObjectControl.Camera.ScreenPointToRay(Input.touches[0].position);
							if( !Physics.Raycast( ray.origin, ray.direction, out hit, float.PositiveInfinity, 2048 ) )
							{
								return;
							}

							var newPos = new Vector2( hit.point.x , hit.point.z );

							// The ground delta is doubled and applied to the camera in reverse.
							// For example, moving from (10, 5) to (12, 5) gives (-4, 0), which
							// shifts the camera -4 along X.
							Vector2 vec = (m_swipePosition - newPos) * 2;
									
							m_worldMap3DObjectControl.AddCameraPos(new Vector3(vec.x, 0, vec.y));

							m_swipePosition = newPos;

							m_worldMap3DObjectControl.sphere.transform.position = hit.point;


							if( !m_isScroll )
							{
								var v = m_swipeStartPosition - m_swipePosition;
								if(v.magnitude > 20)
								{
									m_isScroll = true;
								}								
							}
						}
					}
				}
			}

			UpdateFOV();
		}

		/// <summary>
		/// Wider-than-tall screens use a 60-degree FOV and the first bottom label. Other screens,
		/// including square ones, use 90 degrees and the second label.
		/// </summary>
		private void UpdateFOV()
		{
			if ( Screen.width > Screen.height )
			{
				m_mapCamera.fieldOfView = 60;

				m_bottomInfo[0].transform.parent.gameObject.SetActive(true);
				m_bottomInfo[1].transform.parent.gameObject.SetActive(false);
			}
			else
			{
				m_mapCamera.fieldOfView = 90;

				m_bottomInfo[0].transform.parent.gameObject.SetActive(false);
				m_bottomInfo[1].transform.parent.gameObject.SetActive(true);
			}
		}



		/// <summary>
		/// Restores the culling mask saved in Start and stops further Update work.
		/// </summary>
		public void RestoreCameraMask()
		{
			Camera.main.cullingMask = m_saveCameraMask;

			SetEnableCameraEffect( true );

			m_task = Task.Closing;
		}

		/// <summary>
		/// Destroys the map instance. A repeat call finds null and does nothing.
		/// </summary>
		public void Close()
		{
			if (m_mapObject != null)
			{
				Destroy(m_mapObject);
			}
			m_mapObject = null;
		}

		/// <summary>
		/// Makes the UI transparent at once with a zero-length tween, then enters Closing and
		/// destroys the map.
		/// </summary>
		public void TapCloseButton()
		{
			TweenAlpha.Begin(gameObject, 0.0f, 0.0f);
			m_isClose = true;
			m_task = Task.Closing;
			Close();
		}

		/// <summary>
		/// Acts only in Main. The mask alpha is snapped to 0 before fading to 0.5 over 0.2 s. The
		/// window grows from a flattened Y scale, and its scroll bar is reset. The previous task is
		/// saved for TapHelpBackButton.
		/// </summary>
		public void TapHelpButton()
		{
			if (m_task == Task.Main)
			{
				m_modalMask.SetActive(true);
				TweenAlpha.Begin(m_modalMask , 0.0f, 0.0f);		// 1フレーム待たないとアニメーションが始まらないのでは・・？
				TweenAlpha.Begin(m_modalMask, 0.2f, 0.5f);

				m_helpWindow.SetActive(true);

				m_helpWindow.transform.localScale = new Vector3(1.0f, 0.1f, 1.0f);
				TweenScale.Begin(m_helpWindow, m_tweenOpenTime, Vector3.one);

				m_helpLabel.text = Util.getGameMessage(1855).ToString();

				UIScrollBar usb = m_helpWindow.GetComponentInChildren<UIScrollBar>(); 
				usb.value = 0.0f;

				m_taskOld = m_task;
				m_task = Task.HelpDialog;
			}
		}
		
		/// <summary>
		/// Hides the mask at once and squashes the window to zero Y scale without deactivating it,
		/// then restores the saved task.
		/// </summary>
		public void TapHelpBackButton()
		{
			m_modalMask.SetActive(false);
			TweenScale.Begin(m_helpWindow, m_tweenCloseTime, new Vector3(1.0f, 0f, 1.0f));
			m_task = m_taskOld;
		}


		/// <summary>
		/// index is a place m_id. Gesture flags are cleared so the tap does not also scroll. The
		/// warp button is moved under the marker's scale transform at -41, then widened from zero X
		/// scale over 0.2 s. The marker grows to 1.25 before the selection changes.
		/// </summary>
		public void TapPlaceItem(int index)
		{
			m_isSwipe = false;
			m_isPinched = false;
			m_isScroll = false;
			WorldMapPlaceItem wmpi = GetPlaceData(index);

			if (wmpi == null) 
			{
				return;
			}

			Vector3 vecNext = wmpi.m_placePosition;

			m_worldMap3DObjectControl.MoveCameraPos( vecNext );

			if (m_warpButton.activeSelf )
			{
				m_warpButton.SetActive(false);
			}
			m_warpButton.transform.SetParent(wmpi.m_transScale);
			m_warpButton.transform.localPosition = new Vector3(0, -41, 0);
			m_warpButton.transform.localScale = new Vector3(0, 1, 1);
			m_warpButton.SetActive(true);
			TweenScale.Begin(m_warpButton, 0.2f, Vector3.one);

			TweenScale.Begin(wmpi.m_transScale.gameObject, 0.2f, Vector3.one * 1.25f);
			wmpi.HighlightLabel(true);

			SelectPlaceItem(wmpi);

		}

		/// <summary>
		/// Returns null for ids not in the current area, including places removed during the build.
		/// </summary>
		private WorldMapPlaceItem GetPlaceData(int index)
		{
			if (m_placeDic.ContainsKey(index))
			{
				return m_placeDic[index];
			}
			return null;
		}

		/// <summary>
		/// Shrinks and unhighlights the previous selection unless the same item is tapped again,
		/// then records the new item's id.
		/// </summary>
		private void SelectPlaceItem(WorldMapPlaceItem wmpi)
		{
			if (m_selectedPlaceItem != null && m_selectedPlaceItem != wmpi)
			{
				TweenScale.Begin(m_selectedPlaceItem.m_transScale.gameObject, 0.1f, Vector3.one);
				m_selectedPlaceItem.HighlightLabel(false);
			}
			m_selectedPlaceItem = wmpi;
			m_currentIndex = wmpi.m_areaData.m_id;
		}

		/// <summary>
		/// Clears the selection and notifies the adapter, but only when something is selected.
		/// </summary>
		public void TapWindowFrame()
		{
			if (m_selectedPlaceItem != null)
			{
					m_warpButton.SetActive(false);
					TweenScale.Begin(m_selectedPlaceItem.m_transScale.gameObject, 0.1f, Vector3.one);
					m_selectedPlaceItem.HighlightLabel(false);

				m_selectedPlaceItem = null;

				m_currentIndex = -1;

				m_sa.TapWindowFrameInworldMap();
			}
		}


		/// <summary>
		/// Finds the selected id among the dictionary keys. When found, it gives that area data to
		/// the adapter, shrinks the whole UI to zero over 0.2 s and closes.
		/// </summary>
		public void TapWarpButton()
		{
			StageAdapter.WorldMapAreaData p = null;
			foreach(KeyValuePair<int, WorldMapPlaceItem> kvp in m_placeDic)
			{
				if(m_currentIndex == kvp.Key)
				{
					p = kvp.Value.m_areaData;
					break;
				}
			}

			if (p != null)
			{
				StageAdapter sa = (StageAdapter)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER);
				sa.TapWarpButtonInWorldMap(p);
				
				TweenScale.Begin(gameObject, 0.2f, Vector3.zero);
				m_isClose = true;
				m_task = Task.Closing;
				Close();
			}
		}


		/// <summary>
		/// Acts only in Main. It advances the area index with wraparound, so with 3 areas index 2
		/// becomes 0. The mask is snapped to alpha 0 and faded to 1 over 0.5 s, which ChangeArea
		/// step 0 waits for.
		/// </summary>
		public void TapChangeAreaButton()
		{
			if (m_task == Task.Main)
			{
				m_currentAreaIndex++;
				if ( m_currentAreaIndex >= m_sa.WorldMapAreaList.Count )
				{
					m_currentAreaIndex = 0;
				}

				m_nextArea = m_sa.WorldMapAreaList[m_currentAreaIndex].m_areaId;

				m_touchMask.SetActive(true);
				TweenAlpha.Begin(m_touchMask, 0.0f, 0.0f);
				TweenAlpha.Begin(m_touchMask, 0.5f, 1.0f);

				m_task = Task.ChangeArea;
				m_ctask = 0;
			}
		}
	}
}

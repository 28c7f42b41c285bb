/*
 * Spawns treasure box effects in the world and retires them on a timer. requestTreasureBox only
 * queues a request; the next proceed call turns queued requests into boxes, up to POP_LIMIT live
 * boxes, and then advances each box's delayed reveal actions until TIME_POP_DURATION passes and
 * the box is destroyed. cleanup must run first: it fetches GameDataSet and the cutscene manager,
 * loads the three prefabs and creates the parent folders and the item collect point. While a
 * cutscene plays, pending requests and live boxes are dropped, and exit destroys everything that
 * remains.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using misaRex;
using drawLib;
using dradeVik;
using observer;

public class TreasureBoxManager : IModeGameMainObserver 
{
	/// <summary>
	/// Checked against the number of live boxes before each spawn. Requests beyond the limit in the
	/// same frame are discarded, not kept for later.
	/// </summary>
	const int POP_LIMIT = 20;
	/// <summary>
	/// Seconds before the box is shown; the beam particle follows 0.5 seconds later.
	/// </summary>
	public const float TIME_POP_DELAY = 2.0f;
	/// <summary>
	/// A box's lifetime, measured on its m_timer.
	/// </summary>
	const float TIME_POP_DURATION = 5.0f;
	string PATH_PREFAB_TREASURE_BOX = "prefabs/ekoNGUI/TreasureBoxEffect/eff_box_001a";
	string PATH_PREFAB_TREASURE_ITEM_EFFECT = "prefabs/ekoNGUI/TreasureBoxEffect/TreasureItemEffect";
	string PATH_PREFAB_TREASURE_ITEM_EFFECT2 = "prefabs/ekoNGUI/TreasureBoxEffect/eff_takarabox_particle/eff_takarabox_particle";

	GameObject		m_prefabTreasureBox = null;
	GameObject 		m_prefabEffect = null;
	GameObject 		m_prefabEffect2 = null;

	/// <summary>
	/// Filled by requestTreasureBox and emptied on every proceed call, whether or not each request
	/// was spawned.
	/// </summary>
	List<TreasureBoxRequest> m_request = new List<TreasureBoxRequest>();
	List<TreasureBoxDataSet> m_treasurebox = new List<TreasureBoxDataSet>();
	GameDataSet m_gds = null;
	cutscene.CutsceneManager m_cutsceneMan = null;
	GameObject m_TreasureBoxEffectFolderNGUI3D = null;
	GameObject m_TreasureBoxEffectFolder = null;
	GameObject m_objCollectTargetPoint = null;
	
	/// <summary>
	/// Copy of one request. cid and gid are used to look up a character, and the integer position,
	/// converted to float, is used only when no character is found.
	/// </summary>
	class TreasureBoxRequest
	{
		public int m_cid = 0;
		public int m_gid = 0;
		public belmelin.Vector3D m_posision = new belmelin.Vector3D();
		public bool m_item0 = false;
		public int m_item1_equip = -1;
		public int m_item1_rank = 0;
		public bool m_item2 = false;
		public bool m_item3 = false;
		
		public TreasureBoxRequest(int cid, int gid, int x, int y, int z,
							 bool item0, int item1_equip, int item1_rank, bool item2, bool item3) 
        {
			m_cid = cid;
			m_gid = gid;
			m_posision = new belmelin.Vector3D((float)x, (float)y, (float)z);
			m_item0 = item0;
			m_item1_equip = item1_equip;
			m_item1_rank = item1_rank;
			m_item2 = item2;
			m_item3 = item3;
		}
	}
	
	/// <summary>
	/// One deferred callback, run once when its box's timer passes m_delay. It is then flagged with
	/// m_remove and dropped from the list.
	/// </summary>
	class DelayAction
	{
		public bool m_remove = false;
		public float m_delay = 0f;
		public GameObject m_gameObject = null;
		public Action<TreasureBoxManager.DelayAction> m_action = null;
		public DelayAction(float delay, GameObject obj, Action<TreasureBoxManager.DelayAction> act)
		{
			m_remove = false;
			m_delay  = delay;
			m_gameObject = obj;
			m_action = act;
		}
	}

	/// <summary>
	/// One live box. m_proccounter counts processed frames, and m_timer starts accumulating only
	/// from the second processed frame.
	/// </summary>
	class TreasureBoxDataSet
	{
		public int m_proccounter  = 0;
		public float m_timer  = 0;
		public GameObject m_chara = null;
		public GameObject m_effect = null;
		public GameObject m_effect2 = null;
		public Vector3 m_position = Vector3.zero;
		public int m_step = 0;
		public List<DelayAction> m_delayActionList = new List<DelayAction>();

		public TreasureBoxDataSet()
		{

		}
		/// <summary>
		/// TreasureItemControl.Destroy runs before the item effect object is destroyed, and each
		/// reference is nulled afterward.
		/// </summary>
		public void Destroy()
		{
			if(m_chara) { 	GameObject.Destroy(m_chara); m_chara = null; }
			if(m_effect) 
			{
				TreasureItemControl tic = m_effect.GetComponent<TreasureItemControl>();
				if( tic != null)
				{ 
					tic.Destroy(); 
				}
				GameObject.Destroy(m_effect); 
			}m_effect = null;
			if(m_effect2) { 	GameObject.Destroy(m_effect2); }m_effect2 = null;
		}
	}

	public void cleanup()
	{
		InstanceManager im = InstanceManager.getInstance();

		m_gds = (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
		m_cutsceneMan = (cutscene.CutsceneManager)im.getInstance (INSTANCEID.CUTSCENEMANAGER);

		m_prefabTreasureBox = (GameObject)Resources.Load(PATH_PREFAB_TREASURE_BOX);
		m_prefabEffect = (GameObject)Resources.Load(PATH_PREFAB_TREASURE_ITEM_EFFECT);
		m_prefabEffect2 = (GameObject)Resources.Load(PATH_PREFAB_TREASURE_ITEM_EFFECT2);

		// Holds the item effects and sits under the 3D UI root; the second folder holds the boxes
		// and beam particles.
		m_TreasureBoxEffectFolderNGUI3D = new GameObject();
		m_TreasureBoxEffectFolderNGUI3D.name = "TreasureBoxEffectsNGUI3D";
		m_TreasureBoxEffectFolderNGUI3D.transform.parent = WLUITools.FindUIRoot3D().transform;
		
		m_TreasureBoxEffectFolder = new GameObject();
		m_TreasureBoxEffectFolder.name = "TreasureBoxEffects";

		// Created only if absent. This local offset is just a starting point, since
		// updateCollectTargetPoint moves it every frame.
		if( !m_objCollectTargetPoint ) {
			Camera cam = WLUITools.FindNGUI3DCamera();
			m_objCollectTargetPoint = new GameObject();
			m_objCollectTargetPoint.transform.parent = cam.transform;
			m_objCollectTargetPoint.transform.localPosition = new Vector3( 110.0f, -43.0f, 250.0f );
			m_objCollectTargetPoint.transform.localRotation = Quaternion.identity;
			m_objCollectTargetPoint.transform.localScale = Vector3.one;
			m_objCollectTargetPoint.name = "ItemCollectPoint";
		}
	}

	public void proceed(float flameTime)
	{
		InstanceManager im = InstanceManager.getInstance();
		DrawObjectManager	dom = (DrawObjectManager)im.getInstance (INSTANCEID.DRAWOBJECT_MANAGER);

		// Pending requests are dropped here during a cutscene, and proceedTresureBox drops the
		// live boxes for the same condition.
		if( m_cutsceneMan != null && m_cutsceneMan.IsPlaying() ) {
			m_request.Clear();
		}
		
		{/* CollectTargetPointの実行時座標 */ updateCollectTargetPoint(); }
		// Runs after the collect point has moved, so new boxes are created and advanced with the
		// current point already in place.
		proceedRequest(m_gds, dom);
		proceedTresureBox( flameTime, m_gds );

	}

	public void exit()
	{
		m_request.Clear();
		foreach(var var in m_treasurebox) 
		{
			var.Destroy();
		}
		m_treasurebox.Clear();

		if( m_objCollectTargetPoint) { GameObject.Destroy( m_objCollectTargetPoint);  }
		m_objCollectTargetPoint = null;

		if( m_TreasureBoxEffectFolderNGUI3D) { GameObject.Destroy( m_TreasureBoxEffectFolderNGUI3D);  }
		m_TreasureBoxEffectFolderNGUI3D = null;

		if( m_TreasureBoxEffectFolder) { GameObject.Destroy( m_TreasureBoxEffectFolder);  }
		m_TreasureBoxEffectFolder = null;
	}

	public void keyEventProceed (util.MultiKeyInput mkeyInp, int mCtrl)
	{
	}

	public void draw(drawLib.Graphics g, int drawType, int dcFlags)
	{
	}

	void proceedRequest(GameDataSet gds, DrawObjectManager dom)
	{
		foreach (var var in m_request) 
		{
			// Once the limit is hit the loop stops, and the Clear below discards the rest of this
			// batch.
			if( m_treasurebox.Count >= POP_LIMIT ) { break; }
			var tbd = createTreasureBox(var, gds, dom);
			if(tbd != null) { m_treasurebox.Add(tbd); }
		}
		m_request.Clear();
	}

	/// <summary>
	/// 宝箱リクエスト
	/// </summary>
	public void requestTreasureBox(
		int cid, int gid, int x, int y, int z, 
		bool item0_quest, int item1_equip, int item1_rank, bool item2_money, bool item3_use)
	{
		TreasureBoxRequest req = new TreasureBoxRequest( cid, gid, x, y, z, item0_quest, item1_equip, item1_rank, item2_money, item3_use );
		m_request.Add( req );
	}

	TreasureBoxDataSet createTreasureBox(TreasureBoxRequest tbr, GameDataSet gds, DrawObjectManager dom)
	{
		var go = GameObject.Instantiate(m_prefabTreasureBox) as GameObject;
		TreasureBoxDataSet tc = new TreasureBoxDataSet();
		tc.m_chara 		= go;

		// Defaults to the request's position, with ground height filled in below.
		float 	groundy = 0.0f, px = tbr.m_posision.getX(), pz = tbr.m_posision.getZ();	// デフォルト位置

		// Chara を取得できた場合は pos 情報取得から差し替え
		DrawObjectManagerObject pc = dom.getChara( tbr.m_gid, tbr.m_cid );
		// When the character is found, its current position replaces the requested one.
		if( pc != null ) {
			px = pc.m_nowPos.getX();
			pz = pc.m_nowPos.getZ();
		}

		// 地面高取得
		DrawObjectManager.testHitGround( px, 0, pz, out groundy );
		// The game X is negated for Unity space; for example, a game x of 10 gives a Unity x of
		// -10.
		tc.m_position = new Vector3( -px, groundy, pz);

		go.transform.parent = m_TreasureBoxEffectFolder.transform;
		go.transform.localPosition = new Vector3( -px, groundy, pz);
		// Points from the box toward the player in Unity space. With box px=10 and player x=4, the
		// x component is -4 - (-10) = 6, so the box faces the player.
		Vector3 dir0 = new Vector3(-gds.m_myPos.getX() - -px,0, (gds.m_myPos.getZ() - pz) );
		go.transform.localRotation = Quaternion.LookRotation( dir0 );

		// ターゲット座標を eff_box_001a/finishpoint にて取得
		Vector3 tgtpos = tc.m_position;
		// The world position of the "finishpoint" child is used as the effect target, falling back
		// to the box position when that child is missing.
		Transform tgtp = go.transform.FindChild( "finishpoint" );
		if( tgtp ) 	{ tgtpos = tgtp.transform.position; }

		// * ワンノブ エフェクト
		if(m_prefabEffect) 
		{ 
			tc.m_effect = GameObject.Instantiate(m_prefabEffect) as GameObject;
			if(tc.m_effect)
			{
				// This is the reverse of the box direction, so the item effect faces away from the
				// player.
				dir0 = new Vector3(-(-gds.m_myPos.getX() - -px), 0, -(gds.m_myPos.getZ() - pz) );

				tc.m_effect.transform.parent = m_TreasureBoxEffectFolderNGUI3D.transform;
				// Placed 13 units above the ground at the target point.
				tc.m_effect.transform.localPosition = new Vector3( tgtpos.x , groundy + 13.0f, tgtpos.z);
				tc.m_effect.transform.localRotation = Quaternion.LookRotation( dir0 );
				tc.m_effect.transform.localScale = Vector3.one;

				TreasureItemControl tic = tc.m_effect.GetComponent<TreasureItemControl>();
				if( tic)
				{
					tic.Init();
					tic.SetCollectTargetPoint( m_objCollectTargetPoint );
					tic.Setup( tbr.m_item0, tbr.m_item1_equip, tbr.m_item1_rank, tbr.m_item2, tbr.m_item3 );
					tic.StartAnimation(2.8f);
				}
			}
		}

		// * ワンノブ ライト ビーム パーティクル エフェクト
		if(m_prefabEffect2) 
		{ 
			tc.m_effect2 = GameObject.Instantiate(m_prefabEffect2) as GameObject;
			if(tc.m_effect2)
			{
				tc.m_effect2.name = "TreasureEffectParticle";
				tc.m_effect2.transform.parent = m_TreasureBoxEffectFolder.transform;
				tc.m_effect2.transform.localPosition = new Vector3( tgtpos.x , groundy, tgtpos.z);
			}
		}

		DelayAction delayAction = null;
		//箱のアニメーションを遅らせて実行する。

		if(tc.m_chara)
		{
			// The box is revealed after TIME_POP_DELAY; its Animation is rewound before playing so
			// it starts from the beginning.
			delayAction = new DelayAction(TIME_POP_DELAY, tc.m_chara, delegate(TreasureBoxManager.DelayAction _da)
			                              { 
											if(	_da.m_gameObject)
											{
												_da.m_gameObject.SetActive(true);
												Animation a = _da.m_gameObject.GetComponent<Animation>();
												if(a)
												{
													a.Rewind();
													a.Play();
												}
											}
			                              });
			tc.m_delayActionList.Add(delayAction);
			// The box stays hidden until its delayed action activates it.
			tc.m_chara.SetActive(false);//最初は隠しておく。
		}
		if(tc.m_effect2)
		{
			// The beam starts 0.5 seconds after the box, and each child ParticleSystem is stopped
			// and then played so it restarts.
			delayAction = new DelayAction(TIME_POP_DELAY+0.5f, tc.m_effect2, delegate(TreasureBoxManager.DelayAction _da)
			                              { 
											if(	_da.m_gameObject)
											{
												_da.m_gameObject.SetActive(true);
												ParticleSystem[] pslist = _da.m_gameObject.GetComponentsInChildren<ParticleSystem>();
												foreach(ParticleSystem ps in pslist)
												{
													ps.Stop();
													ps.Play();
												}
											}
			                              });
			tc.m_delayActionList.Add(delayAction);
			tc.m_effect2.SetActive(false);//最初は隠しておく。
		}


		return tc;
	}

	void proceedTresureBox(float flameTime, GameDataSet gds)
	{
		List<TreasureBoxDataSet> destroy = new List<TreasureBoxDataSet>();

		// During a cutscene every live box is queued for destruction without advancing.
		if( m_cutsceneMan != null && m_cutsceneMan.IsPlaying() ) {
			foreach(var var in m_treasurebox) { destroy.Add(var); }
		} else {
			foreach(var var in m_treasurebox) 
			{
				// The first processed frame adds no time. With 0.1 s frames, frame n has a timer
				// of (n-1)*0.1.
				if(var.m_proccounter > 0)
				{
					var.m_timer += flameTime;
				}
				// Once the timer exceeds 5 seconds the box is destroyed, and any delayed action
				// still pending never fires.
				if(var.m_timer > TIME_POP_DURATION)
				{
					destroy.Add(var);
				}
				else
				{
					foreach(var da in var.m_delayActionList)
					{
						// The comparison is strict, so a 2.0 s delay fires on the first frame
						// where the timer is greater than 2.0.
						if(da.m_delay < var.m_timer)
						{
							da.m_action(da);
							da.m_remove = true;
						}
					}

					// Fired actions are removed after the loop, because changing a list while
					// iterating it with foreach throws.
					var.m_delayActionList.RemoveAll(n => n.m_remove);

					var.m_proccounter++;
				}
			}
		}
		// Boxes are removed from m_treasurebox outside the iteration above for the same reason.
		foreach(var var in destroy)
		{
			var.Destroy();
			m_treasurebox.Remove(var);
		}
	}
	/// <summary>
	/// Moves the collect point to the world position that matches the screen centre of the item
	/// menu button, as seen through the main camera.
	/// </summary>
	void updateCollectTargetPoint() {
		GameObject maincamera_go = miveVan.MainCameraUtil.getMainCameraObject();
		if( maincamera_go ) 
		{
			Transform t = maincamera_go.transform.FindChild( "CameraMain" );
			if( t ) 
			{
				Camera camera = t.gameObject.GetComponent<Camera>();
				if (camera != null )
				{
					// By default this is a 1x1 rect at the screen's right edge, used whenever
					// isMenuLimit reports true for this mask.
					Rect rect = new Rect( Screen.width, 0, 1, 1 );
					if( !m_gds.isMenuLimit( ( 1 << 8 ) | ( 1 << 10 ) | ( 1 << 16 ) | ( 1 << 17 ) ) ) {
						rect = m_gds.m_MainUI.getItemMenuButtonRect();
					}

					Vector3 vp;
					vp = new Vector3();
					// Centre of the rect; for example, x=100 and width=40 give 120.
					vp.x = rect.x + rect.width * 0.5f;
					vp.y = rect.y + rect.height * 0.5f;
					// The z value sets the depth from the camera used by ViewportToWorldPoint.
					vp.z = 300.0f;

					// Any exception here is caught and discarded, leaving the point at its
					// previous position.
					try {
						Vector3 vvp = camera.ScreenToViewportPoint( vp );

						Vector3 wrp = camera.ViewportToWorldPoint( vvp );

						m_objCollectTargetPoint.transform.position = wrp;
					} catch(Exception e) {
					}
				}
			}
		}
	}
}

using UnityEngine;
using misaRex;
using dradeVik;
using zalbeRo;
using Vector3D = belmelin.Vector3D;

namespace gameMainParts
{
	/// <summary>
	/// 自キャラの移動: 操作の設定(PlayerControlData)とオートラン(GameDataSet.AUTORUNMODE_*)を持ち、
	/// オートラン中は proceed で自キャラの位置(GameDataSet.m_myPos)を進める。
	/// </summary>
	public class MyCharacterController
	{
		/// <summary>
		/// ターゲットに対する行動 (GameDataSet.getTargetActionMode の値)
		/// </summary>
		public enum TargetactionMode
		{
			NONE		= 0,
			AUTHORATY	= 1,	// ターゲット選択
			ASSAULT		= 2,	// 攻撃
			AREAWARP	= 3,	// エリアワープ
			NPC			= 4,	// NPCと話す
			AUTORUN		= 5,	// オートラン
		}

		// 戦闘の間合い (DrawObjectManagerObject.calcAttackDist の距離)
		public const float BATTLE_RANGE_SHORT	= 10.0f;	// 近接攻撃
		public const float BATTLE_RANGE_LONG	= 150.0f;	// 遠距離攻撃

		private PlayerControlData	m_controlData;
		private int					m_autoRunMode = GameDataSet.AUTORUNMODE_NONE;
		private Vector3				m_autoRunDir = Vector3.forward;	// オートランの向き (ゲーム座標のXZ)

		public MyCharacterController(CameraController camera)
		{
			m_controlData = new PlayerControlData(camera);
		}

		public PlayerControlData controlData
		{
			get { return m_controlData; }
		}

		private static float battleRange(bool isLong)
		{
			return isLong ? BATTLE_RANGE_LONG : BATTLE_RANGE_SHORT;
		}

		/// <summary>
		/// ターゲットが戦闘の間合いの中にいるか
		/// </summary>
		public static bool checkMinBattleRange(DrawObjectManagerObject target, Vector3D myPos, bool isLong)
		{
			if (target == null)
			{
				return false;
			}
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			int addRadius = (gds != null) ? gds.m_myModelAddBattleRadiusXZ : 0;
			return target.calcAttackDist(myPos, addRadius) <= battleRange(isLong);
		}

		/// <summary>
		/// オートアタックで近づき始める距離 (間合い + 1秒で歩ける距離) の中にターゲットがいるか
		/// </summary>
		public static bool isFirstAutoAttackDist(DrawObjectManagerObject target, Vector3D myPos, float walkSpeed, bool isLong)
		{
			if (target == null)
			{
				return false;
			}
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			int addRadius = (gds != null) ? gds.m_myModelAddBattleRadiusXZ : 0;
			return target.calcAttackDist(myPos, addRadius) <= battleRange(isLong) + walkSpeed;
		}

		private GameDataSet gameDataSet()
		{
			return (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}

		/// <summary>
		/// オートランのアイコンを出すか (戦闘中でなく、通常の操作状態)
		/// </summary>
		public bool isAutoRunDisp()
		{
			GameDataSet gds = gameDataSet();
			return gds != null && !gds.isBattleMode() && gds.getControlMode() == 0;
		}

		/// <summary>
		/// オートランのボタンを押せるか
		/// </summary>
		public bool isAutoRunEnable()
		{
			GameDataSet gds = gameDataSet();
			return isAutoRunDisp() && !gds.isDeadProc();
		}

		/// <summary>
		/// オートラン中か
		/// </summary>
		public bool autoRunState()
		{
			return m_autoRunMode != GameDataSet.AUTORUNMODE_NONE;
		}

		/// <summary>
		/// オートランのボタン: オートランを切り替える (カメラの向きに走る)
		/// </summary>
		public void OnClickAutoRun()
		{
			if (autoRunState())
			{
				m_autoRunMode = GameDataSet.AUTORUNMODE_NONE;
			}
			else if (isAutoRunEnable())
			{
				m_autoRunMode = GameDataSet.AUTORUNMODE_RUN;
				setAutoRunDirFromCamera();
			}
		}

		private void setAutoRunDirFromCamera()
		{
			Vector3 front = m_controlData.cameraFront;
			Vector3 dir = new Vector3(-front.x, 0.0f, front.z);	// Unity の x はゲームの -x
			if (dir.magnitude > 0.0f)
			{
				m_autoRunDir = dir.normalized;
			}
		}

		/// <summary>
		/// 画面が回転した: カメラの縦横比を合わせる
		/// </summary>
		public void rotated()
		{
			m_controlData.cameraData.setScreenSize(Screen.width, Screen.height);
		}

		/// <summary>
		/// 画面の向きが変わったら、オートランの向きを今のカメラの向きに合わせ直す
		/// </summary>
		public void ResetAutorunPosition(bool screenChanged)
		{
			if (screenChanged && autoRunState())
			{
				setAutoRunDirFromCamera();
			}
		}

		/// <summary>
		/// HUDのカメラのドラッグ: 回転のドラッグは横の量だけカメラを回し、ズームのドラッグは縦の量だけ近づける
		/// (ドラッグしている間、量は1秒あたり)
		/// </summary>
		private void dragCamera(float frameTime)
		{
			GameDataSet gds = gameDataSet();
			if (gds == null || gds.m_MainUI == null)
			{
				return;
			}
			CameraDrag rotate = gds.m_MainUI.m_cameraDrag;
			CameraDrag zoom = gds.m_MainUI.m_zoomDrag;
			if (rotate != null && rotate.IsDrag)
			{
				m_controlData.cameraData.SetRotateYCamera(rotate.dragDelta.x * m_controlData.SwipeConvertSpeed * frameTime, true);
			}
			if (zoom != null && zoom.IsDrag)
			{
				float distance = m_controlData.cameraData.GetDistance() - zoom.dragDelta.y * m_controlData.SwipeConvertSpeed * frameTime;
				m_controlData.cameraData.SetDistance(Mathf.Max(0.0f, distance));
			}
		}

		/// <summary>
		/// 1フレーム分の移動: オートラン中は歩く速さ(1秒の距離)で向きへ進む
		/// </summary>
		public void proceed(float frameTime)
		{
			dragCamera(frameTime);
			if (!autoRunState())
			{
				return;
			}
			GameDataSet gds = gameDataSet();
			if (gds == null || !isAutoRunEnable())
			{
				m_autoRunMode = GameDataSet.AUTORUNMODE_NONE;
				return;
			}
			float move = gds.getWalkSpeed() * frameTime;
			Vector3D pos = gds.m_myPos;
			pos.set(pos.getX() + m_autoRunDir.x * move, pos.getY(), pos.getZ() + m_autoRunDir.z * move);
		}
	}
}

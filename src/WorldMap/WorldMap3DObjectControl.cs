using UnityEngine;

namespace WorldMap
{
	/// <summary>
	/// ワールドマップの3D部分 (マッププレハブに付く): ワールドエリアのマップを読み込み、
	/// マップを見下ろすカメラの位置とズームを動かす。描画は無い。
	/// カメラの土台(m_transCamera)がマップ上を XZ 平面で動き、カメラ本体はその子で、
	/// ローカル Z がズームの距離になる。
	/// </summary>
	public class WorldMap3DObjectControl : MonoBehaviour
	{
		private const string PATH_MAP_OBJECT = "prefabs/ekoNGUI/WorldMap/WorldMapArea";	// + ワールドエリアID

		[SerializeField]
		public Transform	m_transMap = null;		// 読み込んだマップを付ける親
		[SerializeField]
		public Transform	m_transCamera = null;	// カメラの土台
		[SerializeField]
		private Camera		m_camera = null;		// カメラ本体 (m_transCamera の子)
		[SerializeField]
		public GameObject	sphere = null;			// タッチした地点の目印
		[SerializeField]
		private float		m_cameraDistance = 1000.0f;	// ズーム 1.0 のときのカメラの距離

		public float		m_moveSpeedRate = 0.2f;	// MoveCameraPos で1フレームに寄る割合

		[System.NonSerialized]
		public GameObject	m_mapObject = null;		// 読み込んだマップ (読み込み中は null)
		[System.NonSerialized]
		public bool			m_isCameraMove = false;	// MoveCameraPos の移動中
		[System.NonSerialized]
		public Vector3		m_moveTargetPos = Vector3.zero;	// MoveCameraPos の移動先

		private float	m_cameraZ = 1.0f;			// 今のズーム
		private float	m_tweenFrom = 1.0f;
		private float	m_tweenTo = 1.0f;
		private float	m_tweenDelay = 0.0f;
		private float	m_tweenTime = 0.0f;
		private float	m_tweenElapsed = 0.0f;
		private bool	m_tweening = false;

		public Camera Camera
		{
			get { return m_camera; }
		}

		/// <summary>
		/// ワールドエリアのマップを読み込む (読み込めなければ false)
		/// </summary>
		public bool StartLoadMapObject(int worldAreaId)
		{
			if (m_mapObject != null)
			{
				Destroy(m_mapObject);
				m_mapObject = null;
			}
			GameObject prefab = Resources.Load(PATH_MAP_OBJECT + worldAreaId) as GameObject;
			if (prefab == null)
			{
				return false;
			}
			m_mapObject = (GameObject)Instantiate(prefab);
			return true;
		}

		/// <summary>
		/// カメラの土台をマップ上の位置 (XZ) に置く
		/// </summary>
		public void SetCameraPos(Vector3 pos)
		{
			m_isCameraMove = false;
			m_transCamera.position = new Vector3(pos.x, m_transCamera.position.y, pos.z);
		}

		/// <summary>
		/// カメラの土台を XZ 平面でずらす
		/// </summary>
		public void AddCameraPos(Vector3 delta)
		{
			m_isCameraMove = false;
			m_transCamera.position = m_transCamera.position + new Vector3(delta.x, 0.0f, delta.z);
		}

		/// <summary>
		/// カメラの土台を位置 (XZ) へ少しずつ寄せる (寄せるのは WorldMapControl が毎フレーム行う)
		/// </summary>
		public void MoveCameraPos(Vector3 pos)
		{
			m_moveTargetPos = new Vector3(pos.x, m_transCamera.position.y, pos.z);
			m_isCameraMove = true;
		}

		/// <summary>
		/// ズームをすぐに変える (1.0 で m_cameraDistance)
		/// </summary>
		public void SetCameraZ(float z)
		{
			m_tweening = false;
			applyCameraZ(z);
		}

		/// <summary>
		/// delay 秒待ってから time 秒でズームを z にする
		/// </summary>
		public void SetTweenCameraZ(float delay, float z, float time)
		{
			m_tweenFrom = m_cameraZ;
			m_tweenTo = z;
			m_tweenDelay = delay;
			m_tweenTime = time;
			m_tweenElapsed = 0.0f;
			m_tweening = true;
		}

		private void applyCameraZ(float z)
		{
			m_cameraZ = z;
			if (m_camera != null)
			{
				m_camera.transform.localPosition = new Vector3(0.0f, 0.0f, -m_cameraDistance * z);
			}
		}

		void Update()
		{
			if (!m_tweening)
			{
				return;
			}
			if (m_tweenDelay > 0.0f)
			{
				m_tweenDelay -= Time.deltaTime;
				return;
			}
			m_tweenElapsed += Time.deltaTime;
			float t = (m_tweenTime <= 0.0f) ? 1.0f : Mathf.Clamp01(m_tweenElapsed / m_tweenTime);
			applyCameraZ(Mathf.Lerp(m_tweenFrom, m_tweenTo, t));
			if (t >= 1.0f)
			{
				m_tweening = false;
			}
		}
	}
}

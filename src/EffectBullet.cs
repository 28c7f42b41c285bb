/*
 * Moves a bullet effect from a start point to a goal point at m_speed units per second. Both
 * points are read again every frame, so the bullet follows characters that move. SetStartObj
 * places the bullet at the start and resets the distance travelled. Update does nothing until both
 * ends are set. On arrival, DestroyStart stops the particles and the object is destroyed after
 * m_destroyDelay. IsReferenceCharacter lets callers find the bullets tied to a character.
 * SetParicleColor only stores the color.
 */
using UnityEngine;

/// <summary>
/// 弾のエフェクト (EffectBulletList が作る): 撃ったキャラクターから目標のキャラクターへ飛び、
/// 着いたら消える。パーティクルの見た目は持つだけで描画は無い。
/// </summary>
public class EffectBullet : MonoBehaviour
{
	[SerializeField]
	private float		m_speed = 300.0f;			// 1秒に進む距離
	[SerializeField]
	private float		m_destroyDelay = 0.5f;		// 消え始めてから消えるまでの秒数
	[SerializeField]
	private GameObject	m_lineTrail = null;			// 軌跡

	/// <summary>
	/// 始点・終点のキャラクター (GameObject が無いときは位置を使う)
	/// </summary>
	private class EndPoint
	{
		public int			m_groupId;
		public int			m_characterId;
		public GameObject	m_obj;
		public float		m_height;		// 当たりエフェクトの高さ
		public Vector3		m_pos;

		/// <summary>
		/// The GameObject's position is used when present, otherwise m_pos, raised by m_height.
		/// Example: an object at y 0 with height 1.5 gives y 1.5.
		/// </summary>
		public Vector3 getPosition()
		{
			Vector3 pos = (m_obj != null) ? m_obj.transform.position : m_pos;
			return pos + Vector3.up * m_height;
		}
	}

	private EndPoint	m_start = null;
	private EndPoint	m_goal = null;
	private float		m_particleScale = 1.0f;
	private Color		m_particleColor = Color.white;
	private bool		m_destroying = false;
	/// <summary>
	/// Stored as a distance rather than a fraction, so the bullet keeps a steady speed even when
	/// the endpoints move; the fraction is worked out again each frame.
	/// </summary>
	private float		m_moved = 0.0f;			// 進んだ距離

	private static EndPoint makeEndPoint(int groupId, int characterId, GameObject obj, float height, Vector3 pos)
	{
		EndPoint p = new EndPoint();
		p.m_groupId = groupId;
		p.m_characterId = characterId;
		p.m_obj = obj;
		p.m_height = height;
		p.m_pos = pos;
		return p;
	}

	public void SetStartObj(int groupId, int characterId, GameObject obj, float height, Vector3 pos)
	{
		m_start = makeEndPoint(groupId, characterId, obj, height, pos);
		// The bullet is placed at the start right away, so it never shows at an earlier position.
		transform.position = m_start.getPosition();
		m_moved = 0.0f;
	}

	public void SetGoalObj(int groupId, int characterId, GameObject obj, float height, Vector3 pos)
	{
		m_goal = makeEndPoint(groupId, characterId, obj, height, pos);
	}

	public void SetParticleScale(float scale)
	{
		m_particleScale = scale;
		// Passing true also scales child particle systems that are inactive.
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
		{
			ps.transform.localScale = Vector3.one * m_particleScale;
		}
	}

	public void SetParicleColor(Color color)
	{
		m_particleColor = color;
	}

	public void DisableLineTrail()
	{
		if (m_lineTrail != null)
		{
			m_lineTrail.SetActive(false);
		}
	}

	/// <summary>
	/// 始点か終点がこのキャラクターか
	/// </summary>
	public bool IsReferenceCharacter(int groupId, int characterId)
	{
		return (m_start != null && m_start.m_groupId == groupId && m_start.m_characterId == characterId)
			|| (m_goal != null && m_goal.m_groupId == groupId && m_goal.m_characterId == characterId);
	}

	/// <summary>
	/// 消え始める: パーティクルを止め、消すまでの秒数を返す (既に消え始めていれば -1)
	/// </summary>
	public float DestroyStart()
	{
		if (m_destroying)
		{
			// Returning -1 lets callers tell that destruction has already started.
			return -1.0f;
		}
		m_destroying = true;
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
		{
			ps.Stop();
		}
		return m_destroyDelay;
	}

	void Update()
	{
		// The bullet stops moving once it starts to be destroyed, and does not move until both
		// endpoints are set.
		if (m_destroying || m_start == null || m_goal == null)
		{
			return;
		}
		Vector3 from = m_start.getPosition();
		Vector3 to = m_goal.getPosition();
		float length = Vector3.Distance(from, to);
		m_moved += m_speed * Time.deltaTime;
		// Example: speed 300 with a frame time of 0.1 moves 30 per frame, so a distance of 90 is
		// reached on the third frame.
		if (m_moved >= length)
		{
			transform.position = to;
			// Here DestroyStart returns m_destroyDelay, because m_destroying was false until this
			// call.
			Destroy(gameObject, DestroyStart());
			return;
		}
		// length is positive here, because a zero distance is already caught by the arrival check
		// above.
		transform.position = Vector3.Lerp(from, to, m_moved / length);
	}
}

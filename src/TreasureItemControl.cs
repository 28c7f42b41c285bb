/*
 * Shows up to four item objects, one per kind, then after a delay moves each enabled one in a
 * straight line from its position toward the collect target over FLY_TIME seconds and hides them
 * all. Setup chooses which are shown, StartAnimation arms the timer, and Update drives the flight.
 * Init resets the flags and timer; Destroy stops and hides.
 */
using UnityEngine;

/// <summary>
/// 宝箱から出るアイテムの演出 (TreasureBoxManager が使う): 出たアイテムを並べ、
/// 待ち時間の後に回収先(アイテムメニューのボタン)へ飛ばして消す。描画は無い。
/// </summary>
public class TreasureItemControl : MonoBehaviour
{
	private const float FLY_TIME = 0.5f;			// 回収先へ飛ぶ秒数

	/// <summary>
	/// アイテムの種類ごとの表示 (0: お金, 1: 装備品, 2,3: その他のアイテム)
	/// </summary>
	[SerializeField]
	private GameObject[]	m_itemObjects = null;

	private GameObject	m_collectTarget = null;		// 回収先
	/// <summary>
	/// Indices match m_itemObjects; slot 1 is on whenever the equip kind is zero or more.
	/// </summary>
	private bool[]		m_itemEnable = new bool[4];
	private int			m_item1Equip = -1;			// 装備品の種類 (-1:無し)
	private int			m_item1Rank = 0;			// 装備品のランク
	/// <summary>
	/// Filled on the frame the timer first turns non-negative, so the flight starts from where each
	/// item stood then.
	/// </summary>
	private Vector3[]	m_startPos = new Vector3[4];
	private float		m_timer = 0.0f;
	private bool		m_playing = false;

	/// <summary>
	/// 表示を消して最初の状態に戻す
	/// </summary>
	public void Init()
	{
		m_playing = false;
		m_timer = 0.0f;
		for (int i = 0; i < m_itemEnable.Length; i++)
		{
			m_itemEnable[i] = false;
			setItemActive(i, false);
		}
	}

	public void SetCollectTargetPoint(GameObject target)
	{
		m_collectTarget = target;
	}

	/// <summary>
	/// 出たアイテムを設定する
	/// </summary>
	public void Setup(bool item0, int item1Equip, int item1Rank, bool item2, bool item3)
	{
		m_item1Equip = item1Equip;
		m_item1Rank = item1Rank;
		m_itemEnable[0] = item0;
		m_itemEnable[1] = item1Equip >= 0;
		m_itemEnable[2] = item2;
		m_itemEnable[3] = item3;
		for (int i = 0; i < m_itemEnable.Length; i++)
		{
			setItemActive(i, m_itemEnable[i]);
		}
	}

	/// <summary>
	/// delay 秒後にアイテムを回収先へ飛ばす
	/// </summary>
	public void StartAnimation(float delay)
	{
		// A negative timer counts down the delay: with a delay of 1.5, the timer starts at -1.5
		// and the items begin to fly after 1.5 seconds.
		m_timer = -delay;
		m_playing = true;
	}

	/// <summary>
	/// 演出をやめて表示を消す
	/// </summary>
	public void Destroy()
	{
		m_playing = false;
		m_collectTarget = null;
		for (int i = 0; i < m_itemEnable.Length; i++)
		{
			setItemActive(i, false);
		}
	}

	private GameObject getItem(int i)
	{
		// Indices past the configured array give null, so callers skip kinds that have no object.
		if (m_itemObjects == null || i >= m_itemObjects.Length)
		{
			return null;
		}
		return m_itemObjects[i];
	}

	private void setItemActive(int i, bool active)
	{
		GameObject obj = getItem(i);
		if (obj != null)
		{
			obj.SetActive(active);
		}
	}

	void Update()
	{
		if (!m_playing)
		{
			return;
		}
		// The value before this frame's step is kept to detect the frame on which the timer
		// crosses zero.
		float prev = m_timer;
		m_timer += Time.deltaTime;
		if (m_timer < 0.0f)
		{
			return;
		}
		if (prev < 0.0f)
		{
			// 飛び始め
			for (int i = 0; i < m_itemEnable.Length; i++)
			{
				GameObject obj = getItem(i);
				if (obj != null)
				{
					m_startPos[i] = obj.transform.position;
				}
			}
		}
		// Fraction of the flight done: a timer of 0.25 gives t = 0.5, halfway along the path.
		float t = Mathf.Clamp01(m_timer / FLY_TIME);
		for (int i = 0; i < m_itemEnable.Length; i++)
		{
			GameObject obj = getItem(i);
			if (obj == null || !m_itemEnable[i])
			{
				continue;
			}
			// Without a target the goal equals the start, so items stay in place until they are
			// hidden.
			Vector3 goal = (m_collectTarget != null) ? m_collectTarget.transform.position : m_startPos[i];
			obj.transform.position = Vector3.Lerp(m_startPos[i], goal, t);
		}
		// Destroy also clears the target, so SetCollectTargetPoint must be called again before the
		// next play.
		if (t >= 1.0f)
		{
			// 回収した
			Destroy();
		}
	}
}

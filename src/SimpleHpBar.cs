using UnityEngine;

/// <summary>
/// Two-part bar inside a base sprite: SetBarSize lays out the halves, and SetBarPercent later
/// splits the inner width between the left and right parts. The sizing methods return without
/// changes unless all three sprites are assigned.
/// </summary>
public class SimpleHpBar : MonoBehaviour
{
	[SerializeField]
	private UISprite m_base;
	[SerializeField]
	private UISprite m_left;
	[SerializeField]
	private UISprite m_right;

	public void SetBarSize(int width)
	{
		if (m_base == null || m_left == null || m_right == null)
		{
			return;
		}

		// The base is 2 units wider than the bar. Halves use integer division, so a width of 101
		// gives two 50-wide parts, one unit short of the full width.
		m_base.width = width + 2;
		int halfWidth = width / 2;

		m_left.width = halfWidth;
		Vector3 leftPos = m_left.transform.localPosition;
		m_left.transform.localPosition = new Vector3(-width * 0.5f, leftPos.y, leftPos.z);

		m_right.width = halfWidth;
		Vector3 rightPos = m_right.transform.localPosition;
		m_right.transform.localPosition = new Vector3(width * 0.5f, rightPos.y, rightPos.z);
	}

	public void SetLeftBarColor(Color color)
	{
		if (m_left != null)
		{
			m_left.color = color;
		}
	}

	public void SetRightBarColor(Color color)
	{
		if (m_right != null)
		{
			m_right.color = color;
		}
	}

	public void SetBaseColor(Color color)
	{
		if (m_base != null)
		{
			m_base.color = color;
		}
	}

	public void SetBarPercent(float percent)
	{
		if (m_base == null || m_left == null || m_right == null)
		{
			return;
		}

		if (percent < 0f)
		{
			percent = 0f;
		}
		else if (percent > 1f)
		{
			percent = 1f;
		}

		// Works from the base width, so it follows the last SetBarSize. Base 102 with percent
		// 0.333 gives barWidth 100, left 33 after truncation, right 67. A part whose width comes
		// out 0 is hidden instead of sized to 0.
		int barWidth = m_base.width - 2;
		int leftWidth = (int)(barWidth * percent);
		int rightWidth = barWidth - leftWidth;

		if (leftWidth == 0)
		{
			m_left.gameObject.SetActive(false);
		}
		else
		{
			m_left.gameObject.SetActive(true);
			m_left.width = leftWidth;
		}

		if (rightWidth == 0)
		{
			m_right.gameObject.SetActive(false);
		}
		else
		{
			m_right.gameObject.SetActive(true);
			m_right.width = rightWidth;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}

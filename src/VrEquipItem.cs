/*
 * Fills one row of the equipment list: name and marks, one of two enhancement gauges, either stats
 * or cost, stat changes, and the icon.
 */
using UnityEngine;
using misaRex;

public class VrEquipItem : MonoBehaviour
{
	[SerializeField] UILabel m_name;
	[SerializeField] UISlider m_expSlider;
	[SerializeField] UISlider m_elementalSlider;
	[SerializeField] GameObject m_statusObj;
	[SerializeField] GameObject m_increaseObj;
	[SerializeField] EquipThumbnail m_equipThumbnail;
	[SerializeField] UILabel[] m_statusLabel = new UILabel[3];
	[SerializeField] UILabel[] m_increaseLabel = new UILabel[3];
	[SerializeField] UILabel m_costLabel;
	[SerializeField] GameObject[] m_equipMark = new GameObject[2];
	
	[SerializeField] GameObject m_newBadge;

	[SerializeField] UILabel m_canEquipstring;
	
	public void setItemName(string itemName, bool isEquipMark, bool isEquipOtherMark, bool enable, bool newbadge = false)
	{
		m_name.text = itemName;
		m_name.color = enable ? Color.white : Color.red;
		
		// The mark array is indexed by the eEqipMark values, one for current equipment and one for
		// another class.
		m_equipMark[ (int)eEqipMark.EEM_CURRENT ].SetActive(isEquipMark);
		m_equipMark[ (int)eEqipMark.EEM_OTHERCLASS ].SetActive(isEquipOtherMark);

		m_newBadge.SetActive(newbadge);
	}
	
	public void setExp(float exp, bool isDressUp)
	{
		// An exp value of -1 hides both gauges. Otherwise the dress-up flag picks which gauge is
		// shown, and the other gauge's parent node is hidden.
		if(exp == -1)
		{
			m_expSlider.gameObject.SetActive(false);
			m_elementalSlider.gameObject.SetActive(false);
		}
		else if(isDressUp == true)
		{
			// 幻装備強化ゲージの親ノードを有効化
			m_elementalSlider.transform.parent.gameObject.SetActive(true);

			m_elementalSlider.gameObject.SetActive(true);
			m_elementalSlider.value = exp;
			// 装備強化ゲージの親ノードを無効化
			m_expSlider.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			// 装備強化ゲージの親ノードを有効化
			m_expSlider.transform.parent.gameObject.SetActive(true);

			m_expSlider.gameObject.SetActive(true);
			m_expSlider.value = exp;
			// 幻装備強化ゲージの親ノードを無効化
			m_elementalSlider.transform.parent.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Stats and cost share a place in the row. Showing one always hides the other, so setStatus
	/// and SetCost each switch it.
	/// </summary>
	public bool dispStatus { set {
			m_statusObj.SetActive(value);
			m_costLabel.gameObject.SetActive(!value);
		} }
	
	public void setStatus(int attack, int defense, int delay)
	{
		dispStatus = true;
		m_statusLabel[0].text = attack.ToString();
		m_statusLabel[1].text = defense.ToString();
		m_statusLabel[2].text = delay.ToString();
	}
	
	public void SetCost(int cost)
	{
		dispStatus = false;
		m_costLabel.text = "Cost " + cost;
	}
	
	public void setIncrease(int attack, int defense, int delay)
	{
		// When all three changes are 0, the whole increase group is hidden and no per-stat label
		// is touched.
		if(attack == 0 && defense == 0 && delay == 0)
		{
			m_increaseObj.SetActive(false);
			return;
		}
		
		m_increaseObj.SetActive(true);
		setIncrease(0, attack);
		setIncrease(1, defense);
		setIncrease(2, delay);
	}
	
	private void setIncrease(int index, int param)
	{
		// A stat with no change hides its own label group. Index 0 is attack, 1 is defense and 2
		// is delay.
		if(param == 0)
		{
			m_increaseLabel[index].transform.parent.gameObject.SetActive(false);
			return;
		}
		
		m_increaseLabel[index].transform.parent.gameObject.SetActive(true);
		
		string add = string.Empty;
		// A positive change shows an up arrow with a dark blue outline. A negative change shows
		// its absolute value with a down arrow and a dark red outline; for example, -5 becomes ↓5.
		if(param > 0)
		{
			add = "↑" + param;
			m_increaseLabel[index].effectColor = new Color32(0, 0, 120, 255);

		}
		else
		{
			add = "↓" + param * -1;
			m_increaseLabel[index].effectColor = new Color32(120, 0, 0, 255);
		}
		
		m_increaseLabel[index].text = add;
	}
	
	public void setThumbnailIcon(ItemDataSet itemDataSet, bool isDressUp)
	{
		m_equipThumbnail.setIcon(itemDataSet, isDressUp);
	}

	public void SetCanEquipString(string s) {
		m_canEquipstring.text = s;
	}
}

/*
 * Keeps parallel lists of item texts and data. A tap toggles a child list of labels, each with an
 * Item that calls select; select closes the list and calls Set with notify. Set finds the data by
 * matching text, and disabling the component closes the list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 選択肢の一覧から1つを選ぶポップアップリスト。
/// タップで一覧を開き、項目のタップでその項目を選んでonChangeを呼ぶ。
/// 項目ごとに任意のデータ(data)を持てる。
/// </summary>
[AddComponentMenu("WLUI/Interaction/Popup List")]
public class WLUIPopupList : MonoBehaviour
{
	[SerializeField] private UILabel	m_label;				// 選択中の項目を表示するラベル
	[SerializeField] private int		m_itemHeight = 40;		// 一覧の1項目の高さ

	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>
	/// Parallel to m_itemData; the same index refers to the same item in both.
	/// </summary>
	private List<string>	m_items = new List<string>();
	private List<object>	m_itemData = new List<object>();
	private string			m_value = string.Empty;
	private object			m_data = null;
	private GameObject		m_listObj = null;

	/// <summary>選択中の項目の文字列</summary>
	public string value
	{
		get { return m_value; }
	}

	/// <summary>選択中の項目のデータ</summary>
	public object data
	{
		get { return m_data; }
	}

	/// <summary>項目をすべて消す</summary>
	public void Clear()
	{
		// Closing first destroys Item objects that hold indices into the lists being cleared.
		closeList();
		m_items.Clear();
		m_itemData.Clear();
	}

	/// <summary>項目を追加</summary>
	public void AddItem(string text, object itemData)
	{
		m_items.Add(text);
		m_itemData.Add(itemData);
	}

	/// <summary>選択中の項目を設定。notifyならonChangeを呼ぶ</summary>
	public void Set(string text, bool notify)
	{
		m_value = (text == null) ? string.Empty : text;
		// IndexOf returns the first match, so duplicate texts give the first item's data; an
		// unknown text still shows on the label but sets data to null.
		int index = m_items.IndexOf(m_value);
		m_data = (index >= 0) ? m_itemData[index] : null;
		if (m_label != null)
		{
			m_label.text = m_value;
		}
		if (notify)
		{
			EventDelegate.Execute(onChange);
		}
	}

	private void OnClick()
	{
		if (m_listObj != null)
		{
			closeList();
		}
		else
		{
			openList();
		}
	}

	private void OnDisable()
	{
		closeList();
	}

	// 一覧を子オブジェクトとして作る
	private void openList()
	{
		// With no items nothing opens, and m_listObj stays null, so the next tap tries again.
		if (m_items.Count == 0)
		{
			return;
		}
		m_listObj = NGUITools.AddChild(gameObject);
		m_listObj.name = "List";
		// Ten above this object's depth so the list labels draw over nearby widgets.
		int depth = WLUITools.GetDepth(gameObject) + 10;
		for (int i = 0; i < m_items.Count; i++)
		{
			GameObject go = NGUITools.AddChild(m_listObj);
			go.name = "Item " + i;
			// Item i sits (i + 1) item heights below this object: with a height of 40, the items
			// are placed at -40, -80, -120.
			go.transform.localPosition = new Vector3(0f, -m_itemHeight * (i + 1), 0f);
			UILabel label = go.AddComponent<UILabel>();
			label.text = m_items[i];
			label.depth = depth;
			Item item = go.AddComponent<Item>();
			item.m_owner = this;
			item.m_index = i;
		}
	}

	private void closeList()
	{
		if (m_listObj != null)
		{
			Destroy(m_listObj);
			m_listObj = null;
		}
	}

	private void select(int index)
	{
		closeList();
		// An out-of-range index only closes the list and does not notify.
		if (index >= 0 && index < m_items.Count)
		{
			Set(m_items[index], true);
		}
	}

	// 一覧の1項目。タップで選択する
	private class Item : MonoBehaviour
	{
		public WLUIPopupList	m_owner;
		public int				m_index;

		private void OnClick()
		{
			m_owner.select(m_index);
		}
	}
}

/*
 * Shows which category tab is selected and how many rewards wait in each tab, and passes tab taps
 * to the AchievementWindowControl above it. A Category value is used directly as the index into
 * both m_selectedObjs and m_badges. On a tap, the window control is looked up among the parent
 * objects. If that tab is already active nothing happens; otherwise the category is set and the
 * list is rebuilt with makeItem.
 */
using UnityEngine;

/// <summary>
/// 実績一覧のカテゴリ切り替えヘッダ。タブのタップで一覧のカテゴリを切り替え、
/// 各タブに報酬受け取り待ちの数をバッジで出す。
/// </summary>
public class AchievementHeader : MonoBehaviour
{
	// 実績のカテゴリ(サーバの実績データのカテゴリ番号と同じ)
	public enum Category
	{
		Daily		= 0,	// デイリー
		Achievement	= 1,	// 実績
	}

	/// <summary>
	/// Indexed by Category value: the entry at that index is shown and all the others are hidden.
	/// </summary>
	[SerializeField] private GameObject[]			m_selectedObjs;	// タブの選択中表示
	[SerializeField] private GachaMenuIconBadge[]	m_badges;	// タブごとのバッジ

	/// <summary>選択中のタブを表示</summary>
	public void setActiveCategory(Category category)
	{
		for (int i = 0; i < m_selectedObjs.Length; i++)
		{
			// Example: Achievement (1) turns on index 1 and turns off index 0 and any others.
			WLUITools.SetObjActive(m_selectedObjs[i], i == (int)category);
		}
	}

	/// <summary>カテゴリのバッジに数を出す(0なら消す)</summary>
	public void setBadge(Category category, int num)
	{
		int index = (int)category;
		// An out-of-range category or an empty badge slot is ignored rather than throwing.
		if (index < 0 || index >= m_badges.Length || m_badges[index] == null)
		{
			return;
		}
		m_badges[index].SetBadge(num);
	}

	/// <summary>タブのタップ(プレハブのボタンから呼ぶ)</summary>
	public void OnClickTab0() { changeCategory(0); }
	public void OnClickTab1() { changeCategory(1); }
	public void OnClickTab2() { changeCategory(2); }

	private void changeCategory(int index)
	{
		AchievementWindowControl control = NGUITools.FindInParents<AchievementWindowControl>(gameObject);
		// Tapping the tab that is already active does nothing, so the list is not rebuilt for no
		// reason.
		if (control == null || control.getActiveCategory() == index)
		{
			return;
		}
		control.setActiveCategory((Category)index);
		// Runs after setActiveCategory so that the list is rebuilt for the new category.
		control.makeItem();
	}
}

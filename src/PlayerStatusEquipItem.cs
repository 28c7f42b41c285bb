/*
 * One equipment cell: setEquip fills the icon, name and dress name and stores a click callback,
 * and OnClickItem passes this cell's serialized index to that callback.
 */
using System;
using UnityEngine;

/// <summary>
/// プレイヤーステータス 装備セル
/// </summary>
public class PlayerStatusEquipItem : MonoBehaviour
{
	[SerializeField]
	private UISprite m_iconSprite;
	[SerializeField]
	private UILabel m_name;
	[SerializeField]
	private UILabel m_dressName;
	/// <summary>
	/// Slot index sent to the callback; it is set per cell in the inspector and is -1 unless
	/// overridden.
	/// </summary>
	[SerializeField]
	private int m_index = -1;

	public Action<int> ClickCallbackFunc { get; set; }

	public void setEquip(string iconName, string name, string dressName, Action<int> callbackFunc)
	{
		m_name.text = name;
		if (iconName == null || iconName.Length == 0)
		{
			m_iconSprite.gameObject.SetActive(false);
		}
		else
		{
			m_iconSprite.spriteName = iconName;
		}
		if (dressName == null || dressName.Length == 0)
		{
			m_dressName.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			m_dressName.text = dressName;
		}
		ClickCallbackFunc = callbackFunc;
	}

	public void OnClickItem()
	{
		// Without a callback, the click is logged as an error and ignored.
		if (ClickCallbackFunc == null)
		{
			Debug.LogError("[error]PlayerStatusEquipItem ClickCallbackFunc 未設定");
			return;
		}
		ClickCallbackFunc(m_index);
	}
}

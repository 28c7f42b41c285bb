/*
 * One footer tab icon. Setting status swaps its sprite and the button's normal sprite. A click on
 * an icon that is not disabled reports its FooterIndex to the player status window held in the
 * shared GameDataSet instance.
 */
using misaRex;
using System;
using UnityEngine;

/// <summary>
/// プレイヤーステータス(装備品&ポテンシャル&プロフィール)共通フッター アイコン
/// </summary>
public class PlayerStatusFooterIcon : MonoBehaviour
{
	/// <summary>
	/// フッターアイコンインデックス
	/// </summary>
	[Serializable]
	public enum FooterIndex
	{
		Status1 = 0,
		Status2 = 1,
		Equip = 2,
		Potential = 3,
		/// <summary>
		/// Takes the value 4 implicitly.
		/// </summary>
		Profile,
	};

	/// <summary>
	/// フッターアイコン状態
	/// </summary>
	[Serializable]
	public enum Status
	{
		Enable,
		Disable,
		Select,
	};

	[SerializeField]
	private UISprite m_iconSprite;
	[SerializeField]
	private FooterIndex m_index;
	private Status m_status;

	public Status status
	{
		get { return m_status; }
		set
		{
			switch (value)
			{
				case Status.Enable:
					m_iconSprite.spriteName = "ItemFooterBase";
					break;
				case Status.Disable:
					m_iconSprite.spriteName = "ItemFooterDisable";
					break;
				case Status.Select:
					m_iconSprite.spriteName = "ItemFooterSelect";
					break;
			}
			// The button's normal sprite is set to the same name, so the button keeps showing the
			// new state instead of its previous sprite.
			UIButton button = m_iconSprite.gameObject.GetComponent<UIButton>();
			button.normalSprite = m_iconSprite.spriteName;
			m_status = value;
		}
	}

	public void OnClickIcon()
	{
		// Disabled icons ignore clicks.
		if (m_status == Status.Disable)
		{
			return;
		}
		GameDataSet dataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		dataSet.m_PlayerStatusWindow.OnCleckFooter(m_index);
	}
}

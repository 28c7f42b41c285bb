/*
 * Switches a prize preview between a status view and a 3D character view, and keeps the switch
 * button's label and enabled state in line with the selected prize. The prize list reaches this
 * class by message through OnPopupPrizeClick and OnClearCheckedElementAll. A prize that is not
 * equippable forces the status view and disables the switch. The default mode depends on the gacha
 * type, with SPECIAL starting on status. Update shows a loading indicator while the character
 * model or its textures are still being created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GachaPrizeListViewControl : MonoBehaviour {
	
	[SerializeField] private GameObject m_owner;
	[SerializeField] private GachaPopupPrizeList m_prizeList;

	[SerializeField] private GameObject m_statusView;
	[SerializeField] private GameObject m_charaView;
	[SerializeField] private UIButton m_btnChangeView;
	[SerializeField] private UILabel m_labelChangeView;
	[SerializeField] private CharaViewControl m_charaViewControl;
	[SerializeField] private bool m_statusOnly = false;
	[SerializeField] private UISprite m_loadingIndicator;
	
	[SerializeField] private ViewMode m_viewMode;
	
	[SerializeField] private ralleBex.ItemGachaManager.GachaType m_gachaType;

	public enum ViewMode {
		STATUS,
		CHARA3D,
	}
	
	private void OnEnable() {
		if (m_owner != null) m_owner.SendMessage("OnEnableGachaPrizeListViewControl", this, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Init() {
		if (m_owner != null) {
			m_owner.SendMessage("OnEnableGachaPrizeListViewControl", this, SendMessageOptions.DontRequireReceiver);
		}
		if (m_prizeList != null) {
			m_prizeList.Init();
		}
	}
	
	void Update() {
		if (m_loadingIndicator != null) {
			bool isLoading = false;
			// The indicator shows only when a render and its model both exist and the model
			// reports it is not yet created; a missing render or model counts as not loading.
			if (m_charaViewControl != null) {
				CharaViewRender cvr = m_charaViewControl.getCharaViewRender();
				if (cvr != null) {
					if (cvr.getViewModel() != null && !cvr.getViewModel().isModelAndTextureCreated()) {
						isLoading = true;
					}
				}
			}
			WLUITools.SetObjActive(m_loadingIndicator, isLoading);
		}
	}

	public void SetGachaType(ralleBex.ItemGachaManager.GachaType gachaType) {
		m_gachaType = gachaType;
	}

	public void ChangeViewMode(ViewMode viewMode) {
		m_viewMode = viewMode;
		WLUITools.SetObjActive(m_statusView, viewMode == ViewMode.STATUS);
		WLUITools.SetObjActive(m_charaView, viewMode == ViewMode.CHARA3D);
		// The label text is a game message chosen by mode, and the button's enabled state is
		// refreshed only when the label exists; m_statusOnly true disables the button.
		if (m_labelChangeView != null) {
			wrap.String buffer = new wrap.String();
			switch (viewMode) {
			case ViewMode.STATUS:	buffer = util.Util.getGameMessage(2307);	break;
			case ViewMode.CHARA3D:	buffer = util.Util.getGameMessage(2306);	break;
			}
			m_labelChangeView.text = buffer.ToString();
			if (m_btnChangeView != null) {
				m_btnChangeView.isEnabled = !m_statusOnly;
			}
		}
	}

	public void OnChangeViewMode() {
		if (m_viewMode == ViewMode.STATUS) {
			m_viewMode = ViewMode.CHARA3D;
		} else {
			m_viewMode = ViewMode.STATUS;
		}

		ChangeViewMode(m_viewMode);
	}

	public void EnableCharaView(bool enable) {
		WLUITools.SetObjActive(m_charaViewControl, enable);
	}

    public void ResetCharaViewPosition() {
        if (m_charaViewControl != null)
        {
            m_charaViewControl.ResetPosition();
        }
	}
	
	public void ResetViewMode()
	{
		// 表示モード表示を初期化する
		if (m_gachaType == ralleBex.ItemGachaManager.GachaType.SPECIAL)
		{
			m_viewMode = ViewMode.STATUS;
		}
		else
		{
			m_viewMode = ViewMode.CHARA3D;
		}
		ChangeViewMode(m_viewMode);
	}
	
	public void OnPopupPrizeClick(GachaPrizeElement pe) {
		// An unequippable prize forces STATUS, which ChangeViewMode also stores in m_viewMode, so
		// a later equippable prize stays on status until the mode is toggled or reset.
		m_statusOnly = !pe.m_isCategoryEquip;
		if (m_statusOnly) {
			ChangeViewMode(ViewMode.STATUS);
		} else {
			ChangeViewMode(m_viewMode);
		}
	}

	public void OnClearCheckedElementAll(GachaPopupPrizeList pl) {
		// Clearing the selection resets both the mode and m_statusOnly by gacha type: SPECIAL
		// locks to status, any other type allows switching and starts on 3D.
		if (m_gachaType == ralleBex.ItemGachaManager.GachaType.SPECIAL) {
			m_statusOnly = true;
			m_viewMode = ViewMode.STATUS;
		} else {
			m_statusOnly = false;
			m_viewMode = ViewMode.CHARA3D;
		}
		ChangeViewMode(m_viewMode);
	}

	public void ClearLineupListCheckedElementAll() {
		if (m_prizeList != null) {
			m_prizeList.ClearCheckedElementAll();
		}
	}
	
	/// <summary>
	/// Key is the id to check and Value the id to uncheck, and zero on either side is skipped.
	/// Value is handled first, so for (5, 5) element 5 ends up checked.
	/// </summary>
	public void SyncPrizeListCheckedFromControl(KeyValuePair<int, int> data) {
		if (m_prizeList != null) {
			if (data.Value != 0) {
				m_prizeList.CheckedElement(data.Value, false);
			}
			if (data.Key != 0) {
				m_prizeList.CheckedElement(data.Key, true);
			}
		}
	}
}

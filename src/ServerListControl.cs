/*
 * Builds a scrollable list of server entries. addList clones the hidden template item for each
 * server info, fills it with id, name, a status message and a 0 to 1 load rate, and parents it
 * under the grid. The grid is only re-laid out by resetPosition, so calling it after adding items
 * places them.
 */
using System;
using UnityEngine;
using misaRex;
using util;

public class ServerListControl : MonoBehaviour {
	[SerializeField] ServerListItem m_itemMaster;
	[SerializeField] UIGrid m_grid;
	[SerializeField] UIScrollView m_scrollView;
	public Action OnClickCallback { get; set; }
    
    
    public void initialize() {
		m_itemMaster.gameObject.SetActive(false);
		resetPosition();
    }
    
    public void resetPosition() {
		m_grid.Reposition();
		m_scrollView.ResetPosition();
		m_scrollView.UpdateScrollbars();
    }
    
    public void addList(ServerStateGetter.ServerInfo info, Action<string> callbackFunc) {
        if (info == null) {
			return ;
        }

		string name = (info.m_serverName == null) ? string.Empty: info.m_serverName.ToString();
		string id = (info.m_serverId == null) ? string.Empty: info.m_serverId.ToString();
		float conf_rate = 0.0f;		// 初期値はゼロ
		int tmp_rate = info.m_ppct;	// サーバーから現在の人数(0～100)を取得
		// Zero or negative rates stay 0, and values above 100 are clamped: 150 gives 1.0, while 45
		// gives 0.45.
		if (tmp_rate > 0) {
			if (tmp_rate > 100) {
				tmp_rate = 100;
			}

			// 1～100を0.0f～1.0fに変換
			conf_rate = tmp_rate / 100.0f;

		}

		// 現在の状態メッセージ取得
		string state_message = string.Empty;
		// Any other state leaves the message empty.
		switch (info.m_state) {
		case (int)ServerController.SERVER_STATE.UNDERSETUP:	// 開店準備中
			state_message = Util.getGameMessage(1735).ToString();
			break;

		case (int)ServerController.SERVER_STATE.PLAYABLE:	// 混雑レベル
		case (int)ServerController.SERVER_STATE.COMPLETED:	// 準備完了
			state_message = Util.getGameMessage(1736).ToString();
			break;
		}
		
		// The clone copies the template's inactive state, so it is re-enabled after its transform
		// is reset under the grid.
		ServerListItem item = Instantiate(m_itemMaster) as ServerListItem;
		item.gameObject.transform.parent = m_grid.transform;
		item.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		item.gameObject.transform.rotation = Quaternion.identity;
		item.gameObject.transform.position = Vector3.zero;
		item.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		item.gameObject.SetActive(true);

		item.setItem(id, name, state_message, conf_rate);
		item.OnClickCallback = callbackFunc;
    }
	
	/// <summary>
	/// With no callback set, closing does nothing.
	/// </summary>
	public void OnClickClose() {
		if (OnClickCallback != null) {
			OnClickCallback();
		}
	}
}

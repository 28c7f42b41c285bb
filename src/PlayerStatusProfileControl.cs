/*
 * Forwards each profile call to both layouts, portrait at index 0 and landscape at index 1, and
 * owns the shared avatar control and character render window. Showing it reapplies rotation so the
 * layouts are placed for the current screen.
 */
using UnityEngine;
using wrap;
using misaRex;

public class PlayerStatusProfileControl : MonoBehaviour {

	[SerializeField]
	private CharaRenderWindow m_charaRenderWindow;

	[SerializeField]
	private AvatarControl m_avatarControl = null;

	[Header("[ Portrait=0 : Landscape=1 ]")]
	[SerializeField]
	private PlayerStatusProfile[] m_playerStatusProfile = new PlayerStatusProfile[2];

	public bool disp
	{
		get {
			return this.gameObject.activeSelf;
		}
		set {
			this.gameObject.SetActive(value);
			if(value) {
				// 表示時に向き情報を取得する
				rotateSetting();
			}
		}
	}

	public void release()
	{
		m_charaRenderWindow.release();
	}

	public void setProfile(string name, string sex)
	{
		// Both layouts receive the same values, so a rotation change does not need them filled
		// again.
		foreach(var profile in m_playerStatusProfile) {
			profile.setProfile(name, sex);
		}
	}
	
	public void avatarLoad(int sex, int characterId, String url)
	{
		m_avatarControl.load(sex, characterId, url);
	}

	public void setPlayerStatus(PlayerDataSet dataSet, bool isMyStatus)
	{
		foreach(var profile in m_playerStatusProfile) {
			profile.setPlayerStatus(dataSet, isMyStatus);
		}

		// The render window is initialized before it is enabled and given the player's model.
		m_charaRenderWindow.initialize();
		m_charaRenderWindow.dispEnable = true;
		m_charaRenderWindow.setViewModel(dataSet);
	}

	public void setMessage(string msg)
	{
		foreach(var profile in m_playerStatusProfile) {
			profile.message = msg;
		}
	}

	public void rotateSetting()
	{
		foreach(var profile in m_playerStatusProfile) {
			profile.rotateSetting();
		}
	}
}

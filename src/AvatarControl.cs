/*
 * Shows an avatar picture fetched through the shared content manager, with a loading object while
 * the request is pending. load sets the default texture for the sex index, starts one request and
 * records its key and start time. Update cancels the request after 30 seconds, and getContent puts
 * in the decoded image on success. A nonzero m_requestKey marks a request in flight, so a second
 * load is ignored until the first finishes or is cancelled.
 */
using UnityEngine;
using wrap;
using util;
using misaRex;

public class AvatarControl : MonoBehaviour, IGetContentManagerObserver
{
	private const float NETWORK_TIME_OUT = 30.0f;  // アバター画像通信タイムアウト

	[SerializeField]
	private UITexture m_texture = null;     // アバター画像

	[SerializeField]
	private GameObject m_loadingObj = null;  // ローディング

	[SerializeField]
	private Texture[] m_defaultTexture = new Texture[2];

	/// <summary>
	/// Zero means no request is pending; cancel and getContent both reset it.
	/// </summary>
	private int m_requestKey = 0;
	private float m_timer = 0.0f;

	void Awake()
	{
		m_requestKey = 0;
		m_loadingObj.SetActive(false);
		m_texture.enabled = false;
	}

	void Update()
	{
		// タイムアウト判定
		if(m_requestKey != 0) {
			float t = Time.time - m_timer;
			if(t >= NETWORK_TIME_OUT) {
				cancel();
			}
		}
	}

	public void load(int sex, int characterId, String url)
	{
		if(m_requestKey != 0) {
			return;
		}

		// 画像をデフォルトに戻す
		m_texture.mainTexture = m_defaultTexture[sex];

		GetContentManager manager = (GetContentManager)InstanceManager.getInstance().getInstance(INSTANCEID.GETCONTENT_MANAGER);

		m_requestKey = manager.getContent(url, 1, 0, 0, this);
		if(m_requestKey != 0) {
			// タイムアウト用に時刻取得
			m_timer = Time.time;

			// ローディング
			m_loadingObj.SetActive(true);
			m_texture.enabled = false;
		} else {
			// A zero key means no request started, so the default texture is shown at once.
			m_texture.enabled = true;
		}
	}

	public void cancel()
	{
		if(m_requestKey == 0) {
			return;
		}

		// 通信キャンセル。コールバックは呼ばれない
		GetContentManager manager = (GetContentManager)InstanceManager.getInstance().getInstance(INSTANCEID.GETCONTENT_MANAGER);
		manager.cancelContent(m_requestKey);
		m_requestKey = 0;

		if(m_loadingObj != null) {
			m_loadingObj.SetActive(false);
		}

		if(m_texture != null) {
			m_texture.enabled = true;
		}
	}

	public void getContent (int key, int resultCode, int type, int id, int param, String uri, int mimeType, byte[] data)
	{
		if(m_loadingObj == null || m_texture == null) {
			return;
		}

		if (resultCode == (int)Error.NONE && mimeType == 3) {
			Image img = Image.createImage(data, new String("avatar image"));
			if(img != null) {
				m_texture.mainTexture = img.native;
			} else {
				m_requestKey = 0;
			}
		} else {
			m_requestKey = 0;
		}

		// 通信完了
		m_requestKey = 0;

		// ローディング終了
		if(m_loadingObj != null) {
			m_loadingObj.SetActive(false);
		}

		if(m_texture != null) {
			m_texture.enabled = true;
		}
	}
}

/*
 * Loads an image by path through the GetContentManager and shows it on a UITexture. Start records
 * the widget's size as a fitting box and issues the first request. Update watches for a timeout or
 * a pending reload, and the getContent callback decodes the bytes into a Texture2D that
 * attachTexture sizes onto the widget. The component disables itself when idle; the ImagePath
 * setter re-enables it, and a non-zero m_loadKey marks the one request in flight.
 */
using UnityEngine;
using misaRex;
using COMMON;
using util;
using wrap;
using belmelin;

public class DownloadImagePath : MonoBehaviour, util.IGetContentManagerObserver {
	[SerializeField]
	private string m_imagePath = string.Empty;
	//以下UIから設定可能なパラメータ---------------
	public UITexture m_uiTexture;
	public bool m_snap;  //親サイズにスナップさせる(アスペクト比を無視しエリア越えもする)
	public bool m_reload; //再ロードさせる
	public Texture m_texture;
	public FilterMode m_filterMode;
	//----------------------------------------------

	private string m_nowLoadingPath;
	/// <summary>
	/// Key returned by getContent, used to cancel the request; 0 means no request is outstanding.
	/// </summary>
	private int m_loadKey;
	private long m_loadStartTime;
	/// <summary>
	/// Initial widget size captured in Start and used as the fitting box; stays 1 if no UITexture
	/// is set.
	/// </summary>
	private int m_initTexW = 1;
	private int m_initTexH = 1;
	/// <summary>
	/// Texture created by this component, kept so it can be destroyed when replaced or on destroy.
	/// </summary>
	private Texture2D m_downloadedTex;
	public string ImagePath
	{
			get
			{
				return m_imagePath;
			}
			set
			{
				m_imagePath = value;
				// Setting the path only flags a reload and enables Update; the request itself
				// starts in loadProceed on a frame with no load pending.
				m_reload = true;
				this.enabled = true;
			}
	}
	// Use this for initialization
	void Start () {
		if (m_uiTexture != null){
			m_initTexW = m_uiTexture.width;
			m_initTexH = m_uiTexture.height;
			m_uiTexture.mainTexture = null;
		}
		this.enabled = loadStart();
	}
	
	// Update is called once per frame
	void Update ()
    {
        loadProceed();
    }

    void OnDestroy()
    {
        // Cancels the pending request by its key before this object goes away.
        if (m_loadKey != 0)
        {
            InstanceManager im = InstanceManager.getInstance();
            GetContentManager gcm = (GetContentManager)im.getInstance(INSTANCEID.GETCONTENT_MANAGER);
            gcm.cancelContent(m_loadKey);

            m_loadKey = 0;
        }
        if (m_downloadedTex != null)
        {
            Destroy(m_downloadedTex);
            m_downloadedTex = null;
        }
    }

    /// <summary>
    /// Returns true only when a new request has been issued, which Start uses to decide whether
    /// Update keeps running.
    /// </summary>
    private bool loadStart()
	{
		if (m_uiTexture == null){
			return false;
		}

		if (m_imagePath.Length == 0){
			return false;
		}

		InstanceManager im = InstanceManager.getInstance();
        GetContentManager gcm = (GetContentManager)im.getInstance(INSTANCEID.GETCONTENT_MANAGER);
		// A request is already in flight: the same path is left running, while a different path is
		// cancelled and replaced.
		if (m_loadKey != 0){
			if (m_imagePath.Equals(m_nowLoadingPath)) {
				return false;
			}
			gcm.cancelContent(m_loadKey);
			m_loadKey = 0;
		}
		else {
			if (m_texture != null && m_imagePath.Equals(m_nowLoadingPath)){ //キャッシュ
				attachTexture();
				return false;
			}
		}
		m_texture = null;
		m_loadKey = gcm.getContent(new String(m_imagePath), 1/*URI*/, 0, 0, this);
        if (m_loadKey == 0) {
			Utilwl3d.log(4, "DownloadImagePath start failed! imagePath=" + m_imagePath);
			return false;
        }
        m_nowLoadingPath = m_imagePath;
        m_loadStartTime = JavaSystem.currentTimeMillisStatic();
		return true;
	}
	
	private void loadProceed()
	{
		if (m_loadKey != 0){
			long nowTime = JavaSystem.currentTimeMillisStatic();
   			// Gives up 30000 ms after the request started; the component then stays enabled only
   			// if a reload is pending.
   			if (nowTime - m_loadStartTime > 30000L) {
				InstanceManager im = InstanceManager.getInstance();
       			GetContentManager gcm = (GetContentManager)im.getInstance(INSTANCEID.GETCONTENT_MANAGER);
				gcm.cancelContent(m_loadKey);
				m_loadKey = 0;
				m_nowLoadingPath = string.Empty;
				Utilwl3d.log(4, "DownloadImagePath timeout. imagePath=" + m_imagePath);
				this.enabled = m_reload;
   			}
		}
		else if (m_reload){
			loadStart();
			m_reload = false;
   		}
	}
	
	// observer.IGetContentManagerObserver
	public void getContent(int key, int resultCode, int type, int id, int param, String uri, int mimeType, byte[] data)
	{
		if (resultCode == (int)ResultCode.SUCCESS) {
            if (mimeType == 3){
				// The 0x0 size is a placeholder that LoadImage replaces with the decoded image
				// size; successful results with any other mime type are dropped without a texture.
				Texture2D tex2d = new Texture2D(0, 0, TextureFormat.ARGB4444, false);
		        tex2d.LoadImage(data);
				tex2d.filterMode = m_filterMode;
                tex2d.name = uri.ToString();
				if (m_downloadedTex != null) {
					Destroy(m_downloadedTex);
				}
				m_downloadedTex = tex2d;
				m_texture = tex2d;
				attachTexture();
			}
		}
		else {
			Utilwl3d.log(4, "DownloadImagePath failed. rspc=" + resultCode
								 + " imagePath='" + uri + "'");
		}
		m_loadKey = 0;

		m_nowLoadingPath = string.Empty;	  //リトライを有効にする
		this.enabled = m_reload;
	}

	private void attachTexture()
	{
		if (m_uiTexture == null || m_texture == null){
			return;
		}
		m_uiTexture.mainTexture = m_texture;
		if (m_snap){
			m_uiTexture.width = m_texture.width;
			m_uiTexture.height = m_texture.height;
		}
		else {
			// Fits inside the initial size and keeps the aspect ratio: with a 100x50 box and a
			// 400x100 texture, rateW 4 beats rateH 2, so the widget becomes 100x25.
			float rateW = (float)m_texture.width / (float)m_initTexW;
			float rateH = (float)m_texture.height / (float)m_initTexH;
			int sizeW;
			int sizeH;
			if (rateW > rateH) {
				sizeW = m_initTexW;
				sizeH = (int)((float)m_texture.height / rateW);
			}
			else {
				sizeW = (int)((float)m_texture.width / rateH);
				sizeH = m_initTexH;
			}
			m_uiTexture.width = sizeW;
			m_uiTexture.height = sizeH;
		}
	}
}

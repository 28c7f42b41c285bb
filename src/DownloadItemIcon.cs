/*
 * Shows either an item thumbnail or an inline icon sprite for the item set through SetItemSrcId.
 * Update resolves the game data set lazily and calls LoadIcon every frame, which does work only
 * while m_loading is true. Icon number IMAGE_USE_THUMBNAIL takes the download path: it requests
 * the thumbnail once, then polls until a texture is ready. Any other number except ITEM_ADD picks
 * a sprite name immediately. Finishing either path clears m_loading until SetItemSrcId or
 * SetAddItemMode sets it again.
 */
using UnityEngine;
using misaRex;
using COMMON;
using wrap;

/// <summary>
/// アイテムサムネイル表示クラス
/// </summary>
public class DownloadItemIcon : MonoBehaviour {
	[SerializeField] private UISprite m_loadingIndicator = null;
	[SerializeField] private UITexture m_uiTexture = null;
	[SerializeField] private UISprite m_uiIcon = null;
	[SerializeField] private UISprite m_uiNoImage = null;
	[SerializeField] private UISprite m_uiAddItem = null;
	[SerializeField] private int m_itemSrcId = 0;
	[SerializeField] private int m_sexBit = 0;
	[SerializeField] private int m_sexLimitBit = 0;
	[SerializeField] private int m_iconNo = 0;
	private bool m_requested = false;
	private bool m_loading = true;

	private GameDataSet m_iGDS = null;
	private GameOptionDataSet m_iGOP = null;

	// セットアップ。
	private void SetupEko() {
		// Retried on each call while the data set is still null.
		if (m_iGDS != null) {
			// 既に解決済み。
			return;
		}
		// 解決。
		var im = InstanceManager.getInstance();
		m_iGDS = (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
		m_iGOP = (GameOptionDataSet)im.getInstance(INSTANCEID.GAMEOPTIONDATASET);
	}

	// Use this for initialization
	void Start () {
		SetupEko();
		WLUITools.SetObjActive(m_uiTexture, false);
		WLUITools.SetObjActive(m_uiIcon, false);
		WLUITools.SetObjActive(m_uiNoImage, false);
		WLUITools.SetObjActive(m_uiAddItem, false);
		WLUITools.SetObjActive(m_loadingIndicator, false);
	}

    void Update()
    {
		SetupEko();
		LoadIcon();
    }

	void OnDestroy() {
		// Only detaches the texture, because it came from m_thumbnailImage and is not destroyed
		// here.
		if (m_uiTexture != null && m_uiTexture.mainTexture != null) {
			m_uiTexture.mainTexture = null;
		}
	}

	// サムネイルのIDを設定
	public void SetItemSrcId(int itemSrcId, int sexBit, int sexLimitBit, int iconNo) {
		// A change in any of the four values restarts loading; setting the same values again keeps
		// the loaded icon.
		bool needReload = (m_itemSrcId != itemSrcId)
			|| (m_sexBit != sexBit)
			|| (m_sexLimitBit != sexLimitBit)
			|| (m_iconNo != iconNo);
		m_itemSrcId = itemSrcId;
		m_sexBit = sexBit;
		m_sexLimitBit = sexLimitBit;
		m_iconNo = iconNo;
		if (needReload) {
			m_loading = true;
			m_requested = false;
			m_uiTexture.mainTexture = null;	// 念のため
			WLUITools.SetObjActive(m_uiIcon, false);
			WLUITools.SetObjActive(m_uiTexture, false);
		}

		// The indicator is hidden on every call; LoadIcon shows it again when it sends a download
		// request.
		WLUITools.SetObjActive(m_loadingIndicator, false);
	}

	// 追加アイテム設定
	public void SetAddItemMode(bool f) {
		WLUITools.SetObjActive(m_uiTexture, f);
		WLUITools.SetObjActive(m_uiNoImage, f);
		WLUITools.SetObjActive(m_uiIcon, f);
		// With f true the add-item sprite is hidden and loading resumes; with f false the image
		// widgets are hidden and LoadIcon stops at the m_loading check.
		WLUITools.SetObjActive(m_uiAddItem, !f);
		m_loading = f;
	}

	// アイコンのロード。
	public void LoadIcon() {
		SetupEko();
		if (m_iGDS == null) {
			return;
		}
		// Item id 0 shows the add-item sprite but does not stop the rest of the method.
		if (m_itemSrcId == 0) {
			WLUITools.SetObjActive(m_uiAddItem, true);
		}

		if (m_uiTexture == null) {
			return;
		}
		if (m_uiIcon == null) {
			return;
		}
		if (!m_loading) {
			return;
		}

		// ITEM_ADD matches neither branch, so m_loading stays true and the check repeats every
		// frame.
		if (m_iconNo == (int)GuiImageIndex.IMAGE_NO.IMAGE_USE_THUMBNAIL){
			// Downloadブランチ
			WLUITools.SetObjActive(m_uiIcon, false);
			WLUITools.SetObjActive(m_uiTexture, true);
			if (!m_requested) {
				m_iGDS.m_thumbnailImage.downloadRequest(m_itemSrcId, m_sexBit, m_sexLimitBit);
				// Set only once the thumbnail manager reports the request as in progress, so a
				// request that did not register is sent again next frame.
				m_requested = m_iGDS.m_thumbnailImage.isDownloadRequesting(m_itemSrcId, m_sexBit, m_sexLimitBit);
				WLUITools.SetObjActive(m_uiNoImage, true);
				WLUITools.SetObjActive(m_loadingIndicator, true);
			}
			else {
				Image image = m_iGDS.m_thumbnailImage.getImageData(m_itemSrcId, m_sexBit, m_sexLimitBit);
				if (image == null) {
					return;
				}
				if (!image.renderer.isTexture){
					return;
				}
				m_uiTexture.mainTexture = image.renderer.texture;

				// 最終的な処理
				WLUITools.SetObjActive(m_uiNoImage, false);
				WLUITools.SetObjActive(m_loadingIndicator, false);
				m_loading = false;
			}
		} else if (m_iconNo != (int)GuiImageIndex.IMAGE_NO.ITEM_ADD) {
			// Inlineブランチ
			WLUITools.SetObjActive(m_uiTexture, false);
			WLUITools.SetObjActive(m_uiNoImage, false);
			WLUITools.SetObjActive(m_uiIcon, true);
			string spriteName = GuiImage.getItemIconSpriteName(m_iconNo);
			m_uiIcon.spriteName = spriteName;
			m_loading = false;
		}
	}
}

/*
 * Keeps one ImageCache per image path and fetches the images in the background through the
 * GetContentManager held by InstanceManager, passing itself as the observer. loadImage issues a
 * request and records its start time in m_processTimes. The manager later calls getContent with
 * the same path as uri, which builds the texture when the result code is 0 and mimeType equals 3.
 * proceed must be called regularly: it cancels requests older than m_loadTimeoutTime and marks
 * them as errors. getLoadState derives each path's state from the texture, the request key and
 * these rules.
 */
using System.Collections.Generic;
using UnityEngine;
using util;
using wrap;
using belmelin;
using sys = System;

namespace misaRex //WWW画像キャッシュ
{
	public class DownloadImageCache : IGetContentManagerObserver
	{
		//***** フィールド定義
		private Dictionary<string, ImageCache>     m_caches = new Dictionary<string, ImageCache>();
		/// <summary>
		/// Start time in milliseconds of each pending request, keyed by path; an entry is removed
		/// on reply or timeout.
		/// </summary>
		private Dictionary<string, long>           m_processTimes = new Dictionary<string, long>();
		/// <summary>
		/// Milliseconds, so 30 seconds.
		/// </summary>
		private long                               m_loadTimeoutTime = 30000;
		/// <summary>
		/// Scratch list of expired paths, because m_processTimes cannot be changed while proceed
		/// enumerates it.
		/// </summary>
		private Vector                             m_deleteProcessTimeList = new Vector();
		
		
		//***** コンストラクタ
		public DownloadImageCache()
		{
		}
		
		
		//***** メソッド
		public  void                               clearAllCache()
		{
			// Pending requests are cancelled, so no later reply can fill a new entry for the
			// same path.
			InstanceManager               instanceManager = InstanceManager.getInstance();
			GetContentManager              getContentManager = (GetContentManager)instanceManager.getInstance(INSTANCEID.GETCONTENT_MANAGER);
			foreach(ImageCache pending in m_caches.Values) {
				if(pending != null && pending.m_requestKey != 0) {
					getContentManager.cancelContent(pending.m_requestKey);
					pending.m_requestKey = 0;
				}
			}
			m_caches.Clear();
			m_processTimes.Clear();
		}
		/**
		 * @brief テクスチャの取得
		 * @param imagePath イメージの相対パス
		 * @return テクスチャ（取得出来ませんでしたnull)
		*/
		public Texture                             findTexture(string imagePath)
		{
			// Also returns null while an image is loading or after it failed.
			if(!m_caches.ContainsKey(imagePath)) {
				return null;
			}
			ImageCache cache = m_caches[imagePath];
			if(cache == null) {
				return null;
			}
			return cache.getTexture();
		}
		/**
		 * @brief イメージのロード
		 * @param imagePath イメージの相対パス
		 * @param filterMode フィルタモード
		 * @param reload     すでにキャッシュが存在する場合に強制的にリロードするか
		 * @return リクエスト結果 true:成功(非同期で読み取り開始出来た) false:失敗
		*/
		public bool                                loadImage(string imagePath, FilterMode filterMode, bool reload)
		{
			InstanceManager               instanceManager = InstanceManager.getInstance();
			GetContentManager              getContentManager = (GetContentManager)instanceManager.getInstance(INSTANCEID.GETCONTENT_MANAGER);
			
			// For a known path without reload, this returns true and sends no new request, even
			// after an error; filterMode is not applied.
			if(m_caches.ContainsKey(imagePath)) {
				if(reload) {
					ImageCache cache = m_caches[imagePath];
					// A nonzero key marks an outstanding request, which is cancelled so it cannot
					// reply into the reused entry.
					if(cache.m_requestKey != 0) {
						getContentManager.cancelContent(cache.m_requestKey);
						cache.m_requestKey = 0;
					}
					int key = getContentManager.getContent(new String(imagePath), 1, 0, 0, this);
					// Key 0 means the request was refused; the entry keeps key 0 and any earlier
					// texture.
					if(key == 0) {
						return false;
					}
					cache.m_requestKey          = key;
					m_caches[imagePath]         = cache;
					// Restarts the timeout clock for the new request.
					m_processTimes[imagePath]   = JavaSystem.currentTimeMillisStatic();
				}
				return true;
			}
			int     newKey = getContentManager.getContent(new String(imagePath), 1, 0, 0, this);
			if(newKey == 0) {
				return false;
			}
			ImageCache newCache = new ImageCache();
			newCache.m_requestKey = newKey;
			newCache.m_filterMode = filterMode;
			m_caches[imagePath] = newCache;
			m_processTimes[imagePath] = JavaSystem.currentTimeMillisStatic();
			return true;
		}
		
		public LoadState                           getLoadState(string imagePath)
		{
			if(!m_caches.ContainsKey(imagePath)) {
				return LoadState.NOT_FOUND;
			}
			ImageCache cache = m_caches[imagePath];
			// The texture is checked first, so a reload of a textured image reports TEXTURED until
			// the new data replaces it.
			if(cache.getTexture() != null) {
				return LoadState.TEXTURED;
			}
			if(cache.m_requestKey != 0) {
				return LoadState.LOADING;
			}
			// Reached with no texture and no pending key: after a failed reply, a timeout, or a
			// reply with another mimeType.
			return LoadState.ERROR;
		}
		/**
		 * @brief 定期的に呼び出して読み込み状態を進める
		 */
		public void                                proceed()
		{
			int                     		i;
			InstanceManager			 		instanceManager = InstanceManager.getInstance();
			GetContentManager     	        getContentManager = (GetContentManager)instanceManager.getInstance(INSTANCEID.GETCONTENT_MANAGER);
			long                    		nowTime;
			
			nowTime = JavaSystem.currentTimeMillisStatic();
			//処理時間が長時間続いているものを調べ破棄する
			m_deleteProcessTimeList.removeAllElements();
			foreach(KeyValuePair<string, long> kvp in m_processTimes) {
				if(nowTime - kvp.Value >= m_loadTimeoutTime) {
					if(m_caches.ContainsKey(kvp.Key)) {
						ImageCache cache = m_caches[kvp.Key];
						// Only live requests are cancelled; an entry already answered just loses
						// its timer.
						if(cache.m_requestKey > 0) {
							getContentManager.cancelContent(cache.m_requestKey);
							cache.m_requestKey = 0;
							cache.m_error      = true;
						}
					}
					// The path leaves the timer even when its cache entry has been cleared.
					m_deleteProcessTimeList.Add(kvp.Key);
				}
			}
			for(i=0; i<m_deleteProcessTimeList.size(); i++) {
				m_processTimes.Remove((string)(m_deleteProcessTimeList.elementAt(i)));
			}
			m_deleteProcessTimeList.removeAllElements();
		}
		
		
		//***** IGetContentManagerObserver HandleのoverRide
		public void                                getContent(int key, int resultCode, int type, int id, int param, String uri, int mimeType, byte[] data)
		{
			// Lookup depends on uri echoing the exact path string given to getContent in
			// loadImage.
			string imagePath = uri.ToString();
			if(m_caches.ContainsKey(imagePath)) {
				ImageCache cache = m_caches[imagePath];
				if(resultCode == 0) {
					// Any other mimeType leaves no texture and no error flag; getLoadState then
					// reports ERROR once the key is cleared.
					if(mimeType == 3) {
						cache.loadImage(data, imagePath);
					}
				} else {
					cache.m_error = true;
					Utilwl3d.log(4,"DownloadImagePath failed. rspc="+resultCode+" imagePath='"+uri+"'");
				}
				// The key is cleared on every outcome, so LOADING ends here.
				cache.m_requestKey = 0;
			}
			//通信待ちリストから削除
			if(m_processTimes.ContainsKey(imagePath)) {
				m_processTimes.Remove(imagePath);
			}
		}
		
		
		//***** クラス定義
		public class ImageCache
		{
			public  int                            m_requestKey;
			public  FilterMode                     m_filterMode;
			public  bool                           m_error;
			private Texture                        m_texture;
			
			public  bool                           isError()
			{
				return m_error;
			}
			
			public  Texture                        getTexture()
			{
				return m_texture;
			}
			
			public  bool                           loadImage(byte[] data, string name)
			{
				Texture2D               texture2d;
				
				// The texture starts at 0x0 without mipmaps, and LoadImage sizes it from the
				// decoded data.
				texture2d = new Texture2D(0, 0, TextureFormat.ARGB4444, false);
				if(!texture2d.LoadImage(data)) {
					UnityEngine.Object.Destroy(texture2d);
					m_error = true;
					return false;
				}
				texture2d.filterMode = m_filterMode;
				texture2d.name = name.ToString();
				m_texture = texture2d;
				// Returns false when the data cannot be decoded; getContent ignores the result.
				return m_texture != null;
			}
		}
		/// <summary>
		/// getLoadState returns these: NOT_FOUND for an unknown path, otherwise in order of
		/// priority TEXTURED, LOADING, ERROR.
		/// </summary>
		public enum LoadState {
			NOT_FOUND,
			LOADING,
			TEXTURED,
			ERROR
		}
	}
}

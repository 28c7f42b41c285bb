/*
 * Caches gacha textures by image path with reference counts, downloading them one at a time
 * through the resource manager. loadImage creates or reuses an ImageCache entry, adds a reference
 * and queues it; loadProceed starts the head of the queue only when no other entry is in flight.
 * The resource manager calls resourcesReady on the entry, which keeps the texture and either
 * stores the bytes in an expiring cache or passes their hash to SendMessage. proceed must be
 * called regularly: it advances the queue and evicts entries that are unreferenced, or textured
 * with only preload references left.
 */
#region USING
using System;
using System.Collections.Generic;
using UnityEngine;
using util;
using belmelin;
using miveVan;
using wrap;
using wrapX;
#endregion


namespace misaRex {
	public class GachaImageCache {
		#region CLASS

		/// <summary>
		/// Holds one path's load state and texture and is its own download observer. m_loadWait
		/// means queued but not started, and m_loading means a download is in flight.
		/// </summary>
		public class ImageCache : IResourceManagerObserver {
			public bool		m_loadWait		= true;
			public bool		m_loading		= false;
			public string	m_loadImagePath	= string.Empty;

			/// <summary>
			/// Starts at 1 because GachaImageCache.loadImage counts the creating caller through
			/// this default instead of incrementing.
			/// </summary>
			public int		m_refCount		= 1;
			public FilterMode m_filterMode;
			public bool		m_error			= false;
			/// <summary>
			/// Counts the preload references among m_refCount. For example, one preload plus one
			/// normal load gives 2 and 1, so the entry is kept; after one cancelImage it is 1 and
			/// 1, so the next proceed evicts it once textured.
			/// </summary>
			public int		m_autoReleaseCnt= 0;
			private Texture	m_texture		= null;

			public ImageCache() {
			}

			public bool isError() {
				return m_error;
			}

			public Texture getTexture() {
				return m_texture;
			}

			public bool loadImage(byte[] data, string name) {
				Texture2D texture = new Texture2D(0, 0, TextureFormat.ARGB4444, false);
				texture.LoadImage(data);
				texture.filterMode	= m_filterMode;
				texture.name		= name.ToString();
				m_texture			= texture;
				return (m_texture != null);
			}

			public void releaseTexture() {
				if (m_texture != null) {
					UnityEngine.Object.DestroyObject(m_texture);
					m_texture = null;
				}
			}
	
			/// <summary>
			/// Acts only on an in-flight download. Clearing both flags makes the entry read as
			/// neither queued nor loading.
			/// </summary>
			public void cancelLoad() {
				if (m_loading == false) {
					return;
				}
				InstanceManager instanceManager = InstanceManager.getInstance();
				ResourceManager resourceManager = (ResourceManager)instanceManager.getInstance(INSTANCEID.RESOURCE_MANAGER);
				resourceManager.cancelDLFromObserver(this, -1);
				m_loading	= false;
				m_loadWait	= false;
			}
	
			public bool isLoadWait() {
				return m_loadWait;
			}
	
			/// <summary>
			/// Cancels any running download and marks the entry as waiting, so the caller re-queues
			/// it. It returns true.
			/// </summary>
			public bool loadRequest(string imagePath) {
				cancelLoad();
				m_loadWait			= true;
				m_loadImagePath		= imagePath;
				return true;
			}
	
			/// <summary>
			/// Sends a one-entry request for m_loadImagePath and marks the entry as in flight
			/// before the callback arrives.
			/// </summary>
			public bool load() {
				string imagePath = m_loadImagePath;
				InstanceManager instanceManager = InstanceManager.getInstance();
				ResourceManager resourceManager = (ResourceManager)instanceManager.getInstance(INSTANCEID.RESOURCE_MANAGER);
				if (m_loading) {
					resourceManager.cancelDLFromObserver(this, -1);
					m_loading = false;
				}
				m_error = false;
				
				// 特にバージョン番号は指定しない.
				ResourceIdDataSet[] dataSet = new ResourceIdDataSet[1];
				
				// ssl.mのハッシュ強制チェック対応.
				byte[] hashStr = new byte[16];
				
				// キャッシュ済みかチェックする.
				string url = imagePath.ToString();
				// A hash found in the resources cache, or else in the expiring cache, is turned
				// into MD5 bytes in hashStr. If neither has one, hashStr stays as allocated.
				string hash;
				hash = miveVan.CacheLib.getExistResourcesCacheHash(url);
				if( !string.IsNullOrEmpty( hash ) ) {
					Util.makeMD5FromString(
					 hashStr, new wrap.String( hash ) );
				} else {
					hash = miveVan.CacheLib.getExistExpireCacheHash(url);
					if( !string.IsNullOrEmpty( hash ) ) {
						Util.makeMD5FromString(
						 hashStr, new wrap.String( hash ) );
					}
				}
				
				ResourceIdDataSet idDataSet = new ResourceIdDataSet(new wrap.String(imagePath), hashStr, 0, true);

				dataSet[0]			= idDataSet;
				m_loading			= true;
				m_loadWait			= false;
				int priority = 16;
				// If the manager refuses the request, m_error lets loadProceed release the loading
				// slot on its next call.
				if (!resourceManager.autoDLGetBytesFromResourceIds(dataSet, 1, new wrap.String("GachaImageCache"), priority, false, this)) {
					Utilwl3d.log(3, "GachaImageCache: over queue reqest. " + imagePath);
					m_error = true;
					return false;
				}
				Utilwl3d.log(2, "GachaImageCache: load request " + imagePath);
				return true;
			}

			#region IResourceManagerObserver

			/// <summary>
			/// m_loading is cleared before any check, so loadProceed frees the slot even when the
			/// result is empty. idList and datas are paired by index.
			/// </summary>
			public void resourcesReady(int id, ResourceIdDataSet[] idList, IDownloadResource[] datas) {
				m_loading = false;
				if (idList == null || idList.Length == 0 ) {
					m_error = true;
					return;
				}
				if (datas == null || datas.Length == 0 ) {
					m_error = true;
					return;
				}
				for( int i = 0; i < idList.Length; i++ ) {
					if (idList[i] == null) {
						continue;
					}
					if (datas[i] == null) {
						continue;
					}
					Utilwl3d.log(2, "GachaImageCache.resourceReady(): " + idList[i].getId());
					Texture2D texture = datas[i].texture;
					if (texture != null) {
						texture.filterMode	= m_filterMode;
						m_texture			= texture;
						// Fresh downloads are written to the expiring cache with an expiry of now
						// plus GameDataSet's minutes, for example 12:00 plus 60 gives 13:00. Data
						// that came from a cache instead sends its path and hash through
						// SendMessage.
						if (!(datas[i] is CacheResourceInfo)) {
							DateTime nowTimeDate = DateTime.Now;
							// ガシャ用キャッシュ履歴を消すための時刻をGameDataSetから取得
							GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
							DateTime expire = nowTimeDate.AddMinutes(gameDataSet.getGachaImageExpireMinutes());
							CacheLib.cachingExpireCache(
								datas[i].getbyte,				// キャッシュ.
								datas[i].getHashString().ToString(),	// キャッシュ名.
								idList[i].getId().ToString(),			// URLから取得したResourcesキャッシュ名.
								expire,							// 有効期限の終了の時刻 GameDataSetから取得 
								false							// 暗号化するか.
							);
						}
						else {
							InstanceManager instanceManager		= InstanceManager.getInstance();
							SendMessage sendMessage				= (SendMessage)instanceManager.getInstance(INSTANCEID.SENDMESSAGE);
							sendMessage.gachaImageHashRequest(new wrap.String(m_loadImagePath), datas[i].getHashString());
						}
						datas[i].fastReleaseHintFlag = true;
					}
				}
			}

			/// <summary>
			/// A deleted request also frees the loading slot in loadProceed.
			/// </summary>
			public void requestDeleted(int id, ResourceIdDataSet[] idList) {
				m_loading = false;
			}

			#endregion
		}

		#endregion

		#region ENUM

		public enum LoadState {
			NOT_FOUND,
			LOADING,
			TEXTURED,
			ERROR
		}
		#endregion

		#region VARIABLE

		/// <summary>
		/// Entries are keyed by path. m_requestList is a first-in, first-out queue that addRequest
		/// keeps free of duplicates. m_deleteList collects keys because m_caches cannot change
		/// while it is enumerated.
		/// </summary>
		private Dictionary<string, ImageCache> m_caches		= new Dictionary<string, ImageCache>();
		private List<ImageCache>			m_requestList	= new List<ImageCache>();
		private List<string>				m_deleteList	= new List<string>();
		
		/// <summary>
		/// The single entry whose download loadProceed has started. At most one runs at a time.
		/// </summary>
		private ImageCache					m_currentLoading;

		private int							m_cancelCount = 0;

		#endregion

		#region METHOD

		public void clearAllCache() {
			foreach (KeyValuePair<string, ImageCache> cache in m_caches) {
				cache.Value.cancelLoad();
				cache.Value.releaseTexture();
			}
			m_caches.Clear();
			m_currentLoading	= null;
			m_requestList	.Clear();
			m_deleteList	.Clear();
		}

		public Texture findTexture(string imagePath) {
			if (m_caches.ContainsKey(imagePath) == false) {
				return null;
			}
			ImageCache cache = m_caches[imagePath];
			if (cache == null) {
				return null;
			}
			return cache.getTexture();
		}

		/// <summary>
		/// An empty path is rejected. An existing entry gains a reference and is queued only if it
		/// is waiting, while a new entry takes filterMode and is always queued.
		/// </summary>
		public bool loadImage(string imagePath, FilterMode filterMode, bool reload, bool preload) {
			InstanceManager instanceManager	= InstanceManager.getInstance();
			ResourceManager resourceManager = (ResourceManager)instanceManager.getInstance(INSTANCEID.RESOURCE_MANAGER);
			if (imagePath.Length == 0) {
				return false;
			}
			if (m_caches.ContainsKey(imagePath)) {
				ImageCache cache	= m_caches[imagePath];
				// A count pushed below zero by extra cancels is reset, so the entry comes back
				// with exactly one reference.
				if (cache.m_refCount <= 0) {
					cache.m_refCount = 0;
				}
				cache.m_refCount++;
				if (preload) {
					cache.m_autoReleaseCnt++;
				}
				if (reload) {
					if (cache.loadRequest(imagePath) == false) {
						return false;
					}
				}
				if (cache.isLoadWait()) {
					addRequest(cache);
					loadProceed();
				}
				return true;
			}
			ImageCache newCache = new ImageCache();
			newCache.m_filterMode= filterMode;
			if (preload) {
				newCache.m_autoReleaseCnt++;
			}
			m_caches[imagePath]	= newCache;
			if (newCache.loadRequest(imagePath) == false) {
				m_caches.Remove(imagePath);
				return false;
			}
			addRequest(newCache);
			loadProceed();
			return true;
		}

		/// <summary>
		/// Drops a reference. The entry stays in m_caches until proceed evicts it. Once no
		/// references remain, a queued entry leaves the queue and an in-flight one has its download
		/// cancelled.
		/// </summary>
		public void cancelImage(string imagePath) {
			if (imagePath.Length == 0) {
				return;
			}
			if (m_caches.ContainsKey(imagePath) == false) {
				return;
			}
			ImageCache cache = m_caches[imagePath];
			cache.m_refCount--;
			m_cancelCount++;
			if (cache.isError()) {
				return;
			}
			if (cache.isLoadWait()) {
				if (cache.m_refCount <= 0) {
					removeRequest(cache);
					if (m_currentLoading == cache) {
						m_currentLoading = null;
					}
				}
				return;
			}
			if (cache.m_refCount <= 0) {
				cache.cancelLoad();
			}
		}

		/// <summary>
		/// The texture is checked first, so a textured entry reports TEXTURED even while a reload
		/// is pending.
		/// </summary>
		public LoadState getLoadState(string imagePath) {
			if (m_caches.ContainsKey(imagePath) == false) {
				return LoadState.NOT_FOUND;
			}
			ImageCache cache = m_caches[imagePath];
			if (cache.getTexture() != null) {
				return LoadState.TEXTURED;
			}
			if (cache.m_loading || cache.isLoadWait()) {
				return LoadState.LOADING;
			}
			return LoadState.ERROR;
		}

		public void proceed() {
			loadProceed();
			
			if (m_caches.Count > 0) {
				foreach (KeyValuePair<string, ImageCache> cache in m_caches) {
					ImageCache value = cache.Value;
					// The entry is evicted when it has no references left, or when it is textured
					// and every remaining reference is a preload.
					if ((value.m_refCount <= 0) ||
						((value.getTexture() != null) &&
						 (value.m_refCount <= value.m_autoReleaseCnt))) {
						m_deleteList.Add(cache.Key);
						value.releaseTexture();
					}
				}
				if (m_deleteList.Count > 0) {
					foreach (string key in m_deleteList) {
						m_caches.Remove(key);
					}
					m_deleteList.Clear();
				}
				m_cancelCount = 0;
			}
		}
	
		private void addRequest(ImageCache imageCache) {
			foreach (ImageCache cache in m_requestList) {
				if (cache == imageCache) {
					return;
				}
			}
			m_requestList.Add(imageCache);
		}

		private void removeRequest(ImageCache imageCache) {
			for (int i = 0; i < m_requestList.Count; i++) {
				if (m_requestList[i] == imageCache) {
					m_requestList.RemoveAt(i);
					return;
				}
			}
		}

		/// <summary>
		/// Frees the slot once the current entry has errored or finished, then starts at most one
		/// queued entry per call. A dequeued entry with no references is dropped without loading.
		/// </summary>
		private void loadProceed() {
			if (m_currentLoading != null) {
				if (m_currentLoading.isError()) {
					m_currentLoading = null;
				}
				else if (m_currentLoading.m_loading == false) {
					m_currentLoading = null;
				}
			}
			if ((m_currentLoading == null) && (m_requestList.Count > 0)) {
				ImageCache cache = m_requestList[0];
				m_requestList.RemoveAt(0);
				if (cache.m_refCount > 0) {
					m_currentLoading = cache;
					m_currentLoading.load();
				}
			}
		}
		#endregion
	}
}

/*
 * Keeps one shared, reference-counted entry per resource id, loaded from the local cache or built
 * from supplied bytes. findDownloadResourceInfo and createDownloadResourceInfo add one reference
 * per call for the given owner. An entry whose count is zero can be queued with addDeleteLink.
 * proceed, called once per frame, unloads a queued entry after 15 seconds of accumulated frame
 * time, or sooner when its fast-release hint is set. The main map and the delete queue share the
 * same InfoElm objects, so every removal touches both.
 */
using System.Collections.Generic;
using wrap;
using belmelin;

namespace miveVan {
public class DownloadResourceInfoManager {
	private int m_frameCounter = 0;
	private Dictionary<String,InfoElm> m_infoMap = new Dictionary<String,InfoElm>();
	/// <summary>
	/// Scratch list of keys, emptied after each use, because removing Dictionary entries while
	/// enumerating it throws.
	/// </summary>
	private List<String> m_deleteKeyList = new List<String>();
	/// <summary>
	/// Entries that had a zero count when queued, keyed by deleteDownloadID; every key here is also
	/// a key of m_infoMap.
	/// </summary>
	private Dictionary<String,InfoElm> m_deleteResources = new Dictionary<String,InfoElm>();
	/// <summary>
	/// Milliseconds until the next delete scan in proceed, which scans only once this is zero or
	/// below.
	/// </summary>
	private int m_waitProcTime = 0;
	private int m_waitUnloadUnusedAssetsTime = 0;
	private int m_deleteLimitTime = 5;
	
	private static DownloadResourceInfoManager ms_instance = new DownloadResourceInfoManager();
	public DownloadResourceInfoManager(){
	}
	public static DownloadResourceInfoManager getInstance(){
		return ms_instance;
	}
	public int NumInfo{
		get{ return m_infoMap.Count; }
	}
	public IDownloadResource getDownloadResourceInfoFromIndex(int index){
		// Accepts 0 to NumInfo-1, in the dictionary's enumeration order, so an index names no
		// fixed resource across additions and removals.
		if(index < 0 || index >= m_infoMap.Count){ return null; }
		
		InfoElm[] valueArray = new InfoElm[m_infoMap.Count];
		m_infoMap.Values.CopyTo(valueArray,0);
		
		return valueArray[index].m_dlRes;
	}
	// cleanup
	public void cleanup(){
		Utilwl3d.log(2,"DownloadResourceInfoManager.cleanup");
		foreach(KeyValuePair<String,InfoElm> pair in m_infoMap){
			InfoElm elm = pair.Value;
			elm.m_dlRes.Unload(false,"DownloadResourceInfoManager.cleanup");
		}
		m_infoMap.Clear();
		m_deleteResources.Clear();
		UnityEngine.Resources.UnloadUnusedAssets();
	}
	public IDownloadResource findDownloadResourceInfo(String resourceId,
		String hashString,string owner){
		// An entry already in the map is returned without checking hashString; the hash only
		// matters for the cache lookup.
		if(m_infoMap.ContainsKey(resourceId)){
			InfoElm elm = m_infoMap[resourceId];
			if(elm.m_dlRes.fastReleaseHintFlag){
				Utilwl3d.log(3,"DownloadResourceInfoManager.findDownloadResourceInfo: foundRes: " + resourceId + " bat fastReleaseHintFlag");
			}
			elm.m_dlRes.incRefCounter(owner);
			return elm.m_dlRes;
		}else{
			if(CacheLib.isExist(resourceId.ToString(),hashString.ToString())){
				CacheResourceInfo downloadResourceInfo = CacheLib.load(resourceId.ToString(),hashString.ToString(),null);
				if(downloadResourceInfo != null){
					InfoElm elm = new InfoElm();
					elm.m_dlRes = downloadResourceInfo;
					elm.m_dlRes.manager = this;
					elm.m_dlRes.incRefCounter(owner);
					m_infoMap[resourceId] = elm;
					return downloadResourceInfo;
				}
			}
		}
		return null;
	}
	public IDownloadResource createDownloadResourceInfo(String resourceId,byte[] data,
		String hashString,string owner){
		IDownloadResource retValue;
		// Checking the map and cache first means the supplied bytes are ignored for a known id,
		// and the owner's reference is added exactly once on either path.
		if((retValue=findDownloadResourceInfo(resourceId,hashString,owner)) != null){
			Utilwl3d.log(4,"DownloadResourceInfoManager.createDownloadResourceInfo: found resource id=" + resourceId);
			return retValue;
		}
		InfoElm elm = new InfoElm();
		elm.m_dlRes = new DownloadResourceInfo(data,resourceId);
		elm.m_dlRes.manager = this;
		elm.m_dlRes.incRefCounter(owner);
		m_infoMap[resourceId] = elm;
		return elm.m_dlRes;
	}
	public void addDeleteLink(IDownloadResource dlRes){
		if(m_deleteResources.ContainsKey(dlRes.deleteDownloadID)){
			Utilwl3d.log(4,"DownloadResourceInfoManager.addDeleteLink: linked. name=" + dlRes.deleteDownloadID);
			return;
		}
		// Only unreferenced entries still in the map are queued, and a second call for an entry
		// already queued changes nothing.
		if(dlRes.refCounter != 0){
			Utilwl3d.log(4,"DownloadResourceInfoManager.addDeleteLink: refCounter != 0. name=" + dlRes.deleteDownloadID);
			return;
		}
		if(m_infoMap.ContainsKey(dlRes.deleteDownloadID) == false){
			Utilwl3d.log(4,"DownloadResourceInfoManager.addDeleteLink: unknown info != 0. name=" + dlRes.deleteDownloadID);
			return;
		}
		InfoElm elm = m_infoMap[dlRes.deleteDownloadID];
		m_deleteResources[dlRes.deleteDownloadID] = elm;
	}
	public void removeDeleteLink(IDownloadResource dlRes){
		if(m_deleteResources.ContainsKey(dlRes.deleteDownloadID) == false){
			return;
		}
		m_deleteResources.Remove(dlRes.deleteDownloadID);
	}
	public bool setIgnoreDownloadResourceInfo(String resourceId){
		if(m_infoMap.ContainsKey(resourceId) == false){ return false; }
		
		InfoElm elm = m_infoMap[resourceId];
		// Moving the entry off its key makes later lookups of resourceId miss and load a fresh
		// copy, while current holders keep this one.
		m_infoMap.Remove(resourceId);
		
		bool isDeleteLink = false;
		if(m_deleteResources.ContainsKey(resourceId)){
			isDeleteLink = true;
			m_deleteResources.Remove(resourceId);
		}
		
		int addIndex;
		// Takes the first free key from "_ignore_1" to "_ignore_100", e.g. "_ignore_2" when
		// "_ignore_1" is in use; if none is free, addIndex ends at 101 and the entry is in neither
		// map.
		for(addIndex=1; addIndex<=100; ++addIndex){
			String newResourceId = resourceId + "_ignore_" + addIndex;
			if(m_infoMap.ContainsKey(newResourceId)){ continue; }
			
			Utilwl3d.log(2,"setIgnoreDownloadResourceInfo: resourceId=" + resourceId + " -> " + newResourceId);
			m_infoMap[newResourceId] = elm;
			elm.m_dlRes.setDeleteDownloadID(newResourceId);
			if(isDeleteLink){ m_deleteResources[newResourceId] = elm; }
			break;
		}
		if(addIndex == 101){
			Utilwl3d.log(4,"なにかおかしい: setIgnoreDownloadResourceInfo: resourceId=" + resourceId);
		}
		return true;
	}
	public bool fastReleaseDownloadResourceInfo(String resourceId){		
		if(m_infoMap.ContainsKey(resourceId)){
			InfoElm elm = m_infoMap[resourceId];
			// A referenced entry is kept and false returned; otherwise it is unloaded and dropped
			// from both maps at once.
			if(elm.m_dlRes.refCounter != 0){
				Utilwl3d.log(4,"fastReleaseDownloadResourceInfo: " + elm.m_dlRes.downloadID + ": refCounter != 0 counter=" + elm.m_dlRes.refCounter);
				return false;
			}else{
				elm.m_dlRes.Unload(false,"DownloadResourceInfoManager.fastReleaseDownloadResourceInfo");
				removeDeleteLink(elm.m_dlRes);
				m_infoMap.Remove(resourceId);
			}
			return true;
		}
		return false;
	}

	public bool fastAllReleaseDownloadResourceInfo(){
		foreach(KeyValuePair<String,InfoElm> pair in m_infoMap){
			InfoElm elm = pair.Value;
			IDownloadResource dlRes = elm.m_dlRes;
			
			if(dlRes.refCounter == 0){
				elm.m_dlRes.Unload(false,"DownloadResourceInfoManager.fastAllReleaseDownloadResourceInfo");
				removeDeleteLink(elm.m_dlRes);
				m_deleteKeyList.Add(pair.Key);
			}
		}
		if(m_deleteKeyList.Count > 0){
			foreach(String id in m_deleteKeyList){
				m_infoMap.Remove(id);
			}
			m_deleteKeyList.Clear();
		}
		UnityEngine.Resources.UnloadUnusedAssets();
		return true;
	}
	public void proceed(float oneFrameSpeed){
		++m_frameCounter;
		
		float waitTick = UnityEngine.Time.deltaTime;
		// Caps one frame at one second, so a long stall adds at most 1.0 to each queued entry's
		// elapsed time.
		if(waitTick > 1.0f){ waitTick = 1.0f; }
		if(m_waitProcTime <= 0){
			m_waitProcTime = 0;
			long prevTime = JavaSystem.currentTimeMillisStatic();
			foreach(KeyValuePair<String,InfoElm> pair in m_deleteResources){
				InfoElm elm = pair.Value;
				IDownloadResource dlRes = elm.m_dlRes;
				
				// Time is added only on frames that scan, so the 100 or 1000 ms waits between
				// scans don't count toward the 15 seconds.
				dlRes.addDelElapsedTime(waitTick);
				if(dlRes.delElapsedTime > 15.0f || dlRes.fastReleaseHintFlag){
					long currentTime = JavaSystem.currentTimeMillisStatic();
					// After the first pick, later candidates are skipped once the scan has run
					// past m_deleteLimitTime milliseconds; they stay queued for a later pass.
					if(m_deleteKeyList.Count > 0 && (currentTime-prevTime) > m_deleteLimitTime){ continue; }
					
					m_deleteKeyList.Add(pair.Key);
					elm.m_dlRes.Unload(false,"DownloadResourceInfoManager.proceed");
				}
			}
			long elapsedTime = JavaSystem.currentTimeMillisStatic() - prevTime;
			if(m_deleteKeyList.Count > 0){
				int numDeletedRes = m_deleteKeyList.Count;
				foreach(String id in m_deleteKeyList){
					InfoElm elm = m_infoMap[id];
					removeDeleteLink(elm.m_dlRes);
					m_infoMap.Remove(id);
				}
				long currentTime = JavaSystem.currentTimeMillisStatic() - prevTime;
				if(currentTime <= m_deleteLimitTime && m_waitUnloadUnusedAssetsTime <= 0){
					UnityEngine.Resources.UnloadUnusedAssets();
					m_waitUnloadUnusedAssetsTime = 1000;
				}
				currentTime = JavaSystem.currentTimeMillisStatic() - prevTime;
				// Over budget, the next scan waits 1000 ms, otherwise 100 ms; a pass that unloads
				// nothing leaves the wait at zero, so scanning repeats next frame.
				if(currentTime > m_deleteLimitTime){
					Utilwl3d.log(3,"DownloadResourceInfoManager.proceed: totalElapsedTime=" + currentTime + " elapsedTime=" + elapsedTime + " deletedCount=" + numDeletedRes);
					m_waitProcTime = 1000;	//1[s]
				}else{
					m_waitProcTime = 100;
				}
				m_deleteKeyList.Clear();
			}
		}else{
			// E.g. waitTick 0.016 gives 16, so a 100 ms wait lasts about seven frames.
			int subVal = (int)(waitTick*1000);
			m_waitProcTime -= subVal;
			m_waitUnloadUnusedAssetsTime -= subVal;
		}
		
		DownloadResourceInfo.staticProceed();
	}
	public int FrameCounter{
		get{ return m_frameCounter; }
	}
	private class InfoElm {
		public IDownloadResource m_dlRes;
	}
}
}

/*
 * Handles a finished resource download by registering the first downloaded item as a common sound
 * under its id. If the item did not come from the cache, it is cached. It is then loaded into the
 * normal game-main BGM slot and played. Only element 0 of each list is used, and deletion notices
 * are ignored.
 */
using mUtil;
using mldUtil.message;
using UnityEngine;
using System;
using interfaceObject;
using util;

namespace mldUtil

{
    public class SoundChanger : IResourceManagerObserver
    {
        public SoundChanger()
        {

        }

        #region implements IResourceManagerObserver
        public void resourcesReady(int id, ResourceIdDataSet[] idList, miveVan.IDownloadResource[] datas)
        {
            // A null first item or an empty id list skips all work without any log.
            if (idList.Length > 0 && datas[0] != null)
            {
                misaRex.InstanceManager insMgr = misaRex.InstanceManager.getInstance();
                MusicManager musicMgr = (MusicManager)insMgr.getInstance(misaRex.INSTANCEID.MUSIC_MANAGER);
                misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)(insMgr.getInstance(misaRex.INSTANCEID.GAMEDATASET));
                try
                {
                    //sound data set
                    musicMgr.setCommonSound(idList[0].getId().ToString(), datas[0]);
                    //キャッシング
                    if (!(datas[0] is miveVan.CacheResourceInfo))
                    {
                        // Items that are already CacheResourceInfo are not cached again.
                        miveVan.CacheLib.caching(datas[0].getbyte, datas[0].getHashString().ToString(), idList[0].getId().ToString(), true);
                    }
                    // Recording the id and playing both happen only when the load reports success.
                    // Slot 0 also equals MUSIC_DISCONNECT and MUSIC_ERRMESSAGE.
                    if (musicMgr.loadResource(SoundData.MUSIC_GAMEMAIN_NORMAL, datas[0]))
                    {
                        //演奏中の通常BGMのIDをセットしておくのだ。戦闘でbgmをリセットしなくても良いようにするのだ。
                        gameDataSet.setGameMainNormalMusicId(SoundData.MUSIC_GAMEMAIN_NORMAL);
                        musicMgr.play(SoundData.MUSIC_GAMEMAIN_NORMAL, 0);

                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure from registering, caching, loading or playing is logged at level
                    // 4 with the id and then swallowed. A sound registered before the failure
                    // stays registered.
                    belmelin.Utilwl3d.log(4, "download error " + idList[0].getId().ToString() + " " + ex);
                }
            }
        }

        /// <summary>
        /// Deletion needs no handling here.
        /// </summary>
        public void requestDeleted(int id, ResourceIdDataSet[] idList)
        {

        }

        #endregion

    }

}

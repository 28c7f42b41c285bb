/*
 * Keeps a player's character-select list in sync with the shared GameDataSet. The list can come
 * from a server reply byte stream, from local storage as JSON, or from live main-game state. A
 * small mode machine, ModeController, holds at most one ModeExecute job at a time and drives two
 * asynchronous jobs: a character-list download and an auto-connect with retries. Neither job
 * advances unless the owner keeps calling proceed. A download starts with startDownloadCharacter,
 * sends its request once the connection is up, and finishes when renewCharaSelList is called with
 * the reply bytes; proceed then copies the parsed list out and sets DownloadResult. Each data type
 * has a runtime form using WrapString and a [Serializable] S-prefixed twin using plain strings,
 * which is what JsonMapper writes and reads.
 */
using System;
using LitJson;

using eko3DEngine;
using wl;
using belmelin;
using wrap;
using ui;
using urfApplicationGlobal;
using util;

using WrapString = wrap.String;

namespace misaRex
{
    public class CharacterListManager
    {
        /// <summary>
        /// Fetched when the field is initialized; GameDataSet itself is looked up later, in
        /// initialize.
        /// </summary>
        private InstanceManager m_im = InstanceManager.getInstance();
        /// <summary>
        /// Stays null until initialize runs, so every instance method that reads it depends on that
        /// call coming first.
        /// </summary>
        private GameDataSet m_iGDS = null;

        /// <summary>
        /// The list currently in use. Only createNewCharaSelData and changeCharaSelData set it;
        /// updateCharaSelDataFromMainGame edits its entries in place and saves them.
        /// </summary>
        private CharaSelData m_charaSelData = null;
        /// <summary>
        /// Result of the most recent loadCharacter. It is kept whatever that call returned, so a
        /// caller can still inspect a list reported as DIFFERENT_ACCOUNT; it is null when storage
        /// had nothing readable.
        /// </summary>
        private CharaSelData m_loadedCharaSelData = null;

        /// <summary>
        /// Created once per manager and reused for every job; starting a new job exits whichever
        /// one is running.
        /// </summary>
        private ModeController m_modeController = new ModeController();
        /// <summary>
        /// Never cleared after the job ends, so renewCharaSelList keeps routing replies to the last
        /// download job; each startDownloadCharacter replaces it.
        /// </summary>
        private ModeExecCharaDownload m_modeExecCharaDownload = null;
        /// <summary>
        /// Parsed list from the last finished download, or from renewCharaSelList when no download
        /// job exists yet. Cleared at the start of each download.
        /// </summary>
        private CharaSelData m_downloadedCharaSelData = null;
        /// <summary>
        /// NONE while a download is running; proceed sets the final value when the job finishes. A
        /// job that ends in ACCOUNT_ERROR exits without touching it, so it stays NONE in that case.
        /// </summary>
        private CHARA_DOWNLOAD_RESULT m_downloadResult = CHARA_DOWNLOAD_RESULT.NONE;

        /// <summary>
        /// Reference to the last auto-connect job; the controller is what actually ticks it.
        /// </summary>
        private ModeExecAutoConnect m_modeExecAutoConnect = null;

        /// <summary>
        /// Passed to RecordStore with every save; the load call in this class passes only the
        /// record id.
        /// </summary>
        private static string SCRAMBLE_KEY_CHARASELDATA = "SCRAMBLE_KEY_PLACEHOLDER";
        private static string SAVE_ID_CHARASELDATA_V100 = "charaseldata_v100";
        private static string SAVE_ID_CHARASELDATA_V200 = "charaseldata_v200";
        /// <summary>
        /// The active record id; save, load and delete all go through this alias, which points at
        /// the v200 id.
        /// </summary>
        private static string SAVE_ID_CHARASELDATA = SAVE_ID_CHARASELDATA_V200;
                                              
        /// <summary>
        /// Must run before createNewCharaSelData, changeCharaSelData,
        /// updateCharaSelDataFromMainGame, loadCharacter or renewCharaSelList, all of which
        /// dereference m_iGDS.
        /// </summary>
        public void initialize()
        {
            m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
        }

        /// <summary>
        /// Outcome published through DownloadResult: OK needs at least one character in the reply,
        /// DATA_EMPTY means the job finished with no characters, ERROR_LOAD covers connect and
        /// list-load failures.
        /// </summary>
        public enum CHARA_DOWNLOAD_RESULT
        {
            NONE        = 0,
            OK          = 1,
            DATA_EMPTY  = 2,
            ERROR_LOAD  = -1
        };

        /// <summary>
        /// Outcome of loadCharacter; DIFFERENT_ACCOUNT means the stored list carries a game uid
        /// that does not match the current one.
        /// </summary>
        public enum CHARA_LOAD_RESULT
        {
            NONE        = 0,
            OK          = 1,
            DATA_EMPTY  = 2,
            DIFFERENT_ACCOUNT = 3,
            ERROR_LOAD  = -1
        };

        /// <summary>
        /// Null until createNewCharaSelData runs or changeCharaSelData is given a list.
        /// </summary>
        public CharaSelData getCharaSelData()
        {
            return m_charaSelData;
        }

        /// <summary>
        /// Starts an empty list for the current account and resets the GameDataSet slot max,
        /// counters and id slots to match, so the rest of the game sees zero characters.
        /// </summary>
        public void createNewCharaSelData()
        {
            m_charaSelData = new CharaSelData();
            // A null game uid becomes an empty WrapString, so the new list always carries a
            // non-null m_gameUid.
            if (m_iGDS.getGameUid() != null)
            {
                m_charaSelData.m_gameUid = new WrapString(m_iGDS.getGameUid());
            }
            else
            {
                m_charaSelData.m_gameUid = new WrapString(string.Empty);
            }
            m_charaSelData.m_slotMax = GameDataSet.CHARACTER_SLOTMAX;
            m_iGDS.setMyCharacterSlotMax(m_charaSelData.m_slotMax);
            m_iGDS.setMyCharacterNum(0);
            m_iGDS.setMyCharaSelNum(0);
            // -1 marks an empty slot in m_myCharIdList.
            for (int i = 0; i < m_iGDS.m_myCharIdList.Length; i++)
            {
                m_iGDS.m_myCharIdList[i] = -1;
            }
            // A fresh CharaSelData holds -1 here, so the last-played character is reset along with
            // the list.
            m_iGDS.setLastPlayedCharacter(m_charaSelData.m_lastPlayerCharacterId);
        }

        /// <summary>
        /// Adopts csd as the current list and mirrors its slot max, character count and ids into
        /// GameDataSet. Passing null clears m_charaSelData but leaves GameDataSet as it was.
        /// </summary>
        public void changeCharaSelData(CharaSelData csd)
        {
            m_charaSelData = csd;
            if (m_charaSelData != null)
            {
                m_iGDS.setMyCharacterSlotMax(m_charaSelData.m_slotMax);
                if (m_charaSelData.m_charaSelList == null)
                {
                    // With no entries the counts go to zero, but m_myCharIdList keeps whatever ids
                    // it held before.
                    m_iGDS.setMyCharacterNum(0);
                    m_iGDS.setMyCharaSelNum(0);
                }
                else if (m_charaSelData.m_charaSelList != null)
                {
                    m_iGDS.setMyCharacterNum(m_charaSelData.m_charaSelList.Length);
                    m_iGDS.setMyCharaSelNum(m_charaSelData.m_charaSelList.Length);
                    // Clears every slot first so ids from a longer earlier list do not linger past
                    // the new count.
                    for (int i = 0; i < m_iGDS.m_myCharIdList.Length; i++ )
                    {
                        m_iGDS.m_myCharIdList[i] = -1;
                    }
                    // Copies at most m_myCharIdList.Length ids. For example, 5 characters into 4
                    // slots fills all 4 and drops the fifth, while the character count set above
                    // still reports 5.
                    for (int i = 0; i < m_charaSelData.m_charaSelList.Length && i < m_iGDS.m_myCharIdList.Length; i++)
                    {
                        m_iGDS.m_myCharIdList[i] = m_charaSelData.m_charaSelList[i].m_characterId;
                    }
                }
                // Applied whenever a list is given, whether or not it has entries.
                m_iGDS.setLastPlayedCharacter(m_charaSelData.m_lastPlayerCharacterId);
            }
        }

        // TYPE_ONLY_MAINGAME
        public void updateCharaSelDataFromMainGame(bool checkEquip)
        {
            // Copies the playing character's zone, stats, looks and optionally equipment from
            // GameDataSet into its entry, and saves once at the end only if a tracked field
            // changed. With no current list, or outside the main game mode, nothing is touched.
            if (m_charaSelData == null) return;

            if (m_iGDS.getGameMode() != GameDataSet.GAMEMODE.MAIN) return;

            bool isChange = false;
            
            int myCharacterId = m_iGDS.m_myCharacterId;
            // The entry is matched on m_myCharacterId; a character that is not in the list is
            // skipped and nothing is saved.
            CharaSelOne csd = m_charaSelData.findCharaSelOne(myCharacterId);
            if (csd == null) return;

            // マップ情報
            bool isRaidBossZone = m_iGDS.isRaidBossZone();
            bool isNoZoneSave = m_iGDS.isNoZoneSave();
            bool isChallengeMapZoneType = m_iGDS.isChallengeMapZoneType();

            // Location is recorded only in ordinary zones. In a raid boss zone, a no-zone-save
            // zone or a challenge-map zone type, the stored location stays at the last ordinary
            // zone.
            if (!isRaidBossZone && !isNoZoneSave && !isChallengeMapZoneType)
            {
                if (csd.m_zoneId != m_iGDS.m_zoneId)
                {
                    csd.m_zoneId = m_iGDS.m_zoneId;
                    isChange = true;
                }
                // m_zoneName is dereferenced here, so the entry must hold a non-null name; entries
                // rebuilt from storage always do, because null strings there become empty.
                if (!csd.m_zoneName.Equals(m_iGDS.m_mapName))
                {
                    csd.m_zoneName = m_iGDS.m_mapName;
                    isChange = true;
                }
                if (csd.m_gsId != m_iGDS.m_gsId)
                {
                    csd.m_gsId = m_iGDS.m_gsId;
                    isChange = true;
                }
                // The image id is updated without setting isChange, so a change here alone does
                // not trigger a save.
                if (csd.m_zoneImageId != m_iGDS.m_zoneImageId)
                {
                    csd.m_zoneImageId = m_iGDS.m_zoneImageId;
                }
            }

            // ステータス情報
            if (m_iGDS.m_myStatus != null)
            {
                // GetExp fills the two-element buffer; only element 0 is compared and stored.
                int[] expTemp = new int[2];
                m_iGDS.m_myStatus.GetExp(expTemp);
                // Like the image id, exp is updated without setting isChange, so exp gains are
                // written to storage only when some other tracked field also changes.
                if (expTemp[0] != csd.m_exp)
                {
                    csd.m_exp = expTemp[0];
                }

                if (m_iGDS.m_myStatus.GetLevel() != csd.m_level)
                {
                    csd.m_level = m_iGDS.m_myStatus.GetLevel();
                    isChange = true;
                }

                if (m_iGDS.m_myStatus.GetClassID() != csd.m_classId)
                {
                    csd.m_classId = m_iGDS.m_myStatus.GetClassID();
                    isChange = true;
                }

                if (m_iGDS.m_myHairType != csd.m_hairType)
                {
                    csd.m_hairType = m_iGDS.m_myHairType;
                    isChange = true;
                }
                if (m_iGDS.m_myHairColor != csd.m_hairColor)
                {
                    csd.m_hairColor = m_iGDS.m_myHairColor;
                    isChange = true;
                }

                if (m_iGDS.m_mySex != csd.m_sex)
                {
                    csd.m_sex = m_iGDS.m_mySex;
                    isChange = true;
                }

                if (m_iGDS.m_myFace != csd.m_face)
                {
                    csd.m_face = m_iGDS.m_myFace;
                    isChange = true;
                }

                // Rebuilds the visible equipment from the item list after dress-up link items are
                // merged in; a negative return from makeEquipInfo leaves the stored equipment
                // untouched.
                if (checkEquip)
                {
                    EKOPlayerCharacter.EquipItemInfo[] equipItemInfoTable = EKOPlayerCharacter.createEquipItemInfoTable();
                    ItemDataSet[] itemList = m_iGDS.mergeDressUpLinkItemDataSet(m_iGDS.m_itemList);
                    int wpModelId = m_iGDS.makeEquipInfo(equipItemInfoTable, itemList, m_iGDS.m_myStatus, false, false, true);
                    if (wpModelId >= 0)
                    {
                        if (equipItemInfoTable.Length >= 0)
                        {
                            // Counts the non-null slots so the compact array has no gaps. For
                            // example, a table of 10 slots with 4 filled gives a 4-element
                            // equipTensor, filled in table order.
                            int num = 0;
                            for (int i = 0; i < equipItemInfoTable.Length; i++)
                            {
                                if (equipItemInfoTable[i] != null)
                                {
                                    num++;
                                }
                            }

                            EquipOne[] equipTensor = new EquipOne[num];
                            for (int i = 0, j = 0; i < equipItemInfoTable.Length && j < num; i++)
                            {
                                if (equipItemInfoTable[i] != null)
                                {
                                    // The attach id is stored as m_equipPoint by this constructor,
                                    // so equip points here are attach ids.
                                    equipTensor[j++] = new EquipOne(
                                           equipItemInfoTable[i].m_attachId,
                                           equipItemInfoTable[i].m_modelId,
                                           equipItemInfoTable[i].m_texId,
                                           equipItemInfoTable[i].m_weaponType,
                                           equipItemInfoTable[i].m_equipType);
                                }
                            }

                            // A missing stored array or one of a different length is replaced
                            // outright; equal lengths fall through to a per-slot comparison.
                            if (csd.m_equip == null || csd.m_equip.Length != equipTensor.Length)
                            {
                                csd.m_equip = equipTensor;
                                isChange = true;
                            }
                            else
                            {
                                // For each new entry, looks for stored entries with the same equip
                                // point and marks a difference when the model or texture id
                                // differs; count tallies how many point matches were found.
                                bool isDiff = false;
                                int count = 0;
                                for (int i = 0; i < equipTensor.Length && !isDiff; i++)
                                {
                                    for (int j = 0; j < csd.m_equip.Length && !isDiff; j++)
                                    {
                                        if (equipTensor[i].m_equipPoint == csd.m_equip[j].m_equipPoint)
                                        {
                                            count++;
                                            if (equipTensor[i].m_modelId != csd.m_equip[j].m_modelId || equipTensor[i].m_texId != csd.m_equip[j].m_texId)
                                            {
                                                isDiff = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                // The match count must equal the new length, which catches a moved
                                // slot. New points {1,2} against stored {1,3} give count 1, not 2,
                                // so the stored array is replaced.
                                if (count != equipTensor.Length)
                                {
                                    isDiff = true;
                                }
                                if (isDiff)
                                {
                                    csd.m_equip = equipTensor;
                                    isChange = true;
                                }
                            }
                        }
                    }
                }
            }

            // At most one save per call, made after every comparison has run.
            if (isChange)
            {
                Utilwl3d.log(Logger.INFO, "CharaSelData.Update!");
                saveStorageCharaSelData(m_charaSelData);
            }
        }

        /// <summary>
        /// Per-tick entry point: advances the current job, then, for a download job only, ends it
        /// on error or on a delivered list and records m_downloadResult. Other modes are left
        /// running.
        /// </summary>
        public void proceed(float frameTime)
        {
            m_modeController.proceed(frameTime);
            if (m_modeController.getCurrentExec() != null)
            {
                switch (m_modeController.getCurrentExec().Mode)
                {
                    case MODE.LOAD:
                        break;
                    case MODE.DOWNLOAD:
                        // An error always ends the job, but only connect and list-load errors set
                        // ERROR_LOAD.
                        if (m_modeExecCharaDownload.isError())
                        {
                            switch (m_modeExecCharaDownload.State)
                            {
                                case ModeExecCharaDownload.STATE.CONNECT_ERROR:
                                case ModeExecCharaDownload.STATE.LIST_LOAD_ERROR:
                                    m_downloadResult = CHARA_DOWNLOAD_RESULT.ERROR_LOAD;
                                    break;
                            }
                            m_modeController.exit();
                        }
                        else
                        {
                            switch (m_modeExecCharaDownload.State)
                            {
                                // LIST_LOAD_OK is set only by renewCharaSelList; while the job is
                                // still connecting or waiting for the list, nothing happens here.
                                case ModeExecCharaDownload.STATE.LIST_LOAD_OK:
                                    m_downloadedCharaSelData = m_modeExecCharaDownload.getCharaSelData();
                                    // The parsed list was copied out on the line before, so ending
                                    // the job loses nothing.
                                    m_modeController.exit();
                                    // A reply with a non-zero result code is parsed with no list,
                                    // so it also ends as DATA_EMPTY, as does a missing reply.
                                    if (m_downloadedCharaSelData.m_charaSelList == null || m_downloadedCharaSelData.m_charaSelList.Length == 0)
                                    {
                                        m_downloadResult = CHARA_DOWNLOAD_RESULT.DATA_EMPTY;
                                    }
                                    else
                                    {
                                        m_downloadResult = CHARA_DOWNLOAD_RESULT.OK;
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the saved list into m_loadedCharaSelData and classifies it. It does not make the
        /// list current; a caller does that with changeCharaSelData after reading
        /// getLoadedCharaSelData.
        /// </summary>
        public CHARA_LOAD_RESULT loadCharacter()
        {
            // ストレージからcharasellist読み込み
            m_loadedCharaSelData = loadStorageCharaSelData();
            // A failed read, a failed parse, a missing list and an empty list all report
            // DATA_EMPTY.
            if (m_loadedCharaSelData == null || m_loadedCharaSelData.m_charaSelList == null || m_loadedCharaSelData.m_charaSelList.Length == 0)
            {
                return CHARA_LOAD_RESULT.DATA_EMPTY;
            }
            
            // A saved uid that is null, empty or not equal to the current game uid means the list
            // belongs to another account.
            if (m_loadedCharaSelData.m_gameUid == null || m_loadedCharaSelData.m_gameUid.Length() == 0 || !m_loadedCharaSelData.m_gameUid.equals(m_iGDS.getGameUid()) || (m_iGDS.isNeedDownloadCharacter() && !m_loadedCharaSelData.m_gameUid.equals(m_iGDS.getGameUid())))
            {
                // Placeholders keep the log line readable when either uid is null.
                WrapString loadedUid = m_loadedCharaSelData.m_gameUid != null ? m_loadedCharaSelData.m_gameUid : new WrapString("(null)");
                WrapString gmUid = m_iGDS.getGameUid() != null ? m_iGDS.getGameUid() : new WrapString(string.Empty);
                Utilwl3d.log(Logger.INFO, "loadCharacter: accountChanged. " + loadedUid + " -> " + gmUid);
                return CHARA_LOAD_RESULT.DIFFERENT_ACCOUNT;
            }
            return CHARA_LOAD_RESULT.OK;
        }

        public CharaSelData getLoadedCharaSelData()
        {
            return m_loadedCharaSelData;
        }

        /// <summary>
        /// Read after proceed has ended the download job; it is NONE while the job is still
        /// running.
        /// </summary>
        public CHARA_DOWNLOAD_RESULT DownloadResult
        {
            get
            {
                return m_downloadResult;
            }
        }

        /// <summary>
        /// Clears the previous outcome and data, then hands a new download job to the controller,
        /// which first exits any running job, an auto-connect one included. Returns the job's enter
        /// result.
        /// </summary>
        public bool startDownloadCharacter(bool isChallengeMapMode)
        {
            m_downloadResult = CHARA_DOWNLOAD_RESULT.NONE;
            m_downloadedCharaSelData = null;
            m_modeExecCharaDownload = new ModeExecCharaDownload(this, isChallengeMapMode);
            if (!m_modeController.changeExec(m_modeExecCharaDownload))
            {
                return false;
            }
            return true;
        }

        public CharaSelData getDownloadedCharaSelData()
        {
            return m_downloadedCharaSelData;
        }

        /// <summary>
        /// Wraps the plain string and delegates to the WrapString overload.
        /// </summary>
        public bool startAutoConnect(string from)
        {
            return startAutoConnect(new WrapString(from));
        }

        /// <summary>
        /// Replaces any running job, a download included, with a new auto-connect job. from appears
        /// only in the job's log lines, so callers use it to tag where the connect was started.
        /// </summary>
        public bool startAutoConnect(WrapString from)
        {
            m_modeExecAutoConnect = new ModeExecAutoConnect(this, from);
            if (!m_modeController.changeExec(m_modeExecAutoConnect))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ends the current job only if it is an auto-connect one; the return value is false either
        /// way.
        /// </summary>
        public bool detachAutoConnect()
        {
            if (m_modeController.getCurrentExecMode() == MODE.AUTO_CONNECT)
            {
                m_modeController.exit();
            }

            return false;
        }

        /// <summary>
        /// Reports an error only while an auto-connect job is current; once that job has been
        /// detached or replaced, this returns false.
        /// </summary>
        public bool isAutoConnectError()
        {
            if (m_modeController.getCurrentExecMode() == MODE.AUTO_CONNECT)
            {
                return m_modeController.isCurrentExecError();
            }
            return false;
        }

        /// <summary>
        /// Receives the list reply bytes. Once any download job has been created, the bytes go to
        /// that job, which marks itself LIST_LOAD_OK for proceed to pick up. Before that, they are
        /// parsed straight into m_downloadedCharaSelData.
        /// </summary>
        public void renewCharaSelList(byte[] bytes, int bytesLength)
        {
            if (m_modeExecCharaDownload != null)
            {
                m_modeExecCharaDownload.renewCharaSelList(bytes, bytesLength);
            }
            else
            {
                // Uses the current membership flag and trial limits, the same inputs the download
                // job passes.
                m_downloadedCharaSelData = makeCharaSelList(bytes, bytesLength, m_iGDS.isWLFreeMember(), m_iGDS.m_trialLimitLevel, m_iGDS.m_trialLimitExp);
            }
        }

        // キャラ選択リストデータ生成
        public static CharaSelData makeCharaSelList(byte[] bytes, int bytesLength, bool isWLFreeMember, int trialLimitLevel, int trialLimitExp)
        {
            // Parses the reply in the exact order the server writes it. Values that are not kept
            // are still read so the position stays aligned, and short or failed replies return
            // early with only the uid and slot max set.
            CharaSelData charaSelData = new CharaSelData();
            // The method is static, so it looks up GameDataSet itself instead of using m_iGDS.
            GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
            charaSelData.m_gameUid = gds.getGameUid();
            charaSelData.m_slotMax = GameDataSet.CHARACTER_SLOTMAX;
            // No bytes yields an empty list with m_resultCode left at -1.
            if (bytes == null || bytesLength <= 0)
            {
                return charaSelData;
            }

            BinaryAdapter ba = new BinaryAdapter(bytes, 0, bytesLength);
            // The header is a result code followed by a message, both read before the code is
            // checked.
            charaSelData.m_resultCode = ba.readInt32();
            charaSelData.m_message = ba.readString();
            // A non-zero result code stops parsing right after the message, leaving m_charaSelList
            // null.
            if (charaSelData.m_resultCode != 0)
            {
                return charaSelData;
            }

            // トライアル残りプレイ回数
            int trialCount = ba.readInt32();
            // The trial count and the challenge-map flag are read only for successful replies.
            charaSelData.m_trialCount = trialCount;

            // チャレンジマップ.
            charaSelData.m_isChallengeMap = ba.readUByte() == 1;

            int num = ba.readInt32();
            // スロットのMAX数
            int slotMax = ba.readInt32();
            // A zero or negative count returns before the last-played id and the hash are read, so
            // they keep their defaults of -1 and an empty string.
            if (num <= 0)
            {
                return charaSelData;
            }
            // The slot count read just before is not stored; m_slotMax keeps CHARACTER_SLOTMAX.
            charaSelData.m_charaSelList = new CharaSelOne[num];
            for (int i = 0; i < num; i++)
            {
                CharaSelOne charaSelOne = new CharaSelOne();

                // キャラクターID
                charaSelOne.m_characterId = ba.readInt32();
				
                // キャラクター名
                charaSelOne.m_name = ba.readString();
				
                // レベル
                charaSelOne.m_level = ba.readInt32();
				
                // 経験値
                charaSelOne.m_exp = ba.readInt32();
				
                // 性別
                charaSelOne.m_sex = ba.readInt32();
				
                // クラスID
                charaSelOne.m_classId = ba.readInt32();

                // 顔
                charaSelOne.m_face = ba.readInt32();

                // 髪型
                charaSelOne.m_hairType = ba.readInt32();

                // カラー
                charaSelOne.m_hairColor = ba.readInt32();

                // 装備リスト
                int equipNum = ba.readInt32();
                // Each equipment record holds point, model and texture ids, an attach string, two
                // 16-bit values and three 32-bit link ids. Only point, model, texture and weapon
                // type reach EquipOne; the rest are read to move past them.
                charaSelOne.m_equip = new EquipOne[equipNum];
                for (int j = 0; j < equipNum; j++)
                {
                    // m_equipType is never filled from the reply, so it stays at 0 for downloaded
                    // entries.
                    charaSelOne.m_equip[j] = new EquipOne();

                    // 装備位置
                    charaSelOne.m_equip[j].m_equipPoint = ba.readInt32();

                    // モデルID
                    charaSelOne.m_equip[j].m_modelId = ba.readInt32();

                    // テクスチャーID
                    charaSelOne.m_equip[j].m_texId = ba.readInt32();
					
                    // attachFile
                    WrapString attachFile = ba.readString();
		
                    // 武器タイプ
                    charaSelOne.m_equip[j].m_weaponType = ba.readInt16();
                    
                    // 装備タイプ
                    int equipType = ba.readInt16();

                    // LINK ITEM ARMS ID.
                    int armsId = ba.readInt32();

                    // LINK ITEM BODY ID.
                    int bodyId = ba.readInt32();

                    // LINK ITEM BACK ID.
                    int backId = ba.readInt32();
                }

                // 最後にプレイしていたゾーンID
                charaSelOne.m_zoneId = ba.readInt32();

                // 最後にプレイしていたゾーン名
                charaSelOne.m_zoneName = ba.readString();
				
                // ゾーンサーバID
                charaSelOne.m_gsId = ba.readInt32();

                // ゾーンID(チャレンジマップ)
                charaSelOne.m_zoneIdCM = ba.readInt32();

                // 最後にプレイしていたゾーン名(チャレンジマップ)
                charaSelOne.m_zoneNameCM = ba.readString();

                // ゾーンサーバID(チャレンジマップ)
                charaSelOne.m_gsIdCM = ba.readInt32();
				
                // プレイ時間
                charaSelOne.m_playSec = ba.readInt32();
                
                // 無料体験会か
                charaSelOne.m_isFreeTrial = ba.readUByte() == 1;
                
                // チャレンジマップの自キャラか
                charaSelOne.m_isChallengeMap = ba.readUByte() == 1;

				// The name id string comes right after the two challenge-map flags and before the
				// rename flag.
				charaSelOne.m_nameId = ba.readString();		// U3uniqueId
				charaSelOne.m_needChangeName = ba.readUByte();
				charaSelOne.m_isNeedChangeName = charaSelOne.m_needChangeName == 1;
				// Any non-zero flag swaps the shown name for game message 1668 and keeps the real
				// name in m_oldName, but m_isNeedChangeName is true only for exactly 1. A flag of
				// 2, for example, swaps the name but leaves m_isNeedChangeName false.
				if (charaSelOne.m_needChangeName != 0)
				{
					charaSelOne.m_oldName = charaSelOne.m_name;
					charaSelOne.m_name = Util.getGameMessage(1668);
				}
				
                // Members who are not free never end. For free members, a non-trial character
                // always ends, and a trial character ends at the limit. With limit level 10 and
                // exp 500, level 11 ends, level 10 with exp 500 ends, and level 10 with exp 499
                // does not. A negative limit level leaves the flag false.
                if (!isWLFreeMember)
                {
                    // 有料はトライアル終了判定しない.
                    charaSelOne.m_isEndTrial = false;
                }
                else if (!charaSelOne.m_isFreeTrial)
                {
                    charaSelOne.m_isEndTrial = true;
                }
                else if(trialLimitLevel >= 0)
                {
                    // トライアル終了？.
                    charaSelOne.m_isEndTrial = (charaSelOne.m_level > trialLimitLevel ||
                                                charaSelOne.m_level == trialLimitLevel && charaSelOne.m_exp >= trialLimitExp);
                }

                // ゾーンの画像ID.
                WrapString zoneImageUrl = ba.readString();
                // The zone image URL read just before is skipped; only the two image ids are kept.
                charaSelOne.m_zoneImageId = ba.readInt32();
                charaSelOne.m_zoneImageIdCM = ba.readInt32();

				// Six trailing ints per character are read only to move past them, so the next
				// character starts at the right offset.
				int eventId      = ba.readInt32();
				int partsType    = ba.readInt32();
				int transformNum = ba.readInt32();
				int itemId       = ba.readInt32();
				int itemNum      = ba.readInt32();
				int serialNo     = ba.readInt32();
				
                // 取得したキャラクターを格納する
                charaSelData.m_charaSelList[i] = charaSelOne;
            }

            // 最後に操作していたキャラクターIDを格納する.
            charaSelData.m_lastPlayerCharacterId = ba.readInt32();

            // ハッシュ値(for br客)
            if (ba.leftSize() > 0)
            {
                // The hash is optional. It is read with readString8 only when bytes remain after
                // the last-played id; otherwise it is set to an empty string.
                charaSelData.m_hash = ba.readString8();
            }
            else
            {
                charaSelData.m_hash = new WrapString(string.Empty);
            }
            return charaSelData;
        }

        /// <summary>
        /// One worn item as shown on the select screen. updateCharaSelDataFromMainGame matches
        /// items on m_equipPoint and compares only the model and texture ids.
        /// </summary>
        public class EquipOne
        {
            public int m_equipPoint = 0;            // 装着箇所
            public int m_modelId = 0;                  // モデルID
            public int m_texId = 0;                    // テクスチャーID
            public int m_weaponType;                   // 武器タイプ.
            public int m_equipType = 0;                // 装備タイプ  

            public EquipOne()
            {
            }

            /// <summary>
            /// Takes the attach id as equipPoint when built from the live equipment table.
            /// </summary>
            public EquipOne(int equipPoint, int modelId, int texId, int weaponType, int equipType)
            {
                m_equipPoint = equipPoint;
                m_modelId = modelId;
                m_texId = texId;
                m_weaponType = weaponType;
                m_equipType = equipType;
            }

            /// <summary>
            /// Rebuilds an item from its serialized twin after it is loaded from JSON.
            /// </summary>
            public EquipOne(SEquipOne one)
            {
                m_equipPoint = one.m_equipPoint;
                m_modelId = one.m_modelId;
                m_texId = one.m_texId;
                m_weaponType = one.m_weaponType;
                m_equipType = one.m_equipType;
            }

            /// <summary>
            /// All fields are ints, so the copy shares nothing with the source.
            /// </summary>
            public EquipOne clone()
            {
                EquipOne one = new EquipOne();
                one.m_equipPoint = m_equipPoint;
                one.m_modelId = m_modelId;
                one.m_texId = m_texId;
                one.m_weaponType = m_weaponType;
                one.m_equipType = m_equipType;
                return one;
            }
        }

        /// <summary>
        /// One character's summary for the select screen. Each field ending in CM mirrors a field
        /// without the suffix, as the field comments mark.
        /// </summary>
        public class CharaSelOne
        {
            public int m_characterId = -1;        // キャラクターID.
            public WrapString m_name = null;      // 名前.
            public WrapString m_nameId = null;    // ニックネーム
            public int m_level;                   // レベル.
            public int m_exp = 0;                 // 経験値.
            public int m_sex = 0;                 // 性別.
            public int m_classId = 0;             // クラスID.
			public int m_face = 0;				  // 顔.
			public int m_hairType = 0;			  // 髪型.
			public int m_hairColor = 0;			  // 髪カラー．
            public EquipOne[] m_equip = null;     // 装備情報.
            public int m_zoneId = -1;             // ゾーンID.
            public WrapString m_zoneName;         // ゾーン名.
            public int m_gsId = -1;               // ゾーンサーバID.
            public int m_zoneImageId;             // ゾーンの画像id
            public int m_zoneIdCM = -1;           // ゾーンID(チャレンジマップ).
            public WrapString m_zoneNameCM;       // ゾーン名(チャレンジマップ).
            public int m_gsIdCM = -1;             // ゾーンサーバID(チャレンジマップ).
            public int m_zoneImageIdCM;           // ゾーンの画像id(チャレンジマップ)
            public int m_playSec;                 // プレイ時間.
            public bool m_isFreeTrial = false;    // 無料体験会か.
            public bool m_isEndTrial = false;     // 無料体験会終了済みか.(無料体験でトライアル終了時のみ).
            public bool m_isChallengeMap = false; // チャレンジマップの自キャラか.
            
            public bool m_isNeedChangeName = false;//名前の変更が必要かどうか
            /// <summary>
            /// Raw flag from the reply; m_isNeedChangeName is derived from it as equal to 1.
            /// </summary>
            public int m_needChangeName = 0; //名前の変更が必要かどうか(0:変更不要 1:変更必要)
            public WrapString m_oldName = null;   // 以前の名前.

            public CharaSelOne()
            {
            }

            /// <summary>
            /// Converts from the JSON twin. Null strings become empty WrapStrings, so every string
            /// field is non-null after loading, m_oldName included even for a character that was
            /// never renamed.
            /// </summary>
            public CharaSelOne(SCharaSelOne one)
            {
                m_characterId = one.m_characterId;
                m_name = one.m_name != null ? new WrapString(one.m_name) : new WrapString(string.Empty );
                m_nameId = one.m_nameId != null ? new WrapString(one.m_nameId) : new WrapString(string.Empty );
                m_level = one.m_level;
                m_exp = one.m_exp;
                m_sex = one.m_sex;
                m_classId = one.m_classId;
                m_face = one.m_face;
                m_hairType = one.m_hairType;
                m_hairColor = one.m_hairColor;
                // A null equipment array stays null rather than becoming empty, and the length
                // check in updateCharaSelDataFromMainGame relies on that.
                if (one.m_equip != null)
                {
                    m_equip = new EquipOne[one.m_equip.Length];
                    for (int i = 0; i < one.m_equip.Length; i++)
                    {
                        m_equip[i] = new EquipOne(one.m_equip[i]);
                    }
                }
                else
                {
                    m_equip = null;
                }
                m_zoneId = one.m_zoneId;
                m_zoneName = one.m_zoneName != null ? new WrapString(one.m_zoneName) : new WrapString(string.Empty );
                m_gsId = one.m_gsId;
                m_zoneImageId = one.m_zoneImageId;
                m_zoneIdCM = one.m_zoneIdCM;
                m_zoneNameCM = one.m_zoneNameCM != null ? new WrapString(one.m_zoneNameCM) : new WrapString(string.Empty );
                m_gsIdCM = one.m_gsIdCM;
                m_zoneImageIdCM = one.m_zoneImageIdCM;
                m_playSec = one.m_playSec;
                m_isFreeTrial = one.m_isFreeTrial;
                m_isEndTrial = one.m_isEndTrial;
                m_isChallengeMap = one.m_isChallengeMap;
                m_isNeedChangeName = one.m_isNeedChangeName;
                m_needChangeName = one.m_needChangeName;
                m_oldName = one.m_oldName != null ? new WrapString(one.m_oldName) : new WrapString(string.Empty );
            }

            /// <summary>
            /// Makes new EquipOne objects but shares the WrapString objects for names and zone
            /// names with the source.
            /// </summary>
            public CharaSelOne clone()
            {
                CharaSelOne one = new CharaSelOne();
                one.m_characterId = m_characterId;
                one.m_name = m_name;
                one.m_nameId = m_nameId;
                one.m_level = m_level;
                one.m_exp = m_exp;
                one.m_sex = m_sex;
                one.m_classId = m_classId;
                one.m_face = m_face;
                one.m_hairType = m_hairType;
                one.m_hairColor = m_hairColor;
                if (m_equip != null)
                {
                    one.m_equip = new EquipOne[m_equip.Length];
                    for (int i = 0; i < m_equip.Length; i++)
                    {
                        one.m_equip[i] = m_equip[i].clone();
                    }
                }
                one.m_zoneId = m_zoneId;
                one.m_zoneName = m_zoneName;
                one.m_gsId = m_gsId;
                one.m_zoneImageId = m_zoneImageId;
                one.m_zoneIdCM = m_zoneIdCM;
                one.m_zoneNameCM = m_zoneNameCM;
                one.m_gsIdCM = m_gsIdCM;
                one.m_zoneImageIdCM = m_zoneImageIdCM;
                one.m_playSec = m_playSec;
                one.m_isFreeTrial = m_isFreeTrial;
                one.m_isEndTrial = m_isEndTrial;
                one.m_isChallengeMap = m_isChallengeMap;
                one.m_isNeedChangeName = m_isNeedChangeName;
                one.m_needChangeName = m_needChangeName;
                one.m_oldName = m_oldName;
                return one;
            }
        }

        /// <summary>
        /// The whole list for one account plus the server reply header. m_resultCode -1 and
        /// m_lastPlayerCharacterId -1 are the unset defaults, and the uid and hash start as empty
        /// strings.
        /// </summary>
        public class CharaSelData
        {
            public WrapString m_gameUid = new WrapString(string.Empty);										// GameUid.
            public CharaSelOne[] m_charaSelList = null;
            public int m_resultCode = -1;
            public int m_trialCount = 0;
            public int m_slotMax = 0;
            public int m_lastPlayerCharacterId = -1;
            public WrapString m_message = null;
            public WrapString m_hash = new WrapString(string.Empty);										// キャラ選択のハッシュ値(for br客).
            public bool m_isChallengeMap = false;
            public bool m_lastPlayChallengeMapMode = false;

            public CharaSelData()
            {

            }

            /// <summary>
            /// Rebuilds from the JSON twin, converting each entry and turning null strings into
            /// empty ones; a null list stays null.
            /// </summary>
            public CharaSelData(SCharaSelData data)
            {
                m_gameUid = data.m_gameUid != null ? new WrapString(data.m_gameUid) : new WrapString(string.Empty );
                if (data.m_charaSelList != null)
                {
                    m_charaSelList = new CharaSelOne[data.m_charaSelList.Length];
                    for (int i = 0; i < data.m_charaSelList.Length; i++)
                    {
                        m_charaSelList[i] = new CharaSelOne(data.m_charaSelList[i]);
                    }
                }
                m_trialCount = data.m_trialCount;
                m_slotMax = data.m_slotMax;
                m_resultCode = data.m_resultCode;
                m_message = data.m_message != null ? new WrapString(data.m_message) : new WrapString(string.Empty );
                m_lastPlayerCharacterId = data.m_lastPlayerCharacterId;
                m_isChallengeMap = data.m_isChallengeMap;
                m_lastPlayChallengeMapMode = data.m_lastPlayChallengeMapMode;
                m_hash = data.m_hash != null ? new WrapString(data.m_hash) : new WrapString(string.Empty );
            }

            /// <summary>
            /// Makes new entries through CharaSelOne.clone but shares the m_gameUid, m_message and
            /// m_hash references with the source.
            /// </summary>
            public CharaSelData clone()
            {
                CharaSelData one = new CharaSelData();
                one.m_gameUid = m_gameUid;
                if (m_charaSelList != null)
                {
                    one.m_charaSelList = new CharaSelOne[m_charaSelList.Length];
                    for (int i = 0; i < m_charaSelList.Length; i++)
                    {
                        one.m_charaSelList[i] = m_charaSelList[i].clone();
                    }
                }
                one.m_trialCount = m_trialCount;
                one.m_slotMax = m_slotMax;
                one.m_resultCode = m_resultCode;
                one.m_message = m_message;
                one.m_lastPlayerCharacterId = m_lastPlayerCharacterId;
                one.m_isChallengeMap = m_isChallengeMap;
                one.m_lastPlayChallengeMapMode = m_lastPlayChallengeMapMode;
                one.m_hash = m_hash;
                return one;
            }

            /// <summary>
            /// Linear search by id that skips null slots. Returns the first match, or null when the
            /// list is missing or holds no such id.
            /// </summary>
            public CharaSelOne findCharaSelOne(int characterId)
            {
                if (m_charaSelList == null) return null;
                for (int i = 0; i < m_charaSelList.Length; i++)
                {
                    if (m_charaSelList[i] == null) continue;
                    if (m_charaSelList[i].m_characterId == characterId)
                    {
                        return m_charaSelList[i];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Twin of EquipOne holding only plain types, written and read by JsonMapper.
        /// </summary>
        [Serializable]
        public class SEquipOne
        {
            public int m_equipPoint = 0;            // 装着箇所
            public int m_modelId = 0;                  // モデルID
            public int m_texId = 0;                    // テクスチャーID
            public int m_weaponType;                   // 武器タイプ.
            public int m_equipType = 0;                // 装備タイプ

            public SEquipOne()
            {
            }

            public SEquipOne(EquipOne one)
            {
                m_equipPoint = one.m_equipPoint;
                m_modelId = one.m_modelId;
                m_texId = one.m_texId;
                m_weaponType = one.m_weaponType;
                m_equipType = one.m_equipType;
            }
        }

        /// <summary>
        /// JSON twin of CharaSelOne with string in place of WrapString. Unlike CharaSelOne, m_gsId
        /// has no -1 default, so a twin made with the empty constructor starts it at 0.
        /// </summary>
        [Serializable]
        public class SCharaSelOne
        {
            public int m_characterId = -1;        // キャラクターID.
            public string m_name = null;         // 名前.
            public string m_nameId = null;       // ニックネーム
            public int m_level;                   // レベル.
            public int m_exp = 0;                 // 経験値.
            public int m_sex = 0;                 // 性別.
            public int m_classId = 0;             // クラスID.
			public int m_face = 0;				  // 顔.
			public int m_hairType = 0;			  // 髪型.
			public int m_hairColor = 0;			  // 髪カラー．
            public SEquipOne[] m_equip = null;    // 装備情報.
            public int m_zoneId = -1;             // ゾーンID.
            public string m_zoneName;             // ゾーン名.
            public int m_gsId;                    // ゾーンサーバID.
            public int m_zoneImageId = 0;         // ゾーンの画像id
            public int m_zoneIdCM = -1;           // ゾーンID(チャレンジマップ).
            public string m_zoneNameCM;           // ゾーン名(チャレンジマップ).
            public int m_gsIdCM = -1;             // ゾーンサーバID(チャレンジマップ).
            public int m_zoneImageIdCM = 0;       // ゾーンの画像id(チャレンジマップ)
            public int m_playSec = 0;             // プレイ時間.
            public bool m_isFreeTrial = false;    // 無料体験会か.
            public bool m_isEndTrial = false;     // 無料体験会終了済みか.(無料体験でトライアル終了時のみ).
            public bool m_isChallengeMap = false; // チャレンジマップの自キャラか.
            public bool m_isNeedChangeName = false;//名前の変更が必要かどうか
            public int m_needChangeName = 0; //名前の変更が必要かどうか(0:変更不要 1:変更必要)
            public string m_oldName = null;   // 以前の名前.


            public SCharaSelOne()
            {
            }

            /// <summary>
            /// Null WrapStrings are written as empty strings, so saved JSON holds no null names or
            /// zone names.
            /// </summary>
            public SCharaSelOne(CharaSelOne one)
            {
                m_characterId = one.m_characterId;
                m_name = one.m_name != null ? one.m_name.ToString() : string.Empty;
                m_nameId = one.m_nameId != null ? one.m_nameId.ToString() : string.Empty;
                m_level = one.m_level;
                m_exp = one.m_exp;
                m_sex = one.m_sex;
                m_classId = one.m_classId;
                m_face = one.m_face;
                m_hairType = one.m_hairType;
                m_hairColor = one.m_hairColor;
                if (one.m_equip != null)
                {
                    m_equip = new SEquipOne[one.m_equip.Length];
                    for (int i = 0; i < one.m_equip.Length; i++)
                    {
                        m_equip[i] = new SEquipOne(one.m_equip[i]);
                    }
                }
                else
                {
                    m_equip = null;
                }
                m_zoneId = one.m_zoneId;
                m_zoneName = one.m_zoneName != null ? one.m_zoneName.ToString() : string.Empty;
                m_gsId = one.m_gsId;
                m_zoneImageId = one.m_zoneImageId;
                m_zoneIdCM = one.m_zoneIdCM;
                m_zoneNameCM = one.m_zoneNameCM != null ? one.m_zoneNameCM.ToString() : string.Empty;
                m_gsIdCM = one.m_gsIdCM;
                m_zoneImageIdCM = one.m_zoneImageIdCM;
                m_playSec = one.m_playSec;
                m_isFreeTrial = one.m_isFreeTrial;
                m_isEndTrial = one.m_isEndTrial;
                m_isChallengeMap = one.m_isChallengeMap;
                m_isNeedChangeName = one.m_isNeedChangeName;
                m_needChangeName = one.m_needChangeName;
                m_oldName = one.m_oldName != null ? one.m_oldName.ToString() : string.Empty;
            }
        }

        [Serializable]
        public class SCharaSelData
        {
            public string m_gameUid;										// GameUid.
            public SCharaSelOne[] m_charaSelList;
            public int m_resultCode = -1;
            public int m_trialCount = 0;
            public int m_slotMax = 0;
            public int m_lastPlayerCharacterId = -1;
            public string m_message;
            public string m_hash;										// キャラ選択のハッシュ値(for br客).
            public bool m_isChallengeMap = false;
            public bool m_lastPlayChallengeMapMode = false;

            public SCharaSelData()
            {
            }

            /// <summary>
            /// Needs data.m_hash to be non-null because it is converted without a null check,
            /// unlike the other strings; CharaSelData starts the field as an empty WrapString.
            /// </summary>
            public SCharaSelData(CharaSelData data)
            {
                m_gameUid = data.m_gameUid != null ? data.m_gameUid.ToString() : string.Empty;
                if (data.m_charaSelList != null)
                {
                    m_charaSelList = new SCharaSelOne[data.m_charaSelList.Length];
                    for (int i = 0; i < data.m_charaSelList.Length; i++)
                    {
                        m_charaSelList[i] = new SCharaSelOne(data.m_charaSelList[i]);
                    }
                }
                m_trialCount = data.m_trialCount;
                m_slotMax = data.m_slotMax;
                m_resultCode = data.m_resultCode;
                m_message = data.m_message != null ? data.m_message.ToString() : string.Empty;
                m_lastPlayerCharacterId = data.m_lastPlayerCharacterId;
                m_isChallengeMap = data.m_isChallengeMap;
                m_lastPlayChallengeMapMode = data.m_lastPlayChallengeMapMode;
                m_hash = data.m_hash.ToString();
            }
        }

        /// <summary>
        /// Converts to the JSON twin, logs the JSON and writes it under the active record id with
        /// the scramble key. A failed write returns false, and any exception is logged and also
        /// returns false.
        /// </summary>
        public static bool saveStorageCharaSelData(CharaSelData data)
        {
            try
            {
                SCharaSelData sdata = new SCharaSelData(data);
                string json = JsonMapper.ToJson(sdata);
                Utilwl3d.log(Logger.INFO, "CharacterListManager.saveStorageCharaSelData: json=" + json);
                if (!RecordStore.saveCharacterListData(SAVE_ID_CHARASELDATA, json, SCRAMBLE_KEY_CHARASELDATA))
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Utilwl3d.log(Logger.ERROR, "CharacterListManager.saveStorageCharaSelData: e=" + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reads the active record and returns null when it is absent, empty, unparseable or
        /// throws. Otherwise it rebuilds the runtime list and raises m_slotMax to at least
        /// CHARACTER_SLOTMAX.
        /// </summary>
        public static CharaSelData loadStorageCharaSelData()
        {
            try
            {
                // Json書式の文字列からオブジェクトに復元.
                string loadJson = RecordStore.loadCharacterListData(SAVE_ID_CHARASELDATA);
                if (loadJson == null || loadJson.Length == 0)
                {
                    return null;
                }
                Utilwl3d.log(Logger.INFO, "CharacterListManager.loadStorageCharaSelData: loadJson=" + loadJson);
                SCharaSelData loadInstance = JsonMapper.ToObject<SCharaSelData>(loadJson);
                if (loadInstance == null)
                {
                    return null;
                }
                CharaSelData charaSelData = new CharaSelData(loadInstance);
                // Only raises, never lowers. If CHARACTER_SLOTMAX were 4, a stored 2 would load as
                // 4 and a stored 6 would stay 6.
                if (charaSelData.m_slotMax < GameDataSet.CHARACTER_SLOTMAX)
                {
                    charaSelData.m_slotMax = GameDataSet.CHARACTER_SLOTMAX;
                }
                return charaSelData;
            }
            catch (Exception e)
            {
                Utilwl3d.log(Logger.ERROR, "CharacterListManager.loadStorageCharaSelData: e=" + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns true whatever RecordStore does with the request.
        /// </summary>
        public static bool deleteStorageCharaSelData()
        {
            RecordStore.deleteCharacterListData(SAVE_ID_CHARASELDATA);
            return true;
        }

        /// <summary>
        /// Kind of job held by ModeController; NONE is what getCurrentExecMode reports when no job
        /// is set.
        /// </summary>
        public enum MODE
        {
            NONE,
            LOAD,
            DOWNLOAD,
            CREATE,
            DELETE,
            AUTO_CONNECT,
        }

        /// <summary>
        /// Holds at most one ModeExecute. Switching always exits the old job before entering the
        /// new one, and a job whose proceed returns false is dropped.
        /// </summary>
        public class ModeController
        {
            private ModeExecute m_currentExec = null;

            public ModeController()
            {
            }

            /// <summary>
            /// Exits the current job, then installs and enters newExec. If enter fails, false is
            /// returned but the job stays installed, so later ticks still reach it.
            /// </summary>
            public bool changeExec(ModeExecute newExec)
            {
                ModeExecute target = m_currentExec;
                if (target != null)
                {
                    // The old job's exit runs before the new job's enter, so the new job starts
                    // after the old one's teardown.
                    target.exit(this);
                }
                m_currentExec = newExec;
                if (m_currentExec != null)
                {
                    if (!m_currentExec.enter(this))
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Passing null through changeExec means the current job's exit still runs.
            /// </summary>
            public void exit()
            {
                changeExec(null);
            }

            public ModeExecute getCurrentExec()
            {
                return m_currentExec;
            }

            public MODE getCurrentExecMode()
            {
                if (m_currentExec != null)
                {
                    return m_currentExec.Mode;
                }
                return MODE.NONE;
            }

            public bool isCurrentExecError()
            {
                if (m_currentExec != null)
                {
                    return m_currentExec.isError();
                }
                return false;
            }

            /// <summary>
            /// Ticks the current job and ends it through changeExec(null) when proceed returns
            /// false. Both job classes here return true from proceed, so they end only when the
            /// owner exits them.
            /// </summary>
            public void proceed(float frameTime)
            {
                if (m_currentExec != null)
                {
                    ModeExecute target = m_currentExec;
                    if (!target.proceed(this, frameTime))
                    {
                        changeExec(null);
                    }
                }
            }
        }

        /// <summary>
        /// Contract for a job: enter runs once when it is installed, proceed on every tick while it
        /// is current, and exit when it is replaced or removed. isError lets callers poll for
        /// failure without knowing the concrete type.
        /// </summary>
        public abstract class ModeExecute
        {
            public abstract MODE Mode { get; }

            public abstract WrapString Name { get; }

            public abstract bool isError();

            public abstract bool enter(ModeController controller);

            public abstract bool exit(ModeController controller);

            public abstract bool proceed(ModeController controller, float frameTime);
        }

        /// <summary>
        /// Turns the shared AutoConnect on, waits until it is connected, sends one list request,
        /// then waits for renewCharaSelList to deliver the reply. It does not restart a failed
        /// connection; it only reports the failure.
        /// </summary>
        public class ModeExecCharaDownload : ModeExecute
        {
            private InstanceManager m_im = InstanceManager.getInstance();
            private GameDataSet m_iGDS = null;
            private AutoConnect m_ac = null;
            private SendMessage m_sm = null;
            private CharacterListManager m_clm = null;
            private bool m_isChallengeMapMode = false;

            /// <summary>
            /// PHASE is the job's internal step and STATE is what callers read; every assignment in
            /// this class sets the two together.
            /// </summary>
            public enum PHASE
            {
                NONE,
                CONNECT_WAIT,
                LIST_LOAD_WAIT,
                LIST_LOAD_END,
                LIST_LOAD_ERROR,
                CONNECT_ERROR,
                ACCOUNT_ERROR
            }

            public enum STATE
            {
                NONE,
                CONNECTING,
                LIST_LOADING,
                LIST_LOAD_OK,
                LIST_LOAD_ERROR,
                CONNECT_ERROR,
                ACCOUNT_ERROR
            }

            private PHASE m_phase = PHASE.NONE;
            private STATE m_state = STATE.NONE;
            private CharaSelData m_csd = null;

            public ModeExecCharaDownload(CharacterListManager clm, bool isChallengeMapMode)
            {
                m_clm = clm;
                m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
                m_sm = (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);
                m_ac = (AutoConnect)m_im.getInstance(INSTANCEID.AUTO_CONNECT);
                m_isChallengeMapMode = isChallengeMapMode;
            }

            public override MODE Mode
            {
                get
                {
                    return MODE.DOWNLOAD;
                }
            }

            public override WrapString Name
            {
                get
                {
                    return new WrapString("MODE.DOWNLOAD");
                }
            }

            public PHASE Phase
            {
                get
                {
                    return m_phase;
                }
            }

            public STATE State
            {
                get
                {
                    return m_state;
                }
            }

            public override bool isError()
            {
                return (m_state == STATE.LIST_LOAD_ERROR ||
                        m_state == STATE.CONNECT_ERROR ||
                        m_state == STATE.ACCOUNT_ERROR);
            }

            public CharaSelData getCharaSelData()
            {
                return m_csd;
            }

            /// <summary>
            /// Clears any earlier reply, switches auto-connect on and starts waiting for the
            /// connection.
            /// </summary>
            public override bool enter(ModeController controller)
            {
                m_csd = null;
                m_ac.UseConnect = AutoConnect.USE_CONNECT.ON;
                m_state = STATE.CONNECTING;
                m_phase = PHASE.CONNECT_WAIT;
                return true;
            }

            public override bool exit(ModeController controller)
            {
                return true;
            }

            public override bool proceed(ModeController controller, float frameTime)
            {
                // An AutoConnect error overrides the state in any phase, even after the list has
                // arrived. The account-auth error is kept separate from other connect errors so
                // callers can tell them apart.
                if (m_ac.isError())
                {
                    if (m_ac.ConnectState == AutoConnect.CONNECT_STATE.RPGK_AUTH_ACCOUNT_ERROR)
                    {
                        m_state = STATE.ACCOUNT_ERROR;
                        m_phase = PHASE.ACCOUNT_ERROR;
                    }
                    else
                    {
                        m_state = STATE.CONNECT_ERROR;
                        m_phase = PHASE.CONNECT_ERROR;
                    }
                    return true;
                }

                switch (m_phase)
                {
                    case PHASE.CONNECT_WAIT:
                        // The request is sent once, because moving to LIST_LOAD_WAIT stops this
                        // branch from running again. The later phases do nothing here since the
                        // reply arrives through renewCharaSelList.
                        if (m_ac.isConnected())
                        {
                            m_sm.clientCharacterListRequest2(m_isChallengeMapMode);
                            m_state = STATE.LIST_LOADING;
                            m_phase = PHASE.LIST_LOAD_WAIT;
                        }
                        break;
                    case PHASE.LIST_LOAD_WAIT:
                        break;
                    case PHASE.LIST_LOAD_END:
                        break;
                    case PHASE.LIST_LOAD_ERROR:
                        break;
                    case PHASE.CONNECT_ERROR:
                        break;
                    case PHASE.ACCOUNT_ERROR:
                        break;
                }
                return true;
            }

            /// <summary>
            /// Parses the reply with the current membership flag and trial limits and marks the job
            /// finished; CharacterListManager.proceed then copies m_csd out and ends the job.
            /// </summary>
            public void renewCharaSelList(byte[] bytes, int bytesLength)
            {
                m_csd = CharacterListManager.makeCharaSelList(bytes, bytesLength, m_iGDS.isWLFreeMember(), m_iGDS.m_trialLimitLevel, m_iGDS.m_trialLimitExp);
                m_state = STATE.LIST_LOAD_OK;
                m_phase = PHASE.LIST_LOAD_END;
            }
        }

        /// <summary>
        /// Drives the shared AutoConnect to a connected state and retries failed attempts after a
        /// 5-second pause. It settles in CONNECTED, CONNECT_ERROR or ACCOUNT_ERROR and stays there
        /// until its owner exits it.
        /// </summary>
        public class ModeExecAutoConnect : ModeExecute
        {
            private InstanceManager m_im = InstanceManager.getInstance();
            private GameDataSet m_iGDS = null;
            private AutoConnect m_ac = null;
            private CharacterListManager m_clm = null;
            /// <summary>
            /// Connection type recorded at the start or at the last retry; a change resets the
            /// retry budget.
            /// </summary>
            private int m_startNetType = 0;
            /// <summary>
            /// Incremented on each failed attempt; the post-increment tests allow two retries, so
            /// the third failure is final.
            /// </summary>
            private int m_retryCnt;
            /// <summary>
            /// Millisecond timestamp of the failure that started the current wait.
            /// </summary>
            private long m_reconnectStartTime;
            private WrapString m_from = null;

            private enum PHASE
            {
                NONE,
                RECONNECT_WAIT,
                CONNECT_WAIT,
                CONNECT_ERROR,
                ACCOUNT_ERROR,
                CONNECTED
            };

            private PHASE m_phase = PHASE.NONE;
            
            public ModeExecAutoConnect(CharacterListManager clm, WrapString from)
            {
                m_clm = clm;
                m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
                m_ac = (AutoConnect)m_im.getInstance(INSTANCEID.AUTO_CONNECT);
                m_from = from;
                // A null tag becomes empty so the log lines stay well formed.
                if (m_from == null)
                {
                    m_from = new WrapString(string.Empty);
                }
            }

            public override MODE Mode
            {
                get
                {
                    return MODE.AUTO_CONNECT;
                }
            }

            public override WrapString Name
            {
                get
                {
                    return new WrapString("MODE_AUTO_CONNECT");
                }
            }

            public override bool isError()
            {
                return (m_phase == PHASE.CONNECT_ERROR || m_phase == PHASE.ACCOUNT_ERROR);
            }

            /// <summary>
            /// Starts a connection only when needed. An AutoConnect in error is cleaned up and
            /// restarted, one that is neither connected nor connecting is started, and one already
            /// connected or connecting is left as it is.
            /// </summary>
            public override bool enter(ModeController controller)
            {
                m_phase = PHASE.CONNECT_WAIT;
                m_startNetType = m_iGDS.m_connectionType;
                m_retryCnt = 0;
                if (m_ac.isError())
                {
                    m_ac.cleanup();
                    m_ac.UseConnect = AutoConnect.USE_CONNECT.ON;
                    m_ac.proceed();
                }
                else if (!m_ac.isConnected() && !m_ac.isConnecting())
                {
                    m_ac.UseConnect = AutoConnect.USE_CONNECT.ON;
                    m_ac.proceed();
                }
                return true;
            }

            /// <summary>
            /// Resetting the phase makes isError false once the job has been removed.
            /// </summary>
            public override bool exit(ModeController controller)
            {
                m_phase = PHASE.NONE;
                return true;
            }

            public override bool proceed(ModeController controller, float frameTime)
            {
                switch (m_phase)
                {
                    case PHASE.RECONNECT_WAIT:
                        long current = JavaSystem.currentTimeMillisStatic();
                        // After 5000 ms the connection is rebuilt from scratch: cleaned up,
                        // switched on and advanced once, before waiting again.
                        if (current - m_reconnectStartTime >= 5000)
                        {
                            m_ac.cleanup();
                            m_ac.UseConnect = AutoConnect.USE_CONNECT.ON;
                            m_ac.proceed();
                            // If the network type changed during the wait, the retry count
                            // restarts at 0, giving the new network a full set of retries.
                            if (m_iGDS.m_connectionType != m_startNetType)
                            {
                                m_retryCnt = 0;
                                m_startNetType = m_iGDS.m_connectionType;
                            }
                            m_phase = PHASE.CONNECT_WAIT;
                        }
                        break;

                    case PHASE.CONNECT_WAIT:
                        if (m_ac.isError())
                        {
                            if (m_ac.ConnectState == AutoConnect.CONNECT_STATE.RPGK_AUTH_ACCOUNT_ERROR)
                            {
                                m_phase = PHASE.ACCOUNT_ERROR;
                            }
                            else
                            {
                                Utilwl3d.log(Logger.WARN, "ModeExecAutoConnect[" + m_from + "]: isError retry=" + m_retryCnt + " ConnectState=" + m_ac.ConnectState);
                                // The test reads the old value. Failures seen at counts 0 and 1
                                // retry, and the one at count 2 becomes CONNECT_ERROR, so fail,
                                // wait, fail, wait, fail ends in error. During maintenance the
                                // first failure ends in error.
                                if (m_retryCnt++ < 2 && !m_ac.isMaintenance())
                                {
                                    // For a no-game-server error, the next attempt is first
                                    // pointed at a live server id.
                                    if (m_ac.isNoGsError())
                                    {
                                        m_ac.useAliveGsId();
                                    }
                                    m_reconnectStartTime = JavaSystem.currentTimeMillisStatic();
                                    m_phase = PHASE.RECONNECT_WAIT;
                                }
                                else
                                {
                                    m_phase = PHASE.CONNECT_ERROR;
                                    // That redirect is cleared once retries run out, so a later
                                    // connect starts without it.
                                    m_ac.clearUseAliveGsId();
                                }
                            }
                        }
                        else if (m_ac.isConnected())
                        {
                            m_phase = PHASE.CONNECTED;
                        }
                        else if (m_ac.ConnectPhase == AutoConnect.CONNECT_PHASE.IDLE)
                        {
                            Utilwl3d.log(Logger.WARN, "ModeExecAutoConnect[" + m_from + "]: !isConnecting retry=" + m_retryCnt);
                            if (m_retryCnt++ < 2)
                            {
                                m_reconnectStartTime = JavaSystem.currentTimeMillisStatic();
                                m_phase = PHASE.RECONNECT_WAIT;
                            }
                            else
                            {
                                m_phase = PHASE.CONNECT_ERROR;
                            }
                        }
                        break;
                    // The end phases do nothing; callers read isError or the mode and detach the
                    // job themselves.
                    case PHASE.CONNECTED:
                        break;
                    case PHASE.CONNECT_ERROR:
                        break;
                    case PHASE.ACCOUNT_ERROR:
                        break;
                }
                return true;
            }
        }
    }
}

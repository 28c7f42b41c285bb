/*
 * Keeps six client-side item lists in step with the server by parsing two binary notifications: a
 * list dump and a stream of incremental operations. recvMessage routes each notification to its
 * parser, which picks the target SyncItemDataList by a list-type byte, checks that the session id
 * matches and that the send count is exactly one past the last accepted one, then opens an edit
 * and applies records through opAll, opParts or a delete. Each record is a chain of typed, tagged
 * fields that modifyItem writes into an ItemDataSet, and skipData steps over tags it cannot apply.
 * On success the send count is stored and observers get an update; on a mismatch the edit is
 * closed with endEdit(true) and observers are told to reload. cleanup must run first, because it
 * creates the lists that the other entry points use without null checks.
 */
using System;
using observer;
using observer.NET;
using observer.NET.ItemCashShop;
using util;
using belmelin;
using wrap;

namespace misaRex
{
    /// <summary>
    /// Receives SV_SYNC_ITEMDATA_LIST_NOTIFY and SV_SYNC_ITEMDATA_OPERATION_NOTIFY, owns one
    /// SyncItemDataList per ItemListType, and fans the outcome out to ISyncItemManagerObserver
    /// instances as update, reload or detail-load callbacks.
    /// </summary>
    public class SyncItemManager : PROTOCOL_ID, IRecvMessageObserver
    {
        /// <summary>
        /// Values match the list-type byte read with readInt8 from both notifications;
        /// getSyncItemDataList maps each value to its list, and any other byte makes the parser log
        /// and drop the message.
        /// </summary>
        public enum ItemListType
        {
            ITEM_LIST_ITEMBOX = 1,
            ITEM_LIST_STORAGEBOX = 2,
            ITEM_LIST_DELIVERYBOX = 3,
            ITEM_LIST_SHAREDSTORAGEBOX = 4,
            ITEM_LIST_STORAGEBOXFORDRESSUP = 5,
            ITEM_LIST_STORAGEBOXDRESSUPLINK = 6,

        };

        /// <summary>
        /// One-byte tag that precedes every field inside an ALL or partial operation. modifyItem
        /// decides how many bytes to read from the tag alone; a tag it has no case for is stepped
        /// over by skipData using the DataType byte that came just before it.
        /// </summary>
        private enum DataId
        {
            DTID_NONE = 0,
            DTID_ITEM_SRC_ID = 1,
            DTID_DU_ITEM_SRC_ID = 2,
            DTID_DU_NAME = 3,
            DTID_EQUIP_POINT = 4,
            DTID_EQUIP_POINT_BIT = 5,
            DTID_ATTACH_ID = 6,
            DTID_MODEL_ID = 7,
            DTID_TEX_NO = 8,
            DTID_DURABILITY1 = 9,
            DTID_DURABILITY2 = 10,
            DTID_STACK_MAX = 11,
            DTID_CATEGORY = 12,
            DTID_LIMIT_CLASS_BIT = 13,
            DTID_LIMIT_LEVEL = 14,
            DTID_LIMIT_SEX_BIT = 15,
            DTID_ATK = 16,
            DTID_DEF = 17,
            DTID_SPD = 18,
            DTID_RANK = 19,
            DTID_EFFECT_INFO = 20,
            DTID_USE_TARGET_TYPE = 21,
            DTID_USE_SUBTGT_TYPE = 22,
            DTID_USE_FLAGS = 23,
            DTID_BUFF_LINE_ID = 24,
            DTID_COVER_SKILL_GRP_ID = 25,
            DTID_HEAL_HP = 26,
            DTID_HEAL_MP = 27,
            DTID_COMMENT = 28,
            DTID_SELL_PRICE = 29,
            DTID_BUY_PRICE = 30,
            DTID_WEAPON_TYPE = 31,
            DTID_DU_RANK = 32,
            DTID_REPAIR_BONUS = 33,
            DTID_EXP_PROGRESS = 34,
            DTID_DU_FLAGS = 35,
            DTID_ELEMENTAL_POWER = 36,
            DTID_ICON_NO = 37,
            DTID_ITEM_COUNT = 38,
            DTID_ITEM_NAME = 39,
            DTID_OLD_FLAGS = 40,
            DTID_LIMIT_LEVEL2 = 41,
            DTID_TIMESTAMP = 42,
            DTID_STACK_CNT = 43,
            DTID_CRC = 44,
            DTID_EQUIP_FLAGS = 45,
            DTID_DURABILITY_MAX1 = 46,
            DTID_DURABILITY_MAX2 = 47,
            DTID_WEAPON_TYPE2 = 48,
            DTID_BROKEN_RATE = 49,
            DTID_USE_TARGET_RANGE = 50,
            DTID_RARE_ID = 51,
            DTID_REINFORCE_LV = 52,
            DTID_REINFORCE_EXP = 53,
            DTID_REINFORCE_EXP_DISP = 54,
            DTID_REINFORCE_EXP_NEXT = 55,
            DTID_REINFORCE_EXP_MAX = 56,
            DTID_LIMIT_BREAK_LV = 57,
            DTID_LIMIT_BREAK_SUCCESS_RATE = 58,
            DTID_POTENTIAL_INFO = 59,
            DTID_REINFORCE_BONUS = 60,
            DTID_POTENTIAL_EXPOSITION = 61,
            DTID_GUARD = 62,
            DTID_BASE_WEAPON_TYPE = 63,
            DTID_LOCK_STATE = 64,
            DTID_SORT_IDX = 65,
            DTID_PAY_ITEM_ID = 66,
            DTID_MODEL_ID_MALE = 67,          // 男性モデルID
            DTID_MODEL_ID_FEMALE = 68,        // 女性モデルID
            DTID_EQUIPED_CLASS_BIT = 69,      // 一度装備されたかどうかのクラスビット
            DTID_DRESSUP_REINFORCE_LV = 70,
            DTID_DRESSUP_REINFORCE_EXP = 71,
            DTID_DRESSUP_REINFORCE_EXP_DISP = 72,
            DTID_DRESSUP_REINFORCE_EXP_NEXT = 73,
            DTID_DRESSUP_REINFORCE_EXP_MAX = 74,
            DTID_DRESSUP_RANK = 75,
            DTID_SPECIAL_SKILL_ID = 76,
            DTID_SPECIAL_SKILL_NAME = 77,
            DTID_DRESSUP_DISP_EFFECT_PARAM = 78,
            DTID_DRESSUP_LINK_MAIN_EQUIP_INFO = 79,
            DTID_DRESSUP_LINK_SUB_EQUIP_INFO = 80,
            DTID_EQUIP_TYPE = 81,
            DTID_NEW_BADGE_FLAG = 82,          // 新規獲得装備フラグ
        };

        /// <summary>
        /// Wire encoding of a field value, sent before each DataId. The value is read with a width
        /// fixed by the DataId, and this encoding only matters when the field is skipped, where it
        /// gives the number of bytes to step over.
        /// </summary>
        private enum DataType
        {
            TERM = 0,   // 終端
            BE1 = 1,   // BEnUint8 : 1バイトデータ
            BE2 = 2,   // BEnUint16: 2バイトデータ
            BE3 = 3,   // BEnUint24: 3バイトデータ
            BE4 = 4,   // BEnUint32: 4バイトデータ
            ST8 = 5,   // BEnUint8_SJIS: 最大 U8 サイズ文字列 (0終端)
            ST16 = 6,   // BEnUint16_SJIS: 最大U16サイズ文字列 (0終端)
            ST24 = 7,   // BEnUint24_SJIS: 最大U24サイズ文字列 (0終端)
            ST32 = 8,   // BEnUint32_SJIS: 最大U32サイズ文字列 (0終端)
            BN8 = 9,   // バイナリ (BEnUint8)
            BN16 = 10,  // バイナリ (BEnUint16)
            BN24 = 11,  // バイナリ (BEnUint24)
            BN32 = 12,  // バイナリ (BEnUint32)
            MD5 = 13,   // MD5カード
        };

        /// <summary>
        /// First byte of every operation record; a zero byte ends the stream in all three parsers,
        /// and a record's 64-bit syncDataId follows this byte except for OP_TYPE_CHECK_CRC and
        /// OP_TYPE_CLEAR_LIST.
        /// </summary>
        private enum OperationType
        {
            OP_TYPE_END = 0,   // 終端
            OP_TYPE_ALL = 1,   // 全情報
            OP_TYPE_DEL = 2,   // 削除 (キーのみ)
            OP_TYPE_COUNT = 3,   // 個数更新 (Item v1)
            OP_TYPE_DURABILITY = 4,   // 耐久度更新 (Item v1)
            OP_TYPE_DURABILITY_WITH_NAME = 5,   // 耐久度更新(+nameString) (Item v2)
            OP_TYPE_SORT = 6,   // ソート
            OP_TYPE_CLEAR_LIST = 7,   // リスト消去
            OP_TYPE_EQUIP = 8,   // 装備/装備解除 (Item v1)
            OP_TYPE_EQUIP_STATUS = 9,   // 装備フラグ更新など
            OP_TYPE_CHANGE_ID = 10,  // 新規IDへ変更
            OP_TYPE_CHECK_CRC = 11,  // CRCチェック (リスト全てチェック)
            OP_TYPE_NOP = 12,  // なにもしない
            OP_TYPE_REINFORCE = 13,  // 強化更新 (Item v3)
            OP_TYPE_REINFORCE_WITH_NAME = 14,  // 強化更新(+nameString) (Item v4)
            OP_TYPE_LIMIT_BREAK = 15,  // 限界突破更新 (Item v1の順番)
            OP_TYPE_LOCK_STATE = 16,  // ロック状態 (Item v1の順番)
            OP_TYPE_DRESSUP_REINFORCE = 17,  // ドレスアップ強化
            OP_TYPE_DRESSUP_REINFORCE_WITH_NAME = 18,	// ドレスアップ強化名変更
            OP_TYPE_DRESSUP_LINK_MAIN_EQUIP_INFO = 19,	// ドレスアップリンク情報紐付け
            OP_TYPE_DRESSUP_LINK_SUB_EQUIP_INFO = 20,	// ドレスアップリンク情報解除
            OP_TYPE_NEW_BADGE_FLAG = 21,   // NewBadge
        };

        /// <summary>
        /// Bits of the attribute byte that opens an ALL record in opAll; only HEADER and DETAIL are
        /// tested in this class.
        /// </summary>
        private enum Mask
        {
            HEADER = (1 << 0),
            DETAIL = (1 << 1),
            GACHA_INFO = (1 << 2),
        };


        /// <summary>
        /// Holds ISyncItemManagerObserver entries, kept free of duplicates by addObserver and
        /// walked in insertion order by the three observerOn methods.
        /// </summary>
        private wrap.Vector m_obsList = new wrap.Vector();
        /// <summary>
        /// Set in cleanup from the InstanceManager singleton rather than in the constructor, so
        /// these stay null until cleanup has run.
        /// </summary>
        private InstanceManager m_im;
        private GameDataSet m_iGDS;
        private SendMessage m_sm;
        // 依存関係：GameDataSet,SendMessage


        private SyncItemDataList m_syncItemListDeliveryBox;
        /// <summary>
        /// The six lists are created or emptied together in cleanup and returned by
        /// getSyncItemDataList; startCharacterCleanUp and cleanupGameMain call clearList on all six
        /// without null checks.
        /// </summary>
        private SyncItemDataList m_syncItemListStorageBox;
        private SyncItemDataList m_syncItemListItemBox;
        private SyncItemDataList m_syncItemListSharedStorageBox;
        private SyncItemDataList m_syncItemListStorageBoxForDressUp;
        private SyncItemDataList m_syncItemListStorageBoxDressUpLink;


        // 初期化処理

        public SyncItemManager()
        {
        }

        // 初期化：通信受信オブザーバの登録
        public void registerRecvMessage(RecvMessage rm)
        {
            // Both protocols are registered for the MAIN game mode under the same observer name,
            // so one instance serves list dumps and operation streams alike.
            GameDataSet.GAMEMODE gmm = GameDataSet.GAMEMODE.MAIN;
            rm.addRecvProcMap(SV_SYNC_ITEMDATA_LIST_NOTIFY, this, gmm, "SyncItemManager");
            rm.addRecvProcMap(SV_SYNC_ITEMDATA_OPERATION_NOTIFY, this, gmm, "SyncItemManager");
        }


        // RecvMessageObserverメッセージの受信処理
        public void recvMessage(int protocolType, BinaryAdapter binAdp)
        {
            // Each parser runs inside its own try so a malformed or truncated packet is only
            // logged at level 4 and does not escape into the receive loop; whatever the parser
            // changed before the exception is left as it was.
            switch (protocolType)
            {
                case SV_SYNC_ITEMDATA_LIST_NOTIFY:
                    {
                        try
                        {
                            recvSyncItemDataListNotify(binAdp);
                        }
                        catch (System.Exception e)
                        {
                            Utilwl3d.log(4, "SV_SYNC_ITEMDATA_LIST_NOTIFY: exception=" + e);
                        }
                    }
                    break;

                case SV_SYNC_ITEMDATA_OPERATION_NOTIFY:
                    {
                        try
                        {
                            recvSyncItemDataOperationNotify(binAdp);
                        }
                        catch (System.Exception e)
                        {
                            Utilwl3d.log(4, "SV_SYNC_ITEMDATA_OPERATION_NOTIFY: exception=" + e);
                        }
                    }
                    break;

                default:
                    {
                        // Protocol ids are logged in hex to match how the SV_ constants are
                        // usually compared.
                        Utilwl3d.log(4, "SyncItemManager unknown protocolId=" + Integer.toHexString(protocolType));
                    }
                    break;
            }
        }

        // RecvMessageObserverメッセージの受信処理(内部使用専用)
        public void recvMessage(int protocolType, byte[] data, int dataLength)
        {
        }


        /// <summary>
        /// Request errors for these protocols need no action here, because recovery happens through
        /// the reload notification when the next message fails its sequence check.
        /// </summary>
        public void recvError(int protocolType, long requestId)
        {
        }


        /// <summary>
        /// Resource downloads are not handled by this observer, so false is returned for every
        /// resource id.
        /// </summary>
        public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
        {
            return false;
        }



        public void cleanup()
        {
            // Fetches the shared instances first, then creates any list that does not exist yet or
            // empties one that does, so calling cleanup again keeps the same list objects that
            // observers may already hold.
            m_im = InstanceManager.getInstance();
            m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
            m_sm = (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);

            // Each list is built with its own ItemListType so it can report which container it is;
            // the six blocks repeat the same create-or-clear rule.
            if (m_syncItemListDeliveryBox == null)
                m_syncItemListDeliveryBox = new SyncItemDataList(ItemListType.ITEM_LIST_DELIVERYBOX);
            else
                m_syncItemListDeliveryBox.clearList();

            if (m_syncItemListStorageBoxForDressUp == null)
                m_syncItemListStorageBoxForDressUp = new SyncItemDataList(ItemListType.ITEM_LIST_STORAGEBOXFORDRESSUP);
            else
                m_syncItemListStorageBoxForDressUp.clearList();

            if (m_syncItemListSharedStorageBox == null)
                m_syncItemListSharedStorageBox = new SyncItemDataList(ItemListType.ITEM_LIST_SHAREDSTORAGEBOX);
            else
                m_syncItemListSharedStorageBox.clearList();

            if (m_syncItemListStorageBox == null)
                m_syncItemListStorageBox = new SyncItemDataList(ItemListType.ITEM_LIST_STORAGEBOX);
            else
                m_syncItemListStorageBox.clearList();

            if (m_syncItemListItemBox == null)
                m_syncItemListItemBox = new SyncItemDataList(ItemListType.ITEM_LIST_ITEMBOX);
            else
                m_syncItemListItemBox.clearList();

            if (m_syncItemListStorageBoxDressUpLink == null)
                m_syncItemListStorageBoxDressUpLink = new SyncItemDataList(ItemListType.ITEM_LIST_STORAGEBOXDRESSUPLINK);
            else
                m_syncItemListStorageBoxDressUpLink.clearList();
        }


        // キャラクターの操作を開始するときのリセット処理
        public void startCharacterCleanUp()
        {
            // Empties all six lists when a character is taken over; this throws if cleanup has not
            // created the lists yet.
            m_syncItemListDeliveryBox.clearList();
            m_syncItemListStorageBoxForDressUp.clearList();
            m_syncItemListSharedStorageBox.clearList();
            m_syncItemListStorageBox.clearList();
            m_syncItemListItemBox.clearList();
            m_syncItemListStorageBoxDressUpLink.clearList();
        }


        // メインに遷移した時の片付け
        public void cleanupGameMain()
        {
            // Does the same clearing as startCharacterCleanUp when moving to the main game, so
            // stale containers from the previous scene never reach the new one.
            m_syncItemListDeliveryBox.clearList();
            m_syncItemListStorageBoxForDressUp.clearList();
            m_syncItemListSharedStorageBox.clearList();
            m_syncItemListStorageBox.clearList();
            m_syncItemListItemBox.clearList();
            m_syncItemListStorageBoxDressUpLink.clearList();
        }


        // パブリックメソッド：アイテムリストの取得 itemListTypeはItemListType
        // 実体を返します。ポインタではありません。
        public SyncItemDataList getSyncItemDataList(ItemListType itemListType)
        {
            // Returns the stored list object itself, so anything a caller changes on it changes
            // the synchronised list, and the parsers always work on the same instance that
            // observers read.
            switch (itemListType)
            {
                case ItemListType.ITEM_LIST_DELIVERYBOX:
                    return m_syncItemListDeliveryBox;

                case ItemListType.ITEM_LIST_STORAGEBOXFORDRESSUP:
                    return m_syncItemListStorageBoxForDressUp;

                case ItemListType.ITEM_LIST_SHAREDSTORAGEBOX:
                    return m_syncItemListSharedStorageBox;

                case ItemListType.ITEM_LIST_STORAGEBOX:
                    return m_syncItemListStorageBox;

                case ItemListType.ITEM_LIST_ITEMBOX:
                    return m_syncItemListItemBox;

                case ItemListType.ITEM_LIST_STORAGEBOXDRESSUPLINK:
                    return m_syncItemListStorageBoxDressUpLink;

                // An unknown type byte from the wire lands here; callers treat null as a signal to
                // drop the whole message.
                default:
                    Utilwl3d.log(4, "getSyncItemDataList: unknown itemListType=" + itemListType);
                    return null;
            }
        }


        // アイテム取得情報のオブザーバを登録します
        public void addObserver(ISyncItemManagerObserver obs)
        {
            // Compares by reference, so registering the same observer twice leaves a single entry
            // and it is notified once per event.
            for (int i = 0; i < m_obsList.size(); ++i)
            {
                ISyncItemManagerObserver v = (ISyncItemManagerObserver)m_obsList.elementAt(i);
                if (v == obs) return;
            }

            m_obsList.addElement(obs);
        }




        // アイテムリストの通知の受信処理
        private void recvSyncItemDataListNotify(BinaryAdapter binAdp)
        {
            // Total byte count is taken before any read only so the log lines can report the
            // received size.
            int binSize = binAdp.leftSize();
            /*UInt8 hdrSize = */
            binAdp.readInt32();



            // Header layout after the discarded size word: list type (1 byte), request number,
            // session id, send count, an ignored 32-bit word, then maximum item count, item count,
            // operation start and end (3 bytes each) and a 32-bit checksum.
            ItemListType itemListType = (ItemListType)binAdp.readInt8();
            int reqNo = binAdp.readInt32();	// リクエスト元の送信番号
            int syncSessionId = binAdp.readInt32();
            int sendCount = binAdp.readInt32();
            binAdp.readInt32();
            // maxItemNum and itemNum are stored on the list only after a successful parse; crc is
            // read to keep the stream aligned but not compared in this path.
            int maxItemNum = binAdp.readInt24();
            int itemNum = binAdp.readInt24();
            int opStart = binAdp.readInt24();
            int opEnd = binAdp.readInt24();
            int crc = binAdp.readInt32();

            // The number of operation records expected in this message; for opStart=1 and opEnd=11
            // the loop handles at most 10 records.
            int opNum = opEnd - opStart;
            // Starts equal to opNum and is reduced for every CLEAR_LIST and DEL, so at the end it
            // should equal the number of ALL records; with 10 records made of 1 clear and 9 ALL it
            // ends at 9, matching recvAllNum.
            int opItemNum = opNum;



            // アイテムリストの取得
            SyncItemDataList itemList = getSyncItemDataList(itemListType);
            // If beginEdit refuses, the message is dropped without touching the list or the
            // sequence counters.
            if (itemList == null)
                return;


            // 編集開始
            if (itemList.beginEdit() == false)
                return;

            // Counts every handled record (clear, delete or ALL) and caps the loop at opNum even
            // if bytes remain.
            int i = 0;	// recvNum+#(OP_TYPE_ALL)+#(OP_TYPE_CLEAR_LIST)

            // Becomes true once this message has emptied the list; it is then passed to opAll as
            // addMode, so ALL records that carry a header are appended instead of replacing an
            // entry.
            bool clrProcessed = false;
            int recvAllNum = 0;

            bool isReload = false;


            // Stops on exhausted data, on opNum records handled, on a zero terminator or on a
            // sequence mismatch.
            while (binAdp.leftSize() > 0 && i < opNum)
            {
                OperationType opType = (OperationType)binAdp.readInt8();

                if (opType == OperationType.OP_TYPE_CLEAR_LIST)
                {
                    // Clearing ends the running edit, so a new edit is opened at once and the
                    // session id from this header is adopted, making the later checks in this same
                    // message pass.
                    itemList.clearList();

                    // 編集開始
                    itemList.beginEdit();

                    // シーケンス情報の設定
                    itemList.setSyncSessionId(syncSessionId);
                    // Storing sendCount minus one makes the check prevRecvSendCnt + 1 == sendCount
                    // succeed for the remaining records; with sendCount 5 the stored value is 4.
                    itemList.setPrevRecvSendCnt(sendCount - 1);

                    clrProcessed = true;	// 存TYPE_DELをチェックしないように。
                    ++i;
                    --opItemNum;


                    continue;
                }
                else if (opType == 0)
                {
                    // A zero operation byte ends the record list early; the count comparison after
                    // the loop still decides success.
                    break;	// 終端
                }


                // シーケンス番号のチェック
                if (itemList.getSyncSessionId() != syncSessionId)
                {
                    Utilwl3d.log(4, "recvSyncItemDataListNotify[" + itemList.getSyncSessionId() + ", " + itemList.getPrevRecvSendCnt() + "]: " +
                        "recvSize=" + binSize + " itemListType=" + itemListType + " different syncSessionId=" + syncSessionId +
                        " listSyncSessionId=" + itemList.getSyncSessionId());
                    // A session id other than the list's means the list was built from a different
                    // sync session; only a CLEAR_LIST earlier in the message adopts a new session,
                    // so a dump without it is rejected and a reload is requested.
                    isReload = true;
                    break;
                }
                // Sequence rule: the message must carry the send count right after the last
                // accepted one; with prevRecvSendCnt 7 only sendCount 8 is accepted, and any gap
                // or repeat forces a reload.
                if (itemList.getPrevRecvSendCnt() + 1 != sendCount)
                {
                    Utilwl3d.log(4, "recvSyncItemDataListNotify[" + itemList.getSyncSessionId() + ", " + itemList.getPrevRecvSendCnt() + "]: " +
                           "recvSize=" + binSize + " itemListType=" + itemListType + " different sendCount=" + sendCount +
                            " prevRecvSendCnt=" + itemList.getPrevRecvSendCnt());
                    isReload = true;
                    break;
                }

                // The id arrives as two 32-bit words, high then low. The low word is cast to uint
                // so its sign is not extended before the OR; high 1 and low -1 give 0x1FFFFFFFF,
                // whereas a sign-extended -1 would make the whole id -1.
                long syncDataId = (long)binAdp.readInt32() << 32;
                syncDataId |= (uint)binAdp.readInt32();


                // Only DEL and ALL are applied in a list notification; no case here advances the
                // counters for other operation types.
                switch (opType)
                {
                    case OperationType.OP_TYPE_DEL:
                        // A DEL counts as a handled record but is taken out of opItemNum, since it
                        // carries no item data to match against recvAllNum.
                        itemList.delItem(syncDataId);
                        ++i;
                        --opItemNum;
                        break;


                    case OperationType.OP_TYPE_ALL:
                        {
                            // opAll consumes the whole record, including its tagged fields, so the
                            // next byte read here is the next operation type.
                            opAll(itemListType, itemList, syncDataId, binAdp, clrProcessed);
                            ++recvAllNum;
                            ++i;
                        }
                        break;
                }
            }


            // On a session or sequence mismatch the edit is closed with endEdit(true), observers
            // are told to reload, and neither the send count nor the item totals are stored.
            if (isReload)
            {
                itemList.endEdit(true);
                // アイテムリストの内容が変更されたので、全体の再描画を起こす
                observerOnReload(itemListType);
                return;
            }
            else
            {
                // Every record that was not a clear or a delete must have been an ALL record; a
                // mismatch means the dump was short or malformed, so the edit is closed with
                // endEdit(true) and, unlike the reload path, observers are not notified.
                if (opItemNum != recvAllNum)
                {
                    Utilwl3d.log(4, "recvSyncItemDataListNotify[" + itemList.getSyncSessionId() + ", " + itemList.getPrevRecvSendCnt() + "]: " +
                                   "recvSize=" + binSize + " itemListType=" + itemListType + " itemCnt different! itemCnt=" + recvAllNum + " opItemNum=" + opItemNum +
                                    " itemListNum=" + itemNum);
                    // Returning here also skips storing sendCount, so the next message for this
                    // list will fail the sequence check and lead to a reload.
                    itemList.endEdit(true);
                    return;
                }

                // 編集終了
                itemList.endEdit(false);


                // 最大数、アイテム数の更新
                itemList.setItemListMaxNum(maxItemNum);
                // Item totals come from the header and are set only after the edit is closed with
                // endEdit(false).
                itemList.setItemListAllNum(itemNum);


                // When opEnd is one past itemNum the dump covered every item, so the number of
                // entries actually held should equal the header's count; only the logging below
                // reacts to a difference.
                if (opEnd - 1 == itemNum)
                {
                    if (itemList.getItemListNum() != itemList.getItemListAllNum())
                    {
                        Utilwl3d.log(4, "recvSyncItemDataListNotify[" + itemList.getSyncSessionId() + ", " + itemList.getPrevRecvSendCnt() + "]: " +
                                        "recvSize=" + binSize + " itemListType=" + itemListType + " itemListNum different! itemListNum=" + itemList.getItemListAllNum() +
                                        " listNum=" + itemList.getItemListNum());
                        // ここに来たらエラー。だってopEnd==itemListAllNum+1だったらすべてのアイテム情報が送られているはずなのにitemListNumは不一致なのはおかしい。
                    }
                    else
                    {
                        // 概ね成功だから何かしないといけないわけじゃない。
                    }
                }
                else
                {
                    // サーバ側で全部一気にアイテム情報を送っているつもりで組んでいるので、
                    // こちらには来ない。
                    // 来るかもしれないのでエラーにはしておかない
                }
            }


            // 最終シーケンス番号の更新
            itemList.setPrevRecvSendCnt(sendCount);

            // 取得済みを通知
            observerOnUpdate(itemListType, reqNo);
            // The id replacement map is emptied only after observers have been notified, so they
            // can still map old ids to new ones during onSyncItemListUpdate.
            itemList.clearReplaceSyncDataIdMap();


        }

        // アイテムリストの操作情報の受信処理
        private void recvSyncItemDataOperationNotify(BinaryAdapter binAdp)
        {
            // Captured before reading, for the log lines only.
            int binSize = binAdp.leftSize();

            /*UInt8 hdrSize = */
            binAdp.readInt32();

            // Header layout: discarded size word, list type (1 byte), request number, session id,
            // send count and a 32-bit maximum item count that this path does not store.
            ItemListType itemListType = (ItemListType)binAdp.readInt8();
            int opReqNo = binAdp.readInt32();
            int syncSessionId = binAdp.readInt32();
            int sendCount = binAdp.readInt32();
            int maxItemNum = binAdp.readInt32();



            // アイテムリストの取得
            SyncItemDataList itemList = getSyncItemDataList(itemListType);
            if (itemList == null)
                return;


            // Unlike the list notification, the sequence is checked once per message before any
            // edit starts, because an operation stream has no CLEAR_LIST to re-base the session.
            bool isReload = false;

            // シーケンス番号のチェック
            if (itemList.getSyncSessionId() != syncSessionId)
            {
                Utilwl3d.log(4, "recvSyncItemDataOperationNotify: different syncSessionId=" + syncSessionId + " listSyncSessionId=" + itemList.getSyncSessionId() + " itemListType=" + itemListType);
                isReload = true;
            }
            else if (itemList.getPrevRecvSendCnt() + 1 != sendCount)
            {	// 送受信番号がずれていたので、リロードさせる
                Utilwl3d.log(4, "recvSyncItemDataOperationNotify: different sendCount=" + sendCount + " prevRecvSendCnt=" + itemList.getPrevRecvSendCnt() + " itemListType=" + itemListType);
                isReload = true;
            }

            // No edit has been opened yet, so only observers are notified; the list keeps its
            // contents and counters until a new dump arrives.
            if (isReload)
            {
                // 新規読み込みにしたので、だめです。
                observerOnReload(itemListType);
                return;
            }



            // 編集開始
            if (itemList.beginEdit() == false)
                return;

            // Never set to true in this method, so every ALL record here goes through setItem
            // unless opAll itself decides otherwise.
            bool addModeFirstOne = false;


            // 操作の取得
            while (binAdp.leftSize() > 0 && !isReload)
            {
                OperationType opType = (OperationType)binAdp.readInt8();
                if (opType == 0)
                {
                    break;	// 終端
                }
                else if (opType == OperationType.OP_TYPE_CHECK_CRC)
                {
                    // A checksum operation has no syncDataId; it carries its own header size, the
                    // expected number of entries and a checksum over the whole list as it stands
                    // in the edit.
                    int opHdrSize = binAdp.readInt32();
                    int checkDataNum = binAdp.readInt32();
                    int allCrc = binAdp.readInt32();
                    int opSize = 8; // itemListType(4バイト)+SyncItem列数(4バイト)

                    // The header size includes the two 4-byte values already read after it, so
                    // only the surplus is skipped; a size of 12 skips 4 bytes, and a size of 8 or
                    // less skips nothing.
                    opHdrSize -= opSize;
                    if (opHdrSize > 0)
                        binAdp.skipData(opHdrSize, "OperationType.OP_TYPE_CHECK_CRC: itemListType=" + itemListType);

                    // The entry count is compared before the checksum, and either mismatch ends
                    // the loop with a reload, so no later operation in the message is applied.
                    if (itemList.getEditItemListNum() != checkDataNum)
                    {
                        Utilwl3d.log(4, "recvSyncItemDataListNotify: CHECK_CRC dataNum different! checkDataNum=" + checkDataNum + " editListDataNum=" + itemList.getEditItemListNum() + " itemListType=" + itemListType);
                        isReload = true;
                        break;
                    }

                    // The checksum is computed over the list as edited so far, so any earlier
                    // operation in this message that was applied differently from the server shows
                    // up here.
                    int calcAllCrc = itemList.calcAllCrc();
                    if (calcAllCrc != allCrc)
                    {
                        Utilwl3d.log(4, "recvSyncItemDataListNotify: CHECK_CRC allCrc different! checkAllCrc=" + allCrc + " listAllCrc=" + calcAllCrc + " itemListType=" + itemListType);
                        isReload = true;
                        break;
                    }

                    // CRCが一致したら、編集状態のアイテムリストの全体のアイテム数をアイテム数として設定
                    itemList.setItemListAllNum(checkDataNum);
                    // The checksum operation has no syncDataId to read, so the loop goes straight
                    // to the next operation byte.
                    continue;
                }


                // Same high/low assembly as in the list notification, with the low word cast to
                // uint to avoid sign extension.
                long syncDataId = (long)binAdp.readInt32() << 32;
                syncDataId |= (uint)binAdp.readInt32();


                switch (opType)
                {
                    // Unknown operation types are logged and their tagged fields stepped over by
                    // opSkip, so newer server operations do not break the rest of the stream.
                    default:
                        {	// opHdrSizeに応じてスキップする
                            Utilwl3d.log(3, "[OP_TYPE_UKNOWN(" + opType + ")][" + itemList.getSyncSessionId() + ", " + itemList.getPrevRecvSendCnt() + "]" +
                                            "syncDataId=" + syncDataId + " itemListType=" + itemListType);
                            opSkip(itemListType, itemList, syncDataId, binAdp, opType);
                        }
                        break;

                    case OperationType.OP_TYPE_DEL:
                        {
                            // A delete of an id that is not present is only logged; the stream
                            // continues and the message can still succeed.
                            if (itemList.delItem(syncDataId) == false)
                            {
                                Utilwl3d.log(4, "[OP_TYPE_DEL][" + itemList.getSyncSessionId() + ", " + itemList.getPrevRecvSendCnt() + "]syncDataId=" + syncDataId + " not found SyncItem. itemListType=" + itemListType);
                            }
                        }
                        break;

                    case OperationType.OP_TYPE_ALL:
                        {
                            // With addModeFirstOne false, records with a header replace entries
                            // through setItem, and records without one update the existing entry
                            // found by id.
                            opAll(itemListType, itemList, syncDataId, binAdp, addModeFirstOne);
                        }
                        break;

                    // All of these carry the same body: tagged fields for an existing item, so one
                    // handler applies them and the operation type is only used in logs.
                    case OperationType.OP_TYPE_COUNT:       // 個数更新 (Item v1)
                    case OperationType.OP_TYPE_DURABILITY: // 耐久度更新 (Item v1)
                    case OperationType.OP_TYPE_DURABILITY_WITH_NAME:
                    case OperationType.OP_TYPE_EQUIP:       // 装備/装備解除 (Item v1)
                    case OperationType.OP_TYPE_EQUIP_STATUS: // 装備フラグ更新など
                    case OperationType.OP_TYPE_REINFORCE:
                    case OperationType.OP_TYPE_REINFORCE_WITH_NAME:
                    case OperationType.OP_TYPE_LIMIT_BREAK:
                    case OperationType.OP_TYPE_LOCK_STATE:
                    case OperationType.OP_TYPE_DRESSUP_REINFORCE:
                    case OperationType.OP_TYPE_DRESSUP_REINFORCE_WITH_NAME:
                    case OperationType.OP_TYPE_DRESSUP_LINK_MAIN_EQUIP_INFO:
                    case OperationType.OP_TYPE_DRESSUP_LINK_SUB_EQUIP_INFO:
                    case OperationType.OP_TYPE_NEW_BADGE_FLAG:
                        {
                            opParts(itemListType, itemList, syncDataId, binAdp, opType);
                        }
                        break;

                    case OperationType.OP_TYPE_CHANGE_ID:    // 新規IDへ変更
                        {
                            // The new id follows the old one in the same high/low layout, before
                            // the tagged fields.
                            long newSyncDataId = (long)binAdp.readInt32() << 32;
                            newSyncDataId |= (uint)binAdp.readInt32();

                            // 置き換えIDMapに置き換え情報を格納
                            itemList.addReplaceSyncDataId(syncDataId, newSyncDataId);

                            // 強化完了後、置き換えIDを比較対象にしている関係で、SyncDataIdを置き換える
                            SyncItemDataSet syncItemDataSet = itemList.getSyncItemDataSetFromSyncDataId(syncDataId);
                            if (syncItemDataSet != null)
                            {
                                // The entry's sync id and the item's lItemId both move to the new
                                // id so later lookups by the new id find it; the old-to-new pair
                                // stays in the replacement map until the message is finished.
                                syncItemDataSet.setSyncDataId(newSyncDataId);
                                syncItemDataSet.getItemDataSet().lItemId = newSyncDataId;
                                // 預かり所の場合
                                if (itemListType == ItemListType.ITEM_LIST_DELIVERYBOX)
                                {
                                    // For the delivery box the pay index is also derived from the
                                    // low 32 bits of the new id, the same way opAll sets it for
                                    // delivery box items.
                                    syncItemDataSet.getItemDataSet().nPayIndex = (int)(syncItemDataSet.getSyncDataId());
                                }
                            }
                            else
                            {
                                Utilwl3d.log(4,
                                    "[OP_TYPE_CHANGE_ID][" + itemList.getSyncSessionId() + ", " + itemList.getPrevRecvSendCnt() + "]" +
                                            "not found SyncItem syncDataId=" + syncDataId);
                                // A missing entry means the client and server lists have diverged,
                                // so the whole message ends in a reload.
                                isReload = true;
                                break;
                            }

                            // Remaining fields are applied to the entry under its new id, which is
                            // why the id change above must happen before this call.
                            opParts(itemListType, itemList, newSyncDataId, binAdp, opType);

                        }
                        break;
                }
            }


            // On any failure the edit is closed with endEdit(true) and observers reload; the send
            // count is not advanced, so the next operation message for this list is also rejected
            // until a fresh dump arrives.
            if (isReload)
            {
                // 新規読み込みにしたので、編集状態を終了し、再描画をさせます。
                itemList.endEdit(true);
                observerOnReload(itemListType);
                return;
            }


            // 編集終了
            itemList.endEdit(false);

            // 送受信番号の更新
            itemList.setPrevRecvSendCnt(sendCount);

            // 取得済みを通知
            observerOnUpdate(itemListType, opReqNo);
            // Emptied after observers ran so their update handlers can still resolve ids changed
            // in this message.
            itemList.clearReplaceSyncDataIdMap();
        }


        // アイテムリストの操作情報の解析
        // (ロビー⇔街移動時、非同期で取得したアイテムリストの情報を解析するため)
        // result:データ配列
        public bool analyzeSyncItemDataStream(wrap.Vector result, BinaryAdapter binAdp)
        {
            // Parses a stream into a temporary list that no observer sees, typed as
            // ITEM_LIST_ITEMBOX; the managed lists and sequence counters are not touched.
            SyncItemDataList itemList = new SyncItemDataList(ItemListType.ITEM_LIST_ITEMBOX);

            // 編集開始
            if (itemList.beginEdit() == false)
                return false;


            // 操作の取得
            while (binAdp.leftSize() > 0)
            {
                // Only a zero byte or the end of the data stops parsing; there is no session or
                // send-count check for this stream.
                OperationType opType = (OperationType)binAdp.readInt8();
                if (opType == 0)
                {
                    break;	// 終端
                }

                // Every record here carries a syncDataId, including NOP, so the id is read before
                // dispatch.
                long syncDataId = (long)binAdp.readInt32() << 32;
                syncDataId |= (uint)binAdp.readInt32();

                switch (opType)
                {
                    case OperationType.OP_TYPE_NOP:
                        {
                            // A NOP adds an empty placeholder entry so the positions in result
                            // line up with the server's slots; it later comes out as null.
                            SyncItemDataSet syncItemDataSet = new SyncItemDataSet();
                            itemList.addItem(syncItemDataSet);
                        }
                        break;

                    case OperationType.OP_TYPE_ALL:
                        {
                            // addMode true appends ALL records in stream order, which is what
                            // keeps result ordered like the stream.
                            opAll(ItemListType.ITEM_LIST_ITEMBOX, itemList, syncDataId, binAdp, true);
                        }
                        break;

                    default:
                        {	// 依存しない操作・データは発行する必要がないはず。
                        }
                        break;
                }
            }

            // 編集終了
            itemList.endEdit(false);


            // Output is positional: one element per entry, with null for placeholders or items
            // whose id is 0, so callers can index result like the slot list.
            for (int i = 0; i < itemList.getItemListNum(); i++)
            {
                SyncItemDataSet syncItemDataSet = itemList.getSyncItemDataSet(i);
                // An item id of 0 marks an entry that never received real data, such as a NOP
                // placeholder.
                if (syncItemDataSet == null || syncItemDataSet.getItemDataSet() == null ||
                   syncItemDataSet.getItemDataSet().getItemId() == 0)
                {
                    result.addElement(null);
                    continue;
                }

                result.addElement(syncItemDataSet.getItemDataSet());
            }

            // Returns false only when beginEdit refuses; parsing problems do not change the
            // result.
            return true;
        }



        /// <summary>
        /// reqNo is the request number from the message header, letting an observer match the
        /// update to its own request; loadItemDetail passes 0.
        /// </summary>
        private void observerOnUpdate(ItemListType itemListType, int reqNo)
        {
            // 所持品 (バッグ) が変わったら、画面が読む GameDataSet の所持品一覧を作り直す
            if (itemListType == ItemListType.ITEM_LIST_ITEMBOX)
                m_iGDS.setItemList(m_syncItemListItemBox);

            for (int i = 0; i < m_obsList.size(); ++i)
            {
                ISyncItemManagerObserver v = (ISyncItemManagerObserver)m_obsList.elementAt(i);
                v.onSyncItemListUpdate(itemListType, reqNo);
            }
        }

        /// <summary>
        /// Called on every session, sequence or checksum mismatch so observers can request a full
        /// resend of this list.
        /// </summary>
        private void observerOnReload(ItemListType itemListType)
        {
            // ずれたリストはサーバーに全体を送り直してもらう
            m_sm.clientItemListRequest((int)itemListType);

            for (int i = 0; i < m_obsList.size(); ++i)
            {
                ISyncItemManagerObserver v = (ISyncItemManagerObserver)m_obsList.elementAt(i);
                v.onSyncItemListReload(itemListType);
            }
        }


        /// <summary>
        /// Passes ids whose details must be fetched; this class does not send the request itself
        /// and leaves that to observers.
        /// </summary>
        private void observerOnDetailLoad(ItemListType itemListType, long[] loadIds)
        {
            for (int i = 0; i < m_obsList.size(); ++i)
            {
                ISyncItemManagerObserver v = (ISyncItemManagerObserver)m_obsList.elementAt(i);
                v.onSyncItemListDetailLoad(itemListType, loadIds);
            }
        }


        // 不明な操作のデータを読み飛ばす
        // opType:エラーログ出力時使用
        private bool opSkip(ItemListType itemListType, SyncItemDataList itemList,
            long syncDataId, BinaryAdapter binAdp, OperationType opType)
        {
            // 操作の取得
            while (binAdp.leftSize() > 0)
            {
                // Walks type/tag pairs until a zero type byte or the end of the data, discarding
                // every value, so an unknown operation leaves the stream positioned at the next
                // operation.
                DataType dataType = (DataType)binAdp.readInt8();
                if (dataType == 0)
                {
                    break;	// 終端
                }

                DataId dataId = (DataId)binAdp.readInt8();

                // Passing opType and syncDataId only feeds the log line inside skipData.
                skipData(dataType, binAdp, dataId, opType, itemListType, syncDataId, itemList);
            }

            // Always returns true; callers do not check the result.
            return true;
        }

        // All処理 binAdpの最初から ADDMODE対応(addModeFirstOneの場合は追加)
        private bool opAll(ItemListType itemListType, SyncItemDataList itemList,
            long syncDataId, BinaryAdapter binAdp, bool addMode)
        {
            // The attribute byte decides the record shape: with HEADER set a fixed header precedes
            // the tagged fields, and with DETAIL set the item is marked as carrying full details.
            int attr = binAdp.readInt8();	// nPackageMask

            // まず追加か置き換えを判断し、addModeを修正する
            SyncItemDataSet newItemSet = null;
            // Without a header the record can only patch an existing entry, so the entry is looked
            // up by id and addMode is cleared; if none exists, a fresh record is built below and
            // goes through setItem.
            if ((attr & (int)Mask.HEADER) == 0)
            {
                newItemSet = itemList.getSyncItemDataSetFromSyncDataId(syncDataId);

                // 先頭がないのにaddModeになることは無いはず
                addMode = false;
            }

            // Reached when a header is present, or when the patched id is not in the list; the new
            // ItemDataSet starts with default values.
            if (newItemSet == null)
            {
                newItemSet = new SyncItemDataSet();
                newItemSet.setSyncDataId(syncDataId);
                newItemSet.setItemDataSet(new ItemDataSet());
            }


            ItemDataSet newItem = newItemSet.getItemDataSet();
            // Set on every path, including reused entries, before any tagged field is read.
            newItem.lItemId = syncDataId; // ここで設定しないと、DU装備情報のItemIdが設定できない。そしてItemIdが0だから、同期しなおされてしまう。


            // The loop body ends with an unconditional break, so it runs at most once; it only
            // guards the reads against empty data.
            while (binAdp.leftSize() > 0)
            {
                // ヘッダ設定
                if ((attr & (int)Mask.HEADER) != 0)
                {
                    // Fixed header layout: item count (3 bytes), checksum (4), category (1), slot
                    // type (1), sync flags (4), then a length-prefixed name.
                    int itemNum = binAdp.readInt24();
                    int crc = binAdp.readInt32();
                    int category = binAdp.readInt8();
                    int slotType = binAdp.readInt8();
                    int syncFlags = binAdp.readInt32();
                    wrap.String name = binAdp.readString8();

                    // Stack counts are reset to 1 here and only raised if DTID_STACK_CNT or
                    // DTID_STACK_MAX appear among the tagged fields that follow.
                    newItem.nStackCnt = 1;
                    newItem.nMaxStackCnt = 1;
                    newItem.nItemNum = itemNum;
                    newItem.setName(name);
                    newItem.nCategory = category;
                    newItem.nSlotType = slotType;
                    newItem.nCrc = crc;
                    newItem.nSyncFlags = syncFlags;
                    // Delivery box items take their pay index from the low 32 bits of the sync id
                    // and are flagged so other code can tell them apart from normal items.
                    if (itemListType == ItemListType.ITEM_LIST_DELIVERYBOX)
                    {
                        newItem.nPayIndex = (int)(newItem.getSyncDataId());
                        newItem.bDeliveryBoxFlag = true;
                    }
                }

                // 詳細情報設定
                if ((attr & (int)Mask.DETAIL) != 0)
                {
                    // The flag is only ever set here, never cleared; loadItemDetail uses it to
                    // decide whether a detail request is needed.
                    newItem.bDetailInfo = true;
                }


                // Tagged fields are applied after the header, so a tag such as DTID_ITEM_COUNT or
                // DTID_CATEGORY overrides the header value read above.
                while (binAdp.leftSize() > 0)
                {
                    DataType dataType = (DataType)binAdp.readInt8();
                    if (dataType == 0)
                    {
                        break;	// 終端
                    }

                    DataId dataId = (DataId)binAdp.readInt8();
                    // When modifyItem has no case for the tag, skipData steps over its value using
                    // the type byte; a known tag has already consumed its value and is not
                    // skipped.
                    if (modifyItem(newItemSet.getItemDataSet(), dataId, dataType, binAdp, itemList) == false)
                    {
                        // 操作出来なかった。。。
                        skipData(dataType, binAdp, dataId, OperationType.OP_TYPE_ALL, itemListType, syncDataId, itemList);
                    }
                }


                break;
            }

            // addMode true appends the record; otherwise setItem is given it, including the case
            // where the entry object was reused.
            if (addMode)
                itemList.addItem(newItemSet);
            else
                itemList.setItem(newItemSet);

            // Clears the in-flight detail marker for this id that loadItemDetail sets, so a later
            // loadItemDetail call sees a count of zero and may request again.
            itemList.clearLoadingDetail(syncDataId);

            return true;
        }


        private bool opParts(ItemListType itemListType, SyncItemDataList itemList,
                                                long syncDataId, BinaryAdapter binAdp, OperationType opType)
        {
            SyncItemDataSet syncItemDataSet;

            // A missing entry is logged but the fields are still read and skipped, so the stream
            // stays aligned for the next operation.
            syncItemDataSet = itemList.getSyncItemDataSetFromSyncDataId(syncDataId);
            if (syncItemDataSet == null)
            {
                Utilwl3d.log(4, "[" + opType + "][" + itemList.getSyncSessionId() + ", " + itemList.getPrevRecvSendCnt() + "]" +
				   "syncDataId=" + syncDataId + " not found! itemListType=" + itemListType);
            }

            // 操作の取得
            while (binAdp.leftSize() > 0)
            {
                DataType dataType = (DataType)binAdp.readInt8();
                if (dataType == 0)
                {
                    break;	// 終端
                }

                DataId dataId = (DataId)binAdp.readInt8();

                // The null check comes first so modifyItem is never called without an item; for a
                // missing item every field goes to skipData.
                if (syncItemDataSet == null || modifyItem(syncItemDataSet.getItemDataSet(), dataId, dataType, binAdp, itemList) == false)
                {	// 操作出来なかった。。。
                    skipData(dataType, binAdp, dataId, opType, itemListType, syncDataId, itemList);
                }
            }

            // Always returns true; a missing item or unknown tag does not stop the operation
            // stream.
            return true;
        }

        /// <summary>
        /// Each case reads the value with a width fixed by the DataId and ignores dataType;
        /// returning false tells the caller nothing was read so the value must be skipped.
        /// </summary>
        private bool modifyItem(ItemDataSet item, DataId dataId, DataType dataType, BinaryAdapter binAdp, SyncItemDataList itemList)
        {
            switch (dataId)
            {
                // Returning false makes callers skip the value by its type byte instead of reading
                // it.
                case DataId.DTID_NONE:
                    {	// あってはならない
                        return false;
                    }

                case DataId.DTID_ITEM_SRC_ID:
                    {
                        item.nItemSrcId = binAdp.readInt32();
                        return true;
                    }


                case DataId.DTID_DU_ITEM_SRC_ID:
                    {
                        item.nDressUpItemSrcId = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_DU_NAME:
                    {
                        wrap.String name = binAdp.readString8();
                        item.stDressUpItemName = name;
                        return true;
                    }

                case DataId.DTID_EQUIP_POINT:
                    {
                        item.nEquipPoint = binAdp.readInt8();
                        return true;
                    }

                case DataId.DTID_EQUIP_POINT_BIT:
                    {
                        item.nSrcEquipPointBit = binAdp.readInt32();
                        return true;
                    }


                case DataId.DTID_ATTACH_ID:
                    {
                        item.nAttachId = binAdp.readInt8();
                        return true;
                    }

                case DataId.DTID_MODEL_ID:
                    {
                        item.nEquipDispModelId = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_TEX_NO:
                    {
                        item.nEquipDispTextureId = binAdp.readInt32();
                        return true;
                    }


                case DataId.DTID_DURABILITY1:
                    {
                        // The four durability fields are 3-byte values read with readInt24s,
                        // unlike the reinforce experience fields, which use readInt24.
                        item.nDurability = binAdp.readInt24s();
                        return true;
                    }

                case DataId.DTID_DURABILITY2:
                    {
                        item.nDurability2 = binAdp.readInt24s();
                        return true;
                    }

                case DataId.DTID_DURABILITY_MAX1:
                    {
                        item.nDurabilityMax = binAdp.readInt24s();
                        return true;
                    }

                case DataId.DTID_DURABILITY_MAX2:
                    {
                        item.nDurabilityMax2 = binAdp.readInt24s();
                        return true;
                    }


                case DataId.DTID_STACK_MAX:
                    {
                        // Overrides the maximum of 1 that opAll sets from the header.
                        item.nMaxStackCnt = binAdp.readInt16();
                        return true;
                    }

                case DataId.DTID_CATEGORY:
                    {
                        item.nCategory = binAdp.readInt8();
                        return true;
                    }

                case DataId.DTID_LIMIT_CLASS_BIT:
                    {
                        // One value sets both the use limit and the equip limit; the two level and
                        // sex limit cases below do the same.
                        item.nUseLimitClassBit = item.nEquipLimitClassBit = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_LIMIT_LEVEL:
                    {
                        item.nUseLimitLevel = item.nEquipLimitLevel = binAdp.readInt16();
                        return true;
                    }

                case DataId.DTID_LIMIT_SEX_BIT:
                    {
                        item.nUseLimitSexBit = item.nEquipLimitSexBit = binAdp.readInt8();
                        return true;
                    }

                case DataId.DTID_ATK:
                    {
                        // Attack, defence and speed are each read as 2-byte values with
                        // readInt16s.
                        item.nEquipWeaponDmg = binAdp.readInt16s();
                        return true;
                    }

                case DataId.DTID_DEF:
                    {
                        item.nEquipArmorDef = binAdp.readInt16s();
                        return true;
                    }

                case DataId.DTID_SPD:
                    {
                        item.nEquipWeaponDelay = binAdp.readInt16s();
                        return true;
                    }

                case DataId.DTID_RANK:
                    {
                        item.nRank = binAdp.readInt8();
                        return true;
                    }


                case DataId.DTID_EFFECT_INFO:
                    {
                        // Effect text uses a 16-bit length prefix, unlike names, which use
                        // readString8.
                        item.setEquipEffectStr(binAdp.readString16());
                        return true;
                    }

                case DataId.DTID_USE_TARGET_TYPE:
                    {
                        item.nUseTargetType = binAdp.readInt8();
                        return true;
                    }

                case DataId.DTID_USE_SUBTGT_TYPE:
                    {
                        item.nUseSubTargetType = binAdp.readInt8();
                        return true;
                    }


                case DataId.DTID_USE_FLAGS:
                    {
                        item.nUseFlagBit = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_BUFF_LINE_ID:
                    {
                        item.nUseBuffLine = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_COVER_SKILL_GRP_ID:
                    {
                        item.nUseCoverSkillGroupId = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_HEAL_HP:
                    {
                        item.nUseHealHp = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_HEAL_MP:
                    {
                        item.nUseHealMp = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_COMMENT:
                    {
                        item.setComment(binAdp.readString16());
                        return true;
                    }

                case DataId.DTID_SELL_PRICE:
                    {
                        item.nSellPrice = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_BUY_PRICE:
                    {
                        item.nBuyPrice = binAdp.readInt32();
                        return true;
                    }


                case DataId.DTID_WEAPON_TYPE:
                    {
                        // Read as an unsigned byte, so values from 128 to 255 stay positive
                        // instead of turning negative.
                        item.nWeaponType = binAdp.readUByte(); // 鞭なんかは15を超えて武器タイプを利用示しているため修正
                        return true;
                    }


                case DataId.DTID_WEAPON_TYPE2:
                    {
                        // Writes the same field as DTID_WEAPON_TYPE with a 2-byte value; whichever
                        // tag comes later in the record wins.
                        item.nWeaponType = binAdp.readInt16();
                        return true;
                    }


                case DataId.DTID_BASE_WEAPON_TYPE:
                    {
                        item.nBaseWeaponType = binAdp.readInt16();
                        return true;
                    }


                case DataId.DTID_DU_RANK:
                    {
                        item.nRank2 = binAdp.readInt8();
                        return true;
                    }

                case DataId.DTID_REPAIR_BONUS:
                    {
                        wrap.String name = binAdp.readString8();
                        item.stRepairBonus = name;

                        return true;
                    }



                case DataId.DTID_EXP_PROGRESS:
                    {
                        item.nForgeExpProgress = binAdp.readInt16s();
                        return true;
                    }


                case DataId.DTID_DU_FLAGS:
                    {
                        item.nDressUpFlag = binAdp.readInt8();
                        return true;
                    }


                case DataId.DTID_ELEMENTAL_POWER:
                    {
                        item.nElementalPower = binAdp.readInt16s();
                        return true;
                    }


                case DataId.DTID_ICON_NO:
                    {
                        item.nUseBuffIcon = binAdp.readInt32();
                        return true;
                    }


                case DataId.DTID_ITEM_COUNT:
                    {
                        // Same field as the item count in the opAll header; a later tag overrides
                        // the header value.
                        item.nItemNum = binAdp.readInt24();
                        return true;
                    }

                case DataId.DTID_ITEM_NAME:
                    {
                        wrap.String name = binAdp.readString8();
                        item.setName(name);

                        return true;
                    }

                case DataId.DTID_OLD_FLAGS:
                    {
                        // The whole 32-bit value is stored as is, without splitting into bits.
                        item.nFlag = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_LIMIT_LEVEL2:
                    {
                        item.nEquipLimitLevel2 = binAdp.readInt16();
                        return true;
                    }


                case DataId.DTID_TIMESTAMP:
                    {
                        item.nTimestamp = binAdp.readInt32();
                        return true;
                    }


                case DataId.DTID_STACK_CNT:
                    {
                        item.nStackCnt = binAdp.readInt16();
                        return true;
                    }

                case DataId.DTID_CRC:
                    {
                        item.nCrc = binAdp.readInt32();
                        return true;
                    }


                case DataId.DTID_EQUIP_FLAGS:
                    {
                        // Each tested bit sets its own flag and clears it when absent, so every
                        // update fully restates these four flags rather than only adding to them.
                        int equipFlags = binAdp.readInt32();

                        if ((equipFlags & 0X0001) != 0)
                            item.bOtherClassEquiped = true;
                        else
                            item.bOtherClassEquiped = false;

                        if ((equipFlags & 0X0002) != 0)
                            item.bUniqueChanged = true;
                        else
                            item.bUniqueChanged = false;

                        if ((equipFlags & 0X0008) != 0)
                            item.bDispBrandNew = true;
                        else
                            item.bDispBrandNew = false;

                        if ((equipFlags & 0X0010) != 0)
                            item.bDispUniqueChanged = true;
                        else
                            item.bDispUniqueChanged = false;

                        return true;
                    }


                case DataId.DTID_BROKEN_RATE:
                    {
                        item.nBrokenRate = binAdp.readInt8();
                        return true;
                    }


                // 新項目の場合 DataIdを末尾に追加し、ItemDataSetに格納する情報を決定する。

                case DataId.DTID_USE_TARGET_RANGE:
                    {
                        item.nUseTargetRange = binAdp.readInt16();
                        return true;
                    }

                case DataId.DTID_RARE_ID:
                    {
                        item.nRareId = binAdp.readInt32();
                        return true;
                    }

                case DataId.DTID_REINFORCE_LV:
                    {
                        item.nReinforceLv = binAdp.readInt8();
                        return true;
                    }
                // Reinforce experience values here and the dressup ones below are 3 bytes each,
                // read with readInt24.
                case DataId.DTID_REINFORCE_EXP:
                    {
                        item.nReinforceExp = binAdp.readInt24();
                        return true;
                    }
                case DataId.DTID_REINFORCE_EXP_DISP:
                    {
                        item.nReinforceExpDisp = binAdp.readInt24();
                        return true;
                    }
                case DataId.DTID_REINFORCE_EXP_NEXT:
                    {
                        item.nReinforceExpNext = binAdp.readInt24();
                        return true;
                    }
                case DataId.DTID_REINFORCE_EXP_MAX:
                    {
                        item.nReinforceExpMax = binAdp.readInt24();
                        return true;
                    }
                case DataId.DTID_LIMIT_BREAK_LV:
                    {
                        item.nLimitBreakLv = binAdp.readInt8();
                        return true;
                    }
                case DataId.DTID_LIMIT_BREAK_SUCCESS_RATE:
                    {
                        item.nLimitBreakSuccessRate = binAdp.readInt16();
                        return true;
                    }
                case DataId.DTID_POTENTIAL_INFO:
                    {
                        // Potential info and exposition use 16-bit length prefixes; the reinforce
                        // bonus between them uses an 8-bit prefix.
                        wrap.String name = binAdp.readString16();
                        item.stPotentialInfo = name;
                        return true;
                    }
                case DataId.DTID_REINFORCE_BONUS:
                    {
                        wrap.String name = binAdp.readString8();
                        item.stReinforceBonus = name;
                        return true;
                    }
                case DataId.DTID_POTENTIAL_EXPOSITION:
                    {
                        wrap.String name = binAdp.readString16();
                        item.stPotentialExposition = name;
                        return true;
                    }
                case DataId.DTID_GUARD:
                    {
                        item.nEquipGuard = binAdp.readInt16();
                        return true;
                    }
                case DataId.DTID_LOCK_STATE:
                    {
                        item.nLockState = binAdp.readInt8();
                        return true;
                    }
                case DataId.DTID_DRESSUP_REINFORCE_LV:
                    {
                        item.nDressUpReinforceLv = binAdp.readInt8();
                        return true;
                    }
                case DataId.DTID_DRESSUP_REINFORCE_EXP:
                    {
                        item.nDressUpReinforceExp = binAdp.readInt24();
                        return true;
                    }
                case DataId.DTID_DRESSUP_REINFORCE_EXP_DISP:
                    {
                        item.nDressUpReinforceExpDisp = binAdp.readInt24();
                        return true;
                    }
                case DataId.DTID_DRESSUP_REINFORCE_EXP_NEXT:
                    {
                        item.nDressUpReinforceExpNext = binAdp.readInt24();
                        return true;
                    }
                case DataId.DTID_DRESSUP_REINFORCE_EXP_MAX:
                    {
                        item.nDressUpReinforceExpMax = binAdp.readInt24();
                        return true;
                    }
                case DataId.DTID_DRESSUP_RANK:
                    {
                        // Dressup rank is a 4-byte value, wider than the 1-byte DTID_RANK and
                        // DTID_DU_RANK.
                        item.nDressUpRank = binAdp.readInt32();
                        return true;
                    }
                case DataId.DTID_SPECIAL_SKILL_ID:
                    {
                        item.nSpecialSkillId = binAdp.readInt32();
                        return true;
                    }
                case DataId.DTID_SPECIAL_SKILL_NAME:
                    {
                        item.stSpecialSkillName = binAdp.readString8();
                        return true;
                    }
                case DataId.DTID_DRESSUP_DISP_EFFECT_PARAM:
                    {
                        // The value is a length-prefixed block parsed through its own adapter, so
                        // the outer stream always advances by exactly the block length whatever
                        // the inner parse reads.
                        byte[] dispEffParamBuf = binAdp.readBin16();
                        BinaryAdapter dispEffParamBin = new BinaryAdapter(dispEffParamBuf, 0, dispEffParamBuf.Length);
                        int dispEffParamCnt = dispEffParamBin.readInt8();
                        item.m_dispEquipEffectParam.Clear();
                        for (int i = 0; i < dispEffParamCnt; i++)
                        {
                            // Inner layout: one count byte, then per entry a 4-byte type, a
                            // string, a 4-byte value and a 4-byte rate; a count of 0 adds nothing.
                            ItemDataSet.DispEquipEffectParam param = new ItemDataSet.DispEquipEffectParam(0, null, 0, 0);
                            param.m_type = dispEffParamBin.readInt32();
                            param.m_effName = dispEffParamBin.readString();
                            param.m_value = dispEffParamBin.readInt32();
                            param.m_rate = dispEffParamBin.readInt32();
                            // The item's earlier parameters were cleared above, so the list holds this block's entries.
                            item.m_dispEquipEffectParam.Add(param);
                        }

                        return true;
                    }

                case DataId.DTID_DRESSUP_LINK_MAIN_EQUIP_INFO:	// メイン装備情報
                    {
                        // Same block approach as above: a 4-byte count, then one byte per linked
                        // entry.
                        byte[] stBin = binAdp.readBin16();
                        BinaryAdapter stBinAdp = new BinaryAdapter(stBin, 0, stBin.Length);
                        int stMainCunt = stBinAdp.readInt32();

                        // Reset first so a count of zero or less leaves the list null.
                        item.nDressUpLinkMainList = null;
                        if (stMainCunt >= 1)
                        {
                            item.nDressUpLinkMainList = new int[stMainCunt];
                            for (int i = 0; i < stMainCunt; i++)
                            {
                                // Each entry is a single byte widened to int; a count of 3 reads 3
                                // bytes after the count.
                                item.nDressUpLinkMainList[i] = stBinAdp.readInt8();
                            }
                        }
                        return true;
                    }

                case DataId.DTID_DRESSUP_LINK_SUB_EQUIP_INFO:	// サブ装備情報
                    {
                        byte[] stBin = binAdp.readBin16();
                        BinaryAdapter stBinAdp = new BinaryAdapter(stBin, 0, stBin.Length);
                        int stMainCunt = stBinAdp.readInt32();

                        // Mirrors the main link list: reset to null, and a count of 1 or more
                        // allocates the array and reads one byte per entry.
                        item.nDressUpLinkSubList = null;
                        if (stMainCunt >= 1)
                        {
                            item.nDressUpLinkSubList = new int[stMainCunt];
                            for (int i = 0; i < stMainCunt; i++)
                            {
                                item.nDressUpLinkSubList[i] = stBinAdp.readInt8();
                            }
                        }
                        return true;
                    }


                case DataId.DTID_EQUIP_TYPE: //装備システム区分
                    {
                        // Read as a 3-byte value.
                        item.nEquipType = binAdp.readInt24();
                        return true;
                    }
                case DataId.DTID_SORT_IDX: //並び順
                    {
                        item.nSortIdx = binAdp.readInt32();
                        return true;
                    }
                case DataId.DTID_PAY_ITEM_ID: //課金安全対策ID
                    {
                        item.nPayItemId = binAdp.readInt32();
                        return true;
                    }
                case DataId.DTID_MODEL_ID_MALE: //男性モデルID
                    {
                        item.nEquipDispModelIdMale = binAdp.readInt32();
                        return true;
                    }
                case DataId.DTID_MODEL_ID_FEMALE: //女性モデルID
                    {
                        item.nEquipDispModelIdFemale = binAdp.readInt32();
                        return true;
                    }
                case DataId.DTID_EQUIPED_CLASS_BIT: //一度装備されたかどうかのクラスビット
                    {
                        item.nEquipedClassBit = binAdp.readInt32();
                        return true;
                    }
                case DataId.DTID_NEW_BADGE_FLAG:	// 新規獲得装備フラグ
                    {
                        // Any non-zero byte counts as set.
                        item.bNewBadgeFlag = (binAdp.readInt8() != 0);
                        return true;
                    }
                default:
                    {
                        // 不明なデータIDの場合 必ずdtypeに応じてskipする
                        Utilwl3d.log(3, "modifyItem[" + itemList.getSyncSessionId() + ", " + itemList.getPrevRecvSendCnt() + "]unknown SyncItem DataId="
                            + dataId);
                        // A value's size cannot be known from an unknown tag, so false hands it to
                        // skipData, which uses the type byte.
                        return false;
                    }
            }
        }

        private bool skipData(DataType dataType, BinaryAdapter binAdp,
                                DataId dataId, OperationType opType, ItemListType itemListType, long syncDataId, SyncItemDataList itemList)
        {
            // Every skipped field is logged at level 3 with tag, type, operation, session and send
            // count, which helps trace fields the server sends that this client cannot apply.
            Utilwl3d.log(3, "skipData[" + dataId + "][" + dataType + "][" + opType + "][" + itemList.getSyncSessionId() + ", "
                                          + itemList.getPrevRecvSendCnt() + "]" +
                                          "syncDataId=" + syncDataId + " itemListType=" + itemListType);

            // Each known type consumes exactly the bytes of its encoding so the next type/tag pair
            // is read at the right place.
            switch (dataType)
            {
                // Nothing follows a terminator, so there is nothing to consume.
                case DataType.TERM:
                    return true;

                case DataType.BE1:
                    {
                        binAdp.skipInt8();
                        return true;
                    }
                case DataType.BE2:
                    {
                        binAdp.skipInt16();
                        return true;
                    }
                case DataType.BE3:
                    {
                        binAdp.skipInt24();
                        return true;
                    }
                case DataType.BE4:
                    {
                        binAdp.skipInt32();
                        return true;
                    }

                // String types are skipped by their length-prefix width: 8, 16 or 24 bits, and
                // ST32 uses skipString.
                case DataType.ST8:
                    {
                        binAdp.skipString8();
                        return true;
                    }
                case DataType.ST16:
                    {
                        binAdp.skipString16();
                        return true;
                    }
                case DataType.ST24:
                    {
                        binAdp.skipString24();
                        return true;
                    }
                case DataType.ST32:
                    {
                        binAdp.skipString();
                        return true;
                    }

                // Binary blocks likewise differ only in the width of their length prefix.
                case DataType.BN8:
                    {
                        binAdp.skipBin8();
                        return true;
                    }
                case DataType.BN16:
                    {
                        binAdp.skipBin16();
                        return true;
                    }
                case DataType.BN24:
                    {
                        binAdp.skipBin24();
                        return true;
                    }
                case DataType.BN32:
                    {
                        binAdp.skipBin32();
                        return true;
                    }

                case DataType.MD5:  // 固定長
                    {
                        // An MD5 digest is always 16 bytes, so this type is fixed length with no
                        // prefix.
                        binAdp.skipData(16, "MD5");	// length = 16
                        return true;
                    }

                default:
                    {	// skipする
                        // Returns false without consuming anything; callers do not check the
                        // result.
                        Utilwl3d.log(4, "skipData[" + itemList.getSyncSessionId() + ", " + itemList.getPrevRecvSendCnt() + "]不明なデータタイプ: " + dataType);
                        return false;
                    }
            }
        }


        // アイテムの詳細情報を取りに行く
        // num:idListのサイズ
        public bool loadItemDetail(ItemListType itemListType, long[] idList, int num)
        {
            // Returns false only for an unknown list type; an empty or null id array is a
            // successful no-op.
            SyncItemDataList itemList = getSyncItemDataList(itemListType);
            if (itemList == null)
                return false;

            if (idList == null || idList.Length == 0)
            {
                return true;
            }


            // IDを格納する配列
            wrap.Vector noGetIds = new wrap.Vector();


            // 詳細取得済みのアイテムがあれば更新を通知する
            bool addIconSendMsg = false;

            // IDごとに、
            for (int i = 0; i < num; ++i)
            {
                // Only the first num ids are examined, so num must not exceed idList.Length.
                long id = idList[i];

                // Ids not present in the list are silently ignored.
                SyncItemDataSet itemSet = itemList.getSyncItemDataSetFromSyncDataId(id);
                if (itemSet != null)
                {

                    // Items without details are either queued for a request or only have their
                    // loading mark refreshed, depending on the count below.
                    if (itemSet.getItemDataSet().bDetailInfo != true)
                    {
                        int nowLoadingCount = itemList.nowLoadingDetail(id);
                        // A count of zero means no request is pending and one above 3 is treated
                        // as stale, so both are requested again; a count from 1 to 3 only calls
                        // addLoadingDetail and sends nothing.
                        if (nowLoadingCount == 0 || nowLoadingCount > 3 /*3秒以上たってしまっている*/ )
                        {
                            noGetIds.addElement(new wrap.Long(id));
                        }
                        else
                        {
                            // No request goes out on this branch; the item keeps waiting for the
                            // pending one.
                            itemList.addLoadingDetail(id);
                        }

                    }
                    else
                    {
                        // Items that already have details need no request; one such item is enough
                        // to send a single update afterwards.
                        addIconSendMsg = true;
                    }

                }
            }

            // Ids are collected first so observers get one batched request instead of one call per
            // item.
            if (noGetIds.size() > 0)
            {
                long[] loadLongId = new long[noGetIds.size()];
                for (int i = 0; i < noGetIds.size(); i++)
                {
                    wrap.Long tmpId = (wrap.Long)noGetIds.elementAt(i);
                    long tmpLongId = (long)tmpId.longValue();
                    loadLongId[i] = tmpLongId;
                    // Each requested id is marked as loading so a repeat call with a count from 1
                    // to 3 does not ask again.
                    itemList.addLoadingDetail(tmpLongId);
                }


                // Observers receive the batch and perform the fetch; results later arrive as ALL
                // records whose handling clears the loading mark in opAll.
                observerOnDetailLoad(itemListType, loadLongId);
            }


            if (addIconSendMsg)
            {
                // Request number 0 tells observers this update comes from cached details, not from
                // a server response.
                observerOnUpdate(itemListType, 0);
            }


            // True for a known list even when nothing was requested.
            return true;
        }
    }
}

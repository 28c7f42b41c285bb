/*
 * Defines the nested data types of GameDataSet for treasure boxes, hate lists, quest navigation,
 * movies, quest progress, game modes, notices and recording callbacks. CTreasureInfo owns one
 * CTreasureInfoData, one CTreasureBoxCommandResult and one CTreasureBoxForgeResult, keeps a
 * request state and a separate update state, and times a network wait through resetTimer followed
 * by repeated checkTimer calls. NaviPathData is filled by recvTrackingQuestNaviPath with map X/Z
 * points. getTrackingPos then calls seekIndex to move to the nearest reachable segment and
 * calcNearPoint to project the player onto it, and walks up to 200 units further along the path to
 * give the point to head for.
 */
using System.Collections.Generic;
using wrap;
using util;
using belmelin;

namespace misaRex
{
    public partial class GameDataSet
    {

        /// <summary>秘宝類情報データ</summary>
        public partial class CTreasureInfoData {
            
            /// <summary>データセット処理</summary>
            public void setData(
                int				_type,
                int				_seqNo,
                String			_treasureId,
                String			_boxName,
                String			_treasureItemName,
                int				_treasureItemCount,
                int				_rare,
                String			_openMessage,
                bool			_enablePayItem,
                int				_payItemSrcId,
                String			_payItemName,
                int				_havePayItemNum,
                int				_characterId,
                bool			_closeBtnOnly,
                String			_closeBtnOnlyMessage,
                int				_equipPoint,
                bool			_brokenItem,
                int				_forgeItemIdHI,
                int				_forgeItemIdLO,
                int				_forgeItemSrcId,
                String			_forgeItemName,
                int				_nowLv,
                int				_maxLv,
                int				_expPct,
                bool			_dressUpItem,
                int				_itemSrcId,
                String			_itemName,
                int				_haveItemMax,
                int				_haveItemNum,
                bool			_enableItem,
                int				_totalRond,
                int				_useRond) {

                // Copies each argument into the field of the same name; String arguments are
                // wrapped in new String instances, except _itemName, which is assigned as given.
                type			= _type;
                seqNo			= _seqNo;
                treasureId			= new String(_treasureId);
                boxName				= new String(_boxName);
                treasureItemName		= new String(_treasureItemName);
                treasureItemCount 		= _treasureItemCount;
                rare					=_rare;
                openMessage			= new String(_openMessage);
                enablePayItem	= _enablePayItem;
                payItemSrcId		= _payItemSrcId;
                payItemName		= new String(_payItemName);
                havePayItemNum	= _havePayItemNum;
                characterId 		= _characterId;
                closeBtnOnly		= _closeBtnOnly;
                closeBtnOnlyMessage	= new String(_closeBtnOnlyMessage);
                equipPoint			= _equipPoint;
                brokenItem			= _brokenItem;
                forgeItemIdHI		= _forgeItemIdHI;
                forgeItemIdLO		= _forgeItemIdLO;
                forgeItemSrcId	= _forgeItemSrcId;
                forgeItemName		= new String(_forgeItemName);
                nowLv				= _nowLv;
                maxLv				= _maxLv;
                expPct			= _expPct;
                dressUpItem		= _dressUpItem;
                itemSrcId			= _itemSrcId;
                itemName			= _itemName;
                haveItemMax		= _haveItemMax;
                haveItemNum		= _haveItemNum;
                enableItem		= _enableItem;
                totalRond			= _totalRond;
                useRond			= _useRond;
            }
            /// <summary>データ初期化処理</summary>
            public void init() {
                // Only these seven String fields are set to null; numbers, flags and itemName keep
                // their values, so getEnableItem still answers from the old enableItem and
                // haveItemNum until setData runs again.
                treasureId = null;
                boxName = null;
                treasureItemName = null;
                openMessage = null;
                payItemName = null;
                forgeItemName = null;
                closeBtnOnlyMessage = null;
            }
            /// <summary>有効な情報かどうか</summary>
            public bool getEnableItem() {
                // enableItem counts only while at least one item is held: enableItem true with
                // haveItemNum 3 gives true, with haveItemNum 0 or -1 gives false, and enableItem
                // false always gives false.
                bool ableTo = enableItem;
                if (ableTo == true && haveItemNum <= 0) {
                    ableTo = false;
                }
                return ableTo;
            }
            /// <summary>データチェック</summary>
            public bool update(
                    int			    _seqNo,
			        String			_treasureId,
			        int			    _havePayItemNum
			        ) {
                // Takes the new havePayItemNum only when both the sequence number and the treasure
                // ID equal the stored ones; for any other box or sequence nothing changes and
                // false is returned.
                bool ret = false;
                Utilwl3d.log(2, "_seqNo = " + _seqNo + "::seqNo = " + seqNo);
                Utilwl3d.log(2, "_treasureId = " + _treasureId + "::treasureId = " + treasureId);
                if (_seqNo == seqNo && _treasureId.compareTo(treasureId) == 0) {
                    havePayItemNum = _havePayItemNum;
                    ret = true;
                }
                return ret;
            }
        }
        /// <summary>秘宝BOXコマンド実行結果</summary>
        public class CTreasureBoxCommandResult {
            public int         cmd;                 // how to execute command
            public int         seqNo;               // sequence number
            public String      treasureId;          // unique id
            public int         result;              // processing result
            public String      message;             // detail

            public CTreasureBoxCommandResult() {
            }
            
            /// <summary>データ初期化</summary>
            public void init() {
                // The old String contents are cleared in place before the references are dropped;
                // afterwards every field is back to 0 or null, the same as a freshly constructed
                // object.
                if (treasureId != null) {
                    treasureId.clear();
                }
                if (message != null) {
                    message.clear();
                }
                cmd				= 0;
                seqNo			= 0;
                treasureId		= null;
                result		= 0;
                message		= null;
            }
        }
        /// <summary>秘宝BOXの鍛錬実行結果</summary>
        public class CTreasureBoxForgeResult {
            public String				treasureId;			// Unique ID 
            public int					seqNo;				// sequence number
            public int					result;				// processing result
            public int					superCount; 		// Number of Superhigh success
            public int					normalCount; 		// Number of normal success
            public int					failedCount; 		// Number of failure
            public int					usedPayItemNum; 	// Used number of payitem(added strength)
            public int					prevLv; 			// Status before Lv processing
            public int					newLv; 				// Status Lv after processing
            public int					maxLv;				// Maximum status Lv of hard-won
            public int					prevExpPct; 		// Progress of Lv before processing（% percentage)
            public int					newExpPct; 			// Progress of Lv after processing（% percentage）	
            public String				statusName1; 		// Status 1 eye name
            public int					prevStatusPct1; 	// Status 1 eye before processing Lv rate
            public int					newStatusPct1; 		// Status 1 eye Lv ratio after machining
            public int					equipPoint;			// 装備ポイント 
            public int					forgeItemIdHI;		// Tempering相手のRareItemのId(Hi) 
            public int					forgeItemIdLO;		// Tempering相手のRareItemのId(Lo) 
            public int					forgeItemSrcId;		// Tempering相手のRareItemのSrcId 
            public String				forgeItemName;		// Tempering相手のRareItemの名前 
            
            public CTreasureBoxForgeResult() {
            }
            /// <summary>データ初期化</summary>
            public void init() {
                // Resets only some of the fields: usedPayItemNum, the level, exp and status-rate
                // values, equipPoint and the three forge item IDs keep their last values. setData
                // still assigns all of them right after calling this.
                if (treasureId != null) {
                    treasureId.clear();
                }
                if (statusName1 != null) {
                    statusName1.clear();
                }
                if (forgeItemName != null) {
                    forgeItemName.clear();
                }
            treasureId		= null;
            seqNo			= 0;
            result		= 0;
            superCount	= 0;
            normalCount	= 0;
            failedCount	= 0;
            statusName1	= null;
            forgeItemName	= null;
            }
            /// <summary>秘宝BOXの鍛錬実行結果をセットする</summary>
            public void setData(
                String				_treasureId,
                int					_seqNo,
                int					_result,
                int					_superCount, 		// Number of Superhigh success
                int					_normalCount, 		// Number of normal success
                int					_failedCount, 		// Number of failure
                int					_usedPayItemNum, 	// Used number of payitem(added strength)
                int					_prevLv, 			// Status before Lv processing
                int					_newLv, 			// Status Lv after processing
                int					_maxLv,				// Maximum status Lv of hard-won
                int					_prevExpPct, 		// Progress of Lv before processing（% percentage)
                int					_newExpPct, 		// Progress of Lv after processing（% percentage）	
                String				_statusName1, 		// Status 1 eye name
                int					_prevStatusPct1, 	// Status 1 eye before processing Lv rate
                int					_newStatusPct1, 		// Status 1 eye Lv ratio after machining
                int					_equipPoint,			// 装備ポイント 
                int					_forgeItemIdHI,		// Tempering相手のRareItemのId(Hi) 
                int					_forgeItemIdLO,		// Tempering相手のRareItemのId(Lo) 
                int					_forgeItemSrcId,		// Tempering相手のRareItemのSrcId 
                String				_forgeItemName		// Tempering相手のRareItemの名前 
            ) {
                // init runs first so the previous treasureId, statusName1 and forgeItemName are
                // cleared before new String instances take their place; every field is then
                // assigned from the arguments.
                init();
                treasureId			= new String(_treasureId);
                seqNo			= _seqNo;
                result		= _result;
                superCount	= _superCount;
                normalCount	= _normalCount;
                failedCount	= _failedCount;
                usedPayItemNum = _usedPayItemNum;
                prevLv			= _prevLv;
                newLv			= _newLv;
                maxLv			= _maxLv;
                prevExpPct		= _prevExpPct;
                newExpPct		= _newExpPct;
                statusName1	= new String(_statusName1);
                prevStatusPct1	= _prevStatusPct1;
                newStatusPct1	= _newStatusPct1;
                equipPoint		= _equipPoint;
                forgeItemIdHI	= _forgeItemIdHI;
                forgeItemIdLO	= _forgeItemIdLO;
                forgeItemSrcId = _forgeItemSrcId;
                forgeItemName	= new String(_forgeItemName);
            }
            
        }
        /// <summary>
        /// State of one treasure box interaction. The request state (STAT_*) and the update state
        /// (STAT_UPDATE_*) are separate fields, each changed only through its setter, which drops
        /// out-of-range values.
        /// </summary>
        public class CTreasureInfo {
            public const int TREASURE_BOX_TYPE_FORGE = 1;	// 秘宝鍛錬BOX 

            public const int  CL_COMMAND_TREASURE_BOX_OPEN             = 1;     ///< BOXの開封 
            public const int  CL_COMMAND_TREASURE_BOX_PAY_ITEM_FORGE   = 2;     ///< commission purchase(Enhanced)
            public const int  CL_COMMAND_TREASURE_BOX_PAY_ITEM_NUM     = 3;     ///< payment conditions of specification
            public const int  CL_COMMAND_TREASURE_BOX_FORGE            = 4;     ///< to purchase in the payment of charge

            /// <summary>
            /// Timeout lengths in seconds for resetTimer, which scales them by
            /// INFODLGID_NETINFODIALOG before checkTimer counts them down.
            /// </summary>
            public const int OPEN_TIME_OUT_SEC = 15;
            public const int FORGE_TIME_OUT_SEC = 30;
            
            /// <summary>
            /// STAT_MAX is only the upper bound for setStatus, not a state; the STAT_UPDATE_*
            /// values reuse the numbers 0 to 3 but apply to m_updateStatus, bounded by
            /// STAT_UPDATE_MAX.
            /// </summary>
            public const int		STAT_DISABLE			= 0;
            public const int		STAT_STANDBY			= 1;
            public const int		STAT_WAIT_INFO			= 2;
            public const int		STAT_OBTAIN_INFO		= 3;
            public const int		STAT_WAIT_RESULT		= 4;
            public const int		STAT_RESULT				= 5;
            public const int		STAT_ERROR				= 6;
            public const int		STAT_MAX				= 7;
            public const int		STAT_UPDATE_STANDBY		= 0;
            public const int		STAT_UPDATE_WAIT		= 1;
            public const int		STAT_UPDATE_SUCCESS		= 2;
            public const int		STAT_UPDATE_ERROR		= 3;
            public const int		STAT_UPDATE_MAX			= 4;
        
            /// <summary>
            /// Remaining wait, lowered by checkTimer by the time elapsed between calls and clamped
            /// at 0.
            /// </summary>
            private long		m_networkTimer;		// state timer
            /// <summary>
            /// Clock reading from the last resetTimer or checkTimer call, the reference for
            /// measuring the next elapsed interval.
            /// </summary>
            private long		m_tempTimer;
            private int			m_status;

            private int			m_updateStatus;

            public CTreasureInfoData				m_data;
            public CTreasureBoxCommandResult		m_cmdResult;
            public CTreasureBoxForgeResult			m_forgeResult;

        
            /// <summary>
            /// The three data objects are created before init, because init calls init on
            /// m_cmdResult and m_forgeResult and would throw on null references.
            /// </summary>
            public CTreasureInfo() {
                m_networkTimer = 0;
                m_tempTimer = 0;
                m_data = new CTreasureInfoData( );
                m_cmdResult = new CTreasureBoxCommandResult( );
                m_forgeResult = new CTreasureBoxForgeResult( );
                init( );
            }
            /// <summary>
            /// Resets both results and returns to STAT_STANDBY and STAT_UPDATE_STANDBY; m_data and
            /// the timers are left as they are, and clearTreasureInfo handles the data.
            /// </summary>
            public void init() {
                Utilwl3d.log( 2, "**** treasure info init" );
                m_cmdResult.init( );//		// Processing state data
                m_forgeResult.init( );
                setStatus( STAT_STANDBY );
                setUpdateStatus(STAT_UPDATE_STANDBY);
            }
            /// <summary>state setting</summary>
            public void setStatus(int st) {
                // Values outside 0 to STAT_MAX-1 are ignored without error, so the previous state
                // stays; setStatus(-1) or setStatus(STAT_MAX) leaves m_status unchanged.
                if (st >= 0 && st < STAT_MAX) {
                    m_status = st;
                }
            }
            /// <summary>Get status</summary>
            public int getStatus() {
                return m_status;
            }
            /// <summary>データ状態セット</summary>
            public void setUpdateStatus(int st) {
                if (st >= 0 && st < STAT_UPDATE_MAX) {
                    m_updateStatus = st;
                }
            }
            /// <summary>データ状態取得</summary>
            public int getUpdateStatus() {
                return m_updateStatus;
            }
            /// <summary>秘宝データ消去</summary>
            public void clearTreasureInfo() {
                // Only clears the String fields of m_data; its numbers and flags stay.
                m_data.init();
            }
            /// <summary>Set the timer</summary>
            public void resetTimer(int sec) {
                // Starts a countdown of sec times INFODLGID_NETINFODIALOG and stores the current
                // clock reading as the reference for the next checkTimer.
                m_networkTimer = sec * INFODLGID_NETINFODIALOG;
                m_tempTimer = JavaSystem.currentTimeMillisStatic();
                Utilwl3d.log( 2, "reset timer! timer:" + m_networkTimer + " now:" + m_tempTimer );
            }
            /// <summary>check the timer</summary>
            public bool checkTimer() {
                // Each call subtracts only the time since the previous reset or check, then moves
                // the reference forward. E.g. a countdown of 1500 checked after 1000 leaves 500
                // and returns true; checked again 600 later it goes to -100, is clamped to 0 and
                // returns false.
                long myTimer = JavaSystem.currentTimeMillisStatic();
                long progress = myTimer - m_tempTimer;
                m_tempTimer = myTimer;
                m_networkTimer -= progress;
                // Once at 0, the countdown keeps returning false until resetTimer starts a new
                // one; even a call with no elapsed time leaves 0 and returns false.
                if (m_networkTimer <= 0) {
                    m_networkTimer = 0;
                    Utilwl3d.log( 2, "checkTimer: time out!" );
                    return false;
                }
                return true;
            }
        }	
        
        /// <summary>
        /// One hate list entry; the constructor stores the values, wrapping name and rsv2 in new
        /// String instances and x, y, z in a new Vector3D.
        /// </summary>
        public class CMyHateList {
            public int				m_characterId; //character ID
            public int       	    m_grpType;     //group type
            public String			m_name; 	   //setting name
            public int       	    m_level;       //character level
            public int         	    m_flag;        //live or dead
            public Vector3D   		m_position;    //character position
            public int		        m_hateStrongRate;
            public String           m_reserve2;

            public CMyHateList(
            int 		cid,
            int     grpType,
            String 		name,
            int			level,
            int     	flag,
            float x, float y, float z,
            int			hateStrongRate,
            String      rsv2) {

                m_characterId      = cid;
                m_grpType          = grpType;
                m_name             = new String(name);
                m_level            = level;
                m_flag             = flag;
                m_position         = new Vector3D(x, y, z);
                m_hateStrongRate   = hateStrongRate;
                m_reserve2         = new  String(rsv2);
            }
        }


        /// <summary>
        /// Quest navigation path of map X/Z points. m_nowIndex is the end point of the segment
        /// being followed and m_minIndex the point before it; seekIndex only searches segments from
        /// m_minIndex onward.
        /// </summary>
        private class NaviPathData {
            public int			m_questId;
            public Vector3D		m_startPos;
            public Vector3D		m_goalPos;
            public Vector3D[]		m_posList;
            public int			m_minIndex;
            /// <summary>
            /// -1 while there is no path; recvTrackingQuestNaviPath sets 1 once points arrive.
            /// </summary>
            public int			m_nowIndex = -1;
        
            public NaviPathData() { }
            /// <summary>
            /// Picks the segment nearest the player on the XZ plane, starting with m_minIndex to
            /// m_minIndex+1, then sets m_nowIndex to its end point and m_minIndex to its start.
            /// Segments are tested in order, and the search stops at the first closer segment whose
            /// straight line from the player fails the ground raycast check.
            /// </summary>
            public void seekIndex(Vector3D pos) {
                // At least two points are needed to form a segment; otherwise both indices stay as
                // they are.
                if (m_posList == null || m_posList.Length < 2) {
                    return;
                }
                Vector3D startPos = m_posList[m_minIndex];
                Vector3D vec = new Vector3D();
                Vector3D vec2 = new Vector3D();
                Vector3D pos2 = new Vector3D();
                Vector3D vec3 = new Vector3D();
                // Because the comparison below is >=, a later segment at the same distance
                // replaces an earlier one.
                float nearDist = 1000000.0f;
                int nearIndex = -1;
                for (int i=m_minIndex+1; i<m_posList.Length; ++i) {
                Vector3D goalPos = m_posList[i];
                vec.sub(goalPos, startPos);
                vec.setY(0);
                vec2.sub(pos, startPos);
                vec2.setY(0);
                // The player's offset from the segment start is truncated to whole units on X and
                // Z.
                vec2.setX((int)vec2.getX());
                vec2.setZ((int)vec2.getZ());
                float totalLen = vec.getLength();
                // A zero-length segment (two equal points) is skipped, and its end becomes the
                // next start.
                if (totalLen < 0.0001f) {
                    startPos = goalPos;
                    continue;
                }
                vec.normalize();
                // The dot product of the unit direction and the offset is how far along the
                // segment the player's projection falls; it is clamped to the start below 0 and to
                // the end past totalLen. E.g. segment (0,0) to (100,0) with the player at (40,30):
                // inner 40, nearest point (40,0), distance 30.
                float inner = vec.getX() * vec2.getX() + vec.getZ() * vec2.getZ();
                if (inner < 0) {
                    pos2.set(startPos);
                } else if (inner > totalLen) {
                    pos2.set(goalPos);
                } else {
                    pos2.set(startPos.getX() + vec.getX()*inner, pos.getY(), startPos.getZ() + vec.getZ()*inner);
                }
                vec3.sub(pos2, pos);
                vec3.setY(0);
                float len = vec3.getLength();
                    if (nearDist >= len) {
                        // check linked or not
                        UnityEngine.Vector3 tmpPos     = pos.getUnity( );
                            tmpPos.x        *= -1;
                        UnityEngine.Vector3 tmpNearPos = pos2.getUnity( );
                            tmpNearPos.x    *= -1;
                        UnityEngine.Vector3 posVec     = tmpNearPos - tmpPos;
                        float tmpLen        = posVec.magnitude;
                        if ( tmpLen >= 0.0001f ) {
                            // Sample spacing is a tenth of the line length, capped at 50: a line
                            // of 300 is sampled every 30, and one of 1000 every 50. The first
                            // sample is the player's own position, and the one that would reach
                            // the end is replaced by the nearest point itself. A line shorter than
                            // 0.0001 is accepted without any raycast.
                            float width = tmpLen / 10;
                            float stepLen = width;
                            if (width >= 50.0f) {
                                width = 50.0f;
                            }
                            posVec.Normalize();
                            posVec *= width;
                            UnityEngine.Vector3 tmpChkpos = tmpPos;
                            bool isFind = false;
                            for (float curLen=width; curLen<=tmpLen; curLen+=width) {
                                if (curLen+width >= tmpLen) {
                                    tmpChkpos = tmpNearPos;
                                }
                                if (UnityEngine.Physics.Raycast( new UnityEngine.Vector3( tmpChkpos.x, 10000, tmpChkpos.z ),
                                                                 -UnityEngine.Vector3.up,
                                                                 20000, 
                                                                 1024 ) == false ) {
                                    isFind = true;
                                    break;
                                }
                                tmpChkpos   += posVec;
                            }
                            if ( isFind == true ) {
                                break;
                            }
                        }
                        nearDist = len;
                        nearIndex = i;
                    }
                    startPos = goalPos;
                }

                // If no segment was accepted, the point after m_minIndex is used, clamped to the
                // last point; e.g. m_minIndex 0 with five points gives m_nowIndex 1.
                if (nearIndex >= 0) {
                    m_nowIndex = nearIndex;
                } else {
                    m_nowIndex = m_minIndex + 1;
                    if (m_nowIndex >= m_posList.Length) {
                        m_nowIndex = m_posList.Length-1;
                    }
                }

                // m_minIndex follows to the start of the chosen segment and is kept at 0 or more.
                m_minIndex = m_nowIndex - 1;
                if (m_minIndex < 0) {
                    m_minIndex = 0;
                }
            }

            /// <summary>
            /// Writes into result the point on the line of segment idx-1 to idx nearest pos and
            /// returns 1, or returns -1 when idx is past the last point; idx is first raised to at
            /// least m_minIndex+1.
            /// </summary>
            public int calcNearPoint(Vector3D pos, int idx, Vector3D result) {
                if (idx < m_minIndex+1) {
                    idx = m_minIndex+1;
                }
                if (idx >= m_posList.Length) {
                    return -1;
                }
                Vector3D startPos = m_posList[idx-1];
                Vector3D vec2 = new Vector3D();
                vec2.sub(pos, startPos);
                vec2.setY(0);
                vec2.setX((int)vec2.getX());
                vec2.setZ((int)vec2.getZ());
                float len = vec2.getLength();
                // A player within 1 unit of the segment start, after truncating the offset, gets
                // the start point itself.
                if (len < 1.0f) {
                    result.set(startPos);
                    return 1; 
                }
                Vector3D goalPos = m_posList[idx];
                Vector3D vec = new Vector3D();
                vec.sub(goalPos, startPos);
                vec.setY(0);
                float totalLen = vec.getLength();
                // A zero-length segment gives its end point.
                if (totalLen < 0.0001f) {
                    result.set(goalPos);
                    return 1;
                }
                vec.normalize();
                float inner = vec.getX() * vec2.getX() + vec.getZ() * vec2.getZ();
                // The return value 0 only comes from the first segment with the player behind its
                // start, and then result is that start. In every other case inner is not clamped,
                // so result may lie before startPos or beyond goalPos on the segment's line.
                if (inner < 0) {
                    // to near abroad area
                    if (idx == 1) {
                        // target is first area
                        result.set(startPos);
                        return 0;
                    }
                }
                Vector3D pos2 = new Vector3D();
                pos2.set(startPos.getX() + vec.getX()*inner, pos.getY(), startPos.getZ() + vec.getZ()*inner);
                result.set(pos2);
                return 1;
            }

            /// <summary>
            /// Returns the point to move toward: null without a path, m_goalPos when m_nowIndex is
            /// past the list, and otherwise a point about 200 units along the path beyond the
            /// player's projection onto the current segment.
            /// </summary>
            public Vector3D getTrackingPos(Vector3D pos) {
                if (m_posList == null) {
                    return null;
                }
                if (m_nowIndex >= m_posList.Length) {
                    return m_goalPos;
                }
                seekIndex(pos);
                // Look-ahead distance, in the same map units as the path points.
                float moveDist = 200;
                Vector3D nextPos = new Vector3D();
                int ret = calcNearPoint(pos, m_nowIndex, nextPos);
                // -1 means no segment is left to follow from m_nowIndex. In that case the point
                // after m_minIndex, clamped to the last one, is returned, or m_startPos when fewer
                // than two points exist.
                if (ret < 0) {
                    // unreachable
                    if (m_posList.Length < 2) {
                        return m_startPos;
                    }

                    int idx = m_minIndex+1;
                    if (idx >= m_posList.Length) {
                        idx = m_posList.Length - 1;
                    }
                    return m_posList[idx];

                } else if (ret == 0) {
                    //< change direction.
                    Vector3D dirVec = new Vector3D();
                    // The player is behind the first segment's start: if that start is 200 or more
                    // away it is returned directly, otherwise the rest of the 200 is spent walking
                    // the path from it.
                    dirVec.sub(nextPos, pos);
                    dirVec.setY(0);
                    float len = dirVec.getLength();
                    if (len >= moveDist) {
                        return nextPos;
                    }
                    moveDist -= len;
                }

                int nextIndex = m_nowIndex;
                Vector3D oldPos = m_posList[nextIndex];
                Vector3D vec = new Vector3D();
                // Walks from nextPos toward m_posList[nextIndex], spending moveDist. It stops
                // partway along the first segment longer than what is left, or returns m_goalPos
                // when the last point is reached first. E.g. with 200 to spend and 120 to the next
                // point, 80 is carried onto the following segment.
                while (moveDist > 0) {
                    vec.sub(oldPos, nextPos);
                    vec.setY(0);
                    float len = vec.getLength();
                    if (len > moveDist) {
                        vec.normalize();
                        vec.scale(moveDist);
                        nextPos.add(vec);
                        return nextPos;
                    }
                    moveDist -= len;
                    if (nextIndex + 1 >= m_posList.Length) {
                        // goal
                            return m_goalPos;
                    } else {
                        nextPos = new Vector3D(oldPos);
                        nextIndex++;
                        oldPos = m_posList[nextIndex];
                    }
                }
                // Reached only when the distance runs out exactly on a path point, which is then
                // returned.
                return nextPos;
            }
        
            /// <summary>
            /// Reads three Int32 header values (quest ID, a state value, point count), then an X
            /// and a Z Int32 for each point. The first point is also stored as m_startPos and the
            /// last as m_goalPos; with a single point, only m_startPos is set.
            /// </summary>
            public void recvTrackingQuestNaviPath(byte[] bytes, int bytesLength) {
                BinaryAdapter a = new BinaryAdapter(bytes, 0, bytesLength);
                m_startPos = new Vector3D();
                m_goalPos = new Vector3D();
            
                m_questId = a.readInt32();
                int state = a.readInt32();
                int pathNum = a.readInt32();
                // each path point holds two Int32 values after the three Int32 header values
                if (pathNum < 0 || pathNum > (bytesLength - 3 * 4) / (2 * 4)) {
                    pathNum = 0;
                }
                // No points clears the list and sets m_nowIndex to -1, so getTrackingPos returns
                // null; otherwise following starts with the segment ending at index 1.
                if (pathNum == 0) {
                    m_posList = null;
                    m_nowIndex = -1;
                } else {
                    m_posList = new Vector3D[pathNum];
                    m_nowIndex = 1;
                }
                for (int i=0; i<pathNum; ++i) {
                    int mapX = a.readInt32();
                    int mapZ = a.readInt32();
                    if (i == 0) {
                        m_startPos.setX(mapX);
                        m_startPos.setZ(mapZ);
                    } else if (i == pathNum-1) {
                        m_goalPos.setX(mapX);
                        m_goalPos.setZ(mapZ);
                    }
                    m_posList[i] = new Vector3D();
                    m_posList[i].setX(mapX);
                    m_posList[i].setZ(mapZ);
                }
            }
        }

        public class MovieSettingInfo {
		    public MovieType	m_type;
		    public String	    m_resourceId;
		    public int		    m_playSec;
	    }
        public enum MovieType {
		    OPENING = 1,
	    }
	
        private class QuestProgressInfo {
		    public int				m_questId;
		    public String[]			m_infoList;
		    public String			m_mapName;
		    public QuestProgressInfoType	m_type;
	    }
	
    	public enum QuestProgressInfoType {
		    NONE			= 0,
		    INFO			= 1,
		    INFO_USER		= 2,
		    INFO_MONSTER	= 3,
		    INFO_ITEM		= 4,
		    QUEST			= 5,
		    TRACKING		= 6,
	    }

        public enum ResumePhase {
            NONE = 0,		// !< 処理開始前 
            INIT = NONE,
            OPEN_WEB = 1,	// !< HTTPで全般的な情報を取得-> 中止で NONE へ
            BEGIN = 2,		// !< 	     -> 確認画面表示->中止で NONE -> OK で CONNETING へ
            CONNECTING = 3,	// !< 　　　　　 -> GP へ中央サーバ経由で接続伝令 -> エラーで ERROR へ / 転送完了で FINISH へ
            FINISH = 4,		// !< 処理終了(HTTPにも成功結果を通知済み)
            ERROR = 5,		// !< 処理終了(HTTPにもエラー結果を通知済み)
	    }

        /// <summary>[game/status]クエストプリズム情報</summary>
	    public class QuestPrizeResult	{
            public int					        m_result;			//!<[game/status]quest prize result
            public int					        m_chapterId;			//!<[game/status]quest chapterId
            public String				        m_msg;				//!<[game/status]user message description 
            /// <summary>
            /// Created with the object, so it is empty, not null, until prizes are added.
            /// </summary>
            public Dictionary<string, int>	    m_prizeList = new Dictionary<string, int>();	//!<[game/status]prize list  key:item name value:num

	    };
        public enum GAMEMODE {
            NONE = 0,
            INIT = NONE,
            LOGIN = 2,			/* サーバ用 ログイン画面 */
            CHARSERECT = 3,		/* サーバ用 キャラ選択中 */
            GRAPHICTITLE = 5,
            MAIN = 16,
            ZONEINITIALIZE = 17,	/* ゾーンログイン前、ゾーン内でキャラを選択し直した時 */
            ZONELOGIN = 18,		/* ゾーンログイン中 */
            CHARASEL = 32,		/* ゾーン用 キャラ選択中 */
            NEWS = 33,			/* お知らせ画面 */
            CHARASEL2 = 34,		/* キャラ作成中、ゾーンログイン前 */
    
            /// <summary>
            /// From here the values are written in the 0x0001xxxx block: ERRMESSAGE is 65537, and
            /// the decimal values 65538 to 65569 continue that block, while APP_EXIT and
            /// START_ROTATE start 0x0002xxxx.
            /// </summary>
            ERRMESSAGE = 0x00010001,          /* エラーメッセージ画面 */
            LEFTSAVERESOUCE = 65538, /* 省電モードに移行したメッセージ */
            GO_PLAYDIARY = 65539, /* プレイ日誌への遷移しますメッセージ */
            CONNECT_ACCOUNT = 65542, /* アカウント連動確認 */
            USER_POLICY = 65543, /* ユーザー規約 */
            END_TRIAL1 = 65552, /* 体験プレイ終了メッセージ1 */
            END_TRIAL2 = 65553, /* 体験プレイ終了メッセージ2 */
            NOCONTROL_ERROR = 65568, /* 操作不能時間が許容値を超えたとき */
            GO_SITE = 65569, /* Webブラウザをポップアップして開く */
            APP_EXIT = 0x00020001,       /* アプリケーション終了。ゲームループは回しますが何も処理せずに
                                            ひたすらFinish()を呼ぶまでループします */

            START_ROTATE = 0x00020002
        }
        /// <summary>スキルの発動可否</summary>
        public enum SkillEnableResult {
            OK,
            NULL,        //無し
            MP,
            HP,
            CHARGE,
            DOWNTIME,
            CASTING,
            NOTARGET,
            RANGE,
            MONSLOCKED,
        }

        public static class FirstNotice {
            /// <summary>
            /// Each notice kind has its own 0x1000 block, with values starting at 0x...001; the two
            /// book notices take the consecutive values 0x1001 and 0x1002.
            /// </summary>
            public const int BOOK_FLAG_GET          = 0x00001001;
            public const int BOOK_PAGE_COMPLETE     = 0x00001002;
            public const int ITEM_COLLECT_REGIST    = 0x00002001;
            public const int INVITED_PARTY          = 0x00003001;
            public const int SKILL_RANK_UP          = 0x00004001;
            public const int MONSTER_COLLECT_REGIST = 0x00005001;
            public const int PEP_EFFECT             = 0X00006001;
            public const int FRIENDS_POWER          = 0X00007001;
        }

        /// <summary>スキル暗転</summary>
        public enum DispSkillEffectMode {
            /// <summary>
            /// Declared without values, so ALL is 0, MINE 1, PARTY 2 and OFF 3.
            /// </summary>
            ALL,
            MINE,
            PARTY,
            OFF
        }

        /// <summary>Reproduction start callback</summary>
        public delegate void ReporStartRecordingNotify();
        /// <summary>Masked entire screen callback</summary>
        public delegate void ReproMaskFullScreenNotify();
        /// <summary>Recording stop the request callback</summary>
        public delegate void ReproPauseRecordingNotify();
        /// <summary>Completion of recording callback</summary>
        public delegate void ReproStopRecordingNotify();
        /// <summary>Entire screen mask release callback</summary>
        public delegate void ReproUnmaskFullScreenNotify();
        /// <summary>Whether under recording / reproduction determination callback</summary>
        public delegate bool ReproIsRecordingRequest();
        /// <summary>Stop within whether it is reproducing determination callback</summary>
        public delegate bool ReproIsPauseRecordingRequest();
        /// <summary>Setting Game Uid</summary>
        public delegate void SetGameUidNotify(string gameUid);
    }
}

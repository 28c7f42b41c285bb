/*
 * Keeps the client's list of nearby characters, monsters and NPCs from server results, and drives
 * their overhead name boards from that list. The game calls proceedRenewRequest to ask for a fresh
 * list about once a second and proceed to sync the boards. Messages reach recvMessage after
 * registerRecvMessage, and a renew result replaces the list wholesale while reusing objects
 * already known. Objects are identified by the (group ID, character ID) pair, and the board,
 * balloon-timer and emotion maps use that pair packed into one long. Boards are created on demand
 * and destroyed only in proceed, for objects gone from the list, or in destroyNameBB.
 */
using System.Collections.Generic;
using UnityEngine;
using Vector3D = belmelin.Vector3D;

namespace dradeVik
{
	/// <summary>
	/// 描画オブジェクト(キャラクター・モンスター・NPC)の管理: グループIDとキャラクターIDで引き、
	/// 選択中(ターゲット)のオブジェクトを答え、頭上に名前ボード (名前・HPバー・印・チャットの吹き出し) を出す。
	/// ゲーム中は周りの描画オブジェクトを定期的にサーバーに求め (CL_DRAWOBJECTMANAGER_RENEWREQUEST5)、
	/// 届いた結果 (SV_DRAWOBJECTMANAGER_RENEWRESULT5、DOR5Index の並び) でリストを入れ替える。
	/// 削除の通知 (SV_DRAWOBJECTMANAGER_DELETE_NOTIFY: int8 グループID, int32 キャラクターID) で1つ消す。
	/// 名前ボードには、結果のバフリスト (DORC_OFS_BUFF_LIST_*) のアイコンと、次の通知を出す (どれも int8 グループID, int32 キャラクターID から):
	///   スキルの詠唱 (SV_SKILLRANGE_EFFECT_NOTIFY: ..., string スキル名, int8 効果の種類, int32 効果範囲 cm, int32 詠唱時間 ms, int32 残り ms)、
	///   感情 (SV_EMOTION_NOTIFY: ..., int32 感情ID (CharacterNameBB の番号), int32 表示時間 ms、CDrawPopEmotion が持つ)、
	///   使ったスキル (SV_USEDSKILLINFO_NOTIFY: ..., int8 相手のグループID (0:無し), int32 相手のキャラクターID, string スキル名, int8 効果の種類):
	///   使った側と相手の頭上にアクションの吹き出し。
	/// オプションのキャラクターの表示数 (setCharaCreateMax) を超えるほかのプレイヤーは、結果の並びの後ろから出さない。
	/// </summary>
	public class DrawObjectManager : observer.IRecvMessageObserver
	{
		/// <summary>
		/// Replaced wholesale by each renew result. Every lookup is a linear scan over it.
		/// </summary>
		private List<DrawObjectManagerObject>	m_charaList = new List<DrawObjectManagerObject>();

		/// <summary>
		/// Stays set when a renew result drops the object, so getSelect may then return null. Only
		/// deleteObject and setSelect change it.
		/// </summary>
		private int		m_selectGroupId = -1;		// 選択中のグループID (-1:無し)
		private int		m_selectCharacterId = -1;	// 選択中のキャラクターID

		// 名前ボード: (グループID << 32 | キャラクターID) -> ボード、と吹き出しを消す時刻
		private const string PREFAB_NAME_BB = "prefabs/ekoNGUI/CharacterNameBB/CharacterNameBB";
		/// <summary>
		/// The key packs the group ID into the high 32 bits and the character ID into the low 32;
		/// see nameBBKey.
		/// </summary>
		private Dictionary<long, CharacterNameBB>	m_nameBBs = new Dictionary<long, CharacterNameBB>();
		/// <summary>
		/// Holds the Time.time at which each chat balloon is hidden. Entries are removed once they
		/// expire.
		/// </summary>
		private Dictionary<long, float>				m_balloonEnd = new Dictionary<long, float>();

		/// <summary>
		/// int.MaxValue means no limit on the other players kept from a result.
		/// </summary>
		private int		m_charaCreateMax = int.MaxValue;	// 出すほかのプレイヤーの数
		/// <summary>
		/// A missing key reads as 0 through TryGetValue in updateNameBB.
		/// </summary>
		private Dictionary<long, int>	m_emotionShown = new Dictionary<long, int>();	// ボードに出している感情ID

		private const float RENEW_INTERVAL_SEC = 1.0f;	// 周りの描画オブジェクトを求め直す間隔 (秒)
		/// <summary>
		/// Starts at 0, so the first proceedRenewRequest call sends at once.
		/// </summary>
		private float	m_renewWait = 0.0f;				// 次に求めるまでの秒数

		/// <summary>
		/// オブジェクトを消す (選択中なら選択も外す)
		/// </summary>
		public void deleteObject(int groupId, int characterId)
		{
			// Removes every entry with this ID pair. The board stays until the next proceed finds
			// the pair missing.
			m_charaList.RemoveAll(o => o.m_characterGroupId == groupId && o.m_characterId == characterId);
			if (groupId == m_selectGroupId && characterId == m_selectCharacterId)
			{
				setSelect(-1, -1);
			}
		}

		/// <summary>
		/// ターゲットを選ぶ (groupId -1 で外す)。GameDataSet のターゲット情報と行動モード (TGTACT_MODE_TARGET_PCNPC、
		/// 外せば TGTACT_MODE_NONE) を合わせ、自キャラをターゲットの方へ向ける
		/// </summary>
		public void setSelect(int groupId, int characterId)
		{
			m_selectGroupId = groupId;
			m_selectCharacterId = characterId;
			misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
			bool selected = groupId >= 0;
			// With no selection, the target fields are zeroed rather than set to -1.
			gds.m_nowTargetGroup = selected ? groupId : 0;
			gds.m_nowTargetId = selected ? characterId : 0;
			gds.m_nowTargetUserSelect = selected;
			gds.setTargetActionMode(selected ? misaRex.GameDataSet.TGTACT_MODE_TARGET_PCNPC : misaRex.GameDataSet.TGTACT_MODE_NONE);
			// getSelect runs after the new IDs are stored, so it returns the new target. It
			// returns null when deselecting or when the object isn't in the list.
			gds.lookAtTarget(getSelect(), false);
		}

		/// <summary>
		/// 選択中のオブジェクト (無ければ null)
		/// </summary>
		public DrawObjectManagerObject getSelect()
		{
			return getObject(m_selectGroupId, m_selectCharacterId);
		}

		public int getSelectGroupId()
		{
			return m_selectGroupId;
		}

		public int getSelectCharacterId()
		{
			return m_selectCharacterId;
		}

		public DrawObjectManagerObject getObject(int groupId, int characterId)
		{
			foreach (DrawObjectManagerObject o in m_charaList)
			{
				if (o.m_characterGroupId == groupId && o.m_characterId == characterId)
				{
					return o;
				}
			}
			return null;
		}

		public DrawObjectManagerObject getChara(int groupId, int characterId)
		{
			return getObject(groupId, characterId);
		}

		public int getCharaListNum()
		{
			return m_charaList.Count;
		}

		public DrawObjectManagerObject getCharaByIndex(int index)
		{
			// There is no bounds check: index must be below getCharaListNum.
			return m_charaList[index];
		}

		/// <summary>
		/// 毎フレーム (ゲーム中): 自キャラと描画オブジェクトそれぞれの頭上に名前ボード (CharacterNameBB) を置き、
		/// 名前・位置・モンスターのHPを合わせる。リストから消えたオブジェクトのボードは片付ける。
		/// チャットの吹き出しはオプションの秒数 (GameOptionDataSet.getSendBalloonShowSec) で消す。
		/// </summary>
		public void proceed()
		{
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			misaRex.GameDataSet gds = (misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
			misaRex.GameOptionDataSet opt = (misaRex.GameOptionDataSet)im.getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);
			// The player's own board is keyed by FRONTCHARACTER and m_myCharacterId, and it is
			// created on the first call.
			CharacterNameBB my = getNameBB(SORT_GROUP.FRONTCHARACTER, gds.m_myCharacterId);
			my.NameHeight = gds.m_myNameHeight;
			updateNameBB(my, gds.m_myStatus.GetName(), gds.m_myPos, opt.isDispNamePC());
			foreach (DrawObjectManagerObject o in m_charaList)
			{
				// Checked before getNameBB, which creates a missing board, so made is true only
				// when the board existed before this call.
				bool made = m_nameBBs.ContainsKey(nameBBKey(o.m_characterGroupId, o.m_characterId));
				CharacterNameBB bb = getNameBB(o.m_characterGroupId, o.m_characterId);
				updateNameBB(bb, o.m_name, o.m_nowPos, o.m_characterGroupId == SORT_GROUP.MONSTER ? opt.isDispNameMonster() : o.isNPC() ? opt.isDispNameNPC() : opt.isDispNamePC());
				if (o.m_characterGroupId == SORT_GROUP.MONSTER)
				{
					// m_hp is already a percent (see readObject), so 50 becomes a bar value of
					// 0.5.
					bb.SetHpBar(o.getNowHP() / 100f);	// HP はクライアントでは 1% 単位
				}
				if (made)
				{
					bb.SetBuffList(o.m_buffList, 0);	// 作ったフレームのボードは、始まるとき (BuffIconListBar.Start) にアイコンを消すので次のフレームから
				}
				// Remaining cast seconds, taken from the end time stored by the skill-range
				// notice. A value of 0 or less hides the bar.
				float castLeft = o.m_castEndTime - Time.time;
				if (castLeft > 0.0f)
				{
					// The ratio is remaining ms over total cast ms: 1.5 s left of a 3000 ms cast
					// gives 0.5, and the last argument is 1500.
					bb.SetSkillCastBar(o.m_castSkillName, o.m_castEffectType, -1, castLeft * 1000.0f / o.m_castTime, (int)(castLeft * 1000.0f));
				}
				else
				{
					bb.SetEnableSkillCastBar(false);
				}
				// パーティメンバーが狙っている描画オブジェクトの上に、そのメンバーの番号の印 (PartyTargetMark)
				int memberNo = (o.m_characterGroupId == SORT_GROUP.FRONTCHARACTER) ? gds.getPartyMemberNo(o.m_characterId) : 0;
				if (memberNo > 0 && getObject(o.m_targetGroupId, o.m_targetCharacterId) != null)
				{
					getNameBB(o.m_targetGroupId, o.m_targetCharacterId).AddPartyTargetMark(memberNo, o.m_characterId);
				}
			}
			// Iterates over a copy because entries are removed from m_nameBBs inside the loop.
			foreach (KeyValuePair<long, CharacterNameBB> e in new List<KeyValuePair<long, CharacterNameBB>>(m_nameBBs))
			{
				// The player's own board is never destroyed here, even though it isn't in
				// m_charaList.
				bool mine = e.Key == nameBBKey(SORT_GROUP.FRONTCHARACTER, gds.m_myCharacterId);
				// Decodes the key back: the high 32 bits give the group ID, and the int cast keeps
				// the low 32 as the character ID.
				if (!mine && getObject((int)(e.Key >> 32), (int)e.Key) == null)
				{
					Object.Destroy(e.Value.gameObject);
					m_nameBBs.Remove(e.Key);
					m_emotionShown.Remove(e.Key);
				}
				else if (m_balloonEnd.ContainsKey(e.Key) && Time.time >= m_balloonEnd[e.Key])
				{
					// Hides the balloon once Time.time reaches the stored end. Removing the entry
					// stops it from being hidden again each frame.
					e.Value.SetEnableChatBalloon(false);
					m_balloonEnd.Remove(e.Key);
				}
			}
		}

		public void registerRecvMessage(misaRex.RecvMessage rm)
		{
			// All five protocols are handled only in the MAIN game mode, and all are routed to
			// this object's recvMessage.
			rm.addRecvProcMap(misaRex.PROTOCOL_ID.SV_DRAWOBJECTMANAGER_RENEWRESULT5, this, misaRex.GameDataSet.GAMEMODE.MAIN, "DrawObjectManager");
			rm.addRecvProcMap(misaRex.PROTOCOL_ID.SV_DRAWOBJECTMANAGER_DELETE_NOTIFY, this, misaRex.GameDataSet.GAMEMODE.MAIN, "DrawObjectManager");
			rm.addRecvProcMap(misaRex.PROTOCOL_ID.SV_SKILLRANGE_EFFECT_NOTIFY, this, misaRex.GameDataSet.GAMEMODE.MAIN, "DrawObjectManager");
			rm.addRecvProcMap(misaRex.PROTOCOL_ID.SV_EMOTION_NOTIFY, this, misaRex.GameDataSet.GAMEMODE.MAIN, "DrawObjectManager");
			rm.addRecvProcMap(misaRex.PROTOCOL_ID.SV_USEDSKILLINFO_NOTIFY, this, misaRex.GameDataSet.GAMEMODE.MAIN, "DrawObjectManager");
		}

		/// <summary>毎フレーム (ゲーム中): RENEW_INTERVAL_SEC ごとに周りの描画オブジェクトを求める (1回目はすぐ)</summary>
		public void proceedRenewRequest(float frameTime)
		{
			// Counts down by frame time. At 0 or below it resets to one second and sends, so with
			// 0.4 s frames a request goes out on the first call and then every third call.
			m_renewWait -= frameTime;
			if (m_renewWait <= 0.0f)
			{
				m_renewWait = RENEW_INTERVAL_SEC;
				((misaRex.SendMessage)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.SENDMESSAGE)).clientDrawObjectManagerRenewRequest5();
			}
		}

		public void recvMessage(int protocolType, util.BinaryAdapter binAdp)
		{
			if (protocolType == misaRex.PROTOCOL_ID.SV_DRAWOBJECTMANAGER_DELETE_NOTIFY)
			{
				// The delete notice carries an int8 group ID and then an int32 character ID. C#
				// evaluates arguments left to right, so the reads happen in that order.
				deleteObject(binAdp.readInt8(), binAdp.readInt32());
				return;
			}
			if (protocolType != misaRex.PROTOCOL_ID.SV_DRAWOBJECTMANAGER_RENEWRESULT5)
			{
				// Every other registered notice starts with the same ID pair, which is read here
				// before recvNotify reads the rest.
				recvNotify(protocolType, binAdp.readInt8(), binAdp.readInt32(), binAdp);
				return;
			}
			// 描画情報キャラ格納: キャラ配置情報数 (DOR_OFS_CHARA_NUM) 個のキャラ情報が、繰り返し単位 (DOR_OFS_CHARA_DATA_ONE_SIZE) ごとに並ぶ
			byte[] data = binAdp.getBuff();
			int num = readInt(data, DOR5Index.DOR_OFS_CHARA_NUM, 4);
			int oneSize = readInt(data, DOR5Index.DOR_OFS_CHARA_DATA_ONE_SIZE, 4);
			List<DrawObjectManagerObject> list = new List<DrawObjectManagerObject>();
			int players = 0;
			for (int i = 0; i < num; i++)
			{
				// Entry i starts oneSize*i bytes after DOR_OFS_CHARA_BLOCK_TOP, so with oneSize
				// 200 the third entry starts 400 bytes after the block top.
				DrawObjectManagerObject o = readObject(data, DOR5Index.DOR_OFS_CHARA_BLOCK_TOP + oneSize * i);
				// Non-front objects are always kept, and the short-circuit means only front
				// characters are counted. With a max of 2, the third player in the result is
				// dropped.
				if (o.m_characterGroupId != SORT_GROUP.FRONTCHARACTER || ++players <= m_charaCreateMax)
				{
					list.Add(o);
				}
			}
			// Objects absent from the new result are dropped here, and the next proceed destroys
			// their boards. The selection IDs are kept.
			m_charaList = list;
		}

		// キャラクター (groupId, characterId) についての通知 (クラスの説明の並び)。持っていないキャラクター (アクションの吹き出しは、ボードの無いキャラクター) のものは捨てる
		private void recvNotify(int protocolType, int groupId, int characterId, util.BinaryAdapter binAdp)
		{
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			// May be null. The emotion notice doesn't use it, and the used-skill notice falls back
			// to the player's name.
			DrawObjectManagerObject o = getObject(groupId, characterId);
			switch (protocolType)
			{
			case misaRex.PROTOCOL_ID.SV_SKILLRANGE_EFFECT_NOTIFY:
				// For an unknown object, the rest of the message is not read.
				if (o != null)
				{
					o.m_castSkillName = binAdp.readString().ToString();
					o.m_castEffectType = binAdp.readInt8();
					binAdp.skipInt32();		// 効果範囲 (範囲のサークルは描かない)
					o.m_castTime = binAdp.readInt32();
					// Stores the end as now plus the remaining ms, so 2500 ms left gives Time.time
					// + 2.5 s. proceed turns this back into remaining time.
					o.m_castEndTime = Time.time + binAdp.readInt32() / 1000.0f;
				}
				break;
			case misaRex.PROTOCOL_ID.SV_EMOTION_NOTIFY:
				((gameMainParts.CDrawPopEmotion)im.getInstance(misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_DRAWPOPEMOTION)).addEmotion(groupId, characterId, binAdp.readInt32(), binAdp.readInt32());
				break;
			case misaRex.PROTOCOL_ID.SV_USEDSKILLINFO_NOTIFY:
				int targetGroupId = binAdp.readInt8();
				int targetId = binAdp.readInt32();
				string skillName = binAdp.readString().ToString();
				int effectType = binAdp.readInt8();
				CharacterNameBB bb, targetBB;
				// Balloons show only for ID pairs that already have a board, and the target's
				// balloon also needs the target's own board.
				if (m_nameBBs.TryGetValue(nameBBKey(groupId, characterId), out bb))
				{
					// When the ID pair isn't in the list, the name falls back to the player's own
					// name from GameDataSet.
					string name = (o != null) ? o.m_name.ToString() : ((misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET)).m_myStatus.GetName().ToString();
					bb.StartActionBalloon(skillName, string.Empty, name, true, effectType);
					if (m_nameBBs.TryGetValue(nameBBKey(targetGroupId, targetId), out targetBB))
					{
						targetBB.StartActionBalloon(skillName, string.Empty, name, false, effectType);
					}
				}
				break;
			}
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			// Wraps the raw bytes from offset 0 and forwards them to the BinaryAdapter overload.
			recvMessage(protocolType, new util.BinaryAdapter(data, 0, dataLength));
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}

		// キャラ情報 (DOR5Index.DORC_OFS_*) 1つを top から読む。持っているオブジェクトなら同じものを更新する
		private DrawObjectManagerObject readObject(byte[] data, int top)
		{
			int groupId = readInt(data, top + DOR5Index.DORC_OFS_GROUP_ID, 1);
			int characterId = readInt(data, top + DOR5Index.DORC_OFS_CHARACTER_ID, 4);
			// Reuses the existing instance for a known ID pair, so fields not read here, such as
			// the cast info, carry over between renews.
			DrawObjectManagerObject o = getObject(groupId, characterId) ?? new DrawObjectManagerObject();
			o.m_characterGroupId = groupId;
			o.m_characterId = characterId;
			o.m_name = new util.BinaryAdapter(data, top + DOR5Index.DORC_OFS_NAME, DOR5Index.CHARACTER_NAME_LENGTH).readStringFixed(DOR5Index.CHARACTER_NAME_LENGTH);
			o.m_nowPos.set(readInt(data, top + DOR5Index.DORC_OFS_POS_X, 4), readInt(data, top + DOR5Index.DORC_OFS_POS_Y, 4), readInt(data, top + DOR5Index.DORC_OFS_POS_Z, 4));
			int hpMax = readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_HPMAX, 4);		// HP100%指定分母
			// Multiplied as long before dividing so large HP values don't overflow int. For
			// example, HP 750 of 1000 gives 75, and a max of 0 or less gives 0.
			o.m_hp = (hpMax > 0) ? (int)((long)readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_HP, 4) * 100 / hpMax) : 0;	// クライアントでは 1% 単位
			o.m_modelRadiusXZ = readInt(data, top + DOR5Index.DORC_OFS_MODEL_RADIUS_XZ, 2);
			o.m_modelAddBattleRadiusXZ = readInt(data, top + DOR5Index.DORC_OFS_MODEL_ADD_BTL_R_XZ, 2);
			o.m_clientGMStatusFlags = readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_CLIENTGMSTATUSFLAGS, 4);
			o.m_lockMode = readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_LOCKMODE, 1);
			o.m_partyState = readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_PARTYSTATE, 1);
			o.m_questIcon = readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_QUEST_ICON, 1);
			o.m_stateFlags = readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_STATE_FLAGS, 4);
			o.m_targetGroupId = readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_TARGET_GROUP_ID, 4);
			o.m_targetCharacterId = readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_TARGET_CHARACTER_ID, 4);
			o.m_minimapIconId = readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_MINIMAP_ICON_ID, 1);
			o.m_friendState = readInt(data, top + DOR5Index.DORC_OFS_EXTDATA_FRIEND_STATE, 1);
			// The count is clamped to DORB_LIST_MAX, and each icon number sits DORB_ONE_SIZE bytes
			// after the previous one.
			o.m_buffList = new DrawObjBuffData[System.Math.Min(readInt(data, top + DOR5Index.DORC_OFS_BUFF_LIST_NUM, 2), DOR5Index.DORB_LIST_MAX)];
			for (int i = 0; i < o.m_buffList.Length; i++)
			{
				o.m_buffList[i] = new DrawObjBuffData();
				o.m_buffList[i].m_iconNo = readInt(data, top + DOR5Index.DORC_OFS_BUFF_LIST_TOP + DOR5Index.DORB_ONE_SIZE * i + DOR5Index.DORB_OFS_ICON_NO, 2);
			}
			return o;
		}

		// data の ofs から size バイト (1, 2, 4) のビッグエンディアンの数
		private static int readInt(byte[] data, int ofs, int size)
		{
			util.BinaryAdapter ba = new util.BinaryAdapter(data, ofs, size);
			// Size 1 uses readUByte and size 2 uses readInt16s; any other size reads 4 bytes with
			// readInt32.
			return (size == 1) ? ba.readUByte() : (size == 2) ? ba.readInt16s() : ba.readInt32();
		}

		/// <summary>キャラクター (グループID, キャラクターID) の名前ボード。無ければ作る</summary>
		public CharacterNameBB getNameBB(int groupId, int characterId)
		{
			CharacterNameBB bb;
			// New boards go under the 3D UI root and are tagged with their IDs, which updateNameBB
			// later reads back to build its key.
			if (!m_nameBBs.TryGetValue(nameBBKey(groupId, characterId), out bb))
			{
				GameObject root = WLUITools.FindUIRoot3D();
				bb = WLUITools.OpenPrefab(root, (GameObject)Resources.Load(PREFAB_NAME_BB), false).GetComponent<CharacterNameBB>();
				bb.setCharacterId(groupId, characterId);
				m_nameBBs.Add(nameBBKey(groupId, characterId), bb);
			}
			return bb;
		}

		/// <summary>
		/// キャラクター (自キャラか、持っている描画オブジェクト) の頭上にチャットの吹き出しを出す
		/// (オプションで吹き出しを出さないときは出さない)
		/// </summary>
		public void startChatBalloon(int groupId, int characterId, wrap.String name, wrap.String text)
		{
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			misaRex.GameOptionDataSet opt = (misaRex.GameOptionDataSet)im.getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);
			bool mine = groupId == SORT_GROUP.FRONTCHARACTER && characterId == ((misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET)).m_myCharacterId;
			// Skipped when balloons are off in the options, or when the ID pair is neither the
			// player nor in the list.
			if (!opt.isShowChatBalloon() || (!mine && getObject(groupId, characterId) == null))
			{
				return;
			}
			getNameBB(groupId, characterId).StartChatBalloon(name.ToString(), Color.white, string.Empty, Color.white,
				text.ToString(), Color.black, Color.white, false);
			// Overwrites any earlier end time, so a new chat restarts the timer. With a 5 s
			// option, the balloon stays until now + 5.
			m_balloonEnd[nameBBKey(groupId, characterId)] = Time.time + opt.getSendBalloonShowSec();
		}

		/// <summary>名前ボードをすべて片付ける (ゲーム画面を出るとき)</summary>
		public void destroyNameBB()
		{
			foreach (CharacterNameBB bb in m_nameBBs.Values)
			{
				Object.Destroy(bb.gameObject);
			}
			// Balloon timers and shown emotions are cleared too, so boards built later start
			// fresh.
			m_nameBBs.Clear();
			m_balloonEnd.Clear();
			m_emotionShown.Clear();
		}

		// 名前・表示・位置と、キャラクターに表示中の感情 (CDrawPopEmotion) が変わったらその吹き出し
		private void updateNameBB(CharacterNameBB bb, wrap.String name, Vector3D pos, bool dispName)
		{
			bb.CharacterName = name.ToString();
			bb.SetEnableNameGroup(dispName);
			bb.BasePosition = pos.getUnity();
			// The key comes from the IDs that getNameBB stored on the board.
			long key = nameBBKey(bb.CharacterGroupId, bb.CharacterId);
			int emotionId = ((gameMainParts.CDrawPopEmotion)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_DRAWPOPEMOTION)).getEmotionOne(bb.CharacterGroupId, bb.CharacterId);
			int shown;
			m_emotionShown.TryGetValue(key, out shown);
			// Acts only on a change: the previous emotion balloon is cleared before the new one is
			// set. A change from 3 to 5 clears 3 and then sets 5; the first time a key is seen,
			// the old value is 0.
			if (emotionId != shown)
			{
				bb.ClearEmotionBalloon(shown);
				bb.SetEmotionBalloon(emotionId);
				m_emotionShown[key] = emotionId;
			}
		}

		private static long nameBBKey(int groupId, int characterId)
		{
			// The character ID is cast to uint so a negative ID doesn't sign-extend over the group
			// bits. For example, (2, 5) gives 0x0000000200000005.
			return ((long)groupId << 32) | (uint)characterId;
		}

		public void setCharaCreateMax(int max)
		{
			m_charaCreateMax = max;
		}

		public void setDispEquipOther(bool disp)
		{
		}

		public void setShowShadow(bool show)
		{
		}

		public void setDispSilhouette(bool disp)
		{
		}

		/// <summary>
		/// 地面の高さを調べる: (x,z) の真上から下へマップのコライダーに当てる。
		/// 座標はゲーム座標 (Unity の x はゲームの -x)。当たらなければ y をそのまま返す。
		/// </summary>
		public static bool testHitGround(float x, float y, float z, out float groundY)
		{
			RaycastHit hit;
			// Starts GROUND_TEST_HEIGHT above y and casts twice that far down, so ground within
			// that height above or below y is found. X is negated into Unity space.
			Ray ray = new Ray(new Vector3(-x, y + GROUND_TEST_HEIGHT, z), Vector3.down);
			if (Physics.Raycast(ray, out hit, GROUND_TEST_HEIGHT * 2.0f))
			{
				groundY = hit.point.y;
				return true;
			}
			// On a miss, groundY equals the input y.
			groundY = y;
			return false;
		}

		private const float GROUND_TEST_HEIGHT = 10000.0f;	// 地面を探す高さ
	}
}

/*
 * Keeps the positions of player characters, monsters and NPCs from binary snapshots and moves each
 * one toward its latest reported position every frame. renewCharaPosList reads a snapshot, opens a
 * registration pass on one or two of the three CharaPosList instances (chosen by the snapshot's
 * first integer), registers each entry in the list for its group id, then swaps the new set in
 * with endRegist. A character already known keeps its current position and gets a speed toward the
 * new goal; a new character appears at its goal. proceed advances every list by a frame time, and
 * deadChara flags one entry.
 */
using System;

using wrap;

using belmelin;
using util;

namespace misaRex
{

	/// <summary>
	/// プレイヤー、モンスター、NPCの位置管理クラス
	/// </summary>
	public class CharaPosManager
	{
		/// <summary>
		/// Indexes into m_charaPosList; CHARAPOS_LIST_IDX_MAX is that array's length.
		/// </summary>
		public const int CHARAPOS_LIST_IDX_PC = 0;
		public const int CHARAPOS_LIST_IDX_MONSTER = 1;
		public const int CHARAPOS_LIST_IDX_NPC = 2;
		public const int CHARAPOS_LIST_IDX_MAX = 3;

		public class CharaPosData
		{
			public int m_characterId;
			public Vector3D m_goalPos = new Vector3D();
			public Vector3D m_nowPos = new Vector3D();
			/// <summary>
			/// Distance to the goal divided by the snapshot's time delta, or zero once the
			/// character is at rest.
			/// </summary>
			public float m_speed;
			/// <summary>
			/// Frame time saved up while a single step would be under 0.001, so very slow movement
			/// is applied once it adds up.
			/// </summary>
			public float m_addFrameTime;
			public int m_flags;
			public int m_genId;
		};

		/// <summary>
		/// Holds the current set as both an array and an id-keyed map; m_newList collects entries
		/// between beginRegist and endRegist.
		/// </summary>
		private class CharaPosList
		{
			public Hashtable m_nowMap = new Hashtable();
			public CharaPosData[] m_nowList;
			public Vector m_newList;
			public int m_genId;

			public void clear()
			{
				m_nowList = null;
				m_nowMap.clear();
				if (m_newList != null)
				{
					m_newList.removeAllElements();
					m_newList = null;
				}
				m_genId = 0;
			}

			public void beginRegist()
			{
				if (m_newList != null)
				{
					m_newList.removeAllElements();
					m_newList = null;
				}
				m_newList = new Vector();
				m_genId++;
			}

			/// <summary>
			/// Replaces the current set as a whole, so a character not registered since beginRegist
			/// drops out; without a pending m_newList the set ends up null.
			/// </summary>
			public void endRegist()
			{
				m_nowMap.clear();
				m_nowList = null;
				if (m_newList != null) {
					m_nowList = new CharaPosData[m_newList.size()];
					for (int a=0; a<m_newList.size(); a++) {
						CharaPosData p = (CharaPosData)m_newList.elementAt(a);
						m_nowList[a] = p;
						// If an id is registered twice in one pass, the array keeps both entries
						// and the map keeps the last.
						m_nowMap.put(p.m_characterId, p);
					}
					m_newList.removeAllElements();
					m_newList = null;
				}
			}

			/// <summary>
			/// Needs beginRegist first, because the entry is added to m_newList. The id lookup uses
			/// only the set from the previous endRegist.
			/// </summary>
			public void regist(int charaId, int posX, int posY, int posZ, int flags, int diffTime)
			{
				CharaPosData p = null;
				if (m_nowList != null) {
					if (m_nowMap.containsKey(charaId)) {
						p = (CharaPosData)m_nowMap.get(charaId);
					}
				}
				if (p != null) {
					p.m_goalPos.setX(posX);
					p.m_goalPos.setY(posY);
					p.m_goalPos.setZ(posZ);
					// Example: goal 30 units away, diffTime 3, giving speed 10. Speeds of 0.001 or
					// less snap to the goal instead.
					p.m_speed = p.m_goalPos.getDistance(p.m_nowPos);
					p.m_speed /= diffTime;
					p.m_addFrameTime = 0.0f;
					if (p.m_speed <= 0.001f)
					{
						p.m_nowPos.set(p.m_goalPos);
						p.m_speed = 0.0f;
					}
					p.m_flags = flags;
					p.m_genId = m_genId;
				}
				else
				{
					p = new CharaPosData();
					p.m_characterId = charaId;
					p.m_goalPos.setX(posX);
					p.m_goalPos.setY(posY);
					p.m_goalPos.setZ(posZ);
					p.m_nowPos.set(p.m_goalPos);
					p.m_addFrameTime = 0.0f;
					p.m_speed = 0.0f;
					p.m_flags = flags;
					p.m_genId = m_genId;
				}
				m_newList.addElement(p);
			}

			public void proceed(float frameTime)
			{
				if (m_nowList != null) {
					Vector3D v = new Vector3D();
					try {
					for (int a=0; a<m_nowList.Length; a++) {
						CharaPosData p = m_nowList[a];
						// Distance to move this step. Example: speed 10 with 0.5 accumulated time
						// moves 5 units.
						float diffTime = p.m_speed*(p.m_addFrameTime + frameTime);
						if (p.m_speed > 0.0f) {
							if (diffTime<0.001f) {
								p.m_addFrameTime += frameTime;
							} else {
								p.m_addFrameTime = 0.0f;
								v.setX(p.m_goalPos.getX() - p.m_nowPos.getX());
								v.setY(p.m_goalPos.getY() - p.m_nowPos.getY());
								v.setZ(p.m_goalPos.getZ() - p.m_nowPos.getZ());
								float l = v.getLengthXZ();
								// Closeness is measured in the XZ plane only; within one step plus
								// 1 unit, the character snaps to the goal and stops.
								if (l<0.001f || l<=(diffTime+1.0f)) {
									p.m_nowPos.set(p.m_goalPos);
									p.m_speed = 0.0f;
								} else {
									v.normalize();
									p.m_nowPos.setX(p.m_nowPos.getX() + v.getX()*diffTime);
									p.m_nowPos.setY(p.m_nowPos.getY() + v.getY()*diffTime);
									p.m_nowPos.setZ(p.m_nowPos.getZ() + v.getZ()*diffTime);
								}
							}
						}
					}
					} catch (Exception e) {
						// An exception stops the loop, so the remaining entries of this list are
						// not advanced this frame.
						Utilwl3d.log(2, "CharaPosManager.CharaPosList.proceed: e=" + e.ToString());
					}
				}
			}
		}

		private CharaPosList[] m_charaPosList;

		public CharaPosManager()
		{
			m_charaPosList = new CharaPosList[CHARAPOS_LIST_IDX_MAX];
			for (int a=0; a<m_charaPosList.Length; a++) {
				m_charaPosList[a] = new CharaPosList();
			}
		}

		public void clear()
		{
			for (int a=0; a<m_charaPosList.Length; a++) {
				m_charaPosList[a].clear();
			}
		}

		public void proceed(float frameTime)
		{
			for (int a=0; a<m_charaPosList.Length; a++) {
				m_charaPosList[a].proceed(frameTime);
			}
		}

		/// <summary>
		/// Returns the live array; it is null for an index out of range or before the first
		/// endRegist.
		/// </summary>
		public CharaPosData[] getCharaPosList(int idx)
		{
			if (idx>=0 && idx<m_charaPosList.Length) {
				return m_charaPosList[idx].m_nowList;
			}
			return null;
		}

		public void renewCharaPosList(byte[] bytes, int byteLength)
		{
			BinaryAdapter br = new BinaryAdapter(bytes , 0 , byteLength );
			int pcCount = 0;
			int monsterCount = 0;
			int npcCount = 0;
			// Selects the list to rebuild: 1 monsters, 2 NPCs, 3 PCs, anything else both PCs and
			// NPCs.
			int genType = br.readInt32();
			if (genType == 1) {
				m_charaPosList[CHARAPOS_LIST_IDX_MONSTER].beginRegist();
			} else if (genType == 2) {
				m_charaPosList[CHARAPOS_LIST_IDX_NPC].beginRegist();
			} else if (genType == 3) {
				m_charaPosList[CHARAPOS_LIST_IDX_PC].beginRegist();
			} else {
				m_charaPosList[CHARAPOS_LIST_IDX_PC].beginRegist();
				m_charaPosList[CHARAPOS_LIST_IDX_NPC].beginRegist();
			}
			// Integer division with a floor of 1 keeps the speed division from being by zero.
			// Example: 2500 gives 2, and 400 gives 0, then 1.
			int diffTime = br.readInt32() / 1000;
			if (diffTime<=0) diffTime = 1;
			int listCount  = br.readInt32();
			for ( int i = 0; i < listCount ; i ++ )
			{
				// Each record is a 1-byte group, a 4-byte id, 16-bit X and Z, and 4-byte flags. Y
				// is always registered as 0, and unknown groups are skipped.
				int groupId = br.readInt8();
				int characterId = br.readInt32();
				int posXX = br.readInt16();
				int posZZ = br.readInt16();
				int opt = br.readInt32();

				int listIdx = -1;
				if ( groupId == 1 )
				{
					listIdx = CHARAPOS_LIST_IDX_PC;
					pcCount++;
				}
				else if ( groupId == 64 )
				{
					listIdx = CHARAPOS_LIST_IDX_NPC;
					npcCount++;
				}
				else if ( groupId == 16 )
				{
					listIdx = CHARAPOS_LIST_IDX_MONSTER;
					monsterCount++;
				}
				if (listIdx>=0) {
					m_charaPosList[listIdx].regist(characterId, posXX, 0, posZZ, opt, diffTime);
				}
			}
			if (genType == 1) {
				m_charaPosList[CHARAPOS_LIST_IDX_MONSTER].endRegist();
			} else if (genType == 2) {
				m_charaPosList[CHARAPOS_LIST_IDX_NPC].endRegist();
			} else if (genType == 3) {
				m_charaPosList[CHARAPOS_LIST_IDX_PC].endRegist();
			} else {
				m_charaPosList[CHARAPOS_LIST_IDX_PC].endRegist();
				m_charaPosList[CHARAPOS_LIST_IDX_NPC].endRegist();
			}
		}

		/// <summary>
		/// Uses the same group mapping as renewCharaPosList and sets bit 0x10000000 on the first
		/// entry with a matching id. An unknown group or id, or an empty list, does nothing.
		/// </summary>
		public void deadChara(int groupId, int characterId)
		{
			int listIdx = -1;
			switch (groupId) {
			case 1:
				listIdx = CHARAPOS_LIST_IDX_PC;
				break;
			case 64:
				listIdx = CHARAPOS_LIST_IDX_NPC;
				break;
			case 16:
				listIdx = CHARAPOS_LIST_IDX_MONSTER;
				break;
			}
			if (listIdx<0) return;
			if (m_charaPosList[listIdx] != null) {
				CharaPosList p = m_charaPosList[listIdx];
				if (p.m_nowList == null) return;
				for (int a=0; a<p.m_nowList.Length; a++) {
					CharaPosData d = p.m_nowList[a];
					if (d != null) {
						if (d.m_characterId == characterId) {
							d.m_flags |= 0x10000000;
							return;
						}
					}
				}
			}
		}
	};
};

/*
 * Splits incoming frames by protocol ID and by current game mode, and hands each one to the
 * registered observers. One byte buffer is reused for every frame. Registration builds the
 * two-level map on demand. proceed copies each frame body into the buffer, counts it and passes it
 * to dispatch. dispatch then calls every observer listed for that protocol and mode.
 */
using System.Collections.Generic;
using TJL;
using observer;
using util;
using belmelin;

namespace misaRex
{
	/// <summary>
	/// 受信メッセージの振り分け。
	/// addRecvProcMap でプロトコルIDとゲームモードごとに受け手 (IRecvMessageObserver) を登録し、
	/// proceed (毎フレーム) が ITJL (INSTANCEID.TJL) の受信フレームをすべて読み、
	/// 今のゲームモードで登録された受け手に登録順に渡す (受け手ごとに新しい BinaryAdapter)。
	/// プロトコルごとの受信回数と受信バイト数を ProtocolCheck に数える。
	/// </summary>
	public class RecvMessage
	{
		/// <summary>プロトコルごとの受信集計</summary>
		public class ProtocolCheck
		{
			/// <summary>
			/// Sums the sizes returned by readData, so the four-byte protocol ID is not included.
			/// </summary>
			public long recivedByte;	// 受信した本体のバイト数の合計
			public int recvCount;		// 受信回数
		}

		private class RecvProc
		{
			public IRecvMessageObserver m_observer;
			public string m_name;

			public RecvProc(IRecvMessageObserver observer, string name)
			{
				m_observer = observer;
				m_name = name;
			}
		}

		// プロトコルID -> ゲームモード -> 受け手
		private Dictionary<int, Dictionary<GameDataSet.GAMEMODE, List<RecvProc>>> m_recvProcMap =
			new Dictionary<int, Dictionary<GameDataSet.GAMEMODE, List<RecvProc>>>();
		/// <summary>
		/// An entry is created the first time a protocol is received, so getProtocolCheck returns
		/// null for protocols never seen.
		/// </summary>
		private Dictionary<int, ProtocolCheck> m_protocolCheck = new Dictionary<int, ProtocolCheck>();
		/// <summary>
		/// Starts at 4096 bytes and only grows when a larger body arrives; every frame reuses it.
		/// </summary>
		private byte[] m_tempRecvData = new byte[4096];

		public RecvMessage()
		{
		}

		// 受信を受け手に登録する (同じ受け手の二重登録はしない)
		public void addRecvProcMap(int protocolId, IRecvMessageObserver observer, GameDataSet.GAMEMODE gameMode, string name)
		{
			Dictionary<GameDataSet.GAMEMODE, List<RecvProc>> modeMap;
			if (!m_recvProcMap.TryGetValue(protocolId, out modeMap))
			{
				modeMap = new Dictionary<GameDataSet.GAMEMODE, List<RecvProc>>();
				m_recvProcMap.Add(protocolId, modeMap);
			}
			List<RecvProc> list;
			if (!modeMap.TryGetValue(gameMode, out list))
			{
				list = new List<RecvProc>();
				modeMap.Add(gameMode, list);
			}
			// Duplicates are matched by reference, and only within the same protocol and mode. The
			// same observer can still be registered under other modes, and names are never
			// compared.
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].m_observer == observer)
				{
					return;
				}
			}
			list.Add(new RecvProc(observer, name));
		}

		// 受信本体を受ける一時バッファの大きさ (これより大きい本体を受けたときは広げる)
		public void setTempRecvDataSize(int size)
		{
			// Replaces the buffer outright. Setting it smaller than a later body is allowed,
			// because proceed enlarges it when needed.
			m_tempRecvData = new byte[size];
		}

		// プロトコルの受信集計。まだ受けていなければ null
		public ProtocolCheck getProtocolCheck(int protocolId)
		{
			ProtocolCheck pc;
			if (m_protocolCheck.TryGetValue(protocolId, out pc))
			{
				return pc;
			}
			return null;
		}

		// 受信済みのフレームを読み、受け手に渡す
		public void proceed()
		{
			InstanceManager im = InstanceManager.getInstance();
			ITJL tjl = (ITJL)im.getInstance(INSTANCEID.TJL);
			GameDataSet gds = (GameDataSet)im.getInstance(INSTANCEID.GAMEDATASET);
			if (tjl == null)
			{
				return;
			}
			// 受け手がゲームモードを変えたら、残りは次のモードで受ける (次のフレーム)
			while (!gds.isGameModeChangeRequested() && tjl.readBegin())
			{
				int length = tjl.readInt32();		// プロトコルID + 本体
				int protocolId = tjl.readInt32();
				// length covers the protocol ID plus the body. For example, length 20 leaves a
				// 16-byte body.
				int size = length - 4;
				if (m_tempRecvData.Length < size)
				{
					m_tempRecvData = new byte[size];
				}
				// The count readData returns replaces size. Only that many bytes are tallied and
				// dispatched.
				size = tjl.readData(m_tempRecvData, size);
				// The frame is closed before any observer runs, so observers read the buffer, not
				// the ITJL stream.
				tjl.readEnd();

				// Counting happens before dispatch, so frames that no one receives are still
				// tallied.
				ProtocolCheck pc = getProtocolCheck(protocolId);
				if (pc == null)
				{
					pc = new ProtocolCheck();
					m_protocolCheck.Add(protocolId, pc);
				}
				pc.recivedByte += size;
				pc.recvCount++;

				dispatch(protocolId, m_tempRecvData, size, gds.getGameMode());
			}
		}

		private void dispatch(int protocolId, byte[] data, int size, GameDataSet.GAMEMODE gameMode)
		{
			Dictionary<GameDataSet.GAMEMODE, List<RecvProc>> modeMap;
			List<RecvProc> list;
			// An unknown protocol, a mode with no entry, or an empty list is logged at level 3 and
			// the frame is dropped.
			if (!m_recvProcMap.TryGetValue(protocolId, out modeMap) || !modeMap.TryGetValue(gameMode, out list) || list.Count == 0)
			{
				Utilwl3d.log(3, "RecvMessage: no receiver protocolId=" + protocolId + " gameMode=" + gameMode + " size=" + size);
				return;
			}
			// 受け手が受信中に登録を増やしてもよいように写しで回す
			RecvProc[] procs = list.ToArray();
			for (int i = 0; i < procs.Length; i++)
			{
				// Each observer gets its own adapter spanning bytes 0 to size, and observers are
				// called in registration order.
				procs[i].m_observer.recvMessage(protocolId, new BinaryAdapter(data, 0, size));
			}
		}
	}
}

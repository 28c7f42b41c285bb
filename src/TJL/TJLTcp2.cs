/*
 * Implements the game's TCP transport. Each connection gets a background thread that connects and
 * then runs a read loop, while a second thread drains the send queue. The game loop and both
 * threads share state under m_lock, and m_connectNo tags each connection so that the threads of a
 * replaced connection drop out. connectReqTcp stores the endpoint and login data, queues a login
 * frame and starts the receive thread; the state then moves from CONNECTING to LOGIN, and to
 * CONNECTED or ERROR on the server's reply. The game loop reads frames with readBegin, readInt32,
 * readData and readEnd, builds frames with writeBegin, the write methods and writeEnd, and calls
 * proceed to deliver each error once and send forced heartbeats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

using String = wrap.String;
using PROTOCOL_ID = misaRex.PROTOCOL_ID;

namespace TJL
{
	/// <summary>
	/// TCP 通信 (ITJL)。
	/// フレーム: int32 長さ(この後に続くバイト数) + int32 プロトコルID + 本体。すべてビッグエンディアン。
	/// 文字列 (writeString32): int32 長さ + UTF-8 バイト列 + 0 終端 (長さは 0 終端を含む)。
	/// 接続とログイン: connectReqTcp が別スレッドで接続し、最初に CL_LOGIN_REQUEST を送る
	///   (本体: rpgkAuthSid, gameUid, siteUid, baseUid, platformType(int32), platformString, platformUid,
	///    userAgent, tty, locale, appId, appVer, osVer, uuid, worldId(int32), channelId(int32), gsId(int32)。
	///    int32 以外は文字列)。
	///   SV_LOGIN_REQUEST_RESULT_OK を受けると STATE_CONNECTED。その前に SV_LOGOUT_REQUEST_ONREASON
	///   (int32 理由 = ERROR_REASON の値、MAINTENANCE のときは続けて開始・終了の UNIX 秒 int32 x2 があってもよい)
	///   を受けるとその理由で STATE_ERROR。
	/// 受信は受信スレッドがフレームごとにキューへ積み、readBegin... readEnd で取り出す
	///   (readBegin の後、readInt32 で長さ、次の readInt32 でプロトコルID、readData で本体)。
	/// 送信は writeBegin (プロトコルIDから書く) ... writeEnd でフレームをキューに積み、送信スレッドが送る。
	/// ゲームループ側 (proceed, read*, write*) は待たない。
	/// </summary>
	public class TJLTcp2 : ITJL
	{
		/// <summary>
		/// The counter is static, so its totals add up across every instance and every reconnect.
		/// </summary>
		private static TJLByteCounter s_counter = new TJLByteCounter();

		public static long getTotalRecvBytes()
		{
			return s_counter.getTotalRecvBytes();
		}

		public static long getTotalSendBytes()
		{
			return s_counter.getTotalSendBytes();
		}

		public static string getRecvAveSize60secString()
		{
			return s_counter.getRecvAveSize60secString();
		}

		// 以下のフィールドは m_lock で守る (受信・送信スレッドと共有)
		private readonly object m_lock = new object();
		private int m_state = ITJLState.STATE_IDLE;
		private ITJLState.ERROR_REASON m_errorReason = ITJLState.ERROR_REASON.NONE;
		private string m_errMsg = string.Empty;
		private int m_errCount;
		/// <summary>
		/// Starts true so that proceed has nothing to report. setError clears it to arm exactly one
		/// notice.
		/// </summary>
		private bool m_errorNotified = true;
		/// <summary>
		/// True when the error struck partway through a frame.
		/// </summary>
		private bool m_interruptedIO;
		private DateTime m_mainteStartTime = DateTime.MinValue;
		private DateTime m_mainteEndTime = DateTime.MinValue;
		private DateTime m_lastSendRecvTime = DateTime.MinValue;

		private int m_connectNo;			// 接続ごとに増える。古い接続のスレッドは何もしない
		private TcpClient m_client;
		private Queue<byte[]> m_recvQueue = new Queue<byte[]>();
		private Queue<byte[]> m_sendQueue = new Queue<byte[]>();
		private int m_sendingNum;			// 送信スレッドが書き込み中のフレーム数
		private bool m_suspended;
		private int m_recvFrameSize;		// 受信途中のフレームの長さ (0: 受信途中でない)
		/// <summary>
		/// Bytes of the current frame body received so far, counted against m_recvFrameSize.
		/// </summary>
		private int m_recvFrameGot;
		private DateTime m_recvProgressTime = DateTime.MinValue;

		// 接続先とログイン情報 (再接続で使う)
		private string m_host;
		private int m_port;
		private int m_socketRecvBuff;
		private int m_socketSendBuff;
		private string m_url = string.Empty;
		private string[] m_loginStrings;	// rpgkAuthSid.. baseUid, platformString.. uuid
		private int m_platformType;
		private int m_worldId;
		private int m_channelId;
		private int m_gsId;

		// ゲームループ側だけが使う
		private bool m_running;
		private int m_sendBuffSize;
		private int m_tmpResponseSize;
		private byte[] m_readFrame;
		private int m_readPos;
		private MemoryStream m_writeBuf;
		/// <summary>
		/// Gates writeBegin. It is only touched by the game loop, so it is not locked.
		/// </summary>
		private bool m_writeOk = true;
		private bool m_errorResumeMode;
		/// <summary>
		/// Set by readEnd when a frame is larger than m_tmpResponseSize, and stays set until
		/// clearNeedGC.
		/// </summary>
		private bool m_needGC;
		private bool m_forceHeartBeat;
		private bool m_unityLoad;
		private bool m_resourceDownloading;
		private DateTime m_resourceRecvTime = DateTime.MinValue;
		private List<ITJLObserver> m_observers = new List<ITJLObserver>();

		public TJLTcp2()
		{
		}

		// proceed はこれが呼ばれてから動く
		public void run()
		{
			// Until this is called, proceed returns at once, so no error notices or forced
			// heartbeats happen.
			m_running = true;
		}

		public bool initialize(int recvBuff, int sendBuff, int tmpResponseSize)
		{
			lock (m_lock)
			{
				// These are read under the lock by startConnect when it creates each Connection.
				m_socketRecvBuff = recvBuff;	// ソケットの受信・送信バッファの大きさ
				m_socketSendBuff = sendBuff;
			}
			// Also used as the starting capacity of each write buffer. A value of 0 or below uses
			// 256.
			m_sendBuffSize = sendBuff;
			m_tmpResponseSize = tmpResponseSize;
			return true;
		}

		public bool cleanup()
		{
			lock (m_lock)
			{
				// cleanup keeps m_host, the login data, m_errCount and the observers, so
				// resumeReqTcp can still reconnect afterwards.
				closeConnection();
				m_recvQueue.Clear();
				m_state = ITJLState.STATE_IDLE;
				m_errorReason = ITJLState.ERROR_REASON.NONE;
				m_errMsg = string.Empty;
				m_errorNotified = true;
				m_interruptedIO = false;
				m_suspended = false;
			}
			m_readFrame = null;
			m_writeBuf = null;
			return true;
		}

		// エラーになったら一度だけ ITJLObserver に知らせる。強制ハートビートを送る
		public void proceed()
		{
			if (!m_running)
			{
				return;
			}
			int state;
			bool notify = false;
			lock (m_lock)
			{
				// The state is copied under the lock, and the observers are called after the lock
				// is released, so the network threads are not held up while observers run.
				state = m_state;
				if (state == ITJLState.STATE_ERROR && !m_errorNotified)
				{
					m_errorNotified = true;
					notify = true;
				}
			}
			if (notify)
			{
				execErrorObserver(state);
			}
			// When the state is not CONNECTED, the flag stays set and the heartbeat goes out on a
			// later proceed once login has finished.
			if (m_forceHeartBeat && state == ITJLState.STATE_CONNECTED)
			{
				m_forceHeartBeat = false;
				FrameWriter fw = new FrameWriter(PROTOCOL_ID.CL_HEARTBEAT_NOTIFY);
				enqueueSend(fw.finish());
			}
		}

		// HTTP はこの通信では使えない
		public void connectReqHttp(String url, String nullgwdocmo,
				String rpgkAuthSid, String gameUid, String siteUid, String baseUid,
				int platformType, String platformString, String platformUid, String userAgent,
				String tty, String locale, String appId, String appVer, String osVer, String uuid,
				int worldId, int channelId, int gsId)
		{
			lock (m_lock)
			{
				closeConnection();
				// This leaves the transport in STATE_ERROR with a notice armed, which the next
				// proceed reports to the observers.
				setError(ITJLState.ERROR_REASON.CONNECT_FAILED, "TJLTcp2: HTTP connection is not supported", false);
			}
		}

		public bool secondConnectReqHttp(int nextGSID)
		{
			return false;
		}

		public void connectReqTcp(String hostname, String url, String nullgwdocmo, int port,
				String rpgkAuthSid, String gameUid, String siteUid, String baseUid,
				int platformType, String platformString, String platformUid, String userAgent,
				String tty, String locale, String appId, String appVer, String osVer, String uuid,
				int worldId, int channelId, int gsId)
		{
			lock (m_lock)
			{
				// str turns a null wrap.String into an empty string, so later writes never see
				// null.
				m_host = str(hostname);
				m_port = port;
				m_url = str(url);
				m_loginStrings = new string[] {
					str(rpgkAuthSid), str(gameUid), str(siteUid), str(baseUid),
					str(platformString), str(platformUid), str(userAgent), str(tty), str(locale),
					str(appId), str(appVer), str(osVer), str(uuid) };
				m_platformType = platformType;
				m_worldId = worldId;
				m_channelId = channelId;
				m_gsId = gsId;
				// startConnect expects the lock to be held, which this block provides.
				startConnect();
			}
		}

		// 同じ接続先へ、ゲームサーバIDだけ変えて接続し直す
		public bool secondConnectReqTcp(int nextGSID)
		{
			lock (m_lock)
			{
				// m_host stays null only until connectReqTcp has run. close and cleanup do not
				// clear it.
				if (m_host == null)
				{
					return false;
				}
				m_gsId = nextGSID;
				startConnect();
				return true;
			}
		}

		// 同じ接続先・ログイン情報で接続し直す
		public bool resumeReqTcp()
		{
			lock (m_lock)
			{
				if (m_host == null)
				{
					return false;
				}
				startConnect();
				return true;
			}
		}

		// 受信済みで未読のフレーム数 + 未送信のフレーム数
		public int sendRecvCount()
		{
			lock (m_lock)
			{
				// m_sendingNum covers the frame that the writer has taken but not finished
				// writing.
				return m_recvQueue.Count + m_sendQueue.Count + m_sendingNum;
			}
		}

		public bool close()
		{
			lock (m_lock)
			{
				closeConnection();
				m_recvQueue.Clear();
				// Unlike cleanup, close keeps the error reason and message. Bumping the connection
				// number inside closeConnection makes both threads stop.
				m_state = ITJLState.STATE_CLOSED;
			}
			m_readFrame = null;
			return true;
		}

		// 送信キューが空で、書き込み中のものもない
		public bool sendWaitTest()
		{
			lock (m_lock)
			{
				return m_sendQueue.Count == 0 && m_sendingNum == 0;
			}
		}

		public void sendWaitClear()
		{
			lock (m_lock)
			{
				// Only frames not yet taken by the writer are dropped. A frame already being
				// written still goes out.
				m_sendQueue.Clear();
			}
		}

		public bool isWriteOk()
		{
			return m_writeOk;
		}

		public void setWriteOkMode(bool writeOk)
		{
			m_writeOk = writeOk;
		}

		public bool isErrorResumeMode()
		{
			return m_errorResumeMode;
		}

		public void setErrorResumeMode(bool resume)
		{
			m_errorResumeMode = resume;
		}

		public int getErrCount()
		{
			lock (m_lock)
			{
				return m_errCount;
			}
		}

		// 受信済みで未読のフレーム数
		public int getStackSize()
		{
			lock (m_lock)
			{
				return m_recvQueue.Count;
			}
		}

		public int getTmpResponseSize()
		{
			return m_tmpResponseSize;
		}

		// 中断中は受信フレームを渡さず、送信もしない (接続は保つ)
		public bool suspendNetwork()
		{
			lock (m_lock)
			{
				m_suspended = true;
			}
			return true;
		}

		public bool resumeNetwork()
		{
			lock (m_lock)
			{
				m_suspended = false;
				Monitor.PulseAll(m_lock);
			}
			return true;
		}

		public void onApplicationPause(bool pause)
		{
			if (pause)
			{
				suspendNetwork();
			}
			else
			{
				resumeNetwork();
			}
		}

		public void resumeStart()
		{
			resumeReqTcp();
		}

		public ITJLState.NET_TYPE getNetType()
		{
			return ITJLState.NET_TYPE.TCP;
		}

		public int getState()
		{
			lock (m_lock)
			{
				return m_state;
			}
		}

		public ITJLState.ERROR_REASON getErrorReason()
		{
			lock (m_lock)
			{
				return m_errorReason;
			}
		}

		public DateTime getMainteStartTime()
		{
			lock (m_lock)
			{
				return m_mainteStartTime;
			}
		}

		public DateTime getMainteEndTime()
		{
			lock (m_lock)
			{
				return m_mainteEndTime;
			}
		}

		public String getLastSendRecvTime()
		{
			lock (m_lock)
			{
				return new String(m_lastSendRecvTime.ToString("yyyy/MM/dd HH:mm:ss"));
			}
		}

		// フレームの途中で切れたか
		public bool isInterruptedIO()
		{
			lock (m_lock)
			{
				return m_interruptedIO;
			}
		}

		public String getConnectUrl()
		{
			lock (m_lock)
			{
				if (m_url.Length != 0)
				{
					return new String(m_url);
				}
				return new String(m_host + ":" + m_port);
			}
		}

		// 読み出し中のフレームから size バイトまで写す。写したバイト数を返す
		public int readData(byte[] data, int size)
		{
			// n is clamped to the bytes left. For example, with a 20-byte frame after two
			// readInt32 calls (position 8), readData(buf, 100) copies 12 bytes. This needs a prior
			// successful readBegin, because m_readFrame is null otherwise.
			int n = Math.Min(size, m_readFrame.Length - m_readPos);
			Array.Copy(m_readFrame, m_readPos, data, 0, n);
			m_readPos += n;
			return n;
		}

		public int readInt32()
		{
			// After readBegin, the first call returns the length field (frame size minus 4) and
			// the second returns the protocol ID.
			int v = getInt32(m_readFrame, m_readPos);
			m_readPos += 4;
			return v;
		}

		// 次の受信フレームの読み出しを始める。ない (または中断中) なら false
		public bool readBegin()
		{
			lock (m_lock)
			{
				// While suspended, frames stay in the queue and come out after resumeNetwork.
				if (m_suspended || m_recvQueue.Count == 0)
				{
					return false;
				}
				m_readFrame = m_recvQueue.Dequeue();
			}
			m_readPos = 0;
			return true;
		}

		public bool readEnd()
		{
			if (m_readFrame == null)
			{
				return false;
			}
			if (m_readFrame.Length > m_tmpResponseSize)
			{
				m_needGC = true;	// 大きなフレームを受け取った
			}
			m_readFrame = null;
			return true;
		}

		// WWW は HTTP 通信のもの。TCP にはない
		public miveVan.DownloadResourceInfo ReadWWW()
		{
			return null;
		}

		public bool writeInt32(int writeData)
		{
			if (m_writeBuf == null)
			{
				return false;
			}
			// putBytes writes the low bytes in big-endian order. For example, writeInt16(0x12345)
			// writes 0x23 0x45.
			putBytes(m_writeBuf, writeData, 4);
			return true;
		}

		public bool writeInt16(int writeData)
		{
			if (m_writeBuf == null)
			{
				return false;
			}
			putBytes(m_writeBuf, writeData, 2);
			return true;
		}

		public bool writeInt8(int writeData)
		{
			if (m_writeBuf == null)
			{
				return false;
			}
			putBytes(m_writeBuf, writeData, 1);
			return true;
		}

		public bool writeByte(byte writeData)
		{
			if (m_writeBuf == null)
			{
				return false;
			}
			m_writeBuf.WriteByte(writeData);
			return true;
		}

		public bool writeData(byte[] data, int size)
		{
			if (m_writeBuf == null)
			{
				return false;
			}
			m_writeBuf.Write(data, 0, size);
			return true;
		}

		public bool writeString32(String writeString)
		{
			if (m_writeBuf == null)
			{
				return false;
			}
			putString32(m_writeBuf, str(writeString));
			return true;
		}

		// ログイン済みで書き込み可のときだけ書き始められる。続けてプロトコルIDを writeInt32 で書く
		public bool writeBegin()
		{
			// getState takes the lock. Any write buffer left unfinished from an earlier writeBegin
			// is discarded here.
			if (!m_writeOk || getState() != ITJLState.STATE_CONNECTED)
			{
				return false;
			}
			m_writeBuf = new MemoryStream(m_sendBuffSize > 0 ? m_sendBuffSize : 256);
			// Placeholder for the length, so the caller's first writeInt32 lands at offset 4 as
			// the protocol ID.
			putBytes(m_writeBuf, 0, 4);	// 長さ (writeEnd で埋める)
			return true;
		}

		public bool writeEnd()
		{
			if (m_writeBuf == null)
			{
				return false;
			}
			byte[] frame = m_writeBuf.ToArray();
			m_writeBuf = null;
			// The length excludes its own 4 bytes. For example, a protocol ID plus 8 body bytes
			// makes a 16-byte array with a length field of 12.
			setInt32(frame, 0, frame.Length - 4);
			// Returns false, and the frame is dropped, if the state left CONNECTED after
			// writeBegin.
			return enqueueSend(frame);
		}

		// サーバからの要求への応答の書き終わり。送り方は writeEnd と同じ
		public bool writeResEnd()
		{
			return writeEnd();
		}

		public bool isNeedGC()
		{
			return m_needGC;
		}

		public void clearNeedGC()
		{
			m_needGC = false;
		}

		// { 状態, エラー理由, エラー回数, 未読の受信フレーム数, 未送信のフレーム数 }
		public int[] getInfo()
		{
			lock (m_lock)
			{
				return new int[] { m_state, (int)m_errorReason, m_errCount, m_recvQueue.Count, m_sendQueue.Count + m_sendingNum };
			}
		}

		public int getType()
		{
			return (int)getNetType();
		}

		public void addObserver(ITJLObserver obs)
		{
			// Adding an observer that is already registered has no effect.
			if (!m_observers.Contains(obs))
			{
				m_observers.Add(obs);
			}
		}

		public void removeObserver(ITJLObserver obs)
		{
			m_observers.Remove(obs);
		}

		public void removeAllObservers()
		{
			m_observers.Clear();
		}

		public bool execErrorObserver(int state)
		{
			bool done = false;
			// The list is copied so that observers can add or remove observers during the
			// callback. Every observer is called, and the result is true if any of them returned
			// true.
			ITJLObserver[] list = m_observers.ToArray();
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i].TJLStateError(state))
				{
					done = true;
				}
			}
			return done;
		}

		// Unity のロード中は受信の停滞を数えない (getStopProgressTime)
		public void UnityLoadFlag(bool flag)
		{
			m_unityLoad = flag;
		}

		public void updateRecvHeartBeatResponseTime()
		{
			lock (m_lock)
			{
				m_lastSendRecvTime = DateTime.Now;
			}
		}

		public String getErrMsg()
		{
			lock (m_lock)
			{
				return new String(m_errMsg);
			}
		}

		public bool isForceHeartBeat()
		{
			return m_forceHeartBeat;
		}

		// true にすると次の proceed で CL_HEARTBEAT_NOTIFY (本体なし) を送る
		public void setForceHeartBeat(bool force)
		{
			m_forceHeartBeat = force;
		}

		public bool isNowResourceDownloading()
		{
			return m_resourceDownloading;
		}

		public void setNowResourceDownloading(bool downloading)
		{
			m_resourceDownloading = downloading;
			if (downloading)
			{
				m_resourceRecvTime = DateTime.Now;
			}
		}

		public void updateResourceRecvTime()
		{
			m_resourceRecvTime = DateTime.Now;
		}

		// リソースダウンロード中、最後にリソースを受けてからのミリ秒
		public int getStopResourceDownloadTime()
		{
			if (!m_resourceDownloading)
			{
				return 0;
			}
			// For example, if the last resource arrived 1.5 seconds ago, this returns about 1500.
			return (int)(DateTime.Now - m_resourceRecvTime).TotalMilliseconds;
		}

		// 受信途中のフレームの受信済みの割合 (0..1)。受信途中でなければ 0
		public float getProgress()
		{
			lock (m_lock)
			{
				if (m_recvFrameSize <= 0)
				{
					return 0f;
				}
				// Both values count body bytes after the length field. For example, a body of 1000
				// bytes with 250 received gives 0.25.
				return m_recvFrameGot / (float)m_recvFrameSize;
			}
		}

		// 受信途中のフレームが最後に進んでからのミリ秒 (受信途中でない、Unity ロード中なら 0)
		public int getStopProgressTime()
		{
			lock (m_lock)
			{
				if (m_recvFrameSize <= 0 || m_unityLoad)
				{
					return 0;
				}
				return (int)(DateTime.Now - m_recvProgressTime).TotalMilliseconds;
			}
		}

		//------------------------------------------------------------
		// 接続 (m_lock の中で呼ぶ)

		private void startConnect()
		{
			// closeConnection empties the send queue, so the login frame queued below is the first
			// thing the new writer sends. Resetting m_errorNotified to true also drops any notice
			// not yet delivered.
			closeConnection();
			m_recvQueue.Clear();
			m_state = ITJLState.STATE_CONNECTING;
			m_errorReason = ITJLState.ERROR_REASON.NONE;
			m_errMsg = string.Empty;
			m_errorNotified = true;
			m_interruptedIO = false;

			FrameWriter login = new FrameWriter(PROTOCOL_ID.CL_LOGIN_REQUEST);
			// The login body order is the first four strings, platformType, the remaining nine
			// strings, then worldId, channelId and gsId.
			for (int i = 0; i < 4; i++)
			{
				login.putString(m_loginStrings[i]);
			}
			login.putInt(m_platformType);
			for (int i = 4; i < m_loginStrings.Length; i++)
			{
				login.putString(m_loginStrings[i]);
			}
			login.putInt(m_worldId);
			login.putInt(m_channelId);
			login.putInt(m_gsId);
			// The frame goes straight into the queue because enqueueSend accepts frames only in
			// CONNECTED, and the state here is CONNECTING.
			m_sendQueue.Enqueue(login.finish());

			// The Connection captures m_connectNo after closeConnection has raised it, so this
			// connection is the current one.
			Connection con = new Connection(this, m_connectNo, m_host, m_port, m_socketRecvBuff, m_socketSendBuff);
			Thread th = new Thread(con.connectAndRead);
			th.IsBackground = true;
			th.Name = "TJLTcp2 recv";
			th.Start();
		}

		// 今の接続をやめる。そのスレッドは以後何もしない
		private void closeConnection()
		{
			// Raising the number makes isCurrent false for the old connection's threads.
			m_connectNo++;
			if (m_client != null)
			{
				// The old threads may then fail on the closed client, and fail ignores that
				// because their connection is no longer current.
				m_client.Close();
				m_client = null;
			}
			m_sendQueue.Clear();
			m_sendingNum = 0;
			m_recvFrameSize = 0;
			// Wakes a writer waiting on the lock so it sees that it is no longer current and
			// returns.
			Monitor.PulseAll(m_lock);
		}

		private void setError(ITJLState.ERROR_REASON reason, string msg, bool interrupted)
		{
			// The caller holds the lock. m_errCount counts every error and is reset by none of the
			// shown paths.
			m_state = ITJLState.STATE_ERROR;
			m_errorReason = reason;
			m_errMsg = msg;
			m_errCount++;
			m_errorNotified = false;
			m_interruptedIO = interrupted;
		}

		private bool enqueueSend(byte[] frame)
		{
			lock (m_lock)
			{
				if (m_state != ITJLState.STATE_CONNECTED)
				{
					return false;
				}
				m_sendQueue.Enqueue(frame);
				// Wakes the writer, which waits on the same lock for a non-empty queue.
				Monitor.PulseAll(m_lock);
			}
			return true;
		}

		/// <summary>
		/// 1回の接続の受信スレッドと送信スレッド。connectNo が今のものでなくなったら終わる
		/// </summary>
		private class Connection
		{
			private TJLTcp2 m_owner;
			/// <summary>
			/// The value of m_connectNo when this connection started, compared by isCurrent.
			/// </summary>
			private int m_no;
			private string m_host;
			private int m_port;
			private int m_recvBuff;
			private int m_sendBuff;
			private NetworkStream m_stream;

			public Connection(TJLTcp2 owner, int no, string host, int port, int recvBuff, int sendBuff)
			{
				m_owner = owner;
				m_no = no;
				m_host = host;
				m_port = port;
				m_recvBuff = recvBuff;
				m_sendBuff = sendBuff;
			}

			private bool isCurrent()
			{
				return m_owner.m_connectNo == m_no;
			}

			private void fail(ITJLState.ERROR_REASON reason, string msg, bool interrupted)
			{
				lock (m_owner.m_lock)
				{
					// A failure from a replaced connection is ignored, so it cannot overwrite the
					// state of a newer connection.
					if (!isCurrent())
					{
						return;
					}
					m_owner.closeConnection();
					m_owner.setError(reason, msg, interrupted);
				}
			}

			public void connectAndRead()
			{
				TcpClient client = new TcpClient();
				try
				{
					client.NoDelay = true;
					if (m_recvBuff > 0)
					{
						client.ReceiveBufferSize = m_recvBuff;
					}
					if (m_sendBuff > 0)
					{
						client.SendBufferSize = m_sendBuff;
					}
					// Connect blocks this background thread, outside the lock, so the game loop is
					// never held up.
					client.Connect(m_host, m_port);
				}
				catch (Exception e)
				{
					client.Close();
					fail(ITJLState.ERROR_REASON.CONNECT_FAILED, "connect " + m_host + ":" + m_port + ": " + e.Message, false);
					return;
				}
				lock (m_owner.m_lock)
				{
					// A close or a new connect request may have happened while Connect was
					// blocking. In that case this client is discarded.
					if (!isCurrent())
					{
						client.Close();
						return;
					}
					m_owner.m_client = client;
					m_stream = client.GetStream();
					// The writer starts after this, so the login frame queued by startConnect goes
					// out while the state is LOGIN.
					m_owner.m_state = ITJLState.STATE_LOGIN;
				}
				Thread writer = new Thread(writeLoop);
				writer.IsBackground = true;
				writer.Name = "TJLTcp2 send";
				writer.Start();
				readLoop();
			}

			private void writeLoop()
			{
				while (true)
				{
					byte[] frame;
					lock (m_owner.m_lock)
					{
						// The writer sleeps while the queue is empty or the network is suspended.
						// enqueueSend, resumeNetwork, closeConnection and loginReply all pulse it
						// awake.
						while (isCurrent() && (m_owner.m_sendQueue.Count == 0 || m_owner.m_suspended))
						{
							Monitor.Wait(m_owner.m_lock);
						}
						if (!isCurrent())
						{
							return;
						}
						frame = m_owner.m_sendQueue.Dequeue();
						// Counting the frame in flight keeps sendWaitTest false until the write
						// has finished.
						m_owner.m_sendingNum++;
					}
					try
					{
						// The write runs outside the lock, so a slow socket does not block the
						// game loop.
						m_stream.Write(frame, 0, frame.Length);
					}
					catch (Exception e)
					{
						fail(ITJLState.ERROR_REASON.IO_ERROR, "send: " + e.Message, true);
						return;
					}
					s_counter.addSend(frame.Length);
					lock (m_owner.m_lock)
					{
						// The count is only lowered while current, because closeConnection already
						// reset it to 0 for the next connection.
						if (isCurrent())
						{
							m_owner.m_sendingNum--;
							m_owner.m_lastSendRecvTime = DateTime.Now;
						}
					}
				}
			}

			// size バイト読むまで待つ。切れたら false (エラーは設定済み)
			private bool readFully(byte[] buf, int offset, int size, bool inFrame)
			{
				// Read can return fewer bytes than asked, so the loop repeats. For example, if 2
				// of the 4 header bytes arrive and then the peer closes, the result is
				// DISCONNECTED with interrupted set to true.
				int got = 0;
				while (got < size)
				{
					int n;
					try
					{
						n = m_stream.Read(buf, offset + got, size - got);
					}
					catch (Exception e)
					{
						fail(ITJLState.ERROR_REASON.IO_ERROR, "recv: " + e.Message, inFrame || got > 0);
						return false;
					}
					// A Read returning 0 means the peer closed the stream.
					if (n <= 0)
					{
						fail(ITJLState.ERROR_REASON.DISCONNECTED, "closed by the server", inFrame || got > 0);
						return false;
					}
					got += n;
					if (inFrame)
					{
						// Progress is recorded only for frame bodies, which getProgress and
						// getStopProgressTime report.
						lock (m_owner.m_lock)
						{
							m_owner.m_recvFrameGot = got;
							m_owner.m_recvProgressTime = DateTime.Now;
						}
					}
				}
				return true;
			}

			private void readLoop()
			{
				byte[] head = new byte[4];
				while (true)
				{
					if (!readFully(head, 0, 4, false))
					{
						return;
					}
					int len = getInt32(head, 0);
					// The length must cover at least the 4-byte protocol ID. For example, a length
					// of 12 means a 16-byte frame.
					if (len < 4)
					{
						fail(ITJLState.ERROR_REASON.IO_ERROR, "bad frame length " + len, true);
						return;
					}
					// The frame keeps its length header, so the reader's first readInt32 returns
					// the length.
					byte[] frame = new byte[4 + len];
					Array.Copy(head, frame, 4);
					lock (m_owner.m_lock)
					{
						m_owner.m_recvFrameSize = len;
						m_owner.m_recvFrameGot = 0;
						m_owner.m_recvProgressTime = DateTime.Now;
					}
					if (!readFully(frame, 4, len, true))
					{
						return;
					}
					s_counter.addRecv(frame.Length);
					lock (m_owner.m_lock)
					{
						// Frames that finish after this connection was replaced are discarded.
						if (!isCurrent())
						{
							return;
						}
						m_owner.m_recvFrameSize = 0;
						m_owner.m_lastSendRecvTime = DateTime.Now;
						// The frame is queued before loginReply, so login replies also reach the
						// game loop through readBegin. closeConnection does not empty this queue.
						m_owner.m_recvQueue.Enqueue(frame);
						if (m_owner.m_state == ITJLState.STATE_LOGIN)
						{
							loginReply(frame);
						}
					}
				}
			}

			// ログイン結果待ちの間に受けたフレーム (m_lock の中)
			private void loginReply(byte[] frame)
			{
				// The protocol ID sits right after the length field. Other IDs received during
				// login are only queued and do not change the state.
				int id = getInt32(frame, 4);
				if (id == PROTOCOL_ID.SV_LOGIN_REQUEST_RESULT_OK)
				{
					m_owner.m_state = ITJLState.STATE_CONNECTED;
					Monitor.PulseAll(m_owner.m_lock);
				}
				else if (id == PROTOCOL_ID.SV_LOGOUT_REQUEST_ONREASON)
				{
					ITJLState.ERROR_REASON reason = ITJLState.ERROR_REASON.ACCOUNT;
					// A frame too short to hold a reason (less than 12 bytes: length, ID and
					// reason) is treated as ACCOUNT.
					if (frame.Length >= 12)
					{
						reason = (ITJLState.ERROR_REASON)getInt32(frame, 8);
					}
					if (reason == ITJLState.ERROR_REASON.MAINTENANCE && frame.Length >= 20)
					{
						// The cast to uint makes seconds above int.MaxValue convert as positive
						// times instead of negative ones.
						m_owner.m_mainteStartTime = DateTimeOffset.FromUnixTimeSeconds((uint)getInt32(frame, 12)).LocalDateTime;
						m_owner.m_mainteEndTime = DateTimeOffset.FromUnixTimeSeconds((uint)getInt32(frame, 16)).LocalDateTime;
					}
					// This read loop stops on its next failed read, because its connection is no
					// longer current.
					m_owner.closeConnection();
					m_owner.setError(reason, "login refused: " + reason, false);
				}
			}
		}

		//------------------------------------------------------------
		// ビッグエンディアンの読み書き

		private static string str(String s)
		{
			return s == null ? string.Empty : s.ToString();
		}

		private static int getInt32(byte[] buf, int pos)
		{
			// Reads big-endian. For example, the bytes 00 00 01 02 give 258.
			return (buf[pos] << 24) | (buf[pos + 1] << 16) | (buf[pos + 2] << 8) | buf[pos + 3];
		}

		private static void setInt32(byte[] buf, int pos, int v)
		{
			buf[pos] = (byte)(v >> 24);
			buf[pos + 1] = (byte)(v >> 16);
			buf[pos + 2] = (byte)(v >> 8);
			buf[pos + 3] = (byte)v;
		}

		private static void putBytes(MemoryStream ms, int v, int bytes)
		{
			for (int i = bytes - 1; i >= 0; i--)
			{
				ms.WriteByte((byte)(v >> (8 * i)));
			}
		}

		// int32 長さ + UTF-8 + 0 終端
		private static void putString32(MemoryStream ms, string s)
		{
			byte[] b = System.Text.Encoding.UTF8.GetBytes(s);
			// The length counts the terminator. For example, "abc" is written as length 4 followed
			// by 61 62 63 00, and an empty string is written as length 1 followed by 00.
			putBytes(ms, b.Length + 1, 4);
			ms.Write(b, 0, b.Length);
			ms.WriteByte(0);
		}

		// トランスポート自身が送るフレーム (ログイン、ハートビート)
		private class FrameWriter
		{
			private MemoryStream m_ms = new MemoryStream();

			public FrameWriter(int protocolId)
			{
				// Writes the length placeholder and then the protocol ID, matching the layout that
				// writeBegin produces for callers.
				putBytes(m_ms, 0, 4);
				putBytes(m_ms, protocolId, 4);
			}

			public void putInt(int v)
			{
				putBytes(m_ms, v, 4);
			}

			public void putString(string s)
			{
				putString32(m_ms, s);
			}

			public byte[] finish()
			{
				byte[] frame = m_ms.ToArray();
				// Fills in the length the same way writeEnd does: the array size minus the 4
				// length bytes.
				setInt32(frame, 0, frame.Length - 4);
				return frame;
			}
		}
	}
}

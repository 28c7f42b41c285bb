/*
 * Declares the contract for a communication library. It is set up with receive, send and
 * temporary-response buffer sizes. It opens an HTTP or TCP connection that carries account,
 * platform, app, world, channel and server identifiers, and it can reconnect to another server id.
 * Data goes through typed write calls and read calls, and each group has its own begin and end
 * methods. The remaining members report state, errors, the maintenance window, heartbeat and
 * download progress, and register ITJLObserver callbacks for handling errors.
 */
namespace TJL {
	using System;

	using String = wrap.String;


	using IProgressObserver = observer.IProgressObserver;
	using IDownloadResource = miveVan.IDownloadResource;
	using Matrix = belmelin.Matrix;

	/// <summary>
	/// 通信ライブラリインターフェース
	/// </summary>
	public interface ITJL {
		// 実行状態更新(setUnityだけでは動かない)
		void run();

		// initialize &  finalize
		bool initialize(int recvBuff, int sendBuff, int tmpResponseSize);
		bool cleanup();

		// Proceed
		void proceed();

		// 通信開始
		void connectReqHttp(String url, String nullgwdocmo,
				String rpgkAuthSid, String gameUid, String siteUid, String baseUid,
				int platformType, String platformString, String platformUid, String userAgent,
				String tty, String locale, String appId, String appVer, String osVer, String uuid,
				int worldId, int channelId, int gsId);

		// 再接続要求を出す
		bool secondConnectReqHttp(int nextGSID);

		// Tcp通信開始
		void connectReqTcp(String hostname, String url, String nullgwdocmo, int port,
				String rpgkAuthSid, String gameUid, String siteUid, String baseUid,
				int platformType, String platformString, String platformUid, String userAgent,
				String tty, String locale, String appId, String appVer, String osVer, String uuid,
				int worldId, int channelId, int gsId);

		// 再接続
		bool secondConnectReqTcp(int nextGSID);

		// リジューム要求
		bool resumeReqTcp();

		int sendRecvCount();

		bool close();

		// 内部バッファ処理が終わったかどうか
		bool sendWaitTest();

		void sendWaitClear();


		bool isWriteOk();

		void setWriteOkMode(bool writeOk);
		/// <summary>
		/// This getter pairs with setErrorResumeMode below, in the same way isWriteOk pairs with
		/// setWriteOkMode.
		/// </summary>
		bool isErrorResumeMode();

		void setErrorResumeMode(bool resume);

		int getErrCount();

		int getStackSize();

		int getTmpResponseSize();

		/// <summary>
		/// ネットワークを中断する(protocolFrameworkと通信の中断のみ)
		/// </summary>
		/// <returns></returns>
		bool suspendNetwork();

		/// <summary>
		/// ネットワークを再開する(protocolFrameworkと通信の再開のみ)
		/// </summary>
		/// <returns></returns>
		bool resumeNetwork();

		void onApplicationPause(bool pause);

		void resumeStart();

		/// <summary>
		/// The network type and error reason come back as ITJLState enums, while getState below
		/// returns a plain int.
		/// </summary>
		ITJLState.NET_TYPE getNetType();

		int		getState();

		ITJLState.ERROR_REASON getErrorReason();

		/// <summary>
		/// The maintenance start and end come back as DateTime, but getLastSendRecvTime returns a
		/// wrap.String instead.
		/// </summary>
		DateTime getMainteStartTime();

		DateTime getMainteEndTime();

		String getLastSendRecvTime();

		/// <summary>
		/// IO途中エラーかどうか
		/// </summary>
		/// <returns></returns>
		bool isInterruptedIO();

		String getConnectUrl();

		int readData(byte[] data, int size);

		int readInt32();

		bool readBegin();

		bool readEnd();

		/// <summary>
		/// WWWインスタンスの参照を取得.
		/// (別スレッドから直接読む場合は、isProceedingWwwは使用出来ない.)
		/// </summary>
		/// <returns>内部で保持しているWWWインスタンス</returns>
		miveVan.DownloadResourceInfo ReadWWW();

		bool writeInt32(int writeData);

		/// <summary>
		/// writeInt16 and writeInt8 take an int, like writeInt32, so the caller does not narrow the
		/// value before passing it.
		/// </summary>
		bool writeInt16(int writeData);

		bool writeInt8(int writeData);

		bool writeByte(byte writeData);

		bool writeData(byte[] data, int size);

		/// <summary>
		/// String here is the wrap.String alias from the top of the file, not System.String.
		/// </summary>
		bool writeString32(String writeString);

		bool writeBegin();

		bool writeEnd();

		bool writeResEnd();

		bool isNeedGC();

		void clearNeedGC();

		int[] getInfo();

		int getType();

		// ITJLObserverを登録する
		void addObserver(ITJLObserver obs);

		// ITJLObserverを削除
		void removeObserver(ITJLObserver obs);

		// ITJLObserverを全部
		void removeAllObservers();

		// エラー対応が行われているObserverの実行を行う
		// 実行が行われたらtrueを返す
		bool execErrorObserver(int state);

		void UnityLoadFlag(bool flag);

		// 心臓マッサージ(生存チェック)更新
		void updateRecvHeartBeatResponseTime();

		String getErrMsg();

		// 強制的なハートビートを送るかのフラグ
		bool isForceHeartBeat();

		void setForceHeartBeat(bool force);

		bool isNowResourceDownloading();

		void setNowResourceDownloading(bool downloading);

		void updateResourceRecvTime();

		/// <summary>
		/// The stall times for resource downloads and for progress are returned as int, and only
		/// getProgress returns a float.
		/// </summary>
		int getStopResourceDownloadTime();

		float getProgress();

		int getStopProgressTime();

	} // interface ITJL
} // namespace TJL {

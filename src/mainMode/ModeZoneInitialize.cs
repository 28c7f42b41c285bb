/*
 * Stores a server zone change in the game data set and then moves the game to ZONELOGIN.
 * registerRecvMessage attaches the handler under three game modes, so the packet can arrive before
 * this mode is active. m_received remembers it until proceed in this mode performs the switch.
 * During MAIN, recvMessage itself first switches to ZONEINITIALIZE. exit clears the flag, so the
 * next entry waits for a new request.
 */
using observer;
using util;
using misaRex;

namespace mainMode
{
	/// <summary>
	/// ゾーンログイン前のモード (キャラクターを選んだ後)。サーバからのゾーン移動要求
	/// (SV_ZONE_CHANGE_REQUEST: int32 ゾーンID, String マップ名, int32 ゾーンサーバID, float x, y, z, 向き) を待ち、
	/// 受け取ったゾーンと位置を GameDataSet に入れて ZONELOGIN へ進む。
	/// 要求はキャラクター選択の結果のすぐ後に来ることがあるので、GameMain が起動時に作って CHARASEL2 でも受ける。
	/// ゲーム中 (MAIN) に受けたとき (ワープ) は、ここへ戻って新しいゾーンに入り直す。
	/// </summary>
	public class ModeZoneInitialize : PROTOCOL_ID, IMainMode, IRecvMessageObserver
	{
		private InstanceManager m_im = InstanceManager.getInstance();
		private GameDataSet m_iGDS;
		private GameStartBackgroundDraw m_gsbd;
		/// <summary>
		/// Set only by recvMessage after every field has been stored. Checked by proceed and reset
		/// by exit.
		/// </summary>
		private bool m_received;

		public void registerRecvMessage(RecvMessage rm)
		{
			rm.addRecvProcMap(SV_ZONE_CHANGE_REQUEST, this, GameDataSet.GAMEMODE.CHARASEL2, "ModeZoneInitialize");
			// The same ID is registered once for each mode in which the request may arrive.
			rm.addRecvProcMap(SV_ZONE_CHANGE_REQUEST, this, GameDataSet.GAMEMODE.ZONEINITIALIZE, "ModeZoneInitialize");
			rm.addRecvProcMap(SV_ZONE_CHANGE_REQUEST, this, GameDataSet.GAMEMODE.MAIN, "ModeZoneInitialize");
		}

		public void cleanUp()
		{
			m_gsbd = (GameStartBackgroundDraw)m_im.getInstance(INSTANCEID.GAMESTART_BACKGROUND_DRAW);
			// The background draws its connection info while this mode waits.
			m_gsbd.showConnectInfo(true);
		}

		public void recvMessage(int protocolId, BinaryAdapter binAdp)
		{
			// The data set is fetched here, not in cleanUp. Because proceed uses it only after
			// m_received is set, it is always assigned by then.
			m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
			m_iGDS.m_zoneId = binAdp.readInt32();
			m_iGDS.m_mapName = binAdp.readString();
			m_iGDS.m_gsId = binAdp.readInt32();
			// Declarators are evaluated in order, so x, y and z are read in packet order.
			float x = readFloat(binAdp), y = readFloat(binAdp), z = readFloat(binAdp);
			m_iGDS.m_myPos.set(x, y, z);
			m_iGDS.m_myRotate = readFloat(binAdp);
			m_received = true;
			if (m_iGDS.getGameMode() == GameDataSet.GAMEMODE.MAIN)
			{
				m_iGDS.setGameMode(GameDataSet.GAMEMODE.ZONEINITIALIZE, "ModeZoneInitialize.recvMessage()");
			}
		}

		// float は IEEE754 のビットを int32 で送る
		public static float readFloat(BinaryAdapter binAdp)
		{
			// The int32 is turned back into the float with the same bits, for example 0x3F800000
			// becomes 1.0f. GetBytes and ToSingle use the same byte order, so the bits survive the
			// round trip.
			return System.BitConverter.ToSingle(System.BitConverter.GetBytes(binAdp.readInt32()), 0);
		}

		// 受信の他の形は使わない (SyncItemManager と同じ)
		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}

		public void start()
		{
		}

		public void proceed()
		{
			if (m_received)
			{
				// Checked every frame, so the switch happens on the first frame after the request
				// has been received.
				m_iGDS.setGameMode(GameDataSet.GAMEMODE.ZONELOGIN, "ModeZoneInitialize.proceed()");
			}
		}

		public void resumeEventProceed()
		{
		}

		public void keyEventProceed()
		{
		}

		public void draw()
		{
			m_gsbd.draw(GetType().Name);
		}

		public void exitDraw(GameDataSet.GAMEMODE nextGameMode)
		{
		}

		public void exit()
		{
			// A request remembered from before would otherwise skip the wait on the next entry.
			m_received = false;
		}

		public void rotateSetting()
		{
			m_gsbd.rotateSetting();
		}
	}
}

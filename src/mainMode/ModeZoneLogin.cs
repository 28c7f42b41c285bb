/*
 * Runs the zone-login step. cleanUp fetches the shared game data and background drawer, registers
 * this object for SV_ZONE_IN_NOTIFY under the ZONELOGIN mode, then acknowledges the zone change
 * with the stored zone id. When the notify arrives, recvMessage records the ids and switches the
 * game to MAIN. Drawing and rotation go to the game-start background, and the other interface
 * members do nothing.
 */
using observer;
using util;
using misaRex;

namespace mainMode
{
	/// <summary>
	/// ゾーンログイン中のモード。ゾーン移動要求に了解 (CL_ZONE_CHANGE_REQUEST_RESULT_OK) を返し、
	/// サーバのゾーン入場通知 (SV_ZONE_IN_NOTIFY: int32 キャラクターID, int32 ゾーンID) を受けたら MAIN へ進む。
	/// </summary>
	public class ModeZoneLogin : PROTOCOL_ID, IMainMode, IRecvMessageObserver
	{
		private InstanceManager m_im = InstanceManager.getInstance();
		private GameDataSet m_iGDS;
		private GameStartBackgroundDraw m_gsbd;

		public void cleanUp()
		{
			// m_iGDS and m_gsbd stay null until cleanUp runs, and recvMessage, draw, exitDraw and
			// rotateSetting all dereference them.
			m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
			m_gsbd = (GameStartBackgroundDraw)m_im.getInstance(INSTANCEID.GAMESTART_BACKGROUND_DRAW);
			RecvMessage rm = (RecvMessage)m_im.getInstance(INSTANCEID.RECV_MESSAGE);
			rm.addRecvProcMap(SV_ZONE_IN_NOTIFY, this, GameDataSet.GAMEMODE.ZONELOGIN, "ModeZoneLogin");
			SendMessage sm = (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);
			sm.clientZoneChangeRequestResultOk(m_iGDS.m_zoneId);
		}

		public void recvMessage(int protocolId, BinaryAdapter binAdp)
		{
			// Character id is read before zone id, in wire order; the zone id replaces the one
			// sent in cleanUp.
			m_iGDS.m_myCharacterId = binAdp.readInt32();
			m_iGDS.m_zoneId = binAdp.readInt32();
			// 続けて届くもの (パーティ、フレンド) は MAIN で受ける
			m_iGDS.setGameMode(GameDataSet.GAMEMODE.MAIN, "ModeZoneLogin.recvMessage()");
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
			m_gsbd.showConnectInfo(false);
		}

		public void exit()
		{
		}

		public void rotateSetting()
		{
			m_gsbd.rotateSetting();
		}
	}
}

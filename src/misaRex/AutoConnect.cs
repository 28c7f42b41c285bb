/*
 * Runs a three-phase connection state machine on the shared ITJL instance. IDLE starts a connect
 * when enabled, CONNECT_WAIT polls the library state until it is connected or has failed, and
 * CONNECTED watches for a drop. A failure returns the phase to IDLE but leaves an error state, and
 * IDLE only connects while isError is false. So nothing retries until cleanup resets the state to
 * NONE. Game data supplies the port, ids and game uid when the connect starts.
 */
using System.Globalization;
using TJL;
using belmelin;

using String = wrap.String;

namespace misaRex
{
	/// <summary>
	/// サーバへの自動接続。UseConnect が ON の間、proceed (毎フレーム) が ITJL (INSTANCEID.TJL) で
	/// 接続とログインを始め、その結果を ConnectState / ConnectPhase にする。
	/// 接続先はクライアントの設定ファイル Resources/settings.json の "host" と "port"。
	/// エラーになったら cleanup されるまでそのまま (再試行は呼び出し側: CharacterListManager)。
	/// </summary>
	public class AutoConnect
	{
		public enum USE_CONNECT
		{
			OFF,
			ON,
		}

		public enum CONNECT_STATE
		{
			NONE,
			CONNECTING,
			CONNECTED,
			CONNECT_ERROR,				// 接続できない、切断された、設定ファイルがない
			RPGK_AUTH_ACCOUNT_ERROR,	// ログインでアカウントを拒まれた
			MAINTENANCE,				// メンテナンス中
			NO_GS_ERROR,				// 指定のゲームサーバが動いていない
		}

		public enum CONNECT_PHASE
		{
			IDLE,			// 何もしていない (未接続、エラー後)
			CONNECT_WAIT,	// 接続・ログイン結果待ち
			CONNECTED,		// ログイン済み
		}


		private USE_CONNECT m_useConnect = USE_CONNECT.OFF;
		private CONNECT_STATE m_state = CONNECT_STATE.NONE;
		private CONNECT_PHASE m_phase = CONNECT_PHASE.IDLE;
		/// <summary>
		/// Not reset by cleanup; it holds until clearUseAliveGsId is called.
		/// </summary>
		private bool m_useAliveGsId;

		public AutoConnect()
		{
		}

		public USE_CONNECT UseConnect
		{
			get { return m_useConnect; }
			set { m_useConnect = value; }
		}

		public CONNECT_STATE ConnectState
		{
			get { return m_state; }
		}

		public CONNECT_PHASE ConnectPhase
		{
			get { return m_phase; }
		}

		public bool isError()
		{
			return m_state == CONNECT_STATE.CONNECT_ERROR ||
				m_state == CONNECT_STATE.RPGK_AUTH_ACCOUNT_ERROR ||
				m_state == CONNECT_STATE.MAINTENANCE ||
				m_state == CONNECT_STATE.NO_GS_ERROR;
		}

		/// <summary>
		/// Connected and connecting are judged by the phase, so an error state with phase IDLE
		/// counts as neither.
		/// </summary>
		public bool isConnected()
		{
			return m_phase == CONNECT_PHASE.CONNECTED;
		}

		public bool isConnecting()
		{
			return m_phase == CONNECT_PHASE.CONNECT_WAIT;
		}

		public bool isMaintenance()
		{
			return m_state == CONNECT_STATE.MAINTENANCE;
		}

		public bool isNoGsError()
		{
			return m_state == CONNECT_STATE.NO_GS_ERROR;
		}

		// 次の接続は、選んだゲームサーバではなく動いているどれか (gsId 0) にする
		public void useAliveGsId()
		{
			m_useAliveGsId = true;
		}

		public void clearUseAliveGsId()
		{
			m_useAliveGsId = false;
		}

		// 接続を切って初めの状態に戻す
		public void cleanup()
		{
			// The library connection is torn down before the fields return to their initial
			// values, which also turns UseConnect OFF.
			ITJL tjl = (ITJL)InstanceManager.getInstance().getInstance(INSTANCEID.TJL);
			tjl.cleanup();
			m_useConnect = USE_CONNECT.OFF;
			m_state = CONNECT_STATE.NONE;
			m_phase = CONNECT_PHASE.IDLE;
		}

		public void proceed()
		{
			ITJL tjl = (ITJL)InstanceManager.getInstance().getInstance(INSTANCEID.TJL);
			switch (m_phase)
			{
				case CONNECT_PHASE.IDLE:
					if (m_useConnect == USE_CONNECT.ON && !isError())
					{
						startConnect(tjl);
					}
					break;

				case CONNECT_PHASE.CONNECT_WAIT:
					{
						// STATE_CONNECTING and STATE_LOGIN mean still in progress; any other
						// library state except STATE_CONNECTED is treated as a failure.
						int state = tjl.getState();
						if (state == ITJLState.STATE_CONNECTED)
						{
							m_state = CONNECT_STATE.CONNECTED;
							m_phase = CONNECT_PHASE.CONNECTED;
						}
						else if (state != ITJLState.STATE_CONNECTING && state != ITJLState.STATE_LOGIN)
						{
							setError(tjl);
						}
					}
					break;

				case CONNECT_PHASE.CONNECTED:
					if (tjl.getState() != ITJLState.STATE_CONNECTED)
					{
						setError(tjl);
					}
					break;
			}
		}

		private void startConnect(ITJL tjl)
		{
			string host = BootOption.getHost();
			// With no host the state becomes CONNECT_ERROR while the phase stays IDLE, so isError
			// blocks further attempts and nothing is logged.
			if (host == null)
			{
				m_state = CONNECT_STATE.CONNECT_ERROR;
				return;
			}

			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			// For example, after useAliveGsId the request carries gsId 0 instead of gds.m_gsId.
			int gsId = m_useAliveGsId ? 0 : gds.m_gsId;
			String empty = new String(string.Empty);
			// Unused text arguments all share one empty String; the culture name and app version
			// are passed as text.
			tjl.connectReqTcp(new String(host), empty, empty, gds.m_connectionTCPPort,
				empty, gds.getGameUid(), empty, empty,
				0, empty, empty, empty,
				empty, new String(CultureInfo.CurrentCulture.Name), empty, new String("" + util.AppInfo.appVersion), empty, empty,
				gds.m_worldId, gds.m_channelId, gsId);
			m_state = CONNECT_STATE.CONNECTING;
			m_phase = CONNECT_PHASE.CONNECT_WAIT;
		}

		private void setError(ITJL tjl)
		{
			switch (tjl.getErrorReason())
			{
				case ITJLState.ERROR_REASON.ACCOUNT:
					m_state = CONNECT_STATE.RPGK_AUTH_ACCOUNT_ERROR;
					break;
				case ITJLState.ERROR_REASON.MAINTENANCE:
					m_state = CONNECT_STATE.MAINTENANCE;
					break;
				case ITJLState.ERROR_REASON.NO_GS:
					m_state = CONNECT_STATE.NO_GS_ERROR;
					break;
				default:
					m_state = CONNECT_STATE.CONNECT_ERROR;
					break;
			}
			// Going back to IDLE with an error state set stops proceed from reconnecting.
			m_phase = CONNECT_PHASE.IDLE;
			Utilwl3d.log(4, "AutoConnect: " + m_state + " " + tjl.getErrMsg().ToString());
		}
	}
}

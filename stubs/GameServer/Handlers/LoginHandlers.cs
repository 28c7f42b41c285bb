// Stands in for the game server: the log-in as the client's TJLTcp2 does it, and the heartbeat.
namespace ServerStandIn
{
	public static class LoginHandlers
	{
		public static void Register(GameServer server)
		{
			server.SetHandler(Protocol.CL_LOGIN_REQUEST, login);
			server.SetHandler(Protocol.CL_HEARTBEAT_NOTIFY, heartbeat);
			server.SetHandler(Protocol.CL_ACCOUNT_ACTION_NOTIFY, accountAction);
		}

		// CL_LOGIN_REQUEST: String rpgkAuthSid, gameUid, siteUid, baseUid, int platformType, String platformString,
		//   platformUid, userAgent, tty, locale, appId, appVer, osVer, uuid, int worldId, channelId, gsId
		// -> SV_LOGIN_REQUEST_RESULT_OK: int trialLimitLevel, int trialLimitExp, int courseFlags, int 0 (no model-info
		//    resources), int bootParam (the feature switches: GameDataSet.setBootParam), or, when the world's account has a loginRefusal,
		//    SV_LOGOUT_REQUEST_ONREASON: int reason [, int mainteStart, int mainteEnd (reason 5)] and the connection closes.
		// Any account logs in as the world's account; my character is the account's last one (else the first).
		private static void login(Session s, FrameReader r)
		{
			Account a = s.World.Account;
			if (a.LoginRefusal != null)
			{
				FrameWriter w = new FrameWriter().I32(a.LoginRefusal.Reason);
				if (a.LoginRefusal.Reason == 5)
				{
					w.I32(a.LoginRefusal.MainteStart).I32(a.LoginRefusal.MainteEnd);
				}
				s.Send(Protocol.SV_LOGOUT_REQUEST_ONREASON, w);
				s.Close();
				return;
			}
			s.LoggedIn = true;
			s.CharacterId = s.World.LastCharacterId();
			s.Send(Protocol.SV_LOGIN_REQUEST_RESULT_OK, new FrameWriter().I32(a.TrialLimitLevel).I32(a.TrialLimitExp).I32(a.CourseFlags).I32(0).I32(a.BootParam));
		}

		// CL_ACCOUNT_ACTION_NOTIFY: int type (GameDataSet.ACCOUNT_ACTION_TYPE_*; 23 the Normal / DragonTower switch),
		//   int characterId, ... (no answer): the server keeps a log of them
		private static void accountAction(Session s, FrameReader r)
		{
			int type = r.I32();
			s.Server.Trace("#" + s.No + " account action " + type + " (character " + r.I32() + ")");
		}

		// CL_HEARTBEAT_NOTIFY (no body) -> SV_HEARTBEAT_RESPONSE (no body)
		private static void heartbeat(Session s, FrameReader r)
		{
			s.Send(Protocol.SV_HEARTBEAT_RESPONSE, new FrameWriter());
		}
	}
}

/*
 * Runs one session as the second character, Brill, while a background task makes Aster ask Brill
 * to trade. It then checks the trade dialog and its refusal, the zone notice and map sign, and the
 * operation help window. The session and the task share the server through its log writer and its
 * Lock. TradeRequestTests skips the session and feeds trade-command frames straight into
 * CTradeManageInfo.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
	/// <summary>Notices in game, the trade request and the operation help.</summary>
	public class NoticeTests
	{
		const string Hud = "UI Root/MainUI(Clone)";

		[Fact]
		public void TheZonesNoticeAndNextMapSignShowATradeRequestIsRefusedAndTheOperationHelpOpensANavi()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				StringWriter serverLog = new StringWriter();
				TextWriter log = TextWriter.Synchronized(serverLog);
				// The synchronized writer lets the server thread and the polling task use the same
				// StringWriter.
				run.Server.Log = log;
				// once Brill is in the game (it asks for its status), Aster asks Brill to trade (the log read under its writer's lock)
				Func<bool> entered = () => { lock (log) return serverLog.ToString().Contains("got 1114152"); };
				Task request = Task.Run(() =>
				{
					// The task polls every 50 ms for up to 1200 tries, about a minute, and then
					// sends the request under the server's lock.
					for (int i = 0; i < 1200 && !entered(); i++) Thread.Sleep(50);
					lock (run.Server.Lock) ServerStandIn.ChatTradeHandlers.Request(run.Server, run.Server.World.FindCharacter(1001), 1002);
				});
				// Replacing L0 with L1 picks the second character slot. The dumps are later split
				// on "UI Root\n", so the first dump sits at index 1.
				string screen = run.Run(InGameTests.ToMain.Replace("m_charaSlotBarsL0", "m_charaSlotBarsL1") + "frames 15\nkey Return\nframes 3\nscreen\n"
					+ "tap UI Root/DialogWindow(Clone)/OnClickLeft\nframes 10\n"
					+ "tap " + Hud + "/ShortcutMenu/OnClickSwitch\nframes 3\ntap " + Hud + "/ShortcutMenu/m_grid/UIGrid/24/OnClickIcon\nframes 5\nscreen\n"
					+ "tap UI Root/OperationHelpWindow(Clone)/TapItem1\nframes 5\nscreen");
				// Waiting for the task before asserting makes sure the request has been sent and
				// the server log holds the refusal.
				request.Wait();
				// The pattern "xception" matches both Exception and exception.
				Assert.DoesNotContain("xception", run.Log);
				string[] screens = screen.Split("UI Root\n");
				Assert.Contains("UILabel \"Asterから交換の申し込みがあります。断りますか？\"", screens[1]);
				Assert.Matches("trade [0-9]+ refused by Brill", serverLog.ToString());
				// the meadow's notice (drawn by SimplePopInfo) and its area-warp point's sign
				Assert.Contains("SimplePopInfo: A warm wind crosses the meadow.", run.Log);
				Assert.Contains("  NextMapNameBBList(Clone)\n    Harbor Town_2\n      m_baseWidget\n        UIWidget\n      m_labelMapName\n        UILabel \"Harbor Town\"", screens[1]);
				Assert.DoesNotContain("断りますか", screens[2]);
				Assert.Contains("  OperationHelpWindow(Clone) <TapBtnClose>", screens[2]);
				Assert.DoesNotContain("OperationHelpWindow", screens[3]);
				Assert.Contains("  EasyMoveNavi <TapMask>\n    m_widget\n      UIWidget\n    m_subLabel\n      UILabel\n    m_move3Obj\n", screens[3]);
			}
		}
	}

	/// <summary>The trade request as the client takes it from the server.</summary>
	[Collection("engine")]
	public class TradeRequestTests
	{
		static void Receive(misaRex.CTradeManageInfo trade, ServerStandIn.FrameWriter body)
		{
			byte[] b = body.ToArray();
			trade.recvMessage(misaRex.PROTOCOL_ID.SV_TRADE_COMMAND_NOTIFY2, b, b.Length);
		}

		[Fact]
		public void ALateCancelOfAnOlderTradeLeavesTheNewerRequest()
		{
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			// CTradeManageInfo is given a GameDataSet registered with InstanceManager, and one is
			// added only if none is set yet.
			if (im.getInstance(misaRex.INSTANCEID.GAMEDATASET) == null) im.setInstance(misaRex.INSTANCEID.GAMEDATASET, new misaRex.GameDataSet());
			misaRex.CTradeManageInfo trade = new misaRex.CTradeManageInfo();
			trade.cleanup();
			// Trade 5 is a request from character 1001, Aster. The next frame names the older
			// trade 4, which must leave it alone; only the frame naming 5 clears the request and
			// resets the id to -1.
			Receive(trade, new ServerStandIn.FrameWriter().I32(1).I32(5).I32(1001).Str("Aster").Str("aster01"));
			Receive(trade, new ServerStandIn.FrameWriter().I32(2).I32(4));
			Assert.True(trade.isRequest());
			Assert.Equal(1001, trade.getCharacterId());
			Assert.Equal("aster01", trade.getTragetNameId().ToString());
			Receive(trade, new ServerStandIn.FrameWriter().I32(2).I32(5));
			Assert.False(trade.isRequest());
			Assert.Equal(-1, trade.getCharacterId());
			trade.destroy();
		}
	}
}

using System.IO;
using Xunit;

namespace Game.Tests
{
	/// <summary>A migration code issued on one device and taken on another, with its password.</summary>
	public class TransferTests
	{
		const string Window = "UI Root/TransferWindow(Clone)";
		const string Dialogs = Window + "/m_windowObj/";
		const string Create = Dialogs + "m_transferCreateDialogPrefab(Clone)/";
		const string Exec = Dialogs + "m_transferExecDialogPrefab(Clone)/";

		static string Input(string button, string text)
		{
			return "tap " + button + "\nframes 3\ntext GUI " + text + "\nframes 3\n";
		}

		static string TakeOver(string key, string password)
		{
			return "tap " + Dialogs + "m_topMenuDialogPrefab(Clone)/OnClickExecution\nframes 5\n"
				+ Input(Exec + "OnClickKeyInput", key) + Input(Exec + "OnClickPasswordInput", password)
				+ "tap " + Exec + "OnClickExecution\nframes 40\nscreen\ntap " + Window + "/m_dialogPrefab(Clone)/OnClickCenter\nframes 5\n";
		}

		[Fact]
		public void ACodeIssuedWithAPasswordIsTakenOnlyWithThatPassword()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				string start = "frames 60\ntap UI Root/CharaSelect(Clone)/TapTakeover\nframes 5\n";
				// a password of a character that the rule refuses is not sent; a good one issues the code
				string issued = run.Run(start + "tap " + Dialogs + "m_topMenuDialogPrefab(Clone)/OnClickTakeOver\nframes 5\n"
					+ Input(Create + "OnClickPasswordInput", "abc-1") + "tap " + Create + "OnClickCreate\nframes 30\nscreen\n"
					+ Input(Create + "OnClickPasswordInput", "Secret1") + "tap " + Create + "OnClickCreate\nframes 30\nscreen");
				Assert.Contains("UILabel \"パスワードに使えない文字があります\"", issued);
				Assert.Single(run.Server.World.MigrationCodes);
				string key = run.Server.World.MigrationCodes[0].Key;
				Assert.Contains("m_keyLabel\n          UILabel \"" + key + "\"", issued);

				// another device: a wrong password is refused and the code stays; the right one takes the account
				Directory.Delete(Path.Combine(run.Dir, "data"), true);
				string taken = run.Run(start + TakeOver(key, "Wrong1") + TakeOver(key, "Secret1") + "frames 60");
				Assert.Contains("m_messageLabel\n        UILabel \"(データ引き継ぎのエラーメッセージ", taken);
				Assert.Contains("UILabel \"データの引き継ぎが完了しました\"", taken);
				ServerStandIn.MigrationCode code = Assert.Single(run.Server.World.MigrationCodes);
				Assert.True(code.Taken);
				Assert.True(code.Recorded);	// the record came with the key as it was issued (encoded once)
				Assert.Contains("setGameMode: CHARASEL2 -> NEWS (ModeCharaSel2.makeBackToTitleMenu)", run.Log);
			}
		}
	}

	/// <summary>A connect (sign-in) account made on the web part for the game that runs.</summary>
	public class ConnectAccountTests
	{
		[Fact]
		public void ANewPlayerAtCharacterSelectMakesAConnectAccountBeforeTheFirstCharacter()
		{
			using (PlayerRun run = new PlayerRun(true))
			{
				run.Server.World.Characters.Clear();
				// the window asks whether to make one: its first button (make) is decided
				string screen = run.Run("frames 60\nkey Return\nframes 30\nscreen");
				ServerStandIn.ConnectAccount made = Assert.Single(run.Server.World.ConnectAccounts);
				Assert.Contains("ModeCharaSel2: DLRES_WAIT -> CONNECT_ACCOUNT", run.Log);
				Assert.Contains("generate accountID=" + made.AccountId, run.Log);
				Assert.Contains("ModeCharaSel2: CONNECT_ACCOUNT -> CREATE_CHARA", run.Log);
				Assert.Contains("CharaMake(Clone)", screen);
			}
		}
	}
}

using Xunit;

namespace Game.Tests
{
	/// <summary>The player loads the first scene, GameLoop starts GameMain, and the modes run from CONNECT_ACCOUNT.</summary>
	public class StartTests
	{
		[Fact]
		public void TheStartRunsThroughTheConnectAccountModeToCharacterSelect()
		{
			using (PlayerRun run = new PlayerRun(false))
			{
				string screen = run.Run("frames 60\nscreen");
				Assert.Contains("NONE -> CONNECT_ACCOUNT", run.Log);
				Assert.Contains("CONNECT_ACCOUNT -> NEWS", run.Log);
				Assert.Contains("NEWS -> CHARASEL2", run.Log);
				Assert.Contains("CharaSelect(Clone)", screen);
				Assert.DoesNotContain("exception", screen);
			}
		}
	}
}

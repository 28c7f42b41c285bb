/*
 * A pass-through mode. cleanUp takes the game data set and the start-screen background from the
 * registry. The first proceed call switches the game mode to CHARASEL2, and until then draw keeps
 * the background on screen. Screen-rotation changes are forwarded to the background.
 */
using misaRex;

namespace mainMode
{
	/// <summary>
	/// お知らせ画面のモード。お知らせはキャラクター選択 (ModeCharaSel2) のポップアップで出すので、
	/// ここは起動時の背景を出したまま、次のフレームで CHARASEL2 へ進む。
	/// </summary>
	public class ModeNews : IMainMode
	{
		private InstanceManager m_im = InstanceManager.getInstance();
		private GameDataSet m_iGDS;
		private GameStartBackgroundDraw m_gsbd;

		public void cleanUp()
		{
			m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
			m_gsbd = (GameStartBackgroundDraw)m_im.getInstance(INSTANCEID.GAMESTART_BACKGROUND_DRAW);
		}

		public void start()
		{
		}

		public void proceed()
		{
			// Runs on the first frame with nothing to wait for, so the mode lasts only until that
			// frame.
			m_iGDS.setGameMode(GameDataSet.GAMEMODE.CHARASEL2, "ModeNews.proceed()");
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
		}

		public void rotateSetting()
		{
			m_gsbd.rotateSetting();
		}
	}
}

/*
 * Contract for a top-level game mode that is started, run each frame through proceed, key and
 * resume events and drawing, then exited, with exitDraw told which mode comes next.
 */
using misaRex;

namespace mainMode
{
	public interface IMainMode
	{
		void cleanUp();
		void start();
		void proceed();
		void resumeEventProceed();
		void keyEventProceed();
		void draw();
		void exitDraw( GameDataSet.GAMEMODE nextGameMode );
		void exit();
		void rotateSetting();
	}
}

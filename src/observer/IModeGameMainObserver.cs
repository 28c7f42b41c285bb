/*
 * Hooks into the main game mode's per-frame proceed, key handling, drawing, exit and cleanup
 * steps.
 */
using drawLib;
using util;

namespace observer
{
	public interface IModeGameMainObserver
	{
		void cleanup();
		void proceed( float flameTime );
		void exit();
		void keyEventProceed( MultiKeyInput mkeyInp, int mCtrl );
		void draw( Graphics g, int drawType, int dcFlags );
	}
}

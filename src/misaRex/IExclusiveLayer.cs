/*
 * Contract for an exclusive layer that is opened with an integer parameter, runs per-frame key
 * handling, proceed and drawing, reports whether to return to a menu, and is then closed or
 * exited.
 */
using UnityEngine;
using drawLib;
using util;
using wrap;

namespace misaRex
{
	public interface IExclusiveLayer
	{
		int getType();
		String getTypeName();
		bool isOpenLayer();
		bool openLayer( int param );
		void closeLayer();
		void exitLayer();
		bool keyEventProceed( MultiKeyInput mkeyInput );
		bool proceed( float oneFrameSpeed );
		bool isReturnMenu();
		void draw( Graphics g );
		void rotateSetting();
	}
}

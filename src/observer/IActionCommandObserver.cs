/*
 * A callback told of an action command by group, id, one parameter and name, returning a bool.
 */
using System;

namespace observer
{
	public interface IActionCommandObserver
	{
		bool clientActionCommandNotify(
			int actionGroupId, int actionId, int actionParam, wrap.String actionName );
	}
}

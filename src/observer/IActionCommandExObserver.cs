/*
 * An extended action command callback carrying three int parameters, one long parameter, a target
 * group and id, an extra string parameter and the action name.
 */
using System;

namespace observer
{
	public interface IActionCommandExObserver
	{
		bool clientActionCommandNotifyEx(
			int actionGroupId, int actionId, int actionParam1,
			int actionParam2, int actionParam3, long actionParam4,
			int targetGroup, int targetId, wrap.String exParam,
			wrap.String actionName
			);
	}
}

/*
 * Lets callers poll whether an initialization context has finished its setup.
 */
using UnityEngine;

namespace WellFired.Initialization
{
	public interface IInitializationContext
	{
		bool IsContextSetupComplete();
	}
}

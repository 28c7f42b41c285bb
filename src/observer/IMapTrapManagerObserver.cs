/*
 * Callbacks for a map trap event turning on or off, given an id, an event group and parameters.
 */
namespace observer
{
	public interface IMapTrapManagerObserver
	{
		void onMapTrapEventNotify( int id, int eventGroupId, int[] param );
		void offMapTrapEventNotify( int id, int eventGroupId, int[] param );
	}
}

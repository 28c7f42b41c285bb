/*
 * A callback run later, given back an object and an integer id.
 */
namespace observer
{
	public interface IDelayProcessObserver
	{
		void delayProceed( object obj, int id );
	}
}

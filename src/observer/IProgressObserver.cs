/*
 * Receives progress as an increment or as an absolute value, a label to show, and poll calls.
 */
using wrap;

namespace observer
{
	public interface IProgressObserver
	{
		void addProgress( int p );
		void setProgress( int p );
		void setLabel( String label );
		void poll();
	}
}

/*
 * Receives notice when a draw object manager object is created, updated or deleted.
 */
using dradeVik;

namespace observer
{
	public interface IDrawObjectObserver
	{
		void createNotify( DrawObjectManagerObject dobj );
		void updateNotify( DrawObjectManagerObject dobj );
		void deleteNotify( DrawObjectManagerObject dobj );
	}
}

/*
 * Lets an observer check IME text input settings and receive the final text result.
 */
using util;
using wrap;

namespace observer
{
	public interface IInputTextObserver
	{
		bool checkInputText( ImeParam imeParam );
		void resultInputText( bool result, int id, int param, String text );
	}
}

/*
 * Lets an implementer switch its display to a style given as an integer.
 */
namespace misaRex
{
	public interface IChangeDisplayStyle {
		void changeDisplayStyle( int style );
	}
}

/*
 * Declares a single touch check that reports its result as a bool.
 */
namespace zalbeRo {
	public interface ITouchCheckMessage {

		bool touchCheck();
	}
}

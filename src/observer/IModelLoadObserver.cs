/*
 * Model load callbacks: one for the first notice, and one that returns a bool.
 */
namespace observer
{
	public interface IModelLoadObserver
	{
		void modelLoadNotifyProcess_First();
		bool modelLoadNotifyProcess();
	}
}

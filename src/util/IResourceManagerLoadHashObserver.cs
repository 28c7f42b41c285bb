/*
 * A callback given a request id and a resource id list once a hash load finishes.
 */
namespace util
{
	public interface IResourceManagerLoadHashObserver
	{
		void hashLoaded( int id, ResourceIdDataSet[] idList );
	}
}

/*
 * Told when the resources for a request id are ready, along with their downloads, or when that
 * request is deleted.
 */
using miveVan;

namespace util
{
	public interface IResourceManagerObserver
	{
		void resourcesReady( int id, ResourceIdDataSet[] idList, IDownloadResource[] datas );
		void requestDeleted( int id, ResourceIdDataSet[] idList );
	}
}

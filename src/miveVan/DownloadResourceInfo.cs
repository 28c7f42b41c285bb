// SKELETON
namespace miveVan
{
	public class DownloadResourceInfo { }
}

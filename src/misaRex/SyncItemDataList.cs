// SKELETON
namespace misaRex
{
	public class SyncItemDataList { }
}

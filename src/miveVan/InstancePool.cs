// SKELETON
namespace miveVan
{
	public class InstancePool<T> { }
}

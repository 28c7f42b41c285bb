// SKELETON
namespace miveVan
{
	public class Object { }
}

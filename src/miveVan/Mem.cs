// SKELETON
namespace miveVan
{
	public class Mem { }
}

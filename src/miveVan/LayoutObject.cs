// SKELETON
namespace miveVan
{
	public class LayoutObject { }
}

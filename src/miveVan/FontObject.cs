// SKELETON
namespace miveVan
{
	public class FontObject { }
}

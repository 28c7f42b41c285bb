// SKELETON
namespace miveVan
{
	public class PhoneInfo { }
}

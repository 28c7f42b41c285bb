// SKELETON
namespace util
{
	public class BinaryAdapter { }
}

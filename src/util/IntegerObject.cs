// SKELETON
namespace util
{
	public class IntegerObject { }
}

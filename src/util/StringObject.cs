// SKELETON
namespace util
{
	public class StringObject { }
}

// SKELETON
namespace util
{
	public class Util { public class WWWConnect {} }
}

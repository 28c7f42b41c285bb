// SKELETON
namespace debug
{
	public class RuntimeDebug { }
}

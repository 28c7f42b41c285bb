// SKELETON
namespace misaRex
{
	public class AutoConnect { }
}

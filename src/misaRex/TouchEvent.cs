// SKELETON
namespace misaRex
{
	public class TouchEvent { }
}

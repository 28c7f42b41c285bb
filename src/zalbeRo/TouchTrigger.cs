// SKELETON
namespace zalbeRo
{
	public class TouchTrigger { }
}

// SKELETON
namespace misaRex
{
	public class AreaWarpData { }
}

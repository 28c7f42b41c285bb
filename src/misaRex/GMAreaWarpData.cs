// SKELETON
namespace misaRex
{
	public class GMAreaWarpData { }
}

// SKELETON
namespace misaRex
{
	public class CameraParam { }
}

// SKELETON
namespace misaRex
{
	public class CameraConfig { }
}

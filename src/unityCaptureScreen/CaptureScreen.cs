// SKELETON
namespace unityCaptureScreen
{
	public class CaptureScreen { }
}

// SKELETON
namespace dradeVik
{
	public class DrawObjectManager { }
}

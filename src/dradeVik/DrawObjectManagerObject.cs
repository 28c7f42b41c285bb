// SKELETON
namespace dradeVik
{
	public class DrawObjectManagerObject { }
}

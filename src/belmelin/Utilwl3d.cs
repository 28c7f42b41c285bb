// SKELETON
namespace belmelin
{
	public class Utilwl3d { public class DrawScrollText {} }
}

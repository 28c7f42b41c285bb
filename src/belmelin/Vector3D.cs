// SKELETON
namespace belmelin
{
	public class Vector3D { }
}

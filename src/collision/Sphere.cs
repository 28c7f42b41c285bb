// SKELETON
namespace collision
{
	public class Sphere { }
}

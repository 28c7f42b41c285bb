// SKELETON
namespace wrap
{
	public class Vector3 { }
}

// SKELETON
namespace wrap
{
	public class Transform { }
}

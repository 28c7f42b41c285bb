// SKELETON
namespace wrap
{
	public class Thread { }
}

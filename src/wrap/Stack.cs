// SKELETON
namespace wrap
{
	public class Stack { }
}

// SKELETON
namespace wrap
{
	public class Renderer { }
}

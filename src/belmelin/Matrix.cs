// SKELETON
namespace belmelin
{
	public class Matrix { }
}

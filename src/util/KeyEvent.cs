// SKELETON
namespace util
{
	public class KeyEvent { }
}

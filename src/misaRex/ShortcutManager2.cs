// SKELETON
namespace misaRex
{
	public class ShortcutManager2 { }
}

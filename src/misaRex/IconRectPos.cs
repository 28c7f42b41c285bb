// SKELETON
namespace misaRex
{
	public class IconRectPos { }
}

// SKELETON
namespace drawLib
{
	public class SubMenuList { }
}

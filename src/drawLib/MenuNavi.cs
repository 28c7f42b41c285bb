// SKELETON
namespace drawLib
{
	public class MenuNavi { }
}

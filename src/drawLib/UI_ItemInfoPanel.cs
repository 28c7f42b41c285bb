// SKELETON
namespace drawLib
{
	public class UI_ItemInfoPanel { }
}

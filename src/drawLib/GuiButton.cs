// SKELETON
namespace drawLib
{
	public class GuiButton { }
}

// SKELETON
namespace drawLib
{
	public class GuiShortCutControl { }
}

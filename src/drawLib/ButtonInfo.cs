// SKELETON
namespace drawLib
{
	public class ButtonInfo { }
}

// SKELETON
namespace drawLib
{
	public class ScrollSlider { }
}

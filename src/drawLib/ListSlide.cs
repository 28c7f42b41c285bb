// SKELETON
namespace drawLib
{
	public class ListSlide { }
}

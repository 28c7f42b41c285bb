// SKELETON
namespace drawLib
{
	public class SlidePosStock { }
}

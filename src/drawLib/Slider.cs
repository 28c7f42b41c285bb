// SKELETON
namespace drawLib
{
	public class Slider { }
}

// SKELETON
namespace drawLib
{
	public class TouchRect { }
}

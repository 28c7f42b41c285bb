// SKELETON
namespace drawLib
{
	public class DrawUtility { }
}

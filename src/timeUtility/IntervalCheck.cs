// SKELETON
namespace timeUtility
{
	public class IntervalCheck { }
}

// SKELETON
namespace drawLib
{
	public class ClosedType { }
}

// SKELETON
namespace drawLib
{
	public class CursorAnimInfo { }
}

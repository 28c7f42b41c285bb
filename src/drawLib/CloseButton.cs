// SKELETON
namespace drawLib
{
	public class CloseButton { }
}

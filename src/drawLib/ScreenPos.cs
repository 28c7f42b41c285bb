// SKELETON
namespace drawLib
{
	public class ScreenPos { }
}

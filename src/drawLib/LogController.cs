// SKELETON
namespace drawLib
{
	public class LogController { }
}

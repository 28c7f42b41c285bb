// SKELETON
namespace drawLib
{
	public class Graphics { }
}

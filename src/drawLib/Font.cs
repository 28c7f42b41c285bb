// SKELETON
namespace drawLib
{
	public class Font { }
}

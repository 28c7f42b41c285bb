// SKELETON
namespace drawLib
{
	public class FontStyle { }
}

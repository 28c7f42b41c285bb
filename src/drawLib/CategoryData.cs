// SKELETON
namespace drawLib
{
	public class CategoryData { }
}

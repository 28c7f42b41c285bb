// SKELETON
namespace misaRex
{
	public class FinderInfo { }
}

// SKELETON
namespace misaRex
{
	public class BoostItemInfo { }
}

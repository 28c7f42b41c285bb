// SKELETON
namespace drawLib
{
	public class MenuLimitInfo { }
}

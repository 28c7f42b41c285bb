// SKELETON
namespace drawLib
{
	public class PRICE_UNIT { }
}

// SKELETON
namespace drawLib
{
	public class CBaseMenuWindow { }
}

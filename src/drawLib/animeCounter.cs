// SKELETON
namespace drawLib
{
	public class animeCounter { }
}

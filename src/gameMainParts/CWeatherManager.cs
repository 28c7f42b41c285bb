// SKELETON
namespace gameMainParts
{
	public class CWeatherManager { }
}

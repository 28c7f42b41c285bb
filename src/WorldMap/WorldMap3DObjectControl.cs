// SKELETON
namespace WorldMap
{
	public class WorldMap3DObjectControl { }
}

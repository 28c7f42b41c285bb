// SKELETON
namespace gameMainParts
{
	public class StageAdapter { public enum MiniMapType {} public class WorldMapAreaData {} }
}

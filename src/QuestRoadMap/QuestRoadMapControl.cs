// SKELETON
namespace QuestRoadMap
{
	public class QuestRoadMapControl { }
}

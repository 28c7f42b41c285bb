// SKELETON
namespace misaRex
{
	public class QuestDataSet { }
}

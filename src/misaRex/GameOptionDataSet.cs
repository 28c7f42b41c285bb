// SKELETON
namespace misaRex
{
	public class GameOptionDataSet { }
}
